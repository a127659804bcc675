using System;
using System.Collections.Generic;
using System.Linq;
using eXO;
using Events;
using Xunit;

namespace Quaratia.Tests
{
    // Editor input lists (build C's eXO.XXt, the client's key-state, mouse-hook and listener lists that the editor
    // watches through ItemAdded): each insert and removal is reported with its index, a changed slot reports the removal
    // then the insert, an unchanged slot and a move report nothing, and an unsubscribed watcher hears no more.
    public class EditorInputListEventsTests
    {
        private sealed class Watcher
        {
            public readonly List<string> Seen = new List<string>();

            public void OnAdded(object sender, IndexedValueEventArgs<string> e)
            {
                Seen.Add("+" + e.GetIndex() + e.Value);
            }

            public void OnRemoved(object sender, IndexedValueEventArgs<string> e)
            {
                Seen.Add("-" + e.GetIndex() + e.Value);
            }
        }

        [Fact]
        public void ChangesAreReportedWithTheirIndexAndUnchangedSlotsAndMovesStaySilent()
        {
            var list = new XXt<string>(new[] { "a", "b" });
            var watcher = new Watcher();
            list.ItemAdded += watcher.OnAdded;
            list.ItemRemoved += watcher.OnRemoved;

            list.Insert(1, "x");
            list.Add("c");
            list[0] = "a";
            list[2] = "y";
            Assert.True(list.Remove("x"));
            Assert.False(list.Remove("missing"));
            Assert.Equal(new[] { "+1x", "+3c", "-2b", "+2y", "-1x" }, watcher.Seen);
            Assert.Equal(new[] { "a", "y", "c" }, list.ToArray());

            // A target past the end puts the item last.
            list.Move(0, 9);
            Assert.Equal(new[] { "y", "c", "a" }, list.ToArray());

            list.ItemAdded -= watcher.OnAdded;
            list.Add("d");
            list.RemoveAt(0);
            Assert.Equal(new[] { "+1x", "+3c", "-2b", "+2y", "-1x", "-0y" }, watcher.Seen);
            Assert.Equal(new[] { "c", "a", "d" }, list.ToArray());
            GC.KeepAlive(watcher);
        }

        private static readonly List<string> StaticSeen = new List<string>();

        private static void OnAddedStatic(object sender, IndexedValueEventArgs<string> e)
        {
            StaticSeen.Add("+" + e.Value);
        }

        // A static watcher unsubscribes too (its handler stands for a null target, as build A's lIy9.WeakEvent
        // matches it); build B's WeakEvents.WeakEvent does the same.
        [Fact]
        public void AStaticWatcherHearsNoMoreOnceUnsubscribed()
        {
            StaticSeen.Clear();
            var list = new XXt<string>();
            list.ItemAdded += OnAddedStatic;
            list.Add("a");
            list.ItemAdded -= OnAddedStatic;
            list.Add("b");

            var twin = new WeakEvents.WeakEvent<IndexedValueEventArgs<string>>();
            EventHandler<IndexedValueEventArgs<string>> handler = OnAddedStatic;
            twin.Add(handler);
            twin.Raise(null, new IndexedValueEventArgs<string>(0, "c"));
            twin.Remove(handler);
            twin.Raise(null, new IndexedValueEventArgs<string>(0, "d"));
            Assert.Equal(new[] { "+a", "+c" }, StaticSeen);
        }
    }
}
