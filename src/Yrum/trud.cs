using System;
using System.Runtime.CompilerServices;
using Quaratia.Constants;

namespace Yrum
{
    /// <summary>
    /// Outline tree of one tree model of a design document (the sitemap or the masters tree): a
    /// package gets an ILuj row bound to its package, a folder a plain folder row.
    /// </summary>
    public abstract class trud : orZX.OutlineTreeControl
    {
        private bool handlesShortcuts;
        private dIDy.DesignDocument packageStore;

        protected trud()
        {
            handlesShortcuts = true;
        }

        protected abstract YruF.rruL ILuj();

        protected abstract oyUQ.gyUo mLub(string name);

        [SpecialName]
        protected abstract cy9b.uy9j QLuB();

        [SpecialName]
        public void grKe(bool value)
        {
            handlesShortcuts = value;
        }

        /// <summary>
        /// The base ignores the flag; subclasses use it to skip their confirmation.
        /// </summary>
        protected virtual bool pLSK(bool a)
        {
            return base.DeleteSelectedNodes();
        }

        protected virtual void Open(YruF.rruL ptn)
        {
            // Null rows and rows without a package are ignored.
            if (ptn == null || ptn.DLuH() == null)
            {
                return;
            }
            Client.nLec(ptn.DLuH().PackageId, Guid.Empty, false);
        }

        protected override void OnAfterEditingTreeStructure(fD0.rDe node)
        {
            Open(node as YruF.rruL);
            base.OnAfterEditingTreeStructure(node);
        }

        protected internal override DrZd.ErZt CreateNodeModel(byyy.NyyI node, SZF.TZL owner)
        {
            // Folders get their own row type and need no package lookup.
            NyIZ.tyIX folder = Document.dy9E(node) as NyIZ.tyIX;
            if (folder != null)
            {
                krS6.FrSR folderRow = new krS6.FrSR(folder);
                folderRow.tCu(owner);
                return folderRow;
            }

            YruF.rruL row = ILuj();
            row.tCu(owner);
            Guid packageId = Document.EL6G(node);
            // Without a client the package is looked up in the store set through vrKX. An unknown
            // id yields no row.
            uOlo.mOlh package = Client == null ? qrKW().gODS(packageId) : Client.hLn7().gODS(packageId);
            if (package == null)
            {
                return null;
            }
            row.XLuT(package);
            row.eCs(Puc());
            return row;
        }

        public override bool EditNode()
        {
            // Each selected package is opened, and the result is always true.
            foreach (Guid id in eVaz.mVap.lVD1<Guid>(crSt()))
            {
                Client.nLec(id, Guid.Empty, false);
            }
            return true;
        }

        protected internal override void OL0r(S18i.p18b args)
        {
            // With grKe(false), no key is handled here, not even by base.OL0r.
            if (!handlesShortcuts)
            {
                return;
            }

            switch (args.Q18m())
            {
                case AxKeys.Back:
                case AxKeys.Delete:
                    // Back and Delete delete only while no row is being renamed.
                    args.J18n(!qLXm() && DeleteSelectedNodes());
                    break;
                case AxKeys.Enter:
                    args.J18n(OpenSelected());
                    // Focus returns to the tree after opening.
                    Focus();
                    break;
            }

            base.OL0r(args);
        }

        private bool OpenSelected()
        {
            Guid selectedId = zrSE();
            // There is nothing to open without a selection or a client.
            if (selectedId == Guid.Empty || Client == null)
            {
                return false;
            }
            Client.nLec(selectedId, Guid.Empty, false);
            return true;
        }

        /// <summary>
        /// Package id of the selected row, or Guid.Empty when the selected row is no package row.
        /// </summary>
        [SpecialName]
        public Guid drKQ()
        {
            YruF.rruL row = Sus() as YruF.rruL;
            if (row == null)
            {
                return Guid.Empty;
            }
            return row.DLuH().PackageId;
        }

        /// <summary>
        /// Selects the row of the package with the id. Guid.Empty clears the selection; another id
        /// with no node leaves the selection as it is.
        /// </summary>
        [SpecialName]
        public void arKf(Guid id)
        {
            // Reselecting is skipped when the id is already the current one.
            if (drKQ() == id)
            {
                return;
            }
            byyy.NyyI node = Document.Dy9m(id);
            if (node != null || id == Guid.Empty)
            {
                du3(node != null ? node.bORZ() : Guid.Empty);
            }
        }

        [SpecialName]
        public dIDy.DesignDocument qrKW()
        {
            return packageStore;
        }

        [SpecialName]
        public void vrKX(dIDy.DesignDocument store)
        {
            // The handler comes off the previous store before switching, so a replaced store no
            // longer refreshes this tree.
            if (qrKW() != null)
            {
                qrKW().RemovePackagesChangedHandler(new EventHandler(OnPackagesChanged));
            }
            packageStore = store;
            if (qrKW() != null)
            {
                qrKW().AddPackagesChangedHandler(new EventHandler(OnPackagesChanged));
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Passing null detaches the package store handler.
            vrKX(null);
        }

        public override qsM.MsA Client
        {
            get
            {
                return base.Client;
            }
            set
            {
                // The handler comes off the old client before base.Client changes, so the old
                // client no longer calls into this tree.
                if (Client != null)
                {
                    Client.QLna().Eyo3(new EventHandler<V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentChanged));
                }
                base.Client = value;
                // With a null client nothing is subscribed, so the handler can assume a live
                // client.
                if (Client == null)
                {
                    return;
                }
                Client.QLna().EyoY(new EventHandler<V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentChanged));
            }
        }

        private void OnDocumentChanged(object sender, V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
            // The store is rebound to the client's current document, so OnPackagesChanged follows
            // the document open now.
            vrKX(Client.hLn7());
            RefreshTree();
            MLSQ();
        }

        private void OnPackagesChanged(object sender, EventArgs e)
        {
            RefreshTree();
        }

        private void RefreshTree()
        {
            // There is no refresh when the client has no document.
            if (Client.hLn7() != null)
            {
                Document = QLuB();
            }
        }

        /// <summary>
        /// Runs after the document changed, so subclasses can adapt their menus to the document.
        /// </summary>
        protected virtual void MLSQ()
        {
        }
    }
}
