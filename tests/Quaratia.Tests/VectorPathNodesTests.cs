using System.Collections.Generic;
using System.Linq;
using CxA6;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Vector shape points: a shape's outline, given as points and their Bezier handles in drawing order, becomes
    // editable nodes; an open path's last node starts no segment, reversing a path swaps each node's handles and
    // moves the segment flags, and moving a node carries its handles along.
    public class VectorPathNodesTests
    {
        private static readonly Vector2D P0 = new Vector2D(0, 0), O0 = new Vector2D(1, 0), I1 = new Vector2D(9, 0);
        private static readonly Vector2D P1 = new Vector2D(10, 0), O1 = new Vector2D(10, 5), I0 = new Vector2D(0, 5);

        [Fact]
        public void OutlinesBecomeNodesWithBothHandlesAndReversingSwapsThem()
        {
            // Closed: point, out handle, in handle of the next point, ... and last the first point's in handle.
            List<lxAZ> closed = lxAZ.vmDL(new[] { P0, O0, I1, P1, O1, I0 }).ToList();
            Assert.Equal(new[] { new lxAZ(P0, I0, O0, true), new lxAZ(P1, I1, O1, true) }, closed);

            // Open: the last node has no out handle and no segment after it.
            List<lxAZ> open = lxAZ.mmDz(new[] { P0, O0, I1, P1 }).ToList();
            Assert.Equal(2, open.Count);
            Assert.Equal(new lxAZ(P0, Vector2D.NaN, O0, true), open[0]);
            Assert.Equal(new lxAZ(P1, I1, Vector2D.NaN, false), open[1]);

            // Reversed, the path starts at the old end, whose old in handle now leads out, and ends at the old start.
            List<lxAZ> reversed = lxAZ.Ym7h(open).ToList();
            Assert.Equal(new lxAZ(P1, Vector2D.NaN, I1, true), reversed[0]);
            Assert.Equal(new lxAZ(P0, O0, Vector2D.NaN, false), reversed[1]);

            lxAZ node = closed[1];
            node.PmDY(new Vector2D(20, 10));
            Assert.Equal(new lxAZ(new Vector2D(20, 10), new Vector2D(19, 10), new Vector2D(20, 15), true), node);
        }
    }
}
