/*
 * Defines editor overlay elements nested in GQI, each tied to one document object: an aov line, a
 * fixed-size dynamic-panel element, an invisible screenshot pan/zoom element, a hidden
 * selection-button element and a connector-point element. Each class overrides RFjx to refresh its
 * bounds from its object, and several gate themselves through CFjV. The screenshot element, r8o,
 * keeps pointer state across its press, move, release and hover handlers and registers with the
 * Editor through lGDI/OGDE. Its edit mode runs from WOXr(true) to WOXr(false): the second call
 * puts back the zoom and pan saved by the first and passes the edited values to zOgB.
 */
using BQY;
using E0G;
using K7T;
using Kdn;
using S1T;
using System.Collections.Generic;

namespace PQD
{
    public partial class GQI : Q0q
    {
        private partial class R8a
        {
            private partial class aov : Mok
            {
                /// <summary>
                /// Draws one dashed line whose pen width is the cross size divided by twice the
                /// editor's xGCy value; for example, a vertical element 10 wide with xGCy 5 gets
                /// width 1. Vertical orientation joins the OFWM and GFWh corners, any other joins
                /// OFWM and lFWF.
                /// </summary>
                public override void Render(lrbk.FrbA graphics)
                {
                    qrxm.Irxp bounds = this.fOSb();
                    Rendering.Stroke pen = new Rendering.Stroke(XrKJ.WrKo.GnKQ(), 1.0);
                    pen.jnH1(Quaratia.Platform.AxDashStyle.Dash);
                    if (l50.i5Q.Vertical(this.Orientation))
                    {
                        pen.Width = bounds.Width / (2.0 * this.Editor.xGCy());
                        graphics.dF52(pen, bounds.OFWM().icrB(), bounds.GFWh().icrB());
                    }
                    else
                    {
                        pen.Width = bounds.Height / (2.0 * this.Editor.xGCy());
                        graphics.dF52(pen, bounds.OFWM().icrB(), bounds.lFWF().icrB());
                    }
                }

                /// <summary>
                /// Left empty, so this element's bounds are not recomputed here.
                /// </summary>
                protected override void RFjx()
                {
                }
            }
        }

        public class G88 : HQi
        {
            /// <summary>
            /// Kept with its concrete type so CFjV and RFjx can read IsFixed and LocationInDiagram.
            /// </summary>
            private readonly Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel;

            public G88(Quaratia.DocumentModel.Objects.DynamicPanel panel, GQI owner) : base(panel, owner)
            {
                this.dynamicPanel = panel;
                COSD(true);
                vOSX(16);
                // Update runs after the settings above, so the first layout already sees them.
                Update();
            }

            public override bool xF80()
            {
                return false;
            }

            protected override Quaratia.Platform.ScalingMode qFj3()
            {
                // Both flags are set so the element neither scales nor moves off its upper-left
                // anchor.
                return Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedUpperLeft;
            }

            public override srkn.frkx RFjd()
            {
                return srkn.frkx.Default;
            }

            public override void Render(lrbk.FrbA graphics)
            {
                hOX.TOf.LqMX(graphics, this.fOSb().pcG6());
            }

            public override bool CFjV()
            {
                // Adds the panel's IsFixed flag to the base check; a panel that is not fixed fails
                // it.
                return base.CFjV() && this.dynamicPanel.IsFixed;
            }

            protected override void RFjx()
            {
                // Bounds follow the panel's location in the diagram, converted by TOqc.hcIq.
                this.LOSZ(TOqc.hcIq(this.dynamicPanel.LocationInDiagram));
            }
        }

        private class r8o : HQi
        {
            private readonly Quaratia.DocumentModel.Objects.Screenshot screenshot;

            /// <summary>
            /// True from a press until the release; move events pan only while it is set.
            /// </summary>
            private bool mouseDown;

            /// <summary>
            /// Previous drag point, used to turn each move into a relative delta.
            /// </summary>
            private irxv.srxh lastMousePosition;

            /// <summary>
            /// Press state that gates Editor notifications; mouseOver is the hover counterpart.
            /// </summary>
            private bool pressed;

            private bool mouseOver;

            private bool editing;

            /// <summary>
            /// Zoom and pan snapshot taken when editing starts and restored when it finishes.
            /// </summary>
            private double savedZoom;

            private irxv.srxh savedPan;

            public override bool Visible
            {
                get
                {
                    return base.Visible;
                }
                set
                {
                    // Hiding clears every pointer flag so no stale press or hover survives, and
                    // unregisters from the Editor just as release or leaving does.
                    base.Visible = value;
                    if (!this.Visible)
                    {
                        this.MouseDown = false;
                        this.mouseOver = false;
                        this.pressed = false;
                        if (this.Editor != null)
                        {
                            this.Editor.OGDE(this);
                        }
                    }
                }
            }

            private bool MouseDown
            {
                get
                {
                    return this.mouseDown;
                }
                set
                {
                    this.mouseDown = value;
                }
            }

            private irxv.srxh GetLastMousePosition()
            {
                return lastMousePosition;
            }

            private void SetLastMousePosition(irxv.srxh position)
            {
                lastMousePosition = position;
            }

            public override srkn.frkx RFjd()
            {
                if (this.MouseDown)
                {
                    return srkn.frkx.pc9Q();
                }
                return srkn.frkx.tc9m();
            }

            /// <summary>
            /// lGDI is called only when hover has not already called it, so lGDI runs when the
            /// first of pressed or mouseOver becomes true and OGDE when both are false.
            /// </summary>
            public override bool qFjv(irxv.srxh point)
            {
                this.MouseDown = true;
                this.SetLastMousePosition(point);
                this.pressed = true;
                if (!this.mouseOver)
                {
                    this.Editor.lGDI(this);
                }
                return true;
            }

            /// <summary>
            /// Release unregisters only if the pointer is no longer over the element.
            /// </summary>
            public override bool EFjN()
            {
                this.MouseDown = false;
                this.pressed = false;
                if (!this.mouseOver)
                {
                    this.Editor.OGDE(this);
                }
                return true;
            }

            /// <summary>
            /// Hover entry registers unless a press already did; returns false so the event is not
            /// marked handled.
            /// </summary>
            public override bool fF8Y()
            {
                this.mouseOver = true;
                if (!this.pressed)
                {
                    this.Editor.lGDI(this);
                }
                return false;
            }

            /// <summary>
            /// Leaving is detected here by testing the point against the screenshot's xFbq
            /// rectangle, since hover end has no other handler.
            /// </summary>
            public override bool oFjm(irxv.srxh point)
            {
                if (this.mouseOver && !this.screenshot.xFbq().Contains(point))
                {
                    this.mouseOver = false;
                    if (!this.pressed)
                    {
                        this.Editor.OGDE(this);
                    }
                }
                if (!this.MouseDown)
                {
                    return false;
                }
                // Delta is last minus current, scaled by zoom unless ScaleToFit; a move from
                // (100,100) to (110,100) at zoom 2 gives (-5,0), and PanBy subtracting it raises
                // Pan.X by 5.
                irxv.srxh delta = this.GetLastMousePosition() - point;
                this.PanBy(delta / (this.screenshot.ScaleToFit ? 1.0 : this.screenshot.Zoom));
                this.SetLastMousePosition(point);
                return base.oFjm(point);
            }

            private void PanBy(irxv.srxh offset)
            {
                Quaratia.DocumentModel.Objects.Screenshot screenshot = this.screenshot;
                screenshot.Pan -= offset;
                this.sOgX();
            }

            public override bool TF8r(C7v wheel)
            {
                // A zero wheel delta is not handled, letting others see the event.
                if (wheel.VqS9() == 0)
                {
                    return false;
                }
                bool zoomOut = wheel.VqS9() < 0;
                double zoom = this.screenshot.Zoom;
                // Step bands by zoom: under 0.3 uses 0.01, under 1 uses 0.1, under 4 uses 0.25,
                // under 8 uses 0.75, under 20 uses 1, otherwise 5; at an exact boundary zooming
                // out takes the lower band's step.
                double step = 5.0;
                if (zoom < 0.3 || (zoom == 0.3 && zoomOut))
                {
                    step = 0.01;
                }
                else if (zoom < 1.0 || (zoom == 1.0 && zoomOut))
                {
                    step = 0.1;
                }
                else if (zoom < 4.0 || (zoom == 4.0 && zoomOut))
                {
                    step = 0.25;
                }
                else if (zoom < 8.0 || (zoom == 8.0 && zoomOut))
                {
                    step = 0.75;
                }
                else if (zoom < 20.0 || (zoom == 20.0 && zoomOut))
                {
                    step = 1.0;
                }
                if (zoomOut)
                {
                    // Snaps down to a step multiple then one step further; from zoom 2 with step
                    // 0.25, floor(8)-1 = 7 gives 1.75.
                    double newZoom = (global::MathUtilities.MathExtensions.Floor(zoom / step) - 1.0) * step;
                    if (newZoom <= 0.01)
                    {
                        // A result at or below 0.01 is dropped, but the wheel event still counts
                        // as handled.
                        return true;
                    }
                    this.screenshot.Zoom = newZoom;
                }
                else
                {
                    // Snaps up then one step more; from zoom 2, ceiling(8)+1 = 9 gives 2.25, and a
                    // result of 100 or more is dropped.
                    double newZoom = (global::MathUtilities.MathExtensions.Ceiling(zoom / step) + 1.0) * step;
                    if (newZoom >= 100.0)
                    {
                        return true;
                    }
                    this.screenshot.Zoom = newZoom;
                }
                this.sOgX();
                return true;
            }

            public bool cOvz()
            {
                return editing;
            }

            public void WOXr(bool value)
            {
                // Only a real change starts or finishes editing, so repeating the same value does
                // nothing.
                if (this.editing != value)
                {
                    this.editing = value;
                    if (value)
                    {
                        this.StartEditing();
                    }
                    else
                    {
                        this.FinishEditing();
                    }
                }
            }

            private void StartEditing()
            {
                // Snapshot is taken before any interactive pan or zoom changes the screenshot.
                this.savedZoom = this.screenshot.Zoom;
                this.savedPan = new irxv.srxh(this.screenshot.PanX, this.screenshot.PanY);
                this.LOSZ(this.DOqG());
                this.Visible = true;
            }

            private void FinishEditing()
            {
                this.Editor.xGX5(true);
                this.LOSZ(DrxM.prxs.Pc7C);
                this.Visible = false;
                // Edited values are read before the snapshot is written back over them.
                double editedZoom = this.screenshot.Zoom;
                double editedPanX = this.screenshot.PanX;
                double editedPanY = this.screenshot.PanY;
                // Restoring first means the change handed to zOgB runs from the saved state to the
                // edited state; the lambdas read and write Zoom and Pan on each screenshot B2eT
                // returns.
                this.screenshot.Zoom = this.savedZoom;
                this.screenshot.Pan = this.savedPan;
                List<Quaratia.DocumentModel.Objects.Screenshot> screenshots = FHt.jHD.B2eT<Quaratia.DocumentModel.Objects.Screenshot>(this.screenshot);
                ValueTypes.ValuePair<double, irxv.srxh> editedState = new ValueTypes.ValuePair<double, irxv.srxh>(editedZoom, new irxv.srxh(editedPanX, editedPanY));
                this.zOgB(new P1k<ValueTypes.ValuePair<double, irxv.srxh>, Quaratia.DocumentModel.Objects.Screenshot>(
                    screenshots,
                    editedState,
                    item => new ValueTypes.ValuePair<double, irxv.srxh>(item.Zoom, item.Pan),
                    (item, state) =>
                    {
                        item.Zoom = state.First;
                        item.Pan = state.Second;
                    }));
            }

            public override bool CFjV()
            {
                // Active only while visible, which editing mode controls.
                return this.Visible;
            }

            protected override void RFjx()
            {
                // When the Editor's KGDP check passes for this screenshot, edit mode is left
                // alone; otherwise an open editing session is finished.
                if (this.Editor != null && this.Editor.KGDP(this.screenshot, true, false))
                {
                    return;
                }
                if (this.cOvz())
                {
                    this.WOXr(false);
                }
            }

            public override void Render(lrbk.FrbA graphics)
            {
            }
        }

        public class u8J : HQi
        {
            private readonly Quaratia.DocumentModel.Objects.SelectionButton selectionButton;

            public u8J(Quaratia.DocumentModel.Objects.SelectionButton button, GQI owner) : base(button, owner)
            {
                this.selectionButton = button;
                this.qFj5(srkn.frkx.Oc9I());
                // Starts hidden.
                this.Visible = false;
                this.vOSX(65536);
                this.Update();
            }

            protected override void RFjx()
            {
                // Bounds are the button's selection box shifted by the SOqj offset.
                this.LOSZ(this.selectionButton.GetSelectionBoxRectangle() + this.SOqj());
            }

            public override bool MFjQ(Quaratia.Platform.AxMouseButtons button = Quaratia.Platform.AxMouseButtons.Left)
            {
                // Passes the inverse of the current Selected state, so each click toggles it;
                // returns true to mark the click handled.
                LQ5.rQF.OOcC(!this.selectionButton.Selected, FHt.jHD.B2eT<Quaratia.DocumentModel.Objects.SelectionButton>(this.selectionButton));
                return true;
            }

            public override void Render(lrbk.FrbA graphics)
            {
            }
        }

        public partial class U8U : HQi
        {
            /// <summary>
            /// Last pointer position relative to SOqj, refreshed on every move.
            /// </summary>
            private irxv.srxh mousePosition;

            public U8U(GQI owner) : base(null, owner)
            {
                this.mousePosition = irxv.srxh.TcjZ;
                this.COSD(false);
                this.vOSX(1280);
                this.qFj5(M0m.A0p.COR4());
            }

            public void Update(FRF.sR1 obj)
            {
                // The new object is stored through vOg8 before the refresh, so Update works on it.
                this.vOg8(obj);
                this.Update();
            }

            public override bool CFjV()
            {
                // The NOgC null test comes first, so the other checks run only with an object
                // present.
                return this.NOgC() != null && base.CFjV() && q0Y.U0i.EditConnectorPoints(this.nOFO().CO3a());
            }

            protected override void RFjx()
            {
                this.mOSP(this.FOqq());
            }

            public override int qFjB()
            {
                return 1;
            }

            public override bool bFjK()
            {
                return true;
            }

            protected override Quaratia.Platform.ScalingMode qFj3()
            {
                return Quaratia.Platform.ScalingMode.Scalable;
            }

            public override bool oFjm(irxv.srxh point)
            {
                this.mousePosition = point - this.SOqj();
                return base.oFjm(point);
            }

            public override CL3.EditBase aFjX()
            {
                // The edit is built on the current NOgC object with a null second argument.
                return new Quaratia.DocumentModel.Objects.ConnPointEdit(this.NOgC(), null);
            }
        }
    }
}
