/*
 * Builds a property panel for styling an image. It registers grid items for base style, page
 * alignment, fill, image, color style, opacity, border, corner and shadow, then wraps them into
 * collapsible sections and rows, which are added to the panel in call order. The section builders
 * fetch items back through FindGridItem, so the items must be registered first. The image fill
 * button made during item registration is shared by the image item and the fill section, which
 * later puts the image form into that button's popup. SetFillOnly and SetPageAlignmentVisible
 * adjust visibility afterwards, and BaseStyleChanged is relayed through a private handler list.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;

namespace S4S
{
    public class ImageStyleInspector : PropertyPanels.PropertiesEditor
    {
        #region Fields
        /// <summary>
        /// Height of the page alignment row, set to 38 in the constructor.
        /// </summary>
        private readonly double rowHeight;
        /// <summary>
        /// Stays null when the constructor gets no style toolbar, because AddBaseStyleSection is
        /// then skipped.
        /// </summary>
        private global::Quaratia.Platform.CollapsibleHeaderPanel baseStyleSection;
        /// <summary>
        /// Assigned by AddPageAlignmentSection. SetPageAlignmentVisible still checks it for null
        /// before use.
        /// </summary>
        private global::Quaratia.Platform.CollapsibleHeaderPanel pageAlignmentSection;
        /// <summary>
        /// Popup holding the border visibility dropdown. It is anchored to the overflow button in
        /// the border row and shown by OnBorderOptionsClick.
        /// </summary>
        private nfA.afH borderOptionsPopup;
        /// <summary>
        /// This item is placed in the border options popup, not in the visible border row.
        /// </summary>
        private PropertyPanels.PropertiesEditor.GridItem borderVisibilityItem;
        /// <summary>
        /// Set by AddFillSection. SetFillOnly matches panel children against it and reaches into
        /// its inner controls.
        /// </summary>
        private global::Quaratia.Platform.CollapsibleHeaderPanel fillSection;
        /// <summary>
        /// Created inside AddItems by CreateImageFillButton, before the IMAGE item that takes it.
        /// AddFillSection later fills its popup.
        /// </summary>
        private CHz.iHm imageFillButton;
        private readonly ValueTypes.ValuePair<string, string>[] pageAlignmentOptions;
        private readonly ValueTypes.ValuePair<string, string>[] borderWidthOptions;
        /// <summary>
        /// Backing list for the BaseStyleChanged event. OnBaseStyleChanged raises it.
        /// </summary>
        private readonly rVz.qVm baseStyleChangedHandlers;
        #endregion

        /// <summary>
        /// The items are made first, since the sections look them up and the fill section needs
        /// the image fill button. The base style section holds the style toolbar, so it is left
        /// out when no toolbar is given.
        /// </summary>
        public ImageStyleInspector(bool enabled, hqn.Iqf styleToolbar)
            : base(ControlSize.Regular)
        {
            rowHeight = 38d;
            // The option lists pair an icon name with a tooltip key; those strings are hidden in
            // this build and not recovered, so the lists stay empty.
            pageAlignmentOptions = new ValueTypes.ValuePair<string, string>[0];
            borderWidthOptions = new ValueTypes.ValuePair<string, string>[0];
            baseStyleChangedHandlers = new rVz.qVm();
            // Passing false selects the numeric border width entry rather than the icon selector
            // built from borderWidthOptions.
            AddItems(enabled, false);
            if (styleToolbar != null)
                AddBaseStyleSection(styleToolbar);
            AddPageAlignmentSection();
            AddColorStyleSection();
            AddBorderSection();
            AddShadowSection();
            // The fill section is built last. It relies on imageFillButton, which AddItems
            // created, and it assigns fillSection.
            AddFillSection();
        }

        /// <summary>
        /// Maps each name through CreateItem to its registered grid item. Unlike the section
        /// builders, this calls FindGridItem with false as its second argument.
        /// </summary>
        protected IEnumerable<GnV.JnP> CreateItems(params PName[] names)
        {
            return Wgh.zgc.Select(names, new YgM.igb<PName, PropertyPanels.PropertiesEditor.GridItem>(CreateItem));
        }

        /// <summary>
        /// In fill-only mode, every panel child except the fill section is hidden, and the fill
        /// section gets a different title. Inside the fill section's first inner control, the part
        /// at index 3 is shown and the part at index 2 is hidden. Passing false reverses all of
        /// this.
        /// </summary>
        public void SetFillOnly(bool fillOnly)
        {
            foreach (GnV.JnP child in rs7e())
            {
                if (ReferenceEquals(child, fillSection))
                {
                    child.Text = fillOnly
                        ? hVv.VV2.DT1g(wxDc.FxDB.bJku(139314))
                        : hVv.VV2.DT1g(wxDc.FxDB.bJku(55038));
                }
                else
                {
                    child.Visible = !fillOnly;
                }

                // The list index requires the first inner control of the fill section to have at
                // least four children. Otherwise indexing throws.
                List<GnV.JnP> fillParts = Wgh.zgc.ITqD<GnV.JnP>(Wgh.zgc.First<GnV.JnP>(fillSection.GEZ().rs7e()).rs7e());
                fillParts[2].Visible = !fillOnly;
                fillParts[3].Visible = fillOnly;
            }
        }

        /// <summary>
        /// Does nothing when the page alignment section was never created.
        /// </summary>
        public void SetPageAlignmentVisible(bool visible)
        {
            if (pageAlignmentSection != null)
                pageAlignmentSection.nEE().SetActive(visible);
        }

        /// <summary>
        /// Looks up the registered style combo item and returns its combo control.
        /// AddBaseStyleSection resizes that same control.
        /// </summary>
        public Qf6.QfZ BaseStyleControl => GetStyleItem<Rxx1.cxx5>().Combo;

        public event EventHandler BaseStyleChanged
        {
            // Handlers are stored in baseStyleChangedHandlers and invoked from OnBaseStyleChanged.
            add { baseStyleChangedHandlers.Add(value, true); }
            remove { baseStyleChangedHandlers.Remove(value); }
        }

        #region Base Style

        /// <summary>
        /// Stacks the base style combo above the caller's toolbar control inside a non-collapsed
        /// header panel. The combo is narrowed to 164 so it fits the 230-wide stack.
        /// </summary>
        private void AddBaseStyleSection(GnV.JnP extraControl)
        {
            Qf6.QfZ baseStyle = BaseStyleControl;
            baseStyle.ksk8(ControlSize.Regular);
            baseStyle.Width = 164d;

            var stack = new VnM.jni(false, 0d, true, null);
            stack.Width = 230d;
            stack.Margin = new global::Quaratia.RectD(15d, 0d, 0d, 16d);
            stack.zsCZ(8d);
            stack.AddControls(new GnV.JnP[] { baseStyle, extraControl });

            var section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(139330)), null, false, false, -1d, false);
            var layout = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Fit, default(global::Quaratia.RectD));
            layout.Content = stack;
            section.PEC(layout);
            section.kEc(true);
            baseStyleSection = section;

            AddControl(baseStyleSection, true);
        }

        #endregion

        #region Page Alignment

        /// <summary>
        /// Places the page alignment selector in a fixed-height row (rowHeight, 38). The header
        /// panel receives the same 38 as its numeric argument.
        /// </summary>
        private void AddPageAlignmentSection()
        {
            var layout = new Tto.JnPProvider(LayoutAlignment.Near, LayoutAlignment.Center, default(global::Quaratia.RectD));
            layout.Height = rowHeight;
            layout.Width = wuW.NuD.WtIj();
            layout.AddControl(FindGridItem(PName.PAGE_ALIGNMENT, true, -1d), true);

            var section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(139354)), wxDc.FxDB.bJku(139378), false, false, 38d, false);
            section.nEI(layout);
            section.kEc(true);
            pageAlignmentSection = section;

            AddControl(pageAlignmentSection, true);
        }

        #endregion

        #region Color Style

        /// <summary>
        /// The color style item fills the section's width, with a right margin of 15.
        /// </summary>
        private void AddColorStyleSection()
        {
            var layout = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Fit, default(global::Quaratia.RectD));
            layout.Content = FindGridItem(PName.COLOR_STYLE, true, -1d);
            layout.Margin = new global::Quaratia.RectD(0d, 0d, 15d, 0d);

            var section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(139408)), wxDc.FxDB.bJku(139442), false, false, -1d, false);
            section.PEC(layout);
            section.kEc(true);
            section.PEF(true);

            AddControl(section, true);
        }

        #endregion

        #region Border

        /// <summary>
        /// Builds one row holding the border fill item, the border width item (requested at 30
        /// wide) and a 20 by 20 overflow button. The button opens a popup with the border
        /// visibility dropdown. The row is added directly, not inside a header section.
        /// </summary>
        private void AddBorderSection(bool expanded = true)
        {
            PropertyPanels.PropertiesEditor.GridItem borderWidthItem = FindGridItem(PName.BORDER_WIDTH, true, 30d);
            PropertyPanels.PropertiesEditor.GridItem borderFillItem = FindGridItem(PName.BORDER_FILL, true, -1d);
            borderVisibilityItem = FindGridItem(PName.BORDER_VISIBILITY, true, -1d);

            var optionsButton = new Eff.wfO(uvO.Hv0.overflow_icon, global::Quaratia.SizeD.Zero, false, false, null);
            optionsButton.esGr(false);
            var buttonSize = new global::Quaratia.SizeD(20d, 20d);
            MinimumSize = buttonSize;
            optionsButton.Size = buttonSize;
            optionsButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(64072));
            optionsButton.osDP(new EventHandler<C20.a2t>(OnBorderOptionsClick));

            var popupLayout = new Tto.JnPProvider(LayoutAlignment.Far, LayoutAlignment.Far, default(global::Quaratia.RectD));
            popupLayout.HorizontalAlignment = LayoutAlignment.Fit;
            popupLayout.VerticalAlignment = LayoutAlignment.Fit;

            // A single-column grid with two fit-height rows: the uppercase title, then the
            // visibility label beside its dropdown.
            var popupContent = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            popupContent.Width = 120d;
            popupContent.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            popupContent.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            popupContent.Margin = new global::Quaratia.RectD(16d, 12d, 16d, 22d);
            popupContent.NshR(16d);

            var title = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(64114)).ToUpper(), norratra.HtN.Current.xvNC(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            var visibilityStack = new VnM.jni(true, 10d, true, null);
            var visibilityLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(64146)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            visibilityStack.AddControls(new GnV.JnP[] { visibilityLabel, borderVisibilityItem });
            popupContent.AddControls(new GnV.JnP[] { title, visibilityStack });
            popupLayout.AddControl(popupContent, true);

            var popup = new nfA.afH(true);
            popup.WsxL(true);
            popup.qsxc(optionsButton);
            // Offsets the popup downward by the button's height (20 here), relative to the button
            // set as its anchor.
            popup.ssxQ(new global::Geometry.Vector2D(0d, optionsButton.Height));
            popup.fsxn(popupLayout);
            borderOptionsPopup = popup;

            GnV.JnP borderRow = wuW.NuD.TtIa(borderFillItem, borderWidthItem, optionsButton, null, null);
            AddControl(borderRow, true);
        }

        /// <summary>
        /// Opens the border popup only when this panel is effectively active and the popup's Isx0
        /// check passes. Otherwise the click is ignored.
        /// </summary>
        private void OnBorderOptionsClick(object sender, EventArgs e)
        {
            if (IsEffectivelyActive() && borderOptionsPopup.Isx0())
                borderOptionsPopup.Show();
        }

        #endregion

        #region Shadow

        /// <summary>
        /// The header panel wraps the outer shadow item and starts in the given expanded state.
        /// </summary>
        private void AddShadowSection(bool expanded = true)
        {
            global::Quaratia.Platform.CollapsibleHeaderPanel section = wuW.NuD.VtIO(hVv.VV2.DT1g(wxDc.FxDB.bJku(63978)), wxDc.FxDB.bJku(37190), FindGridItem(PName.OUTER_SHADOW, true, -1d), null);
            section.PEF(expanded);
            AddControl(section, true);
        }

        #endregion

        #region Fill

        /// <summary>
        /// The constructor uses the defaults: expanded, not separated and without the hint label.
        /// The title set here is the same one SetFillOnly restores when fill-only mode is turned
        /// off.
        /// </summary>
        private void AddFillSection(bool expanded = true, bool separated = false, bool withHint = false)
        {
            // Puts the image form (image picker, alignment, repeat) into the image fill button's
            // popup. The same popup object is also passed to CreateImageForm.
            if (imageFillButton != null)
                imageFillButton.A7h().fsxn(CreateImageForm(imageFillButton.A7h()));

            V0H.TextLabel hint = null;
            if (withHint)
            {
                hint = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(139468)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
                hint.Width = 117d;
                hint.Font = norratra.HtN.Current.ovNQ();
            }

            // The fill item, image fill button and optional hint are combined into one section.
            // The hint is null unless withHint is true.
            global::Quaratia.Platform.CollapsibleHeaderPanel section = wuW.NuD.ptIB(hVv.VV2.DT1g(wxDc.FxDB.bJku(55038)), wxDc.FxDB.bJku(55050), FindGridItem(PName.FILL, true, -1d), imageFillButton, hint);
            section.PEF(expanded);
            section.kEc(separated);
            AddControl(section, true);
            fillSection = section;
        }

        /// <summary>
        /// The popup given to the button starts empty. AddFillSection supplies its content later.
        /// </summary>
        private void CreateImageFillButton()
        {
            var popup = new nfA.afH(true);
            popup.WsxL(true);
            imageFillButton = new CHz.iHm(uvO.Hv0.image_fill, popup, ControlSize.RegularWide, ControlContext.Panel, "", false);
        }

        private VnM.jni CreateImageForm(nfA.afH popup = null)
        {
            // The cast holds because AddItems registers PName.IMAGE as an AnchorPickerItem. The
            // popup is stored on the item's Info.
            var imageItem = (PropertyPanels.PropertiesEditor.AnchorPickerItem)FindGridItem(PName.IMAGE, true, -1d);
            imageItem.Info = popup;
            return wuW.NuD.AtIu(imageItem, FindGridItem(PName.IMAGE_ALIGNMENT, true, -1d), FindGridItem(PName.IMAGE_REPEAT, true, 144d));
        }

        #endregion

        #region Items

        /// <summary>
        /// Registers every item that the section builders later look up by name. The base style
        /// combo's ManageStylesClicked is routed to OnBaseStyleChanged.
        /// </summary>
        private void AddItems(bool enabled, bool borderWidthDropdown)
        {
            var baseStyleItem = new PropertyPanels.PropertiesEditor.StyleComboItem<Rxx1.cxx5>(PName.BASE_STYLE, hVv.VV2.DT1g(wxDc.FxDB.bJku(139596)), PropertyPanels.PropertiesEditor.CreateEditableCombo(null, 140d, true), enabled, LayoutAlignment.Near);
            baseStyleItem.ManageStylesClicked += OnBaseStyleChanged;
            AddGridItem(baseStyleItem);

            // The page alignment selector is built from pageAlignmentOptions. The AlignmentControl
            // context is applied to the selector and to each button it returns.
            PropertyPanels.PropertiesEditor.IconSelectorItem<LayoutAlignment> pageAlignmentItem = this.CreateIconSelectorItem<LayoutAlignment>(PName.PAGE_ALIGNMENT, wxDc.FxDB.bJku(139620), pageAlignmentOptions);
            pageAlignmentItem.Selector.Rslt(ControlContext.AlignmentControl);
            Wgh.zgc.IT4E<Eff.wfO>(pageAlignmentItem.Selector.AsI5(), button => button.msQ7(ControlContext.AlignmentControl));
            AddGridItem(pageAlignmentItem);

            AddFillItem(PName.FILL, wxDc.FxDB.bJku(139644), wxDc.FxDB.bJku(138150));
            // The fill button must exist before the IMAGE anchor picker item below, which receives
            // it.
            CreateImageFillButton();
            AddGridItem(new PropertyPanels.PropertiesEditor.AnchorPickerItem(PName.IMAGE, hVv.VV2.DT1g(wxDc.FxDB.bJku(85148)), new global::Quaratia.SizeD(190d, 108d), imageFillButton, true, true));

            // One repeat selector supplies both the alignment preview icon and the repeat
            // dropdown, so the two items share its controls.
            var imageOptions = new BackgroundImage.ImageRepeatSelector();
            AddGridItem(new PropertyPanels.PropertiesEditor.AlignmentItem(PName.IMAGE_ALIGNMENT, hVv.VV2.DT1g(wxDc.FxDB.bJku(139658)), imageOptions.PreviewIcon));
            AddGridItem(new PropertyPanels.PropertiesEditor.ComboItem<ImageRepeat>(PName.IMAGE_REPEAT, hVv.VV2.DT1g(wxDc.FxDB.bJku(139684)), imageOptions.RepeatDropdown, imageOptions.RepeatValues, 72d, LayoutAlignment.Near));
            AddGridItem(new PropertyPanels.PropertiesEditor.ColorStyleItem(enabled));

            // Opacity uses a font-size style combo as a text box. Indeterminate values display as
            // an empty string.
            Qf6.QfZ textControl = PropertyPanels.PropertiesEditor.CreateFontSizeCombo(140d, PropertyPanels.PropertiesEditor.GlobalControlSize, ControlContext.Form, true, false);
            AddGridItem(PropertyPanels.PropertiesEditor.CreateComboItem<string>(
                PName.OPACITY,
                wxDc.FxDB.bJku(56738),
                textControl,
                prop => prop.Indeterminate ? "" : pxAF.gxAJ.Em5H(prop.Value),
                (prop, text) =>
                {
                    // Empty text leaves the value unchanged. For example, clearing the box writes
                    // nothing. The setter returns true in both cases.
                    if (global::MelsaVan.StringExtensions.IsNotEmpty(text))
                        prop.Value = pxAF.gxAJ.Jm5F(text);
                    return true;
                },
                72d,
                LayoutAlignment.Near));

            // Both branches register PName.BORDER_WIDTH, so exactly one border width item exists
            // for AddBorderSection to find.
            if (borderWidthDropdown)
                AddGridItem(this.CreateIconSelectorItem<double>(PName.BORDER_WIDTH, wxDc.FxDB.bJku(139700), borderWidthOptions));
            else
                AddGridItem(new PropertyPanels.PropertiesEditor.NumberItem(PName.BORDER_WIDTH, hVv.VV2.DT1g(wxDc.FxDB.bJku(139700)), false, 72d));

            AddGridItem(CreateDropDownItem<Position>(PName.BORDER_VISIBILITY, wxDc.FxDB.bJku(138714), wxDc.FxDB.bJku(139724), ControlSize.Regular));
            // The corner radius item has an empty label.
            AddGridItem(new PropertyPanels.PropertiesEditor.NumberItem(PName.CORNER_RADIUS, "", false, 72d));
            AddGridItem(CreateDropDownItem<Position>(PName.CORNER_VISIBILITY, wxDc.FxDB.bJku(138776), wxDc.FxDB.bJku(138814), ControlSize.Regular));
            AddFillItem(PName.BORDER_FILL, wxDc.FxDB.bJku(37228), wxDc.FxDB.bJku(138276));
            AddGridItem(new PropertyPanels.PropertiesEditor.DropDownItem<Uxqk.uxqN>(PName.OUTER_SHADOW, hVv.VV2.DT1g(wxDc.FxDB.bJku(37162)), new cH0.yHt(PName.OUTER_SHADOW, true, null)));
        }

        private void AddFillItem(PName name, string label, string key)
        {
            AddGridItem(CreateColorItem(name, label, key));
        }

        private void AddDropdownItem<T>(PName name, string label, fnH.qnx<Eff.wfO> options)
        {
            AddGridItem(new PropertyPanels.PropertiesEditor.IconSelectorItem<T>(name, label, options));
        }

        /// <summary>
        /// Forwards the sender and arguments unchanged to every handler subscribed through
        /// BaseStyleChanged.
        /// </summary>
        private void OnBaseStyleChanged(object sender, EventArgs e)
        {
            baseStyleChangedHandlers.Raise(sender, e);
        }

        /// <summary>
        /// Adapter used by CreateItems for name lookup.
        /// </summary>
        private PropertyPanels.PropertiesEditor.GridItem CreateItem(PName name)
        {
            return FindGridItem(name, false, -1d);
        }

        #endregion
    }
}
