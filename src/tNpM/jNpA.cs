/*
 * Builds and runs a property panel that edits a move action on the object returned by Wgce(). It
 * covers how the object moves (behavior plus X and Y values), its resize mode, easing, duration,
 * trajectory and a list of boundary conditions. tLKO copies the object's state into the controls,
 * and the control handlers write each change back, skipping while egcZ is set. The move-behavior
 * list is swapped whenever EventType is set. The resize-mode section only shows for resize events
 * on anchored or resize-target objects. Boundary conditions live as BoundaryRow grids kept in
 * boundaryRows; each add, remove, row edit, behavior change or typed X/Y change rebuilds one
 * And-joined condition from all rows through SaveBoundaries.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;

namespace tNpM
{
    /// <summary>
    /// Wgce, egcZ, sgcQ, VOFf, Rgc0, Qgcv and CO95 are not declared in this class, so they come
    /// from the kgcm.lgct&lt;mgEx.ogGz&gt; base.
    /// </summary>
    public class jNpA : kgcm.lgct<mgEx.ogGz>
    {
        #region Static Fields and Constants

        /// <summary>
        /// Every list below starts with Location then Delta, so indexes 0 and 1 mean the same
        /// behavior in each of them. UpdateEnabledState relies on this when it enables the X/Y
        /// fields for indexes up to 1.
        /// </summary>
        private static readonly MoveBehavior[] basicMoveBehaviors = new[] { MoveBehavior.Location, MoveBehavior.Delta };
        /// <summary>
        /// Loaded by the EventType setter for drag and drag-drop events; it has no WithThis entry.
        /// </summary>
        private static readonly MoveBehavior[] dragMoveBehaviors = new[] { MoveBehavior.Location, MoveBehavior.Delta, MoveBehavior.Drag, MoveBehavior.DragX, MoveBehavior.DragY, MoveBehavior.LocationBeforeDrag };
        private static readonly MoveBehavior[] withThisMoveBehaviors = new[] { MoveBehavior.Location, MoveBehavior.Delta, MoveBehavior.WithThis };
        /// <summary>
        /// Loaded only for raised events, the one case offering both WithThis and the drag entries.
        /// </summary>
        private static readonly MoveBehavior[] allMoveBehaviors = new[] { MoveBehavior.Location, MoveBehavior.Delta, MoveBehavior.WithThis, MoveBehavior.Drag, MoveBehavior.DragX, MoveBehavior.DragY, MoveBehavior.LocationBeforeDrag };

        private readonly Quaratia.Components.ComboBox moveBehaviorDropDown;
        private readonly WUWq.GridDefinition moveRow;
        private readonly nUd5.yUdP moveLabel;
        private readonly hOM0.wOMe resizeModeSection;
        private readonly Quaratia.Components.ComboBox resizeModeDropDown;
        private readonly hOM0.wOMe moveSection;
        private readonly KUQl.PUQK xValueTextBox;
        private readonly EOVT.MOVH xValueEditButton;
        private readonly KUQl.PUQK yValueTextBox;
        private readonly EOVT.MOVH yValueEditButton;
        private readonly Quaratia.Components.ComboBox easingDropDown;
        private readonly mUmu.NumericTextBox durationEditor;
        private readonly Quaratia.Components.ComboBox trajectoryDropDown;
        private readonly hOM0.wOMe boundaryRowsPanel;
        private readonly qsM.MsA project;
        /// <summary>
        /// Variable scopes paired with the X text; they are replaced from the object in tLKO or
        /// from the edit dialog, and passed along with the text on every write back.
        /// </summary>
        private lyIT.IyIH xValueVariables;
        private lyIT.IyIH yValueVariables;
        /// <summary>
        /// Mirrors the rows placed in boundaryRowsPanel, in the same order. SaveBoundaries reads
        /// only this list, so every add and remove changes the panel and the list together.
        /// </summary>
        private readonly List<BoundaryRow> boundaryRows;
        private readonly nUd5.yUdP addBoundaryLink;
        private IxEventType eventType;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the sections in the order they are added to Content: resize mode, move row,
        /// easing and duration, then optionsPanel carrying trajectory and boundaries. Each
        /// control's handler is attached as it is built.
        /// </summary>
        public jNpA(qsM.MsA project, mtr.Jtx optionsPanel)
        {
            WUWq.GridDefinition xValueRow;
            WUWq.GridDefinition yValueRow;
            hOM0.wOMe animationRow;
            hOM0.wOMe boundarySection;

            boundaryRows = new List<BoundaryRow>();
            this.project = project;

            // Root container of the panel; each later Content.vOFS call appends one section after
            // the previous one.
            var content = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            content.IOM4(14d);
            Content = content;

            resizeModeDropDown = FNaU.aNa1.zNaH();
            // Index 0 is the resize entry and index 1 the move entry built by GetResizeModeItems,
            // so the default starts in resize mode.
            resizeModeDropDown.DefaultIndex = 0;
            resizeModeDropDown.nON7(new EventHandler<B148.r144>(OnResizeModeChanged));
            resizeModeSection = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(186134)), resizeModeDropDown, true);
            Content.vOFS(resizeModeSection, true);

            moveRow = new WUWq.GridDefinition();
            // Three columns: the first cell holds either moveBehaviorDropDown or moveLabel,
            // followed by the X and Y value rows.
            moveRow.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.PUWI });
            moveRow.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            moveRow.pUWp(18d);

            // Not placed in the row here; UpdateMoveRowLayout swaps it into the first cell instead
            // of the dropdown for anchored or resize-target objects.
            moveLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            moveLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(186164));
            moveLabel.KO99(new BAW8.BoundingBox(0d, 3d, 0d, 0d));

            moveBehaviorDropDown = new Quaratia.Components.ComboBox();
            moveBehaviorDropDown.IsEditable = false;
            moveBehaviorDropDown.OpenOnClick = true;
            moveBehaviorDropDown.AutoSizeDropDownWidth = true;
            // Starts with the basic list at width 40, matching the default branch of the EventType
            // setter.
            moveBehaviorDropDown.PONF(NNpq(basicMoveBehaviors));
            moveBehaviorDropDown.Width = 40d;
            moveBehaviorDropDown.nON7(new EventHandler<B148.r144>(OnMoveBehaviorChanged));

            // jNaL returns the whole X row and hands back its text box and edit button through out
            // parameters so they can be wired here.
            xValueRow = FNaU.aNa1.jNaL(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79912)), out xValueTextBox, out xValueEditButton, double.MaxValue);
            xValueTextBox.FUv8(new EventHandler(OnXValueChanged));
            xValueEditButton.GOLJ(new EventHandler<b14t.c14w>(OnXValueEditClicked));

            yValueRow = FNaU.aNa1.jNaL(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79918)), out yValueTextBox, out yValueEditButton, double.MaxValue);
            yValueTextBox.FUv8(new EventHandler(OnYValueChanged));
            yValueEditButton.GOLJ(new EventHandler<b14t.c14w>(OnYValueEditClicked));

            moveRow.WOFX(new XOFN.YOFg[] { moveBehaviorDropDown, xValueRow, yValueRow });
            moveSection = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(90310)), moveRow, true);
            Content.vOFS(moveSection, true);

            // WNaT builds the easing/duration row and returns both editors through out parameters;
            // the easing items are filled after the handlers are attached.
            animationRow = FNaU.aNa1.WNaT(out easingDropDown, out durationEditor, null, 18d);
            easingDropDown.nON7(new EventHandler<B148.r144>(OnEasingChanged));
            durationEditor.AddTextEdited(new EventHandler(OnDurationChanged));
            easingDropDown.PONF(IxConstants.ValidAnimationEasings());
            Content.vOFS(animationRow, true);

            trajectoryDropDown = new Quaratia.Components.ComboBox();
            trajectoryDropDown.IsEditable = false;
            trajectoryDropDown.OpenOnClick = true;
            trajectoryDropDown.AutoSizeDropDownWidth = true;
            trajectoryDropDown.PONF(IxConstants.ValidMoveTrajectories());
            trajectoryDropDown.nON7(new EventHandler<B148.r144>(OnTrajectoryChanged));

            // Holds only the BoundaryRow grids; the add link is appended to boundarySection after
            // this panel, so rows are added to and removed from the panel without touching the
            // link.
            boundaryRowsPanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            boundarySection = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(186172)), boundaryRowsPanel, true);

            addBoundaryLink = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // The link text is two runs, an icon glyph and a label, both in the accent color,
            // joined into a single paragraph.
            var addIcon = new Y1ko.g1kh(lLQ0.ELQe.ULf1(80964), null);
            addIcon.Typeface = B12G.C123.v128().iUY9().GAo7().HAQ1();
            addIcon.Color = gUig.yUir.zUBD().PrimaryUiAccentColor;
            var addText = new Y1ko.g1kh(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(186188)), null);
            addText.Typeface = B12G.C123.v128().iUY9().iAoC().HAQ1();
            addText.Color = gUig.yUir.zUBD().PrimaryUiAccentColor;
            var addParagraph = new M1kH.V1k9(new Y1ko.g1kh[] { addIcon, addText }, AxStringAlignment.Near, 0d, default(DAAo.LAAh));
            addBoundaryLink.AttributedString = new c17M.P17A(new M1kH.V1k9[] { addParagraph });
            addBoundaryLink.GOLJ(new EventHandler<b14t.c14w>(OnAddBoundaryClicked));
            boundarySection.vOFS(addBoundaryLink, true);

            // The trajectory section and the boundary section go into the options panel's inner
            // container, and the options panel itself is appended last.
            optionsPanel.Utw().WOFX(new XOFN.YOFg[] { FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(186216)), trajectoryDropDown, true), boundarySection });
            Content.vOFS(optionsPanel, true);
        }

        #endregion

        /// <summary>
        /// Maps each behavior to its display string lazily through Select. The dropdown items and
        /// the object's stored behavior text (igEH) are compared as these strings, so
        /// ToDisplayString is the only link between enum and list. For example, the basic list
        /// yields the two strings for Location and Delta.
        /// </summary>
        public static IEnumerable<string> NNpq(IEnumerable<MoveBehavior> behaviors)
        {
            return eVaz.mVap.Select<MoveBehavior, string>(behaviors, type => IxConstants.ToDisplayString(type));
        }

        public IxEventType EventType
        {
            get
            {
                return eventType;
            }
            set
            {
                // The event type picks the behavior list and sets RO9Q and Width to the same
                // value. OnResize and unmatched types only change the width and keep whichever
                // list was loaded last. For example, OnDragDrop loads the six drag entries at
                // width 90. Rgc0 runs last, once the list and width are final.
                eventType = value;
                switch (EventType)
                {
                    case IxEventType.Raised:
                        moveBehaviorDropDown.PONF(NNpq(allMoveBehaviors));
                        moveBehaviorDropDown.RO9Q(90d);
                        moveBehaviorDropDown.Width = 90d;
                        break;
                    case IxEventType.OnResize:
                        moveBehaviorDropDown.RO9Q(75d);
                        moveBehaviorDropDown.Width = 75d;
                        break;
                    case IxEventType.OnDrag:
                    case IxEventType.OnDragDrop:
                        moveBehaviorDropDown.PONF(NNpq(dragMoveBehaviors));
                        moveBehaviorDropDown.RO9Q(90d);
                        moveBehaviorDropDown.Width = 90d;
                        break;
                    case IxEventType.OnMove:
                        moveBehaviorDropDown.PONF(NNpq(withThisMoveBehaviors));
                        moveBehaviorDropDown.RO9Q(75d);
                        moveBehaviorDropDown.Width = 75d;
                        break;
                    default:
                        moveBehaviorDropDown.RO9Q(40d);
                        moveBehaviorDropDown.Width = 40d;
                        break;
                }
                Rgc0(Wgce());
            }
        }

        /// <summary>
        /// With no object, every field is emptied, the dropdowns are deselected with -1 and the
        /// resize section is hidden. Otherwise the object's values are copied in, the behavior and
        /// layout are chosen, and the boundary rows are rebuilt. egcZ is cleared only after every
        /// control is filled, then the enabled states are refreshed.
        /// </summary>
        protected override void tLKO()
        {
            if (Wgce() == null)
            {
                xValueTextBox.Text = "";
                yValueTextBox.Text = "";
                moveBehaviorDropDown.MOrh(-1);
                easingDropDown.MOrh(-1);
                trajectoryDropDown.MOrh(-1);
                durationEditor.Text = "";
                resizeModeSection.Visible = false;
                return;
            }

            // The scopes are read before the texts so that xValueVariables and yValueVariables
            // already match the text set just after.
            xValueVariables = Wgce().KgEL();
            yValueVariables = Wgce().vgEs();
            xValueTextBox.Text = Wgce().XValue;
            yValueTextBox.Text = Wgce().YValue;
            UpdateMoveBehaviorOptions();
            easingDropDown.MOrh(Wgce().BgEi());
            trajectoryDropDown.MOrh(Wgce().Trajectory);
            durationEditor.Text = Wgce().FgEY();
            LoadBoundaries();
            egcZ = false;
            UpdateEnabledState();
        }

        #region Form Updates

        /// <summary>
        /// The resize-mode list is shown only for anchored (icJc) or resize-target (ecJy) objects,
        /// and only under OnResize events. Example: an anchored object under OnResize with a
        /// size-delta behavior selects mode 0 and hides the move row. Under OnMove the same object
        /// hides the resize section, selects mode 1 and forces Delta. Other objects keep their
        /// stored behavior text when the current list holds it, otherwise Delta: a stored WithThis
        /// under the drag list shows Delta.
        /// </summary>
        private void UpdateMoveBehaviorOptions()
        {
            bool useAnchor = Wgce().icJc();
            bool isResizeTarget = Wgce().ecJy();
            if (useAnchor || isResizeTarget)
            {
                resizeModeDropDown.PONF(GetResizeModeItems(useAnchor));
                bool isResize = EventType == IxEventType.OnResize;
                resizeModeSection.Visible = isResize;
                // xgEj gives the behavior as an enum for IsSizeDeltaMove, while igEH below gives
                // it as the display text that the dropdown matches.
                MoveBehavior behavior = Wgce().xgEj();
                if (isResize && IxConstants.IsSizeDeltaMove(behavior))
                {
                    resizeModeDropDown.MOrh(0);
                    moveSection.Visible = false;
                }
                else
                {
                    resizeModeDropDown.MOrh(1);
                    moveBehaviorDropDown.sOrk(IxConstants.ToDisplayString(MoveBehavior.Delta));
                    moveSection.Visible = true;
                }
            }
            else
            {
                resizeModeSection.Visible = false;
                moveBehaviorDropDown.sOrk(moveBehaviorDropDown.BOrV(Wgce().igEH())
                    ? Wgce().igEH()
                    : IxConstants.ToDisplayString(MoveBehavior.Delta));
                moveSection.Visible = true;
            }
            UpdateMoveRowLayout();
        }

        /// <summary>
        /// Uses the same test as UpdateMoveBehaviorOptions. For anchored or resize-target objects
        /// the dropdown is taken out of the row and the label inserted at index 0; otherwise the
        /// label is taken out and the dropdown inserted there.
        /// </summary>
        private void UpdateMoveRowLayout()
        {
            if (Wgce().ecJy() || Wgce().icJc())
            {
                moveRow.ALWB(moveBehaviorDropDown);
                moveRow.jOFu(0, moveLabel, true);
            }
            else
            {
                moveRow.ALWB(moveLabel);
                moveRow.jOFu(0, moveBehaviorDropDown, true);
            }
        }

        /// <summary>
        /// Returns two entries: the resize display string with its first three characters removed,
        /// then a looked-up string. The display string must be at least three characters long for
        /// Remove to succeed. OnResizeModeChanged passes the selected text of this list to OgEN,
        /// the same call used to store the move behavior.
        /// </summary>
        private string[] GetResizeModeItems(bool useAnchor)
        {
            MoveBehavior behavior = useAnchor ? MoveBehavior.ResizeAnchored : MoveBehavior.Resize;
            string resizeMode = IxConstants.ToDisplayString(behavior).Remove(0, 3);
            return new string[] { resizeMode, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182842)) };
        }

        /// <summary>
        /// Index 0 or 1 (Location or Delta in every list), or -1 for no selection, enables the X
        /// and Y editors. Index 2 disables them, which is WithThis in the raised and move lists and
        /// Drag in the drag list. When the stored behavior is WithThis, easing is reset to index 0
        /// and disabled.
        /// </summary>
        private void UpdateEnabledState()
        {
            bool valuesEnabled = moveBehaviorDropDown.cOrm() <= 1;
            xValueTextBox.nO94(valuesEnabled);
            yValueTextBox.nO94(valuesEnabled);
            xValueEditButton.nO94(valuesEnabled);
            yValueEditButton.nO94(valuesEnabled);

            if (Wgce().igEH() == IxConstants.ToDisplayString(MoveBehavior.WithThis))
            {
                easingDropDown.MOrh(0);
                easingDropDown.nO94(false);
                durationEditor.nO94(false);
            }
            else
            {
                easingDropDown.nO94(true);
                durationEditor.nO94(true);
            }
            // Runs last, so in both branches the duration editor's final state follows BgEi() > 0
            // rather than the value set just above.
            UpdateDurationEnabled();
        }

        private void UpdateDurationEnabled()
        {
            // The duration editor is enabled only when the object's easing index is above 0, that
            // is, for any easing other than the first list entry.
            durationEditor.nO94(Wgce().BgEi() > 0);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Mode 0 stores the resize entry's text as the behavior. Mode 1 restores the stored move
        /// behavior, or Delta if the list lacks it, and applies it through ApplyMoveBehavior. The
        /// move row is shown or hidden after the edit scope closes.
        /// </summary>
        private void OnResizeModeChanged(object sender, B148.r144 e)
        {
            if (Wgce() == null || egcZ)
            {
                return;
            }

            bool isFirstMode = resizeModeDropDown.cOrm() == 0;
            using (sgcQ(null))
            {
                if (isFirstMode)
                {
                    Wgce().OgEN(resizeModeDropDown.gOra());
                }
                else
                {
                    moveBehaviorDropDown.sOrk(moveBehaviorDropDown.BOrV(Wgce().igEH())
                        ? Wgce().igEH()
                        : IxConstants.ToDisplayString(MoveBehavior.Delta));
                    ApplyMoveBehavior();
                }
            }
            moveSection.Visible = !isFirstMode;
        }

        private void OnMoveBehaviorChanged(object sender, B148.r144 e)
        {
            if (Wgce() == null || egcZ)
            {
                return;
            }

            using (sgcQ(null))
            {
                ApplyMoveBehavior();
            }
        }

        /// <summary>
        /// The order matters. The behavior is written first because UpdateEnabledState reads igEH
        /// back from the object. Boundaries are saved last because BoundaryRow.Direction builds its
        /// expression from widget.xgEj(), so existing rows must be rebuilt under the new behavior.
        /// </summary>
        private void ApplyMoveBehavior()
        {
            Wgce().OgEN(moveBehaviorDropDown.gOra());
            UpdateEnabledState();
            SaveBoundaries();
        }

        /// <summary>
        /// Writes the typed text together with the current scopes, then rebuilds the boundary
        /// condition from every row inside the same edit scope.
        /// </summary>
        private void OnXValueChanged(object sender, EventArgs e)
        {
            if (Wgce() == null || egcZ)
            {
                return;
            }

            using (sgcQ(null))
            {
                Wgce().IgEr(xValueTextBox.Text, xValueVariables);
                SaveBoundaries();
            }
        }

        private void OnYValueChanged(object sender, EventArgs e)
        {
            if (Wgce() == null || egcZ)
            {
                return;
            }

            using (sgcQ(null))
            {
                mgEx.ogGz widget = Wgce();
                if (widget != null)
                {
                    widget.kgEg(yValueTextBox.Text, yValueVariables);
                }
                SaveBoundaries();
            }
        }

        /// <summary>
        /// Opens the expression editor through Qgcv, seeded with the current scopes and text;
        /// OnXValueEdited receives the result.
        /// </summary>
        private void OnXValueEditClicked(object sender, EventArgs e)
        {
            Qgcv(project, xValueVariables, xValueTextBox.Text, false, new Action<lyIT.IyIH, string>(OnXValueEdited));
        }

        private void OnYValueEditClicked(object sender, EventArgs e)
        {
            Qgcv(project, yValueVariables, yValueTextBox.Text, false, new Action<lyIT.IyIH, string>(OnYValueEdited));
        }

        /// <summary>
        /// Guarded only by egcZ. It stores the selected easing index, then refreshes the duration
        /// editor, which depends on that index.
        /// </summary>
        private void OnEasingChanged(object sender, B148.r144 e)
        {
            if (egcZ)
            {
                return;
            }

            Wgce().PgEV(easingDropDown.cOrm());
            UpdateDurationEnabled();
        }

        private void OnDurationChanged(object sender, EventArgs e)
        {
            if (egcZ)
            {
                return;
            }

            // Stores the editor's numeric Value rather than its text.
            Wgce().DgEI(durationEditor.Value);
        }

        private void OnTrajectoryChanged(object sender, EventArgs e)
        {
            if (egcZ)
            {
                return;
            }

            Wgce().NgEy(trajectoryDropDown.cOrm());
        }

        /// <summary>
        /// The old rows are cleared from both the panel and boundaryRows inside a VOFf scope. The
        /// stored condition is then split into expressions by E1YQ; when the WV67 check on that
        /// list succeeds, no rows are added.
        /// </summary>
        private void LoadBoundaries()
        {
            using (VOFf(true))
            {
                boundaryRowsPanel.jLpp();
                boundaryRows.Clear();
            }

            List<Expr> expressions = ExprFunctions.E1YQ(Wgce().BoundaryCondition);
            if (eVaz.mVap.WV67(expressions))
            {
                return;
            }

            // Each binary expression becomes one row. The direction string is passed raw because
            // BoundaryRow localizes it, while the comparison is converted to display text here.
            // Non-binary expressions are skipped. The left and right sides are cast directly, so
            // other node types there throw InvalidCastException.
            foreach (Expr expression in expressions)
            {
                var boundary = expression as BinaryExpr;
                if (boundary == null)
                {
                    continue;
                }

                string direction = ((BoundaryDirectionLiteral)boundary.LeftExpr).DirectionString;
                string comparison = IxConstants.ToDisplayString(boundary.Operation);
                string value = ((StringLiteral)boundary.RightExpr).LiteralTextValue;
                lyIT.IyIH variables = boundary.RightExpr.Scope;
                AddBoundaryRow(direction, comparison, value, variables);
            }
        }

        /// <summary>
        /// Each row's Expression is rebuilt on every read and the results are materialized by lVD1.
        /// They are joined with And under the owner from Ggca().FORD(). For example, two rows
        /// produce one condition requiring both comparisons.
        /// </summary>
        private void SaveBoundaries()
        {
            List<Expr> expressions = eVaz.mVap.lVD1<Expr>(eVaz.mVap.Select<BoundaryRow, Expr>(boundaryRows, row => row.Expression));
            Wgce().BoundaryCondition = ExprFunctions.C1Yf(expressions, LogicalComparison.And, Wgce().Ggca().FORD());
        }

        /// <summary>
        /// The sender is the row itself, because BoundaryRow raises RemoveClicked with this. The
        /// panel and list are updated together, and the condition is re-saved so the removed row
        /// drops out.
        /// </summary>
        private void OnBoundaryRowRemoveClicked(object sender, EventArgs e)
        {
            using (sgcQ(null))
            {
                var row = (BoundaryRow)sender;
                using (VOFf(true))
                {
                    boundaryRowsPanel.ALWB(row);
                    boundaryRows.Remove(row);
                }
                SaveBoundaries();
            }
        }

        private void OnAddBoundaryClicked(object sender, b14t.c14w e)
        {
            // Nothing is added unless CO95() returns true.
            if (!CO95())
            {
                return;
            }

            using (sgcQ(null))
            {
                // All nulls make the row use its defaults, and the save right after stores that
                // default condition immediately.
                AddBoundaryRow(null, null, null, null);
                SaveBoundaries();
            }
        }

        /// <summary>
        /// Subscribes to the row's events before inserting it. It does not save; LoadBoundaries
        /// needs no save, and OnAddBoundaryClicked saves after calling it.
        /// </summary>
        private void AddBoundaryRow(string direction = null, string comparison = null, string value = null, lyIT.IyIH variables = null)
        {
            var row = new BoundaryRow(project, Wgce(), direction, comparison, value, variables);
            using (VOFf(true))
            {
                row.RemoveClicked += OnBoundaryRowRemoveClicked;
                row.Changed += OnBoundaryRowChanged;
                boundaryRowsPanel.vOFS(row, true);
                boundaryRows.Add(row);
            }
        }

        private void OnBoundaryRowChanged(object sender, EventArgs e)
        {
            // Any change in a single row rebuilds the whole And-joined condition from every row.
            SaveBoundaries();
        }

        /// <summary>
        /// Callback from the editor dialog: it adopts the returned scopes and text and writes both
        /// to the object.
        /// </summary>
        private void OnXValueEdited(lyIT.IyIH variables, string text)
        {
            xValueVariables = variables;
            xValueTextBox.Text = text;
            Wgce().IgEr(xValueTextBox.Text, xValueVariables);
        }

        private void OnYValueEdited(lyIT.IyIH variables, string text)
        {
            yValueVariables = variables;
            yValueTextBox.Text = text;
            Wgce().kgEg(yValueTextBox.Text, yValueVariables);
        }

        #endregion

        #region Nested Classes

        /// <summary>
        /// One boundary condition laid out as a grid of direction dropdown, comparison dropdown,
        /// value box, value-edit button and remove button. Expression combines the three inputs
        /// into a BinaryExpr built fresh on each read. Edits and remove clicks reach the panel
        /// through weak-event-backed Changed and RemoveClicked.
        /// </summary>
        private class BoundaryRow : WUWq.GridDefinition
        {
            private readonly qsM.MsA project;
            private readonly mgEx.ogGz widget;
            private readonly Quaratia.Components.ComboBox directionDropDown;
            private readonly Quaratia.Components.ComboBox comparisonDropDown;
            private readonly KUQl.PUQK valueTextBox;
            private lyIT.IyIH variables;
            /// <summary>
            /// Filled by the static constructor; the first entry of each array is the default
            /// selection.
            /// </summary>
            private static readonly string[] ComparisonNames;
            private static readonly string[] DirectionNames;
            /// <summary>
            /// True only while the constructor runs, so OnValueChanged ignores the change events
            /// fired while the initial selections and text are set.
            /// </summary>
            private readonly bool initializing;
            private readonly pIyO.SimpleWeakEvent removeClickedHandlers;
            private readonly pIyO.SimpleWeakEvent changedHandlers;

            /// <summary>
            /// Recomputed from the widget on every access and used as the owner of each expression
            /// node the row builds.
            /// </summary>
            private cOam.GOad ExpressionOwner
            {
                get { return widget.Ggca().FORD(); }
            }

            private static string DefaultDirection
            {
                get { return eVaz.mVap.First<string>(DirectionNames); }
            }

            private static string DefaultComparison
            {
                get { return eVaz.mVap.First<string>(ComparisonNames); }
            }

            private static string DefaultValue
            {
                get { return lLQ0.ELQe.ULf1(31112); }
            }

            /// <summary>
            /// Parsed back from the dropdown's display text, so it depends on ComparisonNames
            /// matching IxConstants.DisplayStringToLogicalComparison.
            /// </summary>
            private LogicalComparison Comparison
            {
                get { return IxConstants.DisplayStringToLogicalComparison(comparisonDropDown.gOra()); }
            }

            public BoundaryRow(qsM.MsA project, mgEx.ogGz widget, string direction = null, string comparison = null, string value = null, lyIT.IyIH variables = null)
            {
                removeClickedHandlers = new pIyO.SimpleWeakEvent();
                changedHandlers = new pIyO.SimpleWeakEvent();
                this.project = project;
                this.widget = widget;
                initializing = true;
                PUWJ(10d);
                KO99(new BAW8.BoundingBox(0d, 4d, 0d, 4d));

                directionDropDown = new Quaratia.Components.ComboBox();
                directionDropDown.AutoSizeDropDownWidth = true;
                directionDropDown.PONF(DirectionNames);
                // A direction read from a stored condition is in its raw form and is localized to
                // match DirectionNames. The comparison below arrives already as display text.
                directionDropDown.sOrk(direction == null ? DefaultDirection : IxConstants.Localize(direction));
                directionDropDown.OpenOnClick = true;
                directionDropDown.IsEditable = false;
                directionDropDown.Width = 52d;
                directionDropDown.SelectedIndexChanged += new EventHandler(OnValueChanged);

                comparisonDropDown = new Quaratia.Components.ComboBox();
                comparisonDropDown.AutoSizeDropDownWidth = true;
                comparisonDropDown.IsEditable = false;
                comparisonDropDown.Size = new global::Geometry.Size2D(130d, 20d);
                comparisonDropDown.OpenOnClick = true;
                comparisonDropDown.PONF(ComparisonNames);
                comparisonDropDown.sOrk(comparison ?? DefaultComparison);
                comparisonDropDown.RO9Q(92d);
                comparisonDropDown.SelectedIndexChanged += new EventHandler(OnValueChanged);

                valueTextBox = new KUQl.PUQK();
                valueTextBox.VUvY(ControlSize.Regular);
                // The change handler is attached after the initial text is set, and initializing
                // is still true in any case.
                valueTextBox.Text = value ?? DefaultValue;
                valueTextBox.PUfd(false);
                valueTextBox.FUv8(new EventHandler(OnValueChanged));

                this.variables = variables;

                EOVT.MOVH editButton;
                vUEa.oUEl valueEditor = FNaU.aNa1.bNaF(out editButton);
                editButton.GOLJ(new EventHandler<b14t.c14w>(OnEditValueClicked));

                var removeButton = new POVA.mOVO();
                removeButton.GOLJ(new EventHandler<b14t.c14w>(OnRemoveButtonClicked));
                var removeButtonSize = new global::Geometry.Size2D(7d, 7d);
                removeButton.BO9L(removeButtonSize);
                removeButton.Size = removeButtonSize;

                var removeButtonHost = new vUEa.oUEl(LayoutAlignment.End, LayoutAlignment.Center, default(BAW8.BoundingBox));
                removeButtonHost.Content = removeButton;
                removeButtonHost.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 3d));

                bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
                // Column sizes follow the control order below: a fixed direction width, two
                // proportional columns for comparison and value, a column for the edit button and
                // a fixed remove-button width.
                iUWR(new iU02.GridSize[]
                {
                    iU02.GridSize.Fixed(directionDropDown.Width, double.MinValue),
                    iU02.GridSize.Proportional(6d, 100d, comparisonDropDown.Width),
                    iU02.GridSize.Proportional(1d, 10d, double.MaxValue),
                    iU02.GridSize.VUWy,
                    iU02.GridSize.Fixed(removeButton.Width, double.MinValue)
                });
                WOFX(new XOFN.YOFg[] { directionDropDown, comparisonDropDown, valueTextBox, valueEditor, removeButtonHost });
                initializing = false;
            }

            /// <summary>
            /// The selection is unlocalized, then the widget's current behavior picks how the
            /// direction is expressed. For Location, two directions return a literal holding a
            /// widget value directly, and the other two wrap the opposite value in a variable used
            /// in the expression text. Delta and WithThis assemble the text from the direction and
            /// a variable name. Any other behavior uses a property name with no variable.
            /// </summary>
            private BoundaryDirectionLiteral Direction
            {
                get
                {
                    string expressionText = null;
                    lyIT.IyIH directionVariables = null;
                    Variables.Variable variable = null;
                    string direction = IxConstants.Unlocalize(directionDropDown.gOra());
                    MoveBehavior behavior = widget.xgEj();

                    if (behavior == MoveBehavior.Location)
                    {
                        if (direction == lLQ0.ELQe.ULf1(80002))
                        {
                            return new BoundaryDirectionLiteral(direction, widget.OgEM());
                        }
                        if (direction == lLQ0.ELQe.ULf1(80012))
                        {
                            return new BoundaryDirectionLiteral(direction, widget.ogEO());
                        }
                        if (direction == lLQ0.ELQe.ULf1(80024))
                        {
                            variable = new Variables.Variable(lLQ0.ELQe.ULf1(212986), widget.ogEO());
                            expressionText = string.Concat(lLQ0.ELQe.ULf1(1982), variable.Name, lLQ0.ELQe.ULf1(213004));
                        }
                        else if (direction == lLQ0.ELQe.ULf1(80038))
                        {
                            variable = new Variables.Variable(lLQ0.ELQe.ULf1(213042), widget.OgEM());
                            expressionText = string.Concat(lLQ0.ELQe.ULf1(1982), variable.Name, lLQ0.ELQe.ULf1(213060));
                        }
                    }
                    else if (behavior == MoveBehavior.Delta)
                    {
                        // Two of the four directions share the OgEM-based variable; the other two
                        // use the ogEO-based one.
                        if (direction.Equals(lLQ0.ELQe.ULf1(80002)) || direction.Equals(lLQ0.ELQe.ULf1(80038)))
                        {
                            variable = new Variables.Variable(lLQ0.ELQe.ULf1(212906), widget.OgEM());
                        }
                        else
                        {
                            variable = new Variables.Variable(lLQ0.ELQe.ULf1(212930), widget.ogEO());
                        }
                        expressionText = string.Concat(new string[] { lLQ0.ELQe.ULf1(212954), direction, lLQ0.ELQe.ULf1(212976), variable.Name, lLQ0.ELQe.ULf1(1990) });
                    }
                    else if (behavior == MoveBehavior.WithThis)
                    {
                        if (direction.Equals(lLQ0.ELQe.ULf1(80002)) || direction.Equals(lLQ0.ELQe.ULf1(80038)))
                        {
                            // Under WithThis the variable is bound to a StringLiteral holding
                            // fixed text, not to a widget value.
                            variable = new Variables.Variable(lLQ0.ELQe.ULf1(213100), new StringLiteral(ExpressionOwner, lLQ0.ELQe.ULf1(31112), (lyIT.IyIH)null, (RIkh.WIkm)null, (RIkh.WIkm)null));
                        }
                        else
                        {
                            variable = new Variables.Variable(lLQ0.ELQe.ULf1(213114), new StringLiteral(ExpressionOwner, lLQ0.ELQe.ULf1(31112), (lyIT.IyIH)null, (RIkh.WIkm)null, (RIkh.WIkm)null));
                        }
                        expressionText = string.Concat(new string[] { lLQ0.ELQe.ULf1(212954), direction, lLQ0.ELQe.ULf1(212976), variable.Name, lLQ0.ELQe.ULf1(1990) });
                    }
                    else
                    {
                        string propertyName;
                        if (direction.Equals(lLQ0.ELQe.ULf1(80002)) || direction.Equals(lLQ0.ELQe.ULf1(80038)))
                        {
                            propertyName = lLQ0.ELQe.ULf1(80302);
                        }
                        else
                        {
                            propertyName = lLQ0.ELQe.ULf1(80288);
                        }
                        expressionText = string.Concat(new string[] { lLQ0.ELQe.ULf1(212954), direction, lLQ0.ELQe.ULf1(212976), propertyName, lLQ0.ELQe.ULf1(1990) });
                    }

                    // A new scope is created only when a variable was defined; otherwise the
                    // literal is built with a null scope.
                    if (variable != null)
                    {
                        directionVariables = new lyIT.IyIH();
                        directionVariables.iyIj(variable);
                    }
                    return new BoundaryDirectionLiteral(ExpressionOwner, expressionText, direction, directionVariables, (RIkh.WIkm)null, (RIkh.WIkm)null);
                }
            }

            private Expr Value
            {
                // Built fresh on each read from the current text and the row's scopes, so it
                // always reflects the latest edit.
                get { return new StringLiteral(ExpressionOwner, valueTextBox.Text, variables, widget.agT6(), widget.Ggca().yL5q(widget.OcJ9())); }
            }

            public Expr Expression
            {
                // Recomputed per access, so a save picks up the current selections and the
                // widget's behavior at that moment.
                get { return new BinaryExpr(ExpressionOwner, Comparison, Direction, Value); }
            }

            private void OnValueChanged(object sender, EventArgs e)
            {
                if (initializing)
                {
                    return;
                }
                RaiseChanged();
            }

            private void OnRemoveButtonClicked(object sender, b14t.c14w e)
            {
                RaiseRemoveClicked();
            }

            /// <summary>
            /// Opens the expression editor seeded with the row's scopes and text. On OK the row
            /// adopts the returned scopes and text and raises Changed. pNUt is called whether or
            /// not the dialog was accepted. The two casts of the owner's context throw if it is of
            /// other types.
            /// </summary>
            private void OnEditValueClicked(object sender, b14t.c14w e)
            {
                var dialog = new TNOc.DialogControl();
                dialog.Title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84148));
                var diagramContext = (oyUQ.gyUo)ExpressionOwner.PFrl();
                var editor = new orpe.lrpn(dialog, project, diagramContext.Diagram, variables, valueTextBox.Text, widget.Ggca().ThisObject, widget.DiagramObject);
                editor.drpJ((dIDy.DesignDocument)diagramContext.rFrX());
                dialog.AllowViewReset = false;
                if (dialog.ShowDialog() == AxDialogResult.OK)
                {
                    variables = editor.Irzr();
                    valueTextBox.Text = editor.drpp();
                    RaiseChanged();
                }
                editor.pNUt();
            }

            /// <summary>
            /// Handlers are held by a SimpleWeakEvent, not a normal delegate field, and are added
            /// with the true flag.
            /// </summary>
            public event EventHandler RemoveClicked
            {
                add { removeClickedHandlers.Add(value, true); }
                remove { removeClickedHandlers.Remove(value); }
            }

            private void RaiseRemoveClicked()
            {
                removeClickedHandlers.Raise(this, EventArgs.Empty);
            }

            public event EventHandler Changed
            {
                add { changedHandlers.Add(value, true); }
                remove { changedHandlers.Remove(value); }
            }

            private void RaiseChanged()
            {
                changedHandlers.Raise(this, EventArgs.Empty);
            }

            static BoundaryRow()
            {
                // Order matters: the first entries, GREATER_THAN and LOCAL_TOP_VALUE, become
                // DefaultComparison and DefaultDirection.
                ComparisonNames = new[]
                {
                    IxConstants.GREATER_THAN,
                    IxConstants.GREATER_THAN_EQUAL,
                    IxConstants.LESS_THAN,
                    IxConstants.LESS_THAN_EQUAL
                };
                DirectionNames = new[]
                {
                    IxConstants.LOCAL_TOP_VALUE,
                    IxConstants.LOCAL_LEFT_VALUE,
                    IxConstants.LOCAL_RIGHT_VALUE,
                    IxConstants.LOCAL_BOTTOM_VALUE
                };
            }
        }

        #endregion
    }
}
