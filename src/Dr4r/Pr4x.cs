/*
 * Runs a local preview of the open document as a generated HTML prototype. Output is written into
 * a private temp folder, a browser is opened at a start page, and request handlers serve files
 * from that folder. ir4c sets previewStarted before anything else, so document-change events only
 * rebuild output after a preview has been opened; Stop clears it and deletes the folder. Before a
 * page file is served, the page can be regenerated when its sources or the invalidation stamp are
 * newer than the file. Generation and file streaming share tempFolder and the activeRequests
 * counter, guarded by syncRoot, so generation waits until no file is being streamed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Dr4r
{
    /// <summary>
    /// Request-handling subclass of fr5C.ir5D: xLu7 serves the prototype files and BLuD handles the
    /// clipboard request.
    /// </summary>
    public class Pr4x : fr5C.ir5D
    {
        // fields
        private readonly Random random;
        /// <summary>
        /// The document whose prototype is previewed; its change event drives regeneration.
        /// </summary>
        private readonly rVnT.aVnH client;
        /// <summary>
        /// Per-instance output folder. Every served path must resolve inside it, and its length is
        /// used to tell root-level files from files in subfolders.
        /// </summary>
        private readonly string tempFolder;
        /// <summary>
        /// Cut-off for cached output. A page file written before this moment is regenerated even if
        /// no source changed.
        /// </summary>
        private DateTime invalidatedAt;
        /// <summary>
        /// Lock shared by generation and by the request counter increment, so a new request cannot
        /// start streaming while generation runs.
        /// </summary>
        private readonly object syncRoot;
        /// <summary>
        /// Number of requests currently streaming a file. It is raised under syncRoot and lowered
        /// with Interlocked, outside the lock.
        /// </summary>
        private int activeRequests;

        // static fields
        private static readonly string sharedPattern;
        /// <summary>
        /// Link patterns built once in the static constructor from sharedPattern and used by
        /// AddCacheBuster.
        /// </summary>
        private static readonly Regex primaryLinkRegex;
        private static readonly Regex secondaryLinkRegex;
        private static readonly Regex cssLinkRegex;

        // fields
        private bool previewStarted;

        /// <summary>
        /// Picks a temp folder that does not yet exist and subscribes to document changes. No
        /// output is generated until ir4c runs.
        /// </summary>
        public Pr4x(rVnT.aVnH a)
        {
            random = new Random();
            // Starting one day in the past means files written after the preview starts are never
            // stale by this test alone; only a call to Hr4g moves the cut-off forward.
            invalidatedAt = DateTime.Now.AddDays(-1.0);
            syncRoot = new object();
            client = a;
            // The random number is appended to the combined path as text, so it extends the last
            // folder name: a base ending in a folder X plus 4521 gives X4521.
            tempFolder = Path.Combine(B12G.C123.n12P().hL5v(), lLQ0.ELQe.ULf1(70090)) + random.Next(1, 99999);
            // Draws new suffixes until the name is unused, so two instances never share output.
            while (Directory.Exists(tempFolder))
            {
                tempFolder = Path.Combine(B12G.C123.n12P().hL5v(), lLQ0.ELQe.ULf1(70090)) + random.Next(1, 99999);
            }
            client.QLna().EyoY(new EventHandler<V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentChanged));
        }

        /// <summary>
        /// Marks all generated page files as outdated. The next request for a page whose file is
        /// older than now triggers regeneration.
        /// </summary>
        public void Hr4g()
        {
            invalidatedAt = DateTime.Now;
        }

        /// <summary>
        /// Rebuilds the whole prototype after a document change. The entire folder is deleted
        /// first, so no file from an earlier build survives.
        /// </summary>
        private void OnDocumentChanged(object sender, EventArgs e)
        {
            // No preview has been started, so there is nothing to keep current.
            if (!previewStarted)
            {
                return;
            }

            if (!Vr5R())
            {
                return;
            }

            FileHelpers.FileUtils.DeleteDirectory(tempFolder);
            // Guid.Empty skips the per-page freshness checks, and a null page makes
            // GeneratePrototype take the full-build path.
            GeneratePrototype(client, Guid.Empty, null);
        }

        /// <summary>
        /// Starts the preview: builds all output, then composes the start address and asks the host
        /// to open it.
        /// </summary>
        public void ir4c()
        {
            // Must be set before generation so that later change events rebuild the output.
            previewStarted = true;
            GeneratePrototype(client, Guid.Empty, null);
            if (!Vr5R())
            {
                Ir56();
            }

            string url = lLQ0.ELQe.ULf1(70114);

            // The current page comes from the active view, either directly when it is a GOad or
            // through FORD() otherwise.
            Guid currentPageId = Guid.Empty;
            if (client.fLer() != null)
            {
                cOam.GOad currentView = client.fLer() as cOam.GOad;
                if (currentView == null)
                {
                    currentView = client.fLer().FORD();
                }

                currentPageId = currentView.kFra();
            }

            uOlo.mOlh currentPage = client.hLn7().gODS(currentPageId);
            Guid startPageId;
            // Starts on the current page only when its type string matches the one
            // GeneratePrototype also treats as a page. Otherwise it falls back to the first
            // sitemap entry, which is Guid.Empty when the sitemap is empty.
            if (currentPage != null && currentPage.fOl5() == lLQ0.ELQe.ULf1(12554))
            {
                startPageId = currentPageId;
            }
            else
            {
                startPageId = Enumerable.FirstOrDefault<Guid>(client.hLn7().Sitemap.Gy9A());
            }

            // A null name leaves the query empty, so the address opens without a selected page.
            string pageName = cIjK.mIju.LIbt(client.QLna().gyor(), startPageId);
            string query = "";
            if (pageName != null)
            {
                // Two parameters are appended: the page's file and its URL-encoded name.
                string pageFile = client.hLn7().gODS(startPageId).SOl6();
                query = string.Concat(query, lLQ0.ELQe.ULf1(70138), pageFile);
                query = string.Concat(query, lLQ0.ELQe.ULf1(70150), WebUtility.UrlEncode(pageName));
            }

            url = string.Concat(url, query);

            Quaratia.Platform.PrototypeViewOptions viewOption = yUsD.YUs7.HUHG();
            // Each view option has two suffix forms, chosen by whether a query is already present.
            // Any other option adds nothing.
            if (viewOption == Quaratia.Platform.PrototypeViewOptions.PagesOpen)
            {
                url = string.Concat(url, EVXj.StringExtensions.IsNullOrEmpty(query) ? lLQ0.ELQe.ULf1(70184) : lLQ0.ELQe.ULf1(70196));
            }
            else if (viewOption == Quaratia.Platform.PrototypeViewOptions.PlayerMinimized)
            {
                url = string.Concat(url, EVXj.StringExtensions.IsNullOrEmpty(query) ? lLQ0.ELQe.ULf1(70160) : lLQ0.ELQe.ULf1(70172));
            }

            // The full address is a fixed prefix, Xr5J, a separator and the relative URL.
            string address = string.Concat(lLQ0.ELQe.ULf1(70208), Xr5J.ToString(), lLQ0.ELQe.ULf1(28644), url);
            try
            {
                B12G.C123.O127().WL2d(address, yUsD.YUs7.SUHB());
            }
            catch (Exception ex)
            {
                // If opening fails, the error is logged and the address is shown to the user, so
                // it can still be opened by hand.
                global::Logging.Logger.cVzH(ex);
                B12G.C123.u12S(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(70246), new object[] { address }));
            }
        }

        /// <summary>
        /// Returns the first entry of the inherited Mr5p collection, or null when it is empty. Ar4V
        /// and Stop use a non-null result to skip their remaining work.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected static int? lr4L()
        {
            if (fr5C.ir5D.Mr5p.Count <= 0)
            {
                return (int?)null;
            }
            return Enumerable.First<int>(fr5C.ir5D.Mr5p);
        }

        /// <summary>
        /// Does nothing while Mr5p has entries. Otherwise it calls Ir56 when Jr55() returns false.
        /// </summary>
        public void Ar4V()
        {
            int? a = lr4L();
            if (a.HasValue)
            {
                return;
            }

            if (!Jr55())
            {
                Ir56();
            }
        }

        /// <summary>
        /// Hides the base Stop. It acts only when Vr5R() is true, then drops the generated output
        /// before stopping the base.
        /// </summary>
        public new void Stop()
        {
            if (!Vr5R())
            {
                return;
            }

            previewStarted = false;
            FileHelpers.FileUtils.DeleteDirectory(tempFolder);
            base.Stop();

            // Calls lLnE on every open document from AppHost, but only when Mr5p is empty.
            int? a = lr4L();
            if (a.HasValue)
            {
                return;
            }

            foreach (rVnT.aVnH document in ClientApp.AppHost.GetInstance().XLvX())
            {
                document.lLnE();
            }
        }

        /// <summary>
        /// Writes prototype output into tempFolder. With a page id, it first checks freshness and
        /// may return early; without one, it builds the whole prototype. filePath is the page's
        /// existing output file, used for its write time.
        /// </summary>
        private void GeneratePrototype(rVnT.aVnH document,
            Guid pageId,
            string filePath = null)
        {
            // Both flags are computed from the active view's page type. The type strings for page
            // and master are compared exactly.
            Guid currentPageId = (document.fLer() != null) ? document.fLer().kFra() : Guid.Empty;
            uOlo.mOlh currentPage = document.hLn7().gODS(currentPageId);
            bool isPage = currentPage != null && currentPage.fOl5() == lLQ0.ELQe.ULf1(12554);
            bool isMaster = currentPage != null && currentPage.fOl5() == lLQ0.ELQe.ULf1(2338);
            if (pageId != Guid.Empty)
            {
                // Commits pending edits of the requested page when it is the one being edited, so
                // the output reflects them.
                if (currentPageId != Guid.Empty & isPage && currentPageId == pageId)
                {
                    document.CommitOuterObject(true);
                }

                DateTime fileTime;
                // A missing or null file gives DateTime.MinValue, which means there is no earlier
                // output to compare against.
                if (filePath != null && File.Exists(filePath))
                {
                    fileTime = File.GetLastWriteTime(filePath);
                }
                else
                {
                    fileTime = DateTime.MinValue;
                }

                if ((currentPageId != Guid.Empty & isMaster) || fileTime != DateTime.MinValue)
                {
                    // Collects the packages the page depends on. An edited master among them is
                    // committed too, because it shapes the page.
                    zVPW.PVPe<Guid> packageIds = document.QLna().gyor().gODS(pageId).eOln(true, true);
                    if (currentPageId != Guid.Empty & isMaster && packageIds.Contains(currentPageId))
                    {
                        document.CommitOuterObject(true);
                    }

                    if (fileTime != DateTime.MinValue)
                    {
                        zVPW.PVPe<Guid> requestedPage = new zVPW.PVPe<Guid>();
                        requestedPage.Add(pageId);
                        // Takes the newest change time over the dependencies plus the page itself;
                        // the result is null when none has a time. Example: file written 10:05,
                        // newest change 10:00, invalidatedAt 09:00, so generation is skipped. A
                        // change at 10:07 or a Hr4g call at 10:10 forces regeneration.
                        DateTime? lastChange = Enumerable.Max<Guid, DateTime?>(Enumerable.Union<Guid>(packageIds, requestedPage), (Guid pkgId) => document.QLna().GyhM(pkgId));
                        // When Switch11 is on, the page is regenerated on every request.
                        if (!DebugTools.DebugSettings.Switch11)
                        {
                            if ((!lastChange.HasValue || lastChange.Value <= fileTime) && invalidatedAt <= fileTime)
                            {
                                return;
                            }
                        }
                    }
                }
            }

            qyUr.IyUx page = null;
            if (pageId != Guid.Empty)
            {
                // The page is loaded inside the scope returned by nODv. If it cannot be loaded, a
                // new IyUx with the requested id is generated instead.
                using (document.hLn7().nODv(null))
                {
                    page = document.QLna().jyh9(pageId, lLQ0.ELQe.ULf1(12554)) as qyUr.IyUx;
                }

                if (page == null)
                {
                    page = new qyUr.IyUx((uODH.DOD9)document.QLna().gyor(), (eOKA.DOKO)null);
                    page.sOan(pageId);
                }
            }

            D1Fz.b1Fp spec = (D1Fz.b1Fp)PublishGeneration.CtxMenuGroupsForDocOperations.GetClientConfiguration(document, document.DocumentSettings.WytV());
            if (spec == null)
            {
                // If the spec from the document's settings cannot be loaded, the settings fall
                // back to GetSitemapPackageId, and an exception is thrown if that also fails.
                document.DocumentSettings.SytI(document.hLn7().GetSitemapPackageId());
                spec = (D1Fz.b1Fp)PublishGeneration.CtxMenuGroupsForDocOperations.GetClientConfiguration(document, document.hLn7().GetSitemapPackageId());
                if (spec == null)
                {
                    throw new Exception(lLQ0.ELQe.ULf1(70444));
                }
            }

            // Directs this spec's output to tempFolder and applies two more settings before
            // generation.
            spec.F1sM(tempFolder);
            spec.R1FC(spec.rFrX().Name);
            spec.j190(true);
            lock (syncRoot)
            {
                // Holding syncRoot blocks new requests from raising the counter, while running
                // requests can still lower it through Interlocked outside the lock. The loop
                // therefore ends once in-flight streams finish, and no file is rewritten while it
                // is being read.
                while (activeRequests > 0)
                {
                    Thread.Sleep(10);
                }

                // Switches the host into one mode for the build, and back to Default afterwards.
                B12G.C123.O127().fL2m(BMwZ.mMwX.eMwk());
                if (page == null)
                {
                    cIjK.mIju.zIjp(spec, document.QLna());
                }
                else
                {
                    cIjK.mIju.UIbx(spec, document.QLna(), page, false, xAlv.xAlf.qAln, dMc0.pMce.kMcW);
                }

                B12G.C123.O127().fL2m(BMwZ.mMwX.Default);
            }
        }

        /// <summary>
        /// Serves one preview request. A few fixed paths are handled first; then the path is mapped
        /// into tempFolder. Page files are regenerated and version-checked, and the file is
        /// streamed with a type header chosen by substring. The first matching branch wins
        /// throughout.
        /// </summary>
        public override void xLu7(cr5T.vr5H a)
        {
            if (a.Dr5l.Length >= 9 && EVXj.StringExtensions.First(a.Dr5l, 9) == lLQ0.ELQe.ULf1(70552))
            {
                // Runs on the host's UI dispatcher: brings the app window forward and sets a flag
                // on the client's view state.
                B12G.C123.O127().gLpN(() =>
                {
                    ((AppUI.IAppWindow)client.KLnS()).BringToFront();
                    client.qLnu().ValdeRo.Info.Value = true;
                }, true);
                return;
            }

            if (a.Dr5l.Length >= 10 && EVXj.StringExtensions.First(a.Dr5l, 10) == lLQ0.ELQe.ULf1(70574))
            {
                // Sends headers with length -1 and no body for this prefix.
                a.Gr5d(lLQ0.ELQe.ULf1(70598), -1L, false, true);
                return;
            }

            // Redirects to the same path with the matched text replaced.
            if (a.Dr5l.Contains(lLQ0.ELQe.ULf1(70620)))
            {
                a.Mr5h(a.Dr5l.Replace(lLQ0.ELQe.ULf1(70620), lLQ0.ELQe.ULf1(33200)));
                return;
            }

            string requestPath = a.Dr5l;
            int queryIndex = a.Dr5l.IndexOf('?');
            if (queryIndex != -1)
            {
                requestPath = requestPath.Substring(0, queryIndex);
            }

            // The version regex used below is removed from the path, so a versioned URL maps to
            // the plain file on disk.
            tUrH.yUr9 file = new tUrH.yUr9(string.Concat(tempFolder, Regex.Replace(requestPath, lLQ0.ELQe.ULf1(70630), "")));
            string filePath = file.RUrY().ToLowerInvariant();
            // The resolved path is compared in lowercase. A request that resolves outside
            // tempFolder is logged and answered with an error body, and no file is opened.
            if (!filePath.StartsWith(tempFolder.ToLowerInvariant()))
            {
                global::Logging.Logger.YVzs(lLQ0.ELQe.ULf1(70692), new object[] { filePath, a.Dr5l, tempFolder });
                a.Ir5m();
                a.mr5u.WriteLine(lLQ0.ELQe.ULf1(70906));
                a.mr5u.WriteLine(lLQ0.ELQe.ULf1(70980));
                a.mr5u.WriteLine(lLQ0.ELQe.ULf1(71042), (object)a.Dr5l);
                a.mr5u.WriteLine(lLQ0.ELQe.ULf1(71064));
                return;
            }

            bool isPageRequest = false;
            bool injectProjectInfo = false;
            int separatorIndex = filePath.LastIndexOf('\\');
            if (separatorIndex == -1)
            {
                separatorIndex = filePath.LastIndexOf('/');
            }

            // A file name is taken only when the last separator sits exactly at tempFolder.Length,
            // meaning the file is at the folder root. Example: for a folder path 9 characters
            // long, a separator at index 9 yields the name after it; anything deeper gives null.
            string fileName = (separatorIndex == tempFolder.Length) ? filePath.Substring(separatorIndex + 1) : null;
            if (fileName != null && fileName.Contains(lLQ0.ELQe.ULf1(71096)))
            {
                // The page name is the part of the file name before the first marker. It is looked
                // up in the document's name-to-id map.
                string pageName = fileName.Substring(0, fileName.IndexOf(lLQ0.ELQe.ULf1(71096), StringComparison.Ordinal));
                VVJB.cVJj<string, Guid> pageNameMap = cIjK.mIju.yIbd(client.QLna().gyor(), true);
                if (pageNameMap.ContainsKey(pageName))
                {
                    Guid pageId = pageNameMap[pageName];
                    isPageRequest = true;
                    // Regeneration of the page is handed to gLpN before the existence check below,
                    // with filePath passed so its write time can be compared.
                    B12G.C123.O127().gLpN(() => GeneratePrototype(client, pageId, filePath), true);
                }
                else if (pageName == lLQ0.ELQe.ULf1(71110))
                {
                    // This reserved name redirects to a fixed address under the same Xr5J host.
                    a.Mr5h(string.Concat(lLQ0.ELQe.ULf1(70208), Xr5J.ToString(), lLQ0.ELQe.ULf1(71124)));
                    return;
                }
                else if (pageName == lLQ0.ELQe.ULf1(71150))
                {
                    // This reserved name is served with project info injected into its text.
                    injectProjectInfo = true;
                }
            }

            if (filePath.EndsWith(lLQ0.ELQe.ULf1(71164)) && (filePath.Contains(lLQ0.ELQe.ULf1(48468)) || filePath.Contains(lLQ0.ELQe.ULf1(71176))))
            {
                // Files of this kind matching either substring are served from the install folder
                // rather than the temp folder.
                filePath = GetInstallFilePath(filePath);
            }

            if (!File.Exists(filePath))
            {
                // A page whose file does not exist yet gets an empty response with length 0, not
                // the error body.
                if (isPageRequest)
                {
                    a.Gr5d(lLQ0.ELQe.ULf1(70598), 0L, false, false);
                    return;
                }

                global::Logging.Logger.YVzs(lLQ0.ELQe.ULf1(71202), new object[] { filePath, a.Dr5l });
                a.Ir5m();
                a.mr5u.WriteLine(lLQ0.ELQe.ULf1(70906));
                a.mr5u.WriteLine(lLQ0.ELQe.ULf1(70980));
                a.mr5u.WriteLine(lLQ0.ELQe.ULf1(71042), (object)a.Dr5l);
                a.mr5u.WriteLine(lLQ0.ELQe.ULf1(71064));
                return;
            }

            lock (syncRoot)
            {
                // Taken under syncRoot so it cannot happen while GeneratePrototype is waiting or
                // building. The matching decrement is in the finally block.
                Interlocked.Increment(ref activeRequests);
            }

            try
            {
                using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // These three substrings mark text files, which are read and rewritten as
                    // strings. Every other file is copied as raw bytes.
                    if (filePath.Contains(lLQ0.ELQe.ULf1(71356)) || filePath.Contains(lLQ0.ELQe.ULf1(71368)) || filePath.Contains(lLQ0.ELQe.ULf1(71378)))
                    {
                        if (isPageRequest)
                        {
                            DateTime lastWriteTime = File.GetLastWriteTime(filePath);
                            // Builds a time stamp from the file's last write time: hour, minute
                            // and second, each formatted the same way, joined by a separator and
                            // followed by a terminator.
                            string timeString = string.Concat(new string[]
                            {
                                lastWriteTime.Hour.ToString(lLQ0.ELQe.ULf1(71390)),
                                lLQ0.ELQe.ULf1(1512),
                                lastWriteTime.Minute.ToString(lLQ0.ELQe.ULf1(71390)),
                                lLQ0.ELQe.ULf1(1512),
                                lastWriteTime.Second.ToString(lLQ0.ELQe.ULf1(71390)),
                                lLQ0.ELQe.ULf1(28644)
                            });
                            // Extracts the version part of the request with the same regex that
                            // was stripped from the path.
                            string version = Regex.Match(a.Dr5l, lLQ0.ELQe.ULf1(70630)).Value;
                            // A URL already carrying the current stamp is served as is. If it also
                            // has a query, it is redirected with '?' changed to '#', so the query
                            // becomes a fragment.
                            if (version != lLQ0.ELQe.ULf1(208450) && version == timeString)
                            {
                                if (queryIndex != -1)
                                {
                                    a.ar5o(a.Dr5l.Replace('?', '#'));
                                    return;
                                }
                            }
                            else
                            {
                                // Any other version is rewritten to the current stamp, inserted
                                // after the last '/'. The original query is re-appended after the
                                // separator, and the client is redirected. A page URL therefore
                                // always ends up naming the current file version.
                                string redirect = requestPath;
                                if (version != lLQ0.ELQe.ULf1(208450))
                                {
                                    redirect = redirect.Replace(version, lLQ0.ELQe.ULf1(208450));
                                }

                                int slashIndex = redirect.LastIndexOf('/');
                                int insertIndex = (slashIndex != -1) ? slashIndex + 1 : 0;
                                redirect = redirect.Insert(insertIndex, timeString);
                                if (queryIndex != -1)
                                {
                                    redirect = string.Concat(redirect, lLQ0.ELQe.ULf1(33200), a.Dr5l.Substring(queryIndex + 1));
                                }

                                a.ar5o(redirect);
                                return;
                            }
                        }

                        string text = new StreamReader(fileStream).ReadToEnd();
                        if (injectProjectInfo)
                        {
                            text = InsertProjectInfo(text);
                        }

                        // The length header is the UTF-8 byte count of the text after any
                        // injection, not the file size.
                        int byteCount = Encoding.UTF8.GetByteCount(text);
                        if (filePath.Contains(lLQ0.ELQe.ULf1(71356)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(70598), byteCount, false, false);
                        }
                        else if (filePath.Contains(lLQ0.ELQe.ULf1(71368)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(71398), byteCount, false, false);
                        }
                        else if (filePath.Contains(lLQ0.ELQe.ULf1(71378)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(71450), byteCount, false, false);
                        }

                        a.mr5u.Write(text);
                    }
                    else
                    {
                        // Binary types are chosen by the first substring that matches. The length
                        // is the file size, and the file is copied straight to the response
                        // stream.
                        if (filePath.Contains(lLQ0.ELQe.ULf1(71470)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(71482), fileStream.Length, true, false);
                        }
                        else if (filePath.Contains(lLQ0.ELQe.ULf1(2594)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(71504), fileStream.Length, true, false);
                        }
                        else if (filePath.Contains(lLQ0.ELQe.ULf1(71526)) || filePath.Contains(lLQ0.ELQe.ULf1(71538)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(71552), fileStream.Length, true, false);
                        }
                        else if (filePath.Contains(lLQ0.ELQe.ULf1(2606)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(71576), fileStream.Length, true, false);
                        }
                        else if (filePath.Contains(lLQ0.ELQe.ULf1(71606)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(71618), fileStream.Length, true, false);
                        }
                        else if (filePath.Contains(lLQ0.ELQe.ULf1(71640)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(71656), fileStream.Length, true, false);
                        }
                        else if (filePath.Contains(lLQ0.ELQe.ULf1(71680)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(71694), fileStream.Length, true, false);
                        }
                        else if (filePath.Contains(lLQ0.ELQe.ULf1(71164)))
                        {
                            a.Gr5d(lLQ0.ELQe.ULf1(71716), fileStream.Length, true, false);
                        }

                        fileStream.CopyTo(a.mr5u.BaseStream);
                    }

                    a.mr5u.BaseStream.Flush();
                }
            }
            finally
            {
                // Runs even when streaming throws, so a failed request cannot leave
                // GeneratePrototype waiting forever.
                Interlocked.Decrement(ref activeRequests);
            }
        }

        /// <summary>
        /// Keeps only the file name, after the last backslash or else the last slash, and joins it
        /// to EL5X(). With no separator at all, index -1 + 1 keeps the whole path as the name.
        /// </summary>
        private string GetInstallFilePath(string path)
        {
            int separatorIndex = path.LastIndexOf('\\');
            if (separatorIndex == -1)
            {
                separatorIndex = path.LastIndexOf('/');
            }

            string fileName = path.Substring(separatorIndex + 1);
            return Path.Combine(B12G.C123.n12P().EL5X(), fileName);
        }

        /// <summary>
        /// Only a request whose last path segment, lowercased, equals the fixed name is handled, as
        /// a clipboard copy. Any other request gets the Ir5m response.
        /// </summary>
        public override void BLuD(cr5T.vr5H a)
        {
            if (Enumerable.Last<string>(a.Dr5l.Split('/')).ToLower() == lLQ0.ELQe.ULf1(71762))
            {
                CopyToClipboard(a);
                return;
            }

            a.Ir5m();
        }

        /// <summary>
        /// Copies the request's dr50() value to the clipboard. The request gets wr5Q on success,
        /// Yr5f with the message on a reported failure, or Jr5n on an exception.
        /// </summary>
        private static void CopyToClipboard(object state)
        {
            cr5T.vr5H request = (cr5T.vr5H)state;
            try
            {
                string error;
                if (TryCopyToClipboard(request.dr50(), out error))
                {
                    request.wr5Q();
                }
                else
                {
                    global::Logging.Logger.zVzF(string.Concat(lLQ0.ELQe.ULf1(71782), error));
                    request.Yr5f(error);
                }
            }
            catch (Exception ex)
            {
                global::Logging.Logger.zVzF(string.Concat(lLQ0.ELQe.ULf1(71836), ex.ToString()));
                request.Jr5n(ex.ToString());
            }
        }

        /// <summary>
        /// Turns any exception from conversion or clipboard setup into false plus its text. On
        /// success the error stays an empty string.
        /// </summary>
        private static bool TryCopyToClipboard(object text,
            out string error)
        {
            error = "";
            try
            {
                SetClipboardText(ToText(text));
                return true;
            }
            catch (Exception ex)
            {
                error = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// A direct cast: a non-string value throws InvalidCastException, which TryCopyToClipboard
        /// reports as a failure.
        /// </summary>
        private static string ToText(object value)
        {
            return (string)value;
        }

        /// <summary>
        /// Stores the text under one fixed format key, then sets the clipboard through the host's
        /// gLpN dispatcher.
        /// </summary>
        private static void SetClipboardText(object text)
        {
            G1Ch.m1Cm dataObject = new G1Ch.m1Cm(false);
            dataObject.Q1CZ(lLQ0.ELQe.ULf1(71892), text);
            B12G.C123.O127().gLpN(() => B12G.C123.O127().uL2e().OLJ5(dataObject), true);
        }

        /// <summary>
        /// Inserts a prefix, randomNum and a terminator into each link matched by the primary and
        /// secondary regexes. Links containing either excluded string are left unchanged. Example:
        /// with randomNum 42, a match x/a.png gets the insert at index 2, right after the '/'.
        /// </summary>
        private string AddCacheBuster(
            string text,
            bool isCss,
            int randomNum)
        {
            MatchEvaluator linkEvaluator = (Match match) =>
            {
                string value = match.Value;
                if (value.ToLowerInvariant().Contains(lLQ0.ELQe.ULf1(208590)) || value.ToLowerInvariant().Contains(lLQ0.ELQe.ULf1(73848)))
                {
                    return value;
                }

                int slashIndex = value.LastIndexOf('/');
                // Without a slash the insert goes at index 1, after the match's first character.
                int insertIndex = (slashIndex != -1) ? slashIndex + 1 : 1;
                string result = value.Insert(insertIndex, lLQ0.ELQe.ULf1(208608) + randomNum.ToString() + lLQ0.ELQe.ULf1(28644));
                if (isCss)
                {
                    return result.Insert(1, lLQ0.ELQe.ULf1(208632));
                }

                return result;
            };

            // The secondary regex runs on the output of the primary one, so a link matched by both
            // is rewritten twice.
            text = Enumerable.Aggregate<Regex, string>(new Regex[]
            {
                primaryLinkRegex,
                secondaryLinkRegex
            }, text, (string current, Regex pattern) => pattern.Replace(current, linkEvaluator));

            if (isCss)
            {
                text = cssLinkRegex.Replace(text, (Match match) =>
                {
                    string value = match.Value;
                    if (value.ToLowerInvariant().Contains(lLQ0.ELQe.ULf1(208590)) || value.ToLowerInvariant().Contains(lLQ0.ELQe.ULf1(73848)))
                    {
                        return value;
                    }

                    int slashIndex = value.LastIndexOf('/');
                    // CSS matches put the insert after the last slash, or at index 4 without one.
                    // A second fixed string is then inserted at index 4 of the result.
                    int insertIndex = (slashIndex != -1) ? slashIndex + 1 : 4;
                    return value.Insert(insertIndex, lLQ0.ELQe.ULf1(208608) + randomNum.ToString() + lLQ0.ELQe.ULf1(28644)).Insert(4, lLQ0.ELQe.ULf1(208632));
                });
            }

            return text;
        }

        /// <summary>
        /// Removes one fixed string, then inserts the project info from VyoL(), wrapped in fixed
        /// text, before a marker found between a start and an end marker. If that marker is
        /// missing, it goes at the end marker.
        /// </summary>
        private string InsertProjectInfo(string html)
        {
            html = html.Replace(lLQ0.ELQe.ULf1(71904), "");
            int startIndex = html.IndexOf(lLQ0.ELQe.ULf1(72096), StringComparison.OrdinalIgnoreCase);
            int endIndex = html.IndexOf(lLQ0.ELQe.ULf1(72112), StringComparison.OrdinalIgnoreCase);
            // Both outer markers must be present with the start before the end; otherwise the
            // negative start or count makes IndexOf throw ArgumentOutOfRangeException.
            int markerIndex = html.IndexOf(lLQ0.ELQe.ULf1(72130), startIndex, endIndex - startIndex, StringComparison.OrdinalIgnoreCase);
            int insertIndex = (markerIndex != -1) ? markerIndex : endIndex;
            return html.Insert(insertIndex, lLQ0.ELQe.ULf1(72148) + client.QLna().VyoL() + lLQ0.ELQe.ULf1(72760));
        }

        /// <summary>
        /// Builds the three link regexes once around one shared pattern, with different prefixes
        /// and suffixes, all case-insensitive and multiline.
        /// </summary>
        static Pr4x()
        {
            sharedPattern = lLQ0.ELQe.ULf1(72794);
            primaryLinkRegex = new Regex(lLQ0.ELQe.ULf1(72886) + sharedPattern + lLQ0.ELQe.ULf1(72910), RegexOptions.IgnoreCase | RegexOptions.Multiline);
            secondaryLinkRegex = new Regex(lLQ0.ELQe.ULf1(72922) + sharedPattern + lLQ0.ELQe.ULf1(72946), RegexOptions.IgnoreCase | RegexOptions.Multiline);
            cssLinkRegex = new Regex(lLQ0.ELQe.ULf1(72958) + sharedPattern + lLQ0.ELQe.ULf1(72992), RegexOptions.IgnoreCase | RegexOptions.Multiline);
        }
    }
}
