using System;
using Xunit;

namespace Quaratia.Tests
{
    // Build C's progress form rpP.spl: its operation's finished event only sets the dialog result, as its
    // first-commit twin A's SimpleProgressTaskForm.OnTaskFinished does; a form shown modeless is not closed.
    public class ProgressFormFinishedTests
    {
        private class FinishingTask : o8J.u8k
        {
            protected override void fC6F()
            {
            }

            public override void JC6U()
            {
            }

            public void Finish()
            {
                UC6i(EventArgs.Empty);
            }
        }

        [Fact]
        public void FinishedSetsTheResultOfAModelessForm()
        {
            // Through reflection: the form's Windows Forms members would need System.Windows.Forms, which the
            // test project does not reference.
            var task = new FinishingTask();
            Type formType = typeof(o8J.u8k).Assembly.GetType("rpP.spl");
            object form = Activator.CreateInstance(formType);
            formType.GetMethod("sTMI").Invoke(form, new object[] { task });
            formType.GetMethod("Show", Type.EmptyTypes).Invoke(form, null);

            task.Finish();

            Assert.False((bool)formType.GetProperty("IsDisposed").GetValue(form));
            Assert.Equal("OK", formType.GetProperty("DialogResult").GetValue(form).ToString());
            ((IDisposable)form).Dispose();
        }
    }
}
