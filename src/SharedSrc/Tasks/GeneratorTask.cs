/*
 * Drives a PrototypeGenerator for one project file inside a synchronous worker, turning the
 * generator's stage events into log lines, UI progress refreshes and cancellation checks. Progress
 * moves by steps of 1 until the page count is known; the step is then resized so the remaining
 * stages share the rest. Errors returned by generation are shown in a report together with the
 * page count.
 */
namespace SharedSrc.Tasks
{
    using System;
    using Quaratia;

    public class GeneratorTask : WorkerBase
    {
        private double increment;
        private PrototypeGenerator generator;
        private readonly GeneratorConfiguration configuration;
        private readonly ProjectFile file;

        public GeneratorTask(GeneratorConfiguration configuration, ProjectFile file)
        {
            increment = 1;
            this.configuration = configuration;
            this.file = file;
        }

        /// <summary>
        /// Adds the current increment to whatever progress is already recorded.
        /// </summary>
        private void Step()
        {
            Progress(GetProgress() + increment);
        }

        protected override void DoWork()
        {
            generator = new PrototypeGenerator(configuration);
            generator.Started += new EventHandler(OnStarted);
            generator.ResourcesGenerating += new EventHandler(OnResourcesGenerating);
            generator.PageGenerating += new EventHandler(OnPageGenerating);
            generator.PagesGenerated += new EventHandler(OnPagesGenerated);
            generator.PagesCounted += new EventHandler(OnPagesCounted);
            generator.Finishing += new EventHandler(OnFinishing);

            GenerateResult result = generator.Generate(file, null, null, null);
            if (!result.Succeeded())
            {
                // On failure, completion is raised here; WorkerBase.Begin raises it again after
                // DoWork returns.
                TriggerCompleted(EventArgs.Empty);
            }
            if (result.Errors != null)
            {
                GenerationReport.Show(result.Errors, generator.PageCount());
            }
        }

        private void OnFinishing(object sender, EventArgs e)
        {
            Step();
            LogInfo(L.T("77130"));
            PanelCache.PanelRepository.UpdateProgress();
            // Each stage handler checks for a cancel request and, if there is one, asks the
            // generator to stop.
            if (CancelRequested())
            {
                generator.Cancel(true);
            }
        }

        private void OnPagesCounted(object sender, EventArgs e)
        {
            int pages = generator.PageCount();
            // Spreads what is left over the pages plus two more steps. With the initial increment
            // of 1 and 8 pages this gives 99 / 10 = 9.9, and with no pages it gives 99 / 2 = 49.5.
            increment = (100 - increment) / (pages + 2);
        }

        private void OnPagesGenerated(object sender, EventArgs e)
        {
            Step();
            LogInfo(L.T("77174"));
            PanelCache.PanelRepository.UpdateProgress();
            if (CancelRequested())
            {
                generator.Cancel(true);
            }
        }

        private void OnPageGenerating(object sender, EventArgs e)
        {
            Step();
            string pageName = generator.CurrentPageName();
            LogInfo(L.T("75254", pageName));
            PanelCache.PanelRepository.UpdateProgress();
            if (CancelRequested())
            {
                generator.Cancel(true);
            }
        }

        private void OnResourcesGenerating(object sender, EventArgs e)
        {
            Step();
            LogInfo(L.T("77226"));
            PanelCache.PanelRepository.UpdateProgress();
            if (CancelRequested())
            {
                generator.Cancel(true);
            }
        }

        /// <summary>
        /// Logs the start without taking a step, so progress is unchanged by this stage.
        /// </summary>
        private void OnStarted(object sender, EventArgs e)
        {
            LogInfo(L.T("77268"));
            PanelCache.PanelRepository.UpdateProgress();
            if (CancelRequested())
            {
                generator.Cancel(true);
            }
        }
    }
}
