/*
 * A YOFg control that hands its drawing to gUig.yUir.Current.aUiB. OnPaint runs the base paint
 * first. It then passes the event's a1Jl() value, this control, a master looked up by name, and
 * the vertical, padding and scale settings. These settings are read again on each paint, so a
 * change shows on the next one.
 */
namespace MUnC
{
    using XOFN;

    public class gUnD : YOFg
    {
        // Fields
        private string masterName = "MUnC.gUnD";
        private bool vertical;
        private int padding;
        /// <summary>
        /// Each instance reads its starting scale from B12G.C123.v128() when it is built. After
        /// that, only GUex changes it.
        /// </summary>
        private double scale = B12G.C123.v128().QUYX();

        // Methods
        public gUnD(bool isVertical = false)
        {
            this.Vertical = isVertical;
        }

        public string iUnR()
        {
            return this.masterName;
        }

        public void VUn6(string value)
        {
            this.masterName = value;
        }

        private KABK.fABu GetMaster()
        {
            // The name is looked up on every call, so setting a new one with VUn6 changes the
            // master used by the next paint.
            return gUig.yUir.zUBD().zUru(this.iUnR());
        }

        public bool Vertical
        {
            get
            {
                return this.vertical;
            }
            set
            {
                this.vertical = value;
            }
        }

        public int Padding
        {
            get
            {
                return this.padding;
            }
            set
            {
                this.padding = value;
            }
        }

        public double BUnz()
        {
            return this.scale;
        }

        public void GUex(double value)
        {
            this.scale = value;
        }

        public override void OnPaint(f1JK.i1Ju e)
        {
            base.OnPaint(e);
            gUig.yUir.Current.aUiB(e.a1Jl(), this, this.GetMaster(), this.Vertical, this.Padding, new double?(this.BUnz()));
        }
    }
}
