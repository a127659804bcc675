/*
 * Builds a wizard step that lists each package id from the document as a table row whose first
 * cell reads either the include marker or the exclude marker. A row starts as include when its id
 * is among the context's previously selected ids. rowIds links each row back to its id. Activating
 * a row toggles its marker, and four buttons set the marker on the selected rows or on all rows.
 * ELKk collects the ids of rows marked include and passes them to the context through Ggo9.
 */
using System;
using System.Collections.Generic;

namespace igmw;

public class XgmE : WUWq.GridDefinition, Igmq.WgmM
{
    private VUXB.cUXi notesTable;

    private readonly TgmW.ygm0 context;

    /// <summary>
    /// Filled in BuildLayout as each row is added; GetNoteId reads it, so a row never recorded here
    /// makes its Dictionary indexer throw KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<hOM0.wOMe, Guid> rowIds;

    public XgmE(TgmW.ygm0 a)
    {
        dLvA.DLvO.MTTr();
        rowIds = new Dictionary<hOM0.wOMe, Guid>();
        ((WUWq.GridDefinition)this).bUWD(new iU02.GridSize[1] { iU02.GridSize.PUWI });
        ((WUWq.GridDefinition)this).iUWR(new iU02.GridSize[2]
        {
            iU02.GridSize.PUWI,
            iU02.GridSize.VUWy
        });
        ((WUWq.GridDefinition)this).pUWp(15.0);
        context = a;
        BuildLayout();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TgmW.ygm0 wLKK()
    {
        return context;
    }

    public string Title => AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(95180));

    public string Description => AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(95246));

    public void ELKk()
    {
        TgmW.ygm0 ctx = wLKK();
        IEnumerable<hOM0.wOMe> items = notesTable.Items;
        // Inclusion is judged only by the first cell's text, so a cell holding any other text
        // counts as excluded.
        LVaf.gVah<hOM0.wOMe, bool> predicate = (hOM0.wOMe row) => ((nUd5.yUdP)row.mOFa(0)).Text == GIVS.SharedStrings.cIV5;
        // Rows that pass the predicate are mapped to their ids through GetNoteId.
        ctx.Ggo9(eVaz.mVap.Select<hOM0.wOMe, Guid>(eVaz.mVap.CVkx<hOM0.wOMe>(items, predicate), new LVaf.gVah<hOM0.wOMe, Guid>(GetNoteId)));
    }

    private void BuildLayout()
    {
        VUXB.cUXi table = new VUXB.cUXi
        {
            Header = new string[3]
            {
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92830)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(73560)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(95358))
            }
        };
        table.KO99(new BAW8.BoundingBox(1.0, 0.0, 0.0, 0.0));
        notesTable = table;
        notesTable.vUKH(new EventHandler<P14K.o14S<XOFN.YOFg>>(OnRowActivated));
        TOVU.eOV1 includeSelectedButton = new TOVU.eOV1(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92830)));
        includeSelectedButton.GOLJ(new EventHandler<b14t.c14w>(OnIncludeSelected));
        TOVU.eOV1 includeAllButton = new TOVU.eOV1(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92846)));
        includeAllButton.GOLJ(new EventHandler<b14t.c14w>(OnIncludeAll));
        TOVU.eOV1 excludeAllButton = new TOVU.eOV1(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92870)));
        excludeAllButton.GOLJ(new EventHandler<b14t.c14w>(OnExcludeAll));
        TOVU.eOV1 excludeSelectedButton = new TOVU.eOV1(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92908)));
        excludeSelectedButton.GOLJ(new EventHandler<b14t.c14w>(OnExcludeSelected));
        hOM0.wOMe buttonRow = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
        buttonRow.RO9Q(140.0);
        buttonRow.IOM4(15.0);
        buttonRow.WOFX(new XOFN.YOFg[4]
        {
            includeSelectedButton,
            includeAllButton,
            excludeSelectedButton,
            excludeAllButton
        });
        vOFS(notesTable, true);
        vOFS(buttonRow, true);
        // Ids chosen earlier, used to pre-mark rows so the table shows the stored selection.
        IEnumerable<Guid> selectedIds = wLKK().pgos();
        dIDy.DesignDocument notes = wLKK().mghC().gyor();
        foreach (Guid id in notes.GetPackageIds())
        {
            uOlo.mOlh note = notes.gODS(id);
            notesTable.CUXJ(new string[3]
            {
                eVaz.mVap.IVRU<Guid>(selectedIds, id) ? GIVS.SharedStrings.cIV5 : GIVS.SharedStrings.bIV4,
                note.SOlJ(),
                bOe7.NOek.fOeR(note.fOl5())
            });
            // Keys the row at the last index, the one CUXJ just appended; with three ids, the
            // third pass stores the row at index 2, so this has to follow CUXJ directly.
            rowIds[notesTable.vUZa(notesTable.iUZl() - 1)] = id;
        }
        wLKK().wgox(Quaratia.Client.Import.ImportSteps.ImportNotes);
    }

    private void OnRowActivated(object a, P14K.o14S<XOFN.YOFg> b)
    {
        nUd5.yUdP label = (nUd5.yUdP)b.o147().mOFa(0);
        string text;
        // Toggle: an include cell becomes exclude, an exclude cell becomes include, and any other
        // text becomes exclude.
        if (label.Text != GIVS.SharedStrings.bIV4)
        {
            text = GIVS.SharedStrings.bIV4;
        }
        else
        {
            text = GIVS.SharedStrings.cIV5;
        }
        label.Text = text;
    }

    private void OnIncludeSelected(object a, EventArgs b)
    {
        // Unlike OnIncludeAll, this iterates gUue rather than every item in the table.
        foreach (hOM0.wOMe row in notesTable.gUue())
        {
            ((nUd5.yUdP)row.mOFa(0)).Text = GIVS.SharedStrings.cIV5;
        }
    }

    private void OnIncludeAll(object a, EventArgs b)
    {
        foreach (hOM0.wOMe row in notesTable.Items)
        {
            ((nUd5.yUdP)row.mOFa(0)).Text = GIVS.SharedStrings.cIV5;
        }
    }

    private void OnExcludeSelected(object a, EventArgs b)
    {
        foreach (hOM0.wOMe row in notesTable.gUue())
        {
            ((nUd5.yUdP)row.mOFa(0)).Text = GIVS.SharedStrings.bIV4;
        }
    }

    private void OnExcludeAll(object a, EventArgs b)
    {
        foreach (hOM0.wOMe row in notesTable.Items)
        {
            ((nUd5.yUdP)row.mOFa(0)).Text = GIVS.SharedStrings.bIV4;
        }
    }

    private Guid GetNoteId(hOM0.wOMe a)
    {
        // Throws KeyNotFoundException for a row not recorded in rowIds.
        return rowIds[a];
    }
}
