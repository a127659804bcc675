/*
 * Base class for a named property value that stores one typed value and tracks whether it is
 * overridden or indeterminate, notifying listeners through weak events. Create picks the concrete
 * generic wrapper from the property name, clones the incoming value and casts it to the type that
 * name requires, optionally tallying creations per name and per source string. Subclasses supply
 * the storage through the abstract accessors, and the base class reads through LCyV and writes
 * through sCy7 when it copies, compares, resets or builds edits. Equality combines the name, both
 * flags and the stored value, and GetEdit turns an overridden value into a fresh edit only when it
 * differs from another value and the capabilities support it.
 */
namespace dxd7 {
	using System;
	using System.Collections.Generic;
	using PName = Quaratia.Constants.PName;

	public abstract class PropertyValue : IComparable {
		public static long Counter;
		public static readonly Dictionary<PName, long> NameCounts;
		public static readonly Dictionary<string, long> SourceCounts;
		public static long CreateCount;
		public static readonly Dictionary<PName, long> CreateCountsByName;
		public static readonly Dictionary<string, long> CreateCountsBySource;
		/// <summary>
		/// Allocated on the first subscription, so a value with no listeners carries no handler
		/// list; raising and removing use null-conditional calls so they work while it is still
		/// null.
		/// </summary>
		private global::Events.WeakEvent<S2p.ValueEventArgs<PName>> changedHandlers;
		private global::Events.WeakEvent<S2p.ValueEventArgs<PropertyValue>> editRequestedHandlers;
		protected bool busy;
		private PName name;
		private int order;
		protected bool indeterminate;
		protected bool overridden;

		static PropertyValue() {
			VxDz.txDm.oWct5B();
			NameCounts = new Dictionary<PName, long>();
			SourceCounts = new Dictionary<string, long>();
			CreateCountsByName = new Dictionary<PName, long>();
			CreateCountsBySource = new Dictionary<string, long>();
		}

		protected PropertyValue() {
			VxDz.txDm.oWct5B();
		}

		/// <summary>The current value, as writers and renderers read it.</summary>
		public abstract object xCyo();

		public abstract void XCyj(object value);

		public abstract object MCyp();

		public abstract void UCyC(object value);

		public abstract object LCyV();

		protected abstract void sCy7(object value);

		public abstract void dCyw(object value);

		public abstract bool IsSupported(Quaratia.Platform.Controls.Capabilities capabilities);

		public abstract CmB.kmo Build(Wzu.ezq context);

		/// <summary>Reads the value from its stored form (what Build writes under the value key).</summary>
		public abstract void HCyT(QxsL.kxsj data, fXY.SXF version);

		/// <summary>
		/// Value types come back as the same boxed object, ICloneable objects are cloned, and any
		/// other object is cast to OxdA.txdH and copied with b passed through.
		/// </summary>
		private static object CloneValue(object a, gzw.qzn b = null) {
			if (a.GetType().IsValueType) return a;
			ICloneable c = a as ICloneable;
			if (c != null) {
				return c.Clone();
			}
			return (a as OxdA.txdH).Copy(b);
		}

		/// <summary>
		/// The cast fails unless T matches the wrapper the name selects; for example
		/// Create&lt;int&gt;(PName.FONT_SIZE, 12.0, src) throws, because FONT_SIZE builds a
		/// Cxdq&lt;double&gt;.
		/// </summary>
		public static yxda.Cxdq<T> Create<T>(Quaratia.Constants.PName name, object value, object from) {
			return (yxda.Cxdq<T>) Create(name, value, from);
		}
		public static PropertyValue Create(Quaratia.Constants.PName name, object value, object from) {
			// Tallies are kept only while this flag is set; each call adds one to the name's count
			// and to the count of the from string, starting from zero for a new key.
			if (a3j.f3C.JTE9) {
				CreateCount++;
				CreateCountsByName[name] = Wgh.zgc.jT4N<PName, long>(CreateCountsByName, name, 0L) + 1L;
				CreateCountsBySource[(string) from] = Wgh.zgc.jT4N<string, long>(CreateCountsBySource, (string) from, 0L) + 1L;
			}

			// Cloning before wrapping keeps the new value from sharing a mutable reference with
			// the caller's object.
			value = CloneValue(value);
			// Each case unboxes or casts value to one exact type, so a mismatch throws: a boxed
			// int 12 passed for FONT_SIZE fails, because unboxing to double needs a boxed double.
			switch (name) {
				case PName.BASE_STYLE:
				case PName.MASTER_VIEW:
					return new yxda.Cxdq<Guid>((Guid) value, name, true);
				case PName.FONT_NAME:
					return new yxda.Cxdq<string>((string) value, name, true);
				case PName.FONT_SIZE:
				case PName.PADDING_LEFT:
				case PName.PADDING_TOP:
				case PName.PADDING_RIGHT:
				case PName.PADDING_BOTTOM:
				case PName.BORDER_WIDTH:
				case PName.LINE_SPACING:
				case PName.SKETCH_FACTOR:
				case PName.ROTATION:
				case PName.TEXT_ROTATION:
				case PName.OPACITY:
				case PName.CORNER_RADIUS:
				case PName.CHARACTER_SPACING:
				case PName.BUTTON_SIZE:
					return new yxda.Cxdq<double>((double) value, name, true);
				case PName.BOLD:
				case PName.ITALIC:
				case PName.PLACED:
					return new Bxdi.pxdy((Quaratia.Constants.BoolOverride) value, name, true);
				case PName.UNDERLINE:
				case PName.BULLETED_LIST_LEGACY:
				case PName.NUMBERED_LIST:
				case PName.STRIKETHROUGH:
				case PName.FIXED_HEIGHT:
				case PName.FIXED_WIDTH:
				case PName.VISIBLE:
					return new yxda.Cxdq<bool>((bool) value, name, true);
				case PName.FORE_GROUND_FILL:
				case PName.FILL:
				case PName.BORDER_FILL:
					return new yxda.Cxdq<GxQJ.NxQk>((GxQJ.NxQk) value, name, true);
				case PName.HORIZONTAL_ALIGNMENT:
				case PName.VERTICAL_ALIGNMENT:
					return new yxda.Cxdq<Quaratia.Platform.AxStringAlignment>((Quaratia.Platform.AxStringAlignment) value, name, true);
				case PName.LINE_PATTERN:
					return new yxda.Cxdq<Quaratia.Platform.LineStyle>((Quaratia.Platform.LineStyle) value, name, true);
				case PName.LINE_ENDS:
					return new yxda.Cxdq<VxT4.pxTL>((VxT4.pxTL) value, name, true);
				case PName.IX_STYLES:
					return new QxdS.ExdM((wmY.fmF) value, name, true);
				// These four names are rejected outright, with the same exception used for names
				// that match no case.
				case PName.HORIZONTAL_ALIGNMENT2:
				case PName.HORIZONTAL_ALIGNMENT3:
				case PName.VERTICAL_ALIGNMENT2:
				case PName.VERTICAL_ALIGNMENT3:
					throw new Exception(string.Format(wxDc.FxDB.bJku(408730), name));
				case PName.PAGE_ALIGNMENT:
				case PName.IMAGE_HORIZONTAL_ALIGNMENT:
				case PName.IMAGE_VERTICAL_ALIGNMENT:
					return new yxda.Cxdq<Quaratia.Platform.LayoutAlignment>((Quaratia.Platform.LayoutAlignment) value, name, true);
				case PName.IMAGE:
				case PName.FAVICON:
				case PName.BACK_IMAGE:
					return new yxda.Cxdq<BmV.ImageAsset>((BmV.ImageAsset) value, name, true);
				case PName.IMAGE_REPEAT:
					return new yxda.Cxdq<Quaratia.Platform.ImageRepeat>((Quaratia.Platform.ImageRepeat) value, name, true);
				case PName.COLOR_STYLE:
					return new yxda.Cxdq<Quaratia.Platform.Drawing.ColorStyle>((Quaratia.Platform.Drawing.ColorStyle) value, name, true);
				case PName.IMAGE_ALIGNMENT:
					return new yxda.Cxdq<kxTj.XxTC>((kxTj.XxTC) value, name, true);
				case PName.OUTER_SHADOW:
				case PName.INNER_SHADOW:
				case PName.TEXT_SHADOW:
					return new yxda.Cxdq<Uxqk.uxqN>((Uxqk.uxqN) value, name, true);
				case PName.BORDER_VISIBILITY:
				case PName.CORNER_VISIBILITY:
				case PName.PIN_HORIZONTAL:
				case PName.PIN_VERTICAL:
					return new yxda.Cxdq<Quaratia.Platform.Position>((Quaratia.Platform.Position) value, name, true);
				case PName.IMAGE_FILTER:
					return new yxda.Cxdq<ColorTransforms.ImageColorTransform>((ColorTransforms.ImageColorTransform) value, name, true);
				case PName.TEXT_BASELINE:
					return new yxda.Cxdq<Quaratia.Platform.Baseline>((Quaratia.Platform.Baseline) value, name, true);
				case PName.LETTER_CASE:
					return new yxda.Cxdq<Quaratia.Platform.LetterCasing>((Quaratia.Platform.LetterCasing) value, name, true);
				case PName.BULLETED_LIST:
					return new yxda.Cxdq<global::TextLists.TextListStyle>((global::TextLists.TextListStyle) value, name, true);
				case PName.LOCATION:
					return new yxda.Cxdq<global::Geometry.Vector2D>((global::Geometry.Vector2D) value, name, true);
				case PName.SIZE:
					return new yxda.Cxdq<global::Quaratia.SizeD>((global::Quaratia.SizeD) value, name, true);
			}
			// Names left over are matched by their numeric offset: integer values 1000 to 1003 and
			// 1200 to 1210 have fixed types, so a name whose value is 1203 gives offset 3 and a
			// Cxdq<double>.
			switch ((int)name - 1000) {
				case 0:
					return new yxda.Cxdq<xxAk.dxAN>((xxAk.dxAN) value, name, true);
				case 1:
				case 3:
					return new yxda.Cxdq<int>((int) value, name, true);
				case 2:
					return new yxda.Cxdq<Quaratia.Platform.AxFontStyle>((Quaratia.Platform.AxFontStyle) value, name, true);
			}
			switch ((int)name - 1200) {
				case 0:
				case 8:
				case 9:
					return new yxda.Cxdq<int>((int) value, name, true);
				case 1:
				case 5:
				case 10:
					return new yxda.Cxdq<bool>((bool) value, name, true);
				case 2:
				case 3:
					return new yxda.Cxdq<double>((double) value, name, true);
				case 4:
				case 6:
					return new yxda.Cxdq<GxQJ.NxQk>((GxQJ.NxQk) value, name, true);
			}
			// Any other name, including gaps in those ranges such as 1004 or 1207, reaches this
			// throw.
			throw new Exception(string.Format(wxDc.FxDB.bJku(408730), name));
		}

		public event EventHandler<S2p.ValueEventArgs<PName>> Changed {
			add {
				if (changedHandlers == null) {
					changedHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<PName>>();
				}
				// Handlers go into a weak event, so subscribing alone does not keep the subscriber
				// alive; removing before any add does nothing.
				changedHandlers.Add(value, true);
			}
			remove {
				changedHandlers?.Remove(value);
			}
		}

		public event EventHandler<S2p.ValueEventArgs<PropertyValue>> EditRequested {
			add {
				if (editRequestedHandlers == null) {
					editRequestedHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<PropertyValue>>();
				}
				editRequestedHandlers.Add(value, true);
			}
			remove {
				editRequestedHandlers?.Remove(value);
			}
		}

		protected void OnChanged() {
			// The arguments carry only the name, so a listener that needs the new value reads it
			// from the sender.
			changedHandlers?.Raise(this, new S2p.ValueEventArgs<PName>(Name));
		}

		public void RequestEdit(object a) {
			// The using block disposes the SetBusy guard after the handlers return, even if one of
			// them throws.
			using (Disposables.DisposableAction b = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetBusy), false)) {
				// Listeners receive a new value built from a under the same name, not this
				// instance, so an edit request leaves this value unchanged.
				editRequestedHandlers?.Raise(this, new S2p.ValueEventArgs<PropertyValue>(Create(Name, a, wxDc.FxDB.bJku(408820))));
			}
		}

		public Quaratia.Constants.PName Name {
			get {
				return name;
			}
			set {
				name = value;
				// Order is forced to -1 only for the default name; any other name leaves the order
				// as it was.
				if (name == default(PName)) order = -1;
			}
		}

		public bool Indeterminate {
			get {
				return indeterminate;
			}
			set {
				// Changed is raised only when the flag actually flips, so assigning the same value
				// again stays silent.
				if (indeterminate != value) {
					indeterminate = value;
					OnChanged();
				}
			}
		}

		public bool Overridden {
			get {
				return overridden;
			}
			set {
				if (overridden != value) {
					overridden = value;
					OnChanged();
				}
			}
		}

		public bool EffectiveOverride => !Indeterminate && Overridden;

		private void SetBusy(bool a) {
			busy = a;
		}

		/// <summary>
		/// Two references to the same object, or two nulls, are equal and a single null is not;
		/// otherwise both arguments are cast to PropertyValue, so any other type throws.
		/// </summary>
		public static bool op_Equality(object a, object b) {
			if (ReferenceEquals(a, b)) return true;
			if (a == null || b == null) return false;
			return ((PropertyValue) a).Matches((PropertyValue) b);
		}
		public static bool op_Inequality(object a, object b) => !op_Equality(a, b);

		public override bool Equals(object a) => Matches(a as PropertyValue);
		/// <summary>
		/// The name and both flags are compared first and the stored value last, and a null
		/// argument never matches.
		/// </summary>
		public bool Matches(PropertyValue a) => (a == null) ? false : ((Name != a.Name) ? false : ((Indeterminate != a.Indeterminate) ? false : ((Overridden != a.Overridden) ? false : SameValue(a))));

		public override int GetHashCode() {
			PName propertyName = Name;
			// The flags are left out of the hash, so values that are equal always hash alike, and
			// values differing only in their flags share a bucket.
			return propertyName.GetHashCode() * 397 ^ LCyV().GetHashCode();
		}
		public bool SameValue(PropertyValue a) => object.Equals(LCyV(), a.LCyV());
		public bool IsValue(object a) => object.Equals(LCyV(), a);
		/// <summary>
		/// Stores a clone of a through sCy7, then sets Overridden to b and Indeterminate to c, and
		/// each of those setters raises Changed only if its flag flips. With d set, Changed is also
		/// raised when the new value compares equal to the value read before the store.
		/// </summary>
		public void SetValue(object a, bool b = true, bool c = false, bool d = false) {
			object f = LCyV();
			sCy7(CloneValue(a));
			Overridden = b;
			Indeterminate = c;
			if (d && object.Equals(f, LCyV())) {
				OnChanged();
			}
		}

		/// <summary>
		/// Flags are copied only when b or c asks for them, but the value is always cloned, with d
		/// passed to the copy of objects that are not ICloneable.
		/// </summary>
		public void CopyFrom(PropertyValue a, bool b = true, bool c = true, gzw.qzn d = null) {
			if (b) {
				Overridden = a.Overridden;
			}
			if (c) {
				Indeterminate = a.Indeterminate;
			}
			sCy7(CloneValue(a.LCyV(), d));
		}

		public void ResetOverride(PropertyValue a) {
			// When a is present and overridden, a differing value is adopted uncloned and
			// Overridden cleared, while an equal value returns early and leaves Overridden
			// unchanged. When a is null or not overridden, Overridden is simply cleared.
			if (op_Inequality(a, null) && a.Overridden) {
				if (SameValue(a)) return;
				Overridden = false;
				sCy7(a.LCyV());
				return;
			}
			Overridden = false;
		}

		public virtual PropertyValue GetEdit(PropertyValue otherProp, Quaratia.Platform.Controls.Capabilities capabilities) {
			// Overridden at 12 against another determinate value at 12 returns null; against 14 it
			// returns an overridden copy, if the capabilities support this property.
			if (!Overridden || Indeterminate) {
				return null;
			}
			if (SameValue(otherProp) && !otherProp.Indeterminate) {
				return null;
			}
			if (!IsSupported(capabilities)) {
				return null;
			}
			var edit = Create(Name, LCyV(), wxDc.FxDB.bJku(408846));
			edit.Overridden = Overridden;
			return edit;
		}

		/// <summary>
		/// Sorts ascending by order, using the difference of the two order fields.
		/// </summary>
		public int CompareTo(object a) => order - ((PropertyValue) a).order;
	}
}
