/*
 * Optimizes a set of images on a background task, storing each result in a dictionary under the
 * same key as its source image, then reports completion. OnOptimizeStarted creates a cancellation
 * source and calls statusView.gqpw. It then awaits OptimizeImagesAsync and hands the outcome to
 * FinishOptimizing. OnClosing cancels the run while optimizeTask is set. On failure a tuple of
 * failureName, failureDetail and a location is recorded and the optimized dictionary is dropped.
 * The optimized dictionary must already exist when a run starts, because the worker calls
 * ContainsKey and Add on it directly.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace rvo
{
    public partial class Xv8 : mEc.hEL
    {
        public doC.coO Client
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
        private doC.coO client;
        public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<FRF.sR1, Yl3.ImageAsset>> GetImages()
        {
            return this.images;
        }
        public void SetImages(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<FRF.sR1, Yl3.ImageAsset>> value)
        {
            this.images = value;
        }
        private System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<FRF.sR1, Yl3.ImageAsset>> images;
        public System.Collections.Generic.Dictionary<FRF.sR1, Yl3.ImageAsset> GetOptimizedImages()
        {
            return this.optimizedImages;
        }
        private void SetOptimizedImages(System.Collections.Generic.Dictionary<FRF.sR1, Yl3.ImageAsset> value)
        {
            this.optimizedImages = value;
        }
        private System.Collections.Generic.Dictionary<FRF.sR1, Yl3.ImageAsset> optimizedImages;
        private System.Threading.CancellationTokenSource cancellationSource;
        private System.Threading.Tasks.Task optimizeTask;
        private string failureName;
        private string failureDetail;
        public System.Tuple<string, string, irxv.srxh> GetFailureInfo()
        {
            return this.failureInfo;
        }
        public void SetFailureInfo(System.Tuple<string, string, irxv.srxh> value)
        {
            this.failureInfo = value;
        }
        private System.Tuple<string, string, irxv.srxh> failureInfo;
        /// <summary>
        /// Set true only by the out-of-memory handler. FinishOptimizing reads it to decide whether
        /// to clear the shared image cache.
        /// </summary>
        public bool OutOfMemoryOccurred;
        private readonly pOC.COO statusView;
        /// <summary>
        /// Every exception is caught here, which matters because an async void handler has no
        /// caller to catch for it.
        /// </summary>
        private async void OnOptimizeStarted(object sender, System.EventArgs e)
        {
            this.cancellationSource = new CancellationTokenSource();
            CancellationToken token = this.cancellationSource.Token;
            this.statusView.gqpw();
            try
            {
                try
                {
                    this.optimizeTask = this.OptimizeImagesAsync(token);
                    await this.optimizeTask;
                    this.FinishOptimizing(false);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled run is treated as a normal finish, so images optimized before
                    // cancellation are kept.
                    this.FinishOptimizing(false);
                }
                catch (OutOfMemoryException)
                {
                    this.SetFailureInfo(new System.Tuple<string, string, irxv.srxh>(this.failureName, this.failureDetail, this.D7NI().Location));
                    this.OutOfMemoryOccurred = true;
                    this.FinishOptimizing(true);
                }
                catch (Exception)
                {
                    this.SetFailureInfo(new System.Tuple<string, string, irxv.srxh>(this.failureName, this.failureDetail, this.D7NI().Location));
                    this.FinishOptimizing(true);
                }
            }
            finally
            {
                // This runs after FinishOptimizing has already nulled optimizeTask, so OnClosing
                // will not reach the nulled source once a run has finished.
                this.cancellationSource.Dispose();
                this.cancellationSource = null;
            }
        }
        private System.Threading.Tasks.Task OptimizeImagesAsync(System.Threading.CancellationToken token)
        {
            // Passing the token to Task.Run means the task never starts if it is already
            // cancelled. Inside the loop the token is checked once per image, and the resulting
            // OperationCanceledException surfaces at the await in OnOptimizeStarted.
            return System.Threading.Tasks.Task.Run(delegate()
            {
                foreach (var pair in this.GetImages())
                {
                    if (token.IsCancellationRequested)
                    {
                        token.ThrowIfCancellationRequested();
                    }
                    // Keys already present are skipped, so a second run only processes images that
                    // are still missing.
                    if (this.GetOptimizedImages().ContainsKey(pair.Key))
                    {
                        continue;
                    }
                    string format;
                    // The format produced here is discarded.
                    Yl3.ImageAsset optimized = uBJ.YBo.OptimizeImage(pair.Value, "Quaratia.Images.", out format);
                    // If the result has no source, it is not stored and the original stays in the
                    // cache.
                    if (!optimized.HasSource())
                    {
                        continue;
                    }
                    this.GetOptimizedImages().Add(pair.Key, optimized);
                    // Once the result is stored, the original is evicted and a collection is
                    // forced, so memory is released after each image rather than at the end.
                    pair.Value.RemoveFromCache();
                    MemoryManagement.MemoryCollector.ForceCollect();
                }
            }, token);
        }
        public void OnClosing(object sender, f5i.F5X e)
        {
            // Only acts while a run is in progress: it requests cancellation and passes true to
            // e.nq3w.
            if (this.optimizeTask != null)
            {
                this.cancellationSource.Cancel();
                e.nq3w(true);
            }
        }
        private void FinishOptimizing(bool failed)
        {
            // Partial results are discarded on any failure. After an out-of-memory failure the
            // whole image cache is cleared as well.
            if (failed)
            {
                if (this.OutOfMemoryOccurred)
                {
                    Yl3.ImageAsset.ClearCache();
                }
                this.SetOptimizedImages(null);
                MemoryManagement.MemoryCollector.ForceCollect();
            }
            // Clearing the task before calling Ok lets OnClosing stop cancelling once the run has
            // ended.
            this.optimizeTask = null;
            this.D7NI().Ok();
        }
    }
}
