/*
 * Shows a repeater's cells as rows of text in a table view model, and handles editing and
 * auto-scrolling while dragging. SetRepeater is the main path. It detaches handlers and page
 * references from the old repeater, then reads every cell of the new one by data type and adds one
 * text row per repeater row. When the model is hard-bound and in insert mode it adds one extra
 * insert row, then applies per-cell handling to literal, page and image cells and subscribes to
 * the repeater's events. The insert-mode flag changes the row count, how transactions are
 * committed and the TFw2 result. The mouse-move, start, stop and timer-tick methods share the
 * mouse positions, the timer and the auto-scrolling flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace tTy;

public partial class TransformTableViewModel : NC9.ACY<iCD.KCI>
{
    /// <summary>
    /// Column indexes whose Text cells SetRepeater rewrites as string literals; each index also
    /// gets t7Qb on the insert row, once per occurrence in the list.
    /// </summary>
    public readonly List<int> UnstyledColumns;

    /// <summary>
    /// Changed only through SetInsertMode, which does not rebuild rows; SetRepeater reads the flag
    /// only when it binds, so a change shows up in the rows only after the next rebind.
    /// </summary>
    private bool _InsertMode;

    private FRF.sR1 _PendingEvent;

    private Nrec.ereL _IdManager;

    private OR9.TRR _TargetRepeaterScope;

    /// <summary>
    /// When null, GetRepeaterScope falls back to the bound repeater itself.
    /// </summary>
    private OR9.TRR _RepeaterScope;

    private OR9.TRR _Repeater;

    private iej.eew _Client;

    /// <summary>
    /// Readonly, so hard binding is fixed for the life of the instance.
    /// </summary>
    private readonly bool _HardBindToRepeater;

    private bool _ShouldRegisterMembers;

    /// <summary>
    /// Created on the first StartAutoScroll and reused on later starts; Dispose releases it.
    /// </summary>
    private I2H.M2U _AutoScrollTimer;

    /// <summary>
    /// Baseline for the timer tick's offset; HandleMouseMove updates it only while KYGX, R7LN and
    /// e7LC are all false.
    /// </summary>
    private irxv.srxh _MouseDownLocation;

    private irxv.srxh _MouseLocation;

    private bool _IsAutoScrolling;

    private int _LastDragX;

    private int _LastDragY;

    private double _CurrentScaledWidth;

    private double _CurrentScaledHeight;

    private double _CurrentOffsetX;

    private double _CurrentOffsetY;

    private Qvl.Uvj _PlaceholderText;

    private int _CornerRadiusType;

    private int _FirstVisibleRow;

    private double _CornerRadius;

    private double _ScrollOffsetX;

    private double _ScrollOffsetY;

    private double _ContentHeight;

    private HaB _HoverState;

    private static readonly double _MinimumColumnWidth;

    private static readonly double _MinimumRowHeight;

    private bool _IsLayoutDirty;

    private Qw3.kwG _Layout;

    private Vrk8.mrka _AddRowCommand;

    private Vrk8.mrka _AddCommentRowCommand;

    private Vrk8.mrka _RemoveRowCommand;

    private urkG.hrkq _EditHeaderContextMenu;

    private urkG.hrkq _ChooseDataSetContextMenu;

    private urkG.hrkq _EditLocalesContextMenu;

    private urkG.hrkq _ImportPageNamesContextMenu;

    private urkG.hrkq _CreateMasterWidgetContextMenu;

    private urkG.hrkq _ForceHeaderContextMenu;

    private urkG.hrkq _AddColumnContextMenu;

    private urkG.hrkq TransformContextMenu;

    private urkG.hrkq _RowContextMenu;

    private urkG.hrkq _ColumnContextMenu;

    private urkG.hrkq _CellContextMenu;

    private DrkD.irkI _AddColumnAfterMenu;

    private DrkD.irkI _RemoveColumnMenu;

    private DrkD.irkI _InsertColumnBeforeMenu;

    private DrkD.irkI _InsertColumnAfterMenu;

    private DrkD.irkI _AddRowAfterMenu;

    private DrkD.irkI _RemoveRowMenu;

    private DrkD.irkI _InsertRowBeforeMenu;

    private DrkD.irkI _InsertRowAfterMenu;

    private DrkD.irkI _EmptyColumnMenu;

    private DrkD.irkI _ApplyMultiLineMenu;

    private DrkD.irkI _RemoveMultiLineMenu;

    private readonly WeakEvents.WeakEvent<rvw.AvW> _DeferredRepeaterRefresh;

    /// <summary>
    /// SetRepeater walks these entries to release them from their pages, then clears the list when
    /// a repeater is unbound or replaced.
    /// </summary>
    private readonly List<Wa0> _RepeaterPageReferences;

    private bool _ArePageReferenceDraggablesOutOfSync;

    private readonly WeakEvents.WeakEvent<u7n.R7b<int>> _DeferredPageReferenceDraggableRefresh;

    private IDictionary<Guid, Guid> _ImportedPageIdMapping;

    private static TransformTableViewModel _CopiedInstance;

    protected override iCD.KCI WFw5(string text, double width, int column, NC9.ACY<iCD.KCI> parent, bool isHeader)
    {
        Qvl.Uvj textViewModel = new Qvl.Uvj();
        textViewModel.uYkm(false);
        textViewModel.bYLx(false);
        textViewModel.Text = text;
        textViewModel.eYL5(width);
        textViewModel.aYgy(parent);
        textViewModel.lYgA(50d);
        textViewModel.v7mt(NC9.ACY<iCD.KCI>.uY2V);
        textViewModel.Font = FYG6().UnWP();
        return textViewModel;
    }

    /// <summary>
    /// These four overrides return 0 when xYOe() is false; otherwise they read the static uY2V,
    /// giving its height and width truncated to int and negated (a height of 18.7 gives -18), or
    /// its left and top truncated to int.
    /// </summary>
    protected override int eFwQ()
    {
        if (!xYOe())
        {
            return 0;
        }
        NrVy.prKz size = NC9.ACY<iCD.KCI>.uY2V;
        return -(int)size.Height;
    }

    protected override int iFwW()
    {
        if (!xYOe())
        {
            return 0;
        }
        NrVy.prKz size = NC9.ACY<iCD.KCI>.uY2V;
        return -(int)size.Width;
    }

    protected override int aFwH()
    {
        if (!xYOe())
        {
            return 0;
        }
        return (int)NC9.ACY<iCD.KCI>.uY2V.Left;
    }

    protected override int TFwX()
    {
        if (!xYOe())
        {
            return 0;
        }
        return (int)NC9.ACY<iCD.KCI>.uY2V.Top;
    }

    public override double RFwy()
    {
        return hOX.TOf.mqDo;
    }

    /// <summary>
    /// Returns the RFwy value, so both overrides always agree.
    /// </summary>
    public override double bFwa()
    {
        return RFwy();
    }

    public override double rFwf()
    {
        // This adds 25 to the base value only when ColumnsEnabled is true.
        return base.rFwf() + (ColumnsEnabled ? 25 : 0);
    }

    public override double MFw4()
    {
        return 1d;
    }

    protected override bool TFw2()
    {
        return !IsInsertMode();
    }

    protected override string DFwt()
    {
        return fraD.xraI.qESJ(116322);
    }

    protected override string SFwG()
    {
        return fraD.xraI.qESJ(116384);
    }

    protected override string aFwq()
    {
        return fraD.xraI.qESJ(116440);
    }

    protected override List<string> jFwz()
    {
        return hOX.TOf.Current.XqDt;
    }

    /// <summary>
    /// Subtracts the extra row only when hard-bound and not in insert mode: a repeater with 5 rows
    /// gives 4 in that case, and 5 otherwise.
    /// </summary>
    public int WidgetRowCount()
    {
        int num = GetRepeater().I2CZ();
        int num2;
        if (!IsHardBoundToRepeater() || IsInsertMode())
        {
            num2 = 0;
        }
        else
        {
            num2 = 1;
        }
        return num - num2;
    }

    /// <summary>
    /// One less than the repeater's column count, so a repeater with 3 columns reports 2.
    /// </summary>
    public int WidgetColumnCount()
    {
        return GetRepeater().K2C4() - 1;
    }

    public bool IsInsertMode()
    {
        return _InsertMode;
    }

    public void SetInsertMode(bool value)
    {
        _InsertMode = value;
    }

    /// <summary>
    /// In insert mode the transaction commits by itself; otherwise it goes through Client.jF3w(),
    /// so Client must be set before any edit outside insert mode.
    /// </summary>
    private void CommitTransaction(CL3.EditBase transaction)
    {
        if (IsInsertMode())
        {
            transaction.Commit();
        }
        else
        {
            Client.jF3w().oFY5(transaction, false);
        }
    }

    /// <summary>
    /// SetRepeater(null) runs the unbinding branch, which removes the repeater event handlers and
    /// releases page references before the base class is disposed.
    /// </summary>
    public override void Dispose()
    {
        if (_AutoScrollTimer != null)
        {
            _AutoScrollTimer.Dispose();
        }
        _AutoScrollTimer = null;
        SetRepeater(null);
        base.Dispose();
    }

    public FRF.sR1 GetPendingEvent()
    {
        return _PendingEvent;
    }

    public void SetPendingEvent(FRF.sR1 value)
    {
        _PendingEvent = value;
    }

    public Nrec.ereL GetIdManager()
    {
        return _IdManager;
    }

    public void SetIdManager(Nrec.ereL value)
    {
        _IdManager = value;
    }

    public OR9.TRR GetTargetRepeaterScope()
    {
        return _TargetRepeaterScope;
    }

    public void SetTargetRepeaterScope(OR9.TRR value)
    {
        _TargetRepeaterScope = value;
    }

    public OR9.TRR GetRepeaterScope()
    {
        OR9.TRR scope = _RepeaterScope;
        if (scope != null)
        {
            return scope;
        }
        return GetRepeater();
    }

    public void SetRepeaterScope(OR9.TRR value)
    {
        _RepeaterScope = value;
    }

    public OR9.TRR GetRepeater()
    {
        return _Repeater;
    }

    public void SetRepeater(OR9.TRR value)
    {
        // Computed before the old repeater is touched; rebinding the same repeater skips U2CE but
        // still clears references, rebuilds the rows and subscribes again.
        bool changed = value != GetRepeater();
        if (GetRepeater() != null)
        {
            GetRepeater().A28y(new EventHandler<aRY.CellChangedEventArgs>(Repeater_DragEnding));
            GetRepeater().l28F(new EventHandler<aRY.CellChangedEventArgs>(Repeater_DragEnded));
            GetRepeater().U286(new EventHandler(Repeater_DataChanged));
            JYjM(new EventHandler(d7Qt));
            // Each reference is resolved through the old repeater's cell at its row and column and
            // the page id stored there; a page that is no longer found is skipped. This needs
            // Client to be set.
            foreach (Wa0 item in _RepeaterPageReferences)
            {
                CRD.DesignDocument pages = Client.bF35();
                JRX.CellData cell = GetRepeater().h2C0(item.Row, item.Column);
                MzC.xzO page = pages.UnOh(cell.GetPageId());
                if (page != null)
                {
                    page.nnjS(item.xOwo());
                }
            }
            _RepeaterPageReferences.Clear();
            if (changed)
            {
                GetRepeater().U2CE();
            }
        }

        // Passing null ends here, after cleanup, so it only unbinds.
        _Repeater = value;
        if (GetRepeater() == null)
        {
            return;
        }

        dY7Z();
        // All rows are rebuilt inside both using scopes; the event subscriptions at the end run
        // after both scopes are disposed.
        using (new Disposal.DisposableAction(new gHU.FHJ(mY7P), null))
        {
            using (Disposal.DisposableAction update = bY77())
            {
                Header = GetRepeater().q28R();
                vYjH(q7Qz());
                XYjW(new EventHandler(d7Qt));
                sY7W();
                // Coordinates are collected so that t7Qb, n7QN and u7Q0 run only after mYjC has
                // added every row, including the insert row.
                List<ValueTypes.ValuePair<int, int>> literalCells = new List<ValueTypes.ValuePair<int, int>>();
                List<ValueTypes.ValuePair<int, int>> pageCells = new List<ValueTypes.ValuePair<int, int>>();
                List<ValueTypes.ValuePair<int, int>> imageCells = new List<ValueTypes.ValuePair<int, int>>();
                for (int i = 0; i < GetRepeater().I2CZ(); i++)
                {
                    // One string per column; a cell keeps "" when its type is not handled, its
                    // page is missing or its image is the default.
                    List<string> values = new List<string>(GetRepeater().K2C4());
                    for (int j = 0; j < GetRepeater().K2C4(); j++)
                    {
                        JRX.CellData cell = GetRepeater().h2C0(i, j);
                        string text = "";
                        switch (cell.Type)
                        {
                            // Every Text cell supplies its text, but only cells in unstyled
                            // columns are replaced with a StringLiteral of the same text, using
                            // the current scopes, and queued as literal cells.
                            case Quaratia.DocumentModel.DataType.Text:
                                text = cell.t20a();
                                if (!UnstyledColumns.Contains(j))
                                {
                                    break;
                                }

                                GetRepeater().L2C8(i, j, OR9.TRR.i2Cv(new Quaratia.DocumentModel.Expressions.StringLiteral(GetRepeater().TngZ(), text, (Q98.Q9a)null, GetRepeaterScope(), GetTargetRepeaterScope())), true, true);
                                literalCells.Add(new ValueTypes.ValuePair<int, int>(i, j));
                                break;
                            // The cell text is the page's jnjj value; if the page id no longer
                            // resolves, the cell shows empty and gets no page handling.
                            case Quaratia.DocumentModel.DataType.Page:
                                {
                                    CRD.DesignDocument pages = Client.bF35();
                                    MzC.xzO page = pages.UnOh(GetRepeater().h2C0(i, j).GetPageId());
                                    if (page != null)
                                    {
                                        text = page.jnjj();
                                        page.BnjF(R7Qw(i, j));
                                        pageCells.Add(new ValueTypes.ValuePair<int, int>(i, j));
                                    }
                                    break;
                                }
                            // A default image leaves the cell empty and unrecorded; any other
                            // image shows t20a text and is queued for u7Q0.
                            case Quaratia.DocumentModel.DataType.Image:
                                if (!(cell.GetImage() != Yl3.ImageAsset.Default))
                                {
                                    break;
                                }

                                text = cell.t20a();
                                imageCells.Add(new ValueTypes.ValuePair<int, int>(i, j));
                                break;
                            case Quaratia.DocumentModel.DataType.Literal:
                                {
                                    // The existing literal is given the current scopes before its
                                    // text is read, so it resolves against this view model rather
                                    // than the scopes it had before.
                                    Quaratia.DocumentModel.Expressions.StringLiteral stringLiteral = cell.GetStringLiteral();
                                    if (stringLiteral != null)
                                    {
                                        stringLiteral.RepeaterScope = GetRepeaterScope();
                                        stringLiteral.TargetRepeaterScope = GetTargetRepeaterScope();
                                        text = stringLiteral.LiteralTextValue;
                                        literalCells.Add(new ValueTypes.ValuePair<int, int>(i, j));
                                    }
                                    break;
                                }
                        }
                        values.Add(text);
                    }
                    mYjC(values, false);
                }
                // The insert row has QY2H in column 0 and "" elsewhere, e.g. [QY2H, "", ""] for 3
                // columns. Its index equals I2CZ(), just past the last repeater row, so with 4
                // rows t7Qb targets row 4.
                if (IsHardBoundToRepeater() && IsInsertMode())
                {
                    List<string> insertRow = new List<string>();
                    insertRow.Add(NC9.ACY<iCD.KCI>.QY2H);
                    for (int k = 1; k < GetRepeater().K2C4(); k++)
                    {
                        insertRow.Add("");
                    }
                    mYjC(insertRow, true);
                    foreach (int column in UnstyledColumns)
                    {
                        t7Qb(GetRepeater().I2CZ(), column);
                    }
                }
                foreach (ValueTypes.ValuePair<int, int> item in literalCells)
                {
                    t7Qb(item.First, item.Second);
                }
                foreach (ValueTypes.ValuePair<int, int> item in pageCells)
                {
                    n7QN(item.First, item.Second);
                }
                foreach (ValueTypes.ValuePair<int, int> item in imageCells)
                {
                    u7Q0(item.First, item.Second);
                }
            }
        }
        // Subscribing only after the rebuild means the cell rewrites above cannot trigger these
        // handlers on this instance.
        GetRepeater().j285(new EventHandler<aRY.CellChangedEventArgs>(Repeater_DragEnding));
        GetRepeater().i283(new EventHandler<aRY.CellChangedEventArgs>(Repeater_DragEnded));
        GetRepeater().B28A(new EventHandler(Repeater_DataChanged));
    }

    private void Repeater_DataChanged(object sender, EventArgs e)
    {
        // Only items of type pTV get s7oX; other items are ignored.
        foreach (ETb.pTV item in ((System.Collections.IEnumerable)eY2Q.FYQI()).OfType<ETb.pTV>())
        {
            item.s7oX();
        }
    }

    private void Repeater_DragEnding(object sender, aRY.CellChangedEventArgs e)
    {
        // The check uses the repeater scope, which is the repeater itself when no scope is set;
        // the drag is passed on only when s28I() is false.
        if (!GetRepeaterScope().s28I())
        {
            i7QW(e);
        }
    }

    private void Repeater_DragEnded(object sender, aRY.CellChangedEventArgs e)
    {
        if (!GetRepeaterScope().s28I())
        {
            Y7QP(e);
        }
    }

    public iej.eew Client
    {
        get
        {
            return _Client;
        }
        set
        {
            _Client = value;
        }
    }

    private Quaratia.Core.Document DocumentSettings
    {
        get
        {
            return Client.MF3x().DocumentSettings;
        }
    }

    public bool IsHardBoundToRepeater()
    {
        return _HardBindToRepeater;
    }

    public bool GetShouldRegisterMembers()
    {
        return _ShouldRegisterMembers;
    }

    public void SetShouldRegisterMembers(bool value)
    {
        _ShouldRegisterMembers = value;
    }

    internal bool IsAutoScrolling()
    {
        return _IsAutoScrolling;
    }

    private void SetIsAutoScrolling(bool value)
    {
        _IsAutoScrolling = value;
    }

    /// <summary>
    /// Releasing the left button during an auto-scroll stops it without completing. With none of
    /// the three states active, the position becomes the new baseline.
    /// </summary>
    internal void HandleMouseMove(K7T.C7v e)
    {
        if (e.CqSd() != Quaratia.Platform.AxMouseButtons.Left && IsAutoScrolling())
        {
            StopAutoScroll(false);
            return;
        }

        if (!KYGX() && !R7LN() && !e7LC())
        {
            _MouseDownLocation = e.Location;
            return;
        }

        _MouseLocation = e.Location;
        lrbk.FrbA transform = wYUY();
        try
        {
            // The grid's visible bounds and the pointer are both mapped through the same
            // transform. A pointer inside stops auto-scrolling and one outside starts it, so each
            // state changes only once however many moves follow.
            DrxM.prxs visibleBounds = lrVk.hrVA.WnX5(GridList.xYLk(), transform);
            bool inside = visibleBounds.Contains(lrVk.hrVA.MnX6(_MouseLocation, transform));
            if (inside)
            {
                if (IsAutoScrolling())
                {
                    StopAutoScroll(false);
                }
            }
            else if (!IsAutoScrolling())
            {
                StartAutoScroll();
            }
        }
        finally
        {
            // The transform is disposed in finally so it is released even when the bounds test
            // throws.
            if (transform != null)
            {
                transform.Dispose();
            }
        }
    }

    private void StartAutoScroll()
    {
        // Uses the same three-state guard as HandleMouseMove, and a second guard stops a repeated
        // start from restarting the timer.
        if (!KYGX() && !R7LN() && !e7LC())
        {
            return;
        }

        if (IsAutoScrolling())
        {
            return;
        }

        GridList.PY3H();
        if (_AutoScrollTimer == null)
        {
            _AutoScrollTimer = B7o.O78.pq5x(100d, true, new EventHandler(AutoScrollTimer_Tick), fraD.xraI.qESJ(116526), false);
        }
        _AutoScrollTimer.Start();
        SetIsAutoScrolling(true);
    }

    internal void StopAutoScroll(bool complete = false)
    {
        // A completing stop calls H7U5 when R7LN is active, otherwise y7UF when e7LC is active,
        // then LYGB(false). A plain stop skips all three.
        if (R7LN() && complete)
        {
            H7U5(true);
        }
        else if (e7LC() && complete)
        {
            y7UF(true);
        }

        if (complete)
        {
            LYGB(false);
        }

        if (!GridList.FYQh())
        {
            GridList.QY3V();
        }

        // The timer may never have been created, so it is checked for null; the flag is cleared in
        // every case.
        if (_AutoScrollTimer != null)
        {
            _AutoScrollTimer.Stop();
        }
        SetIsAutoScrolling(false);
    }

    private void AutoScrollTimer_Tick(object sender, EventArgs e)
    {
        // Offset from the baseline to the last pointer position: pressing at (100, 40) and moving
        // to (100, -10) gives (0, -50). R7LN takes precedence over e7LC, and G7Ul handles the
        // remaining case.
        irxv.srxh offset = _MouseLocation - _MouseDownLocation;
        if (R7LN())
        {
            M7U1(offset);
        }
        else if (e7LC())
        {
            u7Uu(offset);
        }
        else
        {
            G7Ul(offset);
        }
    }
}
