/*
 * Uploads a packaged prototype to a share server and then polls the server until processing
 * finishes, reporting progress and publish state as it goes. Execute runs the upload and then the
 * status loop on the operation's worker thread, and each state change is raised to listeners
 * through the UI dispatcher. On success, the server's reply fills the public URL, workspace and
 * name properties and is written into the document's settings. A simulated path runs the same
 * state sequence with timed delays instead of network calls. Static helpers shift stacked
 * coachmarks when one appears or disappears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Quaratia.Client.Document;
using Quaratia.Client.Operations;
using Quaratia.Client.Share;
using Quaratia.Client.UI;
using Quaratia.Client.Util;

namespace Quaratia.Client.Publish
{
    public class AxPublisher : AxAsyncOperation
    {
        private readonly AxDocument doc;
        private ValdeRoUploadInfo uploadInfo;
        private string prototypeId;
        private string workspaceName;
        /// <summary>
        /// Guards the shared coachmark list when a closed popup's coachmark is removed.
        /// </summary>
        private static readonly object _coachmarksLock = new object();

        // static reference to coachmarks to keep track of old and new coachmarks
        private static readonly List<AxCoachmark> _coachmarks = new List<AxCoachmark>();

        /// <summary>
        /// Backs the StateChanged event; setState raises it on the UI thread.
        /// </summary>
        private readonly WeakEventSource stateChangedHandlers = new WeakEventSource();

        public String PrototypeId
        {
            get { return prototypeId; }
            private set { prototypeId = value; }
        }

        public string ShareUrl { get; private set; }

        public string AdminUrl { get; private set; }

        public string WorkspaceName
        {
            get { return workspaceName; }
            private set { workspaceName = value; }
        }

        public string PrototypeName { get; private set; }

        public ValdeRoPublishState State { get; private set; }

        /// <summary>
        /// Read from uploadInfo on every access, so it reflects any change to its credentials, such
        /// as Clear after a credentials failure.
        /// </summary>
        public ValdeRoCredentials Creds
        {
            get { return uploadInfo.GetCreds(); }
        }

        public event EventHandler StateChanged
        {
            add { stateChangedHandlers.Add(value, true); }
            remove { stateChangedHandlers.Remove(value); }
        }

        /// <summary>
        /// Instances start in the Uploading state before Execute runs.
        /// </summary>
        private AxPublisher(AxDocument doc, ValdeRoUploadInfo uploadInfo)
        {
            this.doc = doc;
            this.uploadInfo = uploadInfo;
            setState(ValdeRoPublishState.Uploading);
        }


        /// <summary>
        /// lock around getting rid of old coachmarks
        /// </summary>
        private static void removeCoachmarks(object target, object e)
        {
            lock (_coachmarksLock)
            {
                // The popup's content is expected to be a coachmark; the casts fail for anything
                // else.
                var popup = (AxPopup)target;
                var coachmark = (AxCoachmark)(object)popup.GetContent();

                // Every coachmark below the removed one moves up by its height plus a 10-unit gap,
                // closing the space it left.
                _coachmarks.Remove(coachmark);
                foreach (var oldCoachmark in _coachmarks.FilterWhere(mark => coachmark.IsAbove(mark)))
                    oldCoachmark.Nudge(new Dimension2D(0, -(coachmark.Height + 10)));
            }
        }

        private static void addCoachmarks(object target, object e)
        {
            // The new coachmark is skipped by reference, and only marks below it are pushed down
            // by the height carried in the event argument.
            var coachmark = ((AxCoachmark)target);
            var previousCoachmarks = _coachmarks.FilterWhere(mark => !ReferenceEquals(coachmark, mark) && coachmark.IsAbove(mark));

            foreach (var oldCoachmark in previousCoachmarks)
                oldCoachmark.Nudge(new Dimension2D(0, ((AxProperties)e).getSize().Height));
        }

        protected override void Execute()
        {
            doWork();
        }

        private void doWork()
        {
            PrototypeId = uploadInfo.PrototypeId;

            String tempPath = Path.Combine(AXGlobal.GetApplication().GetTempPath(), "publish");
            tempPath = Path.Combine(tempPath, uploadInfo.GetTempFolderName());
            String filePath = Path.Combine(tempPath, uploadInfo.GetUploadFileName());

            AxDictionary<string, string> requestParams;
            AxDictionary<string, string> files;
            // The parameters depend on whether this is a new prototype or an update to an existing
            // one.
            BuildUploadParameters(filePath, out requestParams, out files);

            FileInfo fi = new FileInfo(filePath);
            // Reports 0% before the transfer starts, or the complete message at once if the file
            // is empty.
            uploadProgressCallback(0L, fi.Length);

            AxDictionary<string, object> dict = AxWebTask.FileUploadMulti(uploadInfo.GetCreds().Host + "/api/share/create",
                requestParams, files, new Func<long, long, bool>(uploadProgressCallback), null);

            // The temp folder is removed whatever the upload result. An IOException is ignored so
            // that the response is still handled.
            try
            {
                AxFileUtil.DeleteDirectory(tempPath);
            }
            catch (IOException)
            {
            }

            // A failed create request ends the operation here with Failure. If the server flags
            // bad credentials, the stored credentials are cleared so they are not sent again.
            if (!((bool)dict[PublishResponse.SUCCESS]))
            {
                setProgress(AxLanguage.Translate((string)dict[PublishResponse.MESSAGE]));
                setState(ValdeRoPublishState.Failure);
                if (dict.ContainsKey(PublishResponse.INVALID_CREDENTIALS) && (bool)dict[PublishResponse.INVALID_CREDENTIALS])
                    uploadInfo.GetCreds().Clear();
                return;
            }

            SetPublishedPrototype(dict);
            AxLog.Print("Prototype upload finished. Canceled: {0}", new object[] { isCanceled() });

            // Polls the status endpoint about once a second until the server reports done or the
            // operation is canceled.
            while (!isCanceled())
            {
                var statusParams = new AxDictionary<string, string>();
                statusParams[WEBFILE.Language] = AxLanguage.CurrentCode;

                dict = AxWebTask.FileUploadMulti(uploadInfo.GetCreds().Host + AX_PUBLISH.COMMAND.STATUS_PATH + PrototypeId,
                    statusParams, null, null, null);

                // A reply without a status-success entry counts as a server error. The URLs are
                // blanked and completion is signaled.
                if (!dict.ContainsKey(PublishResponse.STATUS_SUCCESS))
                {
                    setProgress(AxPublishStrings.ServerError);
                    setState(ValdeRoPublishState.Failure);
                    ShareUrl = "";
                    AdminUrl = "";
                    onCompleted(EventArgs.Empty);
                    AxWebTask.Cleanup();
                    return;
                }

                setProgress(AxLanguage.Translate((string)dict[PublishResponse.STATUS_MESSAGE]));

                // While not done, the server's message is only shown as progress and the loop
                // continues.
                if ((bool)dict[PublishResponse.STATUS_DONE])
                {
                    if ((bool)dict[PublishResponse.STATUS_SUCCESS])
                    {
                        setState(ValdeRoPublishState.Success);
                    }
                    else
                    {
                        setState(ValdeRoPublishState.Failure);
                        ShareUrl = "";
                        AdminUrl = "";
                    }
                    onCompleted(EventArgs.Empty);
                    AxWebTask.Cleanup();
                    return;
                }

                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// The base cancel is what isCanceled reads, so the status loop and the upload callback
        /// stop on their next check.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();
            setState(ValdeRoPublishState.Canceled);
        }

        private void setState(ValdeRoPublishState state)
        {
            State = state;
            // Handlers run on the UI thread even though setState is called from the worker thread.
            AXGlobal.GetUiDispatcher().Invoke(new AxCallback(raiseStateChanged), true);
        }

        private void raiseStateChanged()
        {
            stateChangedHandlers.Raise(this, EventArgs.Empty);
        }

        protected void PublishSimulated(bool failUpload, bool failProcessing)
        {
            simulatePublish(failUpload, failProcessing);
        }

        private void simulatePublish(bool failUpload, bool failProcessing)
        {
            PrototypeId = uploadInfo.PrototypeId;

            // 21 steps from 0 to 100 by 5, each 200 ms, take about 4.2 s of fake upload.
            for (int i = 0; i <= 100; i += 5)
            {
                uploadProgressCallback(i, 100L);
                Thread.Sleep(200);
            }

            Thread.Sleep(2000);

            if (failUpload)
            {
                setProgress("Publishing failed.");
                setState(ValdeRoPublishState.Failure);
                return;
            }

            // The "N" format gives 32 hex digits with no dashes. The first 6 form the fake id.
            string stubId = Guid.NewGuid().ToString("N").Substring(0, 6);
            var dict = new AxDictionary<string, object>
            {
                ["Url"] = "http://prototypes.example/" + stubId + "/",
                ["prototypeID"] = stubId
            };
            SetPublishedPrototype(dict);

            // Cancellation is checked only once here, after the fake prototype has been recorded.
            if (isCanceled())
            {
                return;
            }

            for (int i = 0; i < 100; ++i)
            {
                setProgress("Processing prototype...");
                Thread.Sleep(100);
            }

            if (failProcessing)
            {
                setProgress(AxPublishStrings.ServerError);
                setState(ValdeRoPublishState.Failure);
                ShareUrl = "";
                AdminUrl = "";
                onCompleted(EventArgs.Empty);
                return;
            }

            setState(ValdeRoPublishState.Success);
            onCompleted(EventArgs.Empty);
        }

        void SetPublishedPrototype(AxDictionary<string, Object> dict)
        {
            // An update keeps the existing id. A create takes the id the server assigned.
            PrototypeId = !uploadInfo.Create ? uploadInfo.PrototypeId : (string)dict["prototypeID"];
            doc.GetModel().DocumentSettings.PrototypeId = PrototypeId;

            string url = dict["Url"] as string;
            // If the reply has no string URL, a share address is built from the prototype id.
            if (url == null)
                url = "http://prototypes.example/#p=" + PrototypeId;
            string doShareWorkspaceUrl = url;
            ShareUrl = doShareWorkspaceUrl;
            AdminUrl = Creds.GetAdminUrl(PrototypeId);

            string workspace = dict[PublishResponse.WORKSPACE_NAME] as string;
            if (workspace == null)
                workspace = "";
            WorkspaceName = workspace;
            // Empty workspace or prototype names are kept on this object but do not overwrite the
            // document settings.
            if (AxStringUtil.HasText(WorkspaceName))
                doc.GetModel().DocumentSettings.WorkspaceName = WorkspaceName;

            string prototypeName = dict[PublishResponse.PROTOTYPE_NAME] as string;
            if (prototypeName == null)
                prototypeName = "";
            PrototypeName = prototypeName;
            if (AxStringUtil.HasText(PrototypeName))
                doc.GetModel().DocumentSettings.PrototypeName = PrototypeName;

            // The Generating state marks the upload as accepted while the server processes it. The
            // last-used address, login and host are saved for later publishes.
            setState(ValdeRoPublishState.Generating);
            doc.GetModel().DocumentSettings.LastUsedPublishAddress = doShareWorkspaceUrl;
            doc.GetModel().DocumentSettings.LastUsedLoginId = uploadInfo.GetCreds().GetLoginId();
            doc.GetModel().DocumentSettings.LastUsedPublishHost = uploadInfo.GetCreds().Host;
        }

        private void BuildUploadParameters(string filePath, out AxDictionary<String, String> requestParams, out AxDictionary<String, String> files)
        {
            requestParams = new AxDictionary<string, string>()
            {
                [WEBFILE.UserID] = Creds.Email,
                [WEBFILE.Password] = AxCrypto.EncryptPassword(Creds.Password),
                [WEBFILE.MachineHash] = Creds.GetMachineHash(),
                [WEBFILE.ConfigID] = uploadInfo.ConfigId.ToString(),
                [WEBFILE.Create] = uploadInfo.Create.ToString(),
                [WEBFILE.Language] = AxLanguage.CurrentCode
            };

            if (Creds.HasToken())
                requestParams[WEBFILE.AccessToken] = Creds.Token;

            // A create sends the file name, password options and optional folder. An update sends
            // the target id and a password only when it has changed.
            if (uploadInfo.Create)
            {
                requestParams[WEBFILE.FileName] = uploadInfo.Filename;
                requestParams[WEBFILE.PrototypePwd] = Uri.EscapeDataString(uploadInfo.Password);
                requestParams[WEBFILE.EnablePassword] = uploadInfo.DoPassword().ToString();
                if (!string.IsNullOrEmpty(uploadInfo.FolderId))
                    requestParams[WEBFILE.FolderID] = uploadInfo.FolderId;
            }
            else
            {
                requestParams[WEBFILE.PrototypeId] = uploadInfo.PrototypeId;
                if (uploadInfo.PasswordChanged())
                    requestParams[WEBFILE.PrototypePwd] = Uri.EscapeDataString(uploadInfo.Password);
            }

            // The note is sent only when it is non-null, so an empty string is still sent.
            if (uploadInfo.PublishNote != null)
                requestParams[WEBFILE.PublishNote] = uploadInfo.PublishNote;

            files = new AxDictionary<string, string>();
            // Maps the upload form field to the local file path that FileUploadMulti reads.
            files[WEBFILE.UploadFile] = filePath;
        }

        private Boolean uploadProgressCallback(long bytesTransfered, long totalBytes)
        {
            // For example, 512 of 2048 bytes gives 0.25, shown as 25%. When both counts are 0, the
            // complete branch runs and the ratio is never used.
            double percentComplete = (double)bytesTransfered / (double)totalBytes;
            if (bytesTransfered != totalBytes)
            {
                double roundedPct = Math.Round(percentComplete * 100);
                setProgress(AxLanguage.Translate(string.Format("Uploading prototype... {0}%", roundedPct)));
                setProgressValue(roundedPct);
            }
            else
            {
                setProgress(AxLanguage.Translate("Prototype uploading is complete."));
            }

            setState(ValdeRoPublishState.Uploading);
            // Returns whether the operation has been canceled, so the caller of the callback can
            // learn that the user stopped the transfer.
            return isCanceled();
        }
    }
}
