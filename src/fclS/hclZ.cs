using ecly;
using Lc1K;
using pA5n = global::Geometry.Rect;
using XOFN;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace fclS
{
    /// <summary>
    /// Zone whose stored bounds are the screen rectangle divided by the editor scale, with an
    /// outline drawn in screen units.
    /// </summary>
    public class hclZ : jclI
    {
        private readonly YOFg outline;
        private bool active;

        public hclZ(Mc1u editor, YOFg outline) : base(editor)
        {
            this.outline = outline;
        }

        public void tclK(pA5n value)
        {
            // The outline is offset by the scaled canvas origin, while the zone bounds are divided
            // by the zoom to give diagram units.
            outline.JO9W(value - Mc1u.CanvasOrigin * Editor.Zoom);
            jclM(value / Editor.Zoom);
        }
        public override void KLZy(PAk1 context)
        {
        }
        /// <summary>
        /// Reports activity only through the flag set by vclu.
        /// </summary>
        public override bool JLkd()
        {
            return active;
        }
        public void vclu(bool value)
        {
            active = value;
        }
        public override bool FLae(dAPE point)
        {
            return true;
        }
        public override bool JLke()
        {
            return true;
        }
    }
}
