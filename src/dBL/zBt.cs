/*
 * Builds a grid with a DynamicPanel list, a panel view and a small state button for the editor's
 * current DynamicPanel, and keeps it placed just above that panel. uOdD sets the current panel,
 * fills the list and calls YOdv, which computes bounds from the panel's scaled frame and passes
 * them to kOdz. Visibility changes and the current panel's DataChanged event lead back to YOdv,
 * while editor scrolling refreshes the list and view.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace dBL;

public class zBt : GridDefinitions.GridDefinition
{
    /// <summary>
    /// Built from the editor and this grid before the child controls exist; YOdv hands it the
    /// computed bounds.
    /// </summary>
    internal readonly d0w.o0W kOdz;
    wQl.lQj.R8d panelView;
    fB5.pBF panelList;
    readonly wQl.lQj owner;
    readonly sQP.HQ4 editor;
    sWC.MWO stateButton;

    public zBt(wQl.lQj owner, sQP.HQ4 editor)
    {
        this.owner = owner;
        this.editor = editor;
        this.editor.WGb9().Scrolled += new EventHandler<X7B.M70>(this.OnEditorScrolled);
        this.kOdz = new SB1.KBc(editor, this);
        this.InitializeComponents();
    }

    void OnEditorScrolled(object sender, X7B.M70 e)
    {
        this.panelList.TOkg();
        this.panelView.BOXz();
    }

    public DynamicPanel cOdb()
    {
        return this.panelView.POBT();
    }

    /// <summary>
    /// Moves the DataChanged subscription from the old panel to the new one, so only the current
    /// panel triggers repositioning and a replaced panel keeps no handler into this grid; null is
    /// allowed on either side.
    /// </summary>
    public void jOdN(DynamicPanel value)
    {
        bool flag = this.panelView.POBT() != null;
        if (flag)
        {
            this.panelView.POBT().DataChanged -= new EventHandler<C5a.j5B<object>>(this.OnPanelChanged);
        }
        this.panelView.sOBZ(value);
        bool flag2 = this.panelView.POBT() != null;
        if (flag2)
        {
            this.panelView.POBT().DataChanged += new EventHandler<C5a.j5B<object>>(this.OnPanelChanged);
        }
    }

    void OnPanelChanged(object A_0, C5a.j5B<object> A_1)
    {
        // Skipped while hidden; OnVisibleChanged calls YOdv again once the grid changes
        // visibility.
        bool visible = this.Visible;
        if (visible)
        {
            this.YOdv();
        }
    }

    void InitializeComponents()
    {
        this.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
        this.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
        this.xFEv(fraD.xraI.qESJ(199230));
        this.CornerRadius = 2.0;

        fB5.pBF list = new fB5.pBF(this.editor);
        list.PYL2(new NrVy.prKz(4.0, 0.0, 7.0, 0.0));
        this.panelList = list;
        this.panelList.FOkn(new EventHandler<C5a.j5B<DynamicPanel>>(this.OnPanelSelected));

        wQl.lQj.R8d view = new wQl.lQj.R8d(this.editor, this.editor.Client.KF3R(), this.owner);
        view.PYL2(new NrVy.prKz(4.0, 0.0, 0.0, 0.0));
        this.panelView = view;

        sWC.MWO button = new sWC.MWO(t7O.c77.all_states, new xrnm.wrnp(0.0, 1.0), false, false, null);
        button.fYdw(ControlSize.Small);
        button.uYkm(false);
        button.NYkL(false);
        button.CYdx(new Func<Rendering.Stroke, Rendering.Stroke>(this.GetButtonStyle));
        button.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(199268));
        // Stored before the click handler is attached, because aOdC() reads this field back.
        this.LOd8(button);
        this.aOdC().eYmH(new EventHandler<P57.H55>(this.OnStateButtonClicked));

        this.LYU6(new Qw3.kwG[] { this.panelList, this.panelView, this.aOdC() });
    }

    void OnStateButtonClicked(object A_0, P57.H55 A_1)
    {
        this.editor.fGBT(this.cOdb());
    }

    void OnPanelSelected(object A_0, C5a.j5B<DynamicPanel> A_1)
    {
        this.owner.JOeD(A_1.Value.CurrentPanelDiagram);
    }

    public sWC.MWO aOdC()
    {
        return this.stateButton;
    }

    public void LOd8(sWC.MWO value)
    {
        this.stateButton = value;
    }

    DrxM.prxs GetViewBounds(FRF.sR1 A_0)
    {
        DrxM.prxs frame = A_0.lgOE();
        return new DrxM.prxs(frame.Location - this.editor.cGCU(), frame.Size) * this.editor.xGCy();
    }

    public void uOdD(DynamicPanel panel)
    {
        this.YOdp(this.editor.Client.jF3w().vFYk());
        this.jOdN(panel);
        bool flag = this.cOdb() == null;
        if (!flag)
        {
            // The list source comes from FHt.jHD helpers applied to the editor's eGXx() panels and
            // a one-element array holding the current panel; F2en on that result picks cYU9 or
            // nFrK for panelList.
            IEnumerable<DynamicPanel> ch = FHt.jHD.H2ey<DynamicPanel>(FHt.jHD.S2Eh<DynamicPanel>(this.editor.eGXx()), new DynamicPanel[] { this.cOdb() });
            this.panelList.xOkY(ch);
            bool flag2 = FHt.jHD.F2en<DynamicPanel>(ch);
            if (flag2)
            {
                this.cYU9(0, this.panelList, true);
            }
            else
            {
                this.nFrK(this.panelList);
            }
            this.YOdv();
            this.WYUT(false, false);
        }
    }

    internal void YOdp(bool value)
    {
        this.panelView.SOBL(value);
    }

    internal void YOdv()
    {
        bool flag = this.cOdb() != null;
        if (flag)
        {
            // Width is the scaled panel width clamped to 200..400, and the height is fixed at 26.
            // Normally the grid sits 26 above the panel's top, e.g. top Y=100 and width 150 give
            // Y=74 and width 200; when the top is under 26 and IGb6() is false, r.GFWh() is used
            // instead.
            DrxM.prxs r = this.cOdb().lgOE() * this.editor.xGCy();
            double width = global::MathUtilities.MathExtensions.Clamp(r.Width, 200.0, 400.0);
            irxv.srxh item;
            if (r.Location.Y < 26.0 && !this.editor.IGb6())
            {
                item = r.GFWh();
            }
            else
            {
                item = r.Location - new irxv.srxh(0.0, 26.0);
            }
            this.kOdz.wO5I(new DrxM.prxs(item, width, 26.0));
            this.panelView.gOB1();
        }
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);
        this.YOdv();
    }

    internal void NOdX()
    {
        this.panelView.mOBu();
    }

    Rendering.Stroke GetButtonStyle(Rendering.Stroke A_0)
    {
        // Swaps in a theme stroke from cnQc(1.0) only while FYQh() is true; otherwise the incoming
        // stroke is returned unchanged.
        bool flag = this.aOdC().FYQh();
        if (flag)
        {
            XrKJ.WrKo style = hOX.TOf.Uqam().bqAT();
            return style.cnQc(1.0);
        }
        return A_0;
    }
}
