namespace hOX {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text.RegularExpressions;
  using System.ServiceModel;

  using Quaratia.Platform;
  using Quaratia.Platform.WindowlessControls;

  /// <summary>
  /// A base class for the Quaratia application controller (singleton object).
  /// </summary>
  public abstract partial class TOf {
    /// <summary>
    /// Finds the lowest free number for name among existingNames; returns name unchanged when no
    /// number is needed, otherwise name formatted with that number.
    /// </summary>
    public static string QqwV(object name, IEnumerable<string> existingNames, bool reserveZero = false, bool alternateFormat = false) {
      if (!alternateFormat) {
        // Trailing trimChars are cut first so a name that already ends in them still matches the
        // numbered variants; with alternateFormat the name is used as given.
        name = ((string) name).TrimEnd(trimChars);
      }
      BGc.IGt<int> numbers = new BGc.IGt<int>();
      // The name is escaped so characters it contains are matched literally; matching ignores
      // case, so names differing only in case count as taken.
      Regex pattern =
       new Regex(
        fraD.xraI.qESJ(260634) + Regex.Escape((string) name) + (!alternateFormat ? fraD.xraI.qESJ(392112) : fraD.xraI.qESJ(392128)),
        RegexOptions.IgnoreCase);
      foreach (string candidate in existingNames) {
        Match match = pattern.Match(candidate);
        if (match != Match.Empty) {
          string digits = match.Groups[1].ToString();
          // An existing name that matches with an empty first group counts as number 0, the bare
          // name itself.
          numbers.Add(!string.IsNullOrEmpty(digits) ? int.Parse(digits) : 0);
        }
      }
      // With reserveZero or alternateFormat, 0 is treated as taken even when no bare name exists,
      // so the result always carries a number.
      if ((reserveZero || alternateFormat) && !numbers.Contains(0)) {
        numbers.Add(0);
      }
      // After sorting, the first position whose value differs from its index is the lowest gap.
      // Example: taken {0, 1, 3} gives index 2; taken {0, 1, 2} runs to the end and gives index 3.
      numbers.Sort();
      int index;
      for (index = 0; index < numbers.Count; index++) {
        // A duplicate number also stops the scan: taken {0, 0, 1} stops at index 1, returning 1
        // even though 1 is taken.
        if (numbers[index] != index) {
          break;
        }
      }
      // Index 0 means 0 was never taken, so the bare name is free and is returned as is.
      if (index != 0) {
        return string.Format(!alternateFormat ? fraD.xraI.qESJ(97402) : fraD.xraI.qESJ(36360), name, index);
      }
      return (string) name;
    }

    private static readonly char[] trimChars;

    public static readonly string[] eqD9;

    public static readonly string[] DqDm;

    public abstract double QF7R();

    public abstract double yF7S();

    public abstract double XF7x();

    public abstract double MF7V();

    public static readonly double hqDU;

    public static readonly double TqDQ;

    public static readonly xrnm.wrnp sqDL;

    public static readonly xrnm.wrnp bqDh;

    public static readonly double mqDo;

    public static TwoWayCollections.TwoWayDictionary<ArrowStyle, CustomDrawType> YqDK;

    public static TwoWayCollections.TwoWayDictionary<ArrowStyle, CustomDrawType> pqDf;

    public static xrnm.wrnp EqDb;

    public static readonly xrnm.wrnp GqDN;

    /// <summary>Width of the drop-down arrow area at the right of a box; 7 as in build C's twin.</summary>
    private static readonly int sharedCount = 7;

    public static readonly Random gqpr;

    /// <summary>
    /// The color theme matching the current color mode, cached until reset.
    /// </summary>
    public static global::Quaratia.RP.Core.Theme Uqam() {
      TOf current = Current;
      // The theme is chosen once and kept in cachedTheme; jqwv must clear it before a mode change
      // becomes visible here.
      return (current.cachedTheme ?? (current.cachedTheme = current.zqaQ() ? (global::Quaratia.RP.Core.Theme) current.rqDP : current.kqDZ));
    }

    public static TOf Current {
      get {
        return B7o.O78.cq50();
      }
    }

    private global::Quaratia.RP.Core.Theme cachedTheme;

    public readonly nOG.EOq kqDZ;

    public readonly U71.P7c rqDP;

    private readonly EventHelpers.WeakEvent colorModeChangedHandlers;

    private XrKJ.WrKo primaryStyle;

    private XrKJ.WrKo secondaryStyle;

    public readonly List<string> VqD8;

    public readonly List<string> XqDt;

    /// <summary>
    /// Subscribes a handler to color mode changes.
    /// </summary>
    public void WqDA(EventHandler handler) {
      // The second argument is passed as true; its meaning lies in EventHelpers.WeakEvent.
      colorModeChangedHandlers.Add(handler, true);
    }

    /// <summary>
    /// Unsubscribes a handler from color mode changes.
    /// </summary>
    public void qqD6(EventHandler handler) {
      colorModeChangedHandlers.Remove(handler);
    }

    /// <summary>
    /// Stores the user's colour mode and notifies listeners; nothing happens when the stored mode
    /// already equals mode. The notify argument is not read: listeners are notified on every
    /// change.
    /// </summary>
    public void YqwD(UiColorMode mode, bool notify = true) {
      if (B76.u7H.HqJn() == mode) {
        return;
      }
      B76.u7H.JqJc(mode);
      // Unlike kqwp, the cached theme and detected mode are not dropped here before listeners run.
      colorModeChangedHandlers.Raise(this, EventArgs.Empty);
    }
    /// <summary>
    /// Handles a platform color mode change: drops cached colors and notifies
    /// listeners when the color mode follows the platform.
    /// </summary>
    public void kqwp() {
      // Cached state is dropped even in Light or Dark mode, so a later switch to Auto reads the
      // current platform setting.
      jqwv();
      // With an explicit Light or Dark choice the platform change does not alter the interface, so
      // listeners are not told.
      if (B76.u7H.HqJn() != UiColorMode.Auto) {
        return;
      }
      colorModeChangedHandlers.Raise(this, EventArgs.Empty);
    }
    /// <summary>
    /// Drops cached color state so it is recomputed on next use.
    /// </summary>
    public void jqwv() {
      cachedTheme = null;
      detectedColorMode = null;
    }
    //
    // colors
    //
    /// <remarks>
    /// Color mode detected from the platform when the user chose Auto.
    /// </remarks>
    private Quaratia.Platform.UiColorMode? detectedColorMode = null;
    /// <summary>
    /// True for a dark interface. In Auto the platform setting is read once and kept until jqwv
    /// clears it; an unknown mode counts as light.
    /// </summary>
    public bool zqaQ() {
      switch (B76.u7H.HqJn()) {
      case UiColorMode.Light:
        return false;
      case UiColorMode.Dark:
        return true;
      case UiColorMode.Auto:
        if (this.detectedColorMode == null) {
          this.detectedColorMode = B7o.O78.Information.WFAG() ? UiColorMode.Dark: UiColorMode.Light;
        }
        return this.detectedColorMode.Value == UiColorMode.Dark;
      default:
        return false;
      }
    }
    /// <summary>
    /// The font of choice for modern UIs of popular OSes
    /// </summary>
    public string kqah() {
      return fraD.xraI.qESJ(392282);
    }
    /// <summary>
    /// The font of choice for modern UIs of popular OSes
    /// </summary>
    public string sqaK() {
      return kqah();
    }
    /// <summary>
    /// Weight of the bold default font variants in D2D1FontWeight.
    /// </summary>
    public int dqaT() {
      // 600 corresponds to semi-bold in the DirectWrite weight scale.
      return 600;
    }
    /// <summary>
    /// Large font's size in dip.
    /// </summary>
    public double aqaP() {
      return 18;
    }
    /// <summary>Normal font's size in dip.</summary>
    public double bqaw() {
      return 10.5;
    }
    /// <summary>
    /// Medium font's size in dip.
    /// </summary>
    public double dqaa() {
      return 9;
    }
    /// <summary>Small font's size in dip.</summary>
    public double hqaV() {
      return 8.5;
    }
    /// <summary>ExtraSmall font's size in dip.</summary>
    public double rqap() {
      return 7.5;
    }

    private orKY.DrKi largeFont;
    private orKY.DrKi normalFont;
    private orKY.DrKi normalBoldFont;
    private orKY.DrKi mediumFont;
    private orKY.DrKi mediumBoldFont;
    private orKY.DrKi smallFont;
    private orKY.DrKi extraSmallFont;
    private orKY.DrKi smallSpacedFont;
    private orKY.DrKi extraSmallSpacedFont;

    /// <summary>
    /// Large sized default font and its style properties.
    /// </summary>
    public orKY.DrKi YqaX() {
      return largeFont;
    }
    /// <summary>
    /// Keeps properties settled by SetupFonts.
    /// </summary>
    private void SetLargeFont(orKY.DrKi font) {
      largeFont = font;
    }
    /// <summary>
    /// Normal sized default font and its style properties.
    /// </summary>
    public orKY.DrKi BqaN() {
      return this.normalFont;
    }
    private void SetNormalFont(orKY.DrKi font) {
      this.normalFont = font;
    }
    /// <summary>
    /// Bold normal sized default font and its style properties.
    /// </summary>
    public orKY.DrKi Rqa8() {
      return this.normalBoldFont;
    }
    private void SetNormalBoldFont(orKY.DrKi font) {
      this.normalBoldFont = font;
    }
    /// <summary>
    /// Medium sized default font and its style properties.
    /// </summary>
    public orKY.DrKi uqHr() {
      return this.mediumFont;
    }
    private void SetMediumFont(orKY.DrKi font) {
      this.mediumFont = font;
    }
    /// <summary>
    /// Bold medium sized default font and its style properties.
    /// </summary>
    public orKY.DrKi HqHG() {
      return this.mediumBoldFont;
    }
    private void SetMediumBoldFont(orKY.DrKi font) {
      this.mediumBoldFont = font;
    }
    /// <summary>
    /// Small sized default font and its style properties.
    /// </summary>
    public orKY.DrKi EqHg() {
      return this.smallFont;
    }
    private void SetSmallFont(orKY.DrKi font) {
      this.smallFont = font;
    }
    /// <summary>
    /// ExtraSmall sized default font and its style properties.
    /// </summary>
    public orKY.DrKi VqHn() {
      return this.extraSmallFont;
    }
    private void SetExtraSmallFont(orKY.DrKi font) {
      this.extraSmallFont = font;
    }
    /// <summary>
    /// Small sized default font with extra character spacing.
    /// </summary>
    public orKY.DrKi pqHE() {
      return this.smallSpacedFont;
    }
    private void SetSmallSpacedFont(orKY.DrKi font) {
      this.smallSpacedFont = font;
    }
    /// <summary>
    /// ExtraSmall sized default font with extra character spacing.
    /// </summary>
    public orKY.DrKi IqHu() {
      return this.extraSmallSpacedFont;
    }
    private void SetExtraSmallSpacedFont(orKY.DrKi font) {
      this.extraSmallSpacedFont = font;
    }

    /// <summary>
    /// The font to use in shapes by default.
    /// </summary>
    public virtual orKY.DrKi cF77() {
      // Shapes use the small default font unless a subclass overrides this.
      return EqHg();
    }

    /// <summary>
    /// Each Set call must come before its accessor is used to change weight or spacing, because
    /// those accessors return the stored field; moving a property line above its Set call would
    /// change the previous font or fail on a null field.
    /// </summary>
    private void SetupFonts(OO6.OOH fonts) {
      SetLargeFont(fonts.rF7U(kqah(), aqaP()));
      SetNormalFont(fonts.rF7U(kqah(), bqaw()));
      SetNormalBoldFont(fonts.rF7U(sqaK(), bqaw()));
      Rqa8().Dnw7().Weight = dqaT();
      Rqa8().Dnw7().FullName = fraD.xraI.qESJ(392296);
      SetMediumFont(fonts.rF7U(kqah(), dqaa()));
      SetMediumBoldFont(fonts.rF7U(sqaK(), dqaa()));
      HqHG().Dnw7().Weight = dqaT();
      HqHG().Dnw7().FullName = fraD.xraI.qESJ(392296);
      SetSmallFont(fonts.rF7U(kqah(), hqaV()));
      SetExtraSmallFont(fonts.rF7U(kqah(), rqap()));
      // A separate font is created rather than reusing smallFont, so the spacing set below leaves
      // the plain small font unchanged.
      SetSmallSpacedFont(fonts.rF7U(kqah(), hqaV()));
      pqHE().Dnw7().CharacterSpacing = 1;
      SetExtraSmallSpacedFont(fonts.rF7U(kqah(), rqap()));
      IqHu().Dnw7().CharacterSpacing = 1;
    }

    public double uqHi() {
      return 2;
    }

    public double UqHF() {
      return 5;
    }

    public double XqH5() {
      return 0;
    }

    /// <summary>
    /// Maps a control size to a font size: Small and Mini use the small size, RegularLargeFont and RegularTallLargeFont the
    /// normal size, all others the medium size.
    /// </summary>
    public double sqwB(ControlSize size) {
      switch (size) {
      case ControlSize.Small:
      case ControlSize.Mini:
        return hqaV();
      case ControlSize.RegularLargeFont:
      case ControlSize.RegularTallLargeFont:
        return bqaw();
      default: return dqaa();
      }
    }

    protected TOf(OO6.OOH fonts) {
      // Runs before any other member is built.
      Lraj.eraw.uYtZJ6();
      kqDZ = new nOG.EOq();
      rqDP = new U71.P7c();
      new global::Quaratia.RP.Core.Style.Properties.ThemePool(kqDZ, rqDP);
      colorModeChangedHandlers = new EventHelpers.WeakEvent();
      primaryStyle = XrKJ.WrKo.NnTn();
      secondaryStyle = XrKJ.WrKo.InTI();
      VqD8 = new List<string> {
       fraD.xraI.qESJ(31478), fraD.xraI.qESJ(392154)
      };
      XqDt = new List<string> {
       fraD.xraI.qESJ(392204), fraD.xraI.qESJ(392240)
      };
      // Fonts are set up after the theme and list fields, so anything rF7U reads from this object
      // must already exist at this point.
      SetupFonts(fonts);
      // These two maps are static but refilled by every constructor call, so the last constructed
      // controller's maps are kept.
      YqDK = new TwoWayCollections.TwoWayDictionary<ArrowStyle, CustomDrawType> {
        [ArrowStyle.CrossBar] = CustomDrawType.CrossBar,
        [ArrowStyle.Diamond] = CustomDrawType.Diamond,
        [ArrowStyle.FilledTriangle] = CustomDrawType.FilledTriangle,
        [ArrowStyle.ReverseCrow] = CustomDrawType.ReverseCrow,
        [ArrowStyle.SkinnyTriangle] = CustomDrawType.SkinnyTriangle,
        [ArrowStyle.Crow] = CustomDrawType.Crow,
        [ArrowStyle.DoubleFilledTriangle] = CustomDrawType.DoubleFilledTriangle,
        [ArrowStyle.DoubleHollowTriangle] = CustomDrawType.DoubleHollowTriangle,
        [ArrowStyle.DoubleReverseCrow] = CustomDrawType.DoubleReverseCrow,
        [ArrowStyle.DoubleCrossBar] = CustomDrawType.DoubleCrossBar,
        [ArrowStyle.CrowHollowCircle] = CustomDrawType.CrowHollowCircle,
        [ArrowStyle.HollowCircle] = CustomDrawType.HollowCircle,
        [ArrowStyle.FilledCircle] = CustomDrawType.FilledCircle,
        [ArrowStyle.HollowSquare] = CustomDrawType.HollowSquare,
        [ArrowStyle.FilledSquare] = CustomDrawType.FilledSquare,
        [ArrowStyle.HollowTriangle] = CustomDrawType.HollowTriangle,
        [ArrowStyle.HalfReverseCrow] = CustomDrawType.HalfReverseCrow,
        [ArrowStyle.CrossBarHollowCircle] = CustomDrawType.CrossBarHollowCircle,
        [ArrowStyle.CrowCrossBar] = CustomDrawType.CrowCrossBar,
        [ArrowStyle.HollowDiamond] = CustomDrawType.HollowDiamond,
        [ArrowStyle.TBar] = CustomDrawType.TBar,
        [ArrowStyle.TBarReverseCrow] = CustomDrawType.TBarReverseCrow,
        [ArrowStyle.LargeHollowTriangle] = CustomDrawType.LargeHollowTriangle,
        [ArrowStyle.LargeFilledTriangle] = CustomDrawType.LargeFilledTriangle,
        [ArrowStyle.LargeHollowDiamond] = CustomDrawType.LargeHollowDiamond,
        [ArrowStyle.LargeFilledDiamond] = CustomDrawType.LargeFilledDiamond,
        [ArrowStyle.SlantedBar] = CustomDrawType.SlantedBar,
        [ArrowStyle.CurvedReverseCrow] = CustomDrawType.CurvedReverseCrow
      };
      // The same styles as YqDK, mapped to their Right-facing drawing shapes; both maps must list
      // the same arrow styles.
      pqDf = new TwoWayCollections.TwoWayDictionary<ArrowStyle, CustomDrawType> {
        [ArrowStyle.CrossBar] = CustomDrawType.CrossBarRight,
        [ArrowStyle.Diamond] = CustomDrawType.DiamondRight,
        [ArrowStyle.FilledTriangle] = CustomDrawType.FilledTriangleRight,
        [ArrowStyle.ReverseCrow] = CustomDrawType.ReverseCrowRight,
        [ArrowStyle.SkinnyTriangle] = CustomDrawType.SkinnyTriangleRight,
        [ArrowStyle.Crow] = CustomDrawType.CrowRight,
        [ArrowStyle.DoubleFilledTriangle] = CustomDrawType.DoubleFilledTriangleRight,
        [ArrowStyle.DoubleHollowTriangle] = CustomDrawType.DoubleHollowTriangleRight,
        [ArrowStyle.DoubleReverseCrow] = CustomDrawType.DoubleReverseCrowRight,
        [ArrowStyle.DoubleCrossBar] = CustomDrawType.DoubleCrossBarRight,
        [ArrowStyle.CrowHollowCircle] = CustomDrawType.CrowHollowCircleRight,
        [ArrowStyle.HollowCircle] = CustomDrawType.HollowCircleRight,
        [ArrowStyle.FilledCircle] = CustomDrawType.FilledCircleRight,
        [ArrowStyle.HollowSquare] = CustomDrawType.HollowSquareRight,
        [ArrowStyle.FilledSquare] = CustomDrawType.FilledSquareRight,
        [ArrowStyle.HollowTriangle] = CustomDrawType.HollowTriangleRight,
        [ArrowStyle.HalfReverseCrow] = CustomDrawType.HalfReverseCrowRight,
        [ArrowStyle.CrossBarHollowCircle] = CustomDrawType.CrossBarHollowCircleRight,
        [ArrowStyle.CrowCrossBar] = CustomDrawType.CrowCrossBarRight,
        [ArrowStyle.HollowDiamond] = CustomDrawType.HollowDiamondRight,
        [ArrowStyle.TBar] = CustomDrawType.TBarRight,
        [ArrowStyle.TBarReverseCrow] = CustomDrawType.TBarReverseCrowRight,
        [ArrowStyle.LargeHollowTriangle] = CustomDrawType.LargeHollowTriangleRight,
        [ArrowStyle.LargeFilledTriangle] = CustomDrawType.LargeFilledTriangleRight,
        [ArrowStyle.LargeHollowDiamond] = CustomDrawType.LargeHollowDiamondRight,
        [ArrowStyle.LargeFilledDiamond] = CustomDrawType.LargeFilledDiamondRight,
        [ArrowStyle.SlantedBar] = CustomDrawType.SlantedBarRight,
        [ArrowStyle.CurvedReverseCrow] = CustomDrawType.CurvedReverseCrowRight
      };
    }

    /// <summary>
    /// Parses text and writes the value to target only on success. Null or empty text counts as
    /// success and leaves target untouched; fallback is passed on to parse, which decides its use.
    /// </summary>
    public static bool EqwN(Trex.GreV<double> target, object text, double fallback, Func<string, double, (bool, double)> parse) {
      if (string.IsNullOrEmpty((string) text)) {
        return true;
      }
      (bool success, double value) = parse((string) text, fallback);
      if (success) {
        target.znyc(value);
      }
      return success;
    }
  }
}
