using System;
using System.Collections.Generic;

namespace mbP
{
    /// <summary>
    /// Tool box pane that follows the editor's selection: an empty selection switches it to page
    /// note mode, otherwise annotation mode is shown for the selected objects.
    /// </summary>
    public abstract class tb4 : yb0.pbQ
    {
        protected abstract void aFNl(bool a = true);

        protected abstract void AFN9();

        protected abstract void SFmz(List<FRF.sR1> a);

        protected abstract void EFNo();

        public override void RFvU()
        {
            // Selection change and sync events both switch the mode, and document changes only
            // raise the changed event.
            Client.MFK2(new EventHandler(eFmq));
            Client.KF3R().SyncOuterObject.Info.ncof(new EventHandler(OnSyncOuterObject));
            Client.MF3x().DocumentChanged += new EventHandler<C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentChanged);
        }

        private void UpdateMode()
        {
            // There is no selection when there is no editor.
            IEnumerable<FRF.sR1> selection = Client.Editor?.Selection;
            if (selection == null || !FHt.jHD.F2en(selection))
            {
                AFN9();
                EFNo();
                return;
            }
            aFNl(true);
            SFmz(FHt.jHD.c2ed(selection));
        }

        private void OnDocumentChanged(object sender, C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
            ozg(EventArgs.Empty);
        }

        /// <summary>
        /// No mode switch happens while the client is inside a change scope.
        /// </summary>
        private void OnSyncOuterObject(object sender, EventArgs e)
        {
            if (!Client.JFYe())
            {
                UpdateMode();
            }
        }

        protected virtual void eFmq(object a, EventArgs b)
        {
            if (!Client.JFYe())
            {
                UpdateMode();
            }
        }
    }
}
