using SharedSrc.Tasks;
using Xunit;

namespace Quaratia.Tests
{
    // The worker tasks' progress (readable GeneratorTask steps it by adding an increment): the base stores the
    // value it is given and raises the progress event, with no bound, as build A's Ar2l.mr2k and build C's
    // u8k.WtSo do.
    public class TaskProgressUnboundedTests
    {
        private class SteppingTask : WorkerBase
        {
            public double Reached;

            protected override void DoWork()
            {
                Progress(GetProgress() + 70);
                Progress(GetProgress() + 70);
                Reached = GetProgress();
            }
        }

        [Fact]
        public void ProgressKeepsTheSumOfItsSteps()
        {
            var task = new SteppingTask();

            task.Begin();

            Assert.Equal(140d, task.Reached);
        }
    }
}
