using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Quaratia.Tests
{
    // Build B's last-to-first walks (jHD.T21d/m214/B21A): a disposal group disposes the last added item
    // first, and the last-match search o21v counts down from the end, as build A's mVap.vVRd and
    // build C's zgc.eT4D/BT4z do at the same callers.
    public class LastToFirstOrderTests
    {
        private sealed class Recorder : IDisposable
        {
            private readonly List<string> log;
            private readonly string name;

            public Recorder(List<string> log, string name)
            {
                this.log = log;
                this.name = name;
            }

            public void Dispose()
            {
                log.Add(name);
            }
        }

        [Fact]
        public void ADisposalGroupDisposesTheLastAddedFirst()
        {
            var log = new List<string>();
            new DisposalGroups.DisposableGroup(new Recorder(log, "first"), new Recorder(log, "second"), new Recorder(log, "third")).Dispose();

            Assert.Equal(new[] { "third", "second", "first" }, log.ToArray());
        }

        [Fact]
        public void TheLastMatchIsFoundFromTheEnd()
        {
            var items = new[] { "x", "y", "z" };

            Assert.Equal(0, FHt.jHD.o21v(items, new rHg.wHn<string>(item => item == "x")));
            Assert.Equal(2, FHt.jHD.o21v(new[] { "a", "b", "a" }, new rHg.wHn<string>(item => item == "a")));
            Assert.Equal(new[] { "z", "y", "x" }, FHt.jHD.B21A(items).ToArray());
        }
    }
}
