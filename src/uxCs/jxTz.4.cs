/*
 * Gives access to a set of static fields and several instance fields of jxTz, each holding a
 * jxTc.fxTB except one ExTU. Static values are read through public parameterless methods and
 * written through matching setters that take object and cast it to jxTc.fxTB. One stored value is
 * therefore shared by every caller of the class. Most of those setters are private, so only code
 * inside jxTz can replace a static value; FW5z and TWeh are the public exceptions. Instance values
 * are exposed as properties with private setters or, for ExTU, a public getter and private setter.
 */
using SxTg;

namespace uxCs
{
    public partial class jxTz
    {
        /// <summary>
        /// Returns the static field as last stored; every caller sees the same value, since it is
        /// held once for the class and not per instance.
        /// </summary>
        public static jxTc.fxTB FW5K()
        {
            return jxTz.gWUE;
        }

        /// <summary>
        /// Takes object rather than jxTc.fxTB, so the type is checked only at run time: the cast
        /// throws InvalidCastException if a is some other type, and gWUE is then left unchanged.
        /// </summary>
        private static void vW5Q(object a)
        {
            jxTz.gWUE = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB bW5G()
        {
            return jxTz.XWUI;
        }

        private static void IW5E(object a)
        {
            jxTz.XWUI = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB kW5I()
        {
            return jxTz.hWUl;
        }

        private static void gW5l(object a)
        {
            jxTz.hWUl = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB qW5Z()
        {
            return jxTz.NWUZ;
        }

        private static void aW5C(object a)
        {
            jxTz.NWUZ = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB zW5b()
        {
            return jxTz.SWUC;
        }

        private static void bW5D(object a)
        {
            jxTz.SWUC = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB UW57()
        {
            return jxTz.MWUb;
        }

        private static void AW5o(object a)
        {
            jxTz.MWUb = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB mW58()
        {
            return jxTz.jWUD;
        }

        private static void fW5d(object a)
        {
            jxTz.jWUD = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB dW59()
        {
            return jxTz.gWU7;
        }

        private static void SW5H(object a)
        {
            jxTz.gWU7 = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB SW5F()
        {
            return jxTz.DWUo;
        }

        private static void MW5V(object a)
        {
            jxTz.DWUo = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB RW52()
        {
            return jxTz.TWU8;
        }

        private static void sW5f(object a)
        {
            jxTz.TWU8 = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB zW5e()
        {
            return jxTz.dWUd;
        }

        private static void gW5c(object a)
        {
            jxTz.dWUd = (jxTc.fxTB)a;
        }

        /// <summary>
        /// Unlike the neighbouring accessors, this pair works on a per-instance field and stores an
        /// ExTU without any cast.
        /// </summary>
        public ExTU UW5N()
        {
            return this.lWU9;
        }

        private void XW5S(ExTU a)
        {
            this.lWU9 = a;
        }

        public static jxTc.fxTB RW5U()
        {
            return jxTz.IWUH;
        }

        private static void uW5Y(object a)
        {
            jxTz.IWUH = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB jW56()
        {
            return jxTz.pWUF;
        }

        private static void gW5r(object a)
        {
            jxTz.pWUF = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB KW5p()
        {
            return jxTz.hWUV;
        }

        private static void zW5X(object a)
        {
            jxTz.hWUV = (jxTc.fxTB)a;
        }

        /// <summary>
        /// Any code holding a jxTz can read this, but it can only be assigned from inside the
        /// class; each instance keeps its own value.
        /// </summary>
        public jxTc.fxTB GridSettings
        {
            get { return this.aWU2; }
            private set { this.aWU2 = value; }
        }

        public static jxTc.fxTB lW5L()
        {
            return jxTz.mWUf;
        }

        /// <summary>
        /// Public, unlike most setters here, so callers outside jxTz can replace the shared mWUf
        /// value; an argument that is not a jxTc.fxTB throws InvalidCastException at the cast.
        /// </summary>
        public static void FW5z(object a)
        {
            jxTz.mWUf = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB BWet()
        {
            return jxTz.HWU5;
        }

        /// <summary>
        /// Public like FW5z; the new value is what every later call to BWet returns.
        /// </summary>
        public static void TWeh(object a)
        {
            jxTz.HWU5 = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB xWey()
        {
            return jxTz.iWUe;
        }

        private static void vWeT(object a)
        {
            jxTz.iWUe = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB FWe0()
        {
            return jxTz.JWUc;
        }

        private static void oWev(object a)
        {
            jxTz.JWUc = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB WWes()
        {
            return jxTz.hWUN;
        }

        private static void nWem(object a)
        {
            jxTz.hWUN = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB eWeW()
        {
            return jxTz.fWUS;
        }

        private static void xWeB(object a)
        {
            jxTz.fWUS = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB tWeJ()
        {
            return jxTz.oWUn;
        }

        private static void SWeu(object a)
        {
            jxTz.oWUn = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB PWeq()
        {
            return jxTz.gWUU;
        }

        private static void UWe4(object a)
        {
            jxTz.gWUU = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB iWeO()
        {
            return jxTz.DWUY;
        }

        private static void gWeR(object a)
        {
            jxTz.DWUY = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB nWex()
        {
            return jxTz.YWU6;
        }

        private static void AWea(object a)
        {
            jxTz.YWU6 = (jxTc.fxTB)a;
        }

        /// <summary>
        /// CreateGuides, DeleteAllGuides and GuideSettings are instance values with private
        /// setters, so each jxTz has its own and outside code can only read them.
        /// </summary>
        public jxTc.fxTB CreateGuides
        {
            get { return this.GWUr; }
            private set { this.GWUr = value; }
        }

        public jxTc.fxTB DeleteAllGuides
        {
            get { return this.FWUp; }
            private set { this.FWUp = value; }
        }

        public jxTc.fxTB GuideSettings
        {
            get { return this.iWUX; }
            private set { this.iWUX = value; }
        }

        /// <summary>
        /// Another static pair; fWeQ is private, so nWUA can only be changed from within jxTz.
        /// </summary>
        public static jxTc.fxTB zWeK()
        {
            return jxTz.nWUA;
        }

        private static void fWeQ(object a)
        {
            jxTz.nWUA = (jxTc.fxTB)a;
        }

        public jxTc.fxTB ObjectSnapSettings
        {
            get { return this.vWUj; }
            private set { this.vWUj = value; }
        }

        public jxTc.fxTB AddStateInOutline
        {
            get { return this.kWUL; }
            private set { this.kWUL = value; }
        }

        /// <summary>
        /// Same pattern as the other instance properties: outside code reads NWUz through this
        /// property but cannot assign it.
        /// </summary>
        public jxTc.fxTB DeleteFavoriteFill
        {
            get { return this.NWUz; }
            private set { this.NWUz = value; }
        }
    }
}
