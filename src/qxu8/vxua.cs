namespace qxu8
{
    using System.Collections.Generic;
    using Quaratia.Platform.Drawing;

    /// <summary>
    /// Smart-point data of a vector shape: the positions of its smart handles (speech bubble
    /// anchors and notch, arc angles), as fractions of the shape's bounds. Shapes with more data
    /// (Shapes.Speech.SpeechBubble, Shapes.Arcs.ArcShape) derive from it. Build A holds the same
    /// class as NMgO.IMgU.
    /// </summary>
    public partial class vxua
    {
        public readonly Dictionary<SmartPoint, global::Geometry.Vector2D> JWBG = new Dictionary<SmartPoint, global::Geometry.Vector2D>();

        /// <summary>
        /// Equal when every handle here exists in other at the same position. Extra handles in
        /// other are not checked.
        /// </summary>
        protected bool kWBO(vxua other)
        {
            foreach (KeyValuePair<SmartPoint, global::Geometry.Vector2D> handle in JWBG)
            {
                if (!other.JWBG.ContainsKey(handle.Key) || other.JWBG[handle.Key] != handle.Value)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
