/*
 * Builds a property panel that edits a style object through rows, each bound to one named
 * property, plus static factories that build the combos, icon lists, line-style and position
 * pickers those rows show. Subclasses add rows with AddGridItem, and the editor finds them by
 * property name. Assigning a style first unhooks the typeface handlers and clears every row. It
 * then loads each row from the matching property and, for text styles, wires a composite typeface
 * row to the four font properties. Rows follow one edit cycle: starting an edit records the old
 * value, control changes stage a pending value on a shared static timer, and ending the edit
 * commits and writes the control's value back into the model.
 */
namespace PropertyPanels {
	using System;
	using System.Collections.Generic;
	using Quaratia.Constants;
	using Quaratia.Platform;
	using Quaratia.Platform.Controls;

	public abstract partial class PropertiesEditor : VnM.jni {
		/// <summary>
		/// Static and overwritten by every constructor, so the row height of the most recently
		/// built editor is used by every GridItem built afterwards, since the GridItem constructor
		/// reads it for its first row track.
		/// </summary>
		public static double BaseHeight = 120;
		/// <summary>
		/// Passed to each override checkbox when a GridItem is constructed, so changing it affects
		/// only rows built later.
		/// </summary>
		static bool lockWidths;
		/// <summary>
		/// Shared by all editors; the constructor sets it, and CreateCombo, CreateIconSelector,
		/// CreateListCombo and ToggleItem read it when they build controls.
		/// </summary>
		static ControlSize globalControlSize;
		/// <summary>
		/// When true, CreateColorItem builds RegularWide pickers instead of using
		/// GlobalControlSize.
		/// </summary>
		bool grouped;
		/// <summary>
		/// Shared size for the override checkboxes and for CreateEditableCombo; each constructor
		/// overwrites it together with GlobalControlSize.
		/// </summary>
		static ControlSize itemRightSideSize;
		/// <summary>
		/// Delay handed to the shared commit timer by ScheduleCommit for rows owned by this editor;
		/// the constructor starts it at 0.
		/// </summary>
		int changeDelay;
		/// <summary>
		/// Copied onto each row in AddGridItem at the moment it is added, so later changes leave
		/// existing rows untouched.
		/// </summary>
		global::Quaratia.RectD itemMargin;
		/// <summary>
		/// Hidden until TitleOnly is switched on; its text and style name come from resource
		/// lookups.
		/// </summary>
		protected readonly V0H.TextLabel SectionTitle;
		/// <summary>
		/// Backs TitleClicked; it is raised only from the click override while TitleOnly is on.
		/// </summary>
		readonly rVz.qVm clickAction;
		bool titleOnly;
		/// <summary>
		/// Lookup list for FindGridItem and AllOverridden, filled only through AddGridItem;
		/// GridItems is a separate view over the child controls.
		/// </summary>
		public readonly List<GridItem> Grids;
		/// <summary>
		/// Index 0 (None) is skipped by CreateLineStyleCombo, and every other entry's image
		/// resource is numbered by its position minus one.
		/// </summary>
		static readonly LineStyle[] lineStyles = {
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
		/// Used as a filter over lineStyles, not as a list of its own, so limited combos keep the
		/// full list's order and image numbering.
		/// </summary>
		static readonly LineStyle[] limitedLineStyles = {
			LineStyle.None,
			LineStyle.Solid,
			LineStyle.ShortDash,
			LineStyle.Dot
		};
		/// <summary>
		/// Current edit target, replaced only through SetStyle.
		/// </summary>
		XxxR.jxx6 style;

		/// <summary>
		/// Write-only; it walks GridItems (the child controls) rather than Grids, and each row's
		/// setter also resets its override state.
		/// </summary>
		public bool ShowCheckBoxes {
			set {
				foreach (var g in GridItems)
					g.ShowCheckBox = value;
			}
		}

		protected static bool LockWidths {
			get {
				return lockWidths;
			}
			set {
				lockWidths = value;
			}
		}

		public static ControlSize GlobalControlSize {
			get {
				return globalControlSize;
			}
			set {
				globalControlSize = value;
			}
		}

		protected bool Grouped {
			get {
				return grouped;
			}
			set {
				grouped = value;
			}
		}

		protected static ControlSize ItemRightSideSize {
			get {
				return itemRightSideSize;
			}
			set {
				itemRightSideSize = value;
			}
		}

		public int ChangeDelay {
			get {
				return changeDelay;
			}
			set {
				changeDelay = value;
			}
		}

		/// <summary>
		/// The title label is built first, then the shared statics and the row list, so rows added
		/// later by subclasses see this editor's sizes and margin.
		/// </summary>
		protected PropertiesEditor(ControlSize controlSize, double rowHeight = 120)
			: base(true, 0, true, (IEnumerable<GnV.JnP>) null) {
			var title = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			title.SetShown(true);
			// SetShown(true) is followed by hiding, so the label exists in layout terms but only
			// appears once TitleOnly sets Visible.
			title.Visible = false;
			title.Font = norratra.HtN.Current.OvNJ().rm5E();
			title.SetStyleName(wxDc.FxDB.bJku(137302));
			title.Qs8T(true);
			title.Margin = new global::Quaratia.RectD(5, 0, 0, 0);
			title.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(137342));
			SectionTitle = title;
			clickAction = new rVz.qVm();
			// Constructing any editor overwrites these shared sizes and BaseHeight for every
			// editor, affecting rows and combos built after this point.
			ItemRightSideSize = controlSize;
			GlobalControlSize = controlSize;
			BaseHeight = rowHeight;
			Grids = new List<GridItem>();
			ItemMargin = new global::Quaratia.RectD(5, 0, 5, 0);
			ChangeDelay = 0;
		}

		/// <summary>
		/// Needs a BASE_STYLE row; the cast in GetStyleItem fails if that row is not a
		/// StyleComboItem of the same T.
		/// </summary>
		public void SetBaseStyles<T>(Quaratia.Types.Repositorydef.StyleReposity<T> styles) where T : XxxR.jxx6 {
			GetStyleItem<T>().SetStyles(styles);
		}

		protected StyleComboItem<T> GetStyleItem<T>() where T : XxxR.jxx6 {
			return (StyleComboItem<T>) FindGridItem(PName.BASE_STYLE);
		}

		/// <summary>
		/// Looked up on every access; every typeface path (attach, detach, family change, refresh)
		/// depends on a TYPEFACE row existing.
		/// </summary>
		protected TypefaceComboItem TypefaceItem {
			get {
				return (TypefaceComboItem) FindGridItem(PName.TYPEFACE);
			}
		}

		/// <summary>
		/// Each name must have a row; there is no null check before setting Visible.
		/// </summary>
		public virtual void SetItemsVisible(bool visible, params PName[] names) {
			foreach (var name in names)
				FindGridItem(name).Visible = visible;
		}

		public global::Quaratia.RectD ItemMargin {
			get {
				return itemMargin;
			}
			set {
				itemMargin = value;
			}
		}

		public event EventHandler TitleClicked {
			add {
				clickAction.Add(value, true);
			}
			remove {
				clickAction.Remove(value);
			}
		}

		/// <summary>
		/// Switching on hides the rows by deactivating the panel and shows only the title;
		/// switching off reverses that and then calls BsFS on the host, if a host is set.
		/// </summary>
		public bool TitleOnly {
			get {
				return titleOnly;
			}
			set {
				titleOnly = value;
				SetActive(!titleOnly);
				SectionTitle.Visible = titleOnly;
				if (TitleOnly)
					return;
				var host = Host;
				if (host != null)
					host.BsFS();
			}
		}

		/// <summary>
		/// In title-only mode hover, the jCMY override, click and paint each add host or title
		/// handling before the base behavior runs.
		/// </summary>
		public override void OnMouseEnter(QvZ.Sv4 args) {
			if (TitleOnly)
				Host.LsFN(bxT8.rxTa.OWCp(), false);
			base.OnMouseEnter(args);
		}

		public override void jCMY(EventArgs args) {
			if (TitleOnly)
				Host.BsFS();
			base.jCMY(args);
		}

		public override void qC2J(QvZ.Sv4 args) {
			// Title clicks reach TitleClicked subscribers only while the panel is collapsed to its
			// title.
			if (TitleOnly)
				clickAction.Raise(this, EventArgs.Empty);
			base.qC2J(args);
		}

		public override void OnPaint(rvy.pvb args) {
			if (TitleOnly)
				args.uvkq().tCym((yxAb.GxAR) new bxAi.MxAy(norratra.HtN.avcn().PrimaryBorderColor), ClientRectangle);
			base.OnPaint(args);
		}

		/// <summary>
		/// Clears the override flag on every property of the target style whose row is missing or
		/// hidden, so only properties the user can see keep an override. Names that pass
		/// KNC.iNT.zTDV are checked against the TYPEFACE row. For example, a property whose row was
		/// hidden with SetItemsVisible(false, name) ends up not overridden, while one with a
		/// visible row is left as it was.
		/// </summary>
		public void ClearHiddenOverrides(XxxR.jxx6 targetStyle) {
			foreach (var prop in targetStyle.Props) {
				var name = KNC.iNT.zTDV(prop.Name) ? PName.TYPEFACE : prop.Name;
				var item = FindGridItem(name);
				if (item != null && item.Visible)
					continue;
				prop.Overridden = false;
			}
		}

		/// <summary>
		/// Editor must be set before the row is used: ScheduleCommit reads Editor.ChangeDelay, and
		/// ColorStyleItem writes through Editor.Style. The row is registered in Grids before csDE
		/// receives it.
		/// </summary>
		protected void AddGridItem(GridItem item) {
			item.Margin = ItemMargin;
			item.Editor = this;
			Grids.Add(item);
			csDE(item);
		}

		/// <summary>
		/// Recomputed from fnN.xn3.RsFE(this) on each access, unlike the Grids list.
		/// </summary>
		protected IEnumerable<GridItem> GridItems {
			get {
				return Wgh.zgc.ATu5<GridItem>(fnN.xn3.RsFE(this));
			}
		}

		/// <summary>
		/// Finds the row whose PropName matches. With fit set, the row is shrunk to its content;
		/// the default width of -1 keeps the content's own width.
		/// </summary>
		public GridItem FindGridItem(PName name, bool fit = false, double width = -1) {
			var item = Wgh.zgc.dTqq<GridItem>(Grids, g => g.PropName == name);
			if (fit)
				item.FitToContent(width);
			return item;
		}

		/// <summary>
		/// Hidden rows count as overridden in the getter, so it is true when every visible row is
		/// overridden; the setter changes only visible rows.
		/// </summary>
		public bool AllOverridden {
			get {
				return Wgh.zgc.All<GridItem>(Grids, g => g.IsOverridden || !g.Visible);
			}
			set {
				foreach (var g in Wgh.zgc.bTuF<GridItem>(Grids, g => g.Visible))
					g.IsOverridden = value;
			}
		}

		protected ColorItem CreateColorItem(PName prop, string title, string icon) {
			var color = new hxuX.Dxup(nxAg.NxAU.Rm8y());
			var image = uvO.Hv0.rvCz(icon);
			// Grouped panels get a wide picker and pass false as the picker's last flag; otherwise
			// the shared GlobalControlSize is used and true is passed.
			var size = Grouped ? ControlSize.RegularWide : GlobalControlSize;
			var control = new Wire.ColorPickerWire((GxQJ.NxQk) color, image, size, !Grouped);
			return new ColorItem(prop, hVv.VV2.DT1g(title), control);
		}

		/// <summary>
		/// The property chooses the button: the three shadow properties use a uHN.WH3 button, and
		/// IMAGE_FILTER uses a button with esGr(false). Border and corner visibility return early
		/// with their own controls, so icon and size are ignored for them. Every other property
		/// gets the default button.
		/// </summary>
		protected DropDownItem<T> CreateDropDownItem<T>(PName prop, string title, string icon, ControlSize size = ControlSize.Regular) {
			aHl.GHr button;
			switch (prop) {
			case PName.OUTER_SHADOW:
			case PName.INNER_SHADOW:
			case PName.TEXT_SHADOW:
				button = new uHN.WH3(uvO.Hv0.rvCz(icon), new cH0.yHt(prop, false, null), size, ControlContext.Panel, "", true);
				break;
			case PName.BORDER_VISIBILITY:
				return new DropDownItem<T>(prop, hVv.VV2.DT1g(title), (EHB.MHo) new AH9.FHE(prop));
			case PName.CORNER_VISIBILITY:
				return new DropDownItem<T>(prop, hVv.VV2.DT1g(title), (EHB.MHo) new bHv.oH2(prop));
			case PName.IMAGE_FILTER:
				var filterButton = new aHl.GHr(uvO.Hv0.rvCz(icon), new AHf.THO(prop), size, ControlContext.Panel, "", true, true);
				filterButton.esGr(false);
				button = filterButton;
				break;
			default:
				button = new aHl.GHr(uvO.Hv0.rvCz(icon), new cH0.yHt(prop, false, null), size, ControlContext.Panel, "", true, true);
				break;
			}
			return new DropDownItem<T>(prop, hVv.VV2.DT1g(title), button);
		}

		/// <summary>
		/// title and combo arrive as object and are cast, so anything other than a string and a
		/// Qf6.QfZ throws here. The two functions become the row's string converters, which
		/// ComboItem.Value prefers over ParseValue when no value map is given.
		/// </summary>
		protected static ComboItem<T> CreateComboItem<T>(PName prop, object title, object combo, Func<yxda.Cxdq<T>, string> stringFromFunction, Func<yxda.Cxdq<T>, string, bool> setFromStringFunction, double units = 72, LayoutAlignment alignment = LayoutAlignment.Near) {
			var item = new ComboItem<T>(prop, hVv.VV2.DT1g((string) title), (Qf6.QfZ) combo, null, units, alignment);
			item.ModelAsString = new YgM.igb<yxda.Cxdq<T>, string>(p => stringFromFunction(p));
			item.SetModelFromString = new bgW.igS<yxda.Cxdq<T>, string, bool>((p, text) => setFromStringFunction(p, text));
			return item;
		}

		/// <summary>
		/// Prepends a label row mapped to noneValue, so map gains that label as a key and
		/// selectedIndex counts it. Index 0 selects the none entry and index 1 the first supplied
		/// item. With an icon, a matching icon button is attached and the combo's minimum size
		/// becomes that button's size.
		/// </summary>
		protected static Qf6.QfZ CreateIconCombo<T>(T noneValue, int selectedIndex, IDictionary<GnV.JnP, T> map, IEnumerable<GnV.JnP> items, string icon = null) {
			var noneLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			noneLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(32520));
			noneLabel.HorizontalAlignment = AxStringAlignment.Center;
			noneLabel.JvrU(ControlSize.Regular);
			noneLabel.Font = AppRuntime.AppHost.Assets.BvNx();
			map[(GnV.JnP) noneLabel] = noneValue;
			var list = Wgh.zgc.ITqD<GnV.JnP>(items);
			list.Insert(0, (GnV.JnP) noneLabel);
			var combo = CreateCombo(list, selectedIndex, icon, true);
			if (icon != null) {
				var iconButton = new Eff.wfO();
				iconButton.Image = uvO.Hv0.rvCz(icon);
				iconButton.esGr(false);
				iconButton.WsGT(ControlSize.Regular);
				combo.rsPg(iconButton);
				combo.MinimumSize = iconButton.Size;
			}
			return combo;
		}

		/// <summary>
		/// Sizing uses GlobalControlSize at call time, so the combo takes the size of whichever
		/// editor was constructed last. The item width comes from the first element returned by
		/// Wgh.zgc.fTqz(list, 1).
		/// </summary>
		protected static Qf6.QfZ CreateCombo(IEnumerable<GnV.JnP> items, int selectedIndex = 0, string icon = null, bool showIcons = true) {
			var list = Wgh.zgc.ITqD<GnV.JnP>(items);
			double itemWidth = Wgh.zgc.First<GnV.JnP>(Wgh.zgc.fTqz<GnV.JnP>(list, 1)).Width;
			var combo = new Qf6.QfZ();
			combo.qs3b(100);
			combo.Bs3q(showIcons);
			combo.bs3k(true);
			combo.Fs3K(true);
			combo.ksk8(GlobalControlSize);
			combo.Mskh(ControlContext.AlignmentControl);
			var size = AppRuntime.AppHost.Assets.Fver(GlobalControlSize);
			combo.Width = size.Width;
			combo.Items = list;
			combo.ys3i(true);
			combo.Ssk5(selectedIndex);
			combo.VskV(itemWidth);
			combo.bskz(false);
			combo.hs7F(BorderStyle.None);
			combo.Js3T(true);
			return combo;
		}

		/// <summary>
		/// Records the button against value in map, so a combo built from these buttons can turn a
		/// selection back into a value. image must implement ox7b.IImage, or the casts throw.
		/// </summary>
		public static Eff.wfO CreateIconItem<T>(T value, object image, IDictionary<GnV.JnP, T> map, Func<yxAb.GxAR, yxAb.GxAR> recolor = null) {
			var button = new Eff.wfO();
			button.Image = (ox7b.IImage) image;
			button.BsG8(false);
			button.Size = ((ox7b.IImage) image).Size;
			button.esGr(false);
			button.vsGA(false);
			button.KsQe(recolor);
			map[(GnV.JnP) button] = value;
			return button;
		}

		/// <summary>
		/// Builds one button per pair: the first string names the image and the second is the
		/// tooltip text.
		/// </summary>
		protected fnH.qnx<Eff.wfO> CreateIconSelector(IEnumerable<ValueTypes.ValuePair<string, string>> icons) {
			var selector = new fnH.qnx<Eff.wfO>(Wgh.zgc.Select<ValueTypes.ValuePair<string, string>, Eff.wfO>(icons, CreateIconButton), GlobalControlSize, true, true, double.MinValue, 3);
			selector.Rslt(ControlContext.AlignmentControl);
			return selector;
		}

		static Eff.wfO CreateIconButton(ValueTypes.ValuePair<string, string> pair) {
			var button = new Eff.wfO();
			button.Image = uvO.Hv0.rvCz(pair.First);
			button.ToolTip = hVv.VV2.DT1g(pair.Second);
			button.Qs8T(false);
			button.msQ7(ControlContext.AlignmentControl);
			return button;
		}

		protected IconSelectorItem<T> CreateIconSelectorItem<T>(PName prop, string title, ValueTypes.ValuePair<string, string>[] icons) {
			return new IconSelectorItem<T>(prop, title, CreateIconSelector(icons));
		}

		/// <summary>
		/// Same as the overload below but with a new, caller-invisible map.
		/// </summary>
		public static Qf6.QfZ CreateLineStyleCombo(bool small = false, bool limited = false) {
			return CreateLineStyleCombo(new global::TwoWayCollections.TwoWayDictionary<GnV.JnP, LineStyle>(), small, limited);
		}

		public static IEnumerable<LineStyle> LimitedLineStyles {
			get {
				return limitedLineStyles;
			}
		}

		/// <summary>
		/// Starts at 1 to leave None to the prepended none label. The image number is the style's
		/// position minus one: Solid uses 0 and Dot uses 7. A limited combo keeps Solid, ShortDash
		/// and Dot with their full-list numbers 0, 3 and 7. The returned combo starts on the none
		/// entry, index 0.
		/// </summary>
		public static Qf6.QfZ CreateLineStyleCombo(global::TwoWayCollections.TwoWayDictionary<GnV.JnP, LineStyle> map, bool small = false, bool limited = false) {
			var items = new List<GnV.JnP>();
			for (int i = 1; i < lineStyles.Length; i++) {
				if (!limited || Wgh.zgc.zT4Q<LineStyle>(limitedLineStyles, lineStyles[i])) {
					var image = uvO.Hv0.rvCz(string.Format(wxDc.FxDB.bJku(137438), i - 1));
					items.Add((GnV.JnP) CreateIconItem<LineStyle>(lineStyles[i], image, map, RecolorForTheme));
				}
			}
			return CreateIconCombo<LineStyle>(LineStyle.None, 0, map, items, wxDc.FxDB.bJku(37252));
		}

		/// <summary>
		/// Returns the input color unchanged unless the HtN.Current.OvcY check is true; in that
		/// case the input is ignored and the theme's FvEt color, passed through Pm7S, is returned
		/// instead.
		/// </summary>
		static yxAb.GxAR RecolorForTheme(yxAb.GxAR color) {
			if (!norratra.HtN.Current.OvcY())
				return color;
			var themeColor = norratra.HtN.avcn().FvEt();
			return themeColor.Pm7S();
		}

		static V0H.TextLabel CreateLabel(string text) {
			return new V0H.TextLabel(text, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		}

		/// <summary>
		/// Adds four fresh labels to map in a fixed order, which becomes the combo order, and
		/// starts on the first (Top or Left). Both center entries use the same text resource. Icons
		/// are turned off for this list.
		/// </summary>
		public static Qf6.QfZ CreatePositionCombo(global::TwoWayCollections.TwoWayDictionary<GnV.JnP, Position> map, bool vertical = false) {
			if (vertical) {
				map.Add(CreateLabel(wxDc.FxDB.bJku(63672)), Position.Top);
				map.Add(CreateLabel(wxDc.FxDB.bJku(63690)), Position.Bottom);
				map.Add(CreateLabel(wxDc.FxDB.bJku(137472)), Position.FillVertical);
				map.Add(CreateLabel(wxDc.FxDB.bJku(63068)), Position.CenterVertical);
			} else {
				map.Add(CreateLabel(wxDc.FxDB.bJku(63084)), Position.Left);
				map.Add(CreateLabel(wxDc.FxDB.bJku(63054)), Position.Right);
				map.Add(CreateLabel(wxDc.FxDB.bJku(137500)), Position.FillHorizontal);
				map.Add(CreateLabel(wxDc.FxDB.bJku(63068)), Position.CenterHorizontal);
			}
			return CreateCombo(map.Keys, 0, null, false);
		}

		/// <summary>
		/// A single entry; CreateFontSizeCombo also uses the same text as its starting text when
		/// auto is allowed.
		/// </summary>
		public static IEnumerable<string> AutoSizeOptions {
			get {
				yield return hVv.VV2.DT1g(wxDc.FxDB.bJku(51570));
			}
		}

		/// <summary>
		/// Entries are added in order: the auto option (only when allowAuto), then the standard
		/// header and sizes, then the extra header and sizes. The starting text is the auto text
		/// when allowAuto is set, otherwise pxAF.gxAJ.Rme4 when alternateDefault is set, otherwise
		/// xxAk.dxAN.smfz.
		/// </summary>
		public static Qf6.QfZ CreateFontSizeCombo(double width, ControlSize size = ControlSize.Regular, ControlContext context = ControlContext.Form, bool alternateDefault = false, bool allowAuto = false) {
			var combo = new Qf6.QfZ();
			combo.ksk8(size);
			combo.Mskh(context);
			combo.Width = width;
			combo.is3B(true);
			combo.yskr(true);
			combo.Xs3l(true);
			combo.qs3b(50);
			combo.Cs1s(true);
			combo.bskz(false);
			combo.esk3(new global::Quaratia.RectD?(global::Quaratia.RectD.Zero));
			if (allowAuto)
				combo.GsPU(AutoSizeOptions, false);
			AddStandardSizes(combo);
			AddExtraSizes(combo);
			string text;
			if (allowAuto)
				text = hVv.VV2.DT1g(wxDc.FxDB.bJku(51570));
			else if (alternateDefault)
				text = pxAF.gxAJ.Rme4;
			else
				text = xxAk.dxAN.smfz;
			combo.SskE(text);
			return combo;
		}

		/// <summary>
		/// combo is typed object and cast, so only a Qf6.QfZ works here and in AddExtraSizes.
		/// </summary>
		public static void AddStandardSizes(object combo) {
			var header = Qf6.QfZ.VsPN(hVv.VV2.DT1g(wxDc.FxDB.bJku(137528)));
			header.Margin = new global::Quaratia.RectD(0, 7, 0, 5);
			header.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(137548));
			((Qf6.QfZ) combo).FsPV(header);
			((Qf6.QfZ) combo).GsPU(pxAF.gxAJ.km58(), false);
		}

		public static void AddExtraSizes(object combo) {
			((Qf6.QfZ) combo).fsPe(Qf6.QfZ.KsPS(hVv.VV2.DT1g(wxDc.FxDB.bJku(137700)), hVv.VV2.DT1g(wxDc.FxDB.bJku(137714))));
			((Qf6.QfZ) combo).GsPU(pxAF.gxAJ.im5d(), false);
		}

		/// <summary>
		/// Filled at once from HxA3.AxAV.Nm2V(), unlike CreateFontNameCombo, which sets its values
		/// through Ms3A from norratra.HtN.ivnS.
		/// </summary>
		public static Qf6.QfZ CreateTypefaceCombo(double width, ControlSize size = ControlSize.Regular, ControlContext context = ControlContext.Form) {
			var combo = new Qf6.QfZ();
			combo.ksk8(size);
			combo.Mskh(context);
			combo.Width = width;
			combo.zskA(false);
			combo.Xs3l(true);
			combo.ys3i(true);
			combo.Cs1s(true);
			combo.qs3b(20);
			combo.Items = HxA3.AxAV.Nm2V();
			return combo;
		}

		public static Qf6.QfZ CreateFontNameCombo(double width, ControlSize size = ControlSize.Regular, ControlContext context = ControlContext.Form) {
			var combo = new Qf6.QfZ();
			combo.ksk8(size);
			combo.Mskh(context);
			combo.Width = width;
			combo.Xs3l(true);
			combo.qs3b(20);
			combo.Cs1s(true);
			combo.Ms3A(norratra.HtN.ivnS);
			return combo;
		}

		/// <summary>
		/// Fixed width of 141 and the shared GlobalControlSize, used by the baseline and
		/// letter-casing pickers.
		/// </summary>
		static Qf6.QfZ CreateListCombo(IEnumerable<GnV.JnP> keys) {
			var combo = new Qf6.QfZ();
			combo.Width = 141;
			combo.zskA(false);
			combo.Xs3l(true);
			combo.ys3i(true);
			combo.Items = keys;
			combo.ksk8(GlobalControlSize);
			return combo;
		}

		/// <summary>
		/// Normal shares its text resource with the letter-casing picker; each call adds new label
		/// keys to map.
		/// </summary>
		public static Qf6.QfZ CreateBaselineCombo(global::TwoWayCollections.TwoWayDictionary<GnV.JnP, Baseline> map) {
			map.Add(CreateLabel(wxDc.FxDB.bJku(137856)), Baseline.Normal);
			map.Add(CreateLabel(wxDc.FxDB.bJku(137872)), Baseline.Superscript);
			map.Add(CreateLabel(wxDc.FxDB.bJku(137898)), Baseline.Subscript);
			return CreateListCombo(map.Keys);
		}

		public static Qf6.QfZ CreateLetterCasingCombo(global::TwoWayCollections.TwoWayDictionary<GnV.JnP, LetterCasing> map) {
			map.Add(CreateLabel(wxDc.FxDB.bJku(137856)), LetterCasing.Normal);
			map.Add(CreateLabel(wxDc.FxDB.bJku(137920)), LetterCasing.Uppercase);
			map.Add(CreateLabel(wxDc.FxDB.bJku(137942)), LetterCasing.Lowercase);
			return CreateListCombo(map.Keys);
		}

		/// <summary>
		/// editable drives zskA directly and ys3i inversely; the size comes from the shared
		/// ItemRightSideSize.
		/// </summary>
		public static Qf6.QfZ CreateEditableCombo(IEnumerable<string> values = null, double width = 140, bool editable = true) {
			var combo = new Qf6.QfZ();
			combo.Cs1s(true);
			combo.ys3i(!editable);
			combo.zskA(editable);
			combo.Xs3l(true);
			combo.Width = width;
			combo.ksk8(ItemRightSideSize);
			combo.yskr(true);
			combo.Ms3A(values);
			return combo;
		}

		/// <summary>
		/// Assigning through this property never applies the typeface to the font properties; call
		/// SetStyle with applyTypeface set for that.
		/// </summary>
		public XxxR.jxx6 Style {
			get {
				return style;
			}
			set {
				SetStyle(value, false);
			}
		}

		/// <summary>
		/// Order matters. Detaching first uses the old style and the typeface row's current model.
		/// Clearing then unbinds every row. A null style leaves the panel fully cleared with no
		/// rows active. Assigning the same style again still goes through the whole cycle.
		/// </summary>
		public void SetStyle(XxxR.jxx6 newStyle, bool applyTypeface = false) {
			DetachTypeface();
			ClearGridItems();
			style = newStyle;
			if (style == null)
				return;
			SetFromProps(style.Props, style.Capabilities);
			AttachTypeface(applyTypeface);
		}

		/// <summary>
		/// Only styles of type HxxX.lxxp get a typeface row binding. The TYPEFACE property is built
		/// here from textStyle.Typeface rather than read from the style's property list, and its
		/// override flag comes from xm2c(false). Both handlers are attached last, so values set
		/// while loading or applying never reach TypefaceProp_Changed.
		/// </summary>
		private void AttachTypeface(bool apply) {
			var textStyle = style as HxxX.lxxp;
			if (textStyle == null)
				return;
			TypefaceItem.Style = textStyle;
			var typeface = textStyle.Typeface;
			yxda.Cxdq<xxAk.dxAN> typefaceProp = dxd7.PropertyValue.Create<xxAk.dxAN>(PName.TYPEFACE, typeface, wxDc.FxDB.bJku(137964));
			typefaceProp.Overridden = typeface.xm2c(false);
			TypefaceItem.SetTypefaceProp(typefaceProp, textStyle.Capabilities);
			if (apply)
				ApplyTypeface(typefaceProp);
			typefaceProp.Changed += TypefaceProp_Changed;
			textStyle.imBj().Changed += FontFamily_Changed;
		}

		private void DetachTypeface() {
			if (style == null)
				return;
			var textStyle = style as HxxX.lxxp;
			if (textStyle == null)
				return;
			// Unsubscribes from the typeface row's current model, the one AttachTypeface bound to
			// it.
			TypefaceItem.ModelProp.Changed -= TypefaceProp_Changed;
			textStyle.imBj().Changed -= FontFamily_Changed;
		}

		/// <summary>
		/// Properties without a row are skipped, and rows without a property stay in the cleared
		/// state left by ClearGridItems.
		/// </summary>
		protected virtual void SetFromProps(IEnumerable<dxd7.PropertyValue> props, Capabilities capabilities) {
			foreach (var prop in props) {
				var item = FindGridItem(prop.Name);
				if (item != null)
					item.SetFromProp(prop, capabilities);
			}
		}

		/// <summary>
		/// The sender is the composite typeface property, so each change is fanned out to the four
		/// font properties.
		/// </summary>
		private void TypefaceProp_Changed(object sender, S2p.ValueEventArgs<PName> args) {
			ApplyTypeface((yxda.Cxdq<xxAk.dxAN>) sender);
		}

		/// <summary>
		/// The typeface takes the property's override flag, and Pm5t is forced on when the style's
		/// font family is overridden. The four writes run inside the Style.EmWn() scope. FONT_NAME
		/// passes false as its last argument while weight, style and stretch pass true.
		/// </summary>
		private void ApplyTypeface(yxda.Cxdq<xxAk.dxAN> prop) {
			var typeface = prop.Value;
			typeface.Overridden = prop.Overridden;
			if (((HxxX.lxxp) style).imBj().Overridden)
				typeface.Pm5t = true;
			using (Style.EmWn()) {
				Style[PName.FONT_NAME].SetValue(typeface.Family, typeface.Pm5t, typeface.zm5h, false);
				Style[PName.FONT_WEIGHT].SetValue(typeface.Weight, typeface.emfO(), typeface.rmfa(), true);
				Style[PName.FONT_STYLE].SetValue(typeface.Style, typeface.fm5s, typeface.qm5m, true);
				Style[PName.FONT_STRETCH].SetValue(typeface.Stretch, typeface.Em5B, typeface.Sm5J, true);
			}
		}

		/// <summary>
		/// If the family loses its override, the typeface row loses it too. Nothing else happens
		/// when the family equals the typeface's. Otherwise, for example after a change from family
		/// A to B, the typeface's tm5w becomes B and the row's list is rebuilt for B.
		/// </summary>
		private void FontFamily_Changed(object sender, EventArgs args) {
			var typefaceProp = TypefaceItem.ModelProp;
			var family = ((HxxX.lxxp) Style).imBj();
			if (!family.Overridden)
				typefaceProp.Overridden = false;
			var typeface = typefaceProp.Value;
			if (typeface.Family == family.Value)
				return;
			typeface.tm5w = family.Value;
			TypefaceItem.UpdateFamily(family.Value);
		}

		/// <summary>
		/// Re-reads the typeface from the current style; the cast throws unless the style is an
		/// HxxX.lxxp.
		/// </summary>
		public void RefreshTypeface() {
			TypefaceItem.SetTypeface(((HxxX.lxxp) Style).Typeface);
		}

		/// <summary>
		/// Passing null makes each row drop its model binding and deactivate itself.
		/// </summary>
		protected virtual void ClearGridItems() {
			foreach (var item in GridItems)
				item.SetFromProp(null, Capabilities.None);
		}

		/// <summary>
		/// Each entry carries defaultStyle. With includeNone, two entries go in front: a "none"
		/// entry at index 0, built from Xxsz.fxsm.Qmmf and given a value of 10 for Qf6.QfZ.rs1N,
		/// and a blank entry wrapped by x0K.P0S.BswP at index 1. Three styles therefore give five
		/// items. The none text depends on whether T is Rxx1.cxx5.
		/// </summary>
		public static List<Vxs9.Exsh<T>> CreateStyleItems<T>(IEnumerable<T> styles, T defaultStyle, bool includeNone = false) where T : XxxR.jxx6 {
			var items = Wgh.zgc.ITqD<Vxs9.Exsh<T>>(Wgh.zgc.Select<T, Vxs9.Exsh<T>>(styles, s => new Vxs9.Exsh<T>(s, s.Name, defaultStyle)));
			if (includeNone) {
				T empty = Xxsz.fxsm.Qmmf<T>();
				string text;
				if (typeof(T) == typeof(Rxx1.cxx5))
					text = hVv.VV2.DT1g(wxDc.FxDB.bJku(57160));
				else
					text = hVv.VV2.DT1g(wxDc.FxDB.bJku(57116));
				var noneItem = new Vxs9.Exsh<T>(empty, text, default(T));
				fnN.xn3.TsF3<double>(noneItem, Qf6.QfZ.rs1N, 10);
				items.Insert(0, noneItem);
				items.Insert(1, x0K.P0S.BswP<Vxs9.Exsh<T>>(new Vxs9.Exsh<T>(Xxsz.fxsm.Qmmf<T>(), "", default(T))));
			}
			return items;
		}

		/// <summary>
		/// The pick button gets a minimum width of 92 in wide mode and 49 otherwise, and starts at
		/// its minimum size.
		/// </summary>
		public static dOs.q0z CreateAlignmentPicker(global::Quaratia.SizeD size, bool wide = false) {
			var picker = new dOs.q0z(wide);
			picker.Qsmn.YsmB(size);
			picker.Qsmn.Csmq(size);
			picker.OsmU.Qs8T(false);
			picker.OsmU.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(138002));
			picker.OsmU.MinimumWidth = wide ? 92 : 49;
			picker.OsmU.Size = picker.OsmU.MinimumSize;
			return picker;
		}

		/// <summary>
		/// The picker must be a dOs.q0z, or the cast throws. The layout is horizontal: the picker's
		/// Qsmn control first, then a holder that centers a row containing only the pick button.
		/// </summary>
		public static VnM.jni CreateAlignmentLayout(object picker) {
			var alignmentPicker = (dOs.q0z) picker;
			var layout = new VnM.jni(true, 0, true, (IEnumerable<GnV.JnP>) null);
			layout.Vertical = false;
			layout.zsCZ(11);
			var holder = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD));
			holder.HorizontalAlignment = LayoutAlignment.Fit;
			holder.VerticalAlignment = LayoutAlignment.Center;
			var buttonRow = new VnM.jni(true, 0, true, (IEnumerable<GnV.JnP>) null);
			buttonRow.Vertical = false;
			buttonRow.zsCZ(5);
			buttonRow.AddControl(alignmentPicker.OsmU, true);
			holder.Content = buttonRow;
			layout.AddControls(new GnV.JnP[] { alignmentPicker.Qsmn, holder });
			return layout;
		}

		public abstract partial class GridItem : global::MelsaVan.Models.Grid.GridTrackSizeList {
			/// <summary>
			/// Added first in the constructor, so it is child 0; the content holder from SetContent
			/// is then child 1, which OverrideState relies on.
			/// </summary>
			protected readonly Htz.utm OverrideCheckBox;
			private bool expanded;
			private readonly PName propName;
			private PropertiesEditor editor;
			private LayoutAlignment contentAlignment;
			/// <summary>
			/// One timer shared by every row in every editor; its tick commits only pendingItem.
			/// </summary>
			protected static readonly LO1.jO5 CommitTimer;
			/// <summary>
			/// The row whose commit was scheduled last. Scheduling another row replaces it, so the
			/// earlier row's staged value waits until its own edit ends.
			/// </summary>
			protected static GridItem pendingItem;
			/// <summary>
			/// Raised on every IsEditing transition with the new state.
			/// </summary>
			protected readonly global::Events.WeakEvent<S2p.ValueEventArgs<bool>> editingChanged;

			protected abstract void OnOverrideCheckChanged(object sender, EventArgs args);
			protected abstract dxd7.PropertyValue EvaluatedProp { get; }
			public abstract void SetFromProp(dxd7.PropertyValue prop, Capabilities capabilities);
			protected abstract void CommitValue();

			public bool IsExpanded {
				get {
					return expanded;
				}
				set {
					expanded = value;
				}
			}

			public PName PropName {
				get {
					return propName;
				}
			}

			public PropertiesEditor Editor {
				get {
					return editor;
				}
				set {
					editor = value;
				}
			}

			public bool IsCheckBoxActive {
				get {
					return OverrideCheckBox.EvYk();
				}
			}

			/// <summary>
			/// With the checkbox hidden, the content stays active; with it shown, the content
			/// follows whether the evaluated property is overridden.
			/// </summary>
			public bool ShowCheckBox {
				set {
					OverrideCheckBox.ivY3(value);
					OverrideState = value ? Jxxn.nxxf.Overridden(EvaluatedProp) : true;
				}
			}

			private bool CheckBoxVisible {
				set {
					OverrideCheckBox.Visible = value;
				}
			}

			/// <summary>
			/// Hides the checkbox and moves through the row's child controls to its content. For
			/// properties passing KNC.iNT.TT7y it hides a second child and uses the first one
			/// instead. A width of 0 or more is applied to the content, and the row then takes the
			/// content's size.
			/// </summary>
			public void FitToContent(double width = -1) {
				CheckBoxVisible = false;
				var content = Wgh.zgc.uT4I<GnV.JnP>(Wgh.zgc.uT4I<GnV.JnP>(rs7e(), 1).rs7e(), 0);
				if (KNC.iNT.TT7y(PropName)) {
					Wgh.zgc.uT4I<GnV.JnP>(content.rs7e(), 1).Visible = false;
					content = Wgh.zgc.uT4I<GnV.JnP>(content.rs7e(), 0);
				}
				if (width >= 0)
					content.Width = width;
				Size = content.Size;
			}

			/// <summary>
			/// One fitting column and two rows: a fixed row of BaseHeight and a proportional one.
			/// ContentAlignment is set before any content, because SetContent reads it when
			/// building the holder.
			/// </summary>
			protected GridItem(PName prop, string title, LayoutAlignment alignment = LayoutAlignment.Near) {
				editingChanged = new global::Events.WeakEvent<S2p.ValueEventArgs<bool>>();
				ContentAlignment = alignment;
				propName = prop;
				nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
				Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(BaseHeight, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
				OverrideCheckBox = new Htz.utm(title, ItemRightSideSize, true, true, LockWidths, true);
				AddControl(OverrideCheckBox, true);
				OverrideCheckBox.Av6m(OnOverrideCheckChanged);
			}

			/// <summary>
			/// The chained constructor always receives Near, so alignment is reapplied here before
			/// SetContent uses it.
			/// </summary>
			protected GridItem(PName prop, string title, GnV.JnP content, LayoutAlignment alignment = LayoutAlignment.Near) : this(prop, title, LayoutAlignment.Near) {
				ContentAlignment = alignment;
				SetContent(content, LayoutAlignment.FitCenter);
			}

			protected GridItem(PName prop, string title, THY.HHF content, LayoutAlignment alignment = LayoutAlignment.Near) : this(prop, title, LayoutAlignment.Near) {
				ContentAlignment = alignment;
				SetContent(content.ebo, LayoutAlignment.FitCenter);
			}

			public LayoutAlignment ContentAlignment {
				get {
					return contentAlignment;
				}
				set {
					contentAlignment = value;
				}
			}

			/// <summary>
			/// Intended to run once per row right after construction, so the holder becomes child
			/// 1; a second call adds a further child that OverrideState does not touch.
			/// </summary>
			protected void SetContent(GnV.JnP content, LayoutAlignment contentAlign = LayoutAlignment.FitCenter) {
				var holder = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD)) {
					HorizontalAlignment = ContentAlignment,
					VerticalAlignment = contentAlign,
					Content = content
				};
				AddControl(holder, true);
			}

			/// <summary>
			/// Activates or deactivates child 1 together with the checkbox, so it needs content to
			/// have been added.
			/// </summary>
			protected bool OverrideState {
				set {
					GetControl(1).SetActive(value);
					OverrideCheckBox.Selected = value;
				}
			}

			/// <summary>
			/// The setter only changes the checkbox selection and leaves the content's active state
			/// alone.
			/// </summary>
			public bool IsOverridden {
				get {
					return OverrideCheckBox.Selected;
				}
				set {
					OverrideCheckBox.Selected = value;
				}
			}

			/// <summary>
			/// Commits whichever row scheduled last, no matter which editor owns it.
			/// </summary>
			private static void CommitTimer_Tick(object sender, object args) {
				pendingItem.CommitValue();
			}

			public event EventHandler<S2p.ValueEventArgs<bool>> EditingChanged {
				add {
					editingChanged.Add(value, true);
				}
				remove {
					editingChanged.Remove(value);
				}
			}
		}

		protected abstract class PropertyItem<T> : GridItem {
			/// <summary>
			/// Set only through ModelProp, which also manages the change subscription.
			/// </summary>
			private yxda.Cxdq<T> modelProp;
			private T pendingValue;
			private bool hasPendingValue;
			/// <summary>
			/// Captured when an edit starts and used by RevertValue; ColorItem replaces it with the
			/// fill shown before its popup opened.
			/// </summary>
			private T oldValue;
			private bool isEditing;

			/// <summary>
			/// The control's current value; several overrides also correct the control's text when
			/// it cannot be converted.
			/// </summary>
			protected abstract T Value {
				get;
				set;
			}

			protected PropertyItem(PName prop, string title) : base(prop, title, LayoutAlignment.Near) {
			}

			protected PropertyItem(PName prop, string title, THY.HHF content) : base(prop, title, content, LayoutAlignment.Near) {
			}

			protected PropertyItem(PName prop, string title, GnV.JnP content, LayoutAlignment alignment = LayoutAlignment.Near) : base(prop, title, content, alignment) {
			}

			/// <summary>
			/// The model property that will cause the GUI to update, whenever it is changed.
			/// </summary>
			public yxda.Cxdq<T> ModelProp {
				get {
					return modelProp;
				}
				// The old property is unhooked before the swap. A new one first refreshes the
				// control and then subscribes. Setting null leaves the control showing the last
				// value.
				private set {
					if (modelProp != null)
						modelProp.Changed -= ModelProp_Changed;
					modelProp = value;
					if (modelProp != null) {
						UpdateFromModel(value);
						modelProp.Changed += ModelProp_Changed;
					}
				}
			}

			protected T PendingValue {
				get {
					return pendingValue;
				}
				set {
					pendingValue = value;
				}
			}

			protected bool HasPendingValue {
				get {
					return hasPendingValue;
				}
				set {
					hasPendingValue = value;
				}
			}

			/// <summary>
			/// Does nothing outside an edit or with nothing staged, and routes the value through
			/// RequestEdit. HasPendingValue stays set here, so the next commit in the same edit
			/// requests the same value again unless a newer one was staged.
			/// </summary>
			protected override void CommitValue() {
				if (!IsEditing)
					return;
				if (HasPendingValue)
					ModelProp.RequestEdit(PendingValue);
			}

			/// <summary>
			/// Staging is ignored unless an edit is open; each call restarts the shared countdown.
			/// </summary>
			protected void SetPendingValue(T value) {
				if (!IsEditing)
					return;
				PendingValue = value;
				HasPendingValue = true;
				ScheduleCommit();
			}

			/// <summary>
			/// Stops any running countdown, even another row's, and takes over pendingItem. The
			/// interval is the owning editor's ChangeDelay, or 0 without an editor, so a series of
			/// quick changes commits once, after the last one.
			/// </summary>
			protected void ScheduleCommit() {
				CommitTimer.Stop();
				pendingItem = this;
				var owner = Editor;
				CommitTimer.hCG7(owner == null ? 0 : owner.ChangeDelay);
				CommitTimer.Start();
			}

			protected T OldValue {
				private get {
					return oldValue;
				}
				set {
					oldValue = value;
				}
			}

			/// <summary>
			/// Putting OldValue into the pending slot before ending the edit makes the commit that
			/// ending triggers request the old value, provided something had been staged.
			/// </summary>
			protected void RevertValue() {
				PendingValue = OldValue;
				IsEditing = false;
			}

			/// <summary>
			/// Setting the current state again is a no-op. On any change the timer stops. Starting
			/// clears the staged flag. Ending calls CommitValue before isEditing turns false,
			/// because CommitValue returns early outside an edit. Listeners are told next. Then
			/// starting records the model's value as OldValue, and ending writes the control's
			/// value into the model through SetValue.
			/// </summary>
			protected bool IsEditing {
				get {
					return isEditing;
				}
				set {
					if (isEditing == value)
						return;
					CommitTimer.Stop();
					if (value)
						HasPendingValue = false;
					else
						CommitValue();
					isEditing = value;
					editingChanged.Raise(this, new S2p.ValueEventArgs<bool>(value));
					if (isEditing)
						OldValue = ModelProp.Value;
					else
						ModelProp.SetValue(Value, true, false, true);
				}
			}

			protected void Control_EditStarted(object sender, EventArgs args) {
				IsEditing = true;
			}

			protected void Control_EditEnded(object sender, EventArgs args) {
				IsEditing = false;
			}

			/// <summary>
			/// The cast fails if prop is not a Cxdq of T. The row is active only when there is a
			/// property and the capabilities support its name.
			/// </summary>
			public override void SetFromProp(dxd7.PropertyValue prop, Capabilities capabilities) {
				ModelProp = (yxda.Cxdq<T>) prop;
				SetActive(prop != null && Quaratia.Platform.Controls.CapabilitiesHelper.SupportsProperty(capabilities, prop.Name, null));
			}

			protected override dxd7.PropertyValue EvaluatedProp {
				get {
					return ModelProp;
				}
			}

			/// <summary>
			/// Override state is applied before the value, so the content is enabled or disabled
			/// before it shows the new value.
			/// </summary>
			private void UpdateFromModel(yxda.Cxdq<T> prop) {
				OverrideState = prop.Overridden;
				Value = prop.Value;
			}

			private void ModelProp_Changed(object sender, S2p.ValueEventArgs<PName> args) {
				UpdateFromModel((yxda.Cxdq<T>) sender);
			}

			/// <summary>
			/// Writes the control's value straight into the model, skipping the edit cycle and the
			/// timer; toggles, pickers and selectors use this path.
			/// </summary>
			protected void ApplyValue(object sender, EventArgs args) {
				modelProp.Value = Value;
			}

			/// <summary>
			/// Ignored while unbound; otherwise the model's override flag and the content's active
			/// state follow the checkbox.
			/// </summary>
			protected override void OnOverrideCheckChanged(object sender, EventArgs args) {
				if (modelProp == null)
					return;
				bool selected = OverrideCheckBox.Selected;
				modelProp.Overridden = selected;
				OverrideState = selected;
			}

			/// <summary>
			/// Unbinding first removes the change handler from the model before the base disposes
			/// the controls.
			/// </summary>
			public override void Dispose() {
				ModelProp = null;
				base.Dispose();
			}
		}

		/// <summary>
		/// Shows a fixed resource text with a minimum width of 175; Value reads and writes the
		/// model itself, so the row's display never follows the model.
		/// </summary>
		protected class LabelItem<T> : PropertyItem<T> {
			public LabelItem(PName prop, string title) : base(prop, title) {
				var label = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(207682)), norratra.HtN.Current.yvN3(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				label.MinimumWidth = 175;
				SetContent(label, LayoutAlignment.FitCenter);
			}

			protected override T Value {
				get {
					return ModelProp.Value;
				}
				set {
					ModelProp.Value = value;
				}
			}
		}

		protected abstract partial class ToggleItem<T> : PropertyItem<T> {
			/// <summary>
			/// The toggle button control
			/// </summary>
			protected readonly Eff.wfO ToggleButton;

			/// <summary>
			/// The row's content is one toggle button with the tooltip; a click (which flips the
			/// button first) writes its state to the model.
			/// </summary>
			protected ToggleItem(PName prop, string title, string tooltip) : base(prop, title) {
				var button = new Eff.wfO();
				button.Toggle = true;
				button.ToolTip = tooltip;
				// Sized from GlobalControlSize as it stands when the row is built.
				button.WsGT(GlobalControlSize);
				ToggleButton = button;
				SetContent(button, LayoutAlignment.Near);
				button.osDP(ApplyValue);
			}
		}

		protected class BoolToggleItem : ToggleItem<bool> {
			public BoolToggleItem(PName prop, string title, string tooltip) : base(prop, title, tooltip) {
			}

			protected override bool Value {
				get {
					return ToggleButton.VsE0();
				}
				set {
					ToggleButton.KsEv(value);
				}
			}
		}

		/// <summary>
		/// Maps the three states onto one toggle: pressed means TRUE; unpressed means IGNORE while
		/// the checkbox is inactive and FALSE otherwise. The setter presses the button whenever
		/// KNC.iNT.True(value) holds.
		/// </summary>
		protected class BoolOverrideToggleItem : ToggleItem<BoolOverride> {
			public BoolOverrideToggleItem(PName prop, string title, string tooltip) : base(prop, title, tooltip) {
			}

			protected override BoolOverride Value {
				get {
					if (ToggleButton.VsE0())
						return BoolOverride.TRUE;
					if (!IsCheckBoxActive)
						return BoolOverride.IGNORE;
					return BoolOverride.FALSE;
				}
				set {
					ToggleButton.KsEv(KNC.iNT.True(value));
				}
			}
		}

		protected class TypefaceComboItem : ComboItem<xxAk.dxAN> {
			/// <summary>
			/// Set by AttachTypeface; CommitValue writes the four font properties through it.
			/// </summary>
			private HxxX.lxxp style;

			internal HxxX.lxxp Style {
				private get {
					return style;
				}
				set {
					style = value;
				}
			}

			public TypefaceComboItem(PName prop, string title, Qf6.QfZ combo, LayoutAlignment alignment, HxxX.lxxp textStyle) : base(prop, title, combo, null, 72, alignment) {
				Style = textStyle;
			}

			/// <summary>
			/// With no selection the model's typeface is returned unchanged; otherwise the selected
			/// entry is turned into a typeface via lm28.
			/// </summary>
			protected override xxAk.dxAN Value {
				get {
					var selected = Combo.isk4();
					if (selected == null)
						return ModelProp.Value;
					return ((HxA3.AxAV) selected).lm28();
				}
				set {
					Combo.SskE(value.Tmfj());
				}
			}

			/// <summary>
			/// The current selection is read before the list is replaced, so the chosen typeface is
			/// kept when possible. Otherwise the first entry of the new list is used, or none when
			/// Wgh.zgc.prs reports on the list. A chosen typeface gets the new family, is written
			/// to the model through bmf0().Smfm() and shown; without one the text is cleared.
			/// </summary>
			internal void UpdateFamily(string family) {
				var selected = (HxA3.AxAV) Combo.isk4();
				List<HxA3.AxAV> newItems = Wgh.zgc.ITqD<HxA3.AxAV>(HxA3.AxAV.qm2o(family));
				Combo.Items = newItems;
				xxAk.dxAN typeface;
				if (selected == null)
					typeface = Wgh.zgc.prs(newItems) ? null : Wgh.zgc.First<HxA3.AxAV>(newItems).lm28();
				else
					typeface = selected.lm28();

				if (typeface != null) {
					typeface.tm5w = family;
					ModelProp.Value = typeface.bmf0().Smfm();
					Combo.SskE(ModelProp.Value.Tmfj());
					return;
				}
				Combo.SskE("");
			}

			/// <summary>
			/// Breaks the staged typeface into four RequestEdit calls on the style's font
			/// properties instead of requesting an edit of the composite property.
			/// </summary>
			protected override void CommitValue() {
				if (!IsEditing || !HasPendingValue)
					return;
				Style[PName.FONT_NAME].RequestEdit(PendingValue.Family);
				Style[PName.FONT_WEIGHT].RequestEdit(PendingValue.Weight);
				Style[PName.FONT_STYLE].RequestEdit(PendingValue.Style);
				Style[PName.FONT_STRETCH].RequestEdit(PendingValue.Stretch);
			}

			/// <summary>
			/// Binding first subscribes and updates the control; SetTypeface then reloads the list
			/// for the typeface's family.
			/// </summary>
			internal void SetTypefaceProp(yxda.Cxdq<xxAk.dxAN> prop, Capabilities capabilities) {
				SetFromProp(prop, capabilities);
				SetTypeface(prop.Value);
			}

			/// <summary>
			/// The override flag is computed before the value is stored and then applied, and the
			/// list is reloaded for the typeface's family before its text is shown.
			/// </summary>
			public void SetTypeface(xxAk.dxAN typeface) {
				var overridden = typeface.xm2c(false);
				ModelProp.Value = typeface;
				ModelProp.Overridden = overridden;
				Combo.Items = HxA3.AxAV.qm2o(typeface.Family);
				Combo.SskE(typeface.bmf0().Tmfj());
			}
		}

		protected class StyleComboItem<T> : ComboItem<Guid> where T : XxxR.jxx6 {
			/// <summary>
			/// Raised from the Value getter when the selected entry passes the Xxsz.fxsm.Vmm5
			/// check.
			/// </summary>
			private readonly rVz.qVm manageStylesClick;
			private readonly bool showUnspecified;
			private Quaratia.Types.Repositorydef.StyleReposity<T> styles;
			private List<Vxs9.Exsh<T>> styleItems;

			public event EventHandler ManageStylesClicked {
				add {
					manageStylesClick.Add(value, true);
				}
				remove {
					manageStylesClick.Remove(value);
				}
			}

			public StyleComboItem(PName prop, string title, Qf6.QfZ combo, LayoutAlignment alignment, bool showUnspecified = false)
				: this(prop, title, combo, showUnspecified, alignment) {
			}

			public StyleComboItem(PName prop, string title, Qf6.QfZ combo, bool showUnspecified = false, LayoutAlignment alignment = LayoutAlignment.Near)
				: base(prop, title, combo, null, 72, alignment) {
				manageStylesClick = new rVz.qVm();
				this.showUnspecified = showUnspecified;
			}

			/// <summary>
			/// styles and styleItems are set only here, and Value reads both. The list never
			/// includes a none entry. When bound, the current model Id is reselected in the new
			/// list.
			/// </summary>
			internal void SetStyles(Quaratia.Types.Repositorydef.StyleReposity<T> newStyles) {
				styles = newStyles;
				styleItems = CreateStyleItems<T>(styles.AllStyles, styles.DefaultStyle, false);
				Combo.Items = styleItems;
				if (ModelProp != null)
					Jqt.Jqv.gtkB<T>(ModelProp.Value, Combo, styles, styleItems);
			}

			/// <summary>
			/// With no selection, the entry for the model's Id is reselected, or the model value is
			/// returned if none matches. When the selected style passes Vmm5, the selection goes
			/// back to the model's entry, ManageStylesClicked fires and the model value is returned
			/// unchanged. Otherwise csP4(false) runs and the selected style's Id is returned.
			/// </summary>
			protected override Guid Value {
				get {
					if (Combo.isk4() == null) {
						var item = Xxsz.fxsm.imme<T>(styleItems, ModelProp.Value);
						if (item == null)
							return ModelProp.Value;
						Combo.UskO(item);
					}
					T selected = ((Vxs9.Exsh<T>) Combo.isk4()).Style;
					if (Xxsz.fxsm.Vmm5(selected)) {
						Combo.UskO(Xxsz.fxsm.imme<T>(styleItems, ModelProp.Value));
						manageStylesClick.Raise(this, new EventArgs());
						return ModelProp.Value;
					}
					Combo.csP4(false);
					return selected.Id;
				}
				set {
					Jqt.Jqv.gtkB<T>(value, Combo, styles, styleItems);
				}
			}
		}

		protected class ComboItem<T> : PropertyItem<T> {
			protected internal readonly Qf6.QfZ Combo;
			private readonly global::TwoWayCollections.TwoWayDictionary<GnV.JnP, T> valueMap;
			private readonly double units;
			private bgW.igS<yxda.Cxdq<T>, string, bool> setModelFromString;
			private YgM.igb<yxda.Cxdq<T>, string> modelAsString;

			public ComboItem(PName prop, string title, Qf6.QfZ combo, global::TwoWayCollections.TwoWayDictionary<GnV.JnP, T> valueMap = null, double units = 72, LayoutAlignment alignment = LayoutAlignment.Near)
				: base(prop, title, (GnV.JnP) combo, alignment) {
				Combo = combo;
				this.valueMap = valueMap;
				this.units = units;

				// Text commit, edit end and edit start drive the edit cycle; both value-change
				// hooks lead to the same staging handler.
				Combo.Bs1I(Combo_TextCommitted);
				Combo.Os1F(Control_EditEnded);
				Combo.ws17(Control_EditStarted);
				Combo.Os13(Combo_ValueChanged);
				Combo.Ds1Q(Combo_ValueChanged);
			}

			/// <summary>
			/// When Gs3u reports true, the edit is reverted to OldValue; otherwise it ends normally
			/// and commits.
			/// </summary>
			private void Combo_TextCommitted(object sender, tvx.evs args) {
				if (Combo.Gs3u())
					RevertValue();
				else
					IsEditing = false;
			}

			/// <summary>
			/// Staging happens only during an edit. If Jqt.Jqv.vtkP cannot produce a value, the
			/// model's value is staged instead, so the staged value is never null from conversion.
			/// </summary>
			private void Combo_ValueChanged(object sender, EventArgs args) {
				if (!IsEditing)
					return;
				object value = Jqt.Jqv.vtkP<T>(Combo, ModelProp.Name, valueMap, units);
				if (value == null)
					value = ModelProp.Value;
				SetPendingValue((T) value);
			}

			public bgW.igS<yxda.Cxdq<T>, string, bool> SetModelFromString {
				get {
					return setModelFromString;
				}
				set {
					setModelFromString = value;
				}
			}

			public YgM.igb<yxda.Cxdq<T>, string> ModelAsString {
				get {
					return modelAsString;
				}
				set {
					modelAsString = value;
				}
			}

			/// <summary>
			/// The getter checks three sources in order: a value map, then the string converters,
			/// then ParseValue. With converters the text is written to the model directly; on
			/// failure the text is reset from ModelAsString, and the model value is returned either
			/// way. With a map the setter selects the matching key without touching the model;
			/// otherwise it writes the model and shows its text.
			/// </summary>
			protected override T Value {
				get {
					if (valueMap != null)
						return ValueFromItem(Combo.isk4());
					if (SetModelFromString != null) {
						if (!SetModelFromString.Invoke(ModelProp, Combo.Text))
							Combo.SskE(ModelAsString.Invoke(ModelProp));
						return ModelProp.Value;
					}
					return ParseValue(Combo.Text);
				}
				set {
					if (valueMap != null) {
						Combo.UskO(valueMap.GetKeyFromValue(value));
						return;
					}
					ModelProp.Value = value;
					Combo.SskE(ModelAsString == null ? ModelProp.Value.ToString() : ModelAsString.Invoke(ModelProp));
				}
			}

			/// <summary>
			/// With no selection, the key for the model's value is looked up; if that is missing
			/// too, the model value is returned.
			/// </summary>
			private T ValueFromItem(GnV.JnP item) {
				if (item == null)
					item = valueMap.GetKeyFromValue(ModelProp.Value);
				if (item != null)
					return valueMap[item];
				return ModelProp.Value;
			}

			/// <summary>
			/// Strings pass through unchanged. For doubles a parse result of zero is rejected: text
			/// such as "abc" fails to parse and leaves 0, and "0" gives 0 too. In both cases the
			/// model's text is restored and its value kept. Any other T gives default(T).
			/// </summary>
			private T ParseValue(string text) {
				if (typeof(T) == typeof(string))
					return (T) (object) text;
				if (typeof(T) == typeof(double)) {
					double result;
					double.TryParse(text, out result);
					if (result == 0) {
						Combo.SskE(ModelProp.Value.ToString());
						return ModelProp.Value;
					}
					return (T) (object) result;
				}
				return default(T);
			}
		}

		/// <summary>
		/// Adds a unit suffix and a stepper
		/// </summary>
		protected class NumberItem : PropertyItem<double> {
			private readonly R0q.G07 Stepper;
			/// <summary>
			/// 100 for percent rows, so a model value of 0.25 shows as 25 and typing 25 stores
			/// 0.25; 1 otherwise.
			/// </summary>
			private readonly double multiplier;
			/// <summary>
			/// Units per inch passed to the font-size conversions in Value.
			/// </summary>
			private readonly double units;

			public NumberItem(PName prop, string title, bool percent = false, double unitsPerInch = 72)
				: base(prop, title) {
				units = unitsPerInch;
				var stepper = new R0q.G07(true);
				stepper.Width = 40;
				Stepper = stepper;
				SetContent(stepper, LayoutAlignment.FitCenter);
				if (percent) {
					multiplier = 100;
					Stepper.jvpI(0);
					Stepper.gvpC(100);
				} else {
					multiplier = 1;
					// Outside percent mode the property picks the stepper setup; character spacing
					// also calls nvpL(0.1).
					switch (prop) {
					case PName.FONT_SIZE:
						Stepper.jvpI(norratra.HtN.mvnU);
						Stepper.gvpC(norratra.HtN.CvnY);
						Stepper.hvp5(false);
						break;
					case PName.LINE_SPACING:
						Stepper.jvpI(0);
						Stepper.gvpC(1000);
						Stepper.gvpQ(hVv.VV2.DT1g(wxDc.FxDB.bJku(207838)));
						Stepper.hvp5(false);
						break;
					case PName.CHARACTER_SPACING:
						Stepper.jvpI(-100);
						Stepper.gvpC(1000);
						Stepper.gvpQ(hVv.VV2.DT1g(wxDc.FxDB.bJku(32346)));
						Stepper.hvp5(false);
						Stepper.nvpL(0.1);
						break;
					default:
						Stepper.jvpI(0);
						Stepper.gvpC(10000);
						break;
					}
				}

				// Focus starts an edit, a committed value stages it, and losing focus ends the
				// edit, which commits.
				Stepper.GotFocus += Control_EditStarted;
				Stepper.pvXv(Stepper_ValueCommitted);
				Stepper.LostFocus += Stepper_TextCommitted;
			}

			/// <summary>
			/// For font size, when the typed value fails the yveR conversion, the stepper is reset
			/// from the model before the edit ends.
			/// </summary>
			private void Stepper_TextCommitted(object sender, EventArgs args) {
				if (ModelProp.Name == PName.FONT_SIZE) {
					double size = Stepper.Value;
					if (!norratra.HtN.yveR(size.ToString(), units).Item1)
						Stepper.iClH(ModelProp, units);
				}
				IsEditing = false;
			}

			/// <summary>
			/// A commit that arrives outside an edit while JvXT holds is wrapped in a short edit,
			/// so ending that edit commits it at once; otherwise staging happens only inside an
			/// open edit.
			/// </summary>
			private void Stepper_ValueCommitted(object sender, EventArgs args) {
				bool started = false;
				if (!IsEditing && Stepper.JvXT()) {
					IsEditing = true;
					started = true;
				}
				SetPendingValue(Value);
				if (started)
					IsEditing = false;
			}

			/// <summary>
			/// Font size converts the stepper through norratra.HtN.yveR with the row's units. On
			/// failure the stepper is reset unless gs8e holds, and the model value is returned.
			/// Line and character spacing pass through pxAF.gxAJ.bm5Z with 72 before being divided
			/// by the multiplier. The setter runs the inverse conversions and multiplies.
			/// </summary>
			protected override double Value {
				get {
					var name = ModelProp.Name;
					if (name == PName.FONT_SIZE) {
						double size = Stepper.Value;
						var result = norratra.HtN.yveR(size.ToString(), units);
						if (result.Item1)
							return result.Item2;
						if (!Stepper.gs8e())
							Stepper.iClH(ModelProp, units);
						return ModelProp.Value;
					}
					double v;
					if (name == PName.LINE_SPACING || name == PName.CHARACTER_SPACING)
						v = pxAF.gxAJ.bm5Z(Stepper.Value, 72);
					else
						v = Stepper.Value;
					return v / multiplier;
				}
				set {
					var name = ModelProp.Name;
					double value2;
					if (name == PName.FONT_SIZE)
						value2 = double.Parse(norratra.HtN.bvex(ModelProp, units));
					else if (name == PName.LINE_SPACING || name == PName.CHARACTER_SPACING)
						value2 = pxAF.gxAJ.qm5b(value, 72);
					else
						value2 = value;
					Stepper.Value = value2 * multiplier;
				}
			}
		}

		protected partial class AlignmentItem : PropertyItem<kxTj.XxTC> {
			private readonly Editors.Positioning.PositionPicker alignmentPicker;

			/// <summary>
			/// The picker is fixed at 29 by 29, and every selection change writes to the model at
			/// once.
			/// </summary>
			public AlignmentItem(PName prop, string title, Editors.Positioning.PositionPicker picker) : base(prop, title) {
				alignmentPicker = picker;
				var size = new global::Quaratia.SizeD(29, 29);
				alignmentPicker.Size = size;
				alignmentPicker.MinimumSize = size;
				SetContent(picker, LayoutAlignment.FitCenter);
				picker.SelectionChanged += ApplyValue;
			}

			/// <summary>
			/// The selected cell's two ints are cast straight to LayoutAlignment values, so the
			/// cell order has to match that enum's numbering.
			/// </summary>
			protected override kxTj.XxTC Value {
				get {
					var w = alignmentPicker.SelectedCell;
					int horizontal = w.Item1;
					int vertical = w.Item2;
					return new kxTj.XxTC((LayoutAlignment) horizontal, (LayoutAlignment) vertical);
				}
				set {
					alignmentPicker.SelectedCell = new ValueTuple<int, int>((int) value.Horizontal, (int) value.Vertical);
				}
			}
		}

		protected partial class ColorStyleItem : PropertyItem<Quaratia.Platform.Drawing.ColorStyle> {
			protected readonly Eff.wfO ColorButton;
			protected readonly Eff.wfO GrayscaleButton;
			protected readonly Sns.mfz Swatch;

			/// <summary>
			/// Any value other than the default counts as grayscale. The setter presses exactly one
			/// of the two buttons and writes RENDERED_COLOR on the editor's style, so Editor must
			/// be set, as AddGridItem does.
			/// </summary>
			protected override Quaratia.Platform.Drawing.ColorStyle Value {
				get {
					if (GrayscaleButton.VsE0())
						return Quaratia.Platform.Drawing.ColorStyle.Grayscale;
					return Quaratia.Platform.Drawing.ColorStyle.AppliedColor;
				}
				set {
					bool grayscale = value != default(Quaratia.Platform.Drawing.ColorStyle);
					GrayscaleButton.KsEv(grayscale);
					ColorButton.KsEv(!grayscale);
					Editor.Style.JmWf(PName.RENDERED_COLOR, grayscale ? wxDc.FxDB.bJku(207916) : wxDc.FxDB.bJku(207888), false);
				}
			}
		}

		protected partial class IconSelectorItem<T> : PropertyItem<T> {
			protected internal readonly fnH.qnx<Eff.wfO> Selector;

			public IconSelectorItem(PName prop, string title, fnH.qnx<Eff.wfO> selector) : base(prop, hVv.VV2.DT1g(title), (GnV.JnP) selector, LayoutAlignment.Near) {
				Selector = selector;
				Selector.Dsla(ApplyValue);
			}

			/// <summary>
			/// The selector's int selection becomes the value: converted for double, otherwise the
			/// boxed int is cast straight to T, which throws for types an int cannot unbox to.
			/// </summary>
			protected override T Value {
				get {
					if (typeof(T) == typeof(double))
						return (T) (object) (double) Selector.msIY();
					return (T) (object) Selector.msIY();
				}
				set {
					if (typeof(T) == typeof(double))
						Selector.JsI6((int) (double) (object) value);
					else
						Selector.JsI6((int) (object) value);
				}
			}
		}

		protected partial class ColorItem : PropertyItem<GxQJ.NxQk> {
			public readonly Wire.ColorPickerWire ColorControl;

			/// <summary>
			/// The row shows the picker's button; previews are staged while the popup is open and
			/// the edit ends when the picker reports its change.
			/// </summary>
			public ColorItem(PName prop, string title, Wire.ColorPickerWire control) : base(prop, title, (GnV.JnP) control.Editor, LayoutAlignment.Near) {
				ColorControl = control;
				ColorControl.PopupOpening += ColorControl_Opened;
				ColorControl.FillPreviewChanged += ColorControl_ColorChanged;
				ColorControl.Cancelled += ColorControl_Cancelled;
				ColorControl.Changed += Control_EditEnded;
			}

			/// <summary>
			/// The control's fill is saved, the control is loaded from the model, and the edit is
			/// started, which records the model value. The saved fill is then restored and replaces
			/// OldValue, so a cancel goes back to the color shown before the popup opened.
			/// </summary>
			private void ColorControl_Opened(object sender, EventArgs args) {
				var color = ColorControl.Fill;
				ColorControl.ApplyValue(ModelProp);
				IsEditing = true;
				ColorControl.Fill = color;
				OldValue = color;
			}

			private void ColorControl_Cancelled(object sender, EventArgs args) {
				if (IsEditing)
					RevertValue();
			}

			/// <summary>
			/// A preview of type uxQY.ExQF stages the control's current fill instead of the preview
			/// itself.
			/// </summary>
			private void ColorControl_ColorChanged(object sender, S2p.ValueEventArgs<GxQJ.NxQk> args) {
				SetPendingValue(args.Value is uxQY.ExQF ? Value : args.Value);
			}

			/// <summary>
			/// Gradient and opacity are allowed per property according to the capabilities; with no
			/// property, the previous settings stay.
			/// </summary>
			public override void SetFromProp(dxd7.PropertyValue prop, Capabilities capabilities) {
				base.SetFromProp(prop, capabilities);
				if (prop == null)
					return;
				ColorControl.AllowGradients = Quaratia.Platform.Controls.CapabilitiesHelper.SupportsGradient(capabilities, prop.Name);
				ColorControl.AllowOpacity = Quaratia.Platform.Controls.CapabilitiesHelper.SupportsAlpha(capabilities, prop.Name);
			}

			protected override GxQJ.NxQk Value {
				get {
					return ColorControl.Fill;
				}
				set {
					// The value goes through yCxE before it is shown.
					ColorControl.Fill = value.yCxE();
				}
			}
		}

		protected class DropDownItem<T> : PropertyItem<T> {
			private readonly eHJ.OHk selector;
			private readonly aHl.GHr dropDownButton;

			/// <summary>
			/// The selector is taken from the button, and any selection writes to the model at
			/// once.
			/// </summary>
			public DropDownItem(PName prop, string title, aHl.GHr button)
				: base(prop, title, (GnV.JnP) button, LayoutAlignment.Near) {
				selector = button.obu();
				selector.pCME(ApplyValue);
				dropDownButton = button;
			}

			public DropDownItem(PName prop, string title, THY.HHF control)
				: base(prop, title, control) {
				selector = control;
				selector.pCME(ApplyValue);
			}

			public DropDownItem(PName prop, string title, EHB.MHo control)
				: base(prop, title, (GnV.JnP) control, LayoutAlignment.Near) {
				selector = control;
				selector.pCME(ApplyValue);
			}

			protected override T Value {
				get {
					return (T) selector.Value;
				}
				set {
					// The value is wrapped in a new property named after PropName plus a resource
					// suffix before the selector receives it.
					selector.pCMd(dxd7.PropertyValue.Create<T>(PropName, value, PropName.ToString() + wxDc.FxDB.bJku(207986)));
				}
			}
		}

		protected class AnchorPickerItem : PropertyItem<BmV.ImageAsset> {
			private readonly y0m.v0w picker;
			private readonly CHz.iHm changeHandler;
			/// <summary>
			/// When set, zsx4 is switched off for the duration of the pick and switched back on
			/// afterwards.
			/// </summary>
			private nfA.afH info;
			/// <summary>
			/// Stored here rather than read back from the picker; the picker only mirrors it.
			/// </summary>
			private BmV.ImageAsset currentValue;

			public nfA.afH Info {
				private get {
					return info;
				}
				set {
					info = value;
				}
			}

			/// <summary>
			/// Compact rows wrap the picker in iOd.wOx; others use CreateAlignmentLayout.
			/// </summary>
			public AnchorPickerItem(PName prop, string title, global::Quaratia.SizeD size, CHz.iHm onChange = null, bool compact = false, bool wide = false)
				: base(prop, title) {
				dOs.q0z alignmentPicker = CreateAlignmentPicker(size, wide);
				picker = alignmentPicker.Qsmn;
				picker.lsmI(Picker_CheckChanged);
				alignmentPicker.OsmU.osDP(PickButton_MouseDown);
				changeHandler = onChange;
				GnV.JnP content;
				if (compact)
					content = new iOd.wOx(alignmentPicker);
				else
					content = CreateAlignmentLayout(alignmentPicker);
				SetContent(content, LayoutAlignment.FitCenter);
			}

			/// <summary>
			/// An empty pick result changes nothing; a result is shown and written to the model at
			/// once.
			/// </summary>
			private void PickButton_MouseDown(object sender, C20.a2t args) {
				if (Info != null)
					Info.zsx4(false);
				var picked = hKg.eKU.OyKP(true);
				if (Info != null)
					Info.zsx4(true);
				if (!picked.HasValue)
					return;
				Value = picked.Value;
				ApplyValue(this, EventArgs.Empty);
			}

			/// <summary>
			/// Any change of the picker's check clears the value to Empty and writes it, unless it
			/// is already Empty.
			/// </summary>
			private void Picker_CheckChanged(object sender, EventArgs args) {
				if (Value == BmV.ImageAsset.Empty)
					return;
				Value = BmV.ImageAsset.Empty;
				ApplyValue(this, EventArgs.Empty);
			}

			protected override BmV.ImageAsset Value {
				get {
					return currentValue;
				}
				// Every assignment, including those from model updates, refreshes the picker and
				// calls the optional change handler.
				set {
					currentValue = value;
					picker.csmg(currentValue);
					if (changeHandler != null)
						changeHandler.N7W(currentValue);
				}
			}
		}
	}
}
