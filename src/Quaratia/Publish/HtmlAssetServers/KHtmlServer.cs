/*
 * Publishes the open document as HTML into a private temp folder and serves that folder over the
 * local HTTP server this class inherits from HtmlAssetServer. RunForPage does a full save through
 * SaveModel, starts the server, builds a start URL for the current or first top-level page and
 * opens it in a browser. GetHtmlDocument maps each request path into the folder, refuses paths
 * that leave it, queues a re-save when a page file is asked for, and streams text or binary files
 * with a content type picked by substrings of the path. SaveModel and GetHtmlDocument share
 * fileLockObject and the writing counter, so a save waits until file reads already in progress
 * have finished. PostDocument accepts one endpoint that copies the request body to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using Quaratia.Diag;
using Quaratia.DocumentModel;
using Quaratia.Platform;
using Quaratia.Util;

namespace Quaratia.Publish.HtmlAssetServers
{
    using Localization = global::Quaratia.Localization.Localizer;
    public class KHtmlServer : HtmlAssetServer
    {
        /// <summary>
        /// Used only in the constructor to pick the folder suffix.
        /// </summary>
        private readonly Random rand;
        private readonly PClient client;
        /// <summary>
        /// Root of every file this server writes or serves; each request path is resolved under it
        /// and must stay inside it.
        /// </summary>
        private readonly string modelFolder;
        /// <summary>
        /// Reference time for SaveModel's freshness check: a file written before this time is
        /// always rewritten when requested. It starts a day in the past so that, until
        /// UpdateUndoReference runs, only undo timestamps decide.
        /// </summary>
        private DateTime serverStartTime;
        private readonly object fileLockObject;
        /// <summary>
        /// Number of file reads in progress in GetHtmlDocument; SaveModel spins until it reaches
        /// zero.
        /// </summary>
        private int writing;
        private static readonly string ParameterPattern = StringTable.Get(73710);
        /// <summary>
        /// The three patterns are compiled once, are case-insensitive and all wrap the shared
        /// ParameterPattern; only AddRandomToAssetUrls uses them.
        /// </summary>
        private static readonly Regex screenAssetsSearchPattern = new Regex(StringTable.Get(73802) + ParameterPattern + StringTable.Get(73826), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex glyphsAssetsSearchPattern = new Regex(StringTable.Get(73838) + ParameterPattern + StringTable.Get(73862), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex relativeImageUrlSearchPattern = new Regex(StringTable.Get(73874) + ParameterPattern + StringTable.Get(73908), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Set by RunForPage and cleared by Stop; OnPagesChanged does nothing unless it is set.
        /// </summary>
        private bool isRunningForSpecifiedPage;

        public KHtmlServer(PClient client)
        {
            rand = new Random();
            this.client = client;
            var tempDir = Path.Combine(ApplicationPreferences.Settings.TempFolder, StringTable.Get(71174));
            // Next(1, 99999) gives 1 to 99998, appended to the path with no separator, so the
            // folder ends in something like the fixed name followed by 4217.
            var randomNum = rand.Next(1, 99999);
            modelFolder = tempDir + randomNum;
            // Draws again until the name is not taken. The folder is not created here; the first
            // save writes into it.
            while (Directory.Exists(modelFolder))
            {
                tempDir = Path.Combine(ApplicationPreferences.Settings.TempFolder, StringTable.Get(71174));
                randomNum = rand.Next(1, 99999);
                modelFolder = tempDir + randomNum;
            }
            // Anything written in the last day counts as newer than the server start, so only undo
            // timestamps can force a rewrite until UpdateUndoReference is called.
            serverStartTime = DateTime.Now.AddDays(-1);
            fileLockObject = new object();
            client.UndoStack.PagesChanged += OnPagesChanged;
        }

        public void UpdateUndoReference()
        {
            // Moves the reference to now, so every page file written before this moment is
            // rewritten the next time it is requested.
            serverStartTime = DateTime.Now;
        }

        private void OnPagesChanged(object sender, EventArgs e)
        {
            if (!isRunningForSpecifiedPage)
                return;
            if (!Running)
                return;
            // Wiping the folder and doing a full save stops removed or renamed pages from leaving
            // stale files behind.
            FileUtility.DeleteDirectory(modelFolder);
            SaveModel(client, Guid.Empty);
        }

        public void RunForPage()
        {
            isRunningForSpecifiedPage = true;
            // A full save (empty page id) always writes; it runs before Start so the first request
            // finds files on disk.
            SaveModel(client, Guid.Empty);
            if (!Running) Start();
            var url = StringTable.Get(71198);
            Guid currentPageId;
            if (client.CurrentPage == null)
            {
                currentPageId = Guid.Empty;
            }
            else
            {
                // A current page that is not a ModelObject is cloned only to read its page guid.
                var page = client.CurrentPage as ModelObject;
                if (page == null)
                    page = client.CurrentPage.Clone();
                currentPageId = page.GetPageGuid();
            }
            var currentPage = client.PageManager.GetById(currentPageId);
            Guid startPageId;
            // A missing current page, or one of another type, falls back to the first top-level
            // sitemap page, which is Guid.Empty when the sitemap is empty.
            if (currentPage == null || currentPage.Type != StringTable.Get(13500))
                startPageId = client.PageManager.Sitemap.GetTopLevelPageIds().FirstOrDefault();
            else
                startPageId = currentPageId;
            var pageFileName = SaveService.GetPageFileName(client.UndoStack.Model, startPageId);
            var pageQuery = "";
            // Page id and file name are added only when SaveService knows a file name for the
            // start page; otherwise the URL has no page query.
            if (pageFileName != null)
            {
                var shortId = client.PageManager.GetById(startPageId).GetShortId();
                pageQuery = pageQuery + StringTable.Get(71222) + shortId;
                pageQuery = pageQuery + StringTable.Get(71234) + WebUtility.UrlEncode(pageFileName);
            }
            url = url + pageQuery;
            var prototypeViewOption = PrototypeSettings.GetPrototypeViewOptions();
            if (prototypeViewOption == PrototypeViewOptions.PagesOpen)
            {
                // Each view option has two suffix variants, chosen by whether a page query was
                // already appended.
                url += pageQuery.IsNullOrEmpty() ? StringTable.Get(71268) : StringTable.Get(71280);
            }
            else if (prototypeViewOption == PrototypeViewOptions.PlayerMinimized)
            {
                url += pageQuery.IsNullOrEmpty() ? StringTable.Get(71244) : StringTable.Get(71256);
            }
            var fullUrl = StringTable.Get(71292) + Port.ToString() + StringTable.Get(29808) + url;
            try
            {
                SystemSettings.Settings.OpenInBrowser(fullUrl, PrototypeSettings.GetBrowser());
            }
            catch (Exception ex)
            {
                // If the browser cannot be opened, the error is logged and the user is shown the
                // full URL.
                Log.Exception(ex);
                SystemSettings.ShowMessage(Localization.Format(StringTable.Get(71330), fullUrl));
            }
        }

        protected static int? GetStartingPortNumber()
        {
            // Null when no port is registered, otherwise the first registered port.
            return Ports.Count <= 0 ? null : (int?)Ports.First();
        }

        public void EnsureStarted()
        {
            var startingPortNumber = GetStartingPortNumber();
            // Starts only when no port is registered and no start is already under way, so
            // repeated calls do not start twice.
            if (startingPortNumber == null && !Starting)
            {
                Start();
            }
        }

        public void Stop()
        {
            if (!Running)
                return;
            isRunningForSpecifiedPage = false;
            FileUtility.DeleteDirectory(modelFolder);
            base.Stop();
            // If a port is still registered after the base stop, client previews are left alone;
            // otherwise every registered client's preview is reset.
            if (GetStartingPortNumber() != null)
                return;
            foreach (var openClient in ClientRegistry.Instance.GetClients())
                openClient.ResetPreview();
        }

        /// <summary>
        /// An empty pageId does a full save. A page id saves only that page and its references, and
        /// may be skipped when filePath already holds a file newer than every relevant change.
        /// </summary>
        private void SaveModel(PClient client, Guid pageId, string filePath = null)
        {
            Guid currentPageId = client.CurrentPage != null ? client.CurrentPage.GetPageGuid() : Guid.Empty;
            var currentPage = client.PageManager.GetById(currentPageId);

            bool currentIsPage = currentPage != null && currentPage.Type == StringTable.Get(13500);
            bool currentIsMaster = currentPage != null && currentPage.Type == StringTable.Get(2338);
            if (pageId != Guid.Empty)
            {
                // Pending edits on the open page are committed first, so the published file
                // reflects them.
                if (currentPageId != Guid.Empty && currentIsPage && currentPageId == pageId)
                {
                    client.CommitOuterObject(true);
                }
                DateTime date = filePath != null && File.Exists(filePath) ? File.GetLastWriteTime(filePath) : DateTime.MinValue;
                // Runs when the open item is a master or the target file exists; if neither holds,
                // the page is always written.
                if ((currentPageId != Guid.Empty && currentIsMaster) || date != DateTime.MinValue)
                {
                    var pagesChanged = client.UndoStack.Model.GetById(pageId).GetReferencedPageIds(true, true);
                    if (currentPageId != Guid.Empty && currentIsMaster)
                    {
                        // Commits only when the open master is among the pages the requested page
                        // references, since edits to it would show up in that page.
                        if (pagesChanged.Contains(currentPageId))
                        {
                            client.CommitOuterObject(true);
                        }
                    }

                    if (date != DateTime.MinValue)
                    {
                        var requestedPage = new HashList<Guid>();
                        requestedPage.Add(pageId);
                        // Latest undo timestamp over the requested page and its referenced pages.
                        // For example, file written 10:05, last change 10:03 and serverStartTime
                        // 10:00 means no write; a forced publish, a later change or
                        // UpdateUndoReference after 10:05 each lead to a rewrite.
                        DateTime? lastChange = pagesChanged.Union(requestedPage).Max(id => client.UndoStack.GetUndoTimestamp(id));
                        if (!ServerAssetsDownloader.ForcedPublish
                            && (!lastChange.HasValue || lastChange.Value <= date)
                            && serverStartTime <= date)
                            return;
                    }
                }
            }
            KPackage save = null;
            if (pageId != Guid.Empty)
            {
                // Recycling is turned off while the page is opened. If it cannot be opened as a
                // KPackage, an empty package carrying the page guid is saved in its place.
                using (client.PageManager.UseRecycling(null)) save = client.UndoStack.Open(pageId, StringTable.Get(13500)) as KPackage;
                if (save == null)
                {
                    save = new KPackage(client.UndoStack.Model, null);
                    save.SetPageGuid(pageId);
                }
            }
            var settings = DiskPageWriter.ForFileSet(client, client.DocumentSettings.GetPublishKind());
            if (settings == null)
            {
                // When no writer exists for the document's publish kind, that setting is changed
                // to the page manager's default and kept; if that also has no writer, the save
                // throws.
                client.DocumentSettings.SetPublishKind(client.PageManager.DefaultKind);
                settings = DiskPageWriter.ForFileSet(client, client.PageManager.DefaultKind);
                if (settings == null) throw new Exception(StringTable.Get(71528));
            }
            settings.Top = modelFolder;
            settings.Extension = settings.Download.Name;
            settings.Minify = true;
            lock (fileLockObject)
            {
                // Readers increment writing inside this same lock, so no new read can start while
                // this loop waits and the files are not rewritten while being streamed.
                while (writing > 0)
                {
                    Thread.Sleep(10);
                }
                SystemSettings.Settings.SetProgressCursor(CursorState.BusyState);
                // No package means a full save of the undo stack; otherwise only the changes for
                // that package are written with publish semantics.
                if (save == null) SaveService.SavePageToWriter(settings, client.UndoStack);
                else SaveService.SaveChangesToWriter(settings, client.UndoStack, save, false, ChangeActionKind.Publish, SaveActionType.Normal);
                SystemSettings.Settings.SetProgressCursor(CursorState.Default);
            }
        }

        public override void GetHtmlDocument(Invocation invocation)
        {
            // A request with this 9-character prefix brings the main window forward and sets a UI
            // flag on the UI thread, then returns without sending any response.
            if (invocation.Item.Length >= 9 && invocation.Item.First(9) == StringTable.Get(71636))
            {
                SystemSettings.Settings.InvokeAsync(() =>
                {
                    client.MainWindow.BringToFront();
                    client.UiState.ValdeRo.Info.Value = true;
                }, true);
                return;
            }
            if ((invocation.Item.Length >= 10 && invocation.Item.First(10) == StringTable.Get(71658)))
            {
                // This 10-character prefix gets only a header with length -1 and no body.
                invocation.WriteFile(StringTable.Get(71682), -1, false, true);
                return;
            }
            if (invocation.Item.Contains(StringTable.Get(71704)))
            {
                // Requests holding this marker are redirected to the same item with the marker
                // replaced.
                invocation.Redirect(invocation.Item.Replace(StringTable.Get(71704), StringTable.Get(34780)));
                return;
            }

            string relativePath = invocation.Item;
            var queryIdx = invocation.Item.IndexOf('?');
            if (queryIdx != -1)
            {
                relativePath = relativePath.Substring(0, queryIdx);
            }
            // The query is dropped and the token matched by the 71714 pattern is removed, so URLs
            // carrying the modification-time token added below still map to the real file.
            OLocalPath path = new OLocalPath(modelFolder + Regex.Replace(relativePath, StringTable.Get(71714), string.Empty));
            string filePath = path.ToLocalString().ToLowerInvariant();


            // Both sides are lowercased before comparing, so a path that resolves outside
            // modelFolder (for example through parent segments) gets a 404 with a four-line body.
            if (!filePath.StartsWith(modelFolder.ToLowerInvariant()))
            {
                Log.Warning(StringTable.Get(71776), filePath, invocation.Item, modelFolder);
                invocation.SendNotFound();

                invocation.Writer.WriteLine(StringTable.Get(71990));
                invocation.Writer.WriteLine(StringTable.Get(72064));
                invocation.Writer.WriteLine(StringTable.Get(72126), invocation.Item);
                invocation.Writer.WriteLine(StringTable.Get(72148));
                return;
            }

            bool isPage = false;
            bool getStartupHtml = false;
            var pos = filePath.LastIndexOf('\\');
            if (pos == -1)
            {
                pos = filePath.LastIndexOf('/');
            }

            // A page name exists only for files directly in modelFolder: with a 9-character folder
            // path and file at folder-path\home.html, pos is 9 and the name is "home.html";
            // anything in a subfolder gives null.
            string pageName = (pos == modelFolder.Length ? filePath.Substring(pos + 1) : null);

            if (pageName != null && pageName.Contains(StringTable.Get(72180)))
            {
                string pageNamePart = pageName.Substring(0, pageName.IndexOf(StringTable.Get(72180), StringComparison.Ordinal));
                // The part before the marker is looked up among the document's page names; a match
                // marks the request as a page and queues a save of that page on the UI thread. The
                // save is not awaited, so this response can still use the previous file.
                var hashPageList = SaveService.CreatePagesGuidsHashList(client.UndoStack.Model, true);
                if (hashPageList.ContainsKey(pageNamePart))
                {
                    var pageId = hashPageList[pageNamePart];
                    isPage = true;
                    SystemSettings.Settings.InvokeAsync(() => SaveModel(client, pageId, filePath), true);
                }
                else if (pageNamePart == StringTable.Get(72194))
                {
                    invocation.Redirect(StringTable.Get(71292) + Port.ToString() + StringTable.Get(72208));
                    return;
                }
                else if (pageNamePart == StringTable.Get(72234))
                {
                    // Marks the startup file, whose text is later changed by FixStartupUrl.
                    getStartupHtml = true;
                }
            }

            if (filePath.EndsWith(StringTable.Get(72248)))
            {
                // Such files are served from the documentation cache by file name instead of from
                // modelFolder.
                if ((filePath.Contains(StringTable.Get(49794)) || filePath.Contains(StringTable.Get(72260))))
                    filePath = GetProperFilePath(filePath);
            }

            if (!File.Exists(filePath))
            {
                // A page file that does not exist yet, for example because its queued save has not
                // run, gets an empty response of length 0 rather than a 404.
                if (isPage)
                {
                    invocation.WriteFile(StringTable.Get(71682), 0, false, false);
                    return;
                }

                Log.Warning(StringTable.Get(72286), filePath, invocation.Item);
                invocation.SendNotFound();

                invocation.Writer.WriteLine(StringTable.Get(71990));
                invocation.Writer.WriteLine(StringTable.Get(72064));
                invocation.Writer.WriteLine(StringTable.Get(72126), invocation.Item);
                invocation.Writer.WriteLine(StringTable.Get(72148));
                return;
            }

            lock (fileLockObject)
            {
                // Counted under the lock so that a save holding it has already seen all current
                // readers; the finally below always releases the count.
                Interlocked.Increment(ref writing);
            }
            try
            {
                using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // These three kinds are read as text so that pages can be redirected and the
                    // startup file edited; every other kind is copied raw.
                    if (filePath.Contains(StringTable.Get(72440)) || filePath.Contains(StringTable.Get(72452)) || filePath.Contains(StringTable.Get(72462)))
                    {
                        if (isPage)
                        {
                            var date = File.GetLastWriteTime(filePath);
                            // Token built from the file's hour, minute and second, each formatted
                            // the same way and joined by separators; it changes whenever the file
                            // is rewritten.
                            string lastModifiedOnServer = date.Hour.ToString(StringTable.Get(72474)) + StringTable.Get(1512) + date.Minute.ToString(StringTable.Get(72474)) + StringTable.Get(1512) + date.Second.ToString(StringTable.Get(72474)) + StringTable.Get(29808);
                            string lastModifiedOfFile = Regex.Match(invocation.Item, StringTable.Get(71714)).Value;
                            // When the requested token is missing or stale, the client is
                            // redirected to the same relative path with the current token placed
                            // before the file name and the query reattached, so the URL changes
                            // whenever the page is rewritten.
                            if (lastModifiedOfFile == string.Empty || lastModifiedOfFile != lastModifiedOnServer)
                            {
                                var originalRelativePath = relativePath;
                                if (lastModifiedOfFile != String.Empty) originalRelativePath = originalRelativePath.Replace(lastModifiedOfFile, String.Empty);
                                int ctr = originalRelativePath.LastIndexOf('/');
                                var newpos = ctr != -1 ? ctr + 1 : 0;
                                originalRelativePath = originalRelativePath.Insert(newpos, lastModifiedOnServer);
                                if (queryIdx != -1)
                                {
                                    originalRelativePath += StringTable.Get(34780) + invocation.Item.Substring(queryIdx + 1);
                                }
                                invocation.RelativeReference(originalRelativePath);
                                return;
                            }
                            if (queryIdx != -1)
                            {
                                // With a current token and a query, the client is redirected with
                                // the query turned into a fragment, which the next request no
                                // longer carries.
                                invocation.RelativeReference(invocation.Item.Replace('?', '#'));
                                return;
                            }
                        }
                        var inputText = new StreamReader(stream).ReadToEnd();
                        if (getStartupHtml)
                        {
                            inputText = FixStartupUrl(inputText);
                        }
                        // The length is counted in UTF-8 bytes of the final text, not the file
                        // size, because FixStartupUrl can change it.
                        var length = Encoding.UTF8.GetByteCount(inputText);
                        if (filePath.Contains(StringTable.Get(72440)))
                        {
                            invocation.WriteFile(StringTable.Get(71682), length, false, false);
                        }
                        else if (filePath.Contains(StringTable.Get(72452)))
                        {
                            invocation.WriteFile(StringTable.Get(72482), length, false, false);
                        }
                        else if (filePath.Contains(StringTable.Get(72462)))
                        {
                            invocation.WriteFile(StringTable.Get(72534), length, false, false);
                        }
                        invocation.Writer.Write(inputText);
                    }
                    else
                    {
                        // The first matching substring sets the content type; a path that matches
                        // none is copied without a WriteFile header.
                        if (filePath.Contains(StringTable.Get(72554)))
                        {
                            invocation.WriteFile(StringTable.Get(72566), stream.Length, true, false);
                        }
                        else if (filePath.Contains(StringTable.Get(2594)))
                        {
                            invocation.WriteFile(StringTable.Get(72588), stream.Length, true, false);
                        }
                        else if (filePath.Contains(StringTable.Get(72610)) || filePath.Contains(StringTable.Get(72622)))
                        {
                            invocation.WriteFile(StringTable.Get(72636), stream.Length, true, false);
                        }
                        else if (filePath.Contains(StringTable.Get(2606)))
                        {
                            invocation.WriteFile(StringTable.Get(72660), stream.Length, true, false);
                        }
                        else if (filePath.Contains(StringTable.Get(72690)))
                        {
                            invocation.WriteFile(StringTable.Get(72702), stream.Length, true, false);
                        }
                        else if (filePath.Contains(StringTable.Get(72724)))
                        {
                            invocation.WriteFile(StringTable.Get(72740), stream.Length, true, false);
                        }
                        else if (filePath.Contains(StringTable.Get(72764)))
                        {
                            invocation.WriteFile(StringTable.Get(72778), stream.Length, true, false);
                        }
                        else if (filePath.Contains(StringTable.Get(72248)))
                        {
                            invocation.WriteFile(StringTable.Get(72800), stream.Length, true, false);
                        }

                        stream.CopyTo(invocation.Writer.BaseStream);
                    }
                    invocation.Writer.BaseStream.Flush();
                }
            }
            finally
            {
                Interlocked.Decrement(ref writing);
            }
        }

        private string GetProperFilePath(string source)
        {
            // attempt to find last backslash
            var pos = source.LastIndexOf('\\');
            if (pos == -1)
            {
                // attempt to find last frontslash
                pos = source.LastIndexOf('/');
            }
            var filename = source.Substring(pos + 1);
            return Path.Combine(ApplicationPreferences.Settings.DocumentationCache, filename);
        }

        public override void PostDocument(Invocation invocation)
        {
            // Only the lowercased last path segment is compared; any other POST gets 404.
            if (invocation.Item.Split('/', StringSplitOptions.None).Last().ToLower() == StringTable.Get(72846))
            {
                CopyToClipboard(invocation);
            }
            else
            {
                invocation.SendNotFound();
            }
        }

        private static void CopyToClipboard(Invocation invocation)
        {
            try
            {
                string error;
                // A failed clipboard write becomes an error response with the exception text; an
                // exception from reading the body becomes a server error.
                if (TrySetClipboardData(invocation.ReadBody(), out error))
                {
                    invocation.SendOk();
                }
                else
                {
                    Log.Info(StringTable.Get(72866) + error);
                    invocation.SendError(error);
                }
            }
            catch (Exception ex)
            {
                Log.Info(StringTable.Get(72920) + ex.ToString());
                invocation.SendServerError(ex.ToString());
            }
        }

        private static bool TrySetClipboardData(object body, out string error)
        {
            error = "";
            try
            {
                // A body that is not a string fails the cast in AsText and is reported through
                // error instead of thrown.
                SetClipboardData(AsText(body));
                return true;
            }
            catch (Exception ex)
            {
                error = ex.ToString();
                return false;
            }
        }

        private static string AsText(object body)
        {
            return (string)body;
        }

        private static void SetClipboardData(object data)
        {
            // The data is stored under one format and set on the clipboard from the UI thread
            // through InvokeAsync.
            var dataObject = new ClipboardData(false);
            dataObject.SetData(StringTable.Get(72976), data);
            SystemSettings.Settings.InvokeAsync(() => SystemSettings.Settings.Clipboard.SetDataObject(dataObject), true);
        }

        private string AddRandomToAssetUrls(string text, bool isCss, int randomNum)
        {
            // Both asset patterns are applied in turn, and the image pattern only for CSS; every
            // match gets the same randomNum.
            text = new[] { screenAssetsSearchPattern, glyphsAssetsSearchPattern }
                .Aggregate(text, (current, pattern) => pattern.Replace(current, match => AddRandomToAssetUrl(match.Value, randomNum, isCss)));
            if (isCss)
            {
                text = relativeImageUrlSearchPattern.Replace(text, match => AddRandomToImageUrl(match.Value, randomNum));
            }
            return text;
        }

        private static string AddRandomToAssetUrl(string url, int randomNum, bool isCss)
        {
            // URLs containing either of these two markers are returned unchanged.
            if (url.ToLowerInvariant().Contains(StringTable.Get(203744)))
                return url;
            if (url.ToLowerInvariant().Contains(StringTable.Get(74764)))
                return url;
            var pos = url.LastIndexOf('/');
            // The token goes after the last '/', or at index 1 when there is no slash; for CSS a
            // prefix is also inserted at index 1 of the result.
            var insertPos = pos != -1 ? pos + 1 : 1;
            var result = url.Insert(insertPos, StringTable.Get(203762) + randomNum.ToString() + StringTable.Get(29808));
            if (isCss)
                return result.Insert(1, StringTable.Get(203786));
            return result;
        }

        private static string AddRandomToImageUrl(string url, int randomNum)
        {
            if (url.ToLowerInvariant().Contains(StringTable.Get(203744)))
                return url;
            if (url.ToLowerInvariant().Contains(StringTable.Get(74764)))
                return url;
            var pos = url.LastIndexOf('/');
            // Same as AddRandomToAssetUrl, except that without a slash the token goes at index 4
            // and the prefix is always inserted at index 4.
            var insertPos = pos != -1 ? pos + 1 : 4;
            return url.Insert(insertPos, StringTable.Get(203762) + randomNum.ToString() + StringTable.Get(29808)).Insert(4, StringTable.Get(203786));
        }

        private string FixStartupUrl(string inputText)
        {
            // A fixed fragment is removed. The document data is then inserted before the third
            // marker when it lies between the start and end markers, otherwise before the end
            // marker; both of those markers must be present in the text.
            inputText = inputText.Replace(StringTable.Get(72988), "");
            var startPos = inputText.IndexOf(StringTable.Get(73180), StringComparison.OrdinalIgnoreCase);
            var endPos = inputText.IndexOf(StringTable.Get(73196), StringComparison.OrdinalIgnoreCase);
            var foundPos = inputText.IndexOf(StringTable.Get(73214), startPos, endPos - startPos, StringComparison.OrdinalIgnoreCase);
            var insertPos = foundPos != -1 ? foundPos : endPos;
            return inputText.Insert(insertPos, StringTable.Get(73232) + client.UndoStack.GetDocumentData() + StringTable.Get(73676));
        }
    }
}
