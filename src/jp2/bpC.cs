/*
 * Provides the editor panel for a move action, the Eh0 returned by BjNc(). It holds combo boxes
 * for move type, size mode, easing and trajectory, X and Y text boxes with expression buttons, a
 * duration spinner and a list of boundary rows. The constructor builds the layout and wires the
 * handlers. QFwD copies the action's values into the controls, and each handler writes one control
 * back to the action through UjNg. Boundary rows each build a BinaryExpr; SaveBoundaries joins
 * them with And into BoundaryCondition, and LoadBoundaries splits that back into rows. The
 * EventType setter chooses which move behaviors the move-type box offers.
 */
namespace jp2
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.DocumentModel.Expressions;
    using Quaratia.Platform;
    using B5z;
    using B7o;
    using CRD;
    using cwp;
    using Quaratia;
    using DfF;
    using EventHelpers;
    using E92;
    using eCr;
    using Fgc;
    using FHt;
    using fraD;
    using nCs;
    using DWZ = QuaratiaRPHelper.RPComponents.Contexts.FunctionButton;
    using H5N;
    using GridSizing;
    using Quaratia.Controls;
    using hOX;
    using iej;
    using j9Z;
    using KEF;
    using LWQ;
    using NrVy;
    using P57;
    using P5x;
    using Q98;
    using Qw3;
    using FormatPanels;
    using sO9;
    using SzW;
    using U5V;
    using GridDefinitions;
    using wWE;
    using xAo;
    using xrnm;
    using yhB;
    using zFC;

    /// <summary>
    /// Edits the Eh0 returned by BjNc(). The static behavior arrays decide which move types are
    /// listed for each EventType.
    /// </summary>
    public class bpC : HAa<Eh0>
    {
        /// <summary>
        /// Lists move behaviors as display strings. EventType replaces its items, and
        /// UpdateValueEditors uses its selected index to enable the X and Y editors.
        /// </summary>
        private readonly mWT moveTypeBox;
        /// <summary>
        /// Has a fit column and two star columns. Its first cell holds either moveTypeBox or
        /// moveTypeLabel, swapped by UpdateMoveTypeCell, and it also holds the X and Y rows.
        /// </summary>
        private readonly GridDefinitions.GridDefinition moveTypeGrid;
        private readonly MCy moveTypeLabel;
        /// <summary>
        /// Visible only when the action aligns vertically or horizontally and EventType is
        /// OnResize; see UpdateSizeMode.
        /// </summary>
        private readonly AwM sizeModeRow;
        private readonly mWT sizeModeBox;
        private readonly AwM moveRow;
        private readonly HCP xBox;
        private readonly DWZ xExpressionButton;
        private readonly HCP yBox;
        private readonly DWZ yExpressionButton;
        private readonly mWT easingBox;
        private readonly NumericSpinBox durationBox;
        private readonly mWT trajectoryBox;
        private readonly AwM boundaryList;
        private readonly eew editorContext;
        /// <summary>
        /// Scopes that go with the X and Y texts. QFwD loads them from the action, the expression
        /// editor callbacks replace them, and they are passed with the text to Q718 and u71t.
        /// </summary>
        private Q9a xScope;
        private Q9a yScope;
        /// <summary>
        /// Mirrors the rows in boundaryList in the same order. SaveBoundaries builds the condition
        /// from this list, so a row must be added to or removed from both together.
        /// </summary>
        private readonly List<BoundaryRow> boundaryRows;
        private readonly MCy addBoundaryLink;
        private IxEventType eventType;
        /// <summary>
        /// Move-type choices per event type. basicBehaviors fills the box at construction, and the
        /// EventType setter switches between the other three.
        /// </summary>
        private static readonly MoveBehavior[] basicBehaviors;
        private static readonly MoveBehavior[] dragEventBehaviors;
        private static readonly MoveBehavior[] moveEventBehaviors;
        private static readonly MoveBehavior[] allBehaviors;

        public bpC(eew context, SectionHeading container)
        {
            this.boundaryRows = new List<BoundaryRow>();
            this.editorContext = context;
            // Vertical stack that holds the size-mode row, the move row, the animation row and the
            // caller's container, in that order.
            var layout = new AwM(true, 0.0, true);
            layout.NYxC(14.0);
            this.Content = layout;
            this.sizeModeBox = FormatPanel.CreateTextBlock();
            this.sizeModeBox.CY5A(0);
            this.sizeModeBox.WYJE(new EventHandler<g5l>(this.OnSizeModeChanged));
            // Size-mode section; its visibility is decided later in UpdateSizeMode and QFwD.
            this.sizeModeRow = FormatPanel.CreateTitledSection(nf1.i2JE(xraI.qESJ(181676)), this.sizeModeBox, true);
            layout.lYUx(this.sizeModeRow, true);
            var grid = new GridDefinitions.GridDefinition();
            // Three columns: a fit column for the move-type cell and two star columns for the X
            // and Y rows.
            grid.CYrC(new[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Star });
            grid.qYrN(new[] { GridSizing.GridSize.Fit });
            grid.eYjO(18.0);
            this.moveTypeGrid = grid;
            var label = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center);
            label.Text = nf1.i2JE(xraI.qESJ(181706));
            label.PYL2(new prKz(0.0, 3.0, 0.0, 0.0));
            this.moveTypeLabel = label;
            var moveType = new mWT();
            moveType.iY5f(false);
            moveType.tYy7(true);
            moveType.OYyv(true);
            // Starts with only Location and Delta at width 40, matching the default branch of
            // EventType until an event type is set.
            moveType.bYyf(LGo0(basicBehaviors));
            moveType.Width = 40.0;
            this.moveTypeBox = moveType;
            this.moveTypeBox.WYJE(new EventHandler<g5l>(this.OnMoveTypeChanged));
            // CreateCheckBoxRow returns the row grid and hands back its text box and expression
            // button through out parameters.
            GridDefinitions.GridDefinition xRow = FormatPanel.CreateCheckBoxRow(nf1.i2JE(xraI.qESJ(80440)), out this.xBox, out this.xExpressionButton, double.MaxValue);
            this.xBox.uq8N(new EventHandler(this.OnXChanged));
            this.xExpressionButton.eYmH(new EventHandler<H55>(this.OnEditXClicked));
            GridDefinitions.GridDefinition yRow = FormatPanel.CreateCheckBoxRow(nf1.i2JE(xraI.qESJ(80446)), out this.yBox, out this.yExpressionButton, double.MaxValue);
            this.yBox.uq8N(new EventHandler(this.OnYChanged));
            this.yExpressionButton.eYmH(new EventHandler<H55>(this.OnEditYClicked));
            // Cell order matters: index 0 is the move-type cell that UpdateMoveTypeCell removes
            // and reinserts at index 0.
            this.moveTypeGrid.LYU6(new kwG[] { this.moveTypeBox, xRow, yRow });
            this.moveRow = FormatPanel.CreateTitledSection(nf1.i2JE(xraI.qESJ(90838)), this.moveTypeGrid, true);
            layout.lYUx(this.moveRow, true);
            // CreateValueSection creates both the easing combo and the duration spinner, returned
            // through out parameters.
            AwM animationRow = FormatPanel.CreateValueSection(out this.easingBox, out this.durationBox, null, 18.0);
            this.easingBox.WYJE(new EventHandler<g5l>(this.OnEasingChanged));
            this.durationBox.AddTextChangedHandler(new EventHandler(this.OnDurationChanged));
            this.easingBox.bYyf(IxConstants.ValidAnimationEasings());
            layout.lYUx(animationRow, true);
            var trajectory = new mWT();
            trajectory.iY5f(false);
            trajectory.tYy7(true);
            trajectory.OYyv(true);
            trajectory.bYyf(IxConstants.ValidMoveTrajectories());
            this.trajectoryBox = trajectory;
            this.trajectoryBox.WYJE(new EventHandler<g5l>(this.OnTrajectoryChanged));
            this.boundaryList = new AwM(true, 0.0, true);
            AwM boundaryRow = FormatPanel.CreateTitledSection(nf1.i2JE(xraI.qESJ(181714)), this.boundaryList, true);
            var addLink = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center);
            // The add link is an attributed string of two runs in two typefaces of the same font
            // family, both in the UI accent color; the second run is a localized caption.
            var plus = new I5K(xraI.qESJ(81492)) { Typeface = O78.cq50().uqHr().UnWP().Dnw7(), Color = TOf.Uqam().PrimaryUiAccentColor };
            var caption = new I5K(nf1.i2JE(xraI.qESJ(181730))) { Typeface = O78.cq50().uqHr().gnWw().Dnw7(), Color = TOf.Uqam().PrimaryUiAccentColor };
            addLink.AttributedString = new t5b(new[] { new B5e(new InlineElement[] { plus, caption }) });
            this.addBoundaryLink = addLink;
            this.addBoundaryLink.eYmH(new EventHandler<H55>(this.OnAddBoundaryClicked));
            boundaryRow.lYUx(this.addBoundaryLink, true);
            // The trajectory and boundary sections go into the caller's SectionHeading, which is
            // then appended as the last layout item.
            container.Content.LYU6(new kwG[] { FormatPanel.CreateTitledSection(nf1.i2JE(xraI.qESJ(181758)), this.trajectoryBox, true), boundaryRow });
            layout.lYUx(container, true);
        }

        /// <summary>
        /// Maps each behavior through IxConstants.ToDisplayString. The combo items are these
        /// display strings, and later code compares z7u1() and R71z values against them.
        /// </summary>
        public static IEnumerable<string> LGo0(IEnumerable<MoveBehavior> behaviors) => jHD.Select(behaviors, behavior => IxConstants.ToDisplayString(behavior));

        public IxEventType EventType
        {
            get => this.eventType;
            // Sets the item list and width for the event type, then calls YjNI with BjNc(). For
            // example, OnMove gives three items (Location, Delta, WithThis) at width 75. OnResize
            // and the default case only resize and keep whatever items were there before.
            set
            {
                this.eventType = value;
                switch (this.EventType)
                {
                    case IxEventType.OnDrag:
                    case IxEventType.OnDragDrop:
                        this.moveTypeBox.bYyf(LGo0(dragEventBehaviors));
                        this.moveTypeBox.eYL5(90.0);
                        this.moveTypeBox.Width = 90.0;
                        break;
                    case IxEventType.OnMove:
                        this.moveTypeBox.bYyf(LGo0(moveEventBehaviors));
                        this.moveTypeBox.eYL5(75.0);
                        this.moveTypeBox.Width = 75.0;
                        break;
                    case IxEventType.Raised:
                        this.moveTypeBox.bYyf(LGo0(allBehaviors));
                        this.moveTypeBox.eYL5(90.0);
                        this.moveTypeBox.Width = 90.0;
                        break;
                    case IxEventType.OnResize:
                        this.moveTypeBox.eYL5(75.0);
                        this.moveTypeBox.Width = 75.0;
                        break;
                    default:
                        this.moveTypeBox.eYL5(40.0);
                        this.moveTypeBox.Width = 40.0;
                        break;
                }
                // Runs after the items change, so any reload sees the new item list.
                this.YjNI(this.BjNc());
            }
        }

        /// <summary>
        /// Fills every control from the action. When BjNc() is null, it blanks the texts, clears
        /// the selections with -1 and hides the size row.
        /// </summary>
        protected override void QFwD()
        {
            if (this.BjNc() == null)
            {
                this.xBox.Text = "";
                this.yBox.Text = "";
                this.moveTypeBox.fYS0(-1);
                this.easingBox.fYS0(-1);
                this.trajectoryBox.fYS0(-1);
                this.durationBox.Text = "";
                this.sizeModeRow.Visible = false;
                return;
            }
            // Scopes are read before the texts are set, so a text-change handler that runs writes
            // with the matching scope.
            this.xScope = this.BjNc().s7uc();
            this.yScope = this.BjNc().A7uE();
            this.xBox.Text = this.BjNc().XValue;
            this.yBox.Text = this.BjNc().YValue;
            // Must run before UpdateValueEditors, because it sets the move-type selection that
            // decides whether the editors are editable.
            this.UpdateSizeMode();
            this.easingBox.fYS0(this.BjNc().x7ui());
            this.trajectoryBox.fYS0(this.BjNc().Trajectory);
            this.durationBox.Text = this.BjNc().n7uF();
            this.LoadBoundaries();
            // Cleared only after every control has been filled. The handlers return early while
            // tjNe is set, so filling the controls does not write back to the action.
            this.tjNe = false;
            this.UpdateValueEditors();
        }

        /// <summary>
        /// Chooses between the size-mode row and the move row. For an aligned action on OnResize
        /// whose behavior is a size-delta move, it selects size (index 0) and hides the move row.
        /// Otherwise it selects index 1 and forces Delta. For an action that is not aligned, it
        /// selects z7u1() if the current list contains it, otherwise Delta. For example, a drag
        /// behavior with EventType OnMove is not in the three-item list, so Delta is shown.
        /// </summary>
        private void UpdateSizeMode()
        {
            bool alignsVertically = this.BjNc().iOsy();
            bool alignsHorizontally = this.BjNc().dOsd();
            // Non-short-circuit OR of two bools that are already evaluated; it is true when either
            // alignment holds.
            if (alignsVertically | alignsHorizontally)
            {
                this.sizeModeBox.bYyf(this.GetSizeModeItems(alignsVertically));
                bool isResize = this.EventType == IxEventType.OnResize;
                this.sizeModeRow.Visible = isResize;
                MoveBehavior moveBehavior = this.BjNc().h7ul();
                if (isResize && IxConstants.IsSizeDeltaMove(moveBehavior))
                {
                    this.sizeModeBox.fYS0(0);
                    this.moveRow.Visible = false;
                }
                else
                {
                    this.sizeModeBox.fYS0(1);
                    this.moveTypeBox.hY5I(IxConstants.ToDisplayString(MoveBehavior.Delta));
                    this.moveRow.Visible = true;
                }
            }
            else
            {
                this.sizeModeRow.Visible = false;
                this.moveTypeBox.hY5I(this.moveTypeBox.qYSs(this.BjNc().z7u1()) ? this.BjNc().z7u1() : IxConstants.ToDisplayString(MoveBehavior.Delta));
                this.moveRow.Visible = true;
            }
            this.UpdateMoveTypeCell();
        }

        /// <summary>
        /// When aligned, moveTypeLabel takes cell 0 in place of moveTypeBox; otherwise moveTypeBox
        /// takes cell 0. Removing one before inserting the other keeps exactly one of them in that
        /// cell.
        /// </summary>
        private void UpdateMoveTypeCell()
        {
            if (this.BjNc().dOsd() || this.BjNc().iOsy())
            {
                this.moveTypeGrid.nFrK(this.moveTypeBox);
                this.moveTypeGrid.cYU9(0, this.moveTypeLabel, true);
            }
            else
            {
                this.moveTypeGrid.nFrK(this.moveTypeLabel);
                this.moveTypeGrid.cYU9(0, this.moveTypeBox, true);
            }
        }

        /// <summary>
        /// Index 0 is the size choice and index 1 the move choice, as OnSizeModeChanged reads them.
        /// The first item is the SizeDeltaInverse display string when alignsVertically is true,
        /// otherwise the SizeDelta string, with its first three characters removed.
        /// </summary>
        private string[] GetSizeModeItems(bool alignsVertically) => new[]
        {
            IxConstants.ToDisplayString(alignsVertically ? MoveBehavior.SizeDeltaInverse : MoveBehavior.SizeDelta).Remove(0, 3),
            nf1.i2JE(xraI.qESJ(178384))
        };

        /// <summary>
        /// The X and Y boxes and their expression buttons are editable only when the selected index
        /// is at most 1. Every behavior array starts with Location and Delta, so those two and no
        /// selection (-1) qualify. WithThis resets easing to index 0 and disables easing and
        /// duration.
        /// </summary>
        private void UpdateValueEditors()
        {
            bool editable = this.moveTypeBox.sYSN() <= 1;
            this.xBox.VYLW(editable);
            this.yBox.VYLW(editable);
            this.xExpressionButton.VYLW(editable);
            this.yExpressionButton.VYLW(editable);
            if (this.BjNc().z7u1() == IxConstants.ToDisplayString(MoveBehavior.WithThis))
            {
                this.easingBox.fYS0(0);
                this.easingBox.VYLW(false);
                this.durationBox.VYLW(false);
            }
            else
            {
                this.easingBox.VYLW(true);
                this.durationBox.VYLW(true);
            }
            // Runs last, so the final enabled state of the duration box follows x7ui() > 0.
            this.UpdateDurationEnabled();
        }

        /// <summary>
        /// x7ui() holds the easing index: QFwD loads it into easingBox with fYS0, and
        /// OnEasingChanged writes sYSN() back through E7uj. Easing index 0 therefore disables the
        /// duration box.
        /// </summary>
        private void UpdateDurationEnabled()
        {
            this.durationBox.VYLW(this.BjNc().x7ui() > 0);
        }

        private void OnSizeModeChanged(object sender, g5l e)
        {
            if (this.BjNc() == null || this.tjNe)
                return;
            // Index 0 is the size choice from GetSizeModeItems.
            bool sizeSelected = this.sizeModeBox.sYSN() == 0;
            using (this.UjNg(null))
            {
                if (sizeSelected)
                {
                    // Stores the size-mode text as the move behavior through R71z.
                    this.BjNc().R71z(this.sizeModeBox.XY5c());
                }
                else
                {
                    // Switching back to move restores the action's behavior if the list contains
                    // it, or Delta otherwise, and then applies it like a normal move-type change.
                    this.moveTypeBox.hY5I(this.moveTypeBox.qYSs(this.BjNc().z7u1()) ? this.BjNc().z7u1() : IxConstants.ToDisplayString(MoveBehavior.Delta));
                    this.ApplyMoveType();
                }
            }
            // Set after the UjNg block so the move row is hidden exactly when size is chosen.
            this.moveRow.Visible = !sizeSelected;
        }

        private void OnMoveTypeChanged(object sender, g5l e)
        {
            if (this.BjNc() == null || this.tjNe)
                return;
            using (this.UjNg(null))
                this.ApplyMoveType();
        }

        /// <summary>
        /// Writes the selected display text as the behavior, then refreshes the editors. Boundaries
        /// are rebuilt because each row's Direction depends on the action's current behavior,
        /// h7ul().
        /// </summary>
        private void ApplyMoveType()
        {
            this.BjNc().R71z(this.moveTypeBox.XY5c());
            this.UpdateValueEditors();
            this.SaveBoundaries();
        }

        private void OnXChanged(object sender, EventArgs e)
        {
            if (this.BjNc() == null || this.tjNe)
                return;
            using (this.UjNg(null))
            {
                // Stores the text with its scope, then rebuilds the boundary conditions so they
                // reflect the action's updated state.
                this.BjNc().Q718(this.xBox.Text, this.xScope);
                this.SaveBoundaries();
            }
        }

        private void OnYChanged(object sender, EventArgs e)
        {
            if (this.BjNc() == null || this.tjNe)
                return;
            using (this.UjNg(null))
            {
                this.BjNc()?.u71t(this.yBox.Text, this.yScope);
                this.SaveBoundaries();
            }
        }

        private void OnEditXClicked(object sender, EventArgs e)
        {
            // Opens the expression editor with the current X scope and text. ApplyXExpression
            // receives the scope and text that come back.
            this.ejNY(this.editorContext, this.xScope, this.xBox.Text, false, new Action<Q9a, string>(this.ApplyXExpression));
        }

        private void OnEditYClicked(object sender, EventArgs e)
        {
            this.ejNY(this.editorContext, this.yScope, this.yBox.Text, false, new Action<Q9a, string>(this.ApplyYExpression));
        }

        private void OnEasingChanged(object sender, g5l e)
        {
            if (this.tjNe)
                return;
            // Stores the easing as an index and re-evaluates whether duration applies.
            this.BjNc().E7uj(this.easingBox.sYSN());
            this.UpdateDurationEnabled();
        }

        private void OnDurationChanged(object sender, EventArgs e)
        {
            if (!this.tjNe)
                this.BjNc().y7u7(this.durationBox.Value);
        }

        private void OnTrajectoryChanged(object sender, EventArgs e)
        {
            // The trajectory is stored as the selected index, matching fYS0(Trajectory) in QFwD.
            if (!this.tjNe)
                this.BjNc().M7uG(this.trajectoryBox.sYSN());
        }

        /// <summary>
        /// Rebuilds the rows from BoundaryCondition. The rows are cleared first, so an early return
        /// leaves the list empty. Sub-expressions that are not BinaryExpr are skipped. For each
        /// BinaryExpr, the left side must be a BoundaryDirectionLiteral and the right side a
        /// StringLiteral, or the casts throw. A condition made of two joined comparisons yields two
        /// rows.
        /// </summary>
        private void LoadBoundaries()
        {
            using (this.cYUy(true))
            {
                this.boundaryList.oFSc();
                this.boundaryRows.Clear();
            }
            List<Expr> conditions = ExprFunctions.ToSubExprs(this.BjNc().BoundaryCondition);
            if (jHD.g21B(conditions))
                return;
            string direction = null;
            string operation = null;
            string value = null;
            Q9a valueScope = null;
            foreach (Expr condition in conditions)
            {
                var binaryExpr = condition as BinaryExpr;
                if (binaryExpr == null)
                    continue;
                direction = ((BoundaryDirectionLiteral)binaryExpr.LeftExpr).DirectionString;
                // The operation is converted to its display string so it matches the entries in
                // the row's operator combo.
                operation = IxConstants.ToDisplayString(binaryExpr.Operation);
                value = ((StringLiteral)binaryExpr.RightExpr).LiteralTextValue;
                valueScope = binaryExpr.RightExpr.Scope;
                this.AddBoundaryRow(direction, operation, value, valueScope);
            }
        }

        /// <summary>
        /// Reads each row's Condition, which is a new BinaryExpr on each read, in list order, and
        /// joins them with And in the scope from njNu().TngZ(). The result replaces
        /// BoundaryCondition as a whole.
        /// </summary>
        private void SaveBoundaries()
        {
            List<Expr> conditions = jHD.c2ed(jHD.Select(this.boundaryRows, row => row.Condition));
            this.BjNc().BoundaryCondition = ExprFunctions.BuildBinaryExprFromList(conditions, LogicalComparison.And, this.BjNc().njNu().TngZ());
        }

        private void OnBoundaryRemoveRequested(object sender, EventArgs e)
        {
            using (this.UjNg(null))
            {
                // BoundaryRow raises RemoveRequested with itself as sender, so the cast recovers
                // the row to remove.
                var row = (BoundaryRow)sender;
                using (this.cYUy(true))
                {
                    this.boundaryList.nFrK(row);
                    this.boundaryRows.Remove(row);
                }
                // Saved after the removal so the stored condition no longer contains the removed
                // row.
                this.SaveBoundaries();
            }
        }

        private void OnAddBoundaryClicked(object sender, H55 e)
        {
            // Does nothing when yYLP() is false.
            if (!this.yYLP())
                return;
            using (this.UjNg(null))
            {
                this.AddBoundaryRow();
                // Saved at once so the new row's default condition (default direction, operator
                // and value) is stored on the action.
                this.SaveBoundaries();
            }
        }

        /// <summary>
        /// Creates a row with the given parts, or with the defaults when they are null, and
        /// subscribes to its events. It then appends the row to both boundaryList and boundaryRows
        /// inside one cYUy block.
        /// </summary>
        private void AddBoundaryRow(string direction = null, string operation = null, string value = null, Q9a valueScope = null)
        {
            var row = new BoundaryRow(this.editorContext, this.BjNc(), direction, operation, value, valueScope);
            using (this.cYUy(true))
            {
                row.RemoveRequested += this.OnBoundaryRemoveRequested;
                row.Changed += this.OnBoundaryChanged;
                this.boundaryList.lYUx(row, true);
                this.boundaryRows.Add(row);
            }
        }

        private void OnBoundaryChanged(object sender, EventArgs e) => this.SaveBoundaries();

        /// <summary>
        /// Callback from the expression editor. The scope is stored before the text so that the
        /// write through Q718 uses the matching pair.
        /// </summary>
        private void ApplyXExpression(Q9a scope, string text)
        {
            this.xScope = scope;
            this.xBox.Text = text;
            this.BjNc().Q718(this.xBox.Text, this.xScope);
        }

        private void ApplyYExpression(Q9a scope, string text)
        {
            this.yScope = scope;
            this.yBox.Text = text;
            this.BjNc().u71t(this.yBox.Text, this.yScope);
        }

        /// <summary>
        /// In every array, Location is at index 0 and Delta at index 1, and UpdateValueEditors
        /// relies on this order.
        /// </summary>
        static bpC()
        {
            basicBehaviors = new[]
            {
                MoveBehavior.Location,
                MoveBehavior.Delta
            };
            dragEventBehaviors = new[]
            {
                MoveBehavior.Location,
                MoveBehavior.Delta,
                MoveBehavior.Drag,
                MoveBehavior.DragX,
                MoveBehavior.DragY,
                MoveBehavior.LocationBeforeDrag
            };
            moveEventBehaviors = new[]
            {
                MoveBehavior.Location,
                MoveBehavior.Delta,
                MoveBehavior.WithThis
            };
            allBehaviors = new[]
            {
                MoveBehavior.Location,
                MoveBehavior.Delta,
                MoveBehavior.WithThis,
                MoveBehavior.Drag,
                MoveBehavior.DragX,
                MoveBehavior.DragY,
                MoveBehavior.LocationBeforeDrag
            };
        }

        /// <summary>
        /// One boundary line, made of a direction combo, an operator combo, a value box, an
        /// expression button and a remove button. Condition combines them into a BinaryExpr, and
        /// the row raises Changed or RemoveRequested for the owning panel.
        /// </summary>
        private class BoundaryRow : GridDefinitions.GridDefinition
        {
            private readonly eew context;
            private readonly Eh0 action;
            private readonly mWT directionBox;
            private readonly mWT operatorBox;
            private readonly HCP valueBox;
            private Q9a valueScope;
            private static readonly string[] operators;
            private static readonly string[] directions;
            /// <summary>
            /// True only while the constructor runs, so the initial selections and text do not
            /// raise Changed.
            /// </summary>
            private readonly bool initializing;
            private readonly WeakEvent removeRequested;
            private readonly WeakEvent changed;

            /// <summary>
            /// Scope used for every expression this row builds, taken from the action each time it
            /// is read.
            /// </summary>
            private rz2 Scope => this.action.njNu().TngZ();

            /// <summary>
            /// The first entry of directions and of operators is the default when no value is
            /// given.
            /// </summary>
            private static string DefaultDirection => jHD.First(directions);

            private static string DefaultOperator => jHD.First(operators);

            private static string DefaultValue => xraI.qESJ(32072);

            /// <summary>
            /// Converts the operator combo's display text back to a LogicalComparison.
            /// </summary>
            private LogicalComparison Operator => IxConstants.DisplayStringToLogicalComparison(this.operatorBox.XY5c());

            public BoundaryRow(
              eew context,
              Eh0 action,
              string direction = null,
              string operation = null,
              string value = null,
              Q9a valueScope = null)
            {
                this.removeRequested = new WeakEvent();
                this.changed = new WeakEvent();
                this.context = context;
                this.action = action;
                this.initializing = true;
                this.tYj7(10.0);
                this.PYL2(new prKz(0.0, 4.0, 0.0, 4.0));
                var directionCombo = new mWT();
                directionCombo.OYyv(true);
                directionCombo.bYyf(directions);
                // Loaded direction strings are localized for display; the Direction getter
                // unlocalizes the selection again.
                directionCombo.hY5I(direction != null ? IxConstants.Localize(direction) : DefaultDirection);
                directionCombo.tYy7(true);
                directionCombo.iY5f(false);
                directionCombo.Width = 52.0;
                this.directionBox = directionCombo;
                this.directionBox.TYJG(new EventHandler(this.OnEdited));
                var operatorCombo = new mWT();
                operatorCombo.OYyv(true);
                operatorCombo.iY5f(false);
                operatorCombo.Size = new wrnp(130.0, 20.0);
                operatorCombo.tYy7(true);
                operatorCombo.bYyf(operators);
                operatorCombo.hY5I(operation ?? DefaultOperator);
                operatorCombo.eYL5(92.0);
                this.operatorBox = operatorCombo;
                this.operatorBox.TYJG(new EventHandler(this.OnEdited));
                var valueText = new HCP();
                valueText.Xq8y(ControlSize.Regular);
                valueText.Text = value ?? DefaultValue;
                valueText.FqC6(false);
                this.valueBox = valueText;
                this.valueBox.uq8N(new EventHandler(this.OnEdited));
                this.valueScope = valueScope;
                DWZ expressionButton;
                var expressionCell = FormatPanel.CreateTextBoxPanel(out expressionButton);
                expressionButton.eYmH(new EventHandler<H55>(this.OnEditValueClicked));
                var removeButton = new TWm();
                removeButton.eYmH(new EventHandler<H55>(this.OnRemoveClicked));
                var removeSize = new wrnp(7.0, 7.0);
                removeButton.LYL7(removeSize);
                removeButton.Size = removeSize;
                var removeCell = new UIBase(LayoutAlignment.Far, LayoutAlignment.Center, new prKz());
                removeCell.Content = removeButton;
                removeCell.PYL2(new prKz(0.0, 0.0, 0.0, 3.0));
                this.qYrN(new[] { GridSizing.GridSize.Fit });
                // Five columns in the same order as the five cells added below. The direction
                // column has a fixed width, the operator and value columns are proportional, the
                // expression cell fits and the remove column is fixed.
                this.CYrC(new[]
                {
                  GridSizing.GridSize.Fixed(this.directionBox.Width),
                  GridSizing.GridSize.Proportional(6.0, 100.0, this.operatorBox.Width),
                  GridSizing.GridSize.Proportional(1.0, 10.0),
                  GridSizing.GridSize.Fit,
                  GridSizing.GridSize.Fixed(removeButton.Width)
                });
                this.LYU6(new kwG[] { this.directionBox, this.operatorBox, this.valueBox, expressionCell, removeCell });
                this.initializing = false;
            }

            /// <summary>
            /// Unlocalizes the selection and builds the literal according to the action's current
            /// behavior. For Location, two of the directions return at once with D7uY() or H7ug(),
            /// and the other two wrap a named variable bound to one of these into text. Delta and
            /// WithThis pick one of two variables by direction pair. Any other behavior builds text
            /// from one of two fixed strings and has no variable.
            /// </summary>
            private BoundaryDirectionLiteral Direction
            {
                get
                {
                    string text = null;
                    C9B variable = null;
                    string direction = IxConstants.Unlocalize(this.directionBox.XY5c());
                    MoveBehavior moveBehavior = this.action.h7ul();
                    switch (moveBehavior)
                    {
                        case MoveBehavior.Location:
                            if (direction == xraI.qESJ(80530))
                                return new BoundaryDirectionLiteral(direction, this.action.D7uY());
                            if (direction == xraI.qESJ(80540))
                                return new BoundaryDirectionLiteral(direction, this.action.H7ug());
                            if (direction == xraI.qESJ(80552))
                            {
                                variable = new C9B(xraI.qESJ(207788), this.action.H7ug());
                                text = xraI.qESJ(1982) + variable.Name + xraI.qESJ(207806);
                            }
                            else if (direction == xraI.qESJ(80566))
                            {
                                variable = new C9B(xraI.qESJ(207844), this.action.D7uY());
                                text = xraI.qESJ(1982) + variable.Name + xraI.qESJ(207862);
                            }
                            break;
                        case MoveBehavior.Delta:
                            if (direction.Equals(xraI.qESJ(80530)) || direction.Equals(xraI.qESJ(80566)))
                                variable = new C9B(xraI.qESJ(207708), this.action.D7uY());
                            else
                                variable = new C9B(xraI.qESJ(207732), this.action.H7ug());
                            text = string.Concat(xraI.qESJ(207756), direction, xraI.qESJ(207778), variable.Name, xraI.qESJ(1990));
                            break;
                        case MoveBehavior.WithThis:
                            if (direction.Equals(xraI.qESJ(80530)) || direction.Equals(xraI.qESJ(80566)))
                                variable = new C9B(xraI.qESJ(207902), new StringLiteral(this.Scope, xraI.qESJ(32072)));
                            else
                                variable = new C9B(xraI.qESJ(207916), new StringLiteral(this.Scope, xraI.qESJ(32072)));
                            text = string.Concat(xraI.qESJ(207756), direction, xraI.qESJ(207778), variable.Name, xraI.qESJ(1990));
                            break;
                        default:
                            string side = direction.Equals(xraI.qESJ(80530)) || direction.Equals(xraI.qESJ(80566)) ? xraI.qESJ(80830) : xraI.qESJ(80816);
                            text = string.Concat(xraI.qESJ(207756), direction, xraI.qESJ(207778), side, xraI.qESJ(1990));
                            break;
                    }
                    // A scope is created only when a variable was built; otherwise the literal
                    // gets a null scope.
                    Q9a directionScope = null;
                    if (variable != null)
                    {
                        directionScope = new Q9a();
                        directionScope.Tg1M(variable);
                    }
                    return new BoundaryDirectionLiteral(this.Scope, text, direction, directionScope, null, null);
                }
            }

            /// <summary>
            /// Built fresh on each read from the current text and scope, plus data taken from the
            /// action.
            /// </summary>
            private Expr Value => new StringLiteral(this.Scope, this.valueBox.Text, this.valueScope, this.action.a7YT(), this.action.njNu().GetTargetDataSet(this.action.aOsL()));

            /// <summary>
            /// A new expression on each read, so it always reflects the current combo and text
            /// values.
            /// </summary>
            public Expr Condition => new BinaryExpr(this.Scope, this.Operator, this.Direction, this.Value);

            private void OnEdited(object sender, EventArgs e)
            {
                if (this.initializing)
                    return;
                this.RaiseChanged();
            }

            private void OnRemoveClicked(object sender, H55 e) => this.RaiseRemoveRequested();

            /// <summary>
            /// Opens a dialog editor on the value. On OK, the row takes the new scope and text and
            /// raises Changed. O7Nc() is called on the editor whether or not OK was chosen.
            /// </summary>
            private void OnEditValueClicked(object sender, H55 e)
            {
                var dialog = new BlazorUCDialog();
                dialog.Title = nf1.i2JE(xraI.qESJ(84676));
                var page = (f9C)this.Scope.FFVG();
                var editor = new cgL(dialog, this.context, page.Diagram, this.valueScope, this.valueBox.Text, this.action.njNu().ThisObject, this.action.DiagramObject);
                editor.hjpF((DesignDocument)page.pFVH());
                dialog.RestoreFocusOnClose = false;
                if (dialog.mFEN() == AxDialogResult.OK)
                {
                    this.valueScope = editor.Ajp4();
                    this.valueBox.Text = editor.ijp5();
                    this.RaiseChanged();
                }
                editor.O7Nc();
            }

            public event EventHandler RemoveRequested
            {
                // Handlers are kept in WeakEvent and added with true as the second argument.
                add => this.removeRequested.Add(value, true);
                remove => this.removeRequested.Remove(value);
            }

            private void RaiseRemoveRequested()
            {
                this.removeRequested.Raise(this, EventArgs.Empty);
            }

            public event EventHandler Changed
            {
                add => this.changed.Add(value, true);
                remove => this.changed.Remove(value);
            }

            private void RaiseChanged()
            {
                this.changed.Raise(this, EventArgs.Empty);
            }

            static BoundaryRow()
            {
                // Order sets the defaults: GREATER_THAN is the default operator and
                // LOCAL_TOP_VALUE the default direction.
                operators = new[]
                {
                    IxConstants.GREATER_THAN,
                    IxConstants.GREATER_THAN_EQUAL,
                    IxConstants.LESS_THAN,
                    IxConstants.LESS_THAN_EQUAL
                };
                directions = new[]
                {
                    IxConstants.LOCAL_TOP_VALUE,
                    IxConstants.LOCAL_LEFT_VALUE,
                    IxConstants.LOCAL_RIGHT_VALUE,
                    IxConstants.LOCAL_BOTTOM_VALUE
                };
            }
        }
    }
}
