/*
 * Square 13-by-13 handle for one gradient point of a qMR mode. Its position Yyy8 is kept in the
 * space before the Ayy1 transform; Center maps it out and cyyl maps back in. The first Scaled call
 * of a drag starts it with the mode and records origins in the Center and Axis1 handles, plus
 * Axis2 when myMr holds. Each later call adds the mode's offset to the pointer and pushes the new
 * point back to the mode.
 */
using Quaratia.Platform.Drawing;
using gxqi;
using UxuM = global::Quaratia.SizeD;
using exQj;
using eMb;
using QxQ9;
using FMi;
using vxqL = global::Geometry.Vector2D;
using Ix7j;

namespace kMS
{
    public sealed class HMM : OMy
    {
        public static readonly UxuM Ayyb;
        public readonly GradientPointType eyyD;
        private bool dragging;
        /// <summary>
        /// Center of this handle when the current drag began. Scaled measures the pointer's
        /// displacement from this point.
        /// </summary>
        internal vxqL yyyo;
        public vxqL Yyy8;

        public HMM(qMR a, GradientPointType b, WxQE c) : base(a, c)
        {
            eyyD = b;
        }

        internal void myyG(vxqL a)
        {
            Yyy8 = a;
            // Example: a Center of (100,50) gives a rectangle cornered at (93.5,43.5), which keeps
            // the 13-by-13 handle centred on the point.
            SetRectangle(new Qxqy(Center - HMM.Ayyb / 2.0, HMM.Ayyb));
        }

        public override void Scaled(double a, double b, vxqL c, jx7C d)
        {
            if (!dragging)
            {
                cyyP().MyMI(GetCenter(), eyyD, d);
                dragging = true;
                ResetDragOrigins();
            }
            // The mode turns the displacement since the origin into an extra offset. That offset
            // is added both to the target point and to the sizes passed to the base.
            UxuM offset = cyyP().myMZ(d, c - yyyo);
            vxqL target = new vxqL(c.X + offset.Width, c.Y + offset.Height);
            cyyl(target);
            cyyP().qyMK(eyyD);
            cyyP().lyMO();
            base.Scaled(a + offset.Width, b + offset.Height, c, d);
        }

        private void ResetDragOrigins()
        {
            cyyP().qyM1(GradientPointType.Center).ResetDragOrigin();
            cyyP().qyM1(GradientPointType.Axis1).ResetDragOrigin();
            if (cyyP().myMr())
            {
                cyyP().qyM1(GradientPointType.Axis2).ResetDragOrigin();
            }
        }

        /// <summary>
        /// ResetDragOrigins calls this on the handles returned by qyM1, so each handle records its
        /// own current center.
        /// </summary>
        private void ResetDragOrigin()
        {
            yyyo = GetCenter();
        }

        public void cyyl(vxqL a)
        {
            // Inverting Ayy1 keeps Yyy8 untransformed, so Center gives back a whenever the
            // transform is invertible.
            Yyy8 = Ayy1.Invert() * a;
            SetRectangle(new Qxqy(Center - HMM.Ayyb / 2.0, HMM.Ayyb));
            OnChanged();
        }

        /// <summary>
        /// Clearing dragging here makes the next Scaled start a fresh drag with new origins.
        /// </summary>
        public override void Moved(double dx, double dy)
        {
            cyyP().IyME(this);
            dragging = false;
            base.Moved(dx, dy);
        }

        public override bool xCUT(vxqL a)
        {
            return this.MouseDown();
        }

        public override bool fCUq(vxqL a)
        {
            return this.MouseDown();
        }

        private bool MouseDown()
        {
            if (!base.Visible)
            {
                return false;
            }
            // Axis2 handles pass false to nyMN, and every other point type passes true.
            cyyP().nyMN(this, eyyD != GradientPointType.Axis2);
            return true;
        }

        public vxqL Center
        {
            get
            {
                return Ayy1 * Yyy8;
            }
        }

        public bool Selected
        {
            get
            {
                return cyyP().hyy4 == eyyD;
            }
        }

        public override void Render(jx7C a)
        {
            dxQC.rmrI(a, GetDeviceRect(a), false, Selected);
            // AyMC adds extra drawing only while a drag is in progress.
            if (dragging)
            {
                cyyP().AyMC(a);
            }
        }

        static HMM()
        {
            HMM.Ayyb = new UxuM(13.0, 13.0);
        }
    }
}
