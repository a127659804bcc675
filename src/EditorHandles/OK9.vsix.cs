/*
 * PivotHandle is an embedded zone that can move in all directions. When scaled, it first passes
 * target.qyQz() to Editor.fM6k and then lets the base class apply the scale.
 */
using System.Linq;
namespace EditorHandles
{
    public class PivotHandle : sSn.EmbeddedZone
    {
        private readonly cKE.rKh target;

        public PivotHandle(PM6.RMZ context, cKE.rKh target) : base(context, target)
        {
            VxDz.txDm.oWct5B();
            this.target = target;
            SetMovementFreedom(Quaratia.Platform.MovementFreedom.All);
        }

        public override void Scaled(double x, double y, global::Geometry.Vector2D offset)
        {
            Editor.fM6k(target.qyQz());
            base.Scaled(x, y, offset);
        }
    }
}
