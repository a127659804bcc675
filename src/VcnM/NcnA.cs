using Quaratia.Platform;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace VcnM
{
    public abstract class NcnA : xcSS.tcSZ
    {
        /// <summary>
        /// This does nothing while the negative canvas is shown or positive clamping is on.
        /// Otherwise it turns clamping on, moves the canvas origin to (-30, -30), then finishes.
        /// </summary>
        public virtual void FL0X()
        {
            if (Editor.ShowNegativeCanvas)
            {
                return;
            }
            if (Editor.ClampToPositiveCanvas)
            {
                return;
            }
            Editor.ClampToPositiveCanvas = true;
            Lc1K.Mc1u.CanvasOrigin = new dAPE(-30.0, -30.0);
            Editor.XcAQ();
        }
        protected NcnA(Lc1K.Mc1u a)
            : base(a, true)
        {
        }
    }
}
