/*
 * Static factories on an abstract panel base build reusable layout pieces: titled sections, header
 * and caption labels, check box rows, stepper and spinner grids, and tab bars. The factories build
 * on each other: CreateTitledSection joins CreateHeader and CreateSection, the value sections go
 * through CreateValueGrid (which uses CreateTextBlock and CreateCaption), and the check box rows
 * join CreateCheckBox, CreateTextBoxPanel and an optional caption. Controls the caller must wire
 * up come back through out parameters, and the return value is the container to place in a layout.
 * Panel instances keep a minimum height and a section heading; the generic editor base keeps a
 * font, host and spacing override and turns change events into UpdateValues calls.
 */
namespace FormatPanels
{
    using Quaratia.Platform;
    using cwp;
    using Quaratia;
    using DfF;
    using eCr;
    using fraD;
    using DWZ = QuaratiaRPHelper.RPComponents.Contexts.FunctionButton;
    using GridSizing;
    using Quaratia.Controls;
    using hOX;
    using hUM;
    using nCs;
    using MathUtilities;
    using oWl;
    using Qmb;
    using Qw3;
    using Sf7;
    using sO9;
    using sWC;
    using System;
    using System.Linq;
    using GridDefinitions;
    using wWE;
    using xrnm;

    /// <summary>
    /// Instance state is only the minimum height and the text format heading; every factory below
    /// is static, so callers can use them without a panel instance.
    /// </summary>
    public abstract class FormatPanel : UIBase
    {
        /// <summary>
        /// Returned by the base GetMinimumHeight, which means GetLayoutHeight only sees it when a
        /// subclass does not override that method.
        /// </summary>
        private readonly double minimumHeight;
        private SectionHeading textFormat;
        /// <summary>
        /// Evaluated once, from TOf.Current, when the type is first used; CreateHeader,
        /// CreateStepperRow and CreateDefaultTextFormat all share this one font object.
        /// </summary>
        public static readonly orKY.DrKi HeaderFont = TOf.Current.IqHu();
        public static readonly orKY.DrKi CaptionFont;

        /// <summary>
        /// Empty hook; subclasses override it to react when the target id changes, and the base
        /// does nothing.
        /// </summary>
        public virtual void OnTargetChanged(Guid targetId)
        {
        }

        public virtual double GetMinimumHeight() => minimumHeight;

        /// <summary>
        /// The layout height is the current Height combined with the minimum height by MathExtensions.Max.
        /// Subclasses that override GetMinimumHeight change this result too.
        /// </summary>
        public double GetLayoutHeight() => MathExtensions.Max(base.Height, GetMinimumHeight());

        public SectionHeading GetTextFormat() => textFormat;

        public void SetTextFormat(SectionHeading format) => textFormat = format;

        public virtual void Refresh()
        {
        }

        /// <summary>
        /// The uppercase flag reaches CreateHeader, where it upper-cases the title; CreateSection
        /// receives it too but its body does not read it.
        /// </summary>
        public static AwM CreateTitledSection(
            object title,
            object content,
            bool uppercase = true)
        {
            return CreateSection(CreateHeader(title, uppercase), content, uppercase);
        }

        public static AwM CreateSection(
            object header,
            object content,
            bool uppercase = true)
        {
            AwM section = new AwM(true, 0.0, true, null);
            section.NYxC(4.0);
            // Header and content are cast to kwG, so an argument of another type throws
            // InvalidCastException here; a null content is skipped, which gives a section holding
            // only its header.
            section.lYUx((kwG)header, true);
            if (content != null)
            {
                section.lYUx((kwG)content, true);
            }
            return section;
        }

        public static MCy CreateHeader(
          object text,
          bool uppercase = true)
        {
            MCy header = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // Text must be a string or null; with uppercase true a null text throws
            // NullReferenceException at ToUpper, and ToUpper follows the current culture.
            header.Text = uppercase ? ((string)text).ToUpper() : (string)text;
            header.bYLx(true);
            header.VerticalAlignment = AxStringAlignment.Center;
            header.Font = HeaderFont;
            return header;
        }

        public static GridDefinitions.GridDefinition CreateStepperRow(object title, object unit, out NumericSpinBox stepper)
        {
            // One Fit row and three columns, matched in order by the LYU6 call below: title in the
            // fixed 35 column, stepper in Proportional(35, 35, 150), unit caption in the Fit
            // column.
            GridDefinitions.GridDefinition constraints = new GridDefinitions.GridDefinition(
                new GridSizing.GridSize[1]
                {
                    GridSizing.GridSize.Fit
                },
                new GridSizing.GridSize[3]
                {
                    GridSizing.GridSize.Fixed(35.0, double.MinValue),
                    GridSizing.GridSize.Proportional(35.0, 35.0, 150.0),
                    GridSizing.GridSize.Fit
                });
            MCy text = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            text.Text = (string)title;
            text.bYLx(true);
            text.VerticalAlignment = AxStringAlignment.Far;
            text.Font = HeaderFont;
            MCy unitLabel = CreateCaption(unit);
            // Starts at 0 with minimum 0 and integer-only input, so the stepper handed back
            // through the out parameter accepts only whole numbers of zero or more.
            stepper = new NumericSpinBox(true)
            {
                Value = 0.0
            };
            stepper.SetMinimum(0.0);
            stepper.SetIntegerOnly(true);
            constraints.LYU6(new kwG[3]
            {
                text,
                stepper,
                unitLabel
            });
            return constraints;
        }

        /// <summary>
        /// aUs.Y2qf(label) picks the layout: when it returns true the row has three columns (check
        /// box, caption, text box panel), otherwise two and no caption. maxWidth caps the first,
        /// proportional column in both cases.
        /// </summary>
        public static GridDefinitions.GridDefinition CreateCheckBoxRow(
          object label,
          out HCP checkBox,
          out DWZ textBox,
          double maxWidth = double.MaxValue)
        {
            GridDefinitions.GridDefinition row = new GridDefinitions.GridDefinition();
            row.qYrN(new GridSizing.GridSize[1]
            {
                GridSizing.GridSize.Fit
            });
            checkBox = CreateCheckBox();
            UIBase textBoxPanel = CreateTextBoxPanel(out textBox);
            // Set after CreateTextBoxPanel has built the control, on the instance that the out
            // parameter also hands to the caller.
            textBox.Compact = false;
            if (aUs.Y2qf(label))
            {
                row.CYrC(new GridSizing.GridSize[3]
                {
                    GridSizing.GridSize.Proportional(1.0, 20.0, maxWidth),
                    GridSizing.GridSize.Fit,
                    GridSizing.GridSize.Fit
                });
                row.LYU6(new kwG[3]
                {
                    checkBox,
                    CreateCaption(label),
                    textBoxPanel
                });
                return row;
            }
            row.CYrC(new GridSizing.GridSize[2]
            {
                GridSizing.GridSize.Proportional(1.0, 20.0, maxWidth),
                GridSizing.GridSize.Fit
            });
            row.LYU6(new kwG[2]
            {
                checkBox,
                textBoxPanel
            });
            return row;
        }

        /// <summary>
        /// The out parameter gives the inner DWZ so the caller can read and wire it, while the
        /// returned UIBase wrapper (Fit across, Near vertically) is what goes into a grid.
        /// </summary>
        public static UIBase CreateTextBoxPanel(out DWZ textBox)
        {
            DWZ dwZ = new DWZ();
            textBox = dwZ;
            return new UIBase(LayoutAlignment.Fit, LayoutAlignment.Near, default(NrVy.prKz))
            {
                Content = dwZ
            };
        }

        public static MCy CreateCaption(object text)
        {
            // Uses CaptionFont instead of HeaderFont and adds NrVy.prKz(2, 0, 0, 0) through PYL2;
            // stepper rows, check box rows and value grids all use this helper for their captions.
            MCy caption = new MCy((string)text, CaptionFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            caption.FF7y(xraI.qESJ(32452));
            caption.PYL2(new NrVy.prKz(2.0, 0.0, 0.0, 0.0));
            return caption;
        }

        public static HCP CreateCheckBox()
        {
            HCP checkBox = new HCP();
            checkBox.WF7G(true);
            checkBox.FqC6(false);
            checkBox.NqCz(true);
            return checkBox;
        }

        public static mWT CreateTextBlock()
        {
            mWT textBlock = new mWT();
            textBlock.iY5f(false);
            textBlock.tYy7(true);
            textBlock.OYyv(true);
            return textBlock;
        }

        public static AwM CreateValueSection(
          out mWT textBlock,
          out NumericSpinBox stepper,
          string title = null,
          double spacing = 18.0)
        {
            // A null title is replaced by a string resolved through nf1.i2JE; spacing is passed on
            // unchanged to CreateValueGrid, where eYjO receives it.
            GridDefinitions.GridDefinition grid = CreateValueGrid(out textBlock, out stepper, spacing);
            return CreateTitledSection(title ?? nf1.i2JE(xraI.qESJ(178164)), grid, true);
        }

        /// <summary>
        /// One Fit row and two columns: the text block sits in a fixed 120 column, and a nested
        /// grid fills the Star column with the stepper (Star) beside a caption (Fit).
        /// </summary>
        public static GridDefinitions.GridDefinition CreateValueGrid(out mWT textBlock, out NumericSpinBox stepper, double spacing)
        {
            GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition();
            grid.CYrC(new GridSizing.GridSize[2]
            {
                GridSizing.GridSize.Fixed(120.0, double.MinValue),
                GridSizing.GridSize.Star
            });
            grid.qYrN(new GridSizing.GridSize[1]
            {
                GridSizing.GridSize.Fit
            });
            grid.eYjO(spacing);
            textBlock = CreateTextBlock();
            stepper = new NumericSpinBox(true);
            // Unlike CreateStepperRow, this stepper gets no minimum or integer-only setting, only
            // a Regular size and VYLW(false).
            stepper.Xq8y(ControlSize.Regular);
            stepper.VYLW(false);
            MCy caption = CreateCaption(nf1.i2JE(xraI.qESJ(178182)));
            GridDefinitions.GridDefinition stepperRow = new GridDefinitions.GridDefinition(
                new GridSizing.GridSize[1]
                {
                    GridSizing.GridSize.Star
                },
                new GridSizing.GridSize[2]
                {
                    GridSizing.GridSize.Star,
                    GridSizing.GridSize.Fit
                });
            stepperRow.LYU6(new kwG[2]
            {
                stepper,
                caption
            });
            grid.LYU6(new kwG[2]
            {
                textBlock,
                stepperRow
            });
            return grid;
        }

        public static AwM CreateValueSectionWithNote(
          out mWT textBlock,
          out mWT note,
          out NumericSpinBox stepper,
          string title = null)
        {
            // Passes 18 explicitly, the same value as CreateValueSection's default spacing, so
            // this note section lines up with plain value sections.
            AwM section = CreateValueSection(out textBlock, out stepper, title, 18.0);
            note = CreateTextBlock();
            note.PYL2(new NrVy.prKz(0.0, 10.0, 0.0, 0.0));
            // The note is added below the grid but starts hidden; the caller shows it by setting
            // Visible on the note it gets back.
            note.Visible = false;
            section.lYUx(note, true);
            return section;
        }

        public static AwM CreateTextSection(out mWT textBlock)
        {
            textBlock = CreateTextBlock();
            // CY5A(0) and SFxz with NrVy.prKz(10, 5, 10, 5) are set here, before the block is
            // wrapped, and nowhere else in this file.
            textBlock.CY5A(0);
            textBlock.SFxz(new NrVy.prKz(10.0, 5.0, 10.0, 5.0));
            return CreateTitledSection(xraI.qESJ(178190), textBlock, true);
        }

        public static AwM CreateValueStack(out mWT textBlock, out NumericSpinBox stepper)
        {
            // Wraps the titled section in a further AwM built with 4.0, where CreateSection uses
            // 0.0; the grid spacing is fixed at 18.
            AwM stack = new AwM(true, 4.0, true, null);
            GridDefinitions.GridDefinition grid = CreateValueGrid(out textBlock, out stepper, 18.0);
            AwM section = CreateTitledSection(nf1.i2JE(xraI.qESJ(178226)), grid, true);
            stack.lYUx(section, true);
            return stack;
        }

        public static AwM CreateCheckBoxSection(
          out mWT textBlock,
          out kwG row,
          out HCP checkBox,
          out DWZ textBox)
        {
            AwM stack = new AwM(true, 14.0, true, null);
            textBlock = CreateTextBlock();
            // An empty label goes in, so which branch of CreateCheckBoxRow runs depends only on
            // what aUs.Y2qf returns for it; row is handed out as kwG.
            row = CreateCheckBoxRow("", out checkBox, out textBox, double.MaxValue);
            stack.LYU6(new kwG[2]
            {
                textBlock,
                row
            });
            return CreateTitledSection(nf1.i2JE(xraI.qESJ(178272)), stack, true);
        }

        /// <summary>
        /// Returns two strings: the first joins a prefix chosen by alternatePrefix to a suffix
        /// chosen by allowMove (four combinations), the second is the same in every case.
        /// </summary>
        public static string[] GetCaptionPair(bool allowMove, bool alternatePrefix)
        {
            string prefix = alternatePrefix ? xraI.qESJ(99284) : xraI.qESJ(99270);
            string caption = prefix + (allowMove ? xraI.qESJ(178316) : xraI.qESJ(178360));
            return new string[2]
            {
                caption,
                xraI.qESJ(178384)
            };
        }

        public static SectionHeading CreateDefaultTextFormat()
        {
            // Each call builds a new heading with its own empty AwM as content, so two panels
            // never share content. The header font is HeaderFont, there is no separator, and both
            // indents are 0.
            SectionHeading format = new SectionHeading(nf1.i2JE(xraI.qESJ(178400)), null, true, true, -1.0, true);
            format.HeaderFont = HeaderFont;
            format.ShowSeparator = false;
            format.Indent = 0.0;
            format.ContentIndent = 0.0;
            var textColor = TOf.Uqam().PrimaryTextColor;
            // The foreground comes from TOf.Uqam().PrimaryTextColor at call time, so a heading
            // created earlier keeps the color that was current when it was made.
            format.Foreground = textColor.mnQn();
            AwM spacer = new AwM(true, 14.0, true, null);
            spacer.PYL2(new NrVy.prKz(0.0, 14.0, 0.0, 0.0));
            format.Content = spacer;
            return format;
        }

        public static MWO CreateTabButton(object label)
        {
            // Built with ControlSize.Mini in Panel context, then switched to Tab context by vYdR;
            // CreateIconTabButton applies the same switch and padding.
            MWO button = new MWO((string)label, ControlSize.Mini, false, false, ControlContext.Panel);
            button.vYdR(ControlContext.Tab);
            button.PYL2(new NrVy.prKz(0.0, 3.0));
            return button;
        }

        public static MWO CreateIconTabButton(
          object icon,
          object label)
        {
            // The icon argument must be a BrbP.Jrb4 and the label a string; any other type throws
            // InvalidCastException at these casts.
            MWO button = new MWO((BrbP.Jrb4)icon, (string)label, Position.Top, 0, ControlSize.Micro);
            button.vYdR(ControlContext.Tab);
            button.LYdH(new wrnp(0.0, 5.0));
            button.PYL2(new NrVy.prKz(0.0, 3.0));
            return button;
        }

        public static uWj CreateTabBar(params MWO[] buttons)
        {
            // Buttons keep the order they were passed in; KY6v, UY6h and xY6Q are set on every bar
            // this method builds.
            uWj tabBar = new uWj(ControlSize.Micro, false, buttons);
            tabBar.KY6v = true;
            tabBar.UY6h(xraI.qESJ(62952));
            tabBar.xY6Q(true);
            return tabBar;
        }

        public static uWj CreateIconTabBar(
          params ValueTuple<BrbP.Jrb4, string>[] iconAndTextPairs)
        {
            ValueTuple<BrbP.Jrb4, string>[] source = iconAndTextPairs;

            // A static local function, so it captures nothing; Select calls it once per pair, in
            // order, and an empty pair array yields a bar built from an empty button array.
            static MWO CreateButton(ValueTuple<BrbP.Jrb4, string> it)
            {
                return CreateIconTabButton(it.Item1, it.Item2);
            }
            return CreateTabBar(source.Select(CreateButton).ToArray());
        }

        public static GridDefinitions.GridDefinition CreateSpinnerGrid(
          object first,
          object second,
          out PmV spinner)
        {
            // One Fit row and two columns: the left Star column holds a nested grid with first
            // above second (spacing 4), and the right Fit column holds the spinner panel.
            GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition(
                new GridSizing.GridSize[1]
                {
                    GridSizing.GridSize.Fit
                },
                new GridSizing.GridSize[2]
                {
                    GridSizing.GridSize.Star,
                    GridSizing.GridSize.Fit
                });
            grid.eYjO(18.0);
            GridDefinitions.GridDefinition stack = new GridDefinitions.GridDefinition(
                new GridSizing.GridSize[2]
                {
                    GridSizing.GridSize.Fit,
                    GridSizing.GridSize.Fit
                },
                new GridSizing.GridSize[1]
                {
                    GridSizing.GridSize.Star
                });
            stack.eYjO(4.0);
            // first and second are cast to kwG, so each must be a layout element or null.
            stack.LYU6(new kwG[2]
            {
                (kwG)first,
                (kwG)second
            });
            // The spinner is sized to a fixed 29 by 29 and centered vertically in its wrapper
            // panel; only the inner PmV comes back to the caller.
            spinner = new PmV(2.95)
            {
                Size = new wrnp(29.0, 29.0)
            };
            UIBase spinnerPanel = new UIBase(LayoutAlignment.Fit, LayoutAlignment.Center, new NrVy.prKz(0.0, 6.0, 0.0, 0.0))
            {
                Content = spinner
            };
            grid.LYU6(new kwG[2]
            {
                stack,
                spinnerPanel
            });
            return grid;
        }

        public static GridDefinitions.GridDefinition CreateHiddenCheckBoxGrid(out HCP checkBox, out DWZ textBox)
        {
            // Two Fit rows in one Star column: the label row on top and the hint below. The whole
            // grid starts invisible, so the caller must set Visible to show it.
            GridDefinitions.GridDefinition outer = new GridDefinitions.GridDefinition();
            outer.qYrN(new GridSizing.GridSize[2]
            {
                GridSizing.GridSize.Fit,
                GridSizing.GridSize.Fit
            });
            outer.CYrC(new GridSizing.GridSize[1]
            {
                GridSizing.GridSize.Star
            });
            outer.Visible = false;
            GridDefinitions.GridDefinition labelRow = new GridDefinitions.GridDefinition();
            labelRow.qYrN(new GridSizing.GridSize[1]
            {
                GridSizing.GridSize.Fit
            });
            labelRow.CYrC(new GridSizing.GridSize[2]
            {
                GridSizing.GridSize.Fit,
                GridSizing.GridSize.Star
            });
            labelRow.tYj7(5.0);
            MCy label = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = nf1.i2JE(xraI.qESJ(178428));
            GridDefinitions.GridDefinition inputRow = new GridDefinitions.GridDefinition();
            inputRow.qYrN(new GridSizing.GridSize[1]
            {
                GridSizing.GridSize.Fit
            });
            inputRow.CYrC(new GridSizing.GridSize[2]
            {
                GridSizing.GridSize.Star,
                GridSizing.GridSize.Fit
            });
            inputRow.eYjO(0.0);
            checkBox = CreateCheckBox();
            // Here the DWZ goes straight into the grid, without the wrapper panel that
            // CreateTextBoxPanel adds, and Compact is not changed.
            textBox = new DWZ();
            MCy hint = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            hint.fqBU(ControlSize.Small);
            // The hint text is read from Kf5.g2Jx when the grid is built, so later changes to that
            // value do not reach this label.
            hint.Text = Kf5.g2Jx;
            inputRow.LYU6(new kwG[2]
            {
                checkBox,
                textBox
            });
            labelRow.LYU6(new kwG[2]
            {
                label,
                inputRow
            });
            outer.LYU6(new kwG[2]
            {
                labelRow,
                hint
            });
            return outer;
        }
    }
}

namespace FormatLabels
{
    using Quaratia.DocumentModel.Interaction;
    using eCr;

    /// <summary>
    /// A label control that also carries a ShowType value, readable through GetShowType.
    /// </summary>
    public class ShowTypeLabel : MCy
    {
        private readonly ShowType showType;

        public ShowType GetShowType() => showType;
    }
}

namespace FormatEditors
{
    using eVe;
    using KOt;
    using nWe;
    using P57;
    using GridDefinitions;
    using Ywq;

    /// <summary>
    /// Generic editor base whose TFont must derive from AVr; subclasses supply the values through
    /// UpdateValues and the layout through BuildLayout.
    /// </summary>
    public abstract class FormatEditor<TFont>
        where TFont : AVr
    {
        private TFont font;
        private readonly Gwu owner;
        private TWr host;
        private readonly string title;
        /// <summary>
        /// Nullable: null means no override is set, as opposed to an explicit spacing of zero.
        /// </summary>
        private double? spacingOverride;

        public TFont GetFont() => this.font;

        public void SetFont(TFont tFont) => this.font = tFont;

        public Gwu GetOwner() => this.owner;

        public TWr GetHost() => this.host;

        /// <summary>
        /// Protected, so only subclasses can replace the host; others read it through GetHost.
        /// </summary>
        protected void SetHost(TWr value) => this.host = value;

        /// <summary>
        /// Defaults to false; subclasses opt in by overriding.
        /// </summary>
        public virtual bool IsCollapsible() => false;

        protected string GetTitle() => this.title;

        public abstract void UpdateValues();

        /// <summary>
        /// Its signature fits change events that carry an H55; it ignores both sender and args and
        /// reruns UpdateValues, so any control it is subscribed to triggers a full refresh.
        /// </summary>
        protected void OnValueChanged(object sender, H55 e) => this.UpdateValues();

        public double? GetSpacingOverride() => this.spacingOverride;

        public void SetSpacingOverride(double? value) => this.spacingOverride = value;

        /// <summary>
        /// The field is readonly, which fixes the reference only; the collection it refers to can
        /// still be filled or cleared.
        /// </summary>
        protected readonly GOI<GridDefinitions.GridDefinition> rows;

        protected abstract void BuildLayout();
    }
}
