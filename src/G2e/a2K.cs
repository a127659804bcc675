using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace G2e
{
    /// <summary>
    /// Build C's helper methods for the platform enums: flag and value tests, conversions and the
    /// small lookup tables that go with them. Build B holds the same helpers as l50.i5Q; the
    /// bodies here follow that twin, matched method by method through the callers of both builds.
    /// </summary>
    public static partial class a2K
    {
        /// <summary>
        /// Each value is either an AxDashStyle, applied as it is, or a double[] of dash and gap
        /// lengths, applied as a custom pattern. bvxH tells the two apart by type.
        /// </summary>
        public static readonly Dictionary<Quaratia.Platform.LineStyle, object> mvic;

        /// <summary>
        /// The shapes offered in the shape picker, in the order they are shown.
        /// </summary>
        public static readonly List<Quaratia.Platform.Shape> TviU;

        /// <summary>
        /// A caption for each shape; PvaP looks shapes up here.
        /// </summary>
        public static readonly Dictionary<Quaratia.Platform.Shape, string> tviY;

        /// <summary>
        /// Eight positions in clockwise order starting at TopLeft. Rotate moves one entry per 45
        /// degrees, so the order and the count of eight must stay as they are.
        /// </summary>
        private static readonly List<Quaratia.Platform.Position> positionRing;

        #region ArrowStyle

        public static bool None(this Quaratia.Platform.ArrowStyle style)
        {
            return style == Quaratia.Platform.ArrowStyle.None;
        }

        /// <summary>
        /// The first (outer) marker of a compound arrow style. Plain styles are returned unchanged.
        /// </summary>
        public static Quaratia.Platform.ArrowStyle SvR8(this Quaratia.Platform.ArrowStyle style)
        {
            switch (style)
            {
                case Quaratia.Platform.ArrowStyle.DoubleReverseCrow:
                    return Quaratia.Platform.ArrowStyle.ReverseCrow;
                case Quaratia.Platform.ArrowStyle.DoubleFilledTriangle:
                    return Quaratia.Platform.ArrowStyle.FilledTriangle;
                case Quaratia.Platform.ArrowStyle.DoubleHollowTriangle:
                    return Quaratia.Platform.ArrowStyle.HollowTriangle;
                case Quaratia.Platform.ArrowStyle.DoubleCrossBar:
                case Quaratia.Platform.ArrowStyle.TBar:
                case Quaratia.Platform.ArrowStyle.CrossBarHollowCircle:
                case Quaratia.Platform.ArrowStyle.TBarReverseCrow:
                    return Quaratia.Platform.ArrowStyle.CrossBar;
                case Quaratia.Platform.ArrowStyle.CrowHollowCircle:
                case Quaratia.Platform.ArrowStyle.CrowCrossBar:
                    return Quaratia.Platform.ArrowStyle.Crow;
                default:
                    return style;
            }
        }

        /// <summary>
        /// The second (inner) marker of a compound arrow style. Unlike SvR8, any style that is not
        /// compound gives None, and CrossBarHollowCircle and TBarReverseCrow map to their other part.
        /// </summary>
        public static Quaratia.Platform.ArrowStyle ivRd(this Quaratia.Platform.ArrowStyle style)
        {
            switch (style)
            {
                case Quaratia.Platform.ArrowStyle.DoubleReverseCrow:
                case Quaratia.Platform.ArrowStyle.TBarReverseCrow:
                    return Quaratia.Platform.ArrowStyle.ReverseCrow;
                case Quaratia.Platform.ArrowStyle.DoubleFilledTriangle:
                    return Quaratia.Platform.ArrowStyle.FilledTriangle;
                case Quaratia.Platform.ArrowStyle.DoubleHollowTriangle:
                    return Quaratia.Platform.ArrowStyle.HollowTriangle;
                case Quaratia.Platform.ArrowStyle.DoubleCrossBar:
                case Quaratia.Platform.ArrowStyle.CrowCrossBar:
                    return Quaratia.Platform.ArrowStyle.CrossBar;
                case Quaratia.Platform.ArrowStyle.CrowHollowCircle:
                case Quaratia.Platform.ArrowStyle.CrossBarHollowCircle:
                    return Quaratia.Platform.ArrowStyle.HollowCircle;
                default:
                    return Quaratia.Platform.ArrowStyle.None;
            }
        }

        /// <summary>
        /// The large arrow heads (and the skinny triangle) that are drawn with the large geometry.
        /// </summary>
        public static bool evR9(this Quaratia.Platform.ArrowStyle style)
        {
            return style == Quaratia.Platform.ArrowStyle.LargeHollowTriangle
                || style == Quaratia.Platform.ArrowStyle.LargeFilledTriangle
                || style == Quaratia.Platform.ArrowStyle.LargeHollowDiamond
                || style == Quaratia.Platform.ArrowStyle.LargeFilledDiamond
                || style == Quaratia.Platform.ArrowStyle.SkinnyTriangle;
        }

        #endregion

        #region BoxModel

        public static bool wvRH(this Quaratia.Platform.BoxModel model)
        {
            return model == Quaratia.Platform.BoxModel.Pre7;
        }

        public static bool TvRF(this Quaratia.Platform.BoxModel model)
        {
            return model == Quaratia.Platform.BoxModel.BorderBox;
        }

        public static bool evRV(this Quaratia.Platform.BoxModel model)
        {
            return model == Quaratia.Platform.BoxModel.Outside;
        }

        #endregion

        #region Captions

        /// <summary>
        /// The translated display name of a browser. The translation key is the enum name.
        /// </summary>
        public static string OvR2(this Quaratia.Platform.Browser browser)
        {
            switch (browser)
            {
                case Quaratia.Platform.Browser.Default:
                case Quaratia.Platform.Browser.None:
                case Quaratia.Platform.Browser.InternetExplorer:
                case Quaratia.Platform.Browser.Firefox:
                case Quaratia.Platform.Browser.Safari:
                case Quaratia.Platform.Browser.Chrome:
                case Quaratia.Platform.Browser.Edge:
                    return hVv.VV2.DT1g(browser.ToString());
            }
            throw new ArgumentOutOfRangeException(nameof(browser), browser, null);
        }

        /// <summary>
        /// The translated display name of a prototype view option. The translation key is the enum
        /// name.
        /// </summary>
        public static string pvau(this Quaratia.Platform.PrototypeViewOptions options)
        {
            switch (options)
            {
                case Quaratia.Platform.PrototypeViewOptions.Default:
                case Quaratia.Platform.PrototypeViewOptions.PagesOpen:
                case Quaratia.Platform.PrototypeViewOptions.PlayerMinimized:
                    return hVv.VV2.DT1g(options.ToString());
            }
            throw new ArgumentOutOfRangeException(nameof(options), options, null);
        }

        /// <summary>
        /// The translated caption of a paper size. Letter to Tabloid and A4 to B4 have captions, and
        /// Custom has its own; anything else gives an empty string.
        /// </summary>
        public static string rvxS(this Quaratia.Platform.PaperSize size)
        {
            switch (size)
            {
                case Quaratia.Platform.PaperSize.Letter:
                case Quaratia.Platform.PaperSize.Legal:
                case Quaratia.Platform.PaperSize.Tabloid:
                case Quaratia.Platform.PaperSize.A4:
                case Quaratia.Platform.PaperSize.A3:
                case Quaratia.Platform.PaperSize.B5:
                case Quaratia.Platform.PaperSize.B4:
                case Quaratia.Platform.PaperSize.Custom:
                    return hVv.VV2.DT1g(size.ToString());
            }
            return "";
        }

        /// <summary>
        /// The indexer is given only the shapes added to tviY in the static constructor.
        /// </summary>
        public static string PvaP(this Quaratia.Platform.Shape shape)
        {
            return tviY[shape];
        }

        /// <summary>
        /// The translated name of an edition, or an empty string for a value outside the three.
        /// </summary>
        public static string Eviq(this Quaratia.Platform.RpEdition edition)
        {
            switch (edition)
            {
                case Quaratia.Platform.RpEdition.Pro:
                case Quaratia.Platform.RpEdition.Team:
                case Quaratia.Platform.RpEdition.Enterprise:
                    return hVv.VV2.DT1g(edition.ToString());
                default:
                    return "";
            }
        }

        /// <summary>
        /// The edition's part of the edition page address, which callers append to the site root.
        /// </summary>
        public static string wviu(this Quaratia.Platform.RpEdition edition)
        {
            switch (edition)
            {
                case Quaratia.Platform.RpEdition.Pro:
                case Quaratia.Platform.RpEdition.Team:
                case Quaratia.Platform.RpEdition.Enterprise:
                    return edition.ToString().ToLowerInvariant();
                default:
                    throw new ArgumentOutOfRangeException(nameof(edition), edition, null);
            }
        }

        #endregion

        #region ButtonState

        public static bool Selected(this Quaratia.Platform.ButtonState state)
        {
            return state == Quaratia.Platform.ButtonState.Selected;
        }

        #endregion

        #region ConnectorType

        public static bool hvRc(this Quaratia.Platform.ConnectorType type)
        {
            return type == Quaratia.Platform.ConnectorType.SimpleCurve;
        }

        #endregion

        #region ControlSize

        public static bool OvRU(this Quaratia.Platform.ControlSize size)
        {
            return size == Quaratia.Platform.ControlSize.RegularDoubleTall;
        }

        #endregion

        #region Direction

        public static bool Left(this Quaratia.Platform.Direction direction)
        {
            return direction == Quaratia.Platform.Direction.Left;
        }

        public static bool Up(this Quaratia.Platform.Direction direction)
        {
            return direction == Quaratia.Platform.Direction.Up;
        }

        public static bool Right(this Quaratia.Platform.Direction direction)
        {
            return direction == Quaratia.Platform.Direction.Right;
        }

        public static bool dvxw(this Quaratia.Platform.Direction direction)
        {
            return ((Enum)direction).HasFlag(Quaratia.Platform.Direction.Left);
        }

        public static bool cvxt(this Quaratia.Platform.Direction direction)
        {
            return ((Enum)direction).HasFlag(Quaratia.Platform.Direction.Up);
        }

        public static bool Bvxh(this Quaratia.Platform.Direction direction)
        {
            return ((Enum)direction).HasFlag(Quaratia.Platform.Direction.Right);
        }

        public static bool fvxM(this Quaratia.Platform.Direction direction)
        {
            return ((Enum)direction).HasFlag(Quaratia.Platform.Direction.Down);
        }

        public static bool Horizontal(this Quaratia.Platform.Direction direction)
        {
            if (direction == Quaratia.Platform.Direction.Left)
            {
                return true;
            }
            return direction == Quaratia.Platform.Direction.Right;
        }

        public static bool Vertical(this Quaratia.Platform.Direction direction)
        {
            if (direction == Quaratia.Platform.Direction.Up)
            {
                return true;
            }
            return direction == Quaratia.Platform.Direction.Down;
        }

        #endregion

        #region AxFontStyle

        public static bool None(this Quaratia.Platform.AxFontStyle style)
        {
            return style == Quaratia.Platform.AxFontStyle.None;
        }

        private static bool IsNormal(Quaratia.Platform.AxFontStyle style)
        {
            return style == Quaratia.Platform.AxFontStyle.Normal;
        }

        private static bool IsItalic(Quaratia.Platform.AxFontStyle style)
        {
            return (style & Quaratia.Platform.AxFontStyle.Italic) == Quaratia.Platform.AxFontStyle.Italic;
        }

        private static bool IsOblique(Quaratia.Platform.AxFontStyle style)
        {
            return (style & Quaratia.Platform.AxFontStyle.Oblique) == Quaratia.Platform.AxFontStyle.Oblique;
        }

        /// <summary>
        /// True for italic and for oblique text.
        /// </summary>
        public static bool PvxJ(this Quaratia.Platform.AxFontStyle style)
        {
            if (IsItalic(style))
            {
                return true;
            }
            return IsOblique(style);
        }

        /// <summary>
        /// Returns a mismatch score. Equal styles score 0, two different non-normal styles score
        /// 1000, and a normal style against a non-normal one scores 100000.
        /// </summary>
        public static int avxq(this Quaratia.Platform.AxFontStyle style, Quaratia.Platform.AxFontStyle other)
        {
            if (IsNormal(style))
            {
                return IsNormal(other) ? 0 : 100000;
            }
            if (IsNormal(other))
            {
                return 100000;
            }
            if (style == other)
            {
                return 0;
            }
            return 1000;
        }

        /// <summary>
        /// The CSS font-style keyword for the style: the style's own name in lower case for
        /// normal, italic and oblique; any other value is written as normal.
        /// </summary>
        public static string Gvx4(this Quaratia.Platform.AxFontStyle style)
        {
            if (IsNormal(style))
            {
                return Quaratia.Platform.AxFontStyle.Normal.ToString().ToLowerInvariant();
            }
            if (IsItalic(style))
            {
                return Quaratia.Platform.AxFontStyle.Italic.ToString().ToLowerInvariant();
            }
            if (IsOblique(style))
            {
                return Quaratia.Platform.AxFontStyle.Oblique.ToString().ToLowerInvariant();
            }
            return Quaratia.Platform.AxFontStyle.Normal.ToString().ToLowerInvariant();
        }

        #endregion

        #region AxFormWindowState

        public static bool OvxO(this Quaratia.Platform.AxFormWindowState state)
        {
            return state == Quaratia.Platform.AxFormWindowState.Minimized;
        }

        public static bool PvxR(this Quaratia.Platform.AxFormWindowState state)
        {
            return state == Quaratia.Platform.AxFormWindowState.Maximized;
        }

        public static bool ovxx(this Quaratia.Platform.AxFormWindowState state)
        {
            return state == Quaratia.Platform.AxFormWindowState.FullScreen;
        }

        #endregion

        #region AxImageFormat

        public static bool Uvxa(this Quaratia.Platform.AxImageFormat format)
        {
            return format == Quaratia.Platform.AxImageFormat.Unsupported;
        }

        public static bool Unknown(this Quaratia.Platform.AxImageFormat format)
        {
            return format == Quaratia.Platform.AxImageFormat.Unknown;
        }

        public static bool Vvx1(this Quaratia.Platform.AxImageFormat format)
        {
            return format == Quaratia.Platform.AxImageFormat.MemoryBmp;
        }

        #endregion

        #region ImageRepeat

        /// <summary>
        /// True for the three stretching modes.
        /// </summary>
        public static bool jvxE(this Quaratia.Platform.ImageRepeat repeat)
        {
            if (repeat == Quaratia.Platform.ImageRepeat.StretchContain || repeat == Quaratia.Platform.ImageRepeat.StretchCover)
            {
                return true;
            }
            return repeat == Quaratia.Platform.ImageRepeat.Stretch;
        }

        #endregion

        #region LayoutAlignment

        public static bool Fill(this Quaratia.Platform.LayoutAlignment alignment)
        {
            return alignment == Quaratia.Platform.LayoutAlignment.Fill;
        }

        public static bool tvxI(this Quaratia.Platform.LayoutAlignment alignment)
        {
            return alignment == Quaratia.Platform.LayoutAlignment.Fit;
        }

        public static bool Ivxl(this Quaratia.Platform.LayoutAlignment alignment)
        {
            return alignment == Quaratia.Platform.LayoutAlignment.FitCenter;
        }

        /// <summary>
        /// True for every alignment whose placement depends on the content size: Fit, Center,
        /// FitCenter and Far. Near and Fill do not.
        /// </summary>
        public static bool avxZ(this Quaratia.Platform.LayoutAlignment alignment)
        {
            if (tvxI(alignment) || Center(alignment) || Ivxl(alignment))
            {
                return true;
            }
            return alignment == Quaratia.Platform.LayoutAlignment.Far;
        }

        public static bool Near(this Quaratia.Platform.LayoutAlignment alignment)
        {
            return alignment == Quaratia.Platform.LayoutAlignment.Near;
        }

        public static bool Center(this Quaratia.Platform.LayoutAlignment alignment)
        {
            return alignment == Quaratia.Platform.LayoutAlignment.Center;
        }

        #endregion

        #region AxStringAlignment

        public static bool Center(this Quaratia.Platform.AxStringAlignment alignment)
        {
            return alignment == Quaratia.Platform.AxStringAlignment.Center;
        }

        public static bool Far(this Quaratia.Platform.AxStringAlignment alignment)
        {
            return alignment == Quaratia.Platform.AxStringAlignment.Far;
        }

        #endregion

        #region LicenseExpirationState

        public static bool dvxb(this Quaratia.Platform.LicenseExpirationState state)
        {
            return (state & Quaratia.Platform.LicenseExpirationState.Valid) == Quaratia.Platform.LicenseExpirationState.Valid;
        }

        public static bool xvxD(this Quaratia.Platform.LicenseExpirationState state)
        {
            return (state & Quaratia.Platform.LicenseExpirationState.IncorrectLicensee) == Quaratia.Platform.LicenseExpirationState.IncorrectLicensee;
        }

        public static bool Kvx7(this Quaratia.Platform.LicenseExpirationState state)
        {
            return (state & Quaratia.Platform.LicenseExpirationState.Expired) == Quaratia.Platform.LicenseExpirationState.Expired;
        }

        #endregion

        #region AxMouseButtons

        public static bool Left(this Quaratia.Platform.AxMouseButtons button)
        {
            return button == Quaratia.Platform.AxMouseButtons.Left;
        }

        public static bool Middle(this Quaratia.Platform.AxMouseButtons button)
        {
            return button == Quaratia.Platform.AxMouseButtons.Middle;
        }

        public static bool Right(this Quaratia.Platform.AxMouseButtons button)
        {
            return button == Quaratia.Platform.AxMouseButtons.Right;
        }

        #endregion

        #region MovementFreedom

        /// <summary>
        /// True only when every bit in flags is set, so a combined flag needs all of its parts.
        /// </summary>
        private static bool HasAll(Quaratia.Platform.MovementFreedom freedom, Quaratia.Platform.MovementFreedom flags)
        {
            return (freedom & flags) == flags;
        }

        public static bool Horizontal(this Quaratia.Platform.MovementFreedom freedom)
        {
            return HasAll(freedom, Quaratia.Platform.MovementFreedom.Horizontal);
        }

        public static bool Vertical(this Quaratia.Platform.MovementFreedom freedom)
        {
            return HasAll(freedom, Quaratia.Platform.MovementFreedom.Vertical);
        }

        public static bool All(this Quaratia.Platform.MovementFreedom freedom)
        {
            return HasAll(freedom, Quaratia.Platform.MovementFreedom.All);
        }

        /// <summary>
        /// Swaps Horizontal and Vertical when the angle falls in the 45 to 135 or 225 to 315 band.
        /// All and None never change; any other combined value throws.
        /// </summary>
        public static Quaratia.Platform.MovementFreedom Rotated(this Quaratia.Platform.MovementFreedom movementFreedom, double angle)
        {
            if (All(movementFreedom) || movementFreedom == Quaratia.Platform.MovementFreedom.None)
            {
                return movementFreedom;
            }
            bool nearQuarter = global::Shared.Numerics.NumberExtensions.IsBetween(angle, 45.0, 135.0, true);
            bool nearThreeQuarters = global::Shared.Numerics.NumberExtensions.IsBetween(angle, 225.0, 315.0, true);
            if (movementFreedom == Quaratia.Platform.MovementFreedom.Horizontal)
            {
                return (nearQuarter | nearThreeQuarters) ? Quaratia.Platform.MovementFreedom.Vertical : movementFreedom;
            }
            if (movementFreedom == Quaratia.Platform.MovementFreedom.Vertical)
            {
                return (nearQuarter | nearThreeQuarters) ? Quaratia.Platform.MovementFreedom.Horizontal : movementFreedom;
            }
            throw new ArgumentOutOfRangeException(nameof(movementFreedom), movementFreedom, null);
        }

        #endregion

        #region Orientation

        public static bool Horizontal(this Quaratia.Platform.Orientation orientation)
        {
            return orientation == Quaratia.Platform.Orientation.Horizontal;
        }

        public static bool Vertical(this Quaratia.Platform.Orientation orientation)
        {
            return orientation == Quaratia.Platform.Orientation.Vertical;
        }

        #endregion

        #region OS

        public static bool OvxN(this Quaratia.Platform.OS os)
        {
            return os == Quaratia.Platform.OS.PC;
        }

        public static bool zvxc(this Quaratia.Platform.OS os)
        {
            return os == Quaratia.Platform.OS.Mac;
        }

        #endregion

        #region PaperSize

        /// <summary>
        /// True only for the millimetre sizes A4, A3, B5 and B4.
        /// </summary>
        public static bool ivxn(this Quaratia.Platform.PaperSize size)
        {
            return (uint)((int)size - (int)Quaratia.Platform.PaperSize.A4) <= 3u;
        }

        #endregion

        #region Position

        public static bool None(this Quaratia.Platform.Position position)
        {
            return position == Quaratia.Platform.Position.None;
        }

        public static bool Left(this Quaratia.Platform.Position position)
        {
            return position == Quaratia.Platform.Position.Left;
        }

        public static bool Top(this Quaratia.Platform.Position position)
        {
            return position == Quaratia.Platform.Position.Top;
        }

        public static bool Right(this Quaratia.Platform.Position position)
        {
            return position == Quaratia.Platform.Position.Right;
        }

        public static bool Bottom(this Quaratia.Platform.Position position)
        {
            return position == Quaratia.Platform.Position.Bottom;
        }

        public static bool Hvxj(this Quaratia.Platform.Position position)
        {
            return position == Quaratia.Platform.Position.BottomLeft;
        }

        public static bool jvxX(this Quaratia.Platform.Position position)
        {
            return position == Quaratia.Platform.Position.BottomRight;
        }

        public static bool HvxU(this Quaratia.Platform.Position position)
        {
            return ((Enum)position).HasFlag(Quaratia.Platform.Position.Left);
        }

        public static bool Rvx6(this Quaratia.Platform.Position position)
        {
            return ((Enum)position).HasFlag(Quaratia.Platform.Position.Top);
        }

        public static bool ivxp(this Quaratia.Platform.Position position)
        {
            return ((Enum)position).HasFlag(Quaratia.Platform.Position.Right);
        }

        public static bool HvxA(this Quaratia.Platform.Position position)
        {
            return ((Enum)position).HasFlag(Quaratia.Platform.Position.Bottom);
        }

        /// <summary>
        /// Centred across the width: the CenterHorizontal flag is set.
        /// </summary>
        public static bool Ivat(this Quaratia.Platform.Position position)
        {
            return ((Enum)position).HasFlag(Quaratia.Platform.Position.CenterHorizontal);
        }

        /// <summary>
        /// Centred along the height: the CenterVertical flag is set.
        /// </summary>
        public static bool jvah(this Quaratia.Platform.Position position)
        {
            return ((Enum)position).HasFlag(Quaratia.Platform.Position.CenterVertical);
        }

        public static bool OvxL(this Quaratia.Platform.Position position)
        {
            return Ivat(position);
        }

        public static bool Kvxz(this Quaratia.Platform.Position position)
        {
            return jvah(position);
        }

        /// <summary>
        /// Corner tests on a corner-visibility value: each side flag stands for the corner that
        /// follows it clockwise, so Left is the top left corner, Top the top right, Right the bottom
        /// right and Bottom the bottom left.
        /// </summary>
        public static bool Yva0(this Quaratia.Platform.Position position)
        {
            return HvxU(position);
        }

        public static bool avav(this Quaratia.Platform.Position position)
        {
            return Rvx6(position);
        }

        public static bool Wvas(this Quaratia.Platform.Position position)
        {
            return ivxp(position);
        }

        public static bool nvam(this Quaratia.Platform.Position position)
        {
            return HvxA(position);
        }

        /// <summary>
        /// The flags that set the corners tested by Yva0, nvam, avav and Wvas.
        /// </summary>
        public static Quaratia.Platform.Position Yvid()
        {
            return Quaratia.Platform.Position.Left;
        }

        public static Quaratia.Platform.Position VviV()
        {
            return Quaratia.Platform.Position.Bottom;
        }

        public static Quaratia.Platform.Position GviH()
        {
            return Quaratia.Platform.Position.Top;
        }

        public static Quaratia.Platform.Position xvif()
        {
            return Quaratia.Platform.Position.Right;
        }

        /// <summary>
        /// Swaps each side flag for the opposite one, so TopLeft becomes BottomRight. Flags other
        /// than the four sides, such as the centre flags, are dropped.
        /// </summary>
        public static Quaratia.Platform.Position Ivay(this Quaratia.Platform.Position position)
        {
            Quaratia.Platform.Position mirrored = Quaratia.Platform.Position.None;
            if (HvxU(position))
            {
                mirrored |= Quaratia.Platform.Position.Right;
            }
            if (Rvx6(position))
            {
                mirrored |= Quaratia.Platform.Position.Bottom;
            }
            if (ivxp(position))
            {
                mirrored |= Quaratia.Platform.Position.Left;
            }
            if (HvxA(position))
            {
                mirrored |= Quaratia.Platform.Position.Top;
            }
            return mirrored;
        }

        /// <summary>
        /// The position must be one of the eight entries in positionRing. Rounds to the nearest 45
        /// degrees; for example, 100 degrees gives (int)122.5 / 45 = 2 steps, which takes TopLeft
        /// to TopRight.
        /// </summary>
        public static Quaratia.Platform.Position Rotate(this Quaratia.Platform.Position position, double degrees)
        {
            degrees = global::Shared.Numerics.NumberExtensions.NormalizeAngle(degrees);
            int steps = (int)(degrees + 22.5) / 45;
            return positionRing[(positionRing.IndexOf(position) + steps) % positionRing.Count];
        }

        /// <summary>
        /// Corners and any other combined position give Both.
        /// </summary>
        public static Quaratia.Platform.Orientation svaJ(this Quaratia.Platform.Position position)
        {
            if (position == Quaratia.Platform.Position.None)
            {
                return Quaratia.Platform.Orientation.None;
            }
            if (position == Quaratia.Platform.Position.Left || position == Quaratia.Platform.Position.Right)
            {
                return Quaratia.Platform.Orientation.Horizontal;
            }
            if (position == Quaratia.Platform.Position.Top || position == Quaratia.Platform.Position.Bottom)
            {
                return Quaratia.Platform.Orientation.Vertical;
            }
            return Quaratia.Platform.Orientation.Both;
        }

        #endregion

        #region ScalingMode

        public static bool pva4(this Quaratia.Platform.ScalingMode mode)
        {
            return (mode & Quaratia.Platform.ScalingMode.FixedSize) == Quaratia.Platform.ScalingMode.FixedSize;
        }

        public static bool Uvai(this Quaratia.Platform.ScalingMode mode)
        {
            return (mode & Quaratia.Platform.ScalingMode.FixedOverallPosition) == Quaratia.Platform.ScalingMode.FixedOverallPosition;
        }

        /// <summary>
        /// The point that stays put when a fixed-size shape is resized. Checked in order: a mode
        /// with several of these flags set takes the first match. Any other mode gives TopLeft.
        /// </summary>
        public static Quaratia.Platform.Position Bvag(this Quaratia.Platform.ScalingMode mode)
        {
            if ((mode & Quaratia.Platform.ScalingMode.FixedCenter) == Quaratia.Platform.ScalingMode.FixedCenter)
            {
                return Quaratia.Platform.Position.Center;
            }
            if ((mode & Quaratia.Platform.ScalingMode.FixedLowerRight) == Quaratia.Platform.ScalingMode.FixedLowerRight)
            {
                return Quaratia.Platform.Position.BottomRight;
            }
            if ((mode & Quaratia.Platform.ScalingMode.FixedLowerLeft) == Quaratia.Platform.ScalingMode.FixedLowerLeft)
            {
                return Quaratia.Platform.Position.BottomLeft;
            }
            return Quaratia.Platform.Position.TopLeft;
        }

        #endregion

        #region Shape

        public static bool Svac(this Quaratia.Platform.Shape shape)
        {
            return shape == Quaratia.Platform.Shape.Vector;
        }

        /// <summary>
        /// Compound pieces, which are unrotated before they are written, exist only for vector
        /// shapes.
        /// </summary>
        public static bool IvaA(this Quaratia.Platform.Shape shape)
        {
            return shape == Quaratia.Platform.Shape.Vector;
        }

        /// <summary>
        /// The shapes whose handle sits on their left edge.
        /// </summary>
        public static bool UvaU(this Quaratia.Platform.Shape shape)
        {
            if (shape == Quaratia.Platform.Shape.Left)
            {
                return true;
            }
            return shape == Quaratia.Platform.Shape.ArrowButtonRight;
        }

        /// <summary>
        /// The shapes whose handle sits on their right edge.
        /// </summary>
        public static bool OvaY(this Quaratia.Platform.Shape shape)
        {
            if (shape == Quaratia.Platform.Shape.Right)
            {
                return true;
            }
            return shape == Quaratia.Platform.Shape.ArrowButtonLeft;
        }

        public static bool ova6(this Quaratia.Platform.Shape shape)
        {
            return shape == Quaratia.Platform.Shape.Bottom;
        }

        /// <summary>
        /// The shapes that carry a text rectangle of their own: value 0 and 100 to 106 (the
        /// predefined text shapes), values 2 to 5, 16 and 17, SpeechBubbleRight and StackedRect.
        /// </summary>
        public static bool GvaX(this Quaratia.Platform.Shape shape)
        {
            if ((int)shape == 0 || (uint)((int)shape - 100) <= 6u)
            {
                return true;
            }
            if ((int)shape <= 5)
            {
                return (uint)((int)shape - 2) <= 3u;
            }
            if ((uint)((int)shape - 16) <= 1u)
            {
                return true;
            }
            return shape == Quaratia.Platform.Shape.SpeechBubbleRight || shape == Quaratia.Platform.Shape.StackedRect;
        }

        #endregion

        #region ToolBoxContext

        public static bool aviw(this Quaratia.Platform.ToolBoxContext context)
        {
            return context == Quaratia.Platform.ToolBoxContext.InterfaceControl;
        }

        public static bool AviT(this Quaratia.Platform.ToolBoxContext context)
        {
            return context == Quaratia.Platform.ToolBoxContext.WorkspaceControl;
        }

        public static bool kvih(this Quaratia.Platform.ToolBoxContext context)
        {
            return context == Quaratia.Platform.ToolBoxContext.WorkspaceDrilldown;
        }

        public static bool xviM(this Quaratia.Platform.ToolBoxContext context)
        {
            return context == Quaratia.Platform.ToolBoxContext.ObjectDrilldown;
        }

        public static bool fviy(this Quaratia.Platform.ToolBoxContext context)
        {
            return context == Quaratia.Platform.ToolBoxContext.AppToolbar;
        }

        #endregion

        #region ControlState

        /// <summary>
        /// Any shared bit counts, so a flag made of several bits matches when only one of its bits
        /// is set.
        /// </summary>
        private static bool HasState(Quaratia.Platform.ControlState state, Quaratia.Platform.ControlState flag)
        {
            return ((int)state & (int)flag) > 0;
        }

        public static bool GviO(this Quaratia.Platform.ControlState state)
        {
            return HasState(state, Quaratia.Platform.ControlState.MouseOver);
        }

        public static bool bviR(this Quaratia.Platform.ControlState state)
        {
            return HasState(state, Quaratia.Platform.ControlState.Selected);
        }

        public static bool RviP(this Quaratia.Platform.ControlState state)
        {
            return HasState(state, Quaratia.Platform.ControlState.Selected);
        }

        public static bool Uvix(this Quaratia.Platform.ControlState state)
        {
            return HasState(state, Quaratia.Platform.ControlState.Disabled);
        }

        public static bool Yvia(this Quaratia.Platform.ControlState state)
        {
            return HasState(state, Quaratia.Platform.ControlState.Error);
        }

        public static bool bvii(this Quaratia.Platform.ControlState state)
        {
            return HasState(state, Quaratia.Platform.ControlState.Captured);
        }

        public static bool Rvig(this Quaratia.Platform.ControlState state)
        {
            return HasState(state, Quaratia.Platform.ControlState.Focused);
        }

        #endregion

        #region ButtonRenderState

        public static bool Disabled(this Quaratia.Platform.ButtonRenderState state)
        {
            return (state & Quaratia.Platform.ButtonRenderState.Disabled) == Quaratia.Platform.ButtonRenderState.Disabled;
        }

        public static bool MouseOver(this Quaratia.Platform.ButtonRenderState state)
        {
            return (state & Quaratia.Platform.ButtonRenderState.MouseOver) == Quaratia.Platform.ButtonRenderState.MouseOver;
        }

        public static bool jvi1(this Quaratia.Platform.ButtonRenderState state)
        {
            return (state & Quaratia.Platform.ButtonRenderState.Capture) == Quaratia.Platform.ButtonRenderState.Capture;
        }

        private static bool IsDefault(Quaratia.Platform.ButtonRenderState state)
        {
            return (state & Quaratia.Platform.ButtonRenderState.Default) == Quaratia.Platform.ButtonRenderState.Default;
        }

        public static bool Selected(this Quaratia.Platform.ButtonRenderState state)
        {
            return (state & Quaratia.Platform.ButtonRenderState.Selected) == Quaratia.Platform.ButtonRenderState.Selected;
        }

        private static bool IsFocused(Quaratia.Platform.ButtonRenderState state)
        {
            return (state & Quaratia.Platform.ButtonRenderState.Focused) == Quaratia.Platform.ButtonRenderState.Focused;
        }

        /// <summary>
        /// Copies each render flag to its ControlState counterpart. Normal adds nothing beyond the
        /// starting value.
        /// </summary>
        public static Quaratia.Platform.ControlState WviK(this Quaratia.Platform.ButtonRenderState state)
        {
            Quaratia.Platform.ControlState controlState = Quaratia.Platform.ControlState.Normal;
            if (Disabled(state))
            {
                controlState |= Quaratia.Platform.ControlState.Disabled;
            }
            if (MouseOver(state))
            {
                controlState |= Quaratia.Platform.ControlState.MouseOver;
            }
            if (jvi1(state))
            {
                controlState |= Quaratia.Platform.ControlState.Captured;
            }
            if (IsDefault(state))
            {
                controlState |= Quaratia.Platform.ControlState.Defaulted;
            }
            if (Selected(state))
            {
                controlState |= Quaratia.Platform.ControlState.Selected;
            }
            if (IsFocused(state))
            {
                controlState |= Quaratia.Platform.ControlState.Focused;
            }
            return controlState;
        }

        #endregion

        #region AnnotationFieldFilter

        public static bool Text(this Quaratia.Platform.AnnotationFieldFilter filter)
        {
            return (filter & Quaratia.Platform.AnnotationFieldFilter.Text) == Quaratia.Platform.AnnotationFieldFilter.Text;
        }

        public static bool Ix(this Quaratia.Platform.AnnotationFieldFilter filter)
        {
            return (filter & Quaratia.Platform.AnnotationFieldFilter.Ix) == Quaratia.Platform.AnnotationFieldFilter.Ix;
        }

        #endregion

        #region Containers

        public static bool YviI(this Quaratia.Platform.Containers containers)
        {
            return (containers & Quaratia.Platform.Containers.Master) == Quaratia.Platform.Containers.Master;
        }

        public static bool Uvil(this Quaratia.Platform.Containers containers)
        {
            return (containers & Quaratia.Platform.Containers.DynamicPanel) == Quaratia.Platform.Containers.DynamicPanel;
        }

        public static bool Repeater(this Quaratia.Platform.Containers containers)
        {
            return (containers & Quaratia.Platform.Containers.Repeater) == Quaratia.Platform.Containers.Repeater;
        }

        public static bool FviZ(this Quaratia.Platform.Containers containers)
        {
            return (containers & Quaratia.Platform.Containers.Layer) == Quaratia.Platform.Containers.Layer;
        }

        public static Quaratia.Platform.Containers oviC(this Quaratia.Platform.Containers containers, bool value)
        {
            if (!value)
            {
                // Masking with NotMaster clears the Master bit and keeps the rest.
                return containers & Quaratia.Platform.Containers.NotMaster;
            }
            return containers | Quaratia.Platform.Containers.Master;
        }

        public static Quaratia.Platform.Containers avib(this Quaratia.Platform.Containers containers, bool value)
        {
            if (!value)
            {
                // Clears DynamicPanel by keeping only the other three flags.
                return containers & (Quaratia.Platform.Containers.Master | Quaratia.Platform.Containers.Repeater | Quaratia.Platform.Containers.Layer);
            }
            return containers | Quaratia.Platform.Containers.DynamicPanel;
        }

        public static Quaratia.Platform.Containers JviD(this Quaratia.Platform.Containers containers, bool value)
        {
            if (!value)
            {
                return containers & Quaratia.Platform.Containers.NotRepeater;
            }
            return containers | Quaratia.Platform.Containers.Repeater;
        }

        public static Quaratia.Platform.Containers Ovi7(this Quaratia.Platform.Containers containers, bool value)
        {
            if (!value)
            {
                // Clears Layer by keeping only the other three flags.
                return containers & (Quaratia.Platform.Containers.Master | Quaratia.Platform.Containers.DynamicPanel | Quaratia.Platform.Containers.Repeater);
            }
            return containers | Quaratia.Platform.Containers.Layer;
        }

        #endregion

        /// <summary>
        /// VxDz.txDm.oWct5B runs before any table is built. Every table here is created once and
        /// shared by all callers.
        /// </summary>
        static a2K()
        {
            VxDz.txDm.oWct5B();
            Dictionary<Quaratia.Platform.LineStyle, object> dashes = new Dictionary<Quaratia.Platform.LineStyle, object>();
            dashes.Add(Quaratia.Platform.LineStyle.Solid, Quaratia.Platform.AxDashStyle.Solid);
            // Custom patterns list lengths in dash, gap order. For example, 17 and 8 means a
            // 17-long dash followed by an 8-long gap.
            dashes.Add(Quaratia.Platform.LineStyle.LongDash, new double[2] { 17.0, 8.0 });
            dashes.Add(Quaratia.Platform.LineStyle.MediumDash, new double[2] { 9.0, 4.0 });
            dashes.Add(Quaratia.Platform.LineStyle.ShortDash, Quaratia.Platform.AxDashStyle.Dash);
            dashes.Add(Quaratia.Platform.LineStyle.DashDot, new double[4] { 9.0, 4.0, 2.0, 4.0 });
            dashes.Add(Quaratia.Platform.LineStyle.DashDotDot, new double[6] { 9.0, 4.0, 2.0, 4.0, 2.0, 4.0 });
            dashes.Add(Quaratia.Platform.LineStyle.LongDashShortDash, new double[4] { 17.0, 4.0, 5.0, 4.0 });
            dashes.Add(Quaratia.Platform.LineStyle.Dot, Quaratia.Platform.AxDashStyle.Dot);
            mvic = dashes;
            positionRing = new List<Quaratia.Platform.Position>
            {
                Quaratia.Platform.Position.TopLeft,
                Quaratia.Platform.Position.Top,
                Quaratia.Platform.Position.TopRight,
                Quaratia.Platform.Position.Right,
                Quaratia.Platform.Position.BottomRight,
                Quaratia.Platform.Position.Bottom,
                Quaratia.Platform.Position.BottomLeft,
                Quaratia.Platform.Position.Left
            };
            TviU = new List<Quaratia.Platform.Shape>
            {
                Quaratia.Platform.Shape.Rectangle,
                Quaratia.Platform.Shape.Placeholder,
                Quaratia.Platform.Shape.Ellipse,
                Quaratia.Platform.Shape.Pie,
                Quaratia.Platform.Shape.Top,
                Quaratia.Platform.Shape.Left,
                Quaratia.Platform.Shape.TabLeft,
                Quaratia.Platform.Shape.Triangle,
                Quaratia.Platform.Shape.RightTriangle,
                Quaratia.Platform.Shape.DropUpsideDown,
                Quaratia.Platform.Shape.Star,
                Quaratia.Platform.Shape.Heart,
                Quaratia.Platform.Shape.Plus,
                Quaratia.Platform.Shape.ArrowRight,
                Quaratia.Platform.Shape.ArrowLeft,
                Quaratia.Platform.Shape.ArrowDouble,
                Quaratia.Platform.Shape.ArrowButtonRight,
                Quaratia.Platform.Shape.ArrowButtonLeft,
                Quaratia.Platform.Shape.CurlyBracket,
                Quaratia.Platform.Shape.SpeechBubbleRight,
                Quaratia.Platform.Shape.StackedRect,
                Quaratia.Platform.Shape.BeveledRectangle,
                Quaratia.Platform.Shape.Diamond,
                Quaratia.Platform.Shape.File,
                Quaratia.Platform.Shape.StackedFile,
                Quaratia.Platform.Shape.Bracket,
                Quaratia.Platform.Shape.Semicircle,
                Quaratia.Platform.Shape.Trapezoid,
                Quaratia.Platform.Shape.Hexagon,
                Quaratia.Platform.Shape.Parallelogram,
                Quaratia.Platform.Shape.Actor,
                Quaratia.Platform.Shape.Database,
                Quaratia.Platform.Shape.HorizontalLine,
                Quaratia.Platform.Shape.VerticalLine
            };
            // Each caption goes through the translation lookup, keyed by the shape's name.
            Quaratia.Platform.Shape[] captioned = new Quaratia.Platform.Shape[]
            {
                Quaratia.Platform.Shape.Paragraph,
                Quaratia.Platform.Shape.H1,
                Quaratia.Platform.Shape.H2,
                Quaratia.Platform.Shape.H3,
                Quaratia.Platform.Shape.H4,
                Quaratia.Platform.Shape.H5,
                Quaratia.Platform.Shape.H6,
                Quaratia.Platform.Shape.Rectangle,
                Quaratia.Platform.Shape.Top,
                Quaratia.Platform.Shape.Bottom,
                Quaratia.Platform.Shape.Left,
                Quaratia.Platform.Shape.Right,
                Quaratia.Platform.Shape.TabLeft,
                Quaratia.Platform.Shape.TabRight,
                Quaratia.Platform.Shape.TabBottomLeft,
                Quaratia.Platform.Shape.TabBottomRight,
                Quaratia.Platform.Shape.Placeholder,
                Quaratia.Platform.Shape.TriangleUp,
                Quaratia.Platform.Shape.TriangleRight,
                Quaratia.Platform.Shape.TriangleDown,
                Quaratia.Platform.Shape.TriangleLeft,
                Quaratia.Platform.Shape.ArrowButtonRight,
                Quaratia.Platform.Shape.ArrowButtonLeft,
                Quaratia.Platform.Shape.Ellipse,
                Quaratia.Platform.Shape.Drop,
                Quaratia.Platform.Shape.DropUpsideDown,
                Quaratia.Platform.Shape.SquareBracket,
                Quaratia.Platform.Shape.CurlyBracket,
                Quaratia.Platform.Shape.Star,
                Quaratia.Platform.Shape.Heart,
                Quaratia.Platform.Shape.Plus,
                Quaratia.Platform.Shape.ArrowRight,
                Quaratia.Platform.Shape.ArrowLeft,
                Quaratia.Platform.Shape.ArrowDouble,
                Quaratia.Platform.Shape.SpeechBubbleRight,
                Quaratia.Platform.Shape.HorizontalLine,
                Quaratia.Platform.Shape.VerticalLine,
                Quaratia.Platform.Shape.StackedRect,
                Quaratia.Platform.Shape.BeveledRectangle,
                Quaratia.Platform.Shape.Diamond,
                Quaratia.Platform.Shape.File,
                Quaratia.Platform.Shape.StackedFile,
                Quaratia.Platform.Shape.Bracket,
                Quaratia.Platform.Shape.Semicircle,
                Quaratia.Platform.Shape.Triangle,
                Quaratia.Platform.Shape.RightTriangle,
                Quaratia.Platform.Shape.Trapezoid,
                Quaratia.Platform.Shape.Hexagon,
                Quaratia.Platform.Shape.Parallelogram,
                Quaratia.Platform.Shape.Actor,
                Quaratia.Platform.Shape.Database,
                Quaratia.Platform.Shape.Pie,
                Quaratia.Platform.Shape.Vector
            };
            tviY = new Dictionary<Quaratia.Platform.Shape, string>();
            foreach (Quaratia.Platform.Shape shape in captioned)
            {
                tviY.Add(shape, hVv.VV2.DT1g(shape.ToString()));
            }
        }
    }
}
