using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Interaction;

namespace Nyk
{
    /// <summary>
    /// Action page of the set-adaptive-view action: one list holding the action's own
    /// matching-size entry, the default view and the view set's views, indented by their place in
    /// the view tree. Build C's port of build A's PN4R.TN4C (made where A's tNDH.CaseEditorDialog
    /// makes it, as C's Ebc.hbB and wTM.fTi make this; build B makes KpY.npi there); the readable
    /// twin is Quaratia.UI.FDInteractions.SetAdaptiveViewActionEditor. A's types map to C's:
    /// COnD.eOn7 to Jm8.Pma, COvE.KOvG to gwn.Awf, NOvD.wOv7 to Cmd.Pmx, the combo box to
    /// Qf6.QfZ, iOnT.AdaptiveViewSet to gmu.Cmq. A's list caption (ULf1(185290)) is a hidden
    /// string whose build C id is not known, so it is left empty.
    /// </summary>
    public class MyN : JbL.sbj
    {
        private readonly IxSetAdaptiveViewAction action;

        private readonly Qf6.QfZ viewList;

        public MyN(IxSetAdaptiveViewAction setAdaptiveViewAction, hdw.Xdn client, gmu.Cmq viewSet)
        {
            VxDz.txDm.oWct5B();
            action = setAdaptiveViewAction;
            Qf6.QfZ list = new Qf6.QfZ();
            list.Cs1s(true);
            list.ys3i(true);
            list.zskA(false);
            viewList = list;
            V0H.TextLabel matchingSizeItem = new V0H.TextLabel(action.MatchingSizeViewText, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // The default view is always listed at index 1, after the action's own entry at index
            // 0.
            Jm8.Pma defaultView = (Jm8.Pma)wxsG.ixs8.DmvG.XCaG();
            List<GnV.JnP> items = new List<GnV.JnP>
            {
                matchingSizeItem,
                new Cmd.Pmx(defaultView, 0, false)
            };
            IEnumerable<Jm8.Pma> views;
            if (viewSet == null)
            {
                views = new List<Jm8.Pma>();
            }
            else
            {
                // Each view is copied with its id kept, so the list holds copies rather than the
                // set's own views.
                views = from view in viewSet.AdaptiveViews
                        select (Jm8.Pma)view.Xmsh(view.Vmsi(), false);
            }
            List<Jm8.Pma> viewCopies = views.ToList();
            gwn.Awf viewTree = new gwn.Awf(defaultView, viewCopies);
            items.AddRange(from node in viewTree.Nodes
                           select (GnV.JnP)new Cmd.Pmx(node.View, node.Level() + 1, false));
            // Index 0 is the action's own entry, 1 the default view, and 2 onward the set's views;
            // -1 leaves nothing selected.
            int selectedIndex;
            if (action.UsingMatchingSizeView)
            {
                selectedIndex = 0;
            }
            else if (action.AdaptiveViewId == defaultView.Id)
            {
                selectedIndex = 1;
            }
            else if (action.AdaptiveViewId == Guid.Empty)
            {
                selectedIndex = -1;
            }
            else
            {
                selectedIndex = viewCopies.FindIndex(view => view.Id == action.AdaptiveViewId);
                // An id matching no view is reset to Guid.Empty on the action, so that no view is
                // selected.
                if (selectedIndex < 0)
                {
                    action.SetAdaptiveView(Guid.Empty, false);
                }
                else
                {
                    // Shifts past the two fixed entries; the first view, found at 0, becomes
                    // list index 2.
                    selectedIndex += 2;
                }
            }
            viewList.fsPe(items);
            viewList.Bs1I(OnSelectedViewChanged);
            viewList.Fsku(selectedIndex);
            Content = JbL.sbj.IMGv(string.Empty, viewList, true);
        }

        private void OnSelectedViewChanged(object sender, tvx.evs e)
        {
            Cmd.Pmx viewItem = viewList.isk4() as Cmd.Pmx;
            if (viewItem != null)
            {
                action.SetAdaptiveView(viewItem.Page().Id, false);
                return;
            }
            // The action's own entry is not a view row, so it is recognised by its text and
            // stored as Guid.Empty with true.
            if (viewList.isk4().Text.Equals(action.MatchingSizeViewText))
            {
                action.SetAdaptiveView(Guid.Empty, true);
            }
        }

        /// <summary>Opens the view list (the row's picker).</summary>
        public override void sCs3()
        {
            viewList.TsPA();
        }
    }
}
