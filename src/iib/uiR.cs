using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Interaction;

namespace iib
{
    /// <summary>
    /// Action page of the add-sort-to-repeater action (IxAddSortToRepeaterAction; C's type id
    /// 61540, B's 61152, A's 60558), made by Ebc.hbB and wTM.fTi. Build C's port of build B's
    /// hmM.AddCasesDialog (made where B's TALRELIA.YMt makes it for 61152, as hbB makes this for
    /// 61540: the two dispatch tables line up at B + 388 here, e.g. tmu.Fm6 / Ci1.fi5 at 61054 /
    /// 61442); A's twin fcr8.jcr4 (made by A's tNDH.CaseEditorDialog for 60558) is declared
    /// nowhere. B's page base GA0.zAm&lt;T&gt; is C's hGS.LGi&lt;T&gt; (TG68 is UMIZ, HFwl is
    /// MC6H, gG6N().fZq() is uMIE().GetSelectedItem()); B's row gkj.Ukw (A's MgB7.MgBk, both
    /// declared nowhere) is C's ETw.xTn, the only row model on IxAddSortToRepeaterAction.
    /// B's caption qESJ(183554) is bJku(183904), pinned by the readable
    /// MelsaVan/Code/Widgets/InteractionMap/RegionInteractionMapNode.cs, which sets it as its title
    /// at the same site (then a new editor with no arguments, bound to the action's row, as hmM's).
    /// B's editor vmZ.VmB is declared nowhere either; the nested SortEditor is ported from the
    /// readable twin Quaratia/Client/Dialogs/Aml/Interactions/RepeatersAndDataSets/
    /// AddSortToRepeaterContent.cs with only its column list (see there).
    /// </summary>
    public class uiR : hGS.LGi<ETw.xTn>
    {
        public uiR(pJE.tJh diagram, IxAction action, hdw.Xdn client) : base(diagram, action, client)
        {
            VxDz.txDm.oWct5B();
            UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(183904)));
        }

        protected override jGp.oGD<ETw.xTn> MC6H(hdw.Xdn client)
        {
            // The editor is bound to the row that is selected when it is built.
            SortEditor editor = new SortEditor();
            editor.KtpZ((ETw.xTn)(object)uMIE().GetSelectedItem());
            return editor;
        }

        /// <summary>
        /// The sort's column list, written back to the row on each pick. Ported from the readable
        /// AddSortToRepeaterContent onto jGp.oGD and C's controls (its list is Qf6.QfZ, its stack
        /// VnM.jni, its updateControlsFromModel jC6O, SuspendModelUpdates GtpQ, Model Itpl()).
        /// Left out: the captions (Column, Sort type, Order) and the order list's and sort-mode
        /// check box's texts, which the readable file takes from a StringConstants class no file
        /// declares, so they have no id; the order list and the check box cannot work without
        /// them (and C's row has no sort-mode member); the sort type list, whose texts
        /// AddSortToRepeaterInfo never assigns.
        /// </summary>
        private class SortEditor : jGp.oGD<ETw.xTn>
        {
            private Qf6.QfZ columnList;

            public SortEditor()
            {
                VxDz.txDm.oWct5B();
                BuildControls();
            }

            private void BuildControls()
            {
                // The content starts empty, and the controls are appended in display order.
                VnM.jni layout = new VnM.jni(true, 14d, true, (IEnumerable<GnV.JnP>)null);

                columnList = new Qf6.QfZ();
                columnList.Bs1I(new EventHandler<tvx.evs>(OnColumnChanged));
                layout.AddControl(columnList, true);

                Content = layout;
            }

            protected override void jC6O()
            {
                if (Itpl() == null)
                {
                    return;
                }

                List<ValueTypes.ValuePair<Guid, string>> columns = Itpl().Columns.ToList();
                columnList.Ms3A(columns.Select(column => column.Second).ToList());

                Guid columnId = Itpl().ColumnId;
                bool found = false;
                if (columnId != Guid.Empty)
                {
                    for (int index = 0; index < columns.Count; index++)
                    {
                        if (columns[index].First == columnId)
                        {
                            columnList.Fsku(index);
                            Itpl().ColumnName = columns[index].Second;
                            found = true;
                            break;
                        }
                    }

                    // This loop runs even when the id search already matched. A name match wins:
                    // the selection moves to the first column with that name and ColumnId is
                    // rewritten to that column's id.
                    for (int index = 0; index < columns.Count; index++)
                    {
                        if (columns[index].Second == GetColumnName())
                        {
                            columnList.Fsku(index);
                            Itpl().ColumnId = columns[index].First;
                            found = true;
                            break;
                        }
                    }
                }

                // With no id or no match, fall back to the first column; at least one column is
                // assumed, as in the readable twin.
                if (!found)
                {
                    columnList.Fsku(0);
                    Itpl().ColumnId = columns[0].First;
                    Itpl().ColumnName = columns[0].Second;
                }
            }

            private void OnColumnChanged(object sender, tvx.evs e)
            {
                // The id and the name are both written inside one trap scope, so they change
                // together. The selected index must be a valid index into Columns.
                using (GtpQ(null))
                {
                    ValueTypes.ValuePair<Guid, string> column = Itpl().Columns.ToList()[columnList.sskJ()];
                    Itpl().ColumnId = column.First;
                    Itpl().ColumnName = column.Second;
                }
            }

            private string GetColumnName()
            {
                return Itpl() == null ? "" : Itpl().ColumnName;
            }
        }
    }
}
