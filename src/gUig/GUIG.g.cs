using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Quaratia.Platform;

namespace gUig
{
    public abstract partial class yUir
    {
        public readonly FUb5.lUbP gUG2;

        public readonly hUyR.kUyC eUGp;

        private readonly pIyO.SimpleWeakEvent jUGz;

        private UiColorMode? oUEx;

        private OUrW.oUr0 VUGJ;

        private FontServices.FontSpec LUEr;

        private FontServices.FontSpec wUEg;

        private FontServices.FontSpec fUEN;

        private FontServices.FontSpec kUEc;

        private FontServices.FontSpec EUEV;

        private FontServices.FontSpec kUEI;

        private FontServices.FontSpec jUEy;

        private FontServices.FontSpec eUE1;

        private FontServices.FontSpec BUEU;

        public static global::Geometry.Size2D WUEO;

        public static readonly global::Geometry.Size2D WUEA;

        private KABK.fABu JUEM;

        private KABK.fABu XUEq;

        public readonly List<string> NUEL;

        public readonly List<string> FUEF;

        private static readonly int oUEs;

        public static readonly Random hUE9;

        private static readonly char[] xUGk;

        public static readonly string[] hUG7;

        public static readonly string[] OUGD;

        public static readonly double fUGC;

        public static readonly double gUGR;

        public static readonly global::Geometry.Size2D TUG6;

        public static readonly global::Geometry.Size2D sUGP;

        public static readonly double uUG5;

        public static global::TwoWayCollections.TwoWayDictionary<ArrowStyle, WindowlessControls.CustomDrawType> HUG4;

        public static global::TwoWayCollections.TwoWayDictionary<ArrowStyle, WindowlessControls.CustomDrawType> iUG8;

        internal static yUir J9Kq;

        [System.Runtime.CompilerServices.SpecialName]
        public abstract double aLpn();

        [System.Runtime.CompilerServices.SpecialName]
        public abstract double CLp0();

        [System.Runtime.CompilerServices.SpecialName]
        public abstract double PLpW();

        [System.Runtime.CompilerServices.SpecialName]
        public abstract double ALpX();

        public static string lUiN(object baseName, IEnumerable<string> existingNames, bool includeZero = false, bool alternateFormat = false)
        {
            if (!alternateFormat)
            {
                baseName = ((string)baseName).TrimEnd(xUGk);
            }

            zVPW.PVPe<int> numbers = new zVPW.PVPe<int>();
            Regex regex;

            if (!alternateFormat)
            {
                regex = new Regex(lLQ0.ELQe.ULf1(267464) + Regex.Escape((string)baseName) + lLQ0.ELQe.ULf1(400620), RegexOptions.IgnoreCase);
            }
            else
            {
                regex = new Regex(lLQ0.ELQe.ULf1(267464) + Regex.Escape((string)baseName) + lLQ0.ELQe.ULf1(400636), RegexOptions.IgnoreCase);
            }

            Regex pattern = regex;

            foreach (string existing in existingNames)
            {
                System.Text.RegularExpressions.Match match = pattern.Match(existing);
                if (match != System.Text.RegularExpressions.Match.Empty)
                {
                    string digits = match.Groups[1].ToString();

                    numbers.Add(!string.IsNullOrEmpty(digits) ? int.Parse(digits) : 0);
                }
            }

            if ((includeZero || alternateFormat) && !numbers.Contains(0))
            {
                numbers.Add(0);
            }

            numbers.Sort();

            int index;

            for (index = 0; index < numbers.Count; index++)
            {
                if (numbers[index] != index)
                {
                    break;
                }
            }

            if (index != 0)
            {
                string format;

                if (!alternateFormat)
                {
                    format = lLQ0.ELQe.ULf1(96836);
                }
                else
                {
                    format = lLQ0.ELQe.ULf1(35578);
                }

                return string.Format(format, baseName, index);
            }

            return (string)baseName;
        }

        public static yUir Current
        {
            get { return B12G.C123.v128(); }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static OUrW.oUr0 zUBD()
        {
            if (Current.VUGJ == null)
            {
                yUir current = Current;

                OUrW.oUr0 selected;

                if (Current.vUBR())
                {
                    selected = Current.eUGp;
                }
                else
                {
                    selected = Current.gUG2;
                }

                current.VUGJ = selected;
            }

            return Current.VUGJ;
        }

        protected yUir(lUbR.LUbC fontProvider)
        {
            dLvA.DLvO.MTTr();
            this.gUG2 = new FUb5.lUbP();
            this.eUGp = new hUyR.kUyC();
            this.jUGz = new pIyO.SimpleWeakEvent();
            this.JUEM = KABK.fABu.YAdx();
            this.XUEq = KABK.fABu.IAdg();
            this.NUEL = new List<string> { lLQ0.ELQe.ULf1(30244), lLQ0.ELQe.ULf1(400662) };
            this.FUEF = new List<string> { lLQ0.ELQe.ULf1(400712), lLQ0.ELQe.ULf1(400748) };

            iUiy(fontProvider);

            HUG4 = new global::TwoWayCollections.TwoWayDictionary<ArrowStyle, WindowlessControls.CustomDrawType>
            {
                [ArrowStyle.CrossBar] = WindowlessControls.CustomDrawType.CrossBar,
                [ArrowStyle.Diamond] = WindowlessControls.CustomDrawType.Diamond,
                [ArrowStyle.FilledTriangle] = WindowlessControls.CustomDrawType.FilledTriangle,
                [ArrowStyle.ReverseCrow] = WindowlessControls.CustomDrawType.ReverseCrow,
                [ArrowStyle.SkinnyTriangle] = WindowlessControls.CustomDrawType.SkinnyTriangle,
                [ArrowStyle.Crow] = WindowlessControls.CustomDrawType.Crow,
                [ArrowStyle.DoubleFilledTriangle] = WindowlessControls.CustomDrawType.DoubleFilledTriangle,
                [ArrowStyle.DoubleHollowTriangle] = WindowlessControls.CustomDrawType.DoubleHollowTriangle,
                [ArrowStyle.DoubleReverseCrow] = WindowlessControls.CustomDrawType.DoubleReverseCrow,
                [ArrowStyle.DoubleCrossBar] = WindowlessControls.CustomDrawType.DoubleCrossBar,
                [ArrowStyle.CrowHollowCircle] = WindowlessControls.CustomDrawType.CrowHollowCircle,
                [ArrowStyle.HollowCircle] = WindowlessControls.CustomDrawType.HollowCircle,
                [ArrowStyle.FilledCircle] = WindowlessControls.CustomDrawType.FilledCircle,
                [ArrowStyle.HollowSquare] = WindowlessControls.CustomDrawType.HollowSquare,
                [ArrowStyle.FilledSquare] = WindowlessControls.CustomDrawType.FilledSquare,
                [ArrowStyle.HollowTriangle] = WindowlessControls.CustomDrawType.HollowTriangle,
                [ArrowStyle.HalfReverseCrow] = WindowlessControls.CustomDrawType.HalfReverseCrow,
                [ArrowStyle.CrossBarHollowCircle] = WindowlessControls.CustomDrawType.CrossBarHollowCircle,
                [ArrowStyle.CrowCrossBar] = WindowlessControls.CustomDrawType.CrowCrossBar,
                [ArrowStyle.HollowDiamond] = WindowlessControls.CustomDrawType.HollowDiamond,
                [ArrowStyle.TBar] = WindowlessControls.CustomDrawType.TBar,
                [ArrowStyle.TBarReverseCrow] = WindowlessControls.CustomDrawType.TBarReverseCrow,
                [ArrowStyle.LargeHollowTriangle] = WindowlessControls.CustomDrawType.LargeHollowTriangle,
                [ArrowStyle.LargeFilledTriangle] = WindowlessControls.CustomDrawType.LargeFilledTriangle,
                [ArrowStyle.LargeHollowDiamond] = WindowlessControls.CustomDrawType.LargeHollowDiamond,
                [ArrowStyle.LargeFilledDiamond] = WindowlessControls.CustomDrawType.LargeFilledDiamond,
                [ArrowStyle.SlantedBar] = WindowlessControls.CustomDrawType.SlantedBar,
                [ArrowStyle.CurvedReverseCrow] = WindowlessControls.CustomDrawType.CurvedReverseCrow
            };

            iUG8 = new global::TwoWayCollections.TwoWayDictionary<ArrowStyle, WindowlessControls.CustomDrawType>
            {
                [ArrowStyle.CrossBar] = WindowlessControls.CustomDrawType.CrossBarRight,
                [ArrowStyle.Diamond] = WindowlessControls.CustomDrawType.DiamondRight,
                [ArrowStyle.FilledTriangle] = WindowlessControls.CustomDrawType.FilledTriangleRight,
                [ArrowStyle.ReverseCrow] = WindowlessControls.CustomDrawType.ReverseCrowRight,
                [ArrowStyle.SkinnyTriangle] = WindowlessControls.CustomDrawType.SkinnyTriangleRight,
                [ArrowStyle.Crow] = WindowlessControls.CustomDrawType.CrowRight,
                [ArrowStyle.DoubleFilledTriangle] = WindowlessControls.CustomDrawType.DoubleFilledTriangleRight,
                [ArrowStyle.DoubleHollowTriangle] = WindowlessControls.CustomDrawType.DoubleHollowTriangleRight,
                [ArrowStyle.DoubleReverseCrow] = WindowlessControls.CustomDrawType.DoubleReverseCrowRight,
                [ArrowStyle.DoubleCrossBar] = WindowlessControls.CustomDrawType.DoubleCrossBarRight,
                [ArrowStyle.CrowHollowCircle] = WindowlessControls.CustomDrawType.CrowHollowCircleRight,
                [ArrowStyle.HollowCircle] = WindowlessControls.CustomDrawType.HollowCircleRight,
                [ArrowStyle.FilledCircle] = WindowlessControls.CustomDrawType.FilledCircleRight,
                [ArrowStyle.HollowSquare] = WindowlessControls.CustomDrawType.HollowSquareRight,
                [ArrowStyle.FilledSquare] = WindowlessControls.CustomDrawType.FilledSquareRight,
                [ArrowStyle.HollowTriangle] = WindowlessControls.CustomDrawType.HollowTriangleRight,
                [ArrowStyle.HalfReverseCrow] = WindowlessControls.CustomDrawType.HalfReverseCrowRight,
                [ArrowStyle.CrossBarHollowCircle] = WindowlessControls.CustomDrawType.CrossBarHollowCircleRight,
                [ArrowStyle.CrowCrossBar] = WindowlessControls.CustomDrawType.CrowCrossBarRight,
                [ArrowStyle.HollowDiamond] = WindowlessControls.CustomDrawType.HollowDiamondRight,
                [ArrowStyle.TBar] = WindowlessControls.CustomDrawType.TBarRight,
                [ArrowStyle.TBarReverseCrow] = WindowlessControls.CustomDrawType.TBarReverseCrowRight,
                [ArrowStyle.LargeHollowTriangle] = WindowlessControls.CustomDrawType.LargeHollowTriangleRight,
                [ArrowStyle.LargeFilledTriangle] = WindowlessControls.CustomDrawType.LargeFilledTriangleRight,
                [ArrowStyle.LargeHollowDiamond] = WindowlessControls.CustomDrawType.LargeHollowDiamondRight,
                [ArrowStyle.LargeFilledDiamond] = WindowlessControls.CustomDrawType.LargeFilledDiamondRight,
                [ArrowStyle.SlantedBar] = WindowlessControls.CustomDrawType.SlantedBarRight,
                [ArrowStyle.CurvedReverseCrow] = WindowlessControls.CustomDrawType.CurvedReverseCrowRight
            };
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void FUGK(EventHandler handler)
        {
            this.jUGz.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void eUGl(EventHandler handler)
        {
            this.jUGz.Remove(handler);
        }

        public void dUic(UiColorMode mode, bool force = true)
        {
            if (Y1pD.T1p7.z1zq() != mode)
            {
                Y1pD.T1p7.w1zL(mode);
                this.jUGz.Raise(this, EventArgs.Empty);
            }
        }

        public void dUiV()
        {
            WUiI();

            if (Y1pD.T1p7.z1zq() == UiColorMode.Auto)
            {
                this.jUGz.Raise(this, EventArgs.Empty);
            }
        }

        public void WUiI()
        {
            this.oUEx = default(UiColorMode?);
            this.VUGJ = null;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool vUBR()
        {
            UiColorMode mode = Y1pD.T1p7.z1zq();
            switch (mode)
            {
                case UiColorMode.Auto:
                {
                    if (!this.oUEx.HasValue)
                    {
                        this.oUEx = !B12G.C123.Information.FLJC() ? ((UiColorMode?)UiColorMode.Light) : ((UiColorMode?)UiColorMode.Dark);
                    }

                    return this.oUEx.Value == UiColorMode.Dark;
                }
                case UiColorMode.Dark:
                    return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string XUBP()
        {
            return lLQ0.ELQe.ULf1(400790);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string MUB4()
        {
            return this.XUBP();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int mUBJ()
        {
            return 600;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double cUBp()
        {
            return 18.0d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double sUYx()
        {
            return 10.5d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double DUYg()
        {
            return 9.0d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double TUYc()
        {
            return 8.5d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double AUYI()
        {
            return 7.5d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public FontServices.FontSpec GUY1()
        {
            return this.LUEr;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void mUYU(FontServices.FontSpec value)
        {
            this.LUEr = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public FontServices.FontSpec wUYA()
        {
            return this.wUEg;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void KUYM(FontServices.FontSpec value)
        {
            this.wUEg = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public FontServices.FontSpec pUYL()
        {
            return this.fUEN;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void tUYF(FontServices.FontSpec value)
        {
            this.fUEN = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public FontServices.FontSpec iUY9()
        {
            return this.kUEc;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void bUYH(FontServices.FontSpec value)
        {
            this.kUEc = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public FontServices.FontSpec cUYj()
        {
            return this.EUEV;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void NUYb(FontServices.FontSpec value)
        {
            this.EUEV = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public FontServices.FontSpec TUYB()
        {
            return this.kUEI;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void mUYY(FontServices.FontSpec value)
        {
            this.kUEI = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public FontServices.FontSpec HUYG()
        {
            return this.jUEy;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SUYE(FontServices.FontSpec value)
        {
            this.jUEy = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public FontServices.FontSpec BUYt()
        {
            return this.eUE1;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void bUYd(FontServices.FontSpec value)
        {
            this.eUE1 = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public FontServices.FontSpec PUYh()
        {
            return this.BUEU;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void sUYo(FontServices.FontSpec value)
        {
            this.BUEU = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual FontServices.FontSpec zLpe()
        {
            return this.TUYB();
        }

        private void iUiy(lUbR.LUbC fontProvider)
        {
            this.mUYU(fontProvider.vLpQ(this.XUBP(), this.cUBp()));

            this.KUYM(fontProvider.vLpQ(this.XUBP(), this.sUYx()));

            this.tUYF(fontProvider.vLpQ(this.MUB4(), this.sUYx()));
            this.pUYL()
                .HAQ1().Weight = this.mUBJ();
            this.pUYL().HAQ1().oAof = lLQ0.ELQe.ULf1(400804);

            this.bUYH(fontProvider.vLpQ(this.XUBP(), this.DUYg()));

            this.NUYb(fontProvider.vLpQ(this.MUB4(), this.DUYg()));
            this.cUYj().HAQ1().Weight = this.mUBJ();
            this.cUYj().HAQ1().oAof = lLQ0.ELQe.ULf1(400804);

            this.mUYY(fontProvider.vLpQ(this.XUBP(), this.TUYc()));

            this.SUYE(fontProvider.vLpQ(this.XUBP(), this.AUYI()));

            this.bUYd(fontProvider.vLpQ(this.XUBP(), this.TUYc()));
            this.BUYt()
                .HAQ1().CharacterSpacing = 1.0d;

            this.sUYo(fontProvider.vLpQ(this.XUBP(), this.AUYI()));
            this.PUYh()
                .HAQ1().CharacterSpacing = 1.0d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double gUYf()
        {
            return 2.0d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double QUYn()
        {
            return 5.0d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double mUY0()
        {
            return 0.0d;
        }
    }
}
