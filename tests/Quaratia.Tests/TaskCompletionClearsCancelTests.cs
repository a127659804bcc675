using SharedSrc.Tasks;
using Xunit;

namespace Quaratia.Tests
{
    // The worker tasks' completion (readable WorkerBase.Begin): raising it first clears the cancel request,
    // so a cancelled task reports not cancelled to its completion handlers, as build A's Ar2l.tLuJ and
    // build C's u8k.UC6i do.
    public class TaskCompletionClearsCancelTests
    {
        private class CancellableTask : WorkerBase
        {
            public bool SeenDuringWork;

            public bool Cancelled => CancelRequested();

            protected override void DoWork()
            {
                SeenDuringWork = CancelRequested();
            }
        }

        [Fact]
        public void CompletionClearsTheCancelRequest()
        {
            var task = new CancellableTask();
            bool? cancelledAtCompletion = null;
            task.Completed += (sender, e) => cancelledAtCompletion = task.Cancelled;

            task.Cancel();
            task.Begin();

            Assert.True(task.SeenDuringWork);
            Assert.False(cancelledAtCompletion);
        }
    }
}
