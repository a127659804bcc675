/*
 * Holds app-wide visual assets: fonts built from an IFontParser in the constructor, fixed font
 * family and point sizes, two arrow-style lookup tables, and the colour theme picked from the
 * light, dark or auto mode. Theme lookup is lazy: avcn caches a theme on Current, OvcY decides
 * dark or light and caches the auto answer in MvUt, and mvev clears both caches so the next call
 * works them out again. wveT stores a new mode and raises the qVm event to handlers added with
 * Svn5. Dvey is a separate static helper that finds the lowest free number for a name among
 * existing names.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using Cv2;
using UxuM = global::Quaratia.SizeD;
using nxAg;
using PtI;
using pxAF;
using rVz;
using ttP;
using yxda;

namespace norratra
{
    public abstract partial class HtN
    {
        /// <summary>
        /// Characters trimmed from the end of the base name in Dvey when hasExtension is false.
        /// </summary>
        private static readonly char[] UvnN;

        public static readonly string[] ivnS;

        public static readonly string[] rvnn;

        public static readonly double mvnU;

        public static readonly double CvnY;

        public static readonly UxuM ovn6;

        public static readonly UxuM cvnr;

        public static readonly double Vvnp;

        /// <summary>
        /// Maps each arrow style to its draw type, while VvnA maps the same styles to the Right
        /// variants; both static tables are replaced each time an HtN is constructed.
        /// </summary>
        public static Dictionary<ArrowStyle, CustomDrawType> pvnX;

        public static Dictionary<ArrowStyle, CustomDrawType> VvnA;

        /// <summary>
        /// Cached theme; null means not yet resolved. avcn fills it and mvev clears it.
        /// </summary>
        private global::Themes.ColorTheme Wvnj;

        /// <summary>
        /// Theme returned by avcn when OvcY is false; hvnz is returned when it is true.
        /// </summary>
        public readonly global::Themes.ColorTheme vvnL = new AppNotifications();

        public readonly FrameworkHost hvnz = new FrameworkHost();

        /// <summary>
        /// Holds the handlers added by Svn5, raised by wveT on a mode change and by Sve0 in auto
        /// mode.
        /// </summary>
        private readonly qVm mvUw = new qVm();

        /// <summary>
        /// Cached auto-mode answer; null until OvcY first handles UiColorMode.Auto, and reset by
        /// mvev.
        /// </summary>
        private UiColorMode? MvUt;

        /// <summary>
        /// Font slots filled once in Fves through the private setters below and read through the
        /// matching public getters.
        /// </summary>
        private gxAJ XvUh;

        private gxAJ OvUM;

        private gxAJ DvUy;

        private gxAJ OvUT;

        private gxAJ FvU0;

        private gxAJ ovUv;

        private gxAJ UvUs;

        private gxAJ AvUm;

        private gxAJ GvUW;

        public static UxuM rvUB;

        public static readonly UxuM PvUJ;

        private NxAU nvUu;

        private NxAU xvUq;

        public readonly List<string> XvU4 = new List<string> { "Rev", "Revert" };

        public readonly List<string> ivUO = new List<string> { "R", "r" };

        private static readonly int pvUR;

        public static readonly Random vvUx;

        public abstract double aClU();

        public abstract double tCl5();

        public abstract double mClF();

        public abstract double xClc();

        /// <summary>
        /// Returns baseName unchanged when no number is needed, otherwise a formatted name that
        /// carries the smallest non-negative number not already taken. baseName must be a string,
        /// or the casts throw.
        /// </summary>
        public static string Dvey(object baseName, IEnumerable<string> existingNames, bool reserveBase = false, bool hasExtension = false)
        {
            string result;
            // Without an extension, trailing UvnN characters are removed first, so both the regex
            // and the result use the trimmed name.
            if (!hasExtension)
            {
                baseName = ((string)baseName).TrimEnd(UvnN);
            }
            List<int> numbers = new List<int>();
            // Regex.Escape makes dots, parentheses and similar characters in the base name
            // literal; the extension variant also requires a suffix after the number, and both
            // ignore case.
            Regex pattern = !hasExtension ? new Regex("^" + Regex.Escape((string)baseName) + " \\s\\((\\d+)\\)$", RegexOptions.IgnoreCase) : new Regex("^" + Regex.Escape((string)baseName) + " \\s\\((\\d+)\\).[^.\\s]+$", RegexOptions.IgnoreCase);
            foreach (string existingName in existingNames)
            {
                Match match = pattern.Match(existingName);
                // A failed Regex.Match returns Match.Empty, so only names that fit the pattern add
                // a number.
                if (match != Match.Empty)
                {
                    string value = match.Groups[1].ToString();
                    // Group 1 is a run of digits, so it is never empty here; a run too long for an
                    // int makes int.Parse throw OverflowException.
                    numbers.Add(!string.IsNullOrEmpty(value) ? int.Parse(value) : 0);
                }
            }
            // Adding 0 treats the bare base name as taken, so the chosen number is at least 1.
            if ((reserveBase || hasExtension) && !numbers.Contains(0))
            {
                numbers.Add(0);
            }
            // After sorting, the loop stops at the first index whose value differs from the index,
            // which is the smallest missing number: {0, 1, 3} gives 2, {0, 1, 2} gives 3, and an
            // empty list gives 0.
            numbers.Sort();
            int next;
            for (next = 0; next < numbers.Count; next++)
            {
                if (numbers[next] != next)
                {
                    break;
                }
            }
            // A result of 0 means the bare name is free and is returned as is; otherwise
            // string.Format puts baseName into {0} and the number into {1}.
            result = next != 0 ? string.Format(!hasExtension ? " \\s\\({0}\\) ({1})" : " \\s\\({0}\\) ({1}).[^.\\s]+", baseName, next) : (string)baseName;
            return result;
        }

        /// <summary>
        /// Static helpers such as avcn read state through this instance, not through the object
        /// they are called on.
        /// </summary>
        public static HtN Current => AppRuntime.AppHost.Assets;

        /// <summary>
        /// Fonts are built here through Fves, so every font getter returns a value once
        /// construction ends.
        /// </summary>
        protected HtN(IFontParser fontParser)
        {
            nvUu = NxAU.smFS();
            xvUq = NxAU.BmFU();
            Fves(fontParser);
            pvnX = new Dictionary<ArrowStyle, CustomDrawType> { { ArrowStyle.CrossBar, CustomDrawType.CrossBar }, { ArrowStyle.Diamond, CustomDrawType.Diamond }, { ArrowStyle.FilledTriangle, CustomDrawType.FilledTriangle }, { ArrowStyle.ReverseCrow, CustomDrawType.ReverseCrow }, { ArrowStyle.SkinnyTriangle, CustomDrawType.SkinnyTriangle }, { ArrowStyle.Crow, CustomDrawType.Crow }, { ArrowStyle.DoubleFilledTriangle, CustomDrawType.DoubleFilledTriangle }, { ArrowStyle.DoubleHollowTriangle, CustomDrawType.DoubleHollowTriangle }, { ArrowStyle.DoubleReverseCrow, CustomDrawType.DoubleReverseCrow }, { ArrowStyle.DoubleCrossBar, CustomDrawType.DoubleCrossBar }, { ArrowStyle.CrowHollowCircle, CustomDrawType.CrowHollowCircle }, { ArrowStyle.HollowCircle, CustomDrawType.HollowCircle }, { ArrowStyle.FilledCircle, CustomDrawType.FilledCircle }, { ArrowStyle.HollowSquare, CustomDrawType.HollowSquare }, { ArrowStyle.FilledSquare, CustomDrawType.FilledSquare }, { ArrowStyle.HollowTriangle, CustomDrawType.HollowTriangle }, { ArrowStyle.HalfReverseCrow, CustomDrawType.HalfReverseCrow }, { ArrowStyle.CrossBarHollowCircle, CustomDrawType.CrossBarHollowCircle }, { ArrowStyle.CrowCrossBar, CustomDrawType.CrowCrossBar }, { ArrowStyle.HollowDiamond, CustomDrawType.HollowDiamond }, { ArrowStyle.TBar, CustomDrawType.TBar }, { ArrowStyle.TBarReverseCrow, CustomDrawType.TBarReverseCrow }, { ArrowStyle.LargeHollowTriangle, CustomDrawType.LargeHollowTriangle }, { ArrowStyle.LargeFilledTriangle, CustomDrawType.LargeFilledTriangle }, { ArrowStyle.LargeHollowDiamond, CustomDrawType.LargeHollowDiamond }, { ArrowStyle.LargeFilledDiamond, CustomDrawType.LargeFilledDiamond }, { ArrowStyle.SlantedBar, CustomDrawType.SlantedBar }, { ArrowStyle.CurvedReverseCrow, CustomDrawType.CurvedReverseCrow } };
            VvnA = new Dictionary<ArrowStyle, CustomDrawType> { { ArrowStyle.CrossBar, CustomDrawType.CrossBarRight }, { ArrowStyle.Diamond, CustomDrawType.DiamondRight }, { ArrowStyle.FilledTriangle, CustomDrawType.FilledTriangleRight }, { ArrowStyle.ReverseCrow, CustomDrawType.ReverseCrowRight }, { ArrowStyle.SkinnyTriangle, CustomDrawType.SkinnyTriangleRight }, { ArrowStyle.Crow, CustomDrawType.CrowRight }, { ArrowStyle.DoubleFilledTriangle, CustomDrawType.DoubleFilledTriangleRight }, { ArrowStyle.DoubleHollowTriangle, CustomDrawType.DoubleHollowTriangleRight }, { ArrowStyle.DoubleReverseCrow, CustomDrawType.DoubleReverseCrowRight }, { ArrowStyle.DoubleCrossBar, CustomDrawType.DoubleCrossBarRight }, { ArrowStyle.CrowHollowCircle, CustomDrawType.CrowHollowCircleRight }, { ArrowStyle.HollowCircle, CustomDrawType.HollowCircleRight }, { ArrowStyle.FilledCircle, CustomDrawType.FilledCircleRight }, { ArrowStyle.HollowSquare, CustomDrawType.HollowSquareRight }, { ArrowStyle.FilledSquare, CustomDrawType.FilledSquareRight }, { ArrowStyle.HollowTriangle, CustomDrawType.HollowTriangleRight }, { ArrowStyle.HalfReverseCrow, CustomDrawType.HalfReverseCrowRight }, { ArrowStyle.CrossBarHollowCircle, CustomDrawType.CrossBarHollowCircleRight }, { ArrowStyle.CrowCrossBar, CustomDrawType.CrowCrossBarRight }, { ArrowStyle.HollowDiamond, CustomDrawType.HollowDiamondRight }, { ArrowStyle.TBar, CustomDrawType.TBarRight }, { ArrowStyle.TBarReverseCrow, CustomDrawType.TBarReverseCrowRight }, { ArrowStyle.LargeHollowTriangle, CustomDrawType.LargeHollowTriangleRight }, { ArrowStyle.LargeFilledTriangle, CustomDrawType.LargeFilledTriangleRight }, { ArrowStyle.LargeHollowDiamond, CustomDrawType.LargeHollowDiamondRight }, { ArrowStyle.LargeFilledDiamond, CustomDrawType.LargeFilledDiamondRight }, { ArrowStyle.SlantedBar, CustomDrawType.SlantedBarRight }, { ArrowStyle.CurvedReverseCrow, CustomDrawType.CurvedReverseCrowRight } };
        }

        /// <summary>
        /// The first call picks hvnz when OvcY reports dark and vvnL otherwise; later calls return
        /// the cached theme until mvev clears it.
        /// </summary>
        public static global::Themes.ColorTheme avcn()
        {
            if (Current.Wvnj == null)
            {
                Current.Wvnj = (Current.OvcY() ? Current.hvnz : Current.vvnL);
            }
            return Current.Wvnj;
        }

        public void Svn5(EventHandler handler)
        {
            // Handlers are held through qVm, and Uvne removes them again.
            mvUw.Add(handler, true);
        }

        public void Uvne(EventHandler handler)
        {
            mvUw.Remove(handler);
        }

        /// <summary>
        /// Only a real change is stored and raised; setting the mode already in DvI.Yv1 raises
        /// nothing.
        /// </summary>
        public void wveT(UiColorMode mode, bool notify = true)
        {
            if (DvI.Yv1.xv1E() != mode)
            {
                DvI.Yv1.Fv1I(mode);
                mvUw.Raise(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Caches are cleared first so the next lookup reads the system option again; handlers are
        /// told only in auto mode, since only the auto result can change here.
        /// </summary>
        public void Sve0()
        {
            mvev();
            if (DvI.Yv1.xv1E() == UiColorMode.Auto)
            {
                mvUw.Raise(this, EventArgs.Empty);
            }
        }

        public void mvev()
        {
            Wvnj = null;
            MvUt = null;
        }

        /// <summary>
        /// Returns true for dark. Light and any unlisted mode give false, and Dark gives true.
        /// </summary>
        public bool OvcY()
        {
            switch (DvI.Yv1.xv1E())
            {
                default:
                    return false;
                case UiColorMode.Light:
                    return false;
                case UiColorMode.Dark:
                    return true;
                case UiColorMode.Auto:
                    // Auto asks AppRuntime.AppHost.Options.HCnx() once and keeps the answer until
                    // mvev resets MvUt.
                    if (!MvUt.HasValue)
                    {
                        MvUt = ((!AppRuntime.AppHost.Options.HCnx()) ? UiColorMode.Light : UiColorMode.Dark);
                    }
                    return MvUt.Value == UiColorMode.Dark;
            }
        }

        /// <summary>
        /// Family used for every font slot; gvcX returns this same name, so both calls give one
        /// family.
        /// </summary>
        public string Evcr()
        {
            return "Arial";
        }

        public string gvcX()
        {
            return Evcr();
        }

        /// <summary>
        /// Weight given to the DvUy and FvU0 fonts in Fves.
        /// </summary>
        public int vvcj()
        {
            return 600;
        }

        /// <summary>
        /// Size of the XvUh font; the sizes below feed the other slots and Jvem.
        /// </summary>
        public double nvcz()
        {
            return 18.0;
        }

        /// <summary>
        /// Size of the OvUM and DvUy fonts, and the Jvem size for the large-font control sizes.
        /// </summary>
        public double evNt()
        {
            return 10.5;
        }

        /// <summary>
        /// Size of the OvUT and FvU0 fonts, and the default in Jvem.
        /// </summary>
        public double lvNM()
        {
            return 9.0;
        }

        /// <summary>
        /// Size of the ovUv and AvUm fonts, and the Jvem size for Mini and Small.
        /// </summary>
        public double WvNT()
        {
            return 8.5;
        }

        /// <summary>
        /// Size of the UvUs and GvUW fonts.
        /// </summary>
        public double GvNv()
        {
            return 7.5;
        }

        public gxAJ SvNm()
        {
            return XvUh;
        }

        private void avNW(gxAJ font)
        {
            XvUh = font;
        }

        public gxAJ OvNJ()
        {
            return OvUM;
        }

        private void UvNu(gxAJ font)
        {
            OvUM = font;
        }

        public gxAJ PvN4()
        {
            return DvUy;
        }

        private void rvNO(gxAJ font)
        {
            DvUy = font;
        }

        public gxAJ BvNx()
        {
            return OvUT;
        }

        private void DvNa(gxAJ font)
        {
            OvUT = font;
        }

        public gxAJ AvNg()
        {
            return FvU0;
        }

        private void hvNP(gxAJ font)
        {
            FvU0 = font;
        }

        public gxAJ yvN3()
        {
            return ovUv;
        }

        private void CvN1(gxAJ font)
        {
            ovUv = font;
        }

        public gxAJ ovNQ()
        {
            return UvUs;
        }

        private void dvNG(gxAJ font)
        {
            UvUs = font;
        }

        public gxAJ cvNI()
        {
            return AvUm;
        }

        private void jvNl(gxAJ font)
        {
            AvUm = font;
        }

        public gxAJ xvNC()
        {
            return GvUW;
        }

        private void SvNb(gxAJ font)
        {
            GvUW = font;
        }

        /// <summary>
        /// By default gives the 8.5-point font in ovUv; subclasses may return another.
        /// </summary>
        public virtual gxAJ TClS()
        {
            return yvN3();
        }

        /// <summary>
        /// Each slot gets parser.wCl4(family, size); the changes made through Om5e() act on the
        /// font just stored, so each must follow its setter or it would read an empty slot.
        /// </summary>
        private void Fves(IFontParser parser)
        {
            avNW(parser.wCl4(Evcr(), nvcz()));
            UvNu(parser.wCl4(Evcr(), evNt()));
            rvNO(parser.wCl4(gvcX(), evNt()));
            // DvUy and FvU0 get the vvcj weight and an "en-us" Am5q value; AvUm and GvUW get a
            // character spacing of 1.0.
            PvN4().Om5e().Weight = vvcj();
            PvN4().Om5e().Am5q = "en-us";
            DvNa(parser.wCl4(Evcr(), lvNM()));
            hvNP(parser.wCl4(gvcX(), lvNM()));
            AvNg().Om5e().Weight = vvcj();
            AvNg().Om5e().Am5q = "en-us";
            CvN1(parser.wCl4(Evcr(), WvNT()));
            dvNG(parser.wCl4(Evcr(), GvNv()));
            jvNl(parser.wCl4(Evcr(), WvNT()));
            cvNI().Om5e().CharacterSpacing = 1.0;
            SvNb(parser.wCl4(Evcr(), GvNv()));
            xvNC().Om5e().CharacterSpacing = 1.0;
        }

        public double MvN7()
        {
            return 2.0;
        }

        public double GvN8()
        {
            return 5.0;
        }

        public double jvN9()
        {
            return 0.0;
        }

        /// <summary>
        /// Mini and Small give 8.5, the two large-font regular sizes give 10.5, and every other
        /// size gives 9.0.
        /// </summary>
        public double Jvem(ControlSize size)
        {
            switch (size)
            {
                case ControlSize.Mini:
                case ControlSize.Small:
                    return WvNT();
                case ControlSize.RegularLargeFont:
                case ControlSize.RegularTallLargeFont:
                    return evNt();
                default:
                    return lvNM();
            }
        }

        /// <summary>
        /// Null or empty text returns true and leaves target unchanged; otherwise tryParse gets the
        /// text and defaultValue, and only on success is the value written through target.jm3n.
        /// text must be a string, or the cast throws.
        /// </summary>
        public static bool HveB(Cxdq<double> target, object text, double defaultValue, Func<string, double, (bool, double)> tryParse)
        {
            double value;
            bool item;
            if (string.IsNullOrEmpty((string)text))
            {
                return true;
            }
            (item, value) = tryParse((string)text, defaultValue);
            // The parse flag is returned as is, so a failed parse gives false with target
            // untouched.
            if (item)
            {
                target.jm3n(value);
            }
            return item;
        }
    }
}
