/*
 * Describes a font by family, weight, style, stretch and character spacing, with an overridden
 * flag and an indeterminate flag for each of the first four. Static dictionaries keyed by these
 * descriptions hold web names, web fallback strings, the typefaces of each family, registered
 * descriptions and cached closest matches. Typed setters such as Family or Weight store a value
 * and mark it overridden and determinate, while Indeterminate and Overridden set all four flags at
 * once. Equality and hashing use only family, weight, style and stretch, so equal descriptions
 * share dictionary entries. cm2j registers the web name and fallback that Vmfr, xmfy and Tmfw
 * later read.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;
using Quaratia.Constants;
using Sxxh;
using Jxxn;
using Bxdi;
using yxda;

namespace xxAk {
	public class dxAN: ICloneable { 
		public static readonly string smfz;
		public string tm5w = smfz;
		/// <summary>
		/// Family flags: Pm5t marks the family as overridden and zm5h as indeterminate. YmfB needs
		/// Pm5t set and zm5h clear.
		/// </summary>
		public bool Pm5t = true;
		public bool zm5h;
		/// <summary>
		/// Set only by vmfT on the instances it caches. It makes the three weight setters throw, so
		/// those shared list entries keep their weight.
		/// </summary>
		private bool isShared;
		private int weight = 400;
		private bool weightOverridden = true;
		private bool weightIndeterminate;
		public AxFontStyle Cm5v;
		/// <summary>
		/// Style flags: fm5s is overridden and qm5m is indeterminate. Em5B and Sm5J below play the
		/// same roles for stretch.
		/// </summary>
		public bool fm5s = true;
		public bool qm5m;
		public int Xm5W = 5;
		public bool Em5B = true;
		public bool Sm5J;
		public string Km5u;
		public string Am5q;
		public string Qm54;
		private string label = "";
		private bool marked;
		private double characterSpacing;
		/// <summary>
		/// Results of am2A, one per equal description.
		/// </summary>
		private static readonly Dictionary<dxAN, dxAN> resolvedFonts = new Dictionary<dxAN, dxAN>();

		/// <summary>
		/// Web names stored by cm2j and read by Vmfr. A description with no entry has no web name.
		/// </summary>
		public static readonly Dictionary<dxAN, string> Cm5i = new Dictionary<dxAN, string>();

		private static readonly Dictionary<dxAN, string> webFallbacks = new Dictionary<dxAN, string>();

		/// <summary>
		/// Descriptions passed to cm2j, grouped by family. Tmfw picks the closest one from here.
		/// </summary>
		private static readonly Dictionary<string, Jr9.brh<dxAN>> registeredByFamily = new Dictionary<string, Jr9.brh<dxAN>>();

		/// <summary>
		/// Per-family typeface lists built by vmfT. Every entry is marked shared.
		/// </summary>
		private static readonly Dictionary<string, List<dxAN>> typefacesByFamily = new Dictionary<string, List<dxAN>>();

		/// <summary>
		/// Closest-typeface results cached by bmf0.
		/// </summary>
		private static readonly Dictionary<dxAN, dxAN> closestTypefaces = new Dictionary<dxAN, dxAN>();

		public bool YmfB() => !this.zm5h && this.Pm5t;

		public int nmfu() {
			return this.weight;
		}

		public void Nmfq(int value) {
			if (this.isShared) {
				throw new Exception();
			}
			this.weight = value;
		}

		public bool emfO() {
			return this.weightOverridden;
		}

		public void rmfR(bool value) {
			if (this.isShared) {
				throw new Exception();
			}
			this.weightOverridden = value;
		}

		public bool rmfa() {
			return this.weightIndeterminate;
		}

		public void xmfi(bool value) {
			if (this.isShared) {
				throw new Exception();
			}
			this.weightIndeterminate = value;
		}

		/// <summary>
		/// A weight counts as set only when it is overridden and not indeterminate. Dmf3 and LmfK
		/// apply the same rule to style and stretch.
		/// </summary>
		public bool fmfP() {
			if (this.emfO()) {
				return !this.rmfa();
			}

			return false;
		}

		public bool Dmf3() {
			if (this.fm5s) {
				return !this.qm5m;
			}

			return false;
		}

		public bool LmfK() {
			if (this.Em5B) {
				return !this.Sm5J;
			}

			return false;
		}

		/// <summary>
		/// Reads true if any of the four indeterminate flags is set. The setter writes all four,
		/// and it throws on a shared instance because it goes through xmfi.
		/// </summary>
		public bool Indeterminate {
			get {
				if (this.zm5h) {
					return true;
				}

				if (this.rmfa()) {
					return true;
				}

				if (this.qm5m) {
					return true;
				}

				return this.Sm5J;
			}
			set {
				this.Sm5J = value;
				this.qm5m = value;
				this.xmfi(value);
				this.zm5h = value;
			}
		}

		/// <summary>
		/// True when weight, style or stretch is overridden and determinate. The family is only
		/// considered when includeFamily is true.
		/// </summary>
		public bool xm2c(bool includeFamily = false) {
			if (this.fmfP()) {
				return true;
			}

			if (this.Dmf3()) {
				return true;
			}

			if (this.LmfK()) {
				return true;
			}

			if (!includeFamily) {
				return false;
			}

			return this.YmfB();
		}

		/// <summary>
		/// Write-only. It sets the overridden flag of all four properties.
		/// </summary>
		public bool Overridden {
			set {
				this.Em5B = value;
				this.fm5s = value;
				this.rmfR(value);
				this.Pm5t = value;
			}
		}

		/// <summary>
		/// Each overridden flag becomes the negation of nxxf.cm3v applied to the source's value and
		/// this one's. A null source leaves every flag unchanged.
		/// </summary>
		public void sm2N(ixxc source) {
			if (source != null) {
				this.Pm5t = !nxxf.cm3v<string>(source.WmxH(), this.Family);
				this.rmfR(!nxxf.cm3v<int>(source.pmat(), this.Weight));
				this.fm5s = !nxxf.cm3v<AxFontStyle>(source.jmaM(), this.Style);
				this.Em5B = !nxxf.cm3v<int>(source.MmaT(), this.Stretch);
			}
		}

		public string smfl() {
			return this.label;
		}

		public void imfZ(string value) {
			this.label = value;
		}

		public bool tmfb() {
			return this.marked;
		}

		public void RmfD(bool value) {
			this.marked = value;
		}

		/// <summary>
		/// Assigning a family also marks it overridden and determinate. Weight, Style and Stretch
		/// follow the same pattern.
		/// </summary>
		public string Family {
			get {
				return this.tm5w;
			}
			set {
				this.tm5w = value;
				this.zm5h = false;
				this.Pm5t = true;
			}
		}

		public int Weight {
			get {
				return this.nmfu();
			}
			set {
				this.Nmfq(value);
				this.rmfR(true);
				this.xmfi(false);
			}
		}

		/// <summary>
		/// An explicit override wins: TRUE gives 700 and FALSE gives 400. Without one, the
		/// description's own weight is used if fmfP holds, otherwise -1, the value jm2p tests for.
		/// </summary>
		public int Xm2S(BoolOverride? bold) {
			if (bold.HasValue) {
				switch (bold.Value) {
					case BoolOverride.TRUE:
						return 700;
					case BoolOverride.FALSE:
						return 400;
				}
			}

			return this.fmfP() ? this.nmfu() : -1;
		}

		/// <summary>
		/// The toggle is applied only when nxxf.Xm3y accepts it.
		/// </summary>
		public void vm2n(pxdy toggle) {
			if (nxxf.Xm3y(toggle)) {
				this.Bold = toggle.tm3X();
			}
		}

		public AxFontStyle Style {
			get {
				return this.Cm5v;
			}
			set {
				this.Cm5v = value;
				this.fm5s = true;
				this.qm5m = false;
			}
		}

		/// <summary>
		/// As in Xm2S: an explicit override gives Italic or Normal. Otherwise the stored style is
		/// returned if Dmf3 holds, else None.
		/// </summary>
		public AxFontStyle Am2U(BoolOverride? italic) {
			if (italic.HasValue) {
				switch (italic.Value) {
					case BoolOverride.TRUE:
						return AxFontStyle.Italic;
					case BoolOverride.FALSE:
						return AxFontStyle.Normal;
				}
			}

			return this.Dmf3() ? this.Cm5v : AxFontStyle.None;
		}

		public void bm2Y(pxdy toggle) {
			if (nxxf.Xm3y(toggle)) {
				this.Italic = toggle.tm3X();
			}
		}

		public int Stretch {
			get {
				return this.Xm5W;
			}
			set {
				this.Xm5W = value;
				this.Em5B = true;
				this.Sm5J = false;
			}
		}

		public double CharacterSpacing {
			get {
				return this.characterSpacing;
			}
			set {
				this.characterSpacing = value;
			}
		}

		/// <summary>
		/// Only the family is set here. Weight keeps its default of 400 and its overridden flag
		/// stays true.
		/// </summary>
		public dxAN(string family) {
			this.Family = family;
		}

		public dxAN(string family, int fontWeight, AxFontStyle fontStyle, int fontStretch, double spacing = 0.0) {
			this.Family = family;
			this.Weight = fontWeight;
			this.Style = fontStyle;
			this.Stretch = fontStretch;
			this.CharacterSpacing = spacing;
		}

		/// <summary>
		/// A null argument marks that property indeterminate. A null family sets zm5h but leaves
		/// Pm5t at its default of true.
		/// </summary>
		public dxAN(string family, int? fontWeight, AxFontStyle? fontStyle, int? fontStretch) {
			if (family != null) {
				this.Family = family;
			}
			else {
				this.zm5h = true;
			}

			if (fontWeight.HasValue) {
				this.Weight = fontWeight.Value;
				this.xmfi(false);
			}
			else {
				this.xmfi(true);
			}

			if (fontStyle.HasValue) {
				this.Style = fontStyle.Value;
			}
			else {
				this.qm5m = true;
			}

			if (fontStretch.HasValue) {
				this.Stretch = fontStretch.Value;
				this.Sm5J = false;
			}
			else {
				this.Sm5J = true;
			}
		}

		/// <summary>
		/// A null wrapper marks its property as not overridden. Otherwise the wrapper's flags are
		/// copied after its value, because each typed setter forces overridden true and
		/// indeterminate false.
		/// </summary>
		public dxAN(Cxdq<string> family, Cxdq<int> fontWeight, Cxdq<AxFontStyle> fontStyle, Cxdq<int> fontStretch) {
			if (family != null) {
				this.Family = family.Value;
				this.Pm5t = family.Overridden;
				this.zm5h = family.Indeterminate;
			}
			else {
				this.Pm5t = false;
			}

			if (fontWeight != null) {
				this.Weight = fontWeight.Value;
				this.rmfR(fontWeight.Overridden);
				this.xmfi(fontWeight.Indeterminate);
			}
			else {
				this.rmfR(false);
			}

			if (fontStyle != null) {
				this.Style = fontStyle.Value;
				this.fm5s = fontStyle.Overridden;
				this.qm5m = fontStyle.Indeterminate;
			}
			else {
				this.fm5s = false;
			}

			if (fontStretch != null) {
				this.Stretch = fontStretch.Value;
				this.Em5B = fontStretch.Overridden;
				this.Sm5J = fontStretch.Indeterminate;
			}
			else {
				this.Em5B = false;
			}
		}

		/// <summary>
		/// Runs WTqi over the family's typefaces twice, once for Bold and once for not Bold. It
		/// returns true only when both checks pass.
		/// </summary>
		public bool Omfe() {
			List<dxAN> list = this.PmfX();
			if (!Wgh.zgc.WTqi<dxAN>(list, (dxAN fontProps) => fontProps.Bold)) {
				return false;
			}

			return Wgh.zgc.WTqi<dxAN>(list, (dxAN fontProps) => !fontProps.Bold);
		}

		/// <summary>
		/// Only a weight of exactly 700 reads as bold, so 800 reads false. Setting the property
		/// writes 700 or 400 through the Weight setter.
		/// </summary>
		public bool Bold {
			get {
				return dxAN.Fm2r(this.Weight);
			}
			set {
				this.Weight = dxAN.sm26(value);
			}
		}

		public static int sm26(bool bold) {
			return bold ? 700 : 400;
		}

		public static bool Fm2r(int fontWeight) {
			return fontWeight == 700;
		}

		public static bool jm2p(int fontWeight) {
			return fontWeight == -1;
		}

		public bool omfn() {
			List<dxAN> list = this.PmfX();
			if (!Wgh.zgc.WTqi<dxAN>(list, (dxAN fontProps) => fontProps.Italic)) {
				return false;
			}

			return Wgh.zgc.WTqi<dxAN>(list, (dxAN fontProps) => !fontProps.Italic);
		}

		public bool Italic {
			get {
				return G2e.a2K.PvxJ(this.Style);
			}
			set {
				this.Style = dxAN.Om2X(value);
			}
		}

		public static AxFontStyle Om2X(bool italic) {
			return italic ? AxFontStyle.Italic : AxFontStyle.Normal;
		}

		/// <summary>
		/// Resolves once per equal description and then serves the cached value. If pxAF.gxAJ.om5o
		/// accepts the family, the closest typeface from bmf0 is used. Otherwise fonts whose names
		/// match the family are expanded into typefaces, and the first typeface with the same
		/// non-empty web name is used. If neither gives a match, the description itself is kept.
		/// </summary>
		public dxAN am2A() {
			if (resolvedFonts.ContainsKey(this)) {
				return resolvedFonts[this];
			}

			dxAN value = this;
			if (pxAF.gxAJ.om5o(this.Family, true)) {
				value = this.bmf0();
			} else {
				string fullName = this.Vmfr();
				IEnumerable<string> fonts = Wgh.zgc.bTuF<string>(pxAF.gxAJ.cm57(true), this.MatchesFamily);
				if (!global::MelsaVan.StringExtensions.IsEmpty(fullName) && !Wgh.zgc.IsEmpty(fonts)) {
					dxAN match = Wgh.zgc.dTqq<dxAN>(Wgh.zgc.ATqM<string, dxAN>(fonts, (string font) => vmfT(font), false), (dxAN typeface) => typeface.Vmfr() == fullName);
					if (match != null) {
						value = match;
					}
				}
			}

			resolvedFonts[this] = value;
			return value;
		}

		/// <summary>
		/// If this key already has a different web name, the weight is moved by 1 up to ten times
		/// to find a key that is free or already maps to webName. For example, 400 mapped to
		/// another name tries 401, then 402. The weight moves down from 990 upward. The changed
		/// weight is kept, and nothing is stored if all ten tries are taken.
		/// </summary>
		public void cm2j(string webName, string webFallback = "") {
			if (global::MelsaVan.StringExtensions.IsNotEmpty(webName)) {
				string current = this.Vmfr();
				if (current == null) {
					Cm5i[this] = webName;
				} else if (current != webName) {
					int step = this.Weight >= 990 ? -1 : 1;
					for (int attempt = 0; attempt < 10; attempt++) {
						this.Weight = this.Weight + step;
						current = this.Vmfr();
						if (current == null) {
							Cm5i[this] = webName;
							break;
						}
						if (current == webName) {
							break;
						}
					}
				}
			}

			if (global::MelsaVan.StringExtensions.IsEmpty(webFallback)) {
				this.BuildWebFallback(webName);
			} else {
				webFallbacks[this] = webFallback;
			}

			// The description is registered under its family after any weight change, so Tmfw sees
			// the final weight.
			if (registeredByFamily.ContainsKey(this.Family)) {
				registeredByFamily[this.Family].Add(this);
			} else {
				// Starts the family's entry with this instance.
				registeredByFamily[this.Family] = Wgh.zgc.GTqU<dxAN>(this);
			}
		}

		/// <summary>
		/// Builds a fallback list in order. It starts with the web name, or the host's zCne value
		/// when that is empty. When the name ends with a fixed suffix, the part before a fixed
		/// separator is added if it differs from the family. Then come the regular web name for the
		/// same stretch and the family. The host's aCnt receives the list before empty entries are
		/// dropped and the rest are joined and wrapped.
		/// </summary>
		private void BuildWebFallback(string webName) {
			if (global::MelsaVan.StringExtensions.IsEmpty(webName)) {
				webName = AppRuntime.AppHost.Options.zCne(this);
			}

			List<string> fonts = new List<string> { webName };
			if (!global::MelsaVan.StringExtensions.IsEmpty(webName) && webName.EndsWith(wxDc.FxDB.bJku(264716))) {
				int index = webName.IndexOf(wxDc.FxDB.bJku(440058));
				if (index > 0) {
					string baseName = webName.Substring(0, index);
					if (baseName != this.Family) {
						fonts.Add(baseName);
					}
				}
			}

			if (webName != this.Family) {
				dxAN regular = new dxAN(this.Family);
				regular.Stretch = this.Stretch;
				fonts.Add(regular.Vmfr());
				fonts.Add(this.Family);
			}

			AppRuntime.AppHost.Options.aCnt(fonts, this);
			webFallbacks[this] = string.Concat(wxDc.FxDB.bJku(93046), string.Join(wxDc.FxDB.bJku(440078), Wgh.zgc.KTqA<string>(Wgh.zgc.bTuF<string>(fonts, (string font) => global::MelsaVan.StringExtensions.IsNotEmpty(font)))), wxDc.FxDB.bJku(93046));
		}

		/// <summary>
		/// Registers each pair and passes the matching entry from fallbacks, with null as the
		/// default.
		/// </summary>
		public static void sm2z(Dictionary<dxAN, string> webNames, Dictionary<dxAN, string> fallbacks) {
			foreach (KeyValuePair<dxAN, string> item in webNames) {
				item.Key.cm2j(item.Value, Wgh.zgc.jT4N<dxAN, string>(fallbacks, item.Key, null));
			}
		}

		public string Vmfr() {
			return Wgh.zgc.jT4N<dxAN, string>(dxAN.Cm5i, this, null);
		}

		/// <summary>
		/// Returns this when no property is overridden or when this description is already
		/// registered. Otherwise it returns the best-scoring registered description of the same
		/// family.
		/// </summary>
		public dxAN Tmfw() {
			if (registeredByFamily.ContainsKey(this.Family)) {
				return FindClosest(registeredByFamily[this.Family], true);
			}

			return this;
		}

		public static int Imft(int fontWeight) {
			return global::Shared.Numerics.NumberExtensions.FloorToMultiple(fontWeight, 50);
		}

		/// <summary>
		/// A weight off the 50 step is moved onto it and clamped to 100–900. For example, 430
		/// becomes 400 and 960 becomes 950 and then 900. ClearSans at 250 maps to 100. The change
		/// is made on a clone.
		/// </summary>
		public dxAN emfh() {
			if (Weight != Imft(Weight)) {
				dxAN tMGU = Smfm();
				tMGU.Weight = ((Weight != 250 || !(Family == "ClearSans")) ? global::Shared.Numerics.NumberExtensions.Clamp(Imft(Weight), 100, 900) : 100);
				return tMGU;
			}

			return this;
		}

		/// <summary>
		/// The argument must be a string. A single name is trimmed of spaces, tabs and single
		/// quotes and then formatted. A comma-separated list formats each part with a second
		/// template, and trailing commas and spaces are cut.
		/// </summary>
		public static string RmfM(object fontList) {
			if (!(((string)fontList).IndexOf(',') >= 0)) {
				return global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(317510), new object[] { ((string)fontList).Trim(' ', '\t', '\'') });
			}

			string[] families = ((string)fontList).Split(',');
			return Wgh.zgc.iT4y<string>(families, (string family) => global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(558864), new object[] { family.Trim(' ', '\t', '\'') })).TrimEnd(',', ' ');
		}

		/// <summary>
		/// The fallback is built on first request from the description's own web name.
		/// </summary>
		public string xmfy() {
			if (!webFallbacks.ContainsKey(this)) {
				this.BuildWebFallback(this.Vmfr());
			}

			return webFallbacks[this];
		}

		/// <summary>
		/// Each family is loaded from the host's PCnY once. Its entries are marked shared so their
		/// weight cannot change while they are cached and returned to callers.
		/// </summary>
		public static List<dxAN> vmfT(object family) {
			if (typefacesByFamily.ContainsKey((string)family)) {
				return typefacesByFamily[(string)family];
			}

			List<dxAN> list = Wgh.zgc.ITqD<dxAN>(AppRuntime.AppHost.Options.PCnY((string)family));
			foreach (dxAN item in list) {
				item.isShared = true;
			}

			typefacesByFamily[(string)family] = list;
			return list;
		}

		public List<dxAN> PmfX() {
			return vmfT(this.Family);
		}

		/// <summary>
		/// An indeterminate description returns itself without caching. When prs holds for the
		/// family's list, the result is a clone made fully overridden and determinate. Otherwise
		/// the best match from the list is used.
		/// </summary>
		public dxAN bmf0() {
			if (Indeterminate) {
				return this;
			}

			dxAN cached = Wgh.zgc.jT4N<dxAN, dxAN>(closestTypefaces, this, null);
			if (cached != null) {
				return cached;
			}

			List<dxAN> list = vmfT(Family);
			dxAN result;
			if (Wgh.zgc.prs(list)) {
				result = Smfm();
				result.Overridden = true;
				result.Indeterminate = false;
			} else {
				result = FindClosest(list, false);
			}

			closestTypefaces[this] = result;
			return result;
		}

		/// <summary>
		/// Keeps the candidate with the highest kCnn score, and the first one wins on a tie. With
		/// no candidates the result is null.
		/// </summary>
		private dxAN FindClosest(IEnumerable<dxAN> candidates, bool keepIfMatching = false) {
			if (keepIfMatching) {
				if (!xm2c(includeFamily: true)) {
					return this;
				}

				if (Wgh.zgc.zT4Q<dxAN>(candidates, this)) {
					return this;
				}
			}

			dxAN result = null;
			int num = int.MinValue;
			foreach (dxAN current in candidates) {
				int num2 = AppRuntime.AppHost.Options.kCnn(this, current);
				if (num2 > num) {
					num = num2;
					result = current;
				}
			}

			return result;
		}

		/// <summary>
		/// A null first argument equals only a null second argument.
		/// </summary>
		public static bool op_Equality(object a, object b) {
			if (a != null) {
				return ((dxAN)a).Qmfs((dxAN)b);
			}

			return (dxAN)b == null;
		}

		public static bool op_Inequality(object a, object b) {
			return !dxAN.op_Equality(a, b);
		}

		public override bool Equals(object other) {
			return this.Qmfs(other as dxAN);
		}

		/// <summary>
		/// Label, character spacing and every flag are ignored, so descriptions that differ only in
		/// flags are equal.
		/// </summary>
		public bool Qmfs(dxAN other) {
			if (other != null && this.Family == other.Family && this.Weight == other.Weight && this.Style == other.Style) {
				return this.Stretch == other.Stretch;
			}

			return false;
		}

		/// <summary>
		/// Hashes the same four fields that Qmfs compares, so equal descriptions hash alike.
		/// </summary>
		public override int GetHashCode() {
			int num = (this.Family.GetHashCode() * 397 ^ this.Weight) * 397;
			AxFontStyle style = this.Style;
			int stretch = this.Stretch;
			return (num ^ style.GetHashCode()) * 397 ^ stretch.GetHashCode();
		}

		/// <summary>
		/// Returns empty when any property is indeterminate. Otherwise the text comes from the
		/// host's xCni.
		/// </summary>
		public string Tmfj() {
			if (this.Indeterminate) {
				return "";
			}

			return AppRuntime.AppHost.Options.xCni(this);
		}

		public override string ToString() {
			return $"{Family} ({Vmfr()})" + " " + Weight + " " + Style + " " + Stretch;
		}

		object ICloneable.Clone() {
			return this.Smfm();
		}

		/// <summary>
		/// The constructor's setters reset every flag, so the initializer copies the flags back.
		/// isShared is not copied, so the clone can be changed.
		/// </summary>
		public dxAN Smfm() {
			return new dxAN(Family, Weight, Style, Stretch, CharacterSpacing) {
				label = smfl(),
				Pm5t = Pm5t,
				zm5h = zm5h,
				weightOverridden = emfO(),
				weightIndeterminate = rmfa(),
				fm5s = fm5s,
				qm5m = qm5m,
				Em5B = Em5B,
				Sm5J = Sm5J
			};
		}

		/// <summary>
		/// Matches by substring in either direction. For example, a family of Sans matches a font
		/// named Sans Bold, and the reverse also matches.
		/// </summary>
		private bool MatchesFamily(string font) {
			if (font.Contains(Family)) {
				return true;
			}

			return Family.Contains(font);
		}
	}
}
