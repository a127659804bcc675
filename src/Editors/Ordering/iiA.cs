using System;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace Editors.Ordering
{
    /// <summary>
    /// Edits a SetPanelOrderActionModel through a selector with two items and keeps the model's
    /// BringToFront flag and the selected item in step, in both directions.
    /// </summary>
    public class BringToFrontEditor : jGp.oGD<Models.Objects.Panels.SetPanelOrderActionModel>
    {
        private readonly Sns.mfz directionSelector;
        private readonly Eff.wfO frontItem;
        private readonly Eff.wfO backItem;

        public BringToFrontEditor()
        {
            VxDz.txDm.oWct5B();
            // Both items are built by the same JbL.sbj.FMG1 helper from an icon and a localized
            // text; the item objects are kept in fields because OnDirectionChanged later compares
            // against frontItem by reference.
            frontItem = JbL.sbj.FMG1(uvO.Hv0.ix_move_up, hVv.VV2.DT1g(wxDc.FxDB.bJku(182240)));
            backItem = JbL.sbj.FMG1(uvO.Hv0.ix_move_down, hVv.VV2.DT1g(wxDc.FxDB.bJku(182260)));
            // The selector is built from the two items in the order front, then back.
            directionSelector = JbL.sbj.WMGK(new Eff.wfO[] { frontItem, backItem });
            directionSelector.Dsla(new EventHandler(OnDirectionChanged));
            Content = directionSelector;
        }

        /// <summary>
        /// Copies the model into the view: with no model it returns without touching the selector;
        /// otherwise BringToFront true selects frontItem and false selects backItem.
        /// </summary>
        protected override void jC6O()
        {
            if (Itpl() == null)
                return;

            if (Itpl().BringToFront)
                frontItem.KsEv(true);
            else
                backItem.KsEv(true);
        }

        private void OnDirectionChanged(object sender, EventArgs e)
        {
            // While btpb is true a selection change is not written back, so BringToFront keeps its
            // current value.
            if (btpb)
                return;

            // Reference comparison: the front item gives true, while the back item, or anything
            // else the selector returns, gives false.
            Itpl().BringToFront = ReferenceEquals(directionSelector.qsIN(), frontItem);
        }
    }
}

namespace Editors.Options
{
    /// <summary>
    /// Action panel whose editor works on the selected SetWidgetSizeActionViewModel; the
    /// constructor only forwards its arguments to the base and passes a localized text to UMIZ.
    /// </summary>
    public class OptionsActionPanel : hGS.LGi<WidgetSizeActionViewModels.SetWidgetSizeActionViewModel>
    {
        public OptionsActionPanel(pJE.tJh context, IxAction action, hdw.Xdn host) : base(context, action, host)
        {
            VxDz.txDm.oWct5B();
            UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(182770)));
        }

        /// <summary>
        /// Builds a new Yiu.ziq editor for the host and hands it the currently selected item via
        /// KtpZ; a selected item of another type makes the cast throw InvalidCastException.
        /// </summary>
        protected override jGp.oGD<WidgetSizeActionViewModels.SetWidgetSizeActionViewModel> MC6H(hdw.Xdn host)
        {
            Yiu.ziq editor = new Yiu.ziq(host);
            editor.KtpZ((WidgetSizeActionViewModels.SetWidgetSizeActionViewModel)uMIE().GetSelectedItem());
            editor.MinimumHeight = 115d;
            return editor;
        }
    }
}

namespace Editors.Positioning
{
    /// <summary>
    /// A 3 by 3 grid of clickable cells, one per entry in PositionNames, with a single selected
    /// cell, a keyboard focus cell moved by arrow keys, and a weak SelectionChanged event.
    /// </summary>
    public class PositionPicker : e0V.k0l<PositionPicker.PositionCell>
    {
        /// <summary>
        /// The array order is the cell order: AddCell runs once per entry, and SelectedPosition
        /// maps a cell's child index straight back into this array.
        /// </summary>
        public static readonly string[] PositionNames;
        private PositionCell selectedCell;
        /// <summary>
        /// Starts as (-1, -1), which FindCell matches to no cell, so nothing is outlined until mCDS
        /// sets (0, 0).
        /// </summary>
        private ValueTuple<int, int> focusedCell;
        private readonly global::Events.WeakEvent<EventArgs> selectionChanged;

        static PositionPicker()
        {
            VxDz.txDm.oWct5B();
            PositionNames = new string[]
            {
                wxDc.FxDB.bJku(58004),
                wxDc.FxDB.bJku(80918),
                wxDc.FxDB.bJku(182830),
                wxDc.FxDB.bJku(80928),
                wxDc.FxDB.bJku(180778),
                wxDc.FxDB.bJku(80940),
                wxDc.FxDB.bJku(182852),
                wxDc.FxDB.bJku(80954),
                wxDc.FxDB.bJku(182878)
            };
        }

        public PositionPicker(double cellSize)
        {
            VxDz.txDm.oWct5B();
            focusedCell = new ValueTuple<int, int>(-1, -1);
            selectionChanged = new global::Events.WeakEvent<EventArgs>();
            // Three equal rows and three equal columns give room for exactly the nine cells added
            // below.
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            foreach (string name in PositionNames)
                AddCell(name);
            eshP(cellSize);
        }

        public string SelectedPosition
        {
            get
            {
                // With nothing selected the getter returns an empty string rather than a name.
                if (selectedCell == null)
                    return "";
                return PositionNames[IndexOfControl(selectedCell)];
            }
            set
            {
                ((PositionCell)GetControl(Wgh.zgc.GT4Z<string>(PositionNames, value))).Select();
            }
        }

        public ValueTuple<int, int> SelectedCell
        {
            get
            {
                // Column and row are read from the cell's grid layout properties; with no
                // selection the result is (-1, -1).
                int column = selectedCell == null ? -1 : fnN.xn3.AsF1<int>(selectedCell, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty);
                int row = selectedCell == null ? -1 : fnN.xn3.AsF1<int>(selectedCell, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty);
                return new ValueTuple<int, int>(column, row);
            }
            set
            {
                PositionCell cell = FindCell(value);
                // A pair that matches no cell is ignored, leaving the current selection as it is.
                if (cell == null)
                    return;
                cell.Select();
            }
        }

        public ValueTuple<int, int> FocusedCell
        {
            get { return focusedCell; }
            set { focusedCell = value; }
        }

        public event EventHandler<EventArgs> SelectionChanged
        {
            add { selectionChanged.Add(value, true); }
            remove { selectionChanged.Remove(value); }
        }

        /// <summary>
        /// Linear scan of the PositionCell children: Item1 must equal the column and Item2 the row.
        /// It returns null when nothing matches, for example (-1, -1).
        /// </summary>
        private PositionCell FindCell(ValueTuple<int, int> cell)
        {
            foreach (PositionCell candidate in Wgh.zgc.ATu5<PositionCell>(rs7e()))
            {
                if (fnN.xn3.AsF1<int>(candidate, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty) == cell.Item1 && fnN.xn3.AsF1<int>(candidate, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty) == cell.Item2)
                    return candidate;
            }
            return null;
        }

        public override bool sCUf()
        {
            return true;
        }

        public override void mCDS()
        {
            base.mCDS();
            // Runs after the base handling and puts the focus on column 0, row 0.
            FocusedCell = new ValueTuple<int, int>(0, 0);
        }

        public override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Space selects the focused cell if one exists; each arrow key moves the focus one step
        /// and wraps at the edge, then repaints so the focus outline follows. Every key, handled
        /// here or not, still reaches base.OnKeyStroke.
        /// </summary>
        protected internal override void OnKeyStroke(Cvq.gv7 keyEvent)
        {
            switch (keyEvent.ivPu())
            {
                case AxKeys.Space:
                    PositionCell cell = FindCell(FocusedCell);
                    if (cell != null)
                        cell.Select();
                    keyEvent.RvPa(true);
                    break;
                case AxKeys.Left:
                    // Wrap example with 3 columns: Left from column 0 goes to Columns.Count - 1,
                    // which is 2.
                    FocusedCell = new ValueTuple<int, int>(FocusedCell.Item1 == 0 ? Columns.Count - 1 : FocusedCell.Item1 - 1, FocusedCell.Item2);
                    Invalidate(false, false);
                    keyEvent.RvPa(true);
                    break;
                case AxKeys.Up:
                    FocusedCell = new ValueTuple<int, int>(FocusedCell.Item1, FocusedCell.Item2 == 0 ? gshb.Count - 1 : FocusedCell.Item2 - 1);
                    Invalidate(false, false);
                    keyEvent.RvPa(true);
                    break;
                case AxKeys.Right:
                    // Wrap example: Right from column 2 gives (2 + 1) % 3, which is 0.
                    FocusedCell = new ValueTuple<int, int>((FocusedCell.Item1 + 1) % Columns.Count, FocusedCell.Item2);
                    Invalidate(false, false);
                    keyEvent.RvPa(true);
                    break;
                case AxKeys.Down:
                    // Down wraps the same way over gshb.Count, the count also used for Up.
                    FocusedCell = new ValueTuple<int, int>(FocusedCell.Item1, (FocusedCell.Item2 + 1) % gshb.Count);
                    Invalidate(false, false);
                    keyEvent.RvPa(true);
                    break;
            }
            base.OnKeyStroke(keyEvent);
        }

        public override void OnPaint(rvy.pvb e)
        {
            base.OnPaint(e);
            // The focus outline is drawn only when gs8e() is true; otherwise only the base
            // painting happens.
            if (!gs8e())
                return;

            PositionCell focused = FindCell(FocusedCell);
            if (focused != null)
                e.uvkq().JCyH(new global::Strokes.StrokePen(norratra.HtN.avcn().JvGU(), 1d), focused.Bounds);
        }

        private void AddCell(string name)
        {
            PositionCell cell = new PositionCell();
            // The tooltip is the localized form of the position name, so tooltips follow the order
            // of PositionNames.
            cell.ToolTip = IxConstants.Localize(name);
            cell.osDP(new EventHandler<C20.a2t>(OnCellMouseDown));
            AddControl(cell, true);
        }

        /// <summary>
        /// Applies a selection: clicks are ignored while the picker is not effectively active, and
        /// clicking the already selected cell neither repaints nor raises SelectionChanged.
        /// </summary>
        private void OnCellMouseDown(object sender, C20.a2t e)
        {
            if (!IsEffectivelyActive())
                return;

            PositionCell cell = (PositionCell)sender;
            if (selectedCell == cell)
                return;

            // The previous cell is cleared first so that at most one cell shows as selected.
            if (selectedCell != null)
                selectedCell.IsSelected = false;
            selectedCell = cell;
            selectedCell.IsSelected = true;
            selectionChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// One grid cell that paints itself as a filled box when selected and as an outlined box
        /// otherwise.
        /// </summary>
        public class PositionCell : Gnl.Unr
        {
            private bool isSelected;

            public PositionCell()
            {
                VxDz.txDm.oWct5B();
            }

            public bool IsSelected
            {
                get { return isSelected; }
                set
                {
                    // Setting the same value again returns early and skips the repaint.
                    if (isSelected == value)
                        return;
                    isSelected = value;
                    Invalidate(false, false);
                }
            }

            protected override void mC2Q(EventArgs e)
            {
                // After the base handling the cell repaints only while it is effectively active.
                base.mC2Q(e);
                if (IsEffectivelyActive())
                    Invalidate(false, false);
            }

            public override void OnPaint(rvy.pvb e)
            {
                base.OnPaint(e);
                var graphics = e.uvkq();
                var theme = norratra.HtN.avcn();

                // A selected, active cell gets a filled rounded box and returns early, so it draws
                // no border.
                if (IsSelected && IsEffectivelyActive())
                {
                    var fillBox = rxAc.PathData.FromRoundedCorners((object)ClientRectangle, 1d, new global::Quaratia.RectD(0d), BoxModel.BorderBox, Position.All);
                    graphics.gCy3(new bxAi.MxAy(IsEffectivelyActive() ? theme.PrimaryUiAccentColor : theme.YvGm()), fillBox);
                    return;
                }

                // Other cells get only a border, inset by 0.5: SoftContrastUiColor when active and
                // the YvGm() colour when not.
                var borderBox = rxAc.PathData.FromRoundedCorners((object)ClientRectangle, 1d, new global::Quaratia.RectD(0.5), BoxModel.BorderBox, Position.All);
                graphics.tCyd(new global::Strokes.StrokePen(IsEffectivelyActive() ? theme.SoftContrastUiColor : theme.YvGm()), borderBox);
            }

            public void Select()
            {
                // Passes a left-button mouse event with zero vectors to UCMD, so code selects a
                // cell without a real click.
                UCMD(new C20.a2t(global::Geometry.Vector2D.Zero, global::Geometry.Vector2D.Zero, AxMouseButtons.Left));
            }
        }
    }
}

namespace Editors.Fading
{
    /// <summary>
    /// Action panel for FadeWidgetActionModel whose editor is vyt.Ayv; the constructor forwards to
    /// the base and passes a localized text to UMIZ.
    /// </summary>
    internal class FadeActionPanel : hGS.LGi<Models.Interactions.WindowsAndPanels.FadeWidgetActionModel>
    {
        public FadeActionPanel(pJE.tJh context, IxAction action, hdw.Xdn host) : base(context, action, host)
        {
            VxDz.txDm.oWct5B();
            UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(182952)));
        }

        protected override jGp.oGD<Models.Interactions.WindowsAndPanels.FadeWidgetActionModel> MC6H(hdw.Xdn host)
        {
            // LMGC is called before the editor is built, and the editor is then built with nMGZ().
            LMGC(JbL.sbj.mMGk());
            vyt.Ayv editor = new vyt.Ayv(host, nMGZ());
            editor.KtpZ((Models.Interactions.WindowsAndPanels.FadeWidgetActionModel)uMIE().GetSelectedItem());
            // When a model is set, its current fade action is copied into DefaultFadeAction on the
            // object returned by ntp7().
            if (editor.Itpl() != null)
                editor.Itpl().ntp7().DefaultFadeAction = editor.Itpl().GetFadeAction();
            return editor;
        }
    }
}

namespace Editors.Moving
{
    /// <summary>
    /// Action panel for MoveWidgetActionViewModel that also keeps the event type and uses it to
    /// choose the move behaviour when the panel initializes.
    /// </summary>
    internal class MoveActionPanel : hGS.LGi<MoveWidgetActionViewModels.MoveWidgetActionViewModel>
    {
        private pJE.tJh context;
        private IxEventType eventType;

        public MoveActionPanel(pJE.tJh context, IxAction action, IxEventType eventType, hdw.Xdn host) : base(context, action, host)
        {
            VxDz.txDm.oWct5B();
            this.context = context;
            UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(183018)));
            // The EventType setter goes through MoveEditor, which casts Editor, so Editor must
            // already be a cyO.ly0 when this line runs.
            EventType = eventType;
        }

        public cyO.ly0 MoveEditor
        {
            // Plain cast of the base Editor; an editor of another type throws
            // InvalidCastException.
            get { return (cyO.ly0)Editor; }
        }

        protected override jGp.oGD<MoveWidgetActionViewModels.MoveWidgetActionViewModel> MC6H(hdw.Xdn host)
        {
            LMGC(JbL.sbj.mMGk());
            cyO.ly0 editor = new cyO.ly0(host, nMGZ());
            editor.KtpZ((MoveWidgetActionViewModels.MoveWidgetActionViewModel)uMIE().GetSelectedItem());
            return editor;
        }

        /// <summary>
        /// Write-only: the value is stored for HCsz and also forwarded to the editor.
        /// </summary>
        public IxEventType EventType
        {
            set
            {
                eventType = value;
                MoveEditor.EventType = value;
            }
        }

        /// <summary>
        /// After the base handling, and only when initializing with an editor and a selected move
        /// action, the stored event type picks the move behaviour.
        /// </summary>
        protected override void HCsz(CF6.oFZ source, bool initialize)
        {
            base.HCsz(source, initialize);
            if (Editor == null || !initialize)
                return;

            MoveWidgetActionViewModels.MoveWidgetActionViewModel moveAction = (MoveWidgetActionViewModels.MoveWidgetActionViewModel)uMIE().GetSelectedItem();
            if (moveAction == null)
                return;

            // OnDrag maps to Drag, OnDragStart to LocationBeforeDrag and OnMove to WithThis; any
            // other event type leaves the move type unchanged.
            switch (eventType)
            {
                case IxEventType.OnDrag:
                    moveAction.SetMoveType(MoveBehavior.Drag);
                    break;
                case IxEventType.OnDragStart:
                    moveAction.SetMoveType(MoveBehavior.LocationBeforeDrag);
                    break;
                case IxEventType.OnMove:
                    moveAction.SetMoveType(MoveBehavior.WithThis);
                    break;
            }
        }
    }
}
