/*
 * Builds and drives a compact color input row: a mode drop-down, a hex box, three 0 to 255 channel
 * boxes and a dropper button, laid out in a four-column grid, with the current color held in
 * Arxa.Color. Edits in the hex or channel boxes become an fABu whose alpha comes from owner.fJz().
 * That color goes through SetColor, which writes Arxa.Color, refreshes the other inputs and raises
 * ValueChanged. Dropper sampling uses static state shared by every instance, and each sampled
 * color goes to activePicker's owner. Enter or mouse-up commits through owner.H2N, while other
 * keys hand it originalColor.
 */
using AIVB;
using Quaratia.Constants;
using Quaratia.Platform;
using B12G;
using B148;
using b14t;
using bVak;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using E4m;
using f8u;
using hOM0;
using iU02;
using KABK;
using ClientApp;
using Lc1K;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using mUmu;
using xOim = Quaratia.UI.Controls.ControlHost;
using oJ0;
using pIyO;
using pU1q;
using q1JU;
using pA5n = global::Geometry.Rect;
using S18i;
using System;
using System.Globalization;
using TUTK;
using Utilities.Numerics;
using uJX;
using vUEa;
using WUWq;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using yUsD;
using YVS5;
using zUR5;

namespace trxU
{
    public partial class Drx1 : YOFg, HJe
    {
        private GUTu container;
        private readonly MJW owner;
        public j8S Arxa;
        private GridDefinition layoutGrid;
        private D4d hexBox;
        private NumericTextBox redBox;
        private NumericTextBox greenBox;
        private NumericTextBox blueBox;
        private wOMe rgbPanel;
        private Quaratia.Components.ComboBox modeDropDown;
        private Mc1u diagramEditor;
        /// <summary>
        /// Listeners added through CornerRadiusChanged; they are raised only when
        /// CornerRadiusEditable actually changes value.
        /// </summary>
        private readonly SimpleWeakEvent cornerRadiusChangedHandlers = new SimpleWeakEvent();
        private bool cornerRadiusEditable = true;
        /// <summary>
        /// OnHexTextChanged and OnRgbValueChanged test this and return at once while it is true;
        /// SetUpdating, handed to the dVSP scope in SetColor, is its only writer.
        /// </summary>
        private bool isUpdating;
        private readonly SimpleWeakEvent valueChangedHandlers = new SimpleWeakEvent();
        private YOFg relatedControl;
        private fABu originalColor;
        /// <summary>
        /// OnPickerMouseMove stores the pointer in pickLocation and starts pickTimer, and each tick
        /// samples that point. The color goes to activePicker's owner, which need not be this
        /// instance's owner.
        /// </summary>
        private static readonly xURP pickTimer;
        private static dAPE pickLocation;
        private static Drx1 activePicker;
        private static xOim displayMap;

        public Mc1u DiagramEditor
        {
            private get { return this.diagramEditor; }
            set { this.diagramEditor = value; }
        }

        public Drx1(MJW parent)
        {
            this.owner = parent;
            this.InitializeControls();
        }

        public event EventHandler CornerRadiusChanged
        {
            add
            {
                this.cornerRadiusChangedHandlers.Add(value, true);
            }
            remove { this.cornerRadiusChangedHandlers.Remove(value); }
        }

        public bool CornerRadiusEditable
        {
            get { return this.cornerRadiusEditable; }
            set
            {
                if (value != this.cornerRadiusEditable)
                {
                    this.cornerRadiusEditable = value;
                    this.cornerRadiusChangedHandlers.Raise(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler ValueChanged
        {
            add
            {
                this.valueChangedHandlers.Add(value, true);
            }
            remove { this.valueChangedHandlers.Remove(value); }
        }

        private void OnValueChanged(EventArgs a)
        {
            this.valueChangedHandlers.Raise(this, a);
        }

        public fABu WLZ6()
        {
            return this.Arxa.Color;
        }

        public void XLZP(fABu a)
        {
            this.SetColor(a, true);
        }

        /// <summary>
        /// An equal color returns before anything is written, so no ValueChanged is raised. b is
        /// false when the change comes from the hex box, so the typed text is not replaced by the
        /// jAYA() string; the channel boxes are still refreshed.
        /// </summary>
        private void SetColor(fABu a, bool b = true)
        {
            if (this.Arxa.Color == a)
            {
                return;
            }
            using (dVSP updateScope = dVSP.QVS4(new tVal<bool>(this.SetUpdating), this.isUpdating))
            {
                this.Arxa.Color = a;
                if (b)
                {
                    this.hexBox.Text = a.jAYA();
                }
                this.UpdateRgbBoxes(a);
                this.OnValueChanged(EventArgs.Empty);
            }
        }

        private void UpdateRgbBoxes(fABu a)
        {
            this.redBox.Text = a.R.ToString();
            this.greenBox.Text = a.NAYn().ToString();
            this.blueBox.Text = a.B.ToString();
        }

        private void OnRgbValueChanged(object a, EventArgs b)
        {
            if (this.isUpdating)
            {
                return;
            }
            // The cast holds because CreateChannelBox is the only place this handler is attached,
            // and it is always attached to a NumericTextBox.
            NumericTextBox channelBox = (NumericTextBox)a;
            channelBox.QUQ4(3);
            // Clamps to the box's own range, 0 to 255 from CreateChannelBox; for example, 300
            // becomes 255 before the three values and owner.fJz() are combined and passed to XLZP.
            channelBox.Value = NumericExtensions.Clamp(channelBox.Value, channelBox.GetMinimum(), channelBox.GetMaximum());
            this.XLZP(fABu.jABk(this.owner.fJz(), (int)this.redBox.Value, (int)this.greenBox.Value, (int)this.blueBox.Value));
        }

        internal YOFg Mrxv()
        {
            return this.relatedControl;
        }

        internal void Xrxn(YOFg a)
        {
            this.relatedControl = a;
        }

        private void OnHexTextChanged(object a, EventArgs b)
        {
            if (this.isUpdating)
            {
                return;
            }
            try
            {
                string text = this.hexBox.Text;
                // Six hex digits give at most 0xFFFFFF, so the shifted fJz() byte never overlaps
                // the color bits; longer text goes to QUQ4(6) and is not parsed.
                if (text.Length > 6)
                {
                    this.hexBox.QUQ4(6);
                    return;
                }
                // Example: fJz() = 255 and "FF8000" give 0xFF000000 | 0xFF8000 = 0xFFFF8000 for
                // fABu.wAB5. Text that int.Parse rejects, such as non-hex characters, lands in the
                // catch and sets Black, leaving the typed text as it is.
                int argb = int.Parse(text, NumberStyles.HexNumber);
                this.SetColor(fABu.wAB5(this.owner.fJz() << 24 | argb), false);
            }
            catch
            {
                this.SetColor(fABu.Black, false);
            }
        }

        private void OnKeyDown(object a, p18b b)
        {
            // Enter takes one last sample at the stored location and commits this control's color
            // through owner.H2N. Any other key hands the owner originalColor instead. Both paths
            // call Rrxj first and mark the key handled with J18n.
            if (b.Q18m() == AxKeys.Enter)
            {
                Drx1.SampleColor();
                this.Rrxj();
                this.owner.H2N(this.WLZ6());
            }
            else
            {
                this.Rrxj();
                this.owner.H2N(this.originalColor);
            }
            b.J18n(true);
        }

        private void OnPickerMouseDown(object a, P1J1 b)
        {
            b.b1Jm(true);
        }

        private void OnPickerMouseUp(object a, P1J1 b)
        {
            b.b1Jm(true);
            Drx1.SampleColor();
            this.Rrxj();
            // The commit to owner.H2N is deferred through C123.h12m with a delay argument of 1.0.
            // OnCommitTimerElapsed later casts its sender to xURP and disposes it after
            // committing.
            C123.h12m(1.0, false, new EventHandler(this.OnCommitTimerElapsed), ELQe.ULf1(33612), true);
        }

        private void OnCommitTimerElapsed(object a, EventArgs b)
        {
            this.owner.H2N(this.WLZ6());
            ((xURP)a).Dispose();
        }

        private static void OnPickerMouseMove(object a, object b)
        {
            Drx1.pickLocation = ((P1J1)b).Location;
            Drx1.pickTimer.Start();
        }

        private static void OnPickTimerTick(object a, object b)
        {
            Drx1.SampleColor();
        }

        /// <summary>
        /// Uses only static fields, so the static move and tick handlers can call it; the result
        /// goes to activePicker.owner.zJS.
        /// </summary>
        private static void SampleColor()
        {
            Drx1.activePicker.owner.zJS(Drx1.ReadScreenColor(Drx1.pickLocation));
        }

        private static fABu ReadScreenColor(dAPE a)
        {
            // When the platform check passes and the point's display is not in the listed set, the
            // color comes from AppHost.FindDiagramItemAt; if that yields no value, the general screen read below is
            // used.
            if (l1RN.U16i(C123.Information.oLJQ()))
            {
                pA5n displays = Drx1.displayMap.ViewportBounds;
                if (!displays.Contains(Drx1.displayMap.PointToClient(a)))
                {
                    fABu? color = AppHost.FindDiagramItemAt(a);
                    if (color.HasValue)
                    {
                        return color.Value;
                    }
                }
            }
            return C123.O127().rLpO(a);
        }

        private void OnPickerMouseClick(object a, P1J1 b)
        {
            b.b1Jm(true);
        }

        private void InitializeControls()
        {
            // The control is 34 high with a 26 by 26 swatch. The grid is 205 by 32 with three VUWy
            // columns and one PUWI column, filled in order with the drop-down, hex box, channel
            // panel and dropper, the dropper aligned to the end.
            this.EO9n(34.0);
            this.Height = 34.0;
            this.Arxa = new j8S
            {
                Color = fABu.QAY8(),
                Size = new Size2D(26.0, 26.0)
            };
            this.layoutGrid = new GridDefinition();
            this.layoutGrid.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.PUWI
            });
            this.layoutGrid.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });
            this.layoutGrid.PUWJ(8.0);
            this.layoutGrid.Size = new Size2D(205.0, 32.0);
            this.layoutGrid.BO9L(new Size2D(205.0, 32.0));
            this.hexBox = new D4d();
            this.hexBox.FUv8(new EventHandler(this.OnHexTextChanged));
            this.redBox = this.CreateChannelBox();
            this.greenBox = this.CreateChannelBox();
            this.blueBox = this.CreateChannelBox();
            this.rgbPanel = new wOMe(false, 5.0, true, null);
            this.rgbPanel.WOFX(new YOFg[]
            {
                this.redBox,
                this.greenBox,
                this.blueBox
            });
            this.modeDropDown = new Quaratia.Components.ComboBox();
            this.modeDropDown.Width = 51.0;
            this.modeDropDown.PONF(new string[]
            {
                ELQe.ULf1(33656),
                ELQe.ULf1(33666)
            });
            // Index 0 is preselected to match the hidden rgbPanel set below; OnModeChanged shows
            // the hex box for index 0 and the channel panel for index 1.
            this.modeDropDown.MOrh(0);
            this.modeDropDown.DOr8(ControlSize.Regular);
            this.modeDropDown.nON7(new EventHandler<r144>(this.OnModeChanged));
            oOIL.zOIq dropperButton = new oOIL.zOIq();
            dropperButton.Image = HU1M.color_dropper;
            dropperButton.JOyk(false);
            dropperButton.Size = new Size2D(24.0, 24.0);
            this.layoutGrid.WOFX(new YOFg[]
            {
                new oUEl(LayoutAlignment.Middle, LayoutAlignment.Center)
                {
                    Content = this.modeDropDown
                },
                new oUEl(LayoutAlignment.Middle, LayoutAlignment.Center)
                {
                    Content = this.hexBox
                },
                new oUEl(LayoutAlignment.Middle, LayoutAlignment.Center)
                {
                    Content = this.rgbPanel
                },
                new oUEl(LayoutAlignment.End, LayoutAlignment.Center)
                {
                    Content = dropperButton
                }
            });
            this.rgbPanel.vO9I().Visible = false;
            // The handler is chosen once, at construction. While ILJR() holds and the flag was
            // unset here, this button keeps the warning handler even after the flag is later set.
            if (C123.Information.ILJR() && !YUs7.HasShownScreenRecordingWarning)
            {
                dropperButton.GOLJ(new EventHandler<c14w>(this.OnDropperWithWarningClick));
            }
            else
            {
                dropperButton.GOLJ(new EventHandler<c14w>(this.LrxF));
            }
            this.vOFS(this.layoutGrid, true);
        }

        private void OnModeChanged(object a, EventArgs b)
        {
            this.hexBox.vO9I().Visible = (this.modeDropDown.cOrm() == 0);
            this.rgbPanel.vO9I().Visible = (this.modeDropDown.cOrm() == 1);
        }

        private void OnDropperWithWarningClick(object a, c14w e)
        {
            // Closes the owner, shows the message box, records the warning as shown, then makes
            // one screen read at dAPE.Zero through the same rLpO call that ReadScreenColor uses,
            // ignoring the result.
            this.owner.Close();
            C123.Q12W(sIVi.UIVh(ELQe.ULf1(33676)), sIVi.UIVh(ELQe.ULf1(34248)), AxMessageBoxButtons.OK);
            YUs7.HasShownScreenRecordingWarning = true;
            C123.O127().rLpO(dAPE.Zero);
        }

        private NumericTextBox CreateChannelBox()
        {
            // Each channel box accepts 0 to 255 and starts at 0; OnRgbValueChanged clamps to
            // exactly this range.
            NumericTextBox qumS = new NumericTextBox(true);
            qumS.SetMinimum(0.0);
            qumS.SetMaximum(255.0);
            qumS.Value = 0.0;
            qumS.RO9Q(31.0);
            qumS.FUv8(new EventHandler(this.OnRgbValueChanged));
            return qumS;
        }

        private void SetUpdating(bool a)
        {
            this.isUpdating = a;
        }
    }
}
