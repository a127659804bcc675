using System.Collections.Generic;

namespace dxQu
{
    /// <summary>
    /// One closed outline of an offset side (build C, used by qxug.jxuU.pWqQ): the loop pieces
    /// (CxQ7.WxQQ) that rx7U.Jx7X.FmLB walks one after the other, each starting at the node where
    /// the one before it ends, until the outline is back at its first node. An outline with a piece
    /// that touches the source path is dropped.
    /// </summary>
    public class PxQq
    {
        private readonly List<CxQ7.WxQQ> pieces = new List<CxQ7.WxQQ>();

        private bool touchesSource;

        private bool IsClosed
        {
            get { return pieces.Count > 0 && pieces[pieces.Count - 1].hmYX == pieces[0].zmYp; }
        }

        /// <summary>
        /// Groups the pieces, in the order FmLB gives them, into closed outlines: a piece joins the
        /// open outline before it, and an outline is closed once its last piece ends at its first
        /// node (a loop without crossings is closed by its single piece).
        /// </summary>
        public static List<PxQq> sm6w(List<CxQ7.WxQQ> regions)
        {
            List<PxQq> groups = new List<PxQq>();
            PxQq current = null;
            foreach (CxQ7.WxQQ region in regions)
            {
                if (current == null || current.IsClosed)
                {
                    current = new PxQq();
                    groups.Add(current);
                }
                current.pieces.Add(region);
            }
            return groups;
        }

        /// <summary>
        /// Marks the outlines that hold the piece from start to end (one found touching the source
        /// path); am6h leaves them out.
        /// </summary>
        public static void lm6t(List<PxQq> groups, rx7U.Jx7X start, rx7U.Jx7X end)
        {
            foreach (PxQq group in groups)
            {
                if (group.pieces.Exists(piece => piece.zmYp == start && piece.hmYX == end))
                {
                    group.touchesSource = true;
                }
            }
        }

        /// <summary>
        /// The segments of each outline that is kept, its pieces joined in walking order; outlines
        /// left with no segment are not returned.
        /// </summary>
        public static List<List<Oxq5.Axqg>> am6h(List<PxQq> groups)
        {
            List<List<Oxq5.Axqg>> outlines = new List<List<Oxq5.Axqg>>();
            foreach (PxQq group in groups)
            {
                if (group.touchesSource)
                {
                    continue;
                }
                List<Oxq5.Axqg> outline = new List<Oxq5.Axqg>();
                foreach (CxQ7.WxQQ piece in group.pieces)
                {
                    outline.AddRange(piece.mmYY);
                }
                if (outline.Count > 0)
                {
                    outlines.Add(outline);
                }
            }
            return outlines;
        }
    }
}
