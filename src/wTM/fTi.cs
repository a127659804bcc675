/*
 * Lays out and paints one row of an action node in a diagram: a title label built from the
 * action's display info (or a placeholder with a warning icon), an optional panel made for the
 * action, and vertical guide lines and highlight fills. The constructor creates the label and
 * icon, then QC4V builds or drops the panel and PCRH lays the row out, with WhsH filling the label
 * before Qhsd sets the row height. ahsS owns the panel: it detaches and disposes the previous one
 * and keeps _editorHeight in step so OnEditorSizeChanged can spot a real height change. The
 * panel's Collapsed flag is recorded per row Guid by OnEditorChanged and consulted by ahso when a
 * new panel is built.
 */
using System;
using Quaratia.DocumentModel.Interaction;

namespace wTM;

public partial class fTi : aT1.wTg<uTC.ETT>
{
    /// <summary>
    /// The current panel; replaced only through ahsS, which also moves the event handlers and
    /// disposes the old instance.
    /// </summary>
    private JbL.sbj _editor;

    /// <summary>
    /// Last seen height of _editor, or -1 while no panel is attached; OnEditorSizeChanged compares
    /// against it.
    /// </summary>
    private double _editorHeight;

    /// <summary>
    /// False only when WhsH hides the title label, which makes GetHeaderHeight return zero.
    /// </summary>
    private bool _showsDetails;

    public fTi(aTy.HTb a) : base(a)
    {
        VxDz.txDm.oWct5B();
        this.CreateTitleLabel();
        // The warning icon shown before the placeholder text; OnValidationWarning paints it.
        this._accessoryControl = new GnV.JnP { Size = new global::Quaratia.SizeD(14.0, 13.0), MinimumSize = new global::Quaratia.SizeD(14.0, 13.0), Visible = false };
        this._accessoryControl.KeyPress += OnValidationWarning;
        // A press on the icon is routed to OnTitleLabelMouseDown.
        this._accessoryControl.MouseDown += new EventHandler<QvZ.Sv4>(this.OnTitleLabelMouseDown);
        this.AddControl(this._accessoryControl, true);
        this.CreateButtons();
        // QC4V runs before PCRH, so the panel has been built or cleared by the time the row is
        // laid out.
        this.QC4V();
        this.PCRH();
    }

    private Quaratia.UserInterface.Diagram.ActionControl GetActionNode()
    {
        // Aes() is expected to sit directly under an ActionControl; the double cast throws if its
        // parent is of another type.
        return (Quaratia.UserInterface.Diagram.ActionControl)(object)Aes().GetParent();
    }

    public aTy.HTb shs2()
    {
        return (aTy.HTb)(object)Aes();
    }

    private IxAction GetAction()
    {
        return GetActionNode().Action;
    }

    protected override double GetHeaderHeight()
    {
        // With details hidden the row reports zero here; otherwise the summary height plus the
        // extra from HorizontalIndent is floored at 23.
        return this._showsDetails
            ? global::Shared.Numerics.NumberExtensions.Max(this.GetTitleLabel().Height + this.shs2().HorizontalIndent, 23.0)
            : 0.0;
    }

    private pJE.tJh Diagram => this.GetActionNode().Diagram;

    public JbL.sbj JhsN()
    {
        return this._editor;
    }

    /// <summary>
    /// Handlers are removed from the old panel before it is disposed, so a late Resize or
    /// CollapsedChanged cannot reach this row. Passing null just drops the current panel.
    /// </summary>
    public void ahsS(JbL.sbj action)
    {
        if (this._editor != null)
        {
            if (this.JhsN().nMGZ() != null)
            {
                this.JhsN().nMGZ().CollapsedChanged -= OnEditorChanged;
            }

            this._editor.Resize -= OnEditorSizeChanged;
            this._editorHeight = -1.0;
            this._editor.Dispose();
        }
        this._editor = action;
        if (this._editor == null)
        {
            return;
        }

        if (this.JhsN().nMGZ() != null)
        {
            // Hooked up through TEL, while the old panel's handler is removed with -= on
            // CollapsedChanged.
            this.JhsN().nMGZ().TEL(OnEditorChanged);
        }

        this._editor.Resize += OnEditorSizeChanged;
        // Seeding the height here means the first Resize from the new panel only counts if the
        // height really differs.
        this._editorHeight = this._editor.Height;
    }


    public override bool LC4L(global::Geometry.Vector2D location)
    {
        // Hit testing uses the same local rectangle as qC4o, so points in the band below it do not
        // count as inside this row.
        return this.qC4o().Contains(location);
    }

    private void OnEditorActivated(object sender, QvZ.Sv4 e)
    {
        this.UhWH().NFg(this.Aes());
    }

    public override kGL.FGj jC4K()
    {
        // Wraps the action node's parent, cast to QCU.JCX, in a new HGT on each call.
        return new OGC.HGT((QCU.JCX)(object)this.GetActionNode().GetParent());
    }

    protected override void mC2Q(EventArgs e)
    {
        base.mC2Q(e);
        // After the base handler runs, the row's node is passed to EHm with -1.
        this.UhWH().EHm(this.Aes(), -1);
    }

    private void OnValidationWarning(object sender, rvy.pvb e)
    {
        // Draws the warning image at scale 1.0, centred in the icon's client rectangle.
        hKg.eKU.IyKk(uvO.Hv0.warning, "", 0, true).Draw(e.uvkq(), exQj.dxQC.Center(uvO.Hv0.warning.Size, this._accessoryControl.ClientRectangle), 1.0, true);
    }

    public void jhsD()
    {
        this.ShWn(this.shs2().cC4u());
    }

    private void OnEditorChanged(object sender, EventArgs e)
    {
        // Stores the negation of oEX under the row's Guid; ahso reads this same store through jhmX
        // when it builds a panel.
        this.UhWH().RC6d().Jhm6(this.shs2().Guid, !this._editor.nMGZ().oEX());
    }

    public override gxqi.Qxqy qC4o()
    {
        // Height excludes the part reported by jhWd().ShWQ() but never drops below 23. Example:
        // Height 40 and ShWQ 30 give 10, raised to 23.
        return new gxqi.Qxqy(0.0, 0.0, this.Width, global::Shared.Numerics.NumberExtensions.Max(this.Height - this.jhWd().ShWQ(), 23.0));
    }

    public override void cC4j(Ix7j.jx7C outputContext)
    {
        if (this.IsActive)
        {
            return;
        }

        this.qC4o();
        global::Strokes.StrokePen pen = new global::Strokes.StrokePen(norratra.HtN.avcn().nCet(), 1.0, Quaratia.Platform.AxDashStyle.Solid);
        // The grey guide runs at x = 4 from the top of Bounds to one unit past its bottom, so
        // guides of stacked rows join.
        outputContext.oCyy(pen, new global::Geometry.Vector2D(4.0, this.Bounds.Y), new global::Geometry.Vector2D(4.0, this.Bounds.Bottom + 1.0));

        // A second, colored guide line at x = 12 is drawn only when Branching holds, using the action
        // node's color.
        if (this.shs2().Branching)
        {
            pen.Color = this.GetActionNode().LinkedControlColor();
            outputContext.oCyy(pen, new global::Geometry.Vector2D(12.0, this.Bounds.Y), new global::Geometry.Vector2D(12.0, this.Bounds.Bottom + 1.0));
        }
    }

    protected override void FC4p(Ix7j.jx7C graphics, global::Strokes.StrokePen pen, HgT.ag8<gT3.VTP<uTC.ETT>> childPredicate)
    {
        // When the predicate picks jhWd(), the outline follows qC4o moved into parent coordinates
        // with all four flags set.
        if (childPredicate(jhWd()))
        {
            gxqi.Qxqy qxqy = this.qC4o() + this.Location;
            this.XhW7(graphics, pen, qxqy, true, true, true, true);
            return;
        }
        gxqi.Qxqy qxqy2 = this.Bounds;
        bool flag;
        // Otherwise the outline starts from Bounds; which extra nodes must pass eC4A, and whether
        // ShWQ or phWa is cut off the bottom, depends on whether the action node or its visible
        // LinkedControl was picked. VC4C repeats this choice, so the two must change together.
        if (childPredicate(this.GetActionNode()))
        {
            flag = this.jhWd().eC4A();
            if (!this.jhWd().EhWq() && flag)
            {
                qxqy2.Height -= this.jhWd().ShWQ();
            }
        }
        else if (!this.GetActionNode().LinkedControl().IsHidden() && childPredicate(this.GetActionNode().LinkedControl()))
        {
            flag = (this.jhWd().eC4A() && this.GetActionNode().eC4A());
        }
        else
        {
            flag = (this.jhWd().eC4A() && this.GetActionNode().eC4A() && this.GetActionNode().LinkedControl().eC4A());
            if (!this.jhWd().EhWq() && flag)
            {
                qxqy2.Height -= this.jhWd().phWa();
            }
        }

        // flag is passed as the second edge flag; the other three are fixed.
        this.XhW7(graphics, pen, qxqy2, false, flag, true, true);
    }

    protected override void VC4C(Ix7j.jx7C gtor, HgT.ag8<gT3.VTP<uTC.ETT>> childPredicate)
    {
        // Same case split as FC4p, but fills the chosen rectangle with the Pm7S brush from aCen()
        // instead of drawing an outline.
        if (childPredicate(this.jhWd()))
        {
            Ix7j.jx7C jx7C = gtor;
            nxAg.NxAU nxAU = norratra.HtN.avcn().aCen();
            jx7C.tCym(nxAU.Pm7S(), this.qC4o() + this.Location);
        }
        else
        {
            gxqi.Qxqy qxqy = this.Bounds;
            bool flag;
            if (childPredicate(this.GetActionNode()))
            {
                flag = this.jhWd().eC4A();
                if (!this.jhWd().EhWq() && flag)
                {
                    qxqy.Height -= this.jhWd().ShWQ();
                }
            }
            else if (!this.GetActionNode().LinkedControl().IsHidden() && childPredicate(this.GetActionNode().LinkedControl()))
            {
                flag = (this.jhWd().eC4A() && this.GetActionNode().eC4A());
            }
            else
            {
                flag = (this.jhWd().eC4A() && this.GetActionNode().eC4A() && this.GetActionNode().LinkedControl().eC4A());
                if (!this.jhWd().EhWq() && flag)
                {
                    qxqy.Height -= this.jhWd().phWa();
                }
            }

            Ix7j.jx7C jx7C2 = gtor;
            nxAg.NxAU nxAU = norratra.HtN.avcn().aCen();
            jx7C2.tCym(nxAU.Pm7S(), qxqy);
        }
    }

    /// <summary>
    /// When IsActive holds, the old panel is always dropped and a fresh one is built before Vhmi gets
    /// its width. Otherwise Vhmi is cleared first and the panel is then disposed.
    /// </summary>
    public sealed override void QC4V()
    {
        if (this.IsActive)
        {
            this.ahsS(null);
            this.ahso();
            this.Vhmi(this.JhsN(), this.Hhml(), this.JhsN()?.wCsO() ?? 0.0);
        }
        else
        {
            this.Vhmi(null, false, 0.0);
            this.ahsS(null);
        }
    }

    public void ahso()
    {
        // Builds a panel only when none exists; calling it again is a no-op.
        if (this.JhsN() != null)
        {
            return;
        }

        // The kTWc scope wraps the construction of the panel, which runs with
        // ActionControl.IsRefreshing set.
        using (Disposables.DisposableAction.Guard((bool val) => Quaratia.UserInterface.Diagram.ActionControl.IsRefreshing = val, Quaratia.UserInterface.Diagram.ActionControl.IsRefreshing))
        {
            this.CreateEditor();
        }

        if (this.JhsN() != null)
        {
            // Passes the row's Guid to the new panel, as Ihs9 does on every call.
            this.Ihs9();
            if (this.JhsN().nMGZ() != null)
            {
                // The panel is collapsed unless EhWq holds for the action node or jhmX marks this
                // row's key (OnEditorChanged marks the rows whose panel was left expanded).
                this.JhsN().nMGZ().Collapsed = !this.GetActionNode().EhWq() && !this.UhWH().RC6d().jhmX(this.shs2().Guid);
            }
            // When phvw() holds and the panel is an ibo.GbY, ByCs(false) is called on its
            // kMId.iMGV().
            if (this.UhWH().phvw() && this.JhsN() is ibo.GbY hbY)
            {
                hbY.kMId.iMGV().ByCs(false);
            }
        }
    }

    // Builds the panel for the action's type name (fTi.2.cs; it waits on the action panels).
    partial void CreateEditor();

    public override void Dispose()
    {
        base.Dispose();
        // The panel is disposed only when Ls7z() is false; base.Dispose runs first.
        if (this.JhsN() != null && !this.JhsN().Ls7z())
        {
            this.JhsN().Dispose();
        }
    }

    protected override void OnResize(Uvp.DvW e)
    {
        base.OnResize(e);
    }

    private void OnEditorSizeChanged(object sender, EventArgs e)
    {
        // Only a real change in the panel's height counts. It clears the cached CachedHeight and records
        // the new height before checking the early return, so the next change is still compared
        // correctly.
        if (this._editorHeight != this._editor.Height)
        {
            this.shs2().CachedHeight = null;
            this._editorHeight = this._editor.Height;
            if (this.GetActionNode().EhWq() || this.GetAction().ActionChangedSuspended)
            {
                return;
            }

            this.UhWH().X96(false);
        }
    }

    public override void KCRy(global::Geometry.Vector2D point)
    {
        // The row's node is passed to the controller's NFg before xCR9 is asked for hover data;
        // with none, no hover is raised.
        this.Aes().GetController().NFg(this.Aes());
        yxTX.GxTp gxTp = this.UhWH().xCR9(this.Aes());
        if (gxTp == null)
        {
            return;
        }
        this.UhWH().OnCommentHover(this.Aes(), point, gxTp);
    }

    public sealed override void PCRH()
    {
        // A negative width from UhWH() is clamped to zero before the label and height are worked
        // out.
        this.Width = global::Shared.Numerics.NumberExtensions.Max(this.UhWH().Width, 0.0);
        // The order matters: WhsH sizes the title label from the width set above, and Qhsd
        // computes the height last.
        this.jhsD();
        this.WhsH();
        this.nhmJ();
        this.Qhsd();
        base.PCRH();
    }

    public void Qhsd()
    {
        // CachedHeight is cleared before whm3 is called, so the height is recalculated rather than
        // reused.
        this.shs2().CachedHeight = null;
        if (this.chmd())
        {
            this.LayoutContent();
        }

        this.Height = this.whm3();
        if (this.LhWS())
        {
            // Pins ShW6 to the bottom edge at full row width. Example: Height 60 with ShW6 20 high
            // puts it at y = 40.
            this.ShW6.Location = new global::Geometry.Vector2D(0.0, this.Height - this.ShW6.Height);
            this.ShW6.Width = this.Width;
        }
    }

    public void Ihs9()
    {
        this._editor?.dCsb(this.shs2().Guid);
    }

    public void WhsH()
    {
        // Only the first two parts of the display info are used; the third is ignored.
        System.ValueTuple<string, string, string> displayInfo = this.GetActionNode().Action.GetDisplayInfo(this.shs2().Guid);
        string item = displayInfo.Item1;
        string item2 = displayInfo.Item2;
        this.GetTitleLabel().Visible = true;
        this._showsDetails = true;
        // An empty summary shows either a short placeholder or, when not in IsActive mode, the warning
        // icon followed by a label.
        if (global::MelsaVan.StringExtensions.IsEmpty(item))
        {
            if (this.IsActive)
            {
                this._accessoryControl.Visible = false;
                // Active mode with an empty summary shows only the bJku(3272) text at x = 16, one
                // unit below VerticalIndent.
                this.GetTitleLabel().Text = wxDc.FxDB.bJku(3272);
                // With Hhml set and an empty summary, the text is hidden and GetHeaderHeight then reports a
                // height of zero.
                if (this.Hhml())
                {
                    this.GetTitleLabel().Visible = false;
                    this._showsDetails = false;
                    return;
                }
                this.GetTitleLabel().X = 16.0;
                this.GetTitleLabel().Y = this.shs2().VerticalIndent + 1;
            }
            else
            {
                this._accessoryControl.Visible = true;
                // The x offset is 27 plus 16 when the LhRs node is not IsHidden, else plus 8, giving
                // 43 or 35.
                this._accessoryControl.Location = new global::Geometry.Vector2D(27 + ((!this.shs2().Model.LinkedControl().IsHidden()) ? 16 : 8), 6.0);
                this.GetTitleLabel().SetStyleName(wxDc.FxDB.bJku(63758));
                this.GetTitleLabel().Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(92838));
                this.GetTitleLabel().X = this._accessoryControl.Right + 4.0;
                this.GetTitleLabel().Y = this.shs2().VerticalIndent;
            }
        }
        else
        {
            this._accessoryControl.Visible = false;
            // Summary and detail are joined with the same bJku(3272) string used as the
            // placeholder above; only the summary is trimmed at both ends, and the whole result
            // only at its end.
            this.GetTitleLabel().AttributedString = Y2a.I2u.pv4q(string.Concat(item.Trim(), wxDc.FxDB.bJku(3272), item2).TrimEnd(), this.IsEffectivelyActive());
            // jvrC is given true only when RsoB holds and the row is effectively active but not
            // IsActive itself.
            this.GetTitleLabel().jvrC(this.GetTitleLabel().RsoB() && this.IsEffectivelyActive() && !this.IsActive);
            if (this.IsActive)
            {
                this.GetTitleLabel().SetStyleName(wxDc.FxDB.bJku(92874));
                this.GetTitleLabel().X = 16.0;
                this.GetTitleLabel().Y = this.shs2().VerticalIndent + 1;
            }
            else
            {
                // Same 43 or 35 offset as the warning icon, so inactive text lines up whether or
                // not the icon is shown.
                this.GetTitleLabel().X = 27 + ((!this.shs2().Model.LinkedControl().IsHidden()) ? 16 : 8);
                this.GetTitleLabel().Y = this.shs2().VerticalIndent;
            }
        }

        // Width is taken as at least 220 before the label's X and fC4W are subtracted. Example:
        // Width 180, X 43 and fC4W 30 leave 147.
        double availableWidth = Math.Max(this.Width, 220.0) - this.GetTitleLabel().X - this.shs2().fC4W();
        if (availableWidth > 0.0)
        {
            // The label fits its measured text but is kept between 50 and the available width:
            // measured 300 gives 147, measured 20 gives 50. When nothing is available the previous
            // size is kept.
            this.GetTitleLabel().Width = global::Shared.Numerics.NumberExtensions.Max(global::Shared.Numerics.NumberExtensions.Min(this.GetTitleLabel().LvrX().Width, availableWidth), 50.0);
            this.GetTitleLabel().Height = this.GetTitleLabel().TextRectangle.Height;
        }
    }

    protected override void XC2O(EventArgs e)
    {
        // OnActivateRequested is handed to Host's Es2X before the base handler runs; with no Host
        // nothing is passed.
        this.Host?.Es2X(OnActivateRequested);
        base.XC2O(e);
    }

    protected override void BC23(EventArgs e)
    {
        if (this.Host != null)
        {
            // Before fs2p takes OnActivateRequested, the row's Guid is passed to the panel again,
            // as Ihs9 does.
            this._editor?.dCsb(this.shs2().Guid);
            this.Host.fs2p(OnActivateRequested);
        }
        base.BC23(e);
    }
}
