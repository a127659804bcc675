/*
 * Describes a font face by family, weight, style and stretch; each of the four values carries an
 * overridden flag and an indeterminate flag, and the setters, constructors and copy keep these
 * flags in step. Equality and hashing use only the four values, so instances act as keys of
 * several static caches. These caches hold family font lists loaded once and marked read-only,
 * resolved and closest-match faces, registered descriptions, and CSS family strings. Descriptions
 * are registered through TAhH or CAhj before QAoL, gAhb or qAh9 can use them. hAh3 builds a CSS
 * string on demand when none was registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia;
using Quaratia.Constants;
using Quaratia.Platform;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using Quaratia.DataModel.Properties;
using eVaz;
using pVaY;
using Utilities.Numerics;

namespace eAhI {
  public partial class tAhV : ICloneable {
    /// <summary>
    /// Default family given to every instance before constructor arguments apply; the nullable
    /// constructor keeps it when the family is null.
    /// </summary>
    public static readonly string pAoj = B12G.C123.Information.CLJW();
    public string bAob;
    /// <summary>
    /// Family flags: wAoi marks the family overridden, XAoB marks it indeterminate; the Family
    /// setter sets the first and clears the second.
    /// </summary>
    public bool wAoi;
    public bool XAoB;
    /// <summary>
    /// Set only on fonts stored by tAhG; while set, the weight setter and both weight flag setters
    /// throw, so cached fonts must be copied with IAhd before their weight changes.
    /// </summary>
    private bool isReadOnly;
    private int weightValue;
    private bool weightOverridden;
    private bool weightIndeterminate;
    public AxFontStyle lAow;
    /// <summary>
    /// Style flags: EAot overridden, zAod indeterminate, written by the Style setter.
    /// </summary>
    public bool EAot;
    public bool zAod;
    public int EAom;
    /// <summary>
    /// Stretch flags: OAoh overridden, zAoo indeterminate, written by the Stretch setter.
    /// </summary>
    public bool OAoh;
    public bool zAoo;
    public string UAoQ;
    public string oAof;
    public string vAov;
    private string tag;
    private bool flagged;
    private double characterSpacing;
    /// <summary>
    /// Caches keyed by value equality: a key whose family, weight, style or stretch changes after
    /// insertion hashes differently, and its entry can no longer be found.
    /// </summary>
    private static readonly Dictionary<tAhV, tAhV> resolvedFonts = new Dictionary<tAhV, tAhV>();
    /// <summary>
    /// Registered description per face; QAoL reads it and yields null for faces with none.
    /// </summary>
    public static readonly Dictionary<tAhV, string> qAoX = new Dictionary<tAhV, string>();
    private static readonly Dictionary<tAhV, string> cssFamilies = new Dictionary<tAhV, string>();
    /// <summary>
    /// Faces registered by TAhH, grouped by family name; gAhb chooses among them.
    /// </summary>
    private static readonly Dictionary<string, zVPW.PVPe<tAhV>> familyVariants = new Dictionary<string, zVPW.PVPe<tAhV>>();
    private static readonly Dictionary<string, List<tAhV>> familyFonts = new Dictionary<string, List<tAhV>>();
    private static readonly Dictionary<tAhV, tAhV> matchedFonts = new Dictionary<tAhV, tAhV>();

    /// <summary>
    /// True only when the family is overridden and not indeterminate; zAhS and QAha apply the same
    /// rule to weight and stretch.
    /// </summary>
    [SpecialName]
    public bool OAhh() {
      if (wAoi)
        return !XAoB;
      return false;
    }

    [SpecialName]
    public int yAhQ() {
      return weightValue;
    }

    [SpecialName]
    public void BAhf(int value) {
      if (isReadOnly)
        throw new Exception();
      weightValue = value;
    }

    [SpecialName]
    public bool pAhn() {
      return weightOverridden;
    }

    [SpecialName]
    public void KAhe(bool value) {
      if (isReadOnly)
        throw new Exception();
      weightOverridden = value;
    }

    [SpecialName]
    public bool mAhW() {
      return weightIndeterminate;
    }

    [SpecialName]
    public void LAhX(bool value) {
      if (isReadOnly)
        throw new Exception();
      weightIndeterminate = value;
    }

    [SpecialName]
    public bool zAhS() {
      if (!pAhn())
        return false;
      return !mAhW();
    }

    /// <summary>
    /// Reduces to EAot &amp;&amp; !zAod: an indeterminate style gives false whatever the override
    /// flag says.
    /// </summary>
    [SpecialName]
    public bool VAhK() {
      if (EAot || zAod)
        return !zAod;
      return false;
    }

    [SpecialName]
    public bool QAha() {
      if (!OAoh)
        return false;
      return !zAoo;
    }

    /// <summary>
    /// True if any value is indeterminate. Setting it writes all four indeterminate flags and
    /// throws on a read-only font, because the weight flag is guarded.
    /// </summary>
    public bool Indeterminate {
      get {
        return XAoB || mAhW() || zAod || zAoo;
      }
      set {
        zAoo = value;
        zAod = value;
        LAhX(value);
        XAoB = value;
      }
    }

    /// <summary>
    /// Asks whether weight, style or stretch is a determinate override; the family counts only when
    /// includeFamily is set.
    /// </summary>
    public bool IAhy(bool includeFamily = false) {
      if (zAhS() || VAhK() || QAha())
        return true;
      if (!includeFamily)
        return false;
      return OAhh();
    }

    /// <summary>
    /// Writes all four override flags; throws on a read-only font through KAhe.
    /// </summary>
    public bool Overridden {
      set {
        OAoh = value;
        EAot = value;
        KAhe(value);
        wAoi = value;
      }
    }

    /// <summary>
    /// Sets each override flag to the negation of MA1w applied to the instance's value and this
    /// one's. A null instance, like the indeterminate flags, is left untouched.
    /// </summary>
    public void vAh1(gAg0.QAge instance) {
      if (instance != null) {
        wAoi = !XA19.eA1s.MA1w<string>(instance.QAg7(), this.Family);
        KAhe(!XA19.eA1s.MA1w<int>(instance.JANU(), this.Weight));
        EAot = !XA19.eA1s.MA1w<AxFontStyle>(instance.IANA(), this.Style);
        OAoh = !XA19.eA1s.MA1w<int>(instance.jANq(), this.Stretch);
      }
    }

    [SpecialName]
    public string vAhR() {
      return tag;
    }

    [SpecialName]
    public void eAh6(string value) {
      tag = value;
    }

    [SpecialName]
    public bool CAh5() {
      return flagged;
    }

    [SpecialName]
    public void TAh4(bool value) {
      flagged = value;
    }

    /// <summary>
    /// Each value setter marks its value overridden and determinate, which is why the constructors
    /// reassign flags after calling the setters.
    /// </summary>
    public string Family {
      get {
        return bAob;
      }
      set {
        bAob = value;
        wAoi = true;
        XAoB = false;
      }
    }

    public int Weight {
      get {
        return yAhQ();
      }
      set {
        BAhf(value);
        KAhe(true);
        LAhX(false);
      }
    }

    /// <summary>
    /// An explicit bold override wins with 700 or 400; otherwise the result is -1 unless the weight
    /// is a determinate override. Example: with null bold, an overridden weight of 600 gives 600,
    /// while an indeterminate weight gives -1, which VAhF recognises.
    /// </summary>
    public int jAhU(BoolOverride? bold) {
      if (bold.HasValue) {
        switch (bold.GetValueOrDefault()) {
          case BoolOverride.TRUE:
            return 700;
          case BoolOverride.FALSE:
            return 400;
        }
      }
      if (!zAhS())
        return -1;
      return yAhQ();
    }

    /// <summary>
    /// Leaves the weight alone unless YA1b accepts the property; otherwise it writes 700 or 400 and
    /// marks the weight overridden.
    /// </summary>
    public void AAhO(Quaratia.DataModel.Properties.BoolProperty bold) {
      if (!XA19.eA1s.YA1b(bold))
        return;
      this.Bold = bold.GetIsTrue();
    }

    public AxFontStyle Style {
      get {
        return lAow;
      }
      set {
        lAow = value;
        EAot = true;
        zAod = false;
      }
    }

    /// <summary>
    /// Mirrors jAhU for style, with AxFontStyle.None as the not-set result.
    /// </summary>
    public AxFontStyle QAhA(BoolOverride? italic) {
      if (italic.HasValue) {
        switch (italic.GetValueOrDefault()) {
          case BoolOverride.TRUE:
            return AxFontStyle.Italic;
          case BoolOverride.FALSE:
            return AxFontStyle.Normal;
        }
      }
      if (!VAhK())
        return AxFontStyle.None;
      return lAow;
    }

    public void DAhM(Quaratia.DataModel.Properties.BoolProperty italic) {
      if (!XA19.eA1s.YA1b(italic))
        return;
      this.Italic = italic.GetIsTrue();
    }

    public int Stretch {
      get {
        return EAom;
      }
      set {
        EAom = value;
        OAoh = true;
        zAoo = false;
      }
    }

    public double CharacterSpacing {
      get {
        return characterSpacing;
      }
      set {
        characterSpacing = value;
      }
    }

    /// <summary>
    /// Defaults are written first, and the setters then mark every value overridden and
    /// determinate.
    /// </summary>
    public tAhV(string family, int weight, AxFontStyle style, int stretch, double charSpacing = 0.0) {
      bAob = pAoj;
      wAoi = true;
      weightValue = 400;
      weightOverridden = true;
      EAot = true;
      EAom = 5;
      OAoh = true;
      tag = "";
      Family = family;
      Weight = weight;
      Style = style;
      Stretch = stretch;
      CharacterSpacing = charSpacing;
    }

    /// <summary>
    /// A regular face of the family: weight 400, normal style, stretch 5.
    /// </summary>
    public tAhV(string family) : this(family, 400, AxFontStyle.Normal, 5) {
    }

    /// <summary>
    /// A null argument marks that value indeterminate and keeps its default (family pAoj, weight
    /// 400, stretch 5), while its override flag stays true from the defaults.
    /// </summary>
    public tAhV(string family, int? weight, AxFontStyle? style, int? stretch) {
      bAob = pAoj;
      wAoi = true;
      weightValue = 400;
      weightOverridden = true;
      EAot = true;
      EAom = 5;
      OAoh = true;
      tag = "";
      if (family != null) {
        Family = family;
        XAoB = false;
      }
      else
        XAoB = true;
      if (weight.HasValue) {
        Weight = weight.Value;
        LAhX(false);
      }
      else
        LAhX(true);
      if (style.HasValue) {
        Style = style.Value;
        zAod = false;
      }
      else
        zAod = true;
      if (stretch.HasValue) {
        Stretch = stretch.Value;
        zAoo = false;
      }
      else
        zAoo = true;
    }

    /// <summary>
    /// Flags are assigned after each setter because the setter forces overridden to true. A null
    /// property keeps the default value and clears only that value's override flag.
    /// </summary>
    public tAhV(DataProperty<string> family, DataProperty<int> weight, DataProperty<AxFontStyle> style, DataProperty<int> stretch) {
      bAob = pAoj;
      wAoi = true;
      weightValue = 400;
      weightOverridden = true;
      EAot = true;
      EAom = 5;
      OAoh = true;
      tag = "";
      if (family != null) {
        Family = family.Value;
        wAoi = family.Overridden;
        XAoB = family.Indeterminate;
      }
      else
        wAoi = false;
      if (weight != null) {
        Weight = weight.Value;
        KAhe(weight.Overridden);
        LAhX(weight.Indeterminate);
      }
      else
        KAhe(false);
      if (style != null) {
        Style = style.Value;
        EAot = style.Overridden;
        zAod = style.Indeterminate;
      }
      else
        EAot = false;
      if (stretch != null) {
        Stretch = stretch.Value;
        OAoh = stretch.Overridden;
        zAoo = stretch.Indeterminate;
      }
      else
        OAoh = false;
    }

    /// <summary>
    /// True when AV7e holds over the family's font list for both the bold and the non-bold
    /// predicate.
    /// </summary>
    [SpecialName]
    public bool XAoI() {
      List<tAhV> all = UAos();
      if (mVap.AV7e<tAhV>(all, fontProps => fontProps.Bold) && mVap.AV7e<tAhV>(all, fontProps => !fontProps.Bold))
        return true;
      return false;
    }

    /// <summary>
    /// Bold means a weight of exactly 700, so 600 or 800 read as not bold; setting it writes 700 or
    /// 400.
    /// </summary>
    public bool Bold {
      get {
        return tAhV.zAhL(Weight);
      }
      set {
        Weight = tAhV.hAhq(value);
      }
    }

    public static int hAhq(bool bold) {
      if (bold)
        return 700;
      return 400;
    }

    public static bool zAhL(int weight) {
      return weight == 700;
    }

    public static bool VAhF(int weight) {
      return weight == -1;
    }

    [SpecialName]
    public bool KAoO() {
      List<tAhV> all = UAos();
      if (mVap.AV7e<tAhV>(all, fontProps => fontProps.Italic) && mVap.AV7e<tAhV>(all, fontProps => !fontProps.Italic))
        return true;
      return false;
    }

    public bool Italic {
      get {
        return l1RN.i1Ra(Style);
      }
      set {
        Style = tAhV.vAhs(value);
      }
    }

    public static AxFontStyle vAhs(bool italic) {
      if (italic)
        return AxFontStyle.Italic;
      return AxFontStyle.Normal;
    }

    /// <summary>
    /// Resolves once per value and caches the result, even when the result is this object. When
    /// UAop accepts the family, mAhE is used. Otherwise, families from qAo2 whose names contain, or
    /// are contained in, this family are searched for a face with the same registered description.
    /// With no description or no related family, this object is returned.
    /// </summary>
    public tAhV qAh9() {
      if (resolvedFonts.ContainsKey(this))
        return resolvedFonts[this];
      tAhV result = this;
      if (FontServices.FontSpec.UAop(Family, true)) {
        result = mAhE();
      }
      else {
        string description = QAoL();
        IEnumerable<string> families = mVap.CVkx<string>(FontServices.FontSpec.qAo2(true), IsRelatedFamily);
        if (!EVXj.StringExtensions.IsNullOrEmpty(description) && !mVap.IsEmpty((object) families)) {
          tAhV match = mVap.vV7G<tAhV>(
            mVap.mVkR<string, tAhV>(families, tAhG, false),
            typeface => typeface.QAoL() == description);
          if (op_Inequality(match, null))
            result = match;
        }
      }
      resolvedFonts[this] = result;
      return result;
    }

    /// <summary>
    /// When an equal face already has a different description, the weight moves by one, up to ten
    /// times and downward from 990, until it reaches a weight with no description (which is then
    /// claimed) or one with curDesc. Example: weight 400 tries 401 through 410, and a failed search
    /// leaves it at 410. The CSS family is then stored or built, and the face is added to its
    /// family's variants.
    /// </summary>
    public void TAhH(string curDesc, string newDesc = "") {
      if (EVXj.StringExtensions.IsNotNullOrEmpty(curDesc)) {
        string existing = QAoL();
        if (existing == null) {
          qAoX[this] = curDesc;
        }
        else if (existing != curDesc) {
          int step = Weight >= 990 ? -1 : 1;
          for (int attempts = 0; attempts < 10; attempts++) {
            Weight = Weight + step;
            existing = QAoL();
            if (existing == null) {
              qAoX[this] = curDesc;
              break;
            }
            if (existing == curDesc)
              break;
          }
        }
      }
      if (!EVXj.StringExtensions.IsNullOrEmpty(newDesc))
        cssFamilies[this] = newDesc;
      else
        BuildCssFamily(curDesc);
      if (familyVariants.ContainsKey(Family))
        familyVariants[Family].Add(this);
      else
        familyVariants[Family] = mVap.fVDD<tAhV>(this);
    }

    /// <summary>
    /// Result is double-quoted and semicolon-joined. It holds the description (from WLJS when
    /// empty) and, for descriptions ending in "=None", the text before ':' when that differs from
    /// the family. When the description isn't the bare family, it also holds a regular face's
    /// description at this stretch, then the family. Empty entries are dropped after vLJK sees the
    /// list.
    /// </summary>
    private void BuildCssFamily(string description) {
      if (EVXj.StringExtensions.IsNullOrEmpty(description))
        description = B12G.C123.Information.WLJS(this);
      List<string> stringList = new List<string> { description };
      if (!EVXj.StringExtensions.IsNullOrEmpty(description) && description.EndsWith("=None")) {
        int length = description.IndexOf(":");
        if (length > 0) {
          string family = description.Substring(0, length);
          if (family != this.Family)
            stringList.Add(family);
        }
      }
      if (description != this.Family) {
        tAhV plain = new tAhV(this.Family);
        plain.Stretch = this.Stretch;
        stringList.Add(plain.QAoL());
        stringList.Add(this.Family);
      }
      B12G.C123.Information.vLJK(stringList, this);
      cssFamilies[this] = "\"" + string.Join(";", mVap.VVCV<string>(mVap.CVkx<string>(stringList, family => EVXj.StringExtensions.IsNotNullOrEmpty(family)))) + "\"";
    }

    /// <summary>
    /// Pairs each face with its newDescriptions entry or null, so faces without one get a built CSS
    /// family.
    /// </summary>
    public static void CAhj(Dictionary<tAhV, string> curDescriptions, Dictionary<tAhV, string> newDescriptions) {
      foreach (KeyValuePair<tAhV, string> keyValuePair in curDescriptions)
        keyValuePair.Key.TAhH(keyValuePair.Value, mVap.bV6M<tAhV, string>(newDescriptions, keyValuePair.Key, null));
    }

    [SpecialName]
    public string QAoL() {
      return mVap.bV6M<tAhV, string>(qAoX, this, null);
    }

    /// <summary>
    /// Returns this when the family has no registered variants. Otherwise FindClosest runs with f
    /// set, which also returns this when no value other than the family is a determinate override,
    /// or when IVRU holds for this.
    /// </summary>
    public tAhV gAhb() {
      if (!familyVariants.ContainsKey(this.Family))
        return this;
      return this.FindClosest(familyVariants[this.Family], true);
    }

    public static int RAhi(int weight) {
      return NumericExtensions.RoundDownToMultiple(weight, 50);
    }

    /// <summary>
    /// Works on a copy clamped to 100..900, leaving this unchanged; when rounding leaves the weight
    /// unchanged, this itself is returned. Weight 250 in "Open Sans" maps to 100 instead.
    /// </summary>
    public tAhV FAhB() {
      int rounded = RAhi(this.Weight);
      if (rounded == this.Weight)
        return this;
      tAhV copy = IAhd();
      copy.Weight = this.Weight == 250 && this.Family == "Open Sans" ? 100 : NumericExtensions.Clamp(rounded, 100, 900);
      return copy;
    }

    /// <summary>
    /// For a comma-separated list, each name is trimmed of spaces, tabs and single quotes and
    /// formatted with the ULf1 template, then trailing commas and spaces are cut. A single name is
    /// trimmed the same way and wrapped in single quotes. A non-string argument makes the cast
    /// throw.
    /// </summary>
    public static string GAhY(object family) {
      if (((string) family).Contains(","))
        return mVap.yVCi<string>(((string) family).Split(','),
          name => EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(547112), new object[] { name.Trim(' ', '\t', '\'') })).TrimEnd(',', ' ');
      return "'" + ((string) family).Trim(' ', '\t', '\'') + "'";
    }

    /// <summary>
    /// Builds from the registered description on first use, so faces never passed to TAhH still get
    /// a CSS family.
    /// </summary>
    public string hAh3() {
      if (!cssFamilies.ContainsKey(this))
        BuildCssFamily(QAoL());
      return cssFamilies[this];
    }

    /// <summary>
    /// Loads each family once and returns the same list instance to every caller, with its fonts
    /// read-only.
    /// </summary>
    public static List<tAhV> tAhG(object family) {
      if (familyFonts.ContainsKey((string) family))
        return familyFonts[(string) family];
      List<tAhV> tAhVList = mVap.lVD1<tAhV>(B12G.C123.Information.kLJX((string) family));
      foreach (var font in tAhVList) {
        font.isReadOnly = true;
      }
      familyFonts[(string) family] = tAhVList;
      return tAhVList;
    }

    [SpecialName]
    public List<tAhV> UAos() {
      return tAhV.tAhG(Family);
    }

    /// <summary>
    /// Related means either name contains the other, e.g. "Arial" and "Arial Black".
    /// </summary>
    private bool IsRelatedFamily(string family) {
      if (!family.Contains(this.Family))
        return this.Family.Contains(family);
      return true;
    }

    /// <summary>
    /// An indeterminate face is returned as is and is not cached. Otherwise the match is cached per
    /// value. When owv holds for the family list, the match is a copy with every value overridden
    /// and determinate; otherwise it is the best-scoring font of the family.
    /// </summary>
    public tAhV mAhE() {
      if (Indeterminate)
        return this;
      tAhV match = mVap.bV6M<tAhV, tAhV>(matchedFonts, this, null);
      if (op_Inequality(match, null))
        return match;
      List<tAhV> source = tAhV.tAhG(Family);
      if (mVap.owv((object) source)) {
        match = this.IAhd();
        match.Overridden = true;
        match.Indeterminate = false;
      }
      else {
        match = this.FindClosest(source, false);
      }
      matchedFonts[this] = match;
      return match;
    }

    /// <summary>
    /// Keeps the first candidate with the strictly highest MLJu score, so ties go to the earlier
    /// element; an empty sequence gives null.
    /// </summary>
    private tAhV FindClosest(IEnumerable<tAhV> all, bool f = false) {
      if (f) {
        if (!this.IAhy(true))
          return this;
        if (mVap.IVRU<tAhV>(all, this))
          return this;
      }
      tAhV candidate = (tAhV) null;
      int max = int.MinValue;
      foreach (tAhV tahV1 in all) {
        int lJu = B12G.C123.Information.MLJu(this, tahV1);
        if (lJu > max) {
          max = lJu;
          candidate = tahV1;
        }
      }
      return candidate;
    }

    /// <summary>
    /// A null left side equals only null; a non-null left side must be a tAhV or the cast throws.
    /// </summary>
    [SpecialName]
    public static bool op_Equality(object left, object right) {
      if (left == null)
        return right == null;
      return ((tAhV) left).MAht((tAhV) right);
    }

    [SpecialName]
    public static bool op_Inequality(object left, object right) {
      return !tAhV.op_Equality(left, right);
    }

    public override bool Equals(object obj) {
      return this.MAht(obj as tAhV);
    }
    
    /// <summary>
    /// Ignores flags, tag, flagged and character spacing, matching GetHashCode so that equal faces
    /// share cache entries.
    /// </summary>
    public bool MAht(tAhV other) {
      if (other != null 
      && this.Family == other.Family 
      && this.Weight == other.Weight 
      && this.Style == other.Style)
        return this.Stretch == other.Stretch;
        
      return false;
    }

    /// <summary>
    /// Combines the same four values with multiplier 397; a null family throws here.
    /// </summary>
    public override int GetHashCode() {
      AxFontStyle style = this.Style;
      int num = ((this.Family.GetHashCode() * 397 ^ Weight) * 397 ^ style.GetHashCode()) * 397;
      int stretch = Stretch;
      int hashCode = stretch.GetHashCode();
      return num ^ hashCode;
    }

    /// <summary>
    /// Empty for any indeterminate face; otherwise the text from bLJZ.
    /// </summary>
    [SpecialName]
    public string LAoH() {
      if (!this.Indeterminate)
        return B12G.C123.Information.bLJZ(this);
      return "";
    }

    public override string ToString() {
      return string.Format("{0}@{1}@{2}@{3}@{4}", (object) this.Family, (object) this.QAoL(),
        (object) this.Weight, (object) this.Style, (object) this.Stretch);
    }

    object ICloneable.Clone() {
      return this.IAhd();
    }

    /// <summary>
    /// The constructor's setters force every value overridden and determinate, so flags are copied
    /// afterward. The copy is never read-only, and flagged is not copied.
    /// </summary>
    public tAhV IAhd() {
      tAhV copy = new tAhV(this.Family, this.Weight, this.Style, this.Stretch, this.CharacterSpacing);
      copy.eAh6(this.vAhR());
      copy.wAoi = this.wAoi;
      copy.XAoB = this.XAoB;
      copy.KAhe(this.pAhn());
      copy.LAhX(this.mAhW());
      copy.EAot = this.EAot;
      copy.zAod = this.zAod;
      copy.OAoh = this.OAoh;
      copy.zAoo = this.zAoo;
      return copy;
    }
  }
}
