/*
 * Wraps a local preview server that is fed by a remote source, starting and stopping it on
 * background tasks. UpdateData reloads the file through the remote, clears the server's file-hash
 * cache for the returned directory, enables remote-file handling, then reports each changed path
 * to the main frame. While that flag is set and the server is Started, team-file change events
 * clear the remote cache and reload the file. Dispose nulls the server field, so Stop and the
 * handlers need it non-null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Quaratia.DocumentModel.Saving;
using Quaratia.PreviewServer;
using StringHelper = global::MelsaVan.StringExtensions;

namespace ADLSharpUI.Core
{
    public class Preview : IPreview, IDisposable
    {
        private readonly Client _client;
        private readonly IRemote _remote;
        private LocalPreviewServer _localServer;
        /// <summary>
        /// Set only at the end of UpdateDataInternal and cleared first in Stop, so change events
        /// arriving during shutdown are ignored.
        /// </summary>
        private bool _remoteFilesEnabled;

        public Preview(Client client)
        {
            _client = client;
            _client.TeamProject.TeamFileChanged += new EventHandler<DataEventArgs<DocumentChangeAction>>(TeamProject_TeamFileChanged);
            _remote = new Remote(client);
            _localServer = new LocalPreviewServer(_remote);
        }
        
        public Task Start()
        {
            // Task.Run with a Func<Task> returns a task that finishes when the server's own Start
            // task does.
            return Task.Run(new Func<Task>(StartServer), default(CancellationToken));
        }
        
        public Task UpdateData()
        {
            return Task.Run(new Func<Task>(UpdateDataInternal), default(CancellationToken));
        }
        
        public async Task Stop()
        {
            _remoteFilesEnabled = false;
            await _localServer.Stop(default(CancellationToken));
            _remote.ClearCache();
        }
        
        public void Dispose()
        {
            _localServer.Dispose();
            _localServer = null;
        }
        
        private void TeamProject_TeamFileChanged(object sender, DataEventArgs<DocumentChangeAction> e)
        {
            // Events before the first UpdateData, or while the server is not Started, do nothing.
            if (_remoteFilesEnabled && _localServer.Status == PreviewServerStatus.Started)
            {
                _remote.ClearCache();
                MainFrame.Instance.Invoke(new UiCallback(ReloadPreviewFile), true);
            }
        }
        
        private void NotifyOfChanges(IReadOnlyCollection<Uri> pathsChanged)
        {
            foreach (Uri pathChanged in pathsChanged)
            {
                string url = _remote.RelativeURL(pathChanged);
                try
                {
                    MainFrame.Instance.NotifyPreviewFileChanged(url, PreviewSettings.Current);
                }
                catch (Exception exception)
                {
                    Log.Error(exception);
                    MainFrame.Instance.Invoke(new UiCallback(delegate
                    {
                        MainFrame.PostMessage(StringHelper.Format(ResourceStrings.Get(70942), new object[] { url }));
                    }), true);
                }
            }
        }
        
        private Task StartServer()
        {
            return _localServer.Start(default(CancellationToken));
        }
        
        private async Task UpdateDataInternal()
        {
            // The path returned by ReloadFile names the directory whose hash cache is cleared
            // below.
            string outputPath = string.Empty;
            MainFrame.Instance.Invoke(new UiCallback(delegate
            {
                outputPath = _remote.ReloadFile(Guid.Empty, null);
            }), true);

            DirectoryInfo dir = new DirectoryInfo(outputPath);
            await _localServer.ClearFileHashCache(dir, default(CancellationToken));
            // Set only after the hash cache is cleared, just before changed paths are reported.
            _remoteFilesEnabled = true;
            NotifyOfChanges(_localServer.GetChangedPaths());
        }

        private void ReloadPreviewFile()
        {
            // The returned path is discarded here, unlike in UpdateDataInternal.
            _remote.ReloadFile(Guid.Empty, null);
        }
    }
}
