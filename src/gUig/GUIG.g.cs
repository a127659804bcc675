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

        public static global::TwoWayCollections.TwoWayDictionary<ArrowStyle, Quaratia.Platform.WindowlessControls.CustomDrawType> HUG4;

        public static global::TwoWayCollections.TwoWayDictionary<ArrowStyle, Quaratia.Platform.WindowlessControls.CustomDrawType> iUG8;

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

            HUG4 = new global::TwoWayCollections.TwoWayDictionary<ArrowStyle, Quaratia.Platform.WindowlessControls.CustomDrawType>
            {
                [ArrowStyle.CrossBar] = Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBar,
                [ArrowStyle.Diamond] = Quaratia.Platform.WindowlessControls.CustomDrawType.Diamond,
                [ArrowStyle.FilledTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.FilledTriangle,
                [ArrowStyle.ReverseCrow] = Quaratia.Platform.WindowlessControls.CustomDrawType.ReverseCrow,
                [ArrowStyle.SkinnyTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.SkinnyTriangle,
                [ArrowStyle.Crow] = Quaratia.Platform.WindowlessControls.CustomDrawType.Crow,
                [ArrowStyle.DoubleFilledTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleFilledTriangle,
                [ArrowStyle.DoubleHollowTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleHollowTriangle,
                [ArrowStyle.DoubleReverseCrow] = Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleReverseCrow,
                [ArrowStyle.DoubleCrossBar] = Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleCrossBar,
                [ArrowStyle.CrowHollowCircle] = Quaratia.Platform.WindowlessControls.CustomDrawType.CrowHollowCircle,
                [ArrowStyle.HollowCircle] = Quaratia.Platform.WindowlessControls.CustomDrawType.HollowCircle,
                [ArrowStyle.FilledCircle] = Quaratia.Platform.WindowlessControls.CustomDrawType.FilledCircle,
                [ArrowStyle.HollowSquare] = Quaratia.Platform.WindowlessControls.CustomDrawType.HollowSquare,
                [ArrowStyle.FilledSquare] = Quaratia.Platform.WindowlessControls.CustomDrawType.FilledSquare,
                [ArrowStyle.HollowTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.HollowTriangle,
                [ArrowStyle.HalfReverseCrow] = Quaratia.Platform.WindowlessControls.CustomDrawType.HalfReverseCrow,
                [ArrowStyle.CrossBarHollowCircle] = Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBarHollowCircle,
                [ArrowStyle.CrowCrossBar] = Quaratia.Platform.WindowlessControls.CustomDrawType.CrowCrossBar,
                [ArrowStyle.HollowDiamond] = Quaratia.Platform.WindowlessControls.CustomDrawType.HollowDiamond,
                [ArrowStyle.TBar] = Quaratia.Platform.WindowlessControls.CustomDrawType.TBar,
                [ArrowStyle.TBarReverseCrow] = Quaratia.Platform.WindowlessControls.CustomDrawType.TBarReverseCrow,
                [ArrowStyle.LargeHollowTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowTriangle,
                [ArrowStyle.LargeFilledTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledTriangle,
                [ArrowStyle.LargeHollowDiamond] = Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowDiamond,
                [ArrowStyle.LargeFilledDiamond] = Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledDiamond,
                [ArrowStyle.SlantedBar] = Quaratia.Platform.WindowlessControls.CustomDrawType.SlantedBar,
                [ArrowStyle.CurvedReverseCrow] = Quaratia.Platform.WindowlessControls.CustomDrawType.CurvedReverseCrow
            };

            iUG8 = new global::TwoWayCollections.TwoWayDictionary<ArrowStyle, Quaratia.Platform.WindowlessControls.CustomDrawType>
            {
                [ArrowStyle.CrossBar] = Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBarRight,
                [ArrowStyle.Diamond] = Quaratia.Platform.WindowlessControls.CustomDrawType.DiamondRight,
                [ArrowStyle.FilledTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.FilledTriangleRight,
                [ArrowStyle.ReverseCrow] = Quaratia.Platform.WindowlessControls.CustomDrawType.ReverseCrowRight,
                [ArrowStyle.SkinnyTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.SkinnyTriangleRight,
                [ArrowStyle.Crow] = Quaratia.Platform.WindowlessControls.CustomDrawType.CrowRight,
                [ArrowStyle.DoubleFilledTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleFilledTriangleRight,
                [ArrowStyle.DoubleHollowTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleHollowTriangleRight,
                [ArrowStyle.DoubleReverseCrow] = Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleReverseCrowRight,
                [ArrowStyle.DoubleCrossBar] = Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleCrossBarRight,
                [ArrowStyle.CrowHollowCircle] = Quaratia.Platform.WindowlessControls.CustomDrawType.CrowHollowCircleRight,
                [ArrowStyle.HollowCircle] = Quaratia.Platform.WindowlessControls.CustomDrawType.HollowCircleRight,
                [ArrowStyle.FilledCircle] = Quaratia.Platform.WindowlessControls.CustomDrawType.FilledCircleRight,
                [ArrowStyle.HollowSquare] = Quaratia.Platform.WindowlessControls.CustomDrawType.HollowSquareRight,
                [ArrowStyle.FilledSquare] = Quaratia.Platform.WindowlessControls.CustomDrawType.FilledSquareRight,
                [ArrowStyle.HollowTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.HollowTriangleRight,
                [ArrowStyle.HalfReverseCrow] = Quaratia.Platform.WindowlessControls.CustomDrawType.HalfReverseCrowRight,
                [ArrowStyle.CrossBarHollowCircle] = Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBarHollowCircleRight,
                [ArrowStyle.CrowCrossBar] = Quaratia.Platform.WindowlessControls.CustomDrawType.CrowCrossBarRight,
                [ArrowStyle.HollowDiamond] = Quaratia.Platform.WindowlessControls.CustomDrawType.HollowDiamondRight,
                [ArrowStyle.TBar] = Quaratia.Platform.WindowlessControls.CustomDrawType.TBarRight,
                [ArrowStyle.TBarReverseCrow] = Quaratia.Platform.WindowlessControls.CustomDrawType.TBarReverseCrowRight,
                [ArrowStyle.LargeHollowTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowTriangleRight,
                [ArrowStyle.LargeFilledTriangle] = Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledTriangleRight,
                [ArrowStyle.LargeHollowDiamond] = Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowDiamondRight,
                [ArrowStyle.LargeFilledDiamond] = Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledDiamondRight,
                [ArrowStyle.SlantedBar] = Quaratia.Platform.WindowlessControls.CustomDrawType.SlantedBarRight,
                [ArrowStyle.CurvedReverseCrow] = Quaratia.Platform.WindowlessControls.CustomDrawType.CurvedReverseCrowRight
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
