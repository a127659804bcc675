/*
 * Builds dependent project files for one file by running an hNY generator on the operation's own
 * thread. Six generator callbacks are registered first. Each one shows a status text, calls VC6Y
 * and, when itSf() is true, passes rTdE(true) to the generator; all but one of them also advance
 * the bar. One callback resets the progress increment whenever the file count changes. After
 * Generate returns, the result decides whether UC6i is raised and whether LT8k is passed on
 * together with the file count.
 */
using System;
using hVv;
using HNo;
using o8I;
using qca;
using qoX;

namespace d8V
{
    public class DependentFilesOperation : SynchronousOperation
    {
        private double progressIncrement;
        private hNY generator;
        private readonly fcu options;
        private readonly Dop file;

        private void AdvanceProgress()
        {
            // The increment is added to the current value read from HtSc, so each step builds on
            // the progress already shown.
            WtSo(HtSc() + progressIncrement);
        }

        protected override void fC6F()
        {
            // A new generator is made for each run, and all callbacks are attached before Generate
            // so that none are missed.
            generator = new hNY(options);
            generator.vTdD(OnDependentDownloadProgress);
            generator.yTd8(OnUploadProgress);
            generator.kTd2(OnCopyProgress);
            generator.DTdH(OnDownloadProgress);
            generator.uTde(OnFileCountChanged);
            generator.ATdS(OnResolveProgress);
            var result = generator.Generate(file, null, null, null);
            if (!result.KT8a())
            {
                // UC6i is raised here only when KT8a is false; SynchronousOperation.JC6U raises it
                // again after fC6F returns.
                UC6i(EventArgs.Empty);
            }
            if (result.LT8k != null)
            {
                V6o.H6Y.EMqb(result.LT8k, generator.NTdl());
            }
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnResolveProgress(object _, EventArgs __)
        {
            AdvanceProgress();
            ftS8(VV2.DT1g("Failed to resolve all dependent project files"));
            AppRuntime.AppHost.Services.VC6Y();
            // When itSf() is true, rTdE(true) is passed to the generator; every callback except
            // the file-count one repeats this check.
            if (itSf())
            {
                generator.rTdE(true);
            }
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnFileCountChanged(object _, EventArgs __)
        {
            var num = generator.NTdl();
            // The remaining range is split over the file count plus 2. For example, from an
            // increment of 0 with 8 files it becomes 100/10 = 10; a later count of 3 gives (100 -
            // 10)/5 = 18.
            progressIncrement = (100 - 1 * progressIncrement) / (num + 2);
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnDownloadProgress(object _, EventArgs __)
        {
            AdvanceProgress();
            ftS8(VV2.DT1g("Failed to download dependent project files"));
            AppRuntime.AppHost.Services.VC6Y();
            if (itSf())
            {
                generator.rTdE(true);
            }
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnCopyProgress(object _, EventArgs __)
        {
            AdvanceProgress();
            var str = generator.HTd1();
            ftS8(VV2.IT1i("Failed to copy {0} project file", str));
            AppRuntime.AppHost.Services.VC6Y();
            if (itSf())
            {
                generator.rTdE(true);
            }
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnUploadProgress(object _, EventArgs __)
        {
            AdvanceProgress();
            ftS8(VV2.DT1g("Uploading the dependent project files"));
            AppRuntime.AppHost.Services.VC6Y();
            if (itSf())
            {
                generator.rTdE(true);
            }
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnDependentDownloadProgress(object _, EventArgs __)
        {
            // Unlike the other status callbacks, this one does not advance the progress bar.
            ftS8(VV2.DT1g("Downloading the dependent files"));
            AppRuntime.AppHost.Services.VC6Y();
            if (itSf())
            {
                generator.rTdE(true);
            }
        }
    }
}
