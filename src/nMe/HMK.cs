/*
 * 11-by-11 handle whose position follows a value held in its WxQE. Location maps umAQ through the
 * mode's DyMd and centres the square on the result. Dragging turns the pointer into a value with
 * byM9, stores it with QmAG and repositions the handle. Render highlights the handle when the
 * mode's uyyt equals zyyF.
 */
using gxqi;
using UxuM = global::Quaratia.SizeD;
using exQj;
using eMb;
using QxQ9;
using FMi;
using vxqL = global::Geometry.Vector2D;
using Ix7j;

namespace nMe
{
    public sealed class HMK : OMy
    {
        public static readonly UxuM YyyH;
        public int zyyF;

        public HMK(qMR a, WxQE b) : base(a, b)
        {
            SetRectangle(new Qxqy(Location, YyyH));
        }

        public override void Scaled(double a, double b, vxqL c, jx7C d)
        {
            double num = cyyP().byM9(c);
            // A NaN from byM9 leaves the value, the rectangle and the mode untouched for this
            // call.
            if (global::Shared.Numerics.NumberExtensions.IsNaN(num))
            {
                return;
            }
            xyy3.QmAG(num);
            SetRectangle(new Qxqy(Location, YyyH));
            OnChanged();
            cyyP().gyM7();
            cyyP().WyMR();
            this.Scaled(a, b, c);
        }

        /// <summary>
        /// Recomputes the rectangle from the currently stored value without changing that value.
        /// </summary>
        public void Uyyd()
        {
            this.SetRectangle(new Qxqy(this.Location, HMK.YyyH));
            this.OnChanged();
        }

        public vxqL Location
        {
            get
            {
                // Example: if DyMd returns (40,20), Location is (34.5,14.5), which centres the
                // square there.
                return cyyP().DyMd(xyy3.umAQ()) - HMK.YyyH / 2.0;
            }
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
            cyyP().nyMN(this, true);
            return true;
        }

        public override void Render(jx7C a)
        {
            dxQC.rmrI(a, GetDeviceRect(a), false, cyyP().uyyt() == zyyF);
        }

        public override void Moved(double dx, double dy)
        {
            cyyP().gyMg();
            cyyP().nyMN(this, true);
            base.Moved(dx, dy);
        }

        static HMK()
        {
            HMK.YyyH = new UxuM(11.0, 11.0);
        }
    }
}
