/*
 * Hosts a JnP element inside the editor as a zone: construction adds the element to Editor.mywd,
 * and Place keeps the element's bounds and the zone's rectangle in step from one screen rectangle.
 */
using GnV;
using LSO;
using PM6;
using gxqi;
using vxqL = global::Geometry.Vector2D;
using Ix7j;

namespace sSn
{
    public class EmbeddedZone : Zone
    {
        private readonly JnP element;
        private bool isEnabled;

        public EmbeddedZone(RMZ editor, JnP element)
            : base(editor)
        {
            isEnabled = true;
            this.element = element;
            Editor.mywd.AddControl(this.element, true);
        }
        public void Place(Qxqy screenRect)
        {
            // The element is offset by RMZ.GMrN() scaled by Editor.BMAA(), while the zone stores
            // the rectangle divided by BMAA.
            element.Bounds = screenRect - RMZ.GMrN() * Editor.BMAA();
            SetRectangle(screenRect / Editor.BMAA());
        }
        public override void Render(jx7C graphics)
        {
        }
        public override bool IsEnabled() => isEnabled;
        public void SetEnabled(bool enabled)
        {
            isEnabled = enabled;
        }
        /// <summary>
        /// Returns true for any point.
        /// </summary>
        public override bool HitsClick(vxqL p) => true;
        public override bool CapturesInput() => true;
    }
}
