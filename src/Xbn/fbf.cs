using System;
using System.Linq;
using Quaratia.DocumentModel.Interaction;

namespace Xbn
{
    /// <summary>
    /// Widget picker of an action row (Quaratia.UserInterface.Diagram.ActionControl): it opens
    /// from the row's button and lists the widgets of the diagram that the action accepts; the
    /// widget picked becomes a new target of the action (for an action with a single target, it
    /// replaces the current one). Built on the widget tree drop down Fyd.hyx, with the action
    /// filter of kbm.bbw.
    /// </summary>
    public class fbf : Fyd.hyx
    {
        private readonly Quaratia.UserInterface.Diagram.ActionControl actionItem;

        private readonly pJE.tJh diagram;

        /// <summary>
        /// The popup content is built on the first show (sC4k), once the diagram is needed.
        /// </summary>
        public fbf(Gnl.Unr owner, Quaratia.UserInterface.Diagram.ActionControl actionItem, pJE.tJh diagram, hdw.Xdn client)
            : base(owner, true)
        {
            this.actionItem = actionItem;
            this.diagram = diagram;
            Client = client;
            IxAction action = actionItem.Action;
            // Only objects whose type the action allows can be picked.
            gMZn(action.SpecialWidgets, action.SpecialSelectable, Quaratia.Platform.Containers.All, obj => action.PassesFilter(rJw.PJn.Q0mt(obj)));
            eMCx(new EventHandler(OnTargetSelected));
        }

        public override void sC4k()
        {
            // The first show builds the tree, pushes the settings and fills it from the diagram;
            // the base then sizes and shows the popup.
            if (iMGV() == null && GMGc().Isx0())
            {
                MMZF();
                zMZV();
                iMZY(null, diagram);
            }
            base.sC4k();
        }

        private void OnTargetSelected(object sender, EventArgs e)
        {
            CF6.oFZ path = tMCW();
            if (path == null || actionItem.IsDisposed())
                return;
            IxAction action = actionItem.Action;
            // A widget the action already targets is not added twice.
            if (!action.ContainsPath(path))
            {
                CF6.oFZ replaced = action.CanHaveMultipleInfos ? null : action.GetDiagramObjectPaths().FirstOrDefault();
                action.ReplacePath(replaced, path);
            }
            // The picker is cleared without raising the change again, so the next pick of the
            // same widget is seen as a change.
            wMZe(null);
        }
    }
}
