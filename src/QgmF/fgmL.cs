/*
 * Builds a wizard step with a select-all checkbox, two lists and an option checkbox, filled from
 * the shared import context that wLKK returns. The constructor lays out the controls and adds
 * extra entries to the first list for items missing from the diagram object annotation field set.
 * It then syncs the select-all box and reports the ImportPageStyles step to the context. Ticking
 * select-all calls gaI on both lists and unticking calls May, while any list change recomputes the
 * select-all box. ELKk hands only the option checkbox state back to the context.
 */
using System;

namespace QgmF;

public class fgmL : WUWq.GridDefinition, Igmq.WgmM
{
    private HUwh.IUwm optionCheckBox;

    private HUwh.IUwm selectAllCheckBox;

    private hlJ.Xl8 fieldList;

    private hlJ.Xl8 secondaryList;

    /// <summary>
    /// Import state shared with the other steps; it is set once in the constructor and read back
    /// through wLKK.
    /// </summary>
    private readonly TgmW.ygm0 context;

    /// <summary>
    /// True only while UpdateSelectAll writes the checkbox, so OnSelectAllChanged ignores that
    /// write instead of calling gaI or May on the lists.
    /// </summary>
    private bool updatingSelectAll;

    public fgmL(TgmW.ygm0 a)
    {
        dLvA.DLvO.MTTr();
        ((WUWq.GridDefinition)this).bUWD(new iU02.GridSize[3]
        {
            iU02.GridSize.VUWy,
            iU02.GridSize.PUWI,
            iU02.GridSize.VUWy
        });
        ((WUWq.GridDefinition)this).iUWR(new iU02.GridSize[1] { iU02.GridSize.PUWI });
        ((WUWq.GridDefinition)this).pUWp(CNUY.lNUB.pNU6);
        context = a;
        // Must run before the loop and UpdateSelectAll, since it creates fieldList and
        // selectAllCheckBox, which both of them use.
        BuildLayout();
        FAsQ.FAso diagramObjectAnnotationFieldSet = wLKK().wghP().gyor().DiagramObjectAnnotationFieldSet;
        foreach (SOPd.IOPt item in wLKK().fghO())
        {
            // An item goes to gaU only when rA9X finds no match for its HOPn key in the annotation
            // field set; items already present are skipped.
            if (!diagramObjectAnnotationFieldSet.kAsP().rA9X(item.HOPn()))
            {
                fieldList.gaU(item, lLQ0.ELQe.ULf1(93398));
            }
        }
        // Runs after the extra entries are added, so the select-all state reflects the filled
        // lists.
        UpdateSelectAll();
        wLKK().wgox(Quaratia.Client.Import.ImportSteps.ImportPageStyles);
    }

    private void BuildLayout()
    {
        HUwh.IUwm selectAll = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
        selectAll.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(94404));
        selectAllCheckBox = selectAll;
        selectAllCheckBox.uUtw(new EventHandler(OnSelectAllChanged));
        HUwh.IUwm option = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
        // Starts from the context's stored value, which ELKk later overwrites with the box's final
        // state.
        option.Selected = wLKK().TgoE();
        option.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(94486));
        optionCheckBox = option;
        hlJ.Xl8 fields = new hlJ.Xl8();
        fields.Aa9(wLKK().fghO());
        fieldList = fields;
        hlJ.Xl8 secondary = new hlJ.Xl8();
        secondary.Aa9(wLKK().Ighq());
        secondaryList = secondary;
        nUd5.yUdP fieldLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
        fieldLabel.BUmq(Quaratia.Platform.ControlSize.Small);
        fieldLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(94750));
        nUd5.yUdP secondaryLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
        secondaryLabel.BUmq(Quaratia.Platform.ControlSize.Small);
        secondaryLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(94836));
        fieldList.eaG(new EventHandler(OnFieldListChanged));
        secondaryList.eaG(new EventHandler(OnSecondaryListChanged));
        WUWq.GridDefinition listPanel = new WUWq.GridDefinition();
        // Inner 2-by-2 grid that holds the two labels and the two lists.
        listPanel.bUWD(new iU02.GridSize[2]
        {
            iU02.GridSize.VUWy,
            iU02.GridSize.PUWI
        });
        listPanel.iUWR(new iU02.GridSize[2]
        {
            iU02.GridSize.PUWI,
            iU02.GridSize.PUWI
        });
        listPanel.PUWJ(15.0);
        listPanel.EUW5(5.0);
        listPanel.KO99(new BAW8.BoundingBox(1.0, 0.0, 1.0, 0.0));
        listPanel.WOFX(new XOFN.YOFg[4]
        {
            fieldLabel,
            secondaryLabel,
            fieldList,
            secondaryList
        });
        WOFX(new XOFN.YOFg[3]
        {
            selectAllCheckBox,
            listPanel,
            optionCheckBox
        });
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TgmW.ygm0 wLKK()
    {
        return context;
    }

    public string Title => AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(94892));

    public string Description => AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(94966));

    public void ELKk()
    {
        wLKK().sgow(optionCheckBox.Selected);
    }

    private void OnSelectAllChanged(object a, EventArgs b)
    {
        if (updatingSelectAll)
        {
            return;
        }
        if (selectAllCheckBox.Selected)
        {
            fieldList.gaI();
            secondaryList.gaI();
        }
        else
        {
            fieldList.May();
            secondaryList.May();
        }
    }

    private void UpdateSelectAll()
    {
        updatingSelectAll = true;
        // Select-all reads ticked only when Ja1 is true for both lists; for example, true for the
        // first and false for the second leaves it unticked.
        selectAllCheckBox.Selected = fieldList.Ja1() && secondaryList.Ja1();
        updatingSelectAll = false;
    }

    private void OnFieldListChanged(object a, EventArgs b)
    {
        UpdateSelectAll();
    }

    private void OnSecondaryListChanged(object a, EventArgs b)
    {
        UpdateSelectAll();
    }
}
