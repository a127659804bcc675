/*
 * Builds a details panel for pinning an object relative to the browser. The panel has a pin
 * checkbox, horizontal and vertical position groups (each with three alignment radio buttons and
 * an offset box) and a UseRect checkbox. InitializeComponent lays out the controls and fills them
 * from the public properties. The event handlers then copy user edits back into those properties,
 * which are plain backing-field accessors. The pin checkbox switches both groups and the UseRect
 * checkbox on or off together, and an enable request from any of them is turned into the pin
 * checkbox's selection.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using Quaratia.Localization;
using V0H;
using PointD = global::Quaratia.Geometry.Vector2D;
using GridLayout = global::Quaratia.Platform.GridPanel;
using StackPanel = global::Quaratia.Platform.StackPanel;
using LayoutElement = global::Qw3.kwG;

namespace FiguryProto
{
    public class PinPage : DocumentPageDetailsPanel
    {
        private CheckBox PinToBrowserCheckBox;
        private GroupControl XPositionGroup;
        private RadioButton XRadioLeftWidget;
        private RadioButton XRadioCenterWidget;
        private RadioButton XRadioRightWidget;
        private DoubleBox XOffsetTextBox;
        private GroupControl YPositionGroup;
        private RadioButton YRadioTopWidget;
        private RadioButton YRadioCenterWidget;
        private RadioButton YRadioBottomWidget;
        private DoubleBox YOffsetTextBox;
        private CheckBox UseRectCheckBox;
        /// <summary>
        /// Read by the left and top radio handlers as the offset restored into an offset box.
        /// Nothing shown assigns it, so it keeps its default value.
        /// </summary>
        private PointD currentOffset;

        private bool pinToBrowser;

        private Quaratia.DocumentModel.Objects.PinAlignment horizAlignWidget;
        private Quaratia.DocumentModel.Objects.PinAlignment vertAlignWidget;

        private double xOffsetWidget;

        private double yOffsetWidget;

        private bool useRectWidget;

        /// <summary>
        /// The main grid has five Auto rows and one Star column, one row for each of the five
        /// children added at the end. Each radio grid has three fixed 70-unit columns for its three
        /// buttons. Each offset grid has two 50-unit columns for its label and box.
        /// </summary>
        private void InitializeComponent()
        {
            GridLayout mainLayout = new GridLayout();
            mainLayout.SetRows(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Auto,
                GridSizing.GridSize.Auto,
                GridSizing.GridSize.Auto,
                GridSizing.GridSize.Auto,
                GridSizing.GridSize.Auto
            });
            mainLayout.SetColumns(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Star
            });
            mainLayout.SetSpacing(10.0);

            TextLabel titleLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.Text = Localizer.Translate(StringTable.Get(177736));

            this.PinToBrowserCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
            this.PinToBrowserCheckBox.Text = Localizer.Translate(StringTable.Get(177982));
            this.PinToBrowserCheckBox.SetMargin(new Thickness(0.0, 5.0, 0.0, 0.0));

            this.XPositionGroup = new GroupControl();
            this.XPositionGroup.Text = Localizer.Translate(StringTable.Get(178028));
            this.XPositionGroup.SetMargin(new Thickness(0.0, 10.0, 0.0, 0.0));

            StackPanel xStack = new StackPanel(true, 0.0, true, (IEnumerable<LayoutElement>)null);
            xStack.SetSpacing(10.0);

            IndentPanel xRadioIndent = new IndentPanel();

            GridLayout xRadioLayout = new GridLayout();
            xRadioLayout.SetRows(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Auto
            });
            xRadioLayout.SetColumns(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Fixed(70.0, double.MinValue),
                GridSizing.GridSize.Fixed(70.0, double.MinValue),
                GridSizing.GridSize.Fixed(70.0, double.MinValue)
            });
            xRadioLayout.SetSpacing(10.0);

            this.XRadioLeftWidget = new RadioButton("", ControlSize.Regular, true, false, false, true);
            this.XRadioLeftWidget.Text = Localizer.Translate(StringTable.Get(62696));
            this.XRadioLeftWidget.Selected = true;
            this.XRadioLeftWidget.CheckedChanged += this.XRadioLeftWidget_CheckedChanged;

            this.XRadioCenterWidget = new RadioButton("", ControlSize.Regular, true, false, false, true);
            this.XRadioCenterWidget.Text = Localizer.Translate(StringTable.Get(62680));

            this.XRadioRightWidget = new RadioButton("", ControlSize.Regular, true, false, false, true);
            this.XRadioRightWidget.Text = Localizer.Translate(StringTable.Get(62666));

            GridLayout xOffsetLayout = new GridLayout();
            xOffsetLayout.SetRows(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Auto
            });
            xOffsetLayout.SetColumns(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Fixed(50.0, double.MinValue),
                GridSizing.GridSize.Fixed(50.0, double.MinValue)
            });
            xOffsetLayout.SetSpacing(5.0);

            TextLabel xOffsetLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            xOffsetLabel.Text = Localizer.Translate(StringTable.Get(172322));

            this.XOffsetTextBox = new DoubleBox(true);

            this.YPositionGroup = new GroupControl();
            this.YPositionGroup.Text = Localizer.Translate(StringTable.Get(178060));
            this.YPositionGroup.SetMargin(new Thickness(0.0, 10.0, 0.0, 0.0));

            StackPanel yStack = new StackPanel(true, 0.0, true, (IEnumerable<LayoutElement>)null);
            yStack.SetSpacing(10.0);

            IndentPanel yRadioIndent = new IndentPanel();

            GridLayout yRadioLayout = new GridLayout();
            yRadioLayout.SetRows(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Auto
            });
            yRadioLayout.SetColumns(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Fixed(70.0, double.MinValue),
                GridSizing.GridSize.Fixed(70.0, double.MinValue),
                GridSizing.GridSize.Fixed(70.0, double.MinValue)
            });
            yRadioLayout.SetSpacing(10.0);

            this.YRadioTopWidget = new RadioButton("", ControlSize.Regular, true, false, false, true);
            this.YRadioTopWidget.Text = Localizer.Translate(StringTable.Get(63284));
            this.YRadioTopWidget.Selected = true;
            this.YRadioTopWidget.CheckedChanged += this.YRadioTopWidget_CheckedChanged;

            this.YRadioCenterWidget = new RadioButton("", ControlSize.Regular, true, false, false, true);
            this.YRadioCenterWidget.Text = Localizer.Translate(StringTable.Get(178088));

            this.YRadioBottomWidget = new RadioButton("", ControlSize.Regular, true, false, false, true);
            this.YRadioBottomWidget.Text = Localizer.Translate(StringTable.Get(63302));

            GridLayout yOffsetLayout = new GridLayout();
            yOffsetLayout.SetRows(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Auto
            });
            yOffsetLayout.SetColumns(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Fixed(50.0, double.MinValue),
                GridSizing.GridSize.Fixed(50.0, double.MinValue)
            });
            yOffsetLayout.SetSpacing(5.0);

            TextLabel yOffsetLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            yOffsetLabel.Text = Localizer.Translate(StringTable.Get(172322));

            this.YOffsetTextBox = new DoubleBox(true);

            this.UseRectCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
            this.UseRectCheckBox.Text = Localizer.Translate(StringTable.Get(178104));
            this.UseRectCheckBox.SetMargin(new Thickness(0.0, 5.0, 0.0, 0.0));

            this.PinToBrowserCheckBox.Selected = this.PinToBrowser;
            this.XPositionGroup.SetEnabled(this.PinToBrowserCheckBox.Selected);
            this.XOffsetTextBox.Value = this.XOffset;
            this.YPositionGroup.SetEnabled(this.PinToBrowserCheckBox.Selected);
            this.YOffsetTextBox.Value = this.YOffset;
            this.UseRectCheckBox.Selected = this.UseRect;
            this.UseRectCheckBox.SetEnabled(this.PinToBrowserCheckBox.Selected);

            this.PinToBrowserCheckBox.CheckedChanged += this.PinToBrowserCheckBox_CheckedChanged;
            this.XPositionGroup.EnableRequested += this.XPositionGroup_EnableRequested;
            this.XOffsetTextBox.ValueChanged += this.XOffsetTextBox_ValueChanged;
            this.YPositionGroup.EnableRequested += this.YPositionGroup_EnableRequested;
            this.YOffsetTextBox.ValueChanged += this.YOffsetTextBox_ValueChanged;
            this.UseRectCheckBox.CheckedChanged += this.UseRectCheckBox_CheckedChanged;
            this.UseRectCheckBox.EnableRequested += this.UseRectCheckBox_EnableRequested;

            yOffsetLayout.AddChildren(new LayoutElement[]
            {
                yOffsetLabel,
                this.YOffsetTextBox
            });
            yRadioLayout.AddChildren(new LayoutElement[]
            {
                this.YRadioTopWidget,
                this.YRadioCenterWidget,
                this.YRadioBottomWidget
            });
            yRadioIndent.SetContent(yRadioLayout, true);
            yStack.AddChildren(new LayoutElement[]
            {
                yRadioIndent,
                yOffsetLayout
            });
            this.YPositionGroup.SetContent(yStack, true);

            xOffsetLayout.AddChildren(new LayoutElement[]
            {
                xOffsetLabel,
                this.XOffsetTextBox
            });
            xRadioLayout.AddChildren(new LayoutElement[]
            {
                this.XRadioLeftWidget,
                this.XRadioCenterWidget,
                this.XRadioRightWidget
            });
            xRadioIndent.SetContent(xRadioLayout, true);
            xStack.AddChildren(new LayoutElement[]
            {
                xRadioIndent,
                xOffsetLayout
            });
            this.XPositionGroup.SetContent(xStack, true);

            mainLayout.AddChildren(new LayoutElement[]
            {
                titleLabel,
                this.PinToBrowserCheckBox,
                this.XPositionGroup,
                this.YPositionGroup,
                this.UseRectCheckBox
            });

            Content = mainLayout;
        }

        /// <summary>
        /// Copies the pin state into PinToBrowser, then enables or disables both position groups
        /// and the UseRect checkbox to match.
        /// </summary>
        private void PinToBrowserCheckBox_CheckedChanged(object a, System.EventArgs b)
        {
            PinToBrowser = PinToBrowserCheckBox.Selected;
            XPositionGroup.SetEnabled(PinToBrowserCheckBox.Selected);
            YPositionGroup.SetEnabled(PinToBrowserCheckBox.Selected);
            UseRectCheckBox.SetEnabled(PinToBrowserCheckBox.Selected);
        }

        /// <summary>
        /// When the user asks to enable this group, the request is turned into the pin checkbox's
        /// selection, so pinning follows the group. The Y group and UseRect handlers do the same.
        /// </summary>
        private void XPositionGroup_EnableRequested(object a, System.EventArgs b)
        {
            PinToBrowserCheckBox.Selected = XPositionGroup.IsEnableRequested();
        }

        private void XOffsetTextBox_ValueChanged(object a, System.EventArgs b)
        {
            XOffset = XOffsetTextBox.Value;
        }

        private void YPositionGroup_EnableRequested(object a, System.EventArgs b)
        {
            PinToBrowserCheckBox.Selected = YPositionGroup.IsEnableRequested();
        }

        private void YOffsetTextBox_ValueChanged(object a, System.EventArgs b)
        {
            YOffset = YOffsetTextBox.Value;
        }

        private void UseRectCheckBox_CheckedChanged(object a, System.EventArgs b)
        {
            UseRect = UseRectCheckBox.Selected;
        }

        private void UseRectCheckBox_EnableRequested(object a, System.EventArgs b)
        {
            PinToBrowserCheckBox.Selected = UseRectCheckBox.IsEnableRequested();
        }

        /// <summary>
        /// Selecting left disables the X offset box and loads currentOffset.X into it. Any other
        /// choice enables the box and resets it to 0.0.
        /// </summary>
        private void XRadioLeftWidget_CheckedChanged(object a, System.EventArgs b)
        {
            XOffsetTextBox.SetEnabled(!XRadioLeftWidget.Selected);

            DoubleBox numberBox = XOffsetTextBox;
            double value;
            if (XRadioLeftWidget.Selected)
            {
                value = currentOffset.X;
            }
            else
            {
                value = 0.0;
            }

            numberBox.Value = value;
        }

        /// <summary>
        /// Works like the left handler, but uses the top radio, the Y offset box and
        /// currentOffset.Y.
        /// </summary>
        private void YRadioTopWidget_CheckedChanged(object a, System.EventArgs b)
        {
            YOffsetTextBox.SetEnabled(!YRadioTopWidget.Selected);

            DoubleBox numberBox = YOffsetTextBox;
            double value;
            if (YRadioTopWidget.Selected)
            {
                value = currentOffset.Y;
            }
            else
            {
                value = 0.0;
            }

            numberBox.Value = value;
        }

        /// <summary>
        /// Maps the selected radio buttons to alignments. Center gives Center, right or bottom
        /// gives Far, and anything else gives Near, so left or top, or no selection, ends up as
        /// Near.
        /// </summary>
        private void UpdateAlignment(object a, System.EventArgs b)
        {
            PinAlignment horizontal;
            if (XRadioCenterWidget.Selected)
            {
                horizontal = PinAlignment.Center;
            }
            else if (XRadioRightWidget.Selected)
            {
                horizontal = PinAlignment.Far;
            }
            else
            {
                horizontal = PinAlignment.Near;
            }

            this.HorizontalAlignment = horizontal;

            PinAlignment vertical;
            if (YRadioCenterWidget.Selected)
            {
                vertical = PinAlignment.Center;
            }
            else if (YRadioBottomWidget.Selected)
            {
                vertical = PinAlignment.Far;
            }
            else
            {
                vertical = PinAlignment.Near;
            }

            this.VerticalAlignment = vertical;
        }

        /// <summary>
        /// This property and the ones below only read and write their backing fields. They raise no
        /// events and do not update the controls.
        /// </summary>
        public bool PinToBrowser
        {
            get
            {
                return this.pinToBrowser;
            }

            set
            {
                this.pinToBrowser = value;
            }
        }

        public Quaratia.DocumentModel.Objects.PinAlignment HorizontalAlignment
        {
            get
            {
                return this.horizAlignWidget;
            }

            set
            {
                this.horizAlignWidget = value;
            }
        }

        public Quaratia.DocumentModel.Objects.PinAlignment VerticalAlignment
        {
            get
            {
                return this.vertAlignWidget;
            }

            set
            {
                this.vertAlignWidget = value;
            }
        }

        /// <summary>
        /// Receives the X offset box's value whenever that box raises ValueChanged.
        /// </summary>
        public double XOffset
        {
            get
            {
                return this.xOffsetWidget;
            }

            set
            {
                this.xOffsetWidget = value;
            }
        }

        public double YOffset
        {
            get
            {
                return this.yOffsetWidget;
            }

            set
            {
                this.yOffsetWidget = value;
            }
        }

        /// <summary>
        /// Follows the UseRect checkbox through UseRectCheckBox_CheckedChanged.
        /// </summary>
        public bool UseRect
        {
            get
            {
                return this.useRectWidget;
            }

            set
            {
                this.useRectWidget = value;
            }
        }
    }
}
