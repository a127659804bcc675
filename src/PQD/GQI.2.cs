/*
 * A drag handle, nested in GQI, edits the corner radius of the selected objects, and GQI itself
 * gets a keyboard router. The handle (p8B) places itself just outside one edge of the object
 * returned by NOgC(), choosing the edge and drag axis from the shape category. While dragging, it
 * maps the pointer into the object's unrotated frame, turns that into a whole-number radius and
 * writes it to every object in the current edit. A single n8Z label, stored in kOqe.EOYq and
 * shared by all handles, shows the value. YFj6 sends keys to table or tree-node editors first,
 * then to point-editing helpers, and finally to the base class.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using System;
using System.Globalization;

namespace PQD
{
    public partial class GQI : E0G.Q0q
    {
        public class p8B : BQY.HQi
        {
            /// <summary>
            /// Creates the shared label only when kOqe.EOYq is null, so every later handle reuses
            /// it. The handle starts horizontal with arrow 180 and hidden; GetHandleOffset may
            /// change both axis and arrow later.
            /// </summary>
            public p8B(FRF.sR1 widget, GQI owner) :
                base(widget, owner)
            {
                if (kOqe.EOYq == null)
                {
                    GQI.n8Z label = new GQI.n8Z(Editor);
                    kOqe.EOYq = label;
                    kOqe.dO3m(label);
                }
                SF8B(MovementFreedom.Horizontal);
                arrowAngle = 180;
                Visible = false;
                Update();
            }

            /// <summary>
            /// Returns both flags combined.
            /// </summary>
            protected override ScalingMode qFj3()
            {
                return ScalingMode.FixedSize | ScalingMode.FixedCenter;
            }

            /// <summary>
            /// Any failed guard returns false before the selection test: a base refusal, an object
            /// that disallows corner radius, Editor.SGNW() false or Editor.TGDZ() true.
            /// </summary>
            public override bool CFjV()
            {
                if (!base.CFjV() || !NOgC().AllowCornerRadius || !Editor.SGNW() || Editor.TGDZ())
                {
                    return false;
                }
                return q0Y.U0i.Select(Editor.dGCA());
            }

            /// <summary>
            /// The frame has size rOqn, sits at the bounds' location plus the edge offset, and is
            /// rotated by the object's Rotation around the bounds' centre.
            /// </summary>
            protected override void RFjx()
            {
                DrxM.prxs bounds = DOqG();
                DrxM.prxs frame = new DrxM.prxs(bounds.Location + GetHandleOffset(NOgC().CornerRadius, bounds), rOqn);
                nOST(new qrxm.Irxp(frame, bounds.Center, NOgC().Rotation));
            }

            /// <summary>
            /// Besides returning an offset, each branch sets the drag axis and arrow angle, so
            /// calling it changes state. Objects that are not VectorShape count as rectangles. The
            /// gap shrinks as Editor.xGCy() grows: 5 / 2 = 2.5. Example, default branch, radius 10,
            /// width 40, xGCy 2: X = min(10, 20) - 3.5 = 6.5, Y = -2.5 - 7 = -9.5, which is above
            /// the top edge.
            /// </summary>
            private irxv.srxh GetHandleOffset(double radius, DrxM.prxs bounds)
            {
                Quaratia.Platform.Shape shape = NOgC() is Quaratia.DocumentModel.Objects.VectorShape vectorShape ? vectorShape.Shape : Quaratia.Platform.Shape.Rectangle;
                double gap = 5d / Editor.xGCy();
                // Left of the shape; the radius runs down the height, capped at half of it.
                if (l50.i5Q.xqi9(shape))
                {
                    SF8B(MovementFreedom.Vertical);
                    arrowAngle = 90;
                    return new irxv.srxh(-gap - 7d, global::MathUtilities.MathExtensions.Min(radius, bounds.Height / 2d) - 3.5);
                }
                // Right of the shape, one gap beyond its width.
                if (l50.i5Q.tqim(shape))
                {
                    SF8B(MovementFreedom.Vertical);
                    arrowAngle = -90;
                    return new irxv.srxh(bounds.Width + gap, global::MathUtilities.MathExtensions.Min(radius, bounds.Height / 2d) - 3.5);
                }
                // Below the shape, one gap beyond its height.
                if (l50.i5Q.sqiU(shape))
                {
                    SF8B(MovementFreedom.Horizontal);
                    arrowAngle = 0;
                    return new irxv.srxh(global::MathUtilities.MathExtensions.Min(radius, bounds.Width / 2d) - 3.5, bounds.Height + gap);
                }
                SF8B(MovementFreedom.Horizontal);
                arrowAngle = 180;
                return new irxv.srxh(global::MathUtilities.MathExtensions.Min(radius, bounds.Width / 2d) - 3.5, -gap - 7d);
            }

            /// <summary>
            /// The axis from MF8J() is rotated by Rotation; only Horizontal and Vertical are
            /// handled, and any other result throws.
            /// </summary>
            public override srkn.frkx RFjd()
            {
                MovementFreedom direction = l50.i5Q.Rotated(MF8J(), Rotation);
                switch (direction)
                {
                    case MovementFreedom.Horizontal:
                        return srkn.frkx.dc94();
                    case MovementFreedom.Vertical:
                        return srkn.frkx.Pc9y();
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            /// <summary>
            /// The arrow follows whichever angle GetHandleOffset set last.
            /// </summary>
            public override void Render(lrbk.FrbA graphics)
            {
                lrVk.hrVA.pnXZ(graphics, fOSb(), arrowAngle, Editor.xGCy(), false);
            }

            /// <summary>
            /// The cast throws if the current edit is not a uc7.mc5.
            /// </summary>
            public uc7.mc5 Edit => (uc7.mc5)nOFO().aOFG;

            /// <summary>
            /// The edit covers only selected objects whose AllowCornerRadius is true.
            /// </summary>
            public override CL3.EditBase aFjX()
            {
                return new uc7.mc5(FHt.jHD.G2Em<FRF.sR1>(Editor.Selection, (FRF.sR1 obj) => obj.AllowCornerRadius), false, null);
            }

            /// <summary>
            /// One radius, taken from the pointer, is written to every object in the edit, so
            /// objects with different radii end up equal. The label is refreshed before the base
            /// call.
            /// </summary>
            public override void EFjY(double deltaX, double deltaY, irxv.srxh position)
            {
                VOgb();
                double radius = GetRadiusAt(position);
                foreach (FRF.sR1 item in Edit.cqrx)
                {
                    item.CornerRadius = radius;
                }
                UpdateSizeLabel();
                base.EFjY(deltaX, deltaY, position);
            }

            /// <summary>
            /// For VectorShape objects, MultipleControlPoints(0d) runs before uFjy(true) and the
            /// label refresh.
            /// </summary>
            public override void Moved(double dx, double dy)
            {
                if (NOgC() is Quaratia.DocumentModel.Objects.VectorShape vectorShape)
                {
                    vectorShape.MultipleControlPoints(0d);
                }
                uFjy(true);
                UpdateSizeLabel();
                base.Moved(dx, dy);
            }

            /// <summary>
            /// The offset from IOq2() is rotated by -Rotation about half the size, so the radius is
            /// read along the object's own axis. It is clamped to [0, half the side] and rounded
            /// away from zero. Example, half width 50: 12.5 becomes 13, -4 becomes 0 and 80 becomes
            /// 50.
            /// </summary>
            private double GetRadiusAt(irxv.srxh position)
            {
                irxv.srxh offset = position - IOq2();
                xrnm.wrnp halfSize = NOgC().Size * 0.5;
                irxv.srxh local = lrVk.hrVA.vnXC(offset, halfSize.zcIi(), -Rotation);
                if (l50.i5Q.Horizontal(MF8J()))
                {
                    return global::MathUtilities.MathExtensions.Round(global::MathUtilities.MathExtensions.Clamp(local.X, 0d, halfSize.Width), 0, MidpointRounding.AwayFromZero);
                }
                return global::MathUtilities.MathExtensions.Round(global::MathUtilities.MathExtensions.Clamp(local.Y, 0d, halfSize.Height), 0, MidpointRounding.AwayFromZero);
            }

            /// <summary>
            /// Accepts any button.
            /// </summary>
            public override bool MFjQ(AxMouseButtons button = AxMouseButtons.Left)
            {
                return true;
            }

            /// <summary>
            /// The label stays visible while the pointer is over the handle or rOgz() is true, and
            /// it is repositioned with the current radius.
            /// </summary>
            private void UpdateSizeLabel()
            {
                kOqe.EOYq.Visible = IsOver || rOgz();
                kOqe.EOYq.cOvx(fOSb(), NOgC().CornerRadius);
            }

            private bool IsOver
            {
                get
                {
                    return isOver;
                }
                set
                {
                    isOver = value;
                }
            }

            /// <summary>
            /// The hover flag is set before the label update so visibility reflects the new state.
            /// </summary>
            public override bool fF8Y()
            {
                IsOver = true;
                UpdateSizeLabel();
                return base.fF8Y();
            }

            /// <summary>
            /// The flag is cleared first so the update can hide the label.
            /// </summary>
            public override bool qF8v()
            {
                IsOver = false;
                UpdateSizeLabel();
                return base.qF8v();
            }

            private int arrowAngle;

            private bool isOver;
        }

        public partial class n8Z : s02.u0C
        {
            /// <summary>
            /// Both texts start empty and the label hidden; cOvx fills them.
            /// </summary>
            public n8Z(sQP.HQ4 editor) :
                base(editor)
            {
                labelText = "";
                valueText = "";
                Visible = false;
            }

            /// <summary>
            /// Returns a fixed 100.
            /// </summary>
            public override int qFjB()
            {
                return 100;
            }

            private string GetValueText()
            {
                return valueText;
            }

            /// <summary>
            /// labelWidth is measured here with size 9, a 10000 limit and browser line height, and
            /// cOvx uses it right after, so the text must be set before layout.
            /// </summary>
            private void SetValueText(string value)
            {
                valueText = value;
                // Two looked-up strings are followed by the value text.
                labelText = string.Concat(DfF.nf1.i2JE(fraD.xraI.qESJ(57202)), fraD.xraI.qESJ(35694), valueText);
                labelWidth = B7o.O78.yq59(labelText, new orKY.DrKi(B7o.O78.cq50().kqah(), 9d), Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, 10000d, true).Width;
            }

            /// <summary>
            /// Example, labelWidth 30, xGCy 2: scale 0.5, width 22, height 10. The box sits 12.5
            /// above TFW0() and is shifted left by (15 + 7) * 0.5 = 11, which centres it
            /// horizontally. The radius is formatted in the current culture.
            /// </summary>
            public void cOvx(qrxm.Irxp bounds, double radius)
            {
                double scale = 1d / Editor.xGCy();
                SetValueText(radius.ToString(CultureInfo.CurrentCulture));
                double width = (labelWidth + 14d) * scale;
                irxv.srxh point = bounds.TFW0() - new irxv.srxh(0d, 25d * scale);
                LOSZ(new DrxM.prxs(point - new irxv.srxh((labelWidth / 2d + 7d) * scale, 0d), new xrnm.wrnp(width, 20d * scale)));
            }

            private double labelWidth;

            private string labelText;

            private string valueText;
        }

        /// <summary>
        /// An empty selection returns false. Only the first selected object decides the routing: a
        /// table, or a cell's containing table, goes to the table editor, and a non-root tree node
        /// goes to the tree editor, with no fallback to base. Other keys whose helper returns false
        /// break out to base.YFj6.
        /// </summary>
        public override bool YFj6(AxKeys key)
        {
            p9K.U9N selection = Selection;
            if (selection.IsEmpty())
            {
                return false;
            }
            FRF.sR1 first = FHt.jHD.First<FRF.sR1>(selection);
            if (first is Quaratia.DocumentModel.Objects.Table table)
            {
                return NOqm(table).DOu2(key);
            }
            if (first is Quaratia.DocumentModel.Objects.TableCell tableCell)
            {
                return NOqm(tableCell.ContainingTable).DOu2(key);
            }
            if (first is Quaratia.DocumentModel.Objects.TreeNodeObject treeNodeObject && !treeNodeObject.IsTreeRoot)
            {
                return fOqU(treeNodeObject).OOuF(key);
            }
            switch (key)
            {
                case AxKeys.Back:
                case AxKeys.Delete:
                    if (rOqZ(throwCommand: false))
                    {
                        return true;
                    }
                    break;
                // These two labels match combined flag values exactly; the Shift bit chooses the
                // argument.
                case AxKeys.Cancel | AxKeys.Back:
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
                    if (qOqM(Dix.KeyExtensions.HasShift(key)))
                    {
                        return true;
                    }
                    break;
                case AxKeys.Enter:
                    if (IOqw())
                    {
                        return true;
                    }
                    break;
                case AxKeys.Escape:
                    if (kOqW())
                    {
                        return true;
                    }
                    break;
                case AxKeys.Left:
                    if (MoveSelectedPoints(Quaratia.Platform.Direction.Left, false))
                    {
                        return true;
                    }
                    break;
                case AxKeys.Up:
                    if (MoveSelectedPoints(Quaratia.Platform.Direction.Up, false))
                    {
                        return true;
                    }
                    break;
                case AxKeys.Right:
                    if (MoveSelectedPoints(Quaratia.Platform.Direction.Right, false))
                    {
                        return true;
                    }
                    break;
                case AxKeys.Down:
                    if (MoveSelectedPoints(Quaratia.Platform.Direction.Down, false))
                    {
                        return true;
                    }
                    break;
                // Shift, Control or Command with an arrow all pass true as the large step.
                case AxKeys.Shift | AxKeys.Left:
                case AxKeys.Control | AxKeys.Left:
                case AxKeys.Command | AxKeys.Left:
                    if (MoveSelectedPoints(Quaratia.Platform.Direction.Left, true))
                    {
                        return true;
                    }
                    break;
                case AxKeys.Shift | AxKeys.Up:
                case AxKeys.Control | AxKeys.Up:
                case AxKeys.Command | AxKeys.Up:
                    if (MoveSelectedPoints(Quaratia.Platform.Direction.Up, true))
                    {
                        return true;
                    }
                    break;
                case AxKeys.Shift | AxKeys.Right:
                case AxKeys.Control | AxKeys.Right:
                case AxKeys.Command | AxKeys.Right:
                    if (MoveSelectedPoints(Quaratia.Platform.Direction.Right, true))
                    {
                        return true;
                    }
                    break;
                case AxKeys.Shift | AxKeys.Down:
                case AxKeys.Control | AxKeys.Down:
                case AxKeys.Command | AxKeys.Down:
                    if (MoveSelectedPoints(Quaratia.Platform.Direction.Down, true))
                    {
                        return true;
                    }
                    break;
            }
            return base.YFj6(key);
        }

        /// <summary>
        /// In connector-point mode with cOq0() passing, only the first d8H handles the key.
        /// Otherwise the KOFR test decides: false ends the call, and true gives true even if POqz()
        /// returns null.
        /// </summary>
        internal bool rOqZ(bool throwCommand)
        {
            if (q0Y.U0i.EditConnectorPoints(CO3a()) && FHt.jHD.F2en(cOq0()))
            {
                FHt.jHD.First<GQI.d8H>(XOqX()).cOXe();
                return true;
            }
            if (!q0Y.U0i.KOFR(CO3a()))
            {
                return false;
            }
            // aOFi picks nOlS over DeleteSelectedPoints; only the latter gets throwCommand.
            if (q0Y.U0i.aOFi(CO3a()))
            {
                Q0M.v0s points = POqz();
                if (points != null)
                {
                    points.nOlS();
                }
            }
            else
            {
                Q0M.v0s points = POqz();
                if (points != null)
                {
                    points.DeleteSelectedPoints(throwCommand);
                }
            }
            return true;
        }

        /// <summary>
        /// The same connector and KOFR checks as rOqZ, so KOFR mode claims arrow keys even with no
        /// points.
        /// </summary>
        private bool MoveSelectedPoints(Quaratia.Platform.Direction direction, bool large)
        {
            if (q0Y.U0i.EditConnectorPoints(CO3a()) && FHt.jHD.F2en(cOq0()))
            {
                FHt.jHD.First<GQI.d8H>(XOqX()).HOXE(direction, large);
                return true;
            }
            if (!q0Y.U0i.KOFR(CO3a()))
            {
                return false;
            }
            Q0M.v0s points = POqz();
            if (points != null)
            {
                points.hOld(direction, large);
            }
            return true;
        }

        /// <summary>
        /// Delegates to CO3a() only in KOFR mode, otherwise false.
        /// </summary>
        public bool kOqW()
        {
            if (q0Y.U0i.KOFR(CO3a()))
            {
                return CO3a().PF8C(Editor);
            }
            return false;
        }

        /// <summary>
        /// Same pattern as kOqW, using sF8h.
        /// </summary>
        public bool IOqw()
        {
            if (q0Y.U0i.KOFR(CO3a()))
            {
                return CO3a().sF8h(Editor);
            }
            return false;
        }

        /// <summary>
        /// Returns true in KOFR mode whether or not POqz() gives points.
        /// </summary>
        public bool qOqM(bool isDeleteFromKeyboard)
        {
            if (!q0Y.U0i.KOFR(CO3a()))
            {
                return false;
            }
            Q0M.v0s points = POqz();
            if (points != null)
            {
                points.UOlx(isDeleteFromKeyboard);
            }
            return true;
        }
    }
}
