using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using rVz;
using Xunit;

namespace Quaratia.Tests
{
    // Change notifications (build C's weak events, rVz.qVm as the name manager raises them): listeners run in list order,
    // AddFirst in front; removal takes only the same method on the same object; a strongly held listener outlives
    // every reference to its object (whether a weak one is collected is left to the runtime's collector).
    public class ChangeNotificationTests
    {
        private sealed class Listener
        {
            private readonly string name;

            public Listener(string name)
            {
                this.name = name;
            }

            // The sender is the list the test reads.
            public void OnChanged(object sender, EventArgs e)
            {
                ((List<string>)sender).Add(name);
            }
        }

        private static void OnChangedStatic(object sender, EventArgs e)
        {
            ((List<string>)sender).Add("static");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddUnreferencedListener(qVm changed)
        {
            changed.Add(new EventHandler(new Listener("held").OnChanged), false);
        }

        [Fact]
        public void ListenersRunInOrderAndOnlyTheirOwnRemovalDropsThem()
        {
            var changed = new qVm();
            var first = new Listener("first");
            var second = new Listener("second");
            changed.Add(new EventHandler(first.OnChanged), true);
            changed.Add(new EventHandler(second.OnChanged), true);
            changed.AddFirst(new EventHandler(OnChangedStatic));

            var calls = new List<string>();
            changed.Raise(calls, EventArgs.Empty);
            Assert.Equal(new[] { "static", "first", "second" }, calls);

            // Another object's handler of the same method is not the listener that was added.
            changed.Remove(new EventHandler(new Listener("first").OnChanged));
            changed.Remove(new EventHandler(second.OnChanged));
            calls.Clear();
            changed.Raise(calls, EventArgs.Empty);
            Assert.Equal(new[] { "static", "first" }, calls);

            AddUnreferencedListener(changed);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            calls.Clear();
            changed.Raise(calls, EventArgs.Empty);
            Assert.Equal(new[] { "static", "first", "held" }, calls);

            GC.KeepAlive(first);
            GC.KeepAlive(second);
        }
    }
}
