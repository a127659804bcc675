/*
 * Builds the styleKeys set from the StyleCache.Props keys of every package item whose gmh8() is
 * "Var" or "Variable", and moves progress forward in equal steps over those items.
 */
using System.Linq;

namespace m8y
{
    public class N8b : o8I.SynchronousOperation
    {
        private readonly qoX.Dop project;
        private double progressStep;
        private readonly Jr9.brh<System.Guid> styleKeys;
        public Jr9.brh<System.Guid> ntcY() { return styleKeys; }
        public N8b(qoX.Dop source)
        {
            project = source;
            styleKeys = new Jr9.brh<System.Guid>();
        }

        /// <summary>
        /// Reads the current value with HtSc, adds one step and writes it back with WtSo.
        /// </summary>
        private void AdvanceProgress()
        {
            WtSo(HtSc() + progressStep);
        }

        protected override void fC6F()
        {
            var items = project.Q09P().Dm0R().Where(info => info.gmh8() == "Var" || info.gmh8() == "Variable").ToList();
            // Clearing the set here keeps keys from an earlier run out of this one.
            ntcY().Clear();

            // With n matching items each step adds 100/n, so 4 items give 25 per item. With zero
            // items this gives infinity, but the loop never runs.
            progressStep = (double)100 / (double)items.Count;
            foreach (var info in items)
            {
                AdvanceProgress();
                ftS8($"Object of type {info.rmhH()} is not handled");
                AppRuntime.AppHost.Services.VC6Y();
                var variable = project.a0d8(info.PackageId, info.gmh8()) as yFn.SFf;
                // Items whose a0d8 result is not a yFn.SFf add no keys.
                if (variable != null)
                {
                    ntcY().UnionWith(variable.StyleCache.Props.Keys);
                    // Each variable is disposed right after its keys are copied.
                    variable.Dispose();
                }
            }
        }
    }
}
