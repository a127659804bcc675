/*
 * Generates a prototype into a per-instance temporary directory and builds the browser URL that
 * opens it. tFXA decides whether output already on disk is still current, by comparing its write
 * time with the latest update time of the requested page and its children, and otherwise reruns
 * generation under a lock. tFX7, OFXV and SendGetData post their work through MF7g rather than
 * running it on the caller's thread. gFXS builds an index.html URL whose fragment selects the
 * start page, and fFXR deletes the generated directory.
 */
using Quaratia.Platform;
using Microsoft.AspNetCore.Http;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using pr4X;

namespace hr4Y
{
    class Qr4i : yr4f
    {
        readonly doC.coO _viewModel;
        readonly object _lock = new object();
        private DateTime _lastGenerateTime;

        private readonly Random _random = new Random();
        private readonly string generatePath;

        /// <summary>
        /// Picks a free directory name but does not create it; generation later writes into
        /// generatePath.
        /// </summary>
        public Qr4i(doC.coO viewModel)
        {
            _viewModel = viewModel;
            // Starting one day back lets the freshness check accept any output file written since
            // a day before construction.
            _lastGenerateTime = DateTime.Now.AddDays(-1);
            var tmpDir = Path.Combine(B7o.O78.Dq5B().GFs7(), @"tempSubFiles");
            // The number from 1 to 99998 is appended with no separator, giving names such as
            // "tempSubFiles4821" beside the base folder; the loop below draws again while that
            // name already exists.
            int subDirId = _random.Next(1, 99999);
            generatePath = tmpDir + subDirId.ToString();
            while (Directory.Exists(generatePath))
            {
                tmpDir = Path.Combine(B7o.O78.Dq5B().GFs7(), @"tempSubFiles");
                subDirId = _random.Next(1, 99999);
                generatePath = tmpDir + subDirId.ToString();
            }
        }

        public string tFXA(Guid pageViewId, string path = null)
        {
            var currentPageId = _viewModel.sFYo() != null ? _viewModel.sFYo().PFVq() : Guid.Empty;
            var cachedPageView = _viewModel.bF35().UnOh(currentPageId);

            bool currentPageIsWireFrame = cachedPageView != null &&
                                          cachedPageView.fnrt() == "WireframePageViewModel";

            bool pageViewIsWireFrame = cachedPageView != null &&
                                       cachedPageView.fnrt() == "WireframePageViewModel";

            if (pageViewId != Guid.Empty)
            {
                // Pending edits are committed only when the requested page is the one currently
                // open.
                if (currentPageId != Guid.Empty && currentPageIsWireFrame)
                    if (currentPageId == pageViewId)
                        _viewModel.CommitOuterObject(true);

                // DateTime.MinValue marks "no usable earlier output", covering both a null path
                // and a missing file.
                var lastWriteTime = path != null && File.Exists(path)
                    ? File.GetLastWriteTime(path)
                    : DateTime.MinValue;

                if ((currentPageId != Guid.Empty && pageViewIsWireFrame) || lastWriteTime != DateTime.MinValue)
                {
                    // The child page ids also let a wireframe page open as one of the children get
                    // its edits committed.
                    var childPageIds = _viewModel.MF3x().agK7().UnOh(pageViewId).inrL(true, true);
                    if (currentPageId != Guid.Empty && pageViewIsWireFrame && childPageIds.Contains(currentPageId))
                        _viewModel.CommitOuterObject(true);

                    if (lastWriteTime != DateTime.MinValue)
                    {
                        // Max over nullable times skips nulls and yields null only when none of
                        // the pages has an update time. With children updated at 10:00 and the
                        // file written at 10:05, the path is returned without regenerating, unless
                        // u2kz is set.
                        var maxLastUpdate = Enumerable.Union(childPageIds, new[] { pageViewId })
                            .Max(_ => _viewModel.MF3x().igoe(_));
                        if (!OXk.DebugSettings.u2kz() && (!maxLastUpdate.HasValue || maxLastUpdate <= lastWriteTime) &&
                            _lastGenerateTime <= lastWriteTime)
                            return generatePath;
                    }
                }
            }

            // Stays null when pageViewId is empty, which selects whole-project generation through
            // w2h4 below.
            K95.f9F cachedPage = null;
            if (pageViewId != Guid.Empty)
            {
                using (_viewModel.bF35().unOs(null))
                {
                    cachedPage = _viewModel.MF3x().OpenDocument(pageViewId, "WireframePageViewModel") as K95.f9F;
                }
                // When the document cannot be opened as a wireframe, a new f9F is built and given
                // the requested id through Jnjw.
                if (cachedPage == null)
                {
                    cachedPage = new K95.f9F(_viewModel.MF3x().agK7(), null);
                    cachedPage.Jnjw(pageViewId);
                }
            }

            XLx.eLb projectSettings =
                (XLx.eLb)yN4.LNE.pxS(_viewModel, _viewModel.DocumentSettings.FgQ4());
            // Falls back to HiFidelityMasterId, storing it in the document settings before
            // retrying, and throws only if that also resolves to nothing.
            if (projectSettings == null)
            {
                _viewModel.DocumentSettings.VgQd(_viewModel.bF35().HiFidelityMasterId);

                projectSettings = (XLx.eLb)yN4.LNE.pxS(_viewModel, _viewModel.bF35().HiFidelityMasterId);
                if (projectSettings == null)
                {
                    throw new Exception("ProjectSettings object is null! Cannot generate prototype.");
                }
            }

            // Output always goes to this instance's generatePath, which is also the value
            // returned.
            projectSettings.rgv7(generatePath);
            projectSettings.AgpP(projectSettings.pFVH().Name);
            projectSettings.ggX6(true);

            // Serializes generation for this instance; AFRi is switched for the run and set back
            // to Default afterwards.
            lock (_lock)
            {
                B7o.O78.jq5V().AFRi(srkn.frkx.Ac9q());
                if (cachedPage == null)
                    Ni9.ViR.w2h4(projectSettings, _viewModel.MF3x());
                else
                    Ni9.ViR.B2hk(projectSettings, _viewModel.MF3x(), cachedPage, false, QrVI.FrV9.InNd,
                        arn0.JrnQ.PcIw);

                B7o.O78.jq5V().AFRi(srkn.frkx.Default);
            }

            return generatePath;
        }

        public bool AFXQ(string masterOuterObjectFile)
        {
            var masterPageView = Ni9.ViR.r2h0(_viewModel.MF3x().agK7(), true);
            return masterPageView.ContainsKey(masterOuterObjectFile);
        }

        /// <summary>
        /// The returned task is already complete and does not track generation, which is posted
        /// through MF7g; an unknown key queues nothing.
        /// </summary>
        public Task tFX7(string masterOuterObjectFile, string filePath)
        {
            var masterPageView = Ni9.ViR.r2h0(_viewModel.MF3x().agK7(), true);
            if (!masterPageView.ContainsKey(masterOuterObjectFile))
                return Task.CompletedTask;
            var pageView = masterPageView[masterOuterObjectFile];

            B7o.O78.jq5V().MF7g(new gHU.FHJ(() => tFXA(pageView, filePath)), true);
            return Task.CompletedTask;
        }

        public void fFXR()
        {
            Gfg.FileHelper.DeleteDirectory(generatePath);
        }

        public string gFXS(Uri urlOrigin)
        {
            var pageId = Guid.Empty;

            if (_viewModel.sFYo() != null)
            {
                // When the current view is not an rz2, the rz2 is obtained through TngZ so its id
                // can be read.
                var tempPageView = _viewModel.sFYo() as SzW.rz2;
                if (tempPageView is null)
                    tempPageView = _viewModel.sFYo().TngZ();
                pageId = tempPageView.PFVq();
            }

            string href;
            var queryStrings = new QueryString();
            var currentPage = _viewModel.bF35().UnOh(pageId);

            // Non-wireframe or missing pages fall back to the first sitemap id, or Guid.Empty when
            // the sitemap has none.
            if (currentPage == null || currentPage.fnrt() != "WireframePageViewModel")
                pageId = _viewModel.bF35().Sitemap.PgJF().FirstOrDefault();

            // hash and page are added only when j2hN finds the page, and both carry the same MnrC
            // value.
            if (Ni9.ViR.j2hN(_viewModel.MF3x().agK7(), pageId) != null)
            {
                href = _viewModel.bF35().UnOh(pageId).MnrC();
                queryStrings = queryStrings.Add("hash", href);
                queryStrings = queryStrings.Add("page", href);
            }

            var viewOption = n7l.f7j.pqZW();
            if (viewOption == PrototypeViewOptions.PagesOpen)
                queryStrings = queryStrings.Add("opacity", "1");
            else if (viewOption == PrototypeViewOptions.PlayerMinimized)
                queryStrings = queryStrings.Add("minimized", "1");

            var hash = queryStrings.ToUriComponent().TrimStart('?');
            var builder = new UriBuilder(urlOrigin)
            {
                Path = "index.html",
                Fragment = hash
            };
            return builder.ToString();
        }

        public void OFXV()
        {
            // Runs through MF7g so the window work happens there rather than on the caller.
            B7o.O78.jq5V().MF7g(new gHU.FHJ(BringToFrontAnd_SendIndexFile), true);
        }

        private void BringToFrontAnd_SendIndexFile()
        {
            ((s2d.o23)_viewModel.CF3A()).BringToFront();
            _viewModel.KF3R().ValdeRo.Info.Value = true;
        }

        /// <summary>
        /// Failures are logged with the service tag and then rethrown, so callers still see them.
        /// </summary>
        public void JFXx(string jsString)
        {
            try
            {
                SendGetData(jsString);
            }
            catch (Exception e)
            {
                Rf4.Logger.Write(@"[GetDataJSService] SendData got an exception: " + e);
                throw;
            }
        }

        public string rFX5()
        {
            return _viewModel.MF3x().RgKe();
        }

        /// <summary>
        /// Wraps the result in a p5v under the key GetData_ResultString before it is handed to
        /// setClipboardContent.
        /// </summary>
        private static void SendGetData(object getDataResultString)
        {
            var dataObject = new b5T.p5v(false);
            dataObject.mqu0(@"GetData_ResultString", getDataResultString);
            // The result is posted through MF7g and passed to setClipboardContent there instead of on the calling
            // thread.
            B7o.O78.jq5V().MF7g(new gHU.FHJ(() => B7o.O78.jq5V().LFRS().setClipboardContent(dataObject)), true);
        }
    }
}
