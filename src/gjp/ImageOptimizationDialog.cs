/*
 * Optimizes a set of images on a background task as soon as the dialog is shown, showing only a
 * busy indicator meanwhile. Each optimized image goes into OptimizedImages under its source key. A
 * close request during a run cancels the run and keeps the dialog open. Finish then clears the
 * task reference and accepts the dialog, so the second close goes through. On a failure,
 * OptimizedImages becomes null and FailedDocument records the document details and the dialog's
 * location.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace gjp
{
    public class ImageOptimizationDialog : H4h.k4c
    {
        private Ppf.opO client;
        private CancellationTokenSource cancellation;
        private Task optimizationTask;
        private string documentName;
        private string documentPath;
        public bool RanOutOfMemory;
        private readonly ktf.wtO busyIndicator;

        /// <summary>
        /// The dialog shows only a busy indicator; the run starts when the dialog is shown, and a
        /// close requested during a run cancels it first (see OnClosing).
        /// </summary>
        public ImageOptimizationDialog(Ppf.opO client)
        {
            VxDz.txDm.oWct5B();
            this.client = client;
            this.OptimizedImages = new Dictionary<YJv.oJ2, BmV.ImageAsset>();
            this.busyIndicator = new ktf.wtO();
            this.Content = this.busyIndicator;
            // Subscribed to Shown, so the run starts as soon as the dialog appears, with no user
            // action.
            this.qhp5().Shown += new EventHandler(this.OnOptimizeClicked);
            this.qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(this.OnClosing));
        }

        public Ppf.opO Client
        {
            get
            {
                return this.client;
            }
            set
            {
                this.client = value;
            }
        }

        public IEnumerable<KeyValuePair<YJv.oJ2, BmV.ImageAsset>> SourceImages { get; set; }

        public Dictionary<YJv.oJ2, BmV.ImageAsset> OptimizedImages { get; private set; }

        public Tuple<string, string, global::Geometry.Vector2D> FailedDocument { get; set; }

        private async void OnOptimizeClicked(object sender, EventArgs e)
        {
            this.cancellation = new CancellationTokenSource();
            CancellationToken token = this.cancellation.Token;
            this.busyIndicator.pvYt();
            try
            {
                this.optimizationTask = this.RunOptimization(token);
                await this.optimizationTask;
                // Cancellation also ends in Finish(false), so images already optimized stay in
                // OptimizedImages.
                this.Finish(false);
            }
            catch (OperationCanceledException)
            {
                this.Finish(false);
            }
            catch (OutOfMemoryException)
            {
                // An out-of-memory failure is recorded separately so that Finish also clears the
                // image caches.
                this.FailedDocument = new Tuple<string, string, global::Geometry.Vector2D>(this.documentName, this.documentPath, this.qhp5().Location);
                this.RanOutOfMemory = true;
                this.Finish(true);
            }
            catch (Exception)
            {
                this.FailedDocument = new Tuple<string, string, global::Geometry.Vector2D>(this.documentName, this.documentPath, this.qhp5().Location);
                this.Finish(true);
            }
            finally
            {
                // Runs after Finish, so cancellation is still set whenever OnClosing sees a
                // non-null optimizationTask.
                this.cancellation.Dispose();
                this.cancellation = null;
            }
        }

        private Task RunOptimization(CancellationToken token)
        {
            return Task.Run(() =>
            {
                foreach (KeyValuePair<YJv.oJ2, BmV.ImageAsset> keyValuePair in this.SourceImages)
                {
                    // Cancellation is checked only between images, so an optimization already in
                    // progress finishes first.
                    if (token.IsCancellationRequested)
                    {
                        token.ThrowIfCancellationRequested();
                    }
                    // Keys already present are skipped, which also stops a repeated key from
                    // making Add throw.
                    if (this.OptimizedImages.ContainsKey(keyValuePair.Key))
                    {
                        continue;
                    }
                    BmV.ImageAsset optimized = hKg.eKU.OptimizeImage(keyValuePair.Value, wxDc.FxDB.bJku(198898), out string error);
                    // Results without a stream are left out, so callers see only images that were
                    // actually optimized.
                    if (!optimized.HasStream())
                    {
                        continue;
                    }
                    this.OptimizedImages.Add(keyValuePair.Key, optimized);
                    BmV.ImageAsset original = keyValuePair.Value;
                    // After a successful optimization, the original image is removed from the
                    // cache to release memory.
                    original.RemoveFromCache();
                    UVw.iVn.VTK5();
                }
            }, token);
        }

        public void OnClosing(object sender, h2J.VariableEventArgs e)
        {
            if (this.optimizationTask != null)
            {
                this.cancellation.Cancel();
                // Keeps the dialog open; the awaiting handler catches the cancellation and closes
                // the dialog through Finish.
                e.Value = true;
            }
        }

        private void Finish(bool failed)
        {
            if (failed)
            {
                if (this.RanOutOfMemory)
                {
                    BmV.ImageAsset.ClearCaches();
                }
                this.OptimizedImages = null;
                UVw.iVn.VTK5();
            }
            // Cleared before Accept so that OnClosing lets this close through instead of
            // cancelling again.
            this.optimizationTask = null;
            this.qhp5().Accept();
        }
    }
}
