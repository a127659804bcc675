/*
 * A partial diagram mode sends delete, clipboard and key input by the kind of the first selected
 * object: inline links, tables, table cells, menus and tree nodes get their own handling, and
 * other keys go to pen or connector-point editing before the base mode. Cut, copy and paste only
 * reset the current tool and report the action as unhandled. The nested handle class places a
 * corner-radius grip beside a shape according to its shape test, and turns a drag position into a
 * rounded radius that it writes to every object in the pending edit. All handles share one label
 * stored in myvj.interaction, which the first handle built while it is null creates; the label
 * stays visible during hover or drag.
 */
using System;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace lMo
{
    public partial class IMY : cSr.DiagramMode
    {
        /// <summary>
        /// Only the first selected object picks the branch. It returns false on an empty selection
        /// or an unmatched kind; for tables and menus it returns the negation of Q0Tn.
        /// </summary>
        public override bool Delete()
        {
            var selection = Selection;

            if (selection.IsEmpty())
            {
                return false;
            }

            var firstObj = Wgh.zgc.First<YJv.oJ2>(selection);

            if (firstObj is InlineLink deleteLink)
            {
                var owner = deleteLink.ContainingObject;
                // The list is taken from the owner's attributed string, and each selected object
                // is then removed from it with dv4w.
                var links = owner.AttributedString.Ov43();
                foreach (var obj in selection)
                {
                    links.dv4w(obj);
                }
                // A page event for the selection and a text edit carrying the reduced link list go
                // into one compound edit, so a single ApplyEdit call applies both.
                var edit = new gcD.wce(new global::MelsaVanLib.Edits.CommandEditBase[] { lcK.ScS.ForPageEvent(Editor.Diagram, Selection), new TextEditCommands.TextEditCommand(owner, links) });
                Client.ECA2();
                ApplyEdit(edit, true);
                return true;
            }

            if (firstObj is Table deleteTable)
            {
                return !deleteTable.Q0Tn();
            }

            if (firstObj is TableCell)
            {
                // Every selected table cell is cleared, not only the first.
                Editor.mMUh(Table.CellsTextEdit.CreateEmptyCellsClear(Wgh.zgc.dTqw<TableCell>(Editor.Selection)), true);
                return true;
            }

            if (firstObj is MenuObject deleteMenu)
            {
                return !deleteMenu.Q0Tn();
            }

            if (firstObj is TreeNodeObject deleteTreeNode)
            {
                return gM2.bM9.DeleteSelectedSiblings(deleteTreeNode);
            }

            return false;
        }

        public override bool CapturesInput
        {
            get
            {
                // True while the editor's current tool passes the Pen test.
                return jSk.DiagramModeExtMethods.Pen(Editor.cMjt());
            }
        }

        public override bool Cut()
        {
            ResetCurrentTool();
            return false;
        }

        public override bool Copy()
        {
            ResetCurrentTool();
            return false;
        }

        public override bool Paste()
        {
            ResetCurrentTool();
            return false;
        }

        private void ResetCurrentTool()
        {
            // Only a current tool of type OSi.xSy is touched; any other tool is left as it is.
            if (Editor.cMjt() is OSi.xSy currentTool) currentTool.qyxs(false);
        }

        /// <summary>
        /// Tables, table cells (through their containing table) and non-root tree nodes take every
        /// key, and their controller's result is final; base.KeyDown is never consulted for them. A
        /// root tree node falls through to the switch. In every case the pen or connector action is
        /// tried first, and base.KeyDown runs only when that action returns false.
        /// </summary>
        public override bool KeyDown(AxKeys key)
        {
            var selection = Selection;

            if (selection.IsEmpty())
            {
                return false;
            }

            var firstObj = Wgh.zgc.First<YJv.oJ2>(selection);

            if (firstObj is Table table)
            {
                return GetTableController(table).vy4n(key);
            }

            if (firstObj is TableCell cell)
            {
                return GetTableController(cell.ContainingTable).vy4n(key);
            }

            if (firstObj is TreeNodeObject t && !t.IsTreeRoot)
            {
                return GetTreeNodeController(t).EyOy(key);
            }

            switch (key)
            {
                case AxKeys.Back:
                case AxKeys.Delete:
                    return DeleteSelectedVectorPoints(false) ? true : base.KeyDown(key);
                case AxKeys.Tab:
                case AxKeys.Shift | AxKeys.Tab:
                    // Both Tab and Shift+Tab call bysI, with the flag computed from the key by
                    // aTbz.
                    return bysI(DNa.wNu.aTbz(key)) ? true : base.KeyDown(key);
                case AxKeys.Enter:
                    return mysE() ? true : base.KeyDown(key);
                case AxKeys.Escape:
                    return oysG() ? true : base.KeyDown(key);
                case AxKeys.Left:
                    return MoveVectorPoints(Direction.Left, false) ? true : base.KeyDown(key);
                case AxKeys.Up:
                    return MoveVectorPoints(Direction.Up, false) ? true : base.KeyDown(key);
                case AxKeys.Right:
                    return MoveVectorPoints(Direction.Right, false) ? true : base.KeyDown(key);
                case AxKeys.Down:
                    return MoveVectorPoints(Direction.Down, false) ? true : base.KeyDown(key);
                // Shift, Control and Command with an arrow all call the move with second set to
                // true, while the plain arrows pass false.
                case AxKeys.Shift | AxKeys.Left:
                case AxKeys.Control | AxKeys.Left:
                case AxKeys.Command | AxKeys.Left:
                    return MoveVectorPoints(Direction.Left, true) ? true : base.KeyDown(key);
                case AxKeys.Shift | AxKeys.Up:
                case AxKeys.Control | AxKeys.Up:
                case AxKeys.Command | AxKeys.Up:
                    return MoveVectorPoints(Direction.Up, true) ? true : base.KeyDown(key);
                case AxKeys.Shift | AxKeys.Right:
                case AxKeys.Control | AxKeys.Right:
                case AxKeys.Command | AxKeys.Right:
                    return MoveVectorPoints(Direction.Right, true) ? true : base.KeyDown(key);
                case AxKeys.Shift | AxKeys.Down:
                case AxKeys.Control | AxKeys.Down:
                case AxKeys.Command | AxKeys.Down:
                    return MoveVectorPoints(Direction.Down, true) ? true : base.KeyDown(key);
                default:
                    return base.KeyDown(key);
            }
        }

        /// <summary>
        /// Connector-point editing comes first when the PTqx check on the selected point ids holds:
        /// the first connector hot zone gets ay6a. Otherwise a tool that is not a pen returns false
        /// so KeyDown can fall back to the base. Any pen tool returns true, even when no shape
        /// controller exists.
        /// </summary>
        internal bool DeleteSelectedVectorPoints(bool flag)
        {
            if (jSk.DiagramModeExtMethods.EditConnectorPoints(ActiveTool) && Wgh.zgc.PTqx<Guid>(SelectedConnectorPointIds))
            {
                Wgh.zgc.First<IMY.PW1>(SelectedConnectorPointHotZones).ay6a();
                return true;
            }

            if (!jSk.DiagramModeExtMethods.Pen(ActiveTool))
            {
                return false;
            }

            // An open pen calls byRT; other pen tools delete the selected points with the flag,
            // which KeyDown passes as false.
            if (jSk.DiagramModeExtMethods.OpenPen(ActiveTool))
            {
                var pointEditor = ActiveShapeController;
                if (pointEditor != null)
                {
                    pointEditor.byRT();
                }
            }
            else
            {
                var pointEditor = ActiveShapeController;
                if (pointEditor != null)
                {
                    pointEditor.DeleteSelectedPoints(flag);
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the same order as DeleteSelectedVectorPoints, and passes direction and second
        /// unchanged to jy6x or tyRW. With a pen tool it returns true even when
        /// ActiveShapeController is null.
        /// </summary>
        private bool MoveVectorPoints(Direction direction, bool second)
        {
            if (jSk.DiagramModeExtMethods.EditConnectorPoints(ActiveTool) && Wgh.zgc.PTqx<Guid>(SelectedConnectorPointIds))
            {
                Wgh.zgc.First<IMY.PW1>(SelectedConnectorPointHotZones).jy6x(direction, second);
                return true;
            }

            if (!jSk.DiagramModeExtMethods.Pen(ActiveTool))
            {
                return false;
            }

            var pointEditor = ActiveShapeController;
            if (pointEditor != null)
            {
                pointEditor.tyRW(direction, second);
            }

            return true;
        }

        public bool oysG()
        {
            // The && short-circuits, so kCSZ runs only when the active tool is a pen.
            return jSk.DiagramModeExtMethods.Pen(ActiveTool) &&
                   ActiveTool.kCSZ(Editor);
        }

        public bool mysE()
        {
            return jSk.DiagramModeExtMethods.Pen(ActiveTool) &&
                   ActiveTool.DCSf(Editor);
        }

        /// <summary>
        /// Returns true for any pen tool, even when ActiveShapeController is null and nothing is
        /// called.
        /// </summary>
        public bool bysI(bool remove)
        {
            if (jSk.DiagramModeExtMethods.Pen(ActiveTool))
            {
                var pointEditor = ActiveShapeController;

                pointEditor?.RyR4(remove);
                return true;
            }

            return false;
        }

        internal static bool lHR()
        {
            // True when no static current instance is set; hH7 returns that same field.
            return current == null;
        }

        internal static IMY hH7()
        {
            return current;
        }

        public partial class PWD : tMk.YMN
        {
            /// <summary>
            /// Passed to vmr1 in Render. yyYE sets it together with the movement freedom:
            /// -padding-7 in x gives 90, past the width gives -90, past the height gives 0, and the
            /// fallback above the shape gives 180.
            /// </summary>
            private int ayYD;
            /// <summary>
            /// Set by jCSB and cleared by OCST, so the label stays shown for the whole drag.
            /// </summary>
            private bool NyY7;
            private static PWD uyd4;

            public PWD(YJv.oJ2 widget, IMY tool) : base(widget, tool)
            {
                if (myvj.interaction == null)
                {
                    var hint = new IMY.eWW(Editor);
                    myvj.interaction = hint;
                    myvj.AddHotZone(hint);
                }

                // These start values match the fallback branch of yyYE. The handle stays hidden
                // until Update runs.
                SetMovementFreedom(MovementFreedom.Horizontal);
                ayYD = 180;

                Visible = false;
                Update();
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected override ScalingMode GetScalingMode()
            {
                return ScalingMode.FixedSize | ScalingMode.FixedCenter;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public override bool SCUa()
            {
                // The grip is offered only if the base allows it, the object allows a corner
                // radius, the editor is editable, the selection is not large, and the current tool
                // passes the Select test.
                if (base.SCUa() && SyvF().AllowCornerRadius)
                {
                    if (!Editor.IsEditable() || Editor.IsLargeSelection())
                    {
                        return false;
                    }

                    return jSk.DiagramModeExtMethods.Select(Editor.cMjt());
                }
                return false;
            }

            protected override void pCUc()
            {
                var bounds = VyvN();
                // yyYE also sets the movement freedom and ayYD, so this call must run before
                // GetStyle, eyYI or Render can read current values.
                var location = new gxqi.Qxqy(bounds.Location + yyYE(SyvF().CornerRadius, bounds), tMk.YMN.Xyvr);
                SetBounds(new SxqS.SxqM(location, bounds.Center,
                    SyvF().Rotation));
            }

            private global::Geometry.Vector2D yyYE(double cornerRadius, gxqi.Qxqy bounds)
            {
                Quaratia.Platform.Shape shape;

                if (SyvF() is Quaratia.DocumentModel.Objects.VectorShape vectorShape)
                {
                    shape = vectorShape.Shape;
                }
                else
                {
                    shape = Quaratia.Platform.Shape.Rectangle;
                }

                // The gap shrinks as Editor.BMAA() grows: with BMAA 2 the padding is 2.5.
                double padding = 5d / Editor.BMAA();

                if (G2e.a2K.UvaU(shape))
                {
                    SetMovementFreedom(MovementFreedom.Vertical);
                    ayYD = 90;
                    return new global::Geometry.Vector2D(-padding - 7d, global::Shared.Numerics.NumberExtensions.Min(cornerRadius, bounds.Height / 2d) - 3.5);
                }

                if (G2e.a2K.OvaY(shape))
                {
                    SetMovementFreedom(MovementFreedom.Vertical);
                    ayYD = -90;
                    return new global::Geometry.Vector2D(bounds.Width + padding, global::Shared.Numerics.NumberExtensions.Min(cornerRadius, bounds.Height / 2d) - 3.5);
                }

                if (G2e.a2K.ova6(shape))
                {
                    SetMovementFreedom(MovementFreedom.Horizontal);
                    ayYD = 0;
                    return new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Min(cornerRadius, bounds.Width / 2d) - 3.5, bounds.Height + padding);
                }

                // The fallback covers a plain Rectangle, which is also used for non-vector
                // objects. With width 100, radius 20 and BMAA 2, the offset is (min(20, 50) - 3.5,
                // -2.5 - 7) = (16.5, -9.5). A radius of 80 is capped at 50, which gives 46.5.
                SetMovementFreedom(MovementFreedom.Horizontal);
                ayYD = 180;
                return new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Min(cornerRadius, bounds.Width / 2d) - 3.5, -padding - 7d);
            }

            /// <summary>
            /// The pointer offset is turned back by -Rotation into the shape's unturned frame and
            /// measured along the drag axis only, clamped to 0 to half the side and rounded away
            /// from zero, so 12.5 gives 13 and a negative drag gives 0.
            /// </summary>
            private double eyYI(global::Geometry.Vector2D position)
            {
                var offset = position - qyvn();
                var halfSize = SyvF().Size * 0.5;
                var local = exQj.dxQC.CmrH(offset, new global::Geometry.Vector2D(halfSize.Width, halfSize.Height), -Rotation);
                if (G2e.a2K.Horizontal(GetMovementFreedom()))
                {
                    return Math.Round(global::Shared.Numerics.NumberExtensions.Clamp(local.X, 0d, halfSize.Width), 0, MidpointRounding.AwayFromZero);
                }
                return Math.Round(global::Shared.Numerics.NumberExtensions.Clamp(local.Y, 0d, halfSize.Height), 0, MidpointRounding.AwayFromZero);
            }

            [System.Runtime.CompilerServices.SpecialName]
            public override bxT8.rxTa GetStyle()
            {
                // The movement freedom is first rotated by the shape's Rotation, and the result
                // picks the cursor style. Any result other than Horizontal or Vertical throws.
                switch (G2e.a2K.Rotated(GetMovementFreedom(), Rotation))
                {
                    case MovementFreedom.Horizontal:
                        return bxT8.rxTa.gWbs();
                    case MovementFreedom.Vertical:
                        return bxT8.rxTa.DWb0();
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            public override void Render(Ix7j.jx7C a)
            {
                exQj.dxQC.vmr1(a, GetBounds(), ayYD, Editor.BMAA(), false);
            }

            /// <summary>
            /// This is a hard cast of the mode's pending edit, so another edit type throws
            /// InvalidCastException.
            /// </summary>
            public eh0.dht Edit => (eh0.dht)Mode.edit;

            public override global::MelsaVanLib.Edits.CommandEditBase fCUt()
            {
                // The edit covers only selected objects whose AllowCornerRadius is true.
                return new eh0.dht(Wgh.zgc.bTuF<YJv.oJ2>(Editor.Selection,
                    widget => widget.AllowCornerRadius), false, null);
            }

            /// <summary>
            /// gyvd runs first, and then one radius from eyYI goes to every object in the edit. For
            /// example, a horizontal drag that reaches local x 12.5 on a shape 100 wide sets 13 on
            /// all of them. The label is refreshed before the base scaling runs.
            /// </summary>
            public override void Scaled(double dx, double dy, global::Geometry.Vector2D point)
            {
                gyvd();
                var num = eyYI(point);
                foreach (var oj in Edit.ObjectIds)
                    oj.CornerRadius = num;

                ryYl();

                base.Scaled(dx, dy, point);
            }

            public override void Moved(double dx, double dy)
            {
                Quaratia.DocumentModel.Objects.VectorShape shape;

                if ((shape = SyvF() as Quaratia.DocumentModel.Objects.VectorShape) != null)
                {
                    // A vector shape has MultipleControlPoints(0) applied before ECUl(true) and
                    // the label refresh.
                    shape.MultipleControlPoints(0d);
                }

                ECUl(true);
                ryYl();

                base.Moved(dx, dy);
            }

            /// <summary>
            /// The shared label stays visible while the pointer is over the handle or while its
            /// drag (the pending edit) continues.
            /// </summary>
            private void ryYl()
            {
                myvj.interaction.Visible = NyY7 || Uyvf();
                // The label also gets the current bounds and radius, so it follows each drag step.
                myvj.interaction.SetCornerRadius(VyvN(), SyvF().CornerRadius);
            }

            public override bool jCSB()
            {
                // The flag is set before ryYl so the label sees the new drag state, and the base
                // result is passed through.
                NyY7 = true;
                ryYl();
                return base.jCSB();
            }

            public override bool OCST()
            {
                // Clearing the flag before ryYl leaves the label visible only while the pointer is
                // still over the handle.
                NyY7 = false;
                ryYl();
                return base.OCST();
            }
        }
    }
}
