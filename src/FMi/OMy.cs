/*
 * Abstract base for hot zones that belong to a qMR mode and carry a WxQE value. The constructor
 * makes each zone active and freely movable, gives it order 4096, and stores a transform read from
 * the mode that subclasses use to map points.
 */
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using gxqi;
using UxuM = global::Quaratia.SizeD;
using exQj;
using eMb;
using ISP;
using QxQ9;
using pUt = global::Geometry.AffineTransform;
using SxqS;
using rxAc;
using zxA9 = global::Strokes.StrokePen;
using vxqL = global::Geometry.Vector2D;
using Ix7j;
using bxT8;
using nxAg;

namespace FMi
{
    public abstract class OMy : ModeHotZone
    {
        public WxQE xyy3;
        internal pUt Ayy1;
        protected bool QyyK;
        private bool toggled;

        public override int GetPriority()
        {
            return 1;
        }

        public override bool WCUw()
        {
            return false;
        }

        protected override ScalingMode GetScalingMode()
        {
            return ScalingMode.FixedCenter | ScalingMode.FixedSize;
        }

        public bool Oyya()
        {
            return toggled;
        }

        public void Xyyi(bool a)
        {
            toggled = a;
        }

        protected qMR cyyP()
        {
            // The cast throws if Mode is not a qMR. The constructor hands a qMR to the base, which
            // this cast relies on.
            return (qMR)Mode;
        }

        protected OMy(qMR a, WxQE b) : base(a)
        {
            xyy3 = b;
            SetActive(true);
            SetMovementFreedom(MovementFreedom.All);
            SetOrder(4096);
            // Ayy1 is assigned only here, once the base has been set up.
            Ayy1 = cyyP().xyyB.RChr();
        }
    }
}
