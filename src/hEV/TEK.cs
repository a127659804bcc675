/*
 * Provides a base editor panel that shows one labelled row per style property, binds those rows to
 * the properties of an assigned style, and writes edits back. Rows are registered through H7DR
 * into E7pQ and looked up by name with I7Di. Assigning Style unbinds every row, rebinds each
 * property to the row with the same name, and, for Err8.rrra styles, links a combined typeface row
 * to the separate font name, weight, style and stretch properties. Each typed row (da8) runs an
 * editing session: starting it records the original value, each edit stores a pending value and
 * restarts the shared static MOM9 object with the editor's commit delay, and ending it flushes the
 * pending value and writes the control's value into the property. Static helpers build the combo
 * boxes, button groups and colour pickers that rows wrap. The label width, label size and control
 * size are static, so one constructor call changes them for every editor and for every row built
 * afterwards.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;
using Quaratia.Constants;

namespace hEV
{
	public abstract partial class TEK : cwp.AwM
	{
		/// <summary>
		/// Builds the hidden placeholder label, then sets the shared sizes and label width before
		/// any row exists, because the Waa constructor reads F7p4, X7D8 and k7DD when each row is
		/// created. Rows built by an earlier editor keep the values that were current then.
		/// </summary>
		protected TEK(ControlSize size, double labelWidth = 120.0) : base(true, 0.0, true, (IEnumerable<Qw3.kwG>)null)
		{
			// The placeholder label is made visible only while placeholder mode is on (F7pn).
			eCr.MCy placeholder = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			placeholder.hYLT(true);
			placeholder.Visible = false;
			placeholder.Font = hOX.TOf.Current.BqaN().NnWM();
			placeholder.FF7y(fraD.xraI.qESJ(136952));
			placeholder.bYLx(true);
			placeholder.PYL2(new NrVy.prKz(5.0, 0.0, 0.0, 0.0));
			placeholder.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(136992));
			this.q7p9 = placeholder;
			this.placeholderClickHandlers = new EventHelpers.WeakEvent();
			// Both setters write static fields, so this changes the label and control size for
			// every TEK instance, not just this one.
			TEK.S7Dt(size);
			TEK.C7DB(size);
			TEK.F7p4 = labelWidth;
			this.E7pQ = new List<TEK.Waa>();
			// The margin has to be set before rows are added, because H7DR copies it into each row
			// when the row is registered; later calls to x7pg do not reach rows that already
			// exist.
			this.x7pg(new NrVy.prKz(5.0, 0.0, 5.0, 0.0));
			// A delay of 0 is what JOML passes to MOM9 unless a subclass raises it with B7pj.
			this.B7pj(0);
		}

		/// <summary>
		/// Walks every Waa found among the descendants, not only the rows in E7pQ. A disabled row
		/// is shown as overridden; an enabled row rereads the overridden state from its bound
		/// property (see oOME).
		/// </summary>
		public void p7DH(bool enabled)
		{
			foreach (TEK.Waa grid in this.Q7pI())
			{
				grid.oOME(enabled);
			}
		}

		/// <summary>
		/// Shared width of the fixed first grid column in every row; only rows constructed after a
		/// change use the new width.
		/// </summary>
		public static double F7p4 = 120.0;

		protected static bool k7DD()
		{
			return TEK.compactLabels;
		}

		protected static void B7Dp(bool value)
		{
			TEK.compactLabels = value;
		}

		public static ControlSize d7DX()
		{
			return TEK.controlSize;
		}

		public static void C7DB(ControlSize value)
		{
			TEK.controlSize = value;
		}

		/// <summary>
		/// When set, D7D3 builds fill controls with ControlSize.RegularWide and passes false as the
		/// control's last argument.
		/// </summary>
		protected bool k7DN()
		{
			return this.wideSpacingControl;
		}

		protected void v7D0(bool value)
		{
			this.wideSpacingControl = value;
		}

		protected static ControlSize X7D8()
		{
			return TEK.labelSize;
		}

		protected static void S7Dt(ControlSize value)
		{
			TEK.labelSize = value;
		}

		/// <summary>
		/// Delay handed to MOM9 in JOML each time a row schedules a pending value.
		/// </summary>
		public int y7pr()
		{
			return this.commitDelay;
		}

		public void B7pj(int value)
		{
			this.commitDelay = value;
		}

		public NrVy.prKz I7p2()
		{
			return this.gridMargin;
		}

		public void x7pg(NrVy.prKz value)
		{
			this.gridMargin = value;
		}

		/// <summary>
		/// Passes the collection to the BASE_STYLE row. The cast in a7Du throws if that row is not
		/// a Bat of the same TStyle.
		/// </summary>
		public void m7D1<TStyle>(trea.jreB<TStyle> collection) where TStyle : Vrr4.GroupElement
		{
			this.a7Du<TStyle>().oOaY(collection);
		}

		protected TEK.Bat<TStyle> a7Du<TStyle>() where TStyle : Vrr4.GroupElement
		{
			return (TEK.Bat<TStyle>)this.I7Di(PName.BASE_STYLE, false, -1.0);
		}

		/// <summary>
		/// The TYPEFACE row must be an EaD, otherwise this cast throws; the typeface code below
		/// depends on it.
		/// </summary>
		protected TEK.EaD u7pG()
		{
			return (TEK.EaD)this.I7Di(PName.TYPEFACE, false, -1.0);
		}

		/// <summary>
		/// Applies visibility only to the rows with the given names. Hidden rows are skipped by
		/// S7pe and f7p1 and make o7Dl clear the matching property's Overridden flag.
		/// </summary>
		public virtual void zFEJ(bool visible, params PName[] names)
		{
			foreach (PName name in names)
			{
				this.I7Di(name, false, -1.0).Visible = visible;
			}
		}

		/// <summary>
		/// Handlers are raised from bFrM only while placeholder mode is on.
		/// </summary>
		public void N7p5(EventHandler handler)
		{
			this.placeholderClickHandlers.Add(handler, true);
		}

		public void J7py(EventHandler handler)
		{
			this.placeholderClickHandlers.Remove(handler);
		}

		public bool l7pY()
		{
			return this.placeholderMode;
		}

		/// <summary>
		/// Turning the mode on passes false to VYLW on the panel and shows the placeholder label.
		/// Turning it off calls VYT1 on the host, the same call zFvX makes, so whatever
		/// OnMouseEnter set through IYTe is undone even if the pointer never leaves the control.
		/// </summary>
		public void F7pn(bool value)
		{
			this.placeholderMode = value;
			this.VYLW(!this.placeholderMode);
			this.q7p9.Visible = this.placeholderMode;
			if (!this.l7pY())
			{
				iw7.tw5 host = base.Host;
				if (host != null)
				{
					host.VYT1();
				}
			}
		}

		/// <summary>
		/// In placeholder mode the host receives IYTe with the value from srkn.frkx.Oc9I; zFvX
		/// reverses this with VYT1.
		/// </summary>
		public override void OnMouseEnter(K7T.C7v e)
		{
			if (this.l7pY())
			{
				base.Host.IYTe(srkn.frkx.Oc9I(), false);
			}
			base.OnMouseEnter(e);
		}

		public override void zFvX(EventArgs e)
		{
			if (this.l7pY())
			{
				base.Host.VYT1();
			}
			base.zFvX(e);
		}

		/// <summary>
		/// Clicks reach the placeholder handlers only in placeholder mode; the base handler runs in
		/// both modes.
		/// </summary>
		public override void bFrM(K7T.C7v e)
		{
			if (this.l7pY())
			{
				this.placeholderClickHandlers.Raise(this, EventArgs.Empty);
			}
			base.bFrM(e);
		}

		/// <summary>
		/// The border is drawn over the CYQ8 area before the base paint, so the base content draws
		/// on top of it.
		/// </summary>
		public override void OnPaint(N7s.v7P e)
		{
			if (this.l7pY())
			{
				e.OqSN().FFQD(new FrKM.ErKs(hOX.TOf.Uqam().PrimaryBorderColor), this.CYQ8());
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Clears Overridden on each property of the style that has no row or whose row is hidden,
		/// so only properties the user can see stay overridden. Properties for which CiA.yig.G2Us
		/// is true are judged by the TYPEFACE row rather than by a row of their own name.
		/// </summary>
		public void o7Dl(Vrr4.GroupElement style)
		{
			foreach (qreK.PropertyValue prop in style.Props)
			{
				PName name = CiA.yig.G2Us(prop.Name) ? PName.TYPEFACE : prop.Name;
				TEK.Waa grid = this.I7Di(name, false, -1.0);
				if (grid == null || !grid.Visible)
				{
					prop.Overridden = false;
				}
			}
		}

		/// <summary>
		/// Registers a row in four steps. It copies the current margin, sets the Editor
		/// back-reference (JOML reads the commit delay through it and AaC writes to Editor.Style),
		/// adds the row to E7pQ so I7Di can find it by name, and adds it as a child through oYmb.
		/// </summary>
		protected void H7DR(TEK.Waa grid)
		{
			grid.PYL2(this.I7p2());
			grid.Editor = this;
			this.E7pQ.Add(grid);
			this.oYmb(grid);
		}

		/// <summary>
		/// Searches the whole control tree, so it can return rows that were never registered with
		/// H7DR; E7pQ holds only registered rows.
		/// </summary>
		protected IEnumerable<TEK.Waa> Q7pI()
		{
			return FHt.jHD.S2Eh<TEK.Waa>(Quaratia.Platform.Controls.ControlExtensions.Descendants(this));
		}

		public Vrr4.GroupElement Style
		{
			get
			{
				return this.style;
			}
			set
			{
				this.K7Do(value, false);
			}
		}

		/// <summary>
		/// The order is required. DetachTypeface has to run while the old style is still stored and
		/// before HFEK clears the TYPEFACE row's property, because it unsubscribes through that
		/// row's eOMP(), which would be null afterwards. HFEK then leaves every row unbound, so
		/// rows for properties missing from the new style stay cleared. A null style ends with all
		/// rows unbound.
		/// </summary>
		public void K7Do(Vrr4.GroupElement style, bool applyTypeface = false)
		{
			this.DetachTypeface();
			this.HFEK();
			this.style = style;
			if (this.style != null)
			{
				this.cFEB(this.style.Props, this.style.Capabilities);
				this.AttachTypeface(applyTypeface);
			}
		}

		/// <summary>
		/// Runs only for Err8.rrra styles. Each call creates a new TYPEFACE property value from the
		/// style's Typeface, with Overridden taken from xnPG(false), and binds it to the TYPEFACE
		/// row. The handlers are attached after the optional immediate apply, so that apply does
		/// not trigger them.
		/// </summary>
		private void AttachTypeface(bool applyNow)
		{
			Err8.rrra textStyle = this.style as Err8.rrra;
			if (textStyle == null)
			{
				return;
			}
			this.u7pG().Style = textStyle;
			NrKX.CrKf typeface = textStyle.Typeface;
			Trex.GreV<NrKX.CrKf> typefaceProp = qreK.PropertyValue.Create<NrKX.CrKf>(PName.TYPEFACE, typeface, fraD.xraI.qESJ(137614));
			typefaceProp.Overridden = typeface.xnPG(false);
			this.u7pG().mOaG(typefaceProp, textStyle.Capabilities);
			if (applyNow)
			{
				this.ApplyTypeface(typefaceProp);
			}
			// Typeface edits flow back into the four font properties through ApplyTypeface;
			// changes to the style's znc3 property refresh the typeface row through
			// OnFontNameChanged.
			typefaceProp.Changed += new EventHandler<C5a.j5B<PName>>(this.OnTypefacePropertyChanged);
			textStyle.znc3().Changed += new EventHandler<C5a.j5B<PName>>(this.OnFontNameChanged);
		}

		/// <summary>
		/// The typeface property value is reachable only through the TYPEFACE row, so this relies
		/// on the row still being bound to the instance AttachTypeface created.
		/// </summary>
		private void DetachTypeface()
		{
			if (this.style == null)
			{
				return;
			}
			Err8.rrra textStyle = this.style as Err8.rrra;
			if (textStyle == null)
			{
				return;
			}
			this.u7pG().eOMP().Changed -= new EventHandler<C5a.j5B<PName>>(this.OnTypefacePropertyChanged);
			textStyle.znc3().Changed -= new EventHandler<C5a.j5B<PName>>(this.OnFontNameChanged);
		}

		/// <summary>
		/// Each property goes to the row with the same name, and properties without a row are
		/// skipped. The method is virtual so subclasses can bind additional rows.
		/// </summary>
		protected virtual void cFEB(IEnumerable<qreK.PropertyValue> props, Quaratia.Platform.Controls.Capabilities capabilities)
		{
			foreach (qreK.PropertyValue prop in props)
			{
				TEK.Waa grid = this.I7Di(prop.Name, false, -1.0);
				if (grid != null)
				{
					grid.vF6l(prop, capabilities);
				}
			}
		}

		private void OnTypefacePropertyChanged(object sender, C5a.j5B<PName> e)
		{
			this.ApplyTypeface((Trex.GreV<NrKX.CrKf>)sender);
		}

		/// <summary>
		/// Copies the typeface's family, weight, style and stretch into the style's four font
		/// properties inside the scope returned by SuspendPropChanged. The typeface's Overridden
		/// flag is first set from the property value's flag.
		/// </summary>
		private void ApplyTypeface(Trex.GreV<NrKX.CrKf> typefaceProp)
		{
			NrKX.CrKf value = typefaceProp.Value;
			value.Overridden = typefaceProp.Overridden;
			// When the style's znc3 property is already overridden, rnWi is forced true before
			// being passed along with the family.
			if (((Err8.rrra)this.style).znc3().Overridden)
			{
				value.rnWi = true;
			}
			using (this.Style.SuspendPropChanged())
			{
				this.Style[PName.FONT_NAME].SetValue(value.Family, value.rnWi, value.anW3, false);
				this.Style[PName.FONT_WEIGHT].SetValue(value.Weight, value.cnPm(), value.rnPL(), true);
				this.Style[PName.FONT_STYLE].SetValue(value.Style, value.znW4, value.vnWd, true);
				this.Style[PName.FONT_STRETCH].SetValue(value.Stretch, value.pnWA, value.mnW6, true);
			}
		}

		/// <summary>
		/// Keeps the typeface row in step when the style's znc3 value changes. A non-overridden
		/// font name clears the typeface's Overridden flag. When the family already equals the new
		/// name nothing else happens; otherwise the family is updated and AOa7 reloads the combo's
		/// typefaces for that name.
		/// </summary>
		private void OnFontNameChanged(object sender, EventArgs e)
		{
			Trex.GreV<NrKX.CrKf> typefaceProp = this.u7pG().eOMP();
			Trex.GreV<string> fontName = ((Err8.rrra)this.Style).znc3();
			if (!fontName.Overridden)
			{
				typefaceProp.Overridden = false;
			}
			NrKX.CrKf value = typefaceProp.Value;
			if (!(value.Family != fontName.Value))
			{
				return;
			}
			value.onWR = fontName.Value;
			this.u7pG().AOa7(fontName.Value);
		}

		/// <summary>
		/// Resyncs the TYPEFACE row from the style's current Typeface; Style has to be an Err8.rrra
		/// for the cast to succeed.
		/// </summary>
		public void b7DW()
		{
			this.u7pG().eOaO(((Err8.rrra)this.Style).Typeface);
		}

		/// <summary>
		/// Unbinds every Waa descendant by passing a null property with no capabilities, which also
		/// sets VYLW false on each row through da8.vF6l.
		/// </summary>
		protected virtual void HFEK()
		{
			foreach (TEK.Waa grid in this.Q7pI())
			{
				grid.vF6l(null, Quaratia.Platform.Controls.Capabilities.None);
			}
		}

		/// <summary>
		/// Finds the registered row whose property name matches; callers such as cFEB and o7Dl
		/// treat a null result as meaning there is no row. With prepare set, DOMj hides the label
		/// and sizes the row to its content; a negative width keeps the content's own width.
		/// </summary>
		public TEK.Waa I7Di(PName name, bool prepare = false, double width = -1.0)
		{
			TEK.Waa grid = FHt.jHD.i2e2<TEK.Waa>(this.E7pQ, new rHg.wHn<TEK.Waa>(g => g.iOMq() == name));
			if (prepare)
			{
				grid.DOMj(width);
			}
			return grid;
		}

		/// <summary>
		/// True when every visible registered row has its label selected; hidden rows never make
		/// the result false.
		/// </summary>
		public bool S7pe()
		{
			return FHt.jHD.All<TEK.Waa>(this.E7pQ, new kHp.VHP<TEK.Waa, bool>(grid => !grid.Visible || grid.dOMS()));
		}

		/// <summary>
		/// Sets only the label selection of visible rows through tOM5; hidden rows keep their
		/// state.
		/// </summary>
		public void f7p1(bool selected)
		{
			foreach (TEK.Waa grid in FHt.jHD.G2Em<TEK.Waa>(this.E7pQ, new kHp.VHP<TEK.Waa, bool>(grid => grid.Visible)))
			{
				grid.tOM5(selected);
			}
		}

		/// <summary>
		/// Builds a fill row whose control starts from the value created from XrKJ.WrKo.qnL4, with
		/// the icon image and the label localised through i2JE.
		/// </summary>
		protected TEK.Sal D7D3(PName name, string label, string icon)
		{
			GrVi.drVX value = new Mrn8.Xrna(XrKJ.WrKo.qnL4());
			BrbP.Jrb4 image = t7O.c77.hq9P(icon);
			ControlSize size = this.k7DN() ? ControlSize.RegularWide : TEK.d7DX();
			gVO.rV7 control = new gVO.rV7(value, image, size, !this.k7DN());
			return new TEK.Sal(name, DfF.nf1.i2JE(label), control);
		}

		/// <summary>
		/// Chooses the editor control by property name. MULTILINE and the two names after it use
		/// ENi.tNX. BORDER_VISIBILITY and CORNER_VISIBILITY return at once with their own editor
		/// control and ignore size. IMAGE_FILTER uses WNW.hN2 with uYkm(false). Every other name
		/// uses vNC.INO.
		/// </summary>
		protected TEK.Jaz<TValue> T7DF<TValue>(PName name, string label, string icon, ControlSize size = ControlSize.Regular)
		{
			ON3.wNG control;
			// This relies on the numeric order of PName: it matches a name whose offset from
			// MULTILINE is 0, 1 or 2, for example MULTILINE + 1, and excludes MULTILINE + 3.
			if (name >= PName.MULTILINE && name - PName.MULTILINE <= 2)
			{
				control = new ENi.tNX(t7O.c77.hq9P(icon), new vNC.INO(name, false, null), size, ControlContext.Panel, "", true);
			}
			else if (name == PName.BORDER_VISIBILITY)
			{
				XNt.PropertyEditorControl element = new nNF.gN1(name);
				return new TEK.Jaz<TValue>(name, DfF.nf1.i2JE(label), element);
			}
			else if (name == PName.CORNER_VISIBILITY)
			{
				XNt.PropertyEditorControl element = new WN7.kN5(name);
				return new TEK.Jaz<TValue>(name, DfF.nf1.i2JE(label), element);
			}
			else if (name == PName.IMAGE_FILTER)
			{
				control = new ON3.wNG(t7O.c77.hq9P(icon), new WNW.hN2(name), size, ControlContext.Panel, "", true, true);
				control.uYkm(false);
			}
			else
			{
				control = new ON3.wNG(t7O.c77.hq9P(icon), new vNC.INO(name, false, null), size, ControlContext.Panel, "", true, true);
			}
			return new TEK.Jaz<TValue>(name, DfF.nf1.i2JE(label), control);
		}

		/// <summary>
		/// Builds a Rac with no value map, so its Value goes through the text callbacks. toText
		/// formats the property for display; fromText applies the typed text to the property and
		/// returns false when the text should be reset to the formatted value. comboBox must be a
		/// wWE.mWT or the cast throws.
		/// </summary>
		protected static TEK.Rac<TValue> S7DS<TValue>(PName name, object label, object comboBox, Func<Trex.GreV<TValue>, string> toText, Func<Trex.GreV<TValue>, string, bool> fromText, double units = 72.0, LayoutAlignment alignment = LayoutAlignment.Near)
		{
			TEK.Rac<TValue> rac = new TEK.Rac<TValue>(name, DfF.nf1.i2JE(label), (wWE.mWT)comboBox, null, units, alignment);
			rac.IOaJ(new kHp.VHP<Trex.GreV<TValue>, string>(prop => toText(prop)));
			rac.iOaS(new lHZ.KHm<Trex.GreV<TValue>, string, bool>((prop, text) => fromText(prop, text)));
			return rac;
		}

		/// <summary>
		/// Adds a centred text item in front of the given items and maps it to noneValue in the
		/// caller's map, so selectedIndex 0 selects that none item and index 1 selects the first
		/// given item. With an icon, an image button is attached to the combo through wYSG and its
		/// size is passed to LYL7.
		/// </summary>
		protected static wWE.mWT g7D5<TValue>(TValue noneValue, int selectedIndex, IDictionary<Qw3.kwG, TValue> map, IEnumerable<Qw3.kwG> items, string icon = null)
		{
			eCr.MCy mcy = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			mcy.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(32156));
			mcy.HorizontalAlignment = AxStringAlignment.Center;
			mcy.fqBU(ControlSize.Regular);
			mcy.Font = B7o.O78.cq50().uqHr();
			eCr.MCy noneItem = mcy;
			map[noneItem] = noneValue;
			List<Qw3.kwG> list = FHt.jHD.c2ed<Qw3.kwG>(items);
			list.Insert(0, noneItem);
			wWE.mWT comboBox = TEK.W7Dy(list, selectedIndex, icon, true);
			if (icon != null)
			{
				sWC.MWO mwo = new sWC.MWO();
				mwo.Image = t7O.c77.hq9P(icon);
				mwo.uYkm(false);
				mwo.fYdw(ControlSize.Regular);
				sWC.MWO iconButton = mwo;
				comboBox.wYSG(iconButton);
				comboBox.LYL7(iconButton.Size);
			}
			return comboBox;
		}

		/// <summary>
		/// Sets up a combo with the given items and starting selection, sized from the theme for
		/// the current static control size d7DX(). The value passed to aY54 is the Width of the
		/// first element that b2ev yields for the list and 1.
		/// </summary>
		protected static wWE.mWT W7Dy(IEnumerable<Qw3.kwG> items, int selectedIndex = 0, string icon = null, bool showImages = true)
		{
			List<Qw3.kwG> list = FHt.jHD.c2ed<Qw3.kwG>(items);
			double width = FHt.jHD.First<Qw3.kwG>(FHt.jHD.b2ev<Qw3.kwG>(list, 1)).Width;
			wWE.mWT mwt = new wWE.mWT();
			mwt.mYyl(100);
			mwt.aY5C(showImages);
			mwt.mYy2(true);
			mwt.zYyY(true);
			mwt.BY5F(TEK.d7DX());
			mwt.SYSM(ControlContext.AlignmentControl);
			mwt.Width = B7o.O78.cq50().GqMo(TEK.d7DX()).Width;
			mwt.Items = list;
			mwt.tYy7(true);
			mwt.CY5A(selectedIndex);
			mwt.aY54(width);
			mwt.YY5P(false);
			mwt.iYQg(BorderStyle.None);
			mwt.kY5V(true);
			return mwt;
		}

		/// <summary>
		/// Creates an image button sized to its image and records button → value in map, so looking
		/// up the selected item in the map yields the value. image must be a BrbP.Jrb4, otherwise
		/// the casts throw.
		/// </summary>
		public static sWC.MWO k7DJ<TValue>(TValue value, object image, IDictionary<Qw3.kwG, TValue> map, Func<PrKP.xrK4, PrKP.xrK4> colorTransform = null)
		{
			sWC.MWO mwo = new sWC.MWO();
			mwo.Image = (BrbP.Jrb4)image;
			mwo.pYkl(false);
			mwo.Size = ((BrbP.Jrb4)image).Size;
			mwo.uYkm(false);
			mwo.NYkL(false);
			mwo.UYdA(colorTransform);
			sWC.MWO button = mwo;
			map[button] = value;
			return button;
		}

		/// <summary>
		/// Builds one button per pair, using First as the icon name and Second as the tooltip text
		/// localised through i2JE, and places them in a group built at the current control size
		/// with 3.0 passed as its last argument.
		/// </summary>
		protected hwr.vWz<sWC.MWO> E7D4(IEnumerable<ValueTypes.ValuePair<string, string>> iconsAndTips)
		{
			kHp.VHP<ValueTypes.ValuePair<string, string>, sWC.MWO> projection = new kHp.VHP<ValueTypes.ValuePair<string, string>, sWC.MWO>(pair =>
			{
				sWC.MWO button = new sWC.MWO();
				button.Image = t7O.c77.hq9P(pair.First);
				button.ToolTip = DfF.nf1.i2JE(pair.Second);
				button.bYLx(false);
				button.vYdR(ControlContext.AlignmentControl);
				return button;
			});
			hwr.vWz<sWC.MWO> vWz = new hwr.vWz<sWC.MWO>(FHt.jHD.Select<ValueTypes.ValuePair<string, string>, sWC.MWO>(iconsAndTips, projection), TEK.d7DX(), true, true, double.MinValue, 3.0);
			vWz.pY6k(ControlContext.AlignmentControl);
			return vWz;
		}

		protected TEK.ha2<TValue> F7Dd<TValue>(PName name, string label, ValueTypes.ValuePair<string, string>[] iconsAndTips)
		{
			return new TEK.ha2<TValue>(name, label, this.E7D4(iconsAndTips));
		}

		/// <summary>
		/// Same as J7DA, but uses a new map that only the built combo refers to.
		/// </summary>
		public static wWE.mWT u7Dk(bool showNone = false, bool basicOnly = false)
		{
			return TEK.J7DA(new TwoWayCollections.TwoWayDictionary<Qw3.kwG, LineStyle>(), showNone, basicOnly);
		}

		public static IEnumerable<LineStyle> D7pl()
		{
			return TEK.basicLineStyles;
		}

		/// <summary>
		/// The loop starts at 1 to skip LineStyle.None, because g7D5 adds its own none item mapped
		/// to LineStyle.None. Image names are formatted with i - 1, so Solid (i = 1) uses index 0
		/// and LongDash (i = 2) uses index 1. With basicOnly, only styles that pass the D21i test
		/// against basicLineStyles are added.
		/// </summary>
		public static wWE.mWT J7DA(TwoWayCollections.TwoWayDictionary<Qw3.kwG, LineStyle> map, bool showNone = false, bool basicOnly = false)
		{
			List<Qw3.kwG> list = new List<Qw3.kwG>();
			// When the theme's zqaQ is true, every button image colour is replaced by the canvas
			// emphasis colour; otherwise colours pass through unchanged.
			Func<PrKP.xrK4, PrKP.xrK4> recolor = color => hOX.TOf.Current.zqaQ() ? hOX.TOf.Uqam().CanvasEmphasisColor.mnQn() : color;
			for (int i = 1; i < TEK.allLineStyles.Length; i++)
			{
				if (!basicOnly || FHt.jHD.D21i<LineStyle>(TEK.basicLineStyles, TEK.allLineStyles[i]))
				{
					BrbP.Jrb4 image = t7O.c77.hq9P(string.Format(fraD.xraI.qESJ(137088), i - 1));
					list.Add(TEK.k7DJ<LineStyle>(TEK.allLineStyles[i], image, map, recolor));
				}
			}
			return TEK.g7D5<LineStyle>(LineStyle.None, 0, map, list, fraD.xraI.qESJ(36888));
		}

		/// <summary>
		/// Adds four text items to the caller's map, in the order of the branch taken, and shows
		/// all of the map's keys. Index 0 therefore selects Top or Left when the map was empty
		/// beforehand. Both orientations use the same text for the centre item.
		/// </summary>
		public static wWE.mWT i7D6(TwoWayCollections.TwoWayDictionary<Qw3.kwG, Position> map, bool vertical = false)
		{
			if (vertical)
			{
				map.Add(new eCr.MCy(fraD.xraI.qESJ(63284), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Position.Top);
				map.Add(new eCr.MCy(fraD.xraI.qESJ(63302), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Position.Bottom);
				map.Add(new eCr.MCy(fraD.xraI.qESJ(137122), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Position.FillVertical);
				map.Add(new eCr.MCy(fraD.xraI.qESJ(62680), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Position.CenterVertical);
			}
			else
			{
				map.Add(new eCr.MCy(fraD.xraI.qESJ(62696), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Position.Left);
				map.Add(new eCr.MCy(fraD.xraI.qESJ(62666), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Position.Right);
				map.Add(new eCr.MCy(fraD.xraI.qESJ(137150), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Position.FillHorizontal);
				map.Add(new eCr.MCy(fraD.xraI.qESJ(62680), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Position.CenterHorizontal);
			}
			return TEK.W7Dy(map.Keys, 0, null, false);
		}

		/// <summary>
		/// Yields a single localised default entry, which q7Ds lists first when includeDefaultItem
		/// is set.
		/// </summary>
		public static IEnumerable<string> H7pi()
		{
			yield return DfF.nf1.i2JE(fraD.xraI.qESJ(51206));
		}

		/// <summary>
		/// Item order follows call order: the optional default entry, then the U7Dx header and its
		/// list, then the h7D9 header and its list. For the initial text, includeDefaultItem takes
		/// precedence over alternateDefault, which takes precedence over NrKX.CrKf.DefaultFamily.
		/// </summary>
		public static wWE.mWT q7Ds(double width, ControlSize size = ControlSize.Regular, ControlContext context = ControlContext.Form, bool alternateDefault = false, bool includeDefaultItem = false)
		{
			wWE.mWT mwt = new wWE.mWT();
			mwt.BY5F(size);
			mwt.SYSM(context);
			mwt.Width = width;
			mwt.DY5b(true);
			mwt.zY5h(true);
			mwt.sYye(true);
			mwt.mYyl(50);
			mwt.OYyv(true);
			mwt.YY5P(false);
			mwt.RY5g(new NrVy.prKz?(NrVy.prKz.Enpm()));
			if (includeDefaultItem)
			{
				mwt.pYSU(TEK.H7pi(), false);
			}
			TEK.U7Dx(mwt);
			TEK.h7D9(mwt);
			string text;
			if (includeDefaultItem)
			{
				text = DfF.nf1.i2JE(fraD.xraI.qESJ(51206));
			}
			else if (alternateDefault)
			{
				text = orKY.DrKi.Hnw9;
			}
			else
			{
				text = NrKX.CrKf.DefaultFamily;
			}
			mwt.hY5I(text);
			return mwt;
		}

		/// <summary>
		/// comboBox must be a wWE.mWT. Adds a header item with a tooltip and custom padding, then
		/// the items from orKY.DrKi.BnWb.
		/// </summary>
		public static void U7Dx(object comboBox)
		{
			eCr.MCy header = wWE.mWT.tYSx(DfF.nf1.i2JE(fraD.xraI.qESJ(137178)));
			header.PYL2(new NrVy.prKz(0.0, 7.0, 0.0, 5.0));
			header.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(137198));
			((wWE.mWT)comboBox).zYS4(header);
			((wWE.mWT)comboBox).pYSU(orKY.DrKi.BnWb(), false);
		}

		/// <summary>
		/// Adds the element built by eYS9 from two localised strings, then the items from
		/// orKY.DrKi.jnWN; q7Ds calls this after U7Dx, so these items come second.
		/// </summary>
		public static void h7D9(object comboBox)
		{
			((wWE.mWT)comboBox).cYS6(wWE.mWT.eYS9(DfF.nf1.i2JE(fraD.xraI.qESJ(137350)), DfF.nf1.i2JE(fraD.xraI.qESJ(137364))));
			((wWE.mWT)comboBox).pYSU(orKY.DrKi.jnWN(), false);
		}

		/// <summary>
		/// Fills the combo from FrKd.hrK3.enZt; unlike q7Ds it has no headers and no initial text.
		/// </summary>
		public static wWE.mWT G7Dm(double width, ControlSize size = ControlSize.Regular, ControlContext context = ControlContext.Form)
		{
			wWE.mWT mwt = new wWE.mWT();
			mwt.BY5F(size);
			mwt.SYSM(context);
			mwt.Width = width;
			mwt.iY5f(false);
			mwt.sYye(true);
			mwt.tYy7(true);
			mwt.OYyv(true);
			mwt.mYyl(20);
			mwt.Items = FrKd.hrK3.enZt();
			return mwt;
		}

		/// <summary>
		/// Passes hOX.TOf.eqD9 to bYyf instead of assigning Items.
		/// </summary>
		public static wWE.mWT f7DU(double width, ControlSize size = ControlSize.Regular, ControlContext context = ControlContext.Form)
		{
			wWE.mWT mwt = new wWE.mWT();
			mwt.BY5F(size);
			mwt.SYSM(context);
			mwt.Width = width;
			mwt.sYye(true);
			mwt.mYyl(20);
			mwt.OYyv(true);
			mwt.bYyf(hOX.TOf.eqD9);
			return mwt;
		}

		/// <summary>
		/// Maps three text items to Baseline values in the caller's map and shows the map's keys in
		/// a combo 141.0 wide; the Normal entry uses the same text as in C7DL.
		/// </summary>
		public static wWE.mWT N7DQ(TwoWayCollections.TwoWayDictionary<Qw3.kwG, Baseline> map)
		{
			map.Add(new eCr.MCy(fraD.xraI.qESJ(137506), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Baseline.Normal);
			map.Add(new eCr.MCy(fraD.xraI.qESJ(137522), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Baseline.Superscript);
			map.Add(new eCr.MCy(fraD.xraI.qESJ(137548), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), Baseline.Subscript);
			wWE.mWT mwt = new wWE.mWT();
			mwt.Width = 141.0;
			mwt.iY5f(false);
			mwt.sYye(true);
			mwt.tYy7(true);
			mwt.Items = map.Keys;
			mwt.BY5F(TEK.d7DX());
			return mwt;
		}

		/// <summary>
		/// Same layout as N7DQ, but the items map to LetterCasing values.
		/// </summary>
		public static wWE.mWT C7DL(TwoWayCollections.TwoWayDictionary<Qw3.kwG, LetterCasing> map)
		{
			map.Add(new eCr.MCy(fraD.xraI.qESJ(137506), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), LetterCasing.Normal);
			map.Add(new eCr.MCy(fraD.xraI.qESJ(137570), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), LetterCasing.Uppercase);
			map.Add(new eCr.MCy(fraD.xraI.qESJ(137592), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), LetterCasing.Lowercase);
			wWE.mWT mwt = new wWE.mWT();
			mwt.Width = 141.0;
			mwt.iY5f(false);
			mwt.sYye(true);
			mwt.tYy7(true);
			mwt.Items = map.Keys;
			mwt.BY5F(TEK.d7DX());
			return mwt;
		}

		/// <summary>
		/// editable is passed as is to iY5f and negated to tYy7. The combo uses the static label
		/// size X7D8 rather than the control size used by the other factories.
		/// </summary>
		public static wWE.mWT L7Dh(IEnumerable<string> items = null, double width = 140.0, bool editable = true)
		{
			wWE.mWT mwt = new wWE.mWT();
			mwt.OYyv(true);
			mwt.tYy7(!editable);
			mwt.iY5f(editable);
			mwt.sYye(true);
			mwt.Width = width;
			mwt.BY5F(TEK.X7D8());
			mwt.zY5h(true);
			mwt.bYyf(items);
			return mwt;
		}

		/// <summary>
		/// Wraps each style in an item that carries defaultStyle. With includeNone, two items are
		/// added in front: a none entry (text chosen by whether TStyle is errH.zrrU) and an empty
		/// item wrapped by WithMarker. Three styles with includeNone therefore give five items,
		/// with the given styles at indexes 2 to 4.
		/// </summary>
		public static List<Uryc.xryt<TStyle>> w7Dw<TStyle>(IEnumerable<TStyle> styles, TStyle defaultStyle, bool includeNone = false) where TStyle : Vrr4.GroupElement
		{
			List<Uryc.xryt<TStyle>> items = FHt.jHD.c2ed<Uryc.xryt<TStyle>>(FHt.jHD.Select<TStyle, Uryc.xryt<TStyle>>(styles, new kHp.VHP<TStyle, Uryc.xryt<TStyle>>(style => new Uryc.xryt<TStyle>(style, style.Name, defaultStyle))));
			if (includeNone)
			{
				TStyle noneStyle = Gryj.sryw.TnY2<TStyle>();
				string text;
				if (typeof(TStyle) == typeof(errH.zrrU))
				{
					text = DfF.nf1.i2JE(fraD.xraI.qESJ(56772));
				}
				else
				{
					text = DfF.nf1.i2JE(fraD.xraI.qESJ(56728));
				}
				Uryc.xryt<TStyle> noneItem = new Uryc.xryt<TStyle>(noneStyle, text, default(TStyle));
				// Sets the attached property wWE.mWT.kYJx to 10.0 on the none item only.
				Quaratia.Platform.Controls.ControlExtensions.SetProperty<double>(noneItem, wWE.mWT.kYJx, 10.0);
				items.Insert(0, noneItem);
				items.Insert(1, sCQ.KCm.WithMarker<Uryc.xryt<TStyle>>(new Uryc.xryt<TStyle>(Gryj.sryw.TnY2<TStyle>(), "", default(TStyle))));
			}
			return items;
		}

		/// <summary>
		/// Applies the same size to gYYm through both fYqb and VYqC. xYYU gets a tooltip and a
		/// value for eYL5 that depends on lightCombo, and its size is then taken from tYLj.
		/// </summary>
		public static YCl.NCj D7DM(xrnm.wrnp size, bool lightCombo = false)
		{
			YCl.NCj picker = new YCl.NCj(lightCombo);
			picker.gYYm.fYqb(size);
			picker.gYYm.VYqC(size);
			picker.xYYU.bYLx(false);
			picker.xYYU.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(137652));
			picker.xYYU.eYL5(lightCombo ? 92 : 49);
			picker.xYYU.Size = picker.xYYU.tYLj();
			return picker;
		}

		/// <summary>
		/// picker must be a YCl.NCj. Lays out a horizontal row with 11.0 spacing: the picker's
		/// gYYm, then a wrapper that fits horizontally and is centred vertically. The wrapper holds
		/// a horizontal panel with 5.0 spacing that contains xYYU.
		/// </summary>
		public static cwp.AwM F7Da(object picker)
		{
			YCl.NCj colorPicker = (YCl.NCj)picker;
			cwp.AwM row = new cwp.AwM(true, 0.0, true, (IEnumerable<Qw3.kwG>)null);
			row.Vertical = false;
			row.NYxC(11.0);
			sO9.UIBase wrapper = new sO9.UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
			wrapper.HorizontalAlignment = LayoutAlignment.Fit;
			wrapper.VerticalAlignment = LayoutAlignment.Center;
			cwp.AwM buttons = new cwp.AwM(true, 0.0, true, (IEnumerable<Qw3.kwG>)null);
			buttons.Vertical = false;
			buttons.NYxC(5.0);
			buttons.lYUx(colorPicker.xYYU, true);
			wrapper.Content = buttons;
			row.LYU6(new Qw3.kwG[]
			{
				colorPicker.gYYm,
				wrapper
			});
			return row;
		}

		private bool wideSpacingControl;

		private static ControlSize controlSize;

		private static bool compactLabels;

		private static ControlSize labelSize;

		private int commitDelay;

		private NrVy.prKz gridMargin;

		/// <summary>
		/// Placeholder label built in the constructor and shown only in placeholder mode.
		/// </summary>
		protected readonly eCr.MCy q7p9;

		private readonly EventHelpers.WeakEvent placeholderClickHandlers;

		private bool placeholderMode;

		/// <summary>
		/// Registered rows in registration order; I7Di, S7pe and f7p1 search this list, while Q7pI
		/// walks the control tree instead.
		/// </summary>
		public readonly List<TEK.Waa> E7pQ;

		private Vrr4.GroupElement style;

		/// <summary>
		/// Index 0 is None and J7DA skips it; the order of the remaining entries determines the
		/// image index i - 1.
		/// </summary>
		private static readonly LineStyle[] allLineStyles = new LineStyle[]
		{
			LineStyle.None,
			LineStyle.Solid,
			LineStyle.LongDash,
			LineStyle.MediumDash,
			LineStyle.ShortDash,
			LineStyle.DashDot,
			LineStyle.DashDotDot,
			LineStyle.LongDashShortDash,
			LineStyle.Dot
		};

		/// <summary>
		/// Subset that J7DA keeps when basicOnly is set.
		/// </summary>
		private static readonly LineStyle[] basicLineStyles = new LineStyle[]
		{
			LineStyle.None,
			LineStyle.Solid,
			LineStyle.ShortDash,
			LineStyle.Dot
		};

		public abstract partial class Waa : GridDefinitions.GridDefinition
		{
			/// <summary>
			/// Set by H7DR. A row that was never registered has no editor, and JOML then uses a
			/// delay of 0.
			/// </summary>
			public TEK Editor
			{
				get
				{
					return this.editor;
				}
				set
				{
					this.editor = value;
				}
			}

			/// <summary>
			/// The row is a two-column grid: a fixed column of width F7p4 for the label and a star
			/// column for the content that mOM7 adds next. The label is created with the static
			/// label size and compactLabels flag current at this moment, and its eqvX event runs
			/// aF8z.
			/// </summary>
			protected Waa(PName name, string label, LayoutAlignment alignment = LayoutAlignment.Near)
			{
				this.rOMR(alignment);
				this.propName = name;
				base.qYrN(new GridSizing.GridSize[]
				{
					GridSizing.GridSize.Fit
				});
				base.CYrC(new GridSizing.GridSize[]
				{
					GridSizing.GridSize.Fixed(TEK.F7p4, double.MinValue),
					GridSizing.GridSize.Star
				});
				this.UOMk = new LOj.XOw(label, TEK.X7D8(), true, true, TEK.k7DD(), true);
				this.lYUx(this.UOMk, true);
				this.UOMk.eqvX(new EventHandler(this.aF8z));
			}

			/// <summary>
			/// The chained constructor sets the alignment to Near; it is set again here before mOM7
			/// because mOM7 reads qOMl() for the wrapper's horizontal alignment.
			/// </summary>
			protected Waa(PName name, string label, Qw3.kwG content, LayoutAlignment alignment = LayoutAlignment.Near) : this(name, label, LayoutAlignment.Near)
			{
				this.rOMR(alignment);
				this.mOM7(content, LayoutAlignment.FitCenter);
			}

			protected Waa(PName name, string label, CNI.PopupPropertyEditor content, LayoutAlignment alignment = LayoutAlignment.Near) : this(name, label, LayoutAlignment.Near)
			{
				this.rOMR(alignment);
				this.mOM7(content.hUU, LayoutAlignment.FitCenter);
			}

			protected abstract void aF8z(object sender, EventArgs e);

			protected abstract qreK.PropertyValue YF6o();

			public abstract void vF6l(qreK.PropertyValue prop, Quaratia.Platform.Controls.Capabilities capabilities);

			protected abstract void SF69();

			public LayoutAlignment qOMl()
			{
				return this.contentAlignment;
			}

			public void rOMR(LayoutAlignment value)
			{
				this.contentAlignment = value;
			}

			/// <summary>
			/// The wrapper takes its horizontal alignment from contentAlignment at call time;
			/// changing rOMR afterwards does not move content that already exists.
			/// </summary>
			protected void mOM7(Qw3.kwG content, LayoutAlignment verticalAlignment = LayoutAlignment.FitCenter)
			{
				sO9.UIBase wrapper = new sO9.UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz))
				{
					HorizontalAlignment = this.qOMl(),
					VerticalAlignment = verticalAlignment,
					Content = content
				};
				this.lYUx(wrapper, true);
			}

			/// <summary>
			/// YYUQ(1) is the content wrapper, the second child after the label, so this relies on
			/// the constructor order of label first and content second. VYLW on the content and the
			/// label's Selected state both follow the overridden flag.
			/// </summary>
			protected void KOM3(bool overridden)
			{
				this.YYUQ(1).VYLW(overridden);
				this.UOMk.Selected = overridden;
			}

			public bool dOMS()
			{
				return this.UOMk.Selected;
			}

			public void tOM5(bool value)
			{
				this.UOMk.Selected = value;
			}

			/// <summary>
			/// Acts only on GOMm, the row that last called JOML, so MOM9 carries at most one
			/// pending commit for all rows at a time.
			/// </summary>
			private static void qOMG(object sender, object e)
			{
				TEK.Waa.GOMm.SF69();
			}

			/// <summary>
			/// Handlers receive the new editing state each time iOMN changes it.
			/// </summary>
			public void HOMJ(EventHandler<C5a.j5B<bool>> handler)
			{
				this.iOMU.Add(handler, true);
			}

			public void gOM4(EventHandler<C5a.j5B<bool>> handler)
			{
				this.iOMU.Remove(handler);
			}

			public PName iOMq()
			{
				return this.propName;
			}

			public bool TOMO()
			{
				return this.flagged;
			}

			public void FOM2(bool value)
			{
				this.flagged = value;
			}

			public bool mOMI()
			{
				return this.UOMk.jqv2();
			}

			/// <summary>
			/// A disabled row is always shown as overridden; an enabled row shows the Overridden
			/// state that vrr2.wrrC reports for its bound property.
			/// </summary>
			public void oOME(bool enabled)
			{
				this.UOMk.uqvg(enabled);
				bool overridden;
				if (!enabled)
				{
					overridden = true;
				}
				else
				{
					overridden = vrr2.wrrC.Overridden(this.YF6o());
				}
				this.KOM3(overridden);
			}

			private void SetLabelVisible(bool visible)
			{
				this.UOMk.Visible = visible;
			}

			/// <summary>
			/// Reduces the row to its bare content: the label is hidden and the content is taken as
			/// the first child of the second child. For names where n2UX is true, the content's
			/// second child is hidden and its first child is used instead. A width of 0 or more is
			/// applied before the row copies the content's size, so DOMj(80) gives a row exactly as
			/// wide as the 80-wide content.
			/// </summary>
			public void DOMj(double width = -1.0)
			{
				this.SetLabelVisible(false);
				Qw3.kwG content = FHt.jHD.S21S<Qw3.kwG>(FHt.jHD.S21S<Qw3.kwG>(this.FYQI(), 1).FYQI(), 0);
				if (CiA.yig.n2UX(this.iOMq()))
				{
					FHt.jHD.S21S<Qw3.kwG>(content.FYQI(), 1).Visible = false;
					content = FHt.jHD.S21S<Qw3.kwG>(content.FYQI(), 0);
				}
				if (width >= 0.0)
				{
					content.Width = width;
				}
				this.Size = content.Size;
			}

			protected readonly LOj.XOw UOMk;

			private bool flagged;

			private readonly PName propName;

			/// <summary>
			/// Raised by iOMN after the editing flag changes.
			/// </summary>
			protected readonly WeakEvents.WeakEvent<C5a.j5B<bool>> iOMU = new WeakEvents.WeakEvent<C5a.j5B<bool>>();

			/// <summary>
			/// Shared by all rows: JOML stops it, sets the delay and starts it again, and iOMN
			/// stops it.
			/// </summary>
			protected static readonly I2H.M2U MOM9;

			private TEK editor;

			private LayoutAlignment contentAlignment;

			/// <summary>
			/// The row whose pending value qOMG commits; each call to JOML replaces it.
			/// </summary>
			protected static TEK.Waa GOMm;
		}

		/// <summary>
		/// Adds a typed bound property and the editing session. HOMo starts a session, edits go
		/// through yOMQ, and XOMK, jOMh or iOMN(false) end it.
		/// </summary>
		protected abstract class da8<TValue> : TEK.Waa
		{
			protected abstract TValue Value { get; set; }

			protected da8(PName name, string label) : base(name, label, LayoutAlignment.Near)
			{
			}

			protected da8(PName name, string label, CNI.PopupPropertyEditor content) : base(name, label, content, LayoutAlignment.Near)
			{
			}

			protected da8(PName name, string label, Qw3.kwG content, LayoutAlignment alignment = LayoutAlignment.Near) : base(name, label, content, alignment)
			{
			}

			public Trex.GreV<TValue> eOMP()
			{
				return this.property;
			}

			/// <summary>
			/// Unsubscribes from the old property before replacing it, then shows the new value
			/// before subscribing, so displaying the initial value does not trigger
			/// OnPropertyChanged. A null property leaves the control showing its last value.
			/// </summary>
			private void SetProperty(Trex.GreV<TValue> value)
			{
				if (this.property != null)
				{
					this.property.Changed -= new EventHandler<C5a.j5B<PName>>(this.OnPropertyChanged);
				}
				this.property = value;
				if (this.property != null)
				{
					this.ShowProperty(value);
					this.property.Changed += new EventHandler<C5a.j5B<PName>>(this.OnPropertyChanged);
				}
			}

			protected TValue lOMM()
			{
				return this.pendingValue;
			}

			protected void qOMa(TValue value)
			{
				this.pendingValue = value;
			}

			protected bool LOMV()
			{
				return this.hasPendingValue;
			}

			protected void jOMD(bool value)
			{
				this.hasPendingValue = value;
			}

			/// <summary>
			/// Requests the change only during a session that has a pending value; iOMN depends on
			/// this check and calls it before clearing the editing flag.
			/// </summary>
			protected override void SF69()
			{
				if (this.SOMb() && this.LOMV())
				{
					this.eOMP().RequestValueChange(this.lOMM());
				}
			}

			/// <summary>
			/// Edits that arrive outside a session are dropped; inside one they replace the pending
			/// value and restart the shared MOM9.
			/// </summary>
			protected void yOMQ(TValue value)
			{
				if (!this.SOMb())
				{
					return;
				}
				this.qOMa(value);
				this.jOMD(true);
				this.JOML();
			}

			/// <summary>
			/// Because MOM9 and GOMm are shared, an edit in another row takes over the schedule.
			/// The earlier row's pending value is then flushed only when its own session ends,
			/// through SF69 in iOMN.
			/// </summary>
			protected void JOML()
			{
				TEK.Waa.MOM9.Stop();
				TEK.Waa.GOMm = this;
				TEK editor = base.Editor;
				TEK.Waa.MOM9.YFxK((editor != null) ? editor.y7pr() : 0);
				TEK.Waa.MOM9.Start();
			}

			private TValue GetOriginalValue()
			{
				return this.originalValue;
			}

			protected void wOMX(TValue value)
			{
				this.originalValue = value;
			}

			/// <summary>
			/// Cancels by replacing the pending value with the value recorded at session start, so
			/// the flush in iOMN requests the original value if an edit was pending.
			/// </summary>
			protected void jOMh()
			{
				this.qOMa(this.GetOriginalValue());
				this.iOMN(false);
			}

			protected bool SOMb()
			{
				return this.editing;
			}

			/// <summary>
			/// Does nothing if the state does not change. Ending a session calls SF69 while editing
			/// is still true, because SF69 returns at once otherwise. Starting a session clears the
			/// pending flag and, after the handlers run, records the property's current value as
			/// the original. Ending a session writes the control's Value into the property.
			/// </summary>
			protected void iOMN(bool editing)
			{
				if (this.editing == editing)
				{
					return;
				}
				TEK.Waa.MOM9.Stop();
				if (editing)
				{
					this.jOMD(false);
				}
				else
				{
					this.SF69();
				}
				this.editing = editing;
				this.iOMU.Raise(this, new C5a.j5B<bool>(editing));
				if (this.editing)
				{
					this.wOMX(this.eOMP().Value);
				}
				else
				{
					this.eOMP().SetValue(this.Value, true, false, true);
				}
			}

			protected void HOMo(object sender, EventArgs e)
			{
				this.iOMN(true);
			}

			protected void XOMK(object sender, EventArgs e)
			{
				this.iOMN(false);
			}

			/// <summary>
			/// prop must be a Trex.GreV&lt;TValue&gt; or null, otherwise the cast throws. VYLW
			/// receives true only for a non-null property that passes ycmc for its name under the
			/// given capabilities.
			/// </summary>
			public override void vF6l(qreK.PropertyValue prop, Quaratia.Platform.Controls.Capabilities capabilities)
			{
				this.SetProperty((Trex.GreV<TValue>)prop);
				this.VYLW(prop != null && Jrkg.lrkS.ycmc(capabilities, prop.Name, null));
			}

			protected override qreK.PropertyValue YF6o()
			{
				return this.eOMP();
			}

			private void ShowProperty(Trex.GreV<TValue> prop)
			{
				this.KOM3(prop.Overridden);
				this.Value = prop.Value;
			}

			private void OnPropertyChanged(object sender, C5a.j5B<PName> e)
			{
				this.ShowProperty((Trex.GreV<TValue>)sender);
			}

			/// <summary>
			/// Writes the control's value straight into the property, bypassing the session and
			/// MOM9; toggle buttons, Jaz controls and N8N use this for immediate changes.
			/// </summary>
			protected void QOMZ(object sender, EventArgs e)
			{
				this.property.Value = this.Value;
			}

			/// <summary>
			/// Label clicks copy the label's Selected state into the property's Overridden flag and
			/// update the content to match; an unbound row ignores them.
			/// </summary>
			protected override void aF8z(object sender, EventArgs e)
			{
				if (this.property != null)
				{
					bool selected = this.UOMk.Selected;
					this.property.Overridden = selected;
					this.KOM3(selected);
				}
			}

			/// <summary>
			/// Detaches from the property's Changed event before the base disposal.
			/// </summary>
			public override void Dispose()
			{
				this.SetProperty(null);
				base.Dispose();
			}

			private Trex.GreV<TValue> property;

			private TValue pendingValue;

			private bool hasPendingValue;

			private TValue originalValue;

			private bool editing;
		}

		protected partial class Pad<TValue> : TEK.da8<TValue>
		{
			/// <summary>
			/// The value is kept in the bound property itself, so setting it from ShowProperty
			/// writes the property's own value back to it.
			/// </summary>
			protected override TValue Value
			{
				get
				{
					return base.eOMP().Value;
				}
				set
				{
					base.eOMP().Value = value;
				}
			}
		}

		protected abstract class AaY<TValue> : TEK.da8<TValue>
		{
			/// <summary>
			/// Shows a toggle button followed by a caption formatted from the lower-cased label. A
			/// click writes the toggle state to the property at once through QOMZ, with no editing
			/// session.
			/// </summary>
			protected AaY(PName name, string label, string icon) : base(name, label)
			{
				sWC.MWO toggle = new sWC.MWO();
				toggle.fYdw(ControlSize.Regular);
				toggle.Toggle = true;
				toggle.Image = t7O.c77.hq9P(icon);
				toggle.uYkm(false);
				this.JOaj = toggle;
				this.JOaj.gYAi(new EventHandler(this.QOMZ));
				cwp.AwM row = new cwp.AwM(true, 0.0, true, (IEnumerable<Qw3.kwG>)null);
				row.Vertical = false;
				row.NYxC(5.0);
				eCr.MCy caption = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				caption.Text = DfF.nf1.K2JI(fraD.xraI.qESJ(207436), new object[]
				{
					label.ToLower()
				});
				caption.VerticalAlignment = AxStringAlignment.Center;
				caption.fqBU(ControlSize.Mini);
				row.LYU6(new Qw3.kwG[]
				{
					this.JOaj,
					caption
				});
				this.mOM7(row, LayoutAlignment.FitCenter);
			}

			protected readonly sWC.MWO JOaj;
		}

		protected class Pa9 : TEK.AaY<bool>
		{
			public Pa9(PName name, string label, string icon) : base(name, label, icon)
			{
			}

			protected override bool Value
			{
				get
				{
					return this.JOaj.EYkM();
				}
				set
				{
					this.JOaj.lYka(value);
				}
			}
		}

		protected class baI : TEK.AaY<BoolOverride>
		{
			public baI(PName name, string label, string icon) : base(name, label, icon)
			{
			}

			/// <summary>
			/// TRUE when the toggle is on. FALSE when it is off and the label's jqv2 is true.
			/// IGNORE otherwise.
			/// </summary>
			protected override BoolOverride Value
			{
				get
				{
					if (this.JOaj.EYkM())
					{
						return BoolOverride.TRUE;
					}
					if (base.mOMI())
					{
						return BoolOverride.FALSE;
					}
					return BoolOverride.IGNORE;
				}
				set
				{
					// The toggle is on exactly when CiA.yig.True returns true for the value.
					this.JOaj.lYka(CiA.yig.True(value));
				}
			}
		}

		protected class EaD : TEK.Rac<NrKX.CrKf>
		{
			internal Err8.rrra Style
			{
				private get
				{
					return this.textStyle;
				}
				set
				{
					this.textStyle = value;
				}
			}

			public EaD(PName name, string label, wWE.mWT comboBox, LayoutAlignment alignment, Err8.rrra textStyle) : base(name, label, comboBox, null, 72.0, alignment)
			{
				this.Style = textStyle;
			}

			/// <summary>
			/// Without a selected item the bound typeface is returned unchanged; a selected item
			/// supplies its typeface through TnZb.
			/// </summary>
			protected override NrKX.CrKf Value
			{
				get
				{
					Qw3.kwG selected = this.qOad.MYS8();
					if (selected == null)
					{
						return this.eOMP().Value;
					}
					return ((FrKd.hrK3)selected).TnZb();
				}
				set
				{
					this.qOad.hY5I(value.anW1());
				}
			}

			/// <summary>
			/// The selection is read before Items is replaced, so the previously selected typeface
			/// is kept and given the new family name. With no selection the first typeface listed
			/// for the name is used. If the list is empty (pqo), the combo text is cleared and the
			/// property is left unchanged.
			/// </summary>
			internal void AOa7(string fontName)
			{
				FrKd.hrK3 selected = (FrKd.hrK3)this.qOad.MYS8();
				List<FrKd.hrK3> list = FHt.jHD.c2ed<FrKd.hrK3>(FrKd.hrK3.GnZB(fontName));
				this.qOad.Items = list;
				NrKX.CrKf typeface;
				if (selected == null)
				{
					if (FHt.jHD.pqo(list))
					{
						typeface = null;
					}
					else
					{
						typeface = FHt.jHD.First<FrKd.hrK3>(list).TnZb();
					}
				}
				else
				{
					typeface = selected.TnZb();
				}
				if (typeface != null)
				{
					typeface.onWR = fontName;
					this.eOMP().Value = typeface.UnPy().cnPd();
					this.qOad.hY5I(this.eOMP().Value.anW1());
					return;
				}
				this.qOad.hY5I("");
			}

			/// <summary>
			/// Instead of changing the TYPEFACE property, the pending typeface is split into change
			/// requests on the text style's four font properties.
			/// </summary>
			protected override void SF69()
			{
				if (!this.SOMb() || !this.LOMV())
				{
					return;
				}
				this.Style[PName.FONT_NAME].RequestValueChange(this.lOMM().Family);
				this.Style[PName.FONT_WEIGHT].RequestValueChange(this.lOMM().Weight);
				this.Style[PName.FONT_STYLE].RequestValueChange(this.lOMM().Style);
				this.Style[PName.FONT_STRETCH].RequestValueChange(this.lOMM().Stretch);
			}

			/// <summary>
			/// Binds the typeface property value first, then eOaO fills the combo for its family
			/// and shows it.
			/// </summary>
			internal void mOaG(Trex.GreV<NrKX.CrKf> typefaceProp, Quaratia.Platform.Controls.Capabilities capabilities)
			{
				this.vF6l(typefaceProp, capabilities);
				this.eOaO(typefaceProp.Value);
			}

			/// <summary>
			/// The overridden flag is computed from the typeface before the value is stored; the
			/// combo items are then reloaded for the typeface's family.
			/// </summary>
			public void eOaO(NrKX.CrKf typeface)
			{
				bool overridden = typeface.xnPG(false);
				this.eOMP().Value = typeface;
				this.eOMP().Overridden = overridden;
				this.qOad.Items = FrKd.hrK3.GnZB(typeface.Family);
				this.qOad.hY5I(typeface.UnPy().anW1());
			}

			private Err8.rrra textStyle;
		}

		protected class Bat<TStyle> : TEK.Rac<Guid> where TStyle : Vrr4.GroupElement
		{
			public Bat(PName name, string label, wWE.mWT comboBox, LayoutAlignment alignment, bool isLink = false) : this(name, label, comboBox, isLink, alignment)
			{
			}

			public Bat(PName name, string label, wWE.mWT comboBox, bool isLink = false, LayoutAlignment alignment = LayoutAlignment.Near) : base(name, label, comboBox, null, 72.0, alignment)
			{
				this.isLink = isLink;
			}

			/// <summary>
			/// Builds the combo items from the collection without a none entry, and if a property
			/// is already bound, selects the item for its current id through ij5v.
			/// </summary>
			internal void oOaY(trea.jreB<TStyle> collection)
			{
				this.styleCollection = collection;
				this.items = TEK.w7Dw<TStyle>(this.styleCollection.unJ4(), this.styleCollection.DefaultStyle, false);
				this.qOad.Items = this.items;
				if (this.eOMP() != null)
				{
					yxO.zx7.ij5v<TStyle>(this.eOMP().Value, this.qOad, this.styleCollection, this.items);
				}
			}

			/// <summary>
			/// With nothing selected, the item matching the current id is selected first, or the
			/// current id is returned if there is no such item. When DnYg is true for the selected
			/// style, the selection returns to the current id, the reset handlers run, and the
			/// current id is returned. Otherwise NYF8(false) is called and the selected style's Id
			/// is returned.
			/// </summary>
			protected override Guid Value
			{
				get
				{
					if (this.qOad.MYS8() == null)
					{
						Uryc.xryt<TStyle> item = Gryj.sryw.bnYq<TStyle>(this.items, this.eOMP().Value);
						if (item == null)
						{
							return this.eOMP().Value;
						}
						this.qOad.DYSt(item);
					}
					TStyle selected = ((Uryc.xryt<TStyle>)this.qOad.MYS8()).Style;
					if (Gryj.sryw.DnYg(selected))
					{
						this.qOad.DYSt(Gryj.sryw.bnYq<TStyle>(this.items, this.eOMP().Value));
						this.selectionResetHandlers.Raise(this, new EventArgs());
						return this.eOMP().Value;
					}
					this.qOad.NYF8(false);
					return selected.Id;
				}
				set
				{
					yxO.zx7.ij5v<TStyle>(value, this.qOad, this.styleCollection, this.items);
				}
			}

			public void ROan(EventHandler handler)
			{
				this.selectionResetHandlers.Add(handler, true);
			}

			public void hOac(EventHandler handler)
			{
				this.selectionResetHandlers.Remove(handler);
			}

			private readonly EventHelpers.WeakEvent selectionResetHandlers = new EventHelpers.WeakEvent();

			private readonly bool isLink;

			private trea.jreB<TStyle> styleCollection;

			private List<Uryc.xryt<TStyle>> items;
		}

		protected class Rac<TValue> : TEK.da8<TValue>
		{
			/// <summary>
			/// Routes the combo's events into the session: HOMo starts it, XOMK ends it,
			/// OnEditCommitted commits or cancels, and both text events feed OnTextEdited.
			/// </summary>
			public Rac(PName name, string label, wWE.mWT comboBox, TwoWayCollections.TwoWayDictionary<Qw3.kwG, TValue> valueMap = null, double units = 72.0, LayoutAlignment alignment = LayoutAlignment.Near) : base(name, label, comboBox, alignment)
			{
				this.qOad = comboBox;
				this.valueMap = valueMap;
				this.units = units;
				this.qOad.WYJE(new EventHandler<B5z.g5l>(this.OnEditCommitted));
				this.qOad.KYJJ(new EventHandler(this.XOMK));
				this.qOad.YYJi(new EventHandler<B5z.g5l>(this.HOMo));
				this.qOad.XYJg(new EventHandler(this.OnTextEdited));
				this.qOad.tYJn(new EventHandler(this.OnTextEdited));
			}

			/// <summary>
			/// When RY50 is true the edit is cancelled, restoring the original value; otherwise the
			/// session ends normally.
			/// </summary>
			private void OnEditCommitted(object sender, B5z.g5l e)
			{
				if (this.qOad.RY50())
				{
					this.jOMh();
				}
				else
				{
					this.iOMN(false);
				}
			}

			/// <summary>
			/// Works only during a session. fjyj reads the combo using the property name, the value
			/// map and the units; a null result keeps the current property value as the pending
			/// value.
			/// </summary>
			private void OnTextEdited(object sender, EventArgs e)
			{
				if (!this.SOMb())
				{
					return;
				}
				object value = yxO.zx7.fjyj<TValue>(this.qOad, base.eOMP().Name, this.valueMap, this.units);
				if (value == null)
				{
					value = base.eOMP().Value;
				}
				this.yOMQ((TValue)value);
			}

			public lHZ.KHm<Trex.GreV<TValue>, string, bool> FOaF()
			{
				return this.parseText;
			}

			public void iOaS(lHZ.KHm<Trex.GreV<TValue>, string, bool> value)
			{
				this.parseText = value;
			}

			public kHp.VHP<Trex.GreV<TValue>, string> cOay()
			{
				return this.formatText;
			}

			public void IOaJ(kHp.VHP<Trex.GreV<TValue>, string> value)
			{
				this.formatText = value;
			}

			/// <summary>
			/// Three strategies, checked in order. With a value map, the selected item is
			/// translated. With a parse callback, the callback applies the text to the property
			/// itself; when it returns false the text is reset to the formatted value, and the
			/// property value is returned either way. Otherwise the text is converted by
			/// ValueFromText.
			/// </summary>
			protected override TValue Value
			{
				get
				{
					if (this.valueMap != null)
					{
						return this.ValueFromItem(this.qOad.MYS8());
					}
					if (this.FOaF() != null)
					{
						if (!this.FOaF().Invoke(this.eOMP(), this.qOad.Text))
						{
							this.qOad.hY5I(this.cOay().Invoke(this.eOMP()));
						}
						return this.eOMP().Value;
					}
					return this.ValueFromText(this.qOad.Text);
				}
				// Without a map, the value is stored in the property first so that the format
				// callback, or ToString, shows what was stored.
				set
				{
					if (this.valueMap != null)
					{
						this.qOad.DYSt(this.valueMap.GetKeyFromValue(value));
						return;
					}
					this.eOMP().Value = value;
					this.qOad.hY5I((this.cOay() != null) ? this.cOay().Invoke(this.eOMP()) : this.eOMP().Value.ToString());
				}
			}

			/// <summary>
			/// With no selection, the item for the property's current value is used; if the map has
			/// no such item, the property value is returned unchanged.
			/// </summary>
			private TValue ValueFromItem(Qw3.kwG item)
			{
				if (item == null)
				{
					item = this.valueMap.GetKeyFromValue(this.eOMP().Value);
				}
				if (item != null)
				{
					return this.valueMap[item];
				}
				return this.eOMP().Value;
			}

			/// <summary>
			/// Strings pass through unchanged. Doubles that fail to parse become 0, and 0 is
			/// treated as invalid, so "abc" or "0" both reset the text and return the property's
			/// value. Any other type gives default(TValue).
			/// </summary>
			private TValue ValueFromText(string text)
			{
				if (typeof(TValue) == typeof(string))
				{
					return (TValue)((object)text);
				}
				if (typeof(TValue) == typeof(double))
				{
					double number;
					double.TryParse(text, out number);
					if (number == 0.0)
					{
						this.qOad.hY5I(this.eOMP().Value.ToString());
						return this.eOMP().Value;
					}
					return (TValue)((object)number);
				}
				return default(TValue);
			}

			protected internal readonly wWE.mWT qOad;

			private readonly TwoWayCollections.TwoWayDictionary<Qw3.kwG, TValue> valueMap;

			private readonly double units;

			private lHZ.KHm<Trex.GreV<TValue>, string, bool> parseText;

			private kHp.VHP<Trex.GreV<TValue>, string> formatText;
		}

		protected class Ba7 : TEK.da8<double>
		{
			/// <summary>
			/// With isSpecial, values are scaled by 100 into a 0–100 range, so a property value of
			/// 0.25 shows as 25. Otherwise the scale is 1 and the range depends on the property
			/// name.
			/// </summary>
			public Ba7(PName a, string b, bool isSpecial = false, double defaultUnits = 72.0) : base(a, b)
			{
				this.units = defaultUnits;
				Quaratia.NumericSpinBox spinBox = new Quaratia.NumericSpinBox(true)
				{
					Width = 40.0
				};
				this.spinner = spinBox;
				this.mOM7(spinBox, LayoutAlignment.FitCenter);
				if (isSpecial)
				{
					this.scale = 100.0;
					this.spinner.SetMinimum(0.0);
					this.spinner.SetMaximum(100.0);
				}
				else
				{
					this.scale = 1.0;
					switch (a)
					{
					case PName.FONT_SIZE:
						this.spinner.SetMinimum(hOX.TOf.hqDU);
						this.spinner.SetMaximum(hOX.TOf.TqDQ);
						this.spinner.SetIntegerOnly(false);
						break;
					case PName.LINE_SPACING:
						this.spinner.SetMinimum(0.0);
						this.spinner.SetMaximum(1000.0);
						this.spinner.SetSpecialText(DfF.nf1.i2JE(fraD.xraI.qESJ(207482)));
						this.spinner.SetIntegerOnly(false);
						break;
					case PName.CHARACTER_SPACING:
						this.spinner.SetMinimum(-100.0);
						this.spinner.SetMaximum(1000.0);
						this.spinner.SetSpecialText(DfF.nf1.i2JE(fraD.xraI.qESJ(32072)));
						this.spinner.SetIntegerOnly(false);
						this.spinner.SetStep(0.1);
						break;
					default:
						this.spinner.SetMinimum(0.0);
						this.spinner.SetMaximum(10000.0);
						break;
					}
				}
				// oYo8 starts a session, text changes go through OnSpinnerValueChanged, and SYKr
				// ends the session through OnSpinnerLeave.
				this.spinner.oYo8(new EventHandler(this.HOMo));
				this.spinner.AddTextChangedHandler(new EventHandler(this.OnSpinnerValueChanged));
				this.spinner.SYKr(new EventHandler(this.OnSpinnerLeave));
			}

			/// <summary>
			/// For font size, a number that qqMr rejects in the current units is replaced with the
			/// bound value through VFSo before the session ends.
			/// </summary>
			private void OnSpinnerLeave(object sender, EventArgs e)
			{
				if (base.eOMP().Name == PName.FONT_SIZE)
				{
					double size = this.spinner.Value;
					if (!hOX.TOf.qqMr(size.ToString(), this.units).Item1)
					{
						this.spinner.VFSo(base.eOMP(), this.units);
					}
				}
				this.iOMN(false);
			}

			/// <summary>
			/// A change made while no session is open and QqbV is true is wrapped in its own short
			/// session, so it is flushed at once instead of waiting for MOM9.
			/// </summary>
			private void OnSpinnerValueChanged(object sender, EventArgs e)
			{
				bool stepped = false;
				if (!this.SOMb() && this.spinner.QqbV())
				{
					this.iOMN(true);
					stepped = true;
				}
				this.yOMQ(this.Value);
				if (stepped)
				{
					this.iOMN(false);
				}
			}

			/// <summary>
			/// Font size is checked through qqMr; on failure the spinner is reset unless CYhI is
			/// true, and the bound value is returned. Line and character spacing are converted with
			/// DnWV and 72.0. All values except font size are divided by the scale.
			/// </summary>
			protected override double Value
			{
				get
				{
					PName pName = base.eOMP().Name;
					if (pName == PName.FONT_SIZE)
					{
						double size = this.spinner.Value;
						ValueTuple<bool, double> parsed = hOX.TOf.qqMr(size.ToString(), this.units);
						if (parsed.Item1)
						{
							return parsed.Item2;
						}
						if (!this.spinner.CYhI())
						{
							this.spinner.VFSo(base.eOMP(), this.units);
						}
						return this.eOMP().Value;
					}
					double value;
					if (pName == PName.LINE_SPACING || pName == PName.CHARACTER_SPACING)
					{
						value = orKY.DrKi.DnWV(this.spinner.Value, 72.0);
					}
					else
					{
						value = this.spinner.Value;
					}
					return value / this.scale;
				}
				// For font size the shown number is built from the bound property through rqMj and
				// parsed back, not taken from the value argument. Spacing values use jnWp with
				// 72.0, the counterpart of DnWV in the getter.
				set
				{
					PName pName = base.eOMP().Name;
					double shown;
					if (pName == PName.FONT_SIZE)
					{
						shown = double.Parse(hOX.TOf.rqMj(base.eOMP(), this.units));
					}
					else if (pName == PName.LINE_SPACING || pName == PName.CHARACTER_SPACING)
					{
						shown = orKY.DrKi.jnWp(value, 72.0);
					}
					else
					{
						shown = value;
					}
					this.spinner.Value = shown * this.scale;
				}
			}

			private readonly Quaratia.NumericSpinBox spinner;

			private readonly double scale;

			private readonly double units;
		}

		protected partial class CaO : TEK.da8<Orkk.AlignmentPair>
		{
			/// <summary>
			/// The horizontal and vertical parts are kept as an int pair in tGT7 and cast to and
			/// from LayoutAlignment.
			/// </summary>
			protected override Orkk.AlignmentPair Value
			{
				get
				{
					ValueTuple<int, int> alignment = this.yOaL.tGT7;
					return new Orkk.AlignmentPair((LayoutAlignment)alignment.Item1, (LayoutAlignment)alignment.Item2);
				}
				set
				{
					this.yOaL.tGT7 = new ValueTuple<int, int>((int)value.Horizontal, (int)value.Vertical);
				}
			}

			private readonly Qmb.PmV yOaL;
		}

		protected partial class AaC : TEK.da8<Quaratia.Platform.Drawing.ColorStyle>
		{
			protected override Quaratia.Platform.Drawing.ColorStyle Value
			{
				// Returns only Grayscale or AppliedColor, depending on the vOao toggle.
				get
				{
					if (this.vOao.EYkM())
					{
						return Quaratia.Platform.Drawing.ColorStyle.Grayscale;
					}
					return Quaratia.Platform.Drawing.ColorStyle.AppliedColor;
				}
				// Any value other than Normal turns vOao on and JOah off. The editor's style also
				// receives one of two COLOR_FILTER strings, so Editor and its Style must be set.
				set
				{
					bool flag = value != Quaratia.Platform.Drawing.ColorStyle.Normal;
					this.vOao.lYka(flag);
					this.JOah.lYka(!flag);
					this.Editor.Style.rnn2(PName.COLOR_FILTER, flag ? fraD.xraI.qESJ(207560) : fraD.xraI.qESJ(207532), false);
				}
			}

			protected readonly sWC.MWO JOah;

			protected readonly sWC.MWO vOao;

			protected readonly oWl.uWj qOaK = new oWl.uWj();
		}

		protected partial class ha2<TValue> : TEK.da8<TValue>
		{
			/// <summary>
			/// The group's selected index is converted to TValue. For double it goes through an
			/// int, so setting 2.7 selects index 2; any other TValue must be int or an int-based
			/// enum for the unboxing casts to succeed.
			/// </summary>
			protected override TValue Value
			{
				get
				{
					if (typeof(TValue) == typeof(double))
					{
						return (TValue)((object)(double)this.UOaf.KY6R());
					}
					return (TValue)((object)this.UOaf.KY6R());
				}
				set
				{
					if (typeof(TValue) == typeof(double))
					{
						this.UOaf.vY6i((int)(double)(object)value);
						return;
					}
					this.UOaf.vY6i((int)(object)value);
				}
			}

			protected internal readonly hwr.vWz<sWC.MWO> UOaf;
		}

		protected partial class Sal : TEK.da8<GrVi.drVX>
		{
			protected override GrVi.drVX Value
			{
				get
				{
					return this.AOaW.rv2();
				}
				set
				{
					this.AOaW.Rvg(value.mFQ4());
				}
			}

			/// <summary>
			/// Captures the control's value, hands it the bound property through XpL, starts a
			/// session, then puts the captured value back and records it as the original.
			/// </summary>
			private void fOaT(object sender, EventArgs e)
			{
				GrVi.drVX value = this.AOaW.rv2();
				this.AOaW.XpL(base.eOMP());
				this.iOMN(true);
				this.AOaW.Rvg(value);
				this.wOMX(value);
			}

			/// <summary>
			/// Cancels the session, if one is open, by restoring the original value.
			/// </summary>
			private void WOaZ(object sender, EventArgs e)
			{
				if (this.SOMb())
				{
					this.jOMh();
				}
			}

			/// <summary>
			/// An IndeterminateFill is not stored as pending; the control's current Value is
			/// scheduled in its place.
			/// </summary>
			private void hOaP(object sender, C5a.j5B<GrVi.drVX> e)
			{
				GrVi.drVX value;
				if (!(e.Value is jrVR.IndeterminateFill))
				{
					value = e.Value;
				}
				else
				{
					value = this.Value;
				}
				this.yOMQ(value);
			}

			/// <summary>
			/// After the normal binding, the fill control is configured from the xcmq and DcmY
			/// results for the property's name under the capabilities.
			/// </summary>
			public override void vF6l(qreK.PropertyValue prop, Quaratia.Platform.Controls.Capabilities capabilities)
			{
				base.vF6l(prop, capabilities);
				if (prop != null)
				{
					this.AOaW.fvE(Jrkg.lrkS.xcmq(capabilities, prop.Name));
					this.AOaW.Fvu(Jrkg.lrkS.DcmY(capabilities, prop.Name));
				}
			}

			public readonly gVO.rV7 AOaW;
		}

		protected class Jaz<TValue> : TEK.da8<TValue>
		{
			/// <summary>
			/// The setter wraps the value in a new property value named after the row, with a fixed
			/// suffix added to the name, and passes it to the control.
			/// </summary>
			protected override TValue Value
			{
				get
				{
					return (TValue)this.valueControl.Value;
				}
				set
				{
					this.valueControl.sFr9(qreK.PropertyValue.Create<TValue>(this.iOMq(), value, this.iOMq().ToString() + fraD.xraI.qESJ(207630)));
				}
			}

			/// <summary>
			/// Takes the value control from the combo through RUc; a change in the value control
			/// writes straight to the property through QOMZ.
			/// </summary>
			public Jaz(PName name, string label, ON3.wNG control) : base(name, label, (Qw3.kwG)control, LayoutAlignment.Near)
			{
				this.valueControl = control.RUc();
				this.valueControl.tFvq(new EventHandler(this.QOMZ));
				this.comboControl = control;
			}

			public Jaz(PName name, string label, CNI.PopupPropertyEditor control) : base(name, label, control)
			{
				this.valueControl = control;
				this.valueControl.tFvq(new EventHandler(this.QOMZ));
			}

			public Jaz(PName name, string label, XNt.PropertyEditorControl control) : base(name, label, (Qw3.kwG)control, LayoutAlignment.Near)
			{
				this.valueControl = control;
				this.valueControl.tFvq(new EventHandler(this.QOMZ));
			}

			private readonly vNR.JNY valueControl;

			private readonly ON3.wNG comboControl;
		}

		protected class N8N : TEK.da8<Yl3.ImageAsset>
		{
			public nWe.TWr Info
			{
				private get
				{
					return this.info;
				}
				set
				{
					this.info = value;
				}
			}

			/// <summary>
			/// The colour is kept in a field rather than read back from a control; setting it
			/// updates the combo and, when there is one, the extra colour control.
			/// </summary>
			protected override Yl3.ImageAsset Value
			{
				get
				{
					return this.color;
				}
				set
				{
					this.color = value;
					this.colorCombo.dYYG(this.color);
					if (this.colorControl != null)
					{
						this.colorControl.fLj(this.color);
					}
				}
			}

			/// <summary>
			/// Stroke rows wrap the picker in B2y.mCz; all other rows use the F7Da layout.
			/// </summary>
			public N8N(PName name, string label, xrnm.wrnp size, vNz.TNl colorControl = null, bool isStroke = false, bool isLightColorCombo = false) : base(name, label)
			{
				YCl.NCj picker = TEK.D7DM(size, isLightColorCombo);
				this.colorCombo = picker.gYYm;
				this.colorCombo.nYYE(new EventHandler(this.OnColorComboChanged));
				picker.xYYU.eYmH(new EventHandler<P57.H55>(this.OnPickColorClick));
				this.colorControl = colorControl;
				Qw3.kwG content;
				if (!isStroke)
				{
					content = TEK.F7Da(picker);
				}
				else
				{
					content = new B2y.mCz(picker);
				}
				this.mOM7(content, LayoutAlignment.FitCenter);
			}

			/// <summary>
			/// uYl8(false) is called on Info around the picker call and uYl8(true) after it
			/// returns. A null result leaves the value unchanged; otherwise the picked value is
			/// written to the property at once.
			/// </summary>
			private void OnPickColorClick(object sender, P57.H55 e)
			{
				if (this.Info != null)
				{
					this.Info.uYl8(false);
				}
				Yl3.ImageAsset? picked = uBJ.YBo.IO4d(true);
				if (this.Info != null)
				{
					this.Info.uYl8(true);
				}
				if (!picked.HasValue)
				{
					return;
				}
				this.Value = picked.Value;
				this.QOMZ(this, EventArgs.Empty);
			}

			/// <summary>
			/// Any combo change resets the value to ImageAsset.Default and writes it immediately,
			/// unless it is already the default.
			/// </summary>
			private void OnColorComboChanged(object sender, EventArgs e)
			{
				if (this.Value != Yl3.ImageAsset.Default)
				{
					this.Value = Yl3.ImageAsset.Default;
					this.QOMZ(this, EventArgs.Empty);
				}
			}

			private readonly pCw.ECW colorCombo;

			private readonly vNz.TNl colorControl;

			private nWe.TWr info;

			private Yl3.ImageAsset color;
		}
	}
}
