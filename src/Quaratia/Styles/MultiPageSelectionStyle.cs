/*
 * Builds a style-editing panel out of named property editors and grouped sections.
 * RegisterProperties creates and registers one editor per PName, with RegisterProperties choosing
 * how border width is edited; the Init methods then ask CreateProperty for controls by those names
 * and wrap them in labeled groups that are added as children in call order. Some groups are kept
 * in fields (_baseStyleGroup, _alignmentGroup, _fillGroup, _borderPopup) so that SetFillOnly,
 * SetAlignmentState and the border menu handler can reach them later. Base style changes are
 * relayed to subscribers of BaseStyleChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Properties;
using Quaratia.Types;
using Quaratia.Util;
using Trex;
using Size = global::Geometry.Size2D;
using IconButton = global::sWC.MWO;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Grid = global::Quaratia.Platform.GridPanel;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Styles
{
    public class MultiPageSelectionStyle : StyleBase
    {
        private readonly double _alignmentRowHeight;
        private LabeledGroup _baseStyleGroup;
        private LabeledGroup _alignmentGroup;
        private Popup _borderPopup;
        private PropertyControl _borderVisibility;
        private LabeledGroup _fillGroup;
        private ImageControl _imageControl;
        private readonly ValuePair<string, string>[] _pageAlignments;
        private readonly ValuePair<string, string>[] _borderWidths;
        private readonly EventHandlerSet _baseStyleChangedHandlers;

        /// <summary>
        /// Lazily maps each name to a control through InitTrexProperty, so controls are created
        /// only when the sequence is enumerated, and again on each enumeration.
        /// </summary>
        protected IEnumerable<Control> GetProperties(params PName[] names)
        {
            return names.Select(InitTrexProperty);
        }

        /// <summary>
        /// Must run after InitFill, since _fillGroup is dereferenced without a null check.
        /// </summary>
        public void SetFillOnly(bool fillOnly)
        {
            // Every child except the fill group is hidden when fillOnly is true and shown when
            // false; the fill group stays visible and only its header text switches between the
            // foreground and fill labels.
            foreach (Control control in GetChildren())
            {
                if (control == _fillGroup)
                    control.Text = fillOnly ? Strings.Foreground_Label : Strings.Fill_label;
                else
                    control.Visible = !fillOnly;
            }
            // Relies on the fill group's content having a first child with at least four children;
            // items 2 and 3 are shown as alternates, so exactly one of them is visible for either
            // value of fillOnly.
            List<Control> fillItems = _fillGroup.GetContent().GetChildren().First().GetChildren().ToList();
            fillItems[2].Visible = !fillOnly;
            fillItems[3].Visible = fillOnly;
        }

        /// <summary>
        /// Safe to call before InitPageAlignment: with no alignment group yet, the call does
        /// nothing.
        /// </summary>
        public void SetAlignmentState(bool state)
        {
            if (_alignmentGroup != null)
                _alignmentGroup.GetHeader().SetChecked(state);
        }

        /// <summary>
        /// Reads the combo box from the WidgetStyle-typed property; RegisterProperties creates the
        /// ComboProperty&lt;WidgetStyle&gt; for BASE_STYLE, so this is only meaningful after that
        /// registration.
        /// </summary>
        public TextComboBox BaseStyleComboBox
        {
            get { return this.GetProperty<WidgetStyle>().ComboBox; }
        }

        /// <summary>
        /// Places the base style combo box and the caller's extra control in one vertical stack
        /// inside a divided group, and stores the group in _baseStyleGroup.
        /// </summary>
        private void InitBaseStyle(Control extra)
        {
            TextComboBox comboBox = BaseStyleComboBox;
            // The combo box is created at 140 wide during registration; here it is resized to 164
            // inside a 230-wide panel.
            comboBox.SetControlSize(ControlSize.Regular);
            comboBox.Width = 164d;

            StackPanel panel = new StackPanel(false, 0d, true, null);
            panel.Width = 230d;
            panel.SetPadding(new Thickness(15d, 0d, 0d, 16d));
            panel.SetSpacing(8d);
            panel.AddRange(new Control[] { comboBox, extra });

            LabeledGroup group = new LabeledGroup(Strings.Style_Label, null, false, false, -1d, false);
            AlignmentContainer container = new AlignmentContainer(LayoutAlignment.Fit, LayoutAlignment.Top, default(Thickness));
            container.Content = panel;
            group.SetContent(container);
            group.SetShowDivider(true);
            _baseStyleGroup = group;
            AddChild(_baseStyleGroup, true);
        }

        /// <summary>
        /// Wraps the PAGE_ALIGNMENT selector in a row of fixed height _alignmentRowHeight and
        /// content width, and keeps the group so SetAlignmentState can toggle its header checkbox.
        /// </summary>
        private void InitPageAlignment()
        {
            AlignmentContainer container = new AlignmentContainer(LayoutAlignment.Near, LayoutAlignment.Center, default(Thickness));
            container.Height = _alignmentRowHeight;
            container.Width = LayoutHelper.ContentWidth();
            container.AddChild(CreateProperty(PName.PAGE_ALIGNMENT, true, -1d), true);

            LabeledGroup group = new LabeledGroup(Strings.Page_Alignment_Label, "", false, false, 38d, false);
            group.AddContent(container);
            group.SetShowDivider(true);
            _alignmentGroup = group;
            AddChild(_alignmentGroup, true);
        }

        /// <summary>
        /// Adds the COLOR_STYLE editor as an always-expanded group; this group is not stored in a
        /// field.
        /// </summary>
        private void InitColorStyle()
        {
            AlignmentContainer container = new AlignmentContainer(LayoutAlignment.Fit, LayoutAlignment.Top, default(Thickness));
            container.Content = CreateProperty(PName.COLOR_STYLE, true, -1d);
            container.SetPadding(new Thickness(0d, 0d, 15d, 0d));

            LabeledGroup group = new LabeledGroup(Strings.Color_Style_Label, "", false, false, -1d, false);
            group.SetContent(container);
            group.SetShowDivider(true);
            group.SetExpanded(true);
            AddChild(group, true);
        }

        /// <summary>
        /// Puts border fill and width directly in the border section, while border visibility (the
        /// sides editor) is moved into a popup opened from an overflow menu button.
        /// </summary>
        private void InitBorder(bool show = true)
        {
            PropertyControl width = CreateProperty(PName.BORDER_WIDTH, true, 30d);
            PropertyControl fill = CreateProperty(PName.BORDER_FILL, true, -1d);
            _borderVisibility = CreateProperty(PName.BORDER_VISIBILITY, true, -1d);

            IconButton menuButton = new IconButton(Icons.overflow_icon, Size.Empty, false, false, null);
            menuButton.SetFocusable(false);
            Size buttonSize = new Size(20d, 20d);
            // The 20 by 20 button size is passed through ScaleSize before being assigned to the
            // button.
            ScaleSize(buttonSize);
            menuButton.Size = buttonSize;
            menuButton.ToolTip = Strings.More_Options_Tooltip;
            menuButton.AddClickHandler(OnBorderMenuClick);

            AlignmentContainer popupContent = new AlignmentContainer(LayoutAlignment.Far, LayoutAlignment.Far, default(Thickness));
            popupContent.HorizontalAlignment = LayoutAlignment.Fit;
            popupContent.VerticalAlignment = LayoutAlignment.Fit;

            Grid grid = new Grid();
            grid.Width = 120d;
            grid.SetColumns(new[] { GridSizing.GridSize.Star });
            grid.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            grid.SetPadding(new Thickness(16d, 12d, 16d, 22d));
            grid.SetRowSpacing(16d);

            Label header = new Label(Strings.Border_Line_label.ToUpper(), DefaultTheme.Current.GetSectionHeaderFont(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            StackPanel sides = new StackPanel(true, 10d, true, null);
            Label sidesLabel = new Label(Strings.Border_Sides_Label, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            sides.AddRange(new Control[] { sidesLabel, _borderVisibility });
            grid.AddRange(new Control[] { header, sides });
            popupContent.AddChild(grid, true);

            Popup popup = new Popup(true);
            popup.SetStaysOpen(true);
            popup.SetAnchor(menuButton);
            // Offsetting by the button height anchors the popup's top edge at the bottom of the
            // menu button, so it opens just below it.
            popup.SetOffset(new Point(0d, menuButton.Height));
            popup.SetContent(popupContent);
            // Kept in a field so OnBorderMenuClick can show the same popup on each click.
            _borderPopup = popup;

            Control section = LayoutHelper.BorderSection(fill, width, menuButton, null, null);
            AddChild(section, true);
        }

        /// <summary>
        /// Requires InitBorder to have run first, since _borderPopup is used without a null check;
        /// the popup opens only when the panel is interactive and the popup reports it can show.
        /// </summary>
        private void OnBorderMenuClick(object sender, EventArgs e)
        {
            if (IsInteractive() && _borderPopup.CanShow())
                _borderPopup.Show();
        }

        private void InitShadow(bool expanded = true)
        {
            LabeledGroup group = LayoutHelper.Section(Strings.Shadow_Label, "", CreateProperty(PName.OUTER_SHADOW, true, -1d), null);
            group.SetExpanded(expanded);
            AddChild(group, true);
        }

        /// <summary>
        /// When InitImageControl has already run, the image popup is filled with the image panel
        /// first so the fill section receives a ready image control; with no image control, null is
        /// passed to FillSection.
        /// </summary>
        private void InitFill(bool expanded = true, bool showDivider = false, bool showFillLabel = false)
        {
            if (_imageControl != null)
                _imageControl.GetPopup().SetContent(CreateImagePanel(_imageControl.GetPopup()));

            Label fillLabel = null;
            if (showFillLabel)
            {
                fillLabel = new Label(Strings.Fill_Color_Label, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
                // The optional color label is fixed at 117 wide and uses the theme's other font.
                fillLabel.Width = 117d;
                fillLabel.Font = DefaultTheme.Current.GetOtherFont();
            }

            LabeledGroup fillGroup = LayoutHelper.FillSection(Strings.Fill_label, "", CreateProperty(PName.FILL, true, -1d), _imageControl, fillLabel);
            fillGroup.SetExpanded(expanded);
            fillGroup.SetShowDivider(showDivider);
            AddChild(fillGroup, true);
            // Stored after AddChild so SetFillOnly can find this group among the children and
            // restyle it.
            _fillGroup = fillGroup;
        }

        private void InitImageControl()
        {
            Popup popup = new Popup(true);
            popup.SetStaysOpen(true);
            // The popup is created with StaysOpen set and empty, and is filled later by InitFill
            // through CreateImagePanel.
            _imageControl = new ImageControl(Icons.image_fill, popup, ControlSize.RegularWide, ControlContext.Panel, "", false);
        }

        private StackPanel CreateImagePanel(Popup popup = null)
        {
            // The cast assumes IMAGE was registered as a NavigateImageProperty, as
            // RegisterProperties does; the popup is handed to it through Info.
            NavigateImageProperty image = (NavigateImageProperty)CreateProperty(PName.IMAGE, true, -1d);
            image.Info = popup;
            return LayoutHelper.ImagePanel(image, CreateProperty(PName.IMAGE_ALIGNMENT, true, -1d), CreateProperty(PName.IMAGE_REPEAT, true, 144d));
        }

        /// <summary>
        /// Registers every editor the Init methods later look up by name; multiple is passed to the
        /// base style combo and the BoolProperty, and borderWidthList picks the border width
        /// editor.
        /// </summary>
        private void RegisterProperties(bool multiple, bool borderWidthList)
        {
            ComboProperty<WidgetStyle> baseStyle = new ComboProperty<WidgetStyle>(PName.BASE_STYLE, Strings.Base_Style_Label, CreateComboBox(null, 140d, true), multiple, LayoutAlignment.Near);
            // Base style changes are forwarded through OnBaseStyleChanged to BaseStyleChanged
            // subscribers.
            baseStyle.AddValueChanged(OnBaseStyleChanged);
            AddProperty(baseStyle);

            IconSelectorProperty<LayoutAlignment> pageAlignment = this.CreateSelector<LayoutAlignment>(PName.PAGE_ALIGNMENT, "", _pageAlignments);
            pageAlignment.Selector.SetControlContext(ControlContext.AlignmentControl);
            // The selector and each of its buttons get the alignment control context so they all
            // render in the same style.
            pageAlignment.Selector.GetButtons().ForEach(button => button.SetControlContext(ControlContext.AlignmentControl));
            AddProperty(pageAlignment);

            AddColorProperty(PName.FILL, "", "");
            // Must come before the IMAGE property is built, since that property receives
            // _imageControl.
            InitImageControl();
            AddProperty(new NavigateImageProperty(PName.IMAGE, Strings.Select_image_Label, new Size(190d, 108d), _imageControl, true, true));

            ImageOptions imageOptions = new ImageOptions();
            AddProperty(new AlignmentProperty(PName.IMAGE_ALIGNMENT, Strings.Image_Alignment_Label, imageOptions.AlignmentItems));
            AddProperty(new EnumComboProperty<ImageRepeat>(PName.IMAGE_REPEAT, Strings.Image_Repeat_Label, imageOptions.RepeatItems, imageOptions.RepeatIcons, 72d, LayoutAlignment.Near));
            AddProperty(new BoolProperty(multiple));

            TextComboBox valueBox = CreateTextComboBox(140d, GetDefaultItems(), ControlContext.Form, true, false);
            // Indeterminate values show as empty text; otherwise the value is formatted through
            // ValueFormat.
            AddProperty(CreateTextProperty<string>(PName.OPACITY, "", valueBox,
                prop => prop.Indeterminate ? "" : ValueFormat.Format(prop.Value),
                (prop, text) =>
                {
                    // Text that fails validation leaves the value unchanged, yet the callback
                    // still returns true.
                    if (InputValidator.IsValid(text))
                        prop.Value = ValueFormat.Parse(text);
                    return true;
                },
                72d, LayoutAlignment.Near));

            // With borderWidthList true, border width is chosen from the fixed _borderWidths
            // choices; with false it is a free 72-wide number field labeled Width.
            if (borderWidthList)
                AddProperty(this.CreateSelector<double>(PName.BORDER_WIDTH, "", _borderWidths));
            else
                AddProperty(new NumberProperty(PName.BORDER_WIDTH, Strings.Width, false, 72d));

            AddProperty(this.CreateSidesProperty<Position>(PName.BORDER_VISIBILITY, "", "", ControlSize.Regular));
            AddProperty(new NumberProperty(PName.CORNER_RADIUS, "", false, 72d));
            AddProperty(this.CreateSidesProperty<Position>(PName.CORNER_VISIBILITY, "", "", ControlSize.Regular));
            AddColorProperty(PName.BORDER_FILL, "", "");
            AddProperty(new CalculatedProperty<Shadow>(PName.OUTER_SHADOW, Strings.Outer_Shadow_Label, new ShadowControl(PName.OUTER_SHADOW, true, null)));
        }

        private void AddColorProperty(PName name, string label, string key)
        {
            AddProperty(CreateColorProperty(name, label, key));
        }

        private void AddSelectorProperty<T>(PName name, string label, ItemCollection<IconButton> items)
        {
            AddProperty(new IconSelectorProperty<T>(name, label, items));
        }

        /// <summary>
        /// Handlers are stored in _baseStyleChangedHandlers rather than a plain delegate field.
        /// </summary>
        public event EventHandler BaseStyleChanged
        {
            add { _baseStyleChangedHandlers.Add(value, true); }
            remove { _baseStyleChangedHandlers.Remove(value); }
        }

        private void OnBaseStyleChanged(object sender, EventArgs e)
        {
            // The sender passed on is the one raising the value change, here the base style
            // property, not this panel.
            _baseStyleChangedHandlers.Raise(sender, e);
        }

        /// <summary>
        /// Creates the named control with false as the second argument, unlike the Init methods,
        /// which all pass true, and with -1 as the width argument.
        /// </summary>
        private PropertyControl InitTrexProperty(PName name)
        {
            return CreateProperty(name, false, -1d);
        }
    }
}
