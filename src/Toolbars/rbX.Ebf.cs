/*
 * A horizontal style toolbar that builds its controls once and then moves three groups between the
 * bar and a popup as the host window is resized. InitializeControls lays out every panel in a
 * fixed order, records each movable panel's child index, and derives three width thresholds from
 * the laid-out positions. UpdateOverflow compares the host window width against those thresholds,
 * moving the alignment panel, the text decoration panel and the visibility panel into or out of
 * overflowPanel and showing the more button whenever the alignment panel has left the bar.
 * Clicking the more button shows overflowPanel in a popup that is created on first use and reused
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Toolbars
{
    public class StyleToolbar : QuaratiaPresenter
    {
        /// <summary>
        /// Resized in UpdateOverflow to 150 or 130 depending on how much room the rest of the bar
        /// leaves.
        /// </summary>
        private ComboBoxView baseStyleComboBox;

        /// <summary>
        /// Becomes visible only while the alignment panel sits in the overflow panel, and its
        /// checked state mirrors whether the overflow popup is showing.
        /// </summary>
        private ToolbarButton moreButton;

        /// <summary>
        /// Holds whichever panels do not fit on the bar; it starts with two 9-wide spacers, so
        /// index 1 is the slot just after the leading spacer.
        /// </summary>
        private TileLayoutPanel overflowPanel;

        /// <summary>
        /// Stays null until the more button is first clicked; after that the same popup is reused.
        /// </summary>
        private ToolWindowStartPanel overflowPopup;

        /// <summary>
        /// Re-entrancy guard: while true, UpdateOverflow returns at once, so child moves made
        /// during construction or during an update cannot start a nested update.
        /// </summary>
        private bool isArranging;

        private ViewElement visibilityPanel;

        private ViewElement alignmentPanel;

        private ViewElement alignmentSeparator;

        private ViewElement textDecorationPanel;

        private ViewElement textDecorationSeparator;

        private ViewElement fontPanel;

        private ViewElement trailingSpacer;

        /// <summary>
        /// Positions recorded while every panel is in its full-width place, so a panel that comes
        /// back from the overflow panel is inserted where it started.
        /// </summary>
        private Int32 alignmentPanelIndex;

        private Int32 textDecorationPanelIndex;

        private Int32 visibilityPanelIndex;

        /// <summary>
        /// Width thresholds compared against the host window width. Above fullWidth everything
        /// stays on the bar, above reducedWidth the text decoration panel stays, and above
        /// minimalWidth the visibility panel stays.
        /// </summary>
        private Double fullWidth;

        private Double reducedWidth;

        private Double minimalWidth;

        public static readonly Point NoOffset = new Point(0.0, 0.0);

        public TreeUpdater VisibilityToggle;

        private ComboBoxView fontFamilyComboBox;

        /// <summary>
        /// A new value on every read, so a caller that edits the returned margin does not affect
        /// other controls.
        /// </summary>
        private Thickness ControlMargin
        {
            get { return new Thickness(0.0, 5.0, 0.0, 5.0); }
        }

        /// <summary>
        /// Focuses the font family box only when it can take focus; fontFamilyComboBox is assigned
        /// in CreateFontPanel, so this handler relies on the controls already being built.
        /// </summary>
        private void OnFocusFontFamily(Object sender, EventArgs e)
        {
            if (fontFamilyComboBox.CanFocus())
            {
                fontFamilyComboBox.Focus();
            }
        }

        /// <summary>
        /// Opens the overflow popup under the more button. It creates the popup on the first click
        /// and returns early if the popup is already open.
        /// </summary>
        private void OnMoreButtonClicked(Object sender, MoreButtonClickedEventArgs e)
        {
            if (overflowPopup == null)
            {
                ToolWindowStartPanel popup = new ToolWindowStartPanel(false);
                popup.SetContent(overflowPanel);
                popup.AutoClose = true;
                popup.SetCloseOnClickOutside(true);
                overflowPopup = popup;
                overflowPopup.AddVisibleChangedHandler(OnOverflowPopupVisibleChanged);
            }
            else if (!overflowPopup.IsClosed())
            {
                return;
            }
            // The overflow panel takes the toolbar's height so the moved panels line up as they do
            // on the bar.
            overflowPopup.SetPlacementTarget(moreButton);
            overflowPanel.Height = Height;
            IPopupService popupService = AppServices.GetPopupService();
            // Right-aligns the popup with the more button: with a 20-wide button, a 300-wide popup
            // and no right padding, x = 20 - 300 - 0 = -280, so the popup extends leftwards from
            // the button's right edge.
            Double x = moreButton.Width - overflowPopup.GetDesiredSize().Width - moreButton.GetPadding().Right;
            // Places the popup just below the button, shifted by the toolbar's bottom padding
            // minus the button's own bottom padding, so it starts at the bar's lower edge.
            Double y = moreButton.Height + GetPadding().Bottom - moreButton.GetPadding().Bottom;
            popupService.ShowPopup(overflowPopup, moreButton.PointToScreen(new Point(x, y)), null);
        }

        /// <summary>
        /// Keeps the more button's checked state in step with the popup, including when the popup
        /// closes itself on an outside click.
        /// </summary>
        private void OnOverflowPopupVisibleChanged(Object sender, EventArgs e)
        {
            moreButton.SetChecked(((ToolWindowStartPanel)sender).Visible);
        }

        /// <summary>
        /// Each of the three blocks below moves a single panel, so a panel is either on the bar or
        /// in the overflow panel, and the Contains checks make repeated calls at the same width do
        /// nothing. For example, with thresholds 1000, 825 and 725, a width of 900 moves only the
        /// alignment panel out and shows the more button.
        /// </summary>
        internal void UpdateOverflow()
        {
            // Also skips the update when there is no host yet, because there is no window width to
            // measure against.
            if (isArranging || Host == null)
            {
                return;
            }
            isArranging = true;
            Size hostSize = Host.GetWindowSize();
            Double availableWidth = hostSize.Width;

            // The strict greater-than means a width exactly equal to a threshold counts as too
            // narrow.
            if (availableWidth > fullWidth)
            {
                if (!GetChildren().Contains(alignmentPanel))
                {
                    overflowPanel.RemoveChild(alignmentPanel);
                    InsertChild(alignmentPanelIndex, alignmentPanel, true);
                }
                moreButton.Visible = false;
                alignmentSeparator.Visible = true;
            }
            else
            {
                if (!overflowPanel.GetChildren().Contains(alignmentPanel))
                {
                    RemoveChild(alignmentPanel);
                    // Inserted at index 1, just after the leading spacer, so the alignment panel
                    // comes first in the overflow panel.
                    overflowPanel.InsertChild(1, alignmentPanel, true);
                }
                moreButton.Visible = true;
                alignmentSeparator.Visible = false;
            }

            if (availableWidth > reducedWidth)
            {
                if (!fontPanel.GetChildren().Contains(textDecorationPanel))
                {
                    overflowPanel.RemoveChild(textDecorationPanel);
                    fontPanel.InsertChild(textDecorationPanelIndex, textDecorationPanel, true);
                }
                // The thin separator inside the decoration panel is shown only while the panel
                // sits in the overflow panel.
                textDecorationSeparator.Visible = false;
            }
            else
            {
                if (!overflowPanel.GetChildren().Contains(textDecorationPanel))
                {
                    // Also inserted at index 1. When the alignment panel has just been moved out
                    // in the same call, the decoration panel lands before it and pushes it to
                    // index 2.
                    overflowPanel.InsertChild(1, textDecorationPanel, true);
                }
                textDecorationSeparator.Visible = true;
            }

            if (availableWidth > minimalWidth)
            {
                if (!GetChildren().Contains(visibilityPanel))
                {
                    overflowPanel.RemoveChild(visibilityPanel);
                    // visibilityPanelIndex was recorded with the alignment panel still on the bar.
                    // While the more button is visible the alignment panel is in the overflow
                    // panel, so one fewer child precedes this slot and the index is reduced by
                    // one.
                    InsertChild(visibilityPanelIndex - (moreButton.Visible ? 1 : 0), visibilityPanel, true);
                }
            }
            else
            {
                if (!overflowPanel.GetChildren().Contains(visibilityPanel))
                {
                    RemoveChild(visibilityPanel);
                    // Index 3 follows the leading spacer and the two panels moved out at the
                    // narrower thresholds, so the visibility panel comes last before the trailing
                    // spacer.
                    overflowPanel.InsertChild(3, visibilityPanel, true);
                }
                // Shown again even though the alignment panel has left the bar, because the
                // visibility panel is no longer on the bar to follow it.
                alignmentSeparator.Visible = true;
            }

            // Width the bar needs apart from the base style box: the content width plus padding,
            // minus the box's current width.
            Double reservedWidth = MeasureContentWidth() + GetPadding().Width - baseStyleComboBox.Width;
            // Example: if everything else needs 900 and the toolbar is 1060 wide, 1060 > 150 +
            // 900, so the box widens to 150. Otherwise, or whenever the window is not wider than
            // fullWidth, it stays at 130.
            baseStyleComboBox.Width = availableWidth > fullWidth && Width > 150.0 + reservedWidth ? 150.0 : 130.0;
            isArranging = false;
        }

        /// <summary>
        /// Builds every control once. The thresholds it derives assume all panels start on the bar
        /// and the more button starts hidden.
        /// </summary>
        protected override void InitializeControls()
        {
            // The more button starts hidden and out of the tab order; UpdateOverflow shows it only
            // once the alignment panel overflows.
            ToolbarButton button = new ToolbarButton(ToolbarIcons.more, Size.Empty, false, false, (Func<ImageSource, ImageSource>)null);
            button.SetMargin(new Thickness(8.0, 2.0, 8.0, 3.0));
            button.Visible = false;
            button.Size = new Size(20.0, 30.0);
            button.SetTabStop(false);
            moreButton = button;
            moreButton.AddClickedHandler(OnMoreButtonClicked);

            TileLayoutPanel panel = new TileLayoutPanel(false, 0.0, true, (IEnumerable<ViewElement>)null);
            panel.SetName("widgetSeparatorsContainer");
            panel.SetSpacing(5.0);
            overflowPanel = panel;
            overflowPanel.AddChildren(new ViewElement[]
            {
                new ViewElement { Width = 9.0 },
                new ViewElement { Width = 9.0 }
            });

            // Raised for the whole build so that adding children cannot trigger an overflow update
            // before the indices and thresholds below exist.
            isArranging = true;
            Vertical = false;
            SetSpacing(5.0);
            SetMinimumHeight(36.0);
            Height = 36.0;

            // These panels are created before AddChildren because their fields are needed for the
            // index and threshold calculations below.
            alignmentPanel = CreateAlignmentPanel();
            alignmentSeparator = CreateSeparator();
            alignmentPanel.BindVisibility(alignmentSeparator, true);
            visibilityPanel = CreateVisibilityPanel();
            fontPanel = CreateFontPanel();
            trailingSpacer = new ViewElement { Width = 9.0 };

            // The order of this list fixes alignmentPanelIndex and visibilityPanelIndex. Inserting
            // or removing an entry before either panel shifts where UpdateOverflow puts them back.
            AddChildren(new ViewElement[]
            {
                new ViewElement { Width = 4.0 },
                CreateBaseStylePanel(),
                CreateSeparator(),
                fontPanel,
                CreateSeparator(),
                alignmentPanel,
                CreateFillPanel(),
                CreateSeparator(),
                CreateShadowPanel(),
                CreateSeparator(),
                CreateBorderPanel(),
                CreateSeparator(),
                visibilityPanel,
                moreButton,
                trailingSpacer
            });

            // The right edge of the visibility panel, the last wide element before the more
            // button, is the width needed to show everything.
            fullWidth = visibilityPanel.Right;
            // Removing the alignment panel frees its width, but the more button and one 5-unit
            // spacing take its place. For example, 1000 - 200 + 20 + 5 = 825.
            reducedWidth = fullWidth - alignmentPanel.Width + moreButton.Width + 5.0;
            // Continuing the example, a 100-wide decoration panel gives 825 - 100 = 725.
            minimalWidth = reducedWidth - textDecorationPanel.Width;
            alignmentPanelIndex = IndexOfChild(alignmentPanel);
            visibilityPanelIndex = IndexOfChild(visibilityPanel);
            isArranging = false;
        }

        protected override Boolean IsToolbar
        {
            get { return true; }
        }

        protected override Boolean AutoApplyStyles
        {
            get { return true; }
        }

        /// <summary>
        /// A vertical separator in the "widget" style class, 9 wide unless a width is given; the
        /// font panel uses 1-wide ones.
        /// </summary>
        public static Separator CreateSeparator(Double? width = null)
        {
            Separator separator = new Separator(false);
            separator.Width = width ?? 9.0;
            separator.Vertical = true;
            separator.SetStyleClass("widget");
            return separator;
        }

        public static ControlSize ToolbarControlSize
        {
            get { return ControlSize.Regular; }
        }

        public static ControlContext ToolbarControlContext
        {
            get { return ControlContext.Toolbar; }
        }

        /// <summary>
        /// Registers each font control in StylePropertyControls under its property name. It also
        /// assigns fontFamilyComboBox, textDecorationPanel, textDecorationSeparator and
        /// textDecorationPanelIndex, all of which UpdateOverflow and OnFocusFontFamily depend on.
        /// </summary>
        private TileLayoutPanel CreateFontPanel()
        {
            fontFamilyComboBox = FontComboBoxes.CreateFontFamilyComboBox(92.0, ToolbarControlSize, ToolbarControlContext, false, false);
            fontFamilyComboBox.SetMargin(ControlMargin);
            StylePropertyControls[fontFamilyComboBox] = PName.FONT_NAME;

            ComboBoxView typefaceComboBox = FontComboBoxes.CreateTypefaceComboBox(92.0, ToolbarControlSize, ToolbarControlContext);
            typefaceComboBox.SetMargin(ControlMargin);
            StylePropertyControls[typefaceComboBox] = PName.TYPEFACE;

            ComboBoxView fontSizeComboBox = FontComboBoxes.CreateFontSizeComboBox(44.0, ToolbarControlSize, ToolbarControlContext);
            fontSizeComboBox.SetMargin(ControlMargin);
            StylePropertyControls[fontSizeComboBox] = PName.FONT_SIZE;

            TileLayoutPanel textStylePanel = new TileLayoutPanel(false, 8.0, true, (IEnumerable<ViewElement>)null);
            textStylePanel.SetMargin(ControlMargin);
            // Each toggle's tooltip is built from a localized format string plus the formatted
            // Control shortcut for that style.
            textStylePanel.AddChildren(new ViewElement[]
            {
                CreateStyleToggleButton(PName.BOLD, ToolbarIcons.bold, true, false, NoOffset, LangResources.FormatString("accessibility.bold", new Object[] { AppServices.GetShortcutFormatter().Format(new KeyConstantPair(AxKeys.Control, AxKeys.B)) })),
                CreateStyleToggleButton(PName.ITALIC, ToolbarIcons.italic, true, false, NoOffset, LangResources.FormatString("accessibility.italic", new Object[] { AppServices.GetShortcutFormatter().Format(new KeyConstantPair(AxKeys.Control, AxKeys.I)) })),
                CreateStyleToggleButton(PName.UNDERLINE, ToolbarIcons.underline, true, false, NoOffset, LangResources.FormatString("accessibility.underline", new Object[] { AppServices.GetShortcutFormatter().Format(new KeyConstantPair(AxKeys.Control, AxKeys.U)) }))
            });

            ToolbarButton textColorButton = CreateColorPickerButton(ToolbarIcons.text_color, Theme.GetColors().PrimaryTextColor, PName.FORE_GROUND_FILL, ToolbarControlSize, ToolbarControlContext, LangResources.GetString("accessibility.textColor"));
            textColorButton.Image = ToolbarIcons.text_color;
            textColorButton.SetMargin(ControlMargin);
            textColorButton.SetTabStop(false);

            ToolbarButton bulletsButton = CreateStyleToggleButton(PName.BULLETED_LIST, ToolbarIcons.bullets, true, true, NoOffset, LangResources.GetString("widgetEditor.added3"));
            bulletsButton.SetControlSize(ToolbarControlSize);
            bulletsButton.SetControlContext(ToolbarControlContext);
            bulletsButton.SetMargin(ControlMargin);
            bulletsButton.SetTabStop(false);

            TileLayoutPanel decorationPanel = new TileLayoutPanel(true, 0.0, true, (IEnumerable<ViewElement>)null);
            decorationPanel.Vertical = false;
            decorationPanel.SetSpacing(8.0);
            textDecorationPanel = decorationPanel;

            // Starts hidden; UpdateOverflow shows it only while the decoration panel is in the
            // overflow panel.
            textDecorationSeparator = CreateSeparator(1.0);
            textDecorationSeparator.Visible = false;
            textDecorationPanel.AddChildren(new ViewElement[] { textStylePanel, bulletsButton, textDecorationSeparator });

            TileLayoutPanel panel = new TileLayoutPanel(true, 0.0, true, (IEnumerable<ViewElement>)null);
            panel.Vertical = false;
            panel.SetSpacing(8.0);

            TileLayoutPanel fontComboBoxPanel = new TileLayoutPanel(true, 0.0, true, (IEnumerable<ViewElement>)null);
            fontComboBoxPanel.Vertical = false;
            fontComboBoxPanel.SetSpacing(5.0);
            fontComboBoxPanel.AddChildren(new ViewElement[] { fontFamilyComboBox, typefaceComboBox, fontSizeComboBox });

            panel.AddChildren(new ViewElement[] { fontComboBoxPanel, CreateSeparator(1.0), textColorButton, textDecorationPanel });
            // Index within the font panel, not the toolbar, because UpdateOverflow moves the
            // decoration panel back into the font panel.
            textDecorationPanelIndex = panel.IndexOfChild(textDecorationPanel);
            return panel;
        }

        /// <summary>
        /// Two exclusive button groups, so only one horizontal and one vertical alignment can be
        /// checked at a time, registered in ButtonGroupProperties under the alignment property
        /// names.
        /// </summary>
        private TileLayoutPanel CreateAlignmentPanel()
        {
            TileLayoutPanel panel = new TileLayoutPanel(true, 0.0, true, (IEnumerable<ViewElement>)null);
            panel.Vertical = false;
            panel.SetSpacing(8.0);

            ButtonGroup horizontalGroup = new ButtonGroup(true, Array.Empty<ToolbarButton>());
            horizontalGroup.IsExclusive = true;
            horizontalGroup.SetControlSize(ToolbarControlSize);
            horizontalGroup.SetControlContext(ControlContext.AlignmentControl);
            horizontalGroup.SetMargin(ControlMargin);

            ButtonGroup verticalGroup = new ButtonGroup(true, Array.Empty<ToolbarButton>());
            verticalGroup.IsExclusive = true;
            verticalGroup.SetControlSize(ToolbarControlSize);
            verticalGroup.SetControlContext(ControlContext.AlignmentControl);
            verticalGroup.SetMargin(ControlMargin);

            horizontalGroup.SetButtonSpacing(3.0);
            // Three of the four horizontal buttons show a Control+Shift shortcut in their
            // tooltips; the justify button uses a plain string.
            horizontalGroup.AddButtons(new ToolbarButton[]
            {
                CreateButton(ToolbarIcons.left_align, false, false, NoOffset, LangResources.FormatString("accessibility.leftAlign", new Object[] { AppServices.GetShortcutFormatter().Format(new KeyConstantPair(AxKeys.ControlShift, AxKeys.L)) })),
                CreateButton(ToolbarIcons.center_align, false, false, NoOffset, LangResources.FormatString("accessibility.centerAlign", new Object[] { AppServices.GetShortcutFormatter().Format(new KeyConstantPair(AxKeys.ControlShift, AxKeys.C)) })),
                CreateButton(ToolbarIcons.right_align, false, false, NoOffset, LangResources.FormatString("accessibility.rightAlign", new Object[] { AppServices.GetShortcutFormatter().Format(new KeyConstantPair(AxKeys.ControlShift, AxKeys.R)) })),
                CreateButton(ToolbarIcons.justified_align, false, false, NoOffset, LangResources.GetString("accessibility.justifyAlign"))
            });

            verticalGroup.SetButtonSpacing(3.0);
            verticalGroup.AddButtons(new ToolbarButton[]
            {
                CreateButton(ToolbarIcons.top, false, false, NoOffset, LangResources.GetString("accessibility.verticalTopAlign")),
                CreateButton(ToolbarIcons.middle, false, false, NoOffset, LangResources.GetString("accessibility.verticalMiddleAlign")),
                CreateButton(ToolbarIcons.bottom, false, false, NoOffset, LangResources.GetString("accessibility.verticalBottomAlign"))
            });

            // Links each group to the style property it edits.
            ButtonGroupProperties.Add(horizontalGroup, PName.HORIZONTAL_ALIGNMENT);
            ButtonGroupProperties.Add(verticalGroup, PName.VERTICAL_ALIGNMENT);
            panel.AddChildren(new ViewElement[] { horizontalGroup, verticalGroup });
            return panel;
        }

        /// <summary>
        /// The base style box starts with a single default entry and is filterable. Its width is
        /// later adjusted by UpdateOverflow.
        /// </summary>
        private TileLayoutPanel CreateBaseStylePanel()
        {
            ComboBoxView comboBox = new ComboBoxView();
            comboBox.SetFilterable(true);
            comboBox.SetControlSize(ToolbarControlSize);
            comboBox.Width = 130.0;
            comboBox.SetItems(new string[] { StyleNames.Default });
            comboBox.SetShowItemStyles(true);
            comboBox.SetControlContext(ToolbarControlContext);
            comboBox.ToolTip = LangResources.GetString("accessibility.baseStyle");
            baseStyleComboBox = comboBox;
            baseStyleComboBox.SetMargin(ControlMargin);
            StylePropertyControls[comboBox] = PName.BASE_STYLE;

            ToolbarButton styleMenuButton = StyleMenuButton.Create(ToolbarControlSize, OnStyleMenuButtonClicked, false);
            // ControlMargin returns a fresh value, so changing Left here affects only the menu
            // button, pulling it 2 units toward the combo box.
            Thickness menuButtonMargin = ControlMargin;
            menuButtonMargin.Left = -2.0;
            styleMenuButton.SetMargin(menuButtonMargin);
            return new TileLayoutPanel(false, 8.0, true, new ViewElement[] { comboBox, styleMenuButton });
        }

        private TileLayoutPanel CreateFillPanel()
        {
            ToolbarButton fillButton = CreateColorPickerButton(ToolbarIcons.fill_color_12, Color.CreateTransparent(), PName.FILL, ToolbarControlSize, ToolbarControlContext, LangResources.GetString("widgetEditor.fillColor"));
            fillButton.SetMargin(ControlMargin);
            LabelView label = new LabelView(LangResources.GetString("widgetEditor.fill3"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            label.SetMargin(new Thickness(0.0, 0.0, 0.0, 0.0));
            return new TileLayoutPanel(false, 5.0, true, new ViewElement[] { label, fillButton });
        }

        private TileLayoutPanel CreateShadowPanel()
        {
            ToolbarButton shadowButton = CreateDropDownButton(ToolbarIcons.outer_shadow, PName.OUTER_SHADOW, ToolbarControlSize, ToolbarControlContext, LangResources.GetString("widgetEditor.shadowDialogTitle"), "", true);
            shadowButton.SetMargin(ControlMargin);
            LabelView label = new LabelView(LangResources.GetString("widgetEditor.shadow3"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            label.SetMargin(new Thickness(0.0, 0.0, 0.0, 0.0));
            return new TileLayoutPanel(false, 5.0, true, new ViewElement[] { label, shadowButton });
        }

        private TileLayoutPanel CreateBorderPanel()
        {
            // Border width is limited to the range 0 to 10000.
            NumberBox borderWidthBox = CreateNumberBox(0L, 10000L, 34.0, PName.BORDER_WIDTH, LangResources.GetString(LangResources.GetString("widgetEditor.borderStyle3")), ControlSize.Small, false, null);
            borderWidthBox.SetMargin(ControlMargin);

            ToolbarButton borderColorButton = CreateColorPickerButton(ToolbarIcons.fill_color_12, Theme.GetColors().PrimaryBackgroundColor, PName.BORDER_FILL, ToolbarControlSize, ToolbarControlContext, LangResources.GetString("widgetEditor.borderColor"));
            borderColorButton.SetMargin(ControlMargin);

            // A non-editable picker with eight line styles, each shown with its own icon;
            // LineStyle.None is passed as a separate argument.
            ComboBoxView linePatternComboBox = CreateOptionComboBox("widgetEditor.linePattern5", LineStyle.None, PName.LINE_PATTERN, 0, new ViewElement[]
            {
                CreateOption(LineStyle.Solid, ToolbarIcons.linePattern_0),
                CreateOption(LineStyle.LongDash, ToolbarIcons.linePattern_1),
                CreateOption(LineStyle.MediumDash, ToolbarIcons.linePattern_2),
                CreateOption(LineStyle.ShortDash, ToolbarIcons.linePattern_3),
                CreateOption(LineStyle.DashDot, ToolbarIcons.linePattern_4),
                CreateOption(LineStyle.DashDotDot, ToolbarIcons.linePattern_5),
                CreateOption(LineStyle.LongDashShortDash, ToolbarIcons.linePattern_6),
                CreateOption(LineStyle.Dot, ToolbarIcons.linePattern_7)
            }, ToolbarControlSize, ToolbarControlContext, LangResources.GetString("widgetEditor.linePattern3"), 10.0);
            linePatternComboBox.SetMargin(ControlMargin);
            linePatternComboBox.SetEditable(false);
            linePatternComboBox.SetShowItemImages(true);

            ToolbarButton lineEndsButton = CreateDropDownButton(ToolbarIcons.arrow_toolbar_icon, PName.LINE_ENDS, ToolbarControlSize, ToolbarControlContext, LangResources.GetString("widgetEditor.lineEndings3"), "", true);
            lineEndsButton.SetMargin(ControlMargin);
            lineEndsButton.SetTabStop(false);

            LabeledControl borderWidthControl = CreateLabeledControl(LangResources.GetString("widgetEditor.borderStyle5"), borderWidthBox, 4, ControlSize.Micro);
            return new TileLayoutPanel(false, 8.0, true, new ViewElement[] { borderWidthControl, borderColorButton, linePatternComboBox, lineEndsButton });
        }

        /// <summary>
        /// Also creates VisibilityToggle, whose view is cast to ViewElement so it can be placed
        /// beside the hide button with a 16-unit gap.
        /// </summary>
        private TileLayoutPanel CreateVisibilityPanel()
        {
            ToolbarButton hideButton = CreateStyleToggleButton(PName.HIDDEN, ToolbarIcons.hide, true, false, default(Point), LangResources.GetString("widgetEditor.show2"));
            // The hide toggle switches to the show icon while it is checked.
            hideButton.SetCheckedImage(ToolbarIcons.show);
            hideButton.SetMargin(new Thickness(0.0, 5.0, 0.0, 5.0));
            VisibilityToggle = new TreeUpdater(Client, true, null);
            ((ViewElement)(object)VisibilityToggle.View).SetMargin(new Thickness(0.0, 5.0, 0.0, 5.0));
            return new TileLayoutPanel(false, 16.0, true, new ViewElement[] { (ViewElement)(object)VisibilityToggle.View, hideButton });
        }

        /// <summary>
        /// After the base paint, draws a 1-pixel line in the border color across the full width,
        /// one unit above the bottom edge.
        /// </summary>
        public override void OnPaint(Graphics graphics)
        {
            base.OnPaint(graphics);
            DrawingContext context = graphics.GetDrawingContext();
            Color borderColor = GetBorderColor();
            Pen pen = borderColor.ToPen(1.0);
            Rect bounds = GetBounds();
            // The one-unit upward shift keeps the line inside the bounds.
            Point start = bounds.BottomLeft() - new Point(0.0, 1.0);
            bounds = GetBounds();
            context.DrawLine(pen, start, bounds.BottomRight() - new Point(0.0, 1.0));
        }
    }
}
