/*
 * Sends a view 30,000 generated mouse argument objects: fC6F runs 100 rounds of 300 steps, and
 * each step adds progressStep through WtSo, labels itself "round:step" through ftS8, calls
 * Services.VC6Y and passes a new Sv4 to view.pCGH.
 */
namespace M8M
{
    public class A8i : o8I.SynchronousOperation
    {
        private readonly fQj.rQC view;
        private double progressStep;

        private void AdvanceProgress()
        {
            WtSo(HtSc() + progressStep);
        }

        protected override void fC6F()
        {
            // Over 30,000 steps at 0.00333333 each, the value passed to WtSo grows by about
            // 99.9999 in total.
            progressStep = 0.00333333;
            var random = new System.Random();
            for (int round = 0; round < 100; round++)
            {
                // One pClX scope covers each round of 300 steps and is disposed when that round
                // ends.
                using (var gcScope = AppRuntime.AppHost.Services.pClX(Quaratia.GarbageCollection.GCLevel.Normal))
                    for (int step = 0; step < 300; step++)
                    {
                        AdvanceProgress();
                        ftS8($"{round}:{step}");
                        AppRuntime.AppHost.Services.VC6Y();

                        int delta = random.Next(1000);

                        // random.Next(1000) gives 0 to 999, so even rounds send deltas from 0 to
                        // 999 and odd rounds send deltas from -999 to 0.
                        if (round % 2 == 1)
                            delta = -delta;

                        var mouseArgs = new QvZ.Sv4(Quaratia.Platform.AxMouseButtons.None, 0, global::Geometry.Vector2D.Zero, 0, delta, 0, 0, false);

                        view.pCGH(mouseArgs);
                    }
            }
        }
    }
}
