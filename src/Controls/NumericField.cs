/*
 * A labelled numeric entry field that keeps a text box's typed value in step with a stored double.
 * The constructor builds a label and a number editor and lays them out by editor mode, and it
 * wires the editor's events so that stepping, committing or pressing Enter all go through
 * CommitText. CommitText parses the text and hands it to SetValue, which clamps it, rewrites the
 * text and raises ValueChanged only when the value has moved. The isUpdating flag is shared by
 * these methods; while it is set, CommitText does nothing.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.ToolBoxes.Components;

namespace Controls
{
    public class NumericField : WUWq.GridDefinition
    {
        /// <summary>
        /// Holds ValueChanged subscribers. It is raised in SetValue only.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent valueChanged;
        private readonly mUmu.NumericTextBox textBox;
        private readonly nUd5.yUdP label;
        public XOFN.YOFg Accessory;
        /// <summary>
        /// Read by CommitText to skip committing. It is written only through SetIsUpdating and
        /// SetIsUpdatingOnClear, which are handed as delegates to the guards in SetValue and
        /// ClearValue.
        /// </summary>
        private bool isUpdating;
        /// <summary>
        /// Value last reported through ValueChanged. SetValue compares against it, and ClearValue
        /// resets it.
        /// </summary>
        private double lastValue;
        /// <summary>
        /// When false, committing empty text leaves the value alone. When true, empty text commits
        /// 0.
        /// </summary>
        private bool emptyMeansZero;

        public event EventHandler ValueChanged
        {
            add => valueChanged.Add(value, true);
            remove => valueChanged.Remove(value);
        }

        public mUmu.NumericTextBox TextBox => textBox;

        public override string Text { set => Label.Text = value; }

        private nUd5.yUdP Label => label;

        /// <summary>
        /// The defaults for minimum and maximum are the lowest and highest finite doubles, so the
        /// editor has no practical range unless a caller passes one.
        /// </summary>
        public NumericField(GeometryEditorMode mode, double minimum = -1.7976931348623157E+308, double maximum = 1.7976931348623157E+308,
                    string hint = "", bool stacked = false, string toolTip = "", EAkj.xAkT fill = null, double spacing = 0)
        {
            valueChanged = new pIyO.SimpleWeakEvent();
            nUd5.yUdP labelElement = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            labelElement.Font = new FontServices.FontSpec(B12G.C123.v128().XUBP(), 6.5);
            labelElement.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            labelElement.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            label = labelElement;
            mUmu.NumericTextBox iEditor = new mUmu.NumericTextBox(true);
            iEditor.SetIntegersOnly(false);
            iEditor.PUfd(false);
            iEditor.TUfs(false);
            textBox = iEditor;

            if (EVXj.StringExtensions.IsNotNullOrEmpty(hint))
            {
                TextBox.sUf2(hint);
            }
            // Each of these editor callbacks ends in CommitText, including OnTextBoxLostFocus,
            // which is wired through AddValueStepped.
            TextBox.AddValueStepped(new EventHandler(OnTextBoxLostFocus));
            TextBox.OOjM(new EventHandler(OnTextBoxCommitted));
            TextBox.yOjF(new EventHandler<S18i.p18b>(OnTextBoxKeyDown));

            // A mode other than Toolbar or Inspector matches no case, so no layout or children are
            // set. The range and tooltip below are still applied.
            switch (mode)
            {
                case GeometryEditorMode.Toolbar:
                    // Toolbar layout passes two fixed sizes, 10 and 42, to iUWR, and places the
                    // label before the text box.
                    bUWD(new iU02.GridSize[]
                    {
                        iU02.GridSize.VUWy
                    });
                    PUWJ(spacing);
                    iUWR(new iU02.GridSize[]
                    {
                        iU02.GridSize.Fixed(10d, Double.MinValue),
                        iU02.GridSize.Fixed(42d, Double.MinValue)
                    });
                    Label.tO96(true);
                    Label.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));
                    TextBox.VUvY(Quaratia.Platform.ControlSize.Small);
                    WOFX(new XOFN.YOFg[]
                    {
                        Label,
                        TextBox
                    });
                    nO94(false);
                    break;

                case GeometryEditorMode.Inspector:
                    // Stacked passes two entries to bUWD and one to iUWR. Otherwise one entry goes
                    // to bUWD and a fixed 12 plus PUWI go to iUWR.
                    if (stacked)
                    {
                        EUW5(2d);
                        bUWD(new iU02.GridSize[]
                        {
                            iU02.GridSize.VUWy,
                            iU02.GridSize.VUWy
                        });
                        iUWR(new iU02.GridSize[]
                        {
                            iU02.GridSize.PUWI
                        });
                    }
                    else
                    {
                        bUWD(new iU02.GridSize[]
                        {
                            iU02.GridSize.VUWy
                        });
                        iUWR(new iU02.GridSize[]
                        {
                            iU02.GridSize.Fixed(12d, Double.MinValue), iU02.GridSize.PUWI
                        });
                        PUWJ(spacing);
                        Label.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));
                    }

                    Label.tO96(false);
                    TextBox.VUvY(Quaratia.Platform.ControlSize.Regular);
                    TextBox.aLpR();

                    // With a fill, the colour editor takes the label's place in WOFX, so Label is
                    // not passed in this branch.
                    if (fill != null)
                    {
                        oOIL.zOIq fillColorEditor = new oOIL.zOIq(fill, global::Geometry.Size2D.Zero, false, false,
                            default(Func<uABq.BrushBase, uABq.BrushBase>));
                        fillColorEditor.JOyk(false);
                        fillColorEditor.rOyC(false);
                        oOIL.zOIq iBgEditor = fillColorEditor;
                        WOFX(new XOFN.YOFg[]
                        {
                            iBgEditor,
                            TextBox
                        });
                    }
                    else
                    {
                        WOFX(new XOFN.YOFg[]
                        {
                            Label,
                            TextBox
                        });
                    }
                    nO94(true);
                    break;
            }

            TextBox.SetMinimum(minimum);
            TextBox.SetMaximum(maximum);
            ToolTip = toolTip;
        }

        /// <summary>
        /// Read from the text box, not from lastValue.
        /// </summary>
        public double Value => TextBox.Value;

        public void SetValue(double value, bool bForceChange = false)
        {
            // isUpdating is set only through SetIsUpdating inside this guard, which CommitText
            // checks. This lets the text be rewritten here without feeding back into a commit.
            using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetIsUpdating), isUpdating))
            {
                if (bForceChange == true)
                {
                    // Only forced values are clamped. With a range of 0 to 10, a commit of 15
                    // becomes 10 and the text shows 10.
                    value = global::Utilities.Numerics.NumericExtensions.Clamp(value, TextBox.GetMinimum(), TextBox.GetMaximum());
                }
                // The text is rewritten on every call, even when the event below does not fire.
                TextBox.Text = EVXj.StringExtensions.ToInvariantString(value);
                // The raw value, lastValue and the event change only when IsNear with a 1e-05
                // tolerance returns false.
                if (global::Utilities.Numerics.NumericExtensions.IsNear(lastValue, value, 1e-05) == false)
                {
                    TextBox.SetRawValue(value);
                    lastValue = value;
                    valueChanged.Raise(this, EventArgs.Empty);
                }
            }
        }

        public void ClearValue()
        {
            using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetIsUpdatingOnClear), isUpdating))
            {
                // lastValue is reset to -2147483648, so the next SetValue, for example of 0, is
                // compared against that number rather than the value that was cleared.
                lastValue = Int32.MinValue;
                TextBox.SetRawValue(0d);
                TextBox.Text = "";
            }
        }

        public override void OnGotFocus(EventArgs e)
        {
            TextBox.Focus();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// The handler is registered through AddValueStepped, so a step also commits the text.
        /// </summary>
        private void OnTextBoxLostFocus(object sender, EventArgs e) => CommitText();

        private void OnTextBoxCommitted(object sender, EventArgs e)
        {
            OrmC.urmD.yroQ = null;
            CommitText();
        }

        private void OnTextBoxKeyDown(object sender, S18i.p18b e)
        {
            // Only Enter is handled; other keys are left untouched.
            if (e.l18X() != Quaratia.Constants.AxKeys.Enter) return;
            YVS5.dVSP guard = null;
            // When s187 is false, guard stays null; a using block on null is legal and disposes
            // nothing.
            if (e.s187())
            {
                guard = YVS5.dVSP.QVS4(new bVak.tVal<bool>(value => Y1pD.T1p7.e1zP = value), Y1pD.T1p7.e1zP);
            }
            using (guard)
            {
                CommitText();
            }
            // Called after the commit whether or not the guard was created.
            e.J18n(true);
        }

        public void ShowValue(Quaratia.DataModel.Properties.DataProperty<double> value)
        {
            // For an indeterminate value, SetValue runs first with the fixed number shown. Its
            // text is then replaced by the DUiT text without committing, while lastValue keeps
            // that number.
            if (value.Indeterminate == true)
            {
                SetValue(-3.702276E+07);
                TextBox.Text = gUig.yUir.DUiT(value);
            }
            else
            {
                TextBox.Text = gUig.yUir.DUiT(value);
                // A determinate value is committed through the normal parse-and-clamp path, so
                // ValueChanged can fire from here.
                CommitText();
            }
        }

        public bool EmptyMeansZero
        {
            get => emptyMeansZero;
            set => emptyMeansZero = value;
        }

        private void CommitText()
        {
            if (isUpdating) return;
            // Empty text with EmptyMeansZero false returns at once. The previous value and its
            // text are kept.
            if (EmptyMeansZero == false && EVXj.StringExtensions.IsNotNullOrEmpty(TextBox.Text) == false) return;
            if (EVXj.StringExtensions.IsNotNullOrEmpty(TextBox.Text))
            {
                TextBox.CommitText();
                // Double.Parse throws FormatException if the committed text is not a number. The
                // parsed value is forced through the editor's minimum and maximum.
                SetValue(Double.Parse(TextBox.Text), true);
            }
            else
            {
                SetValue(0d, true);
            }
        }

        private void SetIsUpdating(bool update) => isUpdating = update;

        private void SetIsUpdatingOnClear(bool result) => isUpdating = result;
    }
}
