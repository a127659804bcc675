/*
 * Runs image optimization in the background while a progress dialog with a spinner is open, and
 * closes the dialog when the work ends. The Shown handler starts the worker and routes success,
 * cancellation and failure to Finish, while OnClosing turns a user close into a cancellation
 * request as long as the worker runs. OptimizedImages collects results keyed by image id, and a
 * failure clears it and fills FailureInfo.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quaratia.Controls;
using Quaratia.Dialogs;
using Quaratia.Documents;
using Quaratia.Imaging;
using Quaratia.Resources;
using Quaratia.Utilities;

namespace Quaratia.ImageOptimization
{
    public class OptimizeImagesController : AxProgressDialogController
    {
        /// <summary>
        /// Created for each run in the Shown handler and disposed in its finally block, so it is
        /// null outside a run.
        /// </summary>
        private CancellationTokenSource _cancellation;
        /// <summary>
        /// Non-null only while a run is in progress; OnClosing uses this to decide whether to veto
        /// closing.
        /// </summary>
        private Task _optimizeTask;
        private string _sourceName;
        private string _targetName;
        private readonly AxSpinner _spinner;

        public bool IsOutOfMemory;

        public DocumentClient Client { get; set; }

        public IEnumerable<KeyValuePair<ImageId, ImageData>> Images { get; set; }

        public Dictionary<ImageId, ImageData> OptimizedImages { get; private set; }

        public Tuple<string, string, ScreenPoint> FailureInfo { get; set; }

        private async void OptimizeImagesController_Shown(object sender, EventArgs e)
        {
            _cancellation = new CancellationTokenSource();
            CancellationToken token = _cancellation.Token;
            _spinner.Start();

            try
            {
                _optimizeTask = OptimizeImagesAsync(token);
                await _optimizeTask;
                Finish(false);
            }
            catch (OperationCanceledException)
            {
                Finish(false);
            }
            catch (OutOfMemoryException ex)
            {
                // The tuple holds the two names and the dialog's screen location at the moment of
                // failure.
                FailureInfo = new Tuple<string, string, ScreenPoint>(_sourceName, _targetName, GetView().Location);
                IsOutOfMemory = true;
                ErrorLog.Report(ex);
                Finish(true);
            }
            catch (Exception ex)
            {
                FailureInfo = new Tuple<string, string, ScreenPoint>(_sourceName, _targetName, GetView().Location);
                ErrorLog.Report(ex);
                Finish(true);
            }
            finally
            {
                _cancellation.Dispose();
                _cancellation = null;
            }
        }

        private Task OptimizeImagesAsync(CancellationToken token)
        {
            return Task.Run(() =>
            {
                foreach (KeyValuePair<ImageId, ImageData> image in Images)
                {
                    // Cancellation is checked only between images, so a close request waits for
                    // the image in progress to finish.
                    if (token.IsCancellationRequested)
                    {
                        token.ThrowIfCancellationRequested();
                    }

                    // OptimizedImages must already hold a dictionary before the run; ids already
                    // in it are skipped, so a repeated id in Images is optimized once.
                    if (OptimizedImages.ContainsKey(image.Key))
                    {
                        continue;
                    }

                    ImageData optimized = ImageOptimizer.OptimizeImage(image.Value, StringPool.Get(204774), out _);
                    // An invalid result adds nothing and leaves the original loaded.
                    if (optimized.IsValid())
                    {
                        OptimizedImages.Add(image.Key, optimized);
                        ImageData original = image.Value;
                        // The original is unloaded only after its optimized copy is stored,
                        // freeing memory image by image.
                        original.Unload();
                        MemoryHelper.Collect();
                    }
                }
            }, token);
        }

        public void OnClosing(object sender, ClosingEventArgs e)
        {
            if (_optimizeTask == null)
            {
                return;
            }

            // Cancel only signals the worker; this close is vetoed and Finish closes the view
            // again once the task stops.
            _cancellation.Cancel();
            e.SetCancel(true);
        }

        private void Finish(bool failed)
        {
            if (failed)
            {
                if (IsOutOfMemory)
                {
                    ImageData.ReleaseAll();
                }

                // Partial results are dropped, so after a failure callers see null rather than a
                // half-filled dictionary.
                OptimizedImages = null;
                MemoryHelper.Collect();
            }

            // Cleared before Close so the resulting closing event passes OnClosing without being
            // vetoed.
            _optimizeTask = null;
            GetView().Close();
        }
    }
}
