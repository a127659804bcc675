/*
 * Edits a shadow effect value through an enable checkbox, X and Y offset boxes, a blur box limited
 * to 0–200, a spread box and a color picker, arranged in one of three grid layouts chosen by the
 * property name and the compact flag. ApplyDynamicPanelState copies a Shadow from a data property
 * into these controls, and GetValue builds a new Shadow back from them. User edits reach
 * OnValueChanged, OnColorChanged or OnFillSelected, and each of these notifies listeners through
 * eventHandlerList. The shared background flag, which SetUpdating turns on during a load, makes
 * OnValueChanged and OnValueBoxEdited return early. The color popup's visibility is tracked so
 * that loads are skipped and a cached fill is used while the popup is open.
 */
using System;
using Quaratia.Constants;
using Quaratia.Platform;
using AIVB;
using AQJ;
using BAW8;
using bVak;
using Quaratia.DataModel.Properties;
using dUED;
using gAlY;
using QMc4 = global::QuaratiaRP.QMc4;
using hOM0;
using HUwh;
using iU02;
using Dast.Effects;
using KABK;
using lLQ0;
using mUmu;
using oOIL;
using pU1q;
using S18i;
using tA1v;
using V15o;
using vAlm;
using vUEa;
using WUWq;
using XOFN;
using yrEC;
using YVS5;

namespace evc
{
    public class ivN : QuaratiaTextBox
    {
        private IUwm enabledCheck;
        private NumericTextBox offsetXBox;
        private NumericTextBox offsetYBox;
        private NumericTextBox blurBox;
        private NumericTextBox spreadBox;
        /// <summary>
        /// The swatch and input are taken out of the picker in CreateControls so that each layout
        /// can place them in its own grid cells.
        /// </summary>
        private zOIq colorSwatch;
        private YOFg colorInput;
        /// <summary>
        /// Mirrors the visibility of the picker's popup and is updated only by
        /// OnColorPopupVisibleChanged.
        /// </summary>
        private bool colorPopupVisible;
        /// <summary>
        /// Holds the last fill reported by the picker's color events; GetValue reads it only while
        /// the popup is open.
        /// </summary>
        private qAlB selectedFill;
        /// <summary>
        /// An optional extra control passed to the constructor; only the compact outer-shadow
        /// layout places it.
        /// </summary>
        private zOIq trailingControl = null;
        /// <summary>
        /// Assigned by whichever layout builder runs and shown or hidden together with the checkbox
        /// state through nO94.
        /// </summary>
        private GridDefinition valuesGrid = null;

        public UPw.ColorFillSelector wv9 { get; private set; }

        /// <summary>
        /// This is a typed view of base.content; because it uses the as operator, the getter
        /// returns null if the content is not an oUEl.
        /// </summary>
        public oUEl pvj
        {
            get => base.content as oUEl;
            set => base.content = value;
        }

        public ivN(PName propertyName, bool compact = false, zOIq extraControl = null) : base(propertyName)
        {
            dLvA.DLvO.MTTr();
            Name = propertyName;
            Value = vAUD.LAU7.bAOn;
            // This must run before any layout builder, because the builders place the controls it
            // creates.
            CreateControls(extraControl);

            // The full layout is used whenever compact is false; the early return means
            // QOHb(false) is called only for compact layouts.
            if (!compact)
            {
                pvj.Content = CreateShadowLayout(Name == Quaratia.Constants.PName.INNER_SHADOW);
                pvj.Padding = new BAW8.BoundingBox(10d);
                return;
            }

            // Only the outer-shadow and text-shadow names get a compact layout; for any other name
            // with compact set, the panel's Content is left unassigned.
            if (Name == Quaratia.Constants.PName.OUTER_SHADOW)
            {
                pvj.Content = CreateCompactOuterShadowLayout();
            }
            else if (Name == Quaratia.Constants.PName.TEXT_SHADOW)
            {
                pvj.Content = CreateCompactTextShadowLayout();
            }

            pvj.QOHb(false);
        }

        private void CreateControls(zOIq extraControl = null)
        {
            oUEl panel = new oUEl(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(BAW8.BoundingBox));
            panel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            panel.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            // Assigning pvj writes base.content, so this panel is what pvj later reads back and
            // fills with a layout.
            pvj = panel;

            ValueChanged += new System.EventHandler(base_ValueChanged);
            VisibleChanged += new System.EventHandler(Sfx);
            pvj.yOjF(new System.EventHandler<p18b>(YQp));
            Content = pvj;

            trailingControl = extraControl;
            if (trailingControl != null)
            {
                trailingControl.tO96(true);
            }

            // When the checkbox is toggled, the change goes through OnValueChanged, which also
            // shows or hides the values grid to match the checkbox.
            enabledCheck = new IUwm(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30592)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            enabledCheck.uUtw(new System.EventHandler(OnValueChanged));

            // Every numeric box is set up the same way: it is 28 wide, its text edits go to
            // OnValueChanged, and its OOjM event goes to OnValueBoxEdited.
            offsetXBox = new NumericTextBox(true);
            offsetXBox.Width = 28d;
            offsetXBox.ILpC(false);
            offsetXBox.AddTextEdited(new System.EventHandler(OnValueChanged));
            offsetXBox.OOjM(new System.EventHandler(OnValueBoxEdited));

            offsetYBox = new NumericTextBox(true);
            offsetYBox.Width = 28d;
            offsetYBox.ILpC(false);
            offsetYBox.AddTextEdited(new System.EventHandler(OnValueChanged));
            offsetYBox.OOjM(new System.EventHandler(OnValueBoxEdited));

            UPw.ColorFillSelector colorPicker = new UPw.ColorFillSelector(new QMc4(KABK.fABu.KA3L()), pU1q.HU1M.fill_color_12, Quaratia.Platform.ControlSize.RegularWide, false);
            colorPicker.W5o(true);
            colorPicker.t5H(Quaratia.Constants.PName.FILL);
            wv9 = colorPicker;

            colorSwatch = wv9.e5y();
            colorInput = wv9.X5j();
            wv9.H5K(new System.EventHandler(OnValueChanged));
            wv9.A5k(new System.EventHandler(IgnoreColorPickerEvent));
            // Two picker events, n5C and j5P, both go to OnFillSelected, which caches the fill
            // carried by the event.
            wv9.n5C(new System.EventHandler<N15m<qAlB>>(OnFillSelected));
            wv9.a4c(new System.EventHandler(OnColorChanged));
            wv9.j5P(new System.EventHandler<N15m<qAlB>>(OnFillSelected));
            // The popup's visibility drives colorPopupVisible, which decides whether loads run and
            // where GetValue gets its fill.
            wv9.y5f().VisibleChanged += new System.EventHandler(OnColorPopupVisibleChanged);
            wv9.y5f().rU2W(new System.EventHandler(OnColorPopupChanged));

            blurBox = new NumericTextBox(true);
            blurBox.Width = 28d;
            // Blur is limited to the range 0 to 200, while the offset and spread boxes have no
            // limits set here.
            blurBox.SetMinimum(0d);
            blurBox.SetMaximum(200d);
            blurBox.ILpC(false);
            blurBox.AddTextEdited(new System.EventHandler(OnValueChanged));
            blurBox.OOjM(new System.EventHandler(OnValueBoxEdited));

            // Only the full inner-shadow layout places the spread box, yet it is loaded and read
            // in every layout.
            spreadBox = new NumericTextBox(true);
            spreadBox.Width = 28d;
            spreadBox.ILpC(false);
            spreadBox.AddTextEdited(new System.EventHandler(OnValueChanged));
            spreadBox.OOjM(new System.EventHandler(OnValueBoxEdited));
        }

        /// <summary>
        /// Builds a vertical stack with the checkbox above a 210-wide grid of 4 columns and 2 rows.
        /// </summary>
        private hOM0.wOMe CreateShadowLayout(bool isInnerShadow)
        {
            wOMe layout = new wOMe(true, 17d, true);

            iUEk<IUwm> checkCell = new iUEk<IUwm>(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
            checkCell.Content = enabledCheck;

            GridDefinition grid = new GridDefinition();
            grid.RO9Q(210d);
            // The third column is 64 wide for an inner shadow and 40 otherwise; the inner-shadow
            // variant puts the spread control in the seventh of the eight slots.
            grid.iUWR(new iU02.GridSize[4]
            {
                iU02.GridSize.Fixed(37d, double.MinValue),
                iU02.GridSize.VUWy,
                iU02.GridSize.Fixed(isInnerShadow ? 64d : 40d, double.MinValue),
                iU02.GridSize.VUWy
            });
            grid.bUWD(new iU02.GridSize[2]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy
            });
            grid.PUWJ(11d);
            grid.EUW5(15d);
            valuesGrid = grid;

            GridDefinition spreadRow = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30608)), spreadBox, 2, Quaratia.Platform.ControlSize.Micro);

            // The eight children match the 4×2 grid: swatch, color input, X offset and Y offset,
            // then two blanks, then spread or a blank, then blur.
            valuesGrid.WOFX(new XOFN.YOFg[8]
            {
                new oUEl(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                {
                    Content = colorSwatch
                },
                colorInput,
                new oUEl(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                {
                    Content = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30624)), offsetXBox, 2, Quaratia.Platform.ControlSize.Micro)
                },
                new oUEl(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                {
                    Content = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30630)), offsetYBox, 2, Quaratia.Platform.ControlSize.Micro)
                },
                new XOFN.YOFg(),
                new XOFN.YOFg(),
                isInnerShadow ? spreadRow : new XOFN.YOFg(),
                yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30636)), blurBox, 2, Quaratia.Platform.ControlSize.Micro)
            });

            layout.WOFX(new XOFN.YOFg[] { checkCell, valuesGrid });
            return layout;
        }

        /// <summary>
        /// Builds a header row holding the checkbox, swatch and color input above a 140-wide grid
        /// of two equal columns, which holds X offset, blur, Y offset and a blank; there is no
        /// spread control in this layout.
        /// </summary>
        private hOM0.wOMe CreateCompactTextShadowLayout()
        {
            wOMe layout = new wOMe(true, 17d, true);
            wOMe header = new wOMe(false, 11d, true);
            // The checkbox's label text is cleared in this layout only, and the narrow 10-wide
            // cell holds just the box.
            enabledCheck.Text = "";

            iUEk<IUwm> checkCell = new iUEk<IUwm>(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
            checkCell.RO9Q(10d);
            checkCell.Content = enabledCheck;
            checkCell.KO99(new BAW8.BoundingBox(0d, 0d, 5d, 0d));

            valuesGrid = new GridDefinition();
            valuesGrid.RO9Q(140d);
            valuesGrid.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.Proportional(1d, double.MinValue, double.MaxValue),
                iU02.GridSize.Proportional(1d, double.MinValue, double.MaxValue)
            });
            valuesGrid.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy
            });
            valuesGrid.PUWJ(10d);
            valuesGrid.EUW5(15d);

            valuesGrid.WOFX(new XOFN.YOFg[4]
            {
                new oUEl(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                {
                    Content = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30624)), offsetXBox, 2, Quaratia.Platform.ControlSize.Micro)
                },
                new oUEl(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                {
                    Content = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30636)), blurBox, 2, Quaratia.Platform.ControlSize.Micro)
                },
                new oUEl(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                {
                    Content = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30630)), offsetYBox, 2, Quaratia.Platform.ControlSize.Micro)
                },
                new XOFN.YOFg()
            });

            header.WOFX(new XOFN.YOFg[] { checkCell, colorSwatch, colorInput });
            layout.WOFX(new XOFN.YOFg[] { header, valuesGrid });
            return layout;
        }

        /// <summary>
        /// Keeps the checkbox label and adds a tooltip, then builds a 230-wide grid with fixed,
        /// auto and two proportional columns.
        /// </summary>
        private hOM0.wOMe CreateCompactOuterShadowLayout()
        {
            wOMe layout = new wOMe(true, 17d, true);
            enabledCheck.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30648));

            iUEk<IUwm> checkCell = new iUEk<IUwm>(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
            checkCell.Content = enabledCheck;

            valuesGrid = new GridDefinition();
            valuesGrid.RO9Q(230d);
            valuesGrid.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.Fixed(37d, double.MinValue),
                iU02.GridSize.VUWy,
                iU02.GridSize.Proportional(1d, double.MinValue, double.MaxValue),
                iU02.GridSize.Proportional(1d, double.MinValue, double.MaxValue)
            });
            valuesGrid.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy
            });
            valuesGrid.PUWJ(11d);
            valuesGrid.EUW5(15d);

            valuesGrid.WOFX(new XOFN.YOFg[5]
            {
                new oUEl(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                {
                    Content = colorSwatch
                },
                colorInput,
                new oUEl(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                {
                    Content = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30624)), offsetXBox, 2, Quaratia.Platform.ControlSize.Micro)
                },
                new oUEl(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                {
                    Content = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30630)), offsetYBox, 2, Quaratia.Platform.ControlSize.Micro)
                },
                new XOFN.YOFg()
            });

            // The two WOFX calls together supply 8 children for the 4×2 grid. When a trailing
            // control is given, it takes the last slot with 22 on its first edge set through KO99,
            // and blur moves one column left; otherwise blur fills the last slot.
            if (trailingControl != null)
            {
                trailingControl.KO99(new BAW8.BoundingBox(22d, 0d, 0d, 0d));
                valuesGrid.WOFX(new XOFN.YOFg[3]
                {
                    new XOFN.YOFg(),
                    new oUEl(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                    {
                        Content = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30636)), blurBox, 2, Quaratia.Platform.ControlSize.Micro)
                    },
                    trailingControl
                });
            }
            else
            {
                valuesGrid.WOFX(new XOFN.YOFg[3]
                {
                    new XOFN.YOFg(),
                    new XOFN.YOFg(),
                    new oUEl(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
                    {
                        Content = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30636)), blurBox, 2, Quaratia.Platform.ControlSize.Micro)
                    }
                });
            }

            layout.WOFX(new XOFN.YOFg[] { checkCell, valuesGrid });
            return layout;
        }

        /// <summary>
        /// Unlike OnValueChanged, this handler neither checks background nor clears Indeterminate.
        /// </summary>
        private void OnColorChanged(object sender, System.EventArgs e)
        {
            // The fill is cached so GetValue can return it while the popup is open.
            selectedFill = wv9.H5L();
            eventHandlerList.vIyi(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Takes the fill from the event arguments rather than reading it back from the picker.
        /// </summary>
        private void OnFillSelected(object sender, N15m<qAlB> e)
        {
            selectedFill = e.Value;
            eventHandlerList.vIyi(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// While the popup is open, ApplyDynamicPanelState does nothing and GetValue may use
        /// selectedFill; when the popup closes, focus goes back to the content panel.
        /// </summary>
        private void OnColorPopupVisibleChanged(object sender, System.EventArgs e)
        {
            colorPopupVisible = wv9.y5f().Visible;
            if (colorPopupVisible)
            {
                return;
            }

            content.Focus();
        }

        /// <summary>
        /// For example, when the user unchecks the box, the grid receives nO94(false),
        /// Indeterminate becomes false and listeners are notified; during a load, all of this is
        /// skipped.
        /// </summary>
        private void OnValueChanged(object sender, System.EventArgs e)
        {
            if (background)
            {
                return;
            }

            valuesGrid.nO94(enabledCheck.Selected);
            Indeterminate = false;
            eventHandlerList.vIyi(this, System.EventArgs.Empty);
        }

        private void OnValueBoxEdited(object sender, System.EventArgs e)
        {
            if (background)
            {
                return;
            }

            // The cast assumes the sender is one of the four numeric boxes subscribed in
            // CreateControls; any other sender would throw InvalidCastException.
            NumericTextBox box = (NumericTextBox)sender;
            if (!box.tOHB())
            {
                // Writing Value back onto itself when tOHB() is false makes the box re-apply its
                // value; edits made during a load are skipped by the background check above.
                box.Value = box.Value;
            }
        }

        private void IgnoreColorPickerEvent(object sender, System.EventArgs e)
        {
        }

        private void OnColorPopupChanged(object sender, System.EventArgs e)
        {
            TUJj(wv9.y5f().gUJT());
        }

        /// <summary>
        /// The source must be a DataProperty&lt;Shadow&gt;, or the cast below throws
        /// InvalidCastException. The whole load is skipped while the color popup is open, so a load
        /// cannot replace a color that is being picked.
        /// </summary>
        public override void ApplyDynamicPanelState(tA1v.lA1f source)
        {
            if (colorPopupVisible)
            {
                return;
            }

            // Runs the load with background set through SetUpdating, so the change handlers return early
            // and do not treat the programmatic writes as user edits; the passed-in background is
            // presumably what gets restored when the scope ends.
            using (YVS5.dVSP updating = YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetUpdating), background))
            {
                Indeterminate = source.Indeterminate;
                Dast.Effects.Shadow shadow = ((Quaratia.DataModel.Properties.DataProperty<Dast.Effects.Shadow>)(object)source).Value;

                bool on = shadow.On;
                enabledCheck.Selected = on;
                // The grid follows the loaded On flag, in the same way OnValueChanged makes it
                // follow a user toggle.
                valuesGrid.nO94(on);

                // A box whose tOHB() is true keeps its current value. For example, when this is
                // true for offsetXBox, a loaded OffsetX of 5 is not written into it.
                if (!offsetXBox.tOHB())
                {
                    offsetXBox.Value = shadow.OffsetX;
                }

                if (!offsetYBox.tOHB())
                {
                    offsetYBox.Value = shadow.OffsetY;
                }

                if (!blurBox.tOHB())
                {
                    blurBox.Value = shadow.BlurRadius;
                }

                // The color is always applied and has no tOHB-style check, unlike the numeric
                // boxes.
                wv9.b5F(new global::QuaratiaRP.QMc4(shadow.Color));

                if (!spreadBox.tOHB())
                {
                    spreadBox.Value = shadow.Spread;
                }

                // Listeners are notified inside the scope, while background is still set, so the
                // handlers that check background ignore any edits this causes.
                eventHandlerList.vIyi(this, System.EventArgs.Empty);
            }
        }

        public override object GetValue()
        {
            qAlB fill;
            // The cached fill is used only while the popup is open and the fill is not an FAld; in
            // every other case the current fill is read from the picker.
            if (colorPopupVisible && !((object)selectedFill is vAlm.FAld))
            {
                fill = selectedFill;
            }
            else
            {
                fill = wv9.H5L();
            }

            // Spread is always read from its box, so in the compact layouts, where that box is not
            // shown, the value comes from the last load or edit.
            return new Dast.Effects.Shadow(enabledCheck.Selected, offsetXBox.Value, offsetYBox.Value, blurBox.Value, spreadBox.Value, new System.Nullable<KABK.fABu>(fill.Color));
        }

        /// <summary>
        /// This is the setter handed to the dVSP scope in ApplyDynamicPanelState, which turns
        /// background on for the duration of a load.
        /// </summary>
        private void SetUpdating(bool updating)
        {
            background = updating;
        }
    }
}
