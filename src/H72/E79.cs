using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace H72
{
    /// <summary>
    /// The library pane: it owns the library manager, opens the libraries at start-up, adds
    /// library files and shows the chosen library (build B's Jb5.qbF). The pane's list view,
    /// drop-down, search box and menus are not written yet.
    /// </summary>
    public class E79 : v7S.s7M
    {
        private readonly g7n.P7f libraryManager = new g7n.P7f();

        private bool pendingDefaultLibrary;

        private string pendingLibraryName;

        public E79()
        {
            libraryManager.itsp(OnLibrariesChanged);
        }

        /// <summary>
        /// A new, empty widget library document named <paramref name="name"/> (null: the default
        /// name), as build B's Jb5.qbF.nj2y makes it for a new team library: of its pages only the
        /// one under the sitemap's first node stays. B renames it (qESJ(14008)); that name is a
        /// hidden string whose build C id is not known, so the page keeps its name.
        /// </summary>
        public static qoX.Dop etTd(object name)
        {
            qoX.Dop document = new qoX.Dop();
            VJc.ProjectDocument.AddLibrary(document, Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary, (string)name);
            VJc.ProjectDocument data = document.Q09P();
            iFk.TreeMapNode firstNode = data.Sitemap.Tree.Children.FirstOrDefault();
            Guid keptPackageId = (firstNode == null) ? Guid.Empty : data.Sitemap.SCay(firstNode);
            foreach (vzf.wzO item in data.Dm0R().ToList())
            {
                if (item.gmh8() == wxDc.FxDB.bJku(13500))
                {
                    if (item.PackageId != keptPackageId)
                    {
                        data.im0x(item.PackageId);
                        iFk.TreeMapNode package = data.Sitemap.C016(item.PackageId);
                        data.Sitemap.a0Kw(package);
                    }
                }
            }
            return document;
        }

        public override ToolBoxContext FCMQ()
        {
            return ToolBoxContext.InterfaceControl;
        }

        public override string UCMM()
        {
            return wxDc.FxDB.bJku(7782);
        }

        public override int XCM2()
        {
            return 500;
        }

        /// <summary>
        /// Disposes the manager before the base class.
        /// </summary>
        public override void Dispose()
        {
            libraryManager.Dispose();
            base.Dispose();
        }

        public override void uCMR()
        {
        }

        public override void KCMP()
        {
            Client.PCAU().X09V(OnDocumentChanged);
        }

        private void OnDocumentChanged(object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
            // Rebinds the manager to the new document. A widget-library document selects the JtmB
            // library with an update check.
            libraryManager.ktsZ(Client.rCA5());
            if (ezI() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                SelectLibrary(g7n.P7f.JtmB, true);
            }
        }

        /// <summary>
        /// Fallback order when no path is given: the stored current library, then the library named
        /// by JtmB, then the default jtmW.
        /// </summary>
        public void HtTW(string libraryPath = null)
        {
            libraryManager.Ptvz(libraryPath);
            if (libraryPath != null)
            {
                SelectLibrary(FGa.TGu.atYz(libraryPath));
                return;
            }
            if (SelectLibrary(DvI.Yv1.CurrentLibraryName))
            {
                return;
            }
            if (SelectLibrary(g7n.P7f.JtmB))
            {
                return;
            }
            SelectLibrary(g7n.P7f.jtmW);
        }

        public void Kt0g(string libraryPath, bool option = false)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(libraryPath);
            libraryManager.NtsR(libraryPath, name, (ShortcutFileType)(-1), null, default(Guid), false, false, false);
            SelectLibrary(name);
        }

        public bool Vt0P(string libraryName)
        {
            return libraryManager.btsx(libraryName);
        }

        /// <summary>
        /// Clears both pending markers first, so only the request made last is completed later by
        /// OnLibrariesChanged. A library that is not loaded yet is remembered and shown once the
        /// manager reports a change.
        /// </summary>
        private bool SelectLibrary(string libraryName, bool checkForUpdates = false)
        {
            pendingDefaultLibrary = false;
            pendingLibraryName = null;
            if (g7n.P7f.jtmW == libraryName)
            {
                if (!libraryManager.pts5())
                {
                    pendingDefaultLibrary = true;
                }
                else
                {
                    ShowDefaultLibrary(true);
                }
                return true;
            }
            FGa.TGu library = libraryManager.Ntvc(libraryName, out _);
            if (library != null)
            {
                LoadLibrary(libraryName, library, checkForUpdates);
                return true;
            }
            pendingLibraryName = libraryName;
            return true;
        }

        /// <summary>
        /// The selection is also stored in the shared current-library setting, which HtTW tries
        /// first on the next open.
        /// </summary>
        private void LoadLibrary(string libraryName, FGa.TGu library, bool checkForUpdates = false)
        {
            ShowLibraries(new[] { library }, checkForUpdates);
            DvI.Yv1.CurrentLibraryName = libraryName;
            pendingLibraryName = null;
        }

        private void ShowDefaultLibrary(bool checkForUpdates = false)
        {
            ShowLibraries(libraryManager.Ttsc(), checkForUpdates);
            DvI.Yv1.CurrentLibraryName = g7n.P7f.jtmW;
            pendingDefaultLibrary = false;
        }

        /// <summary>
        /// After the client closes the manager is cleared and nothing is shown. A pending default
        /// wins over a pending named library.
        /// </summary>
        private void OnLibrariesChanged(object sender, EventArgs e)
        {
            if (Client.IsClosed)
            {
                libraryManager.Mtv5();
                return;
            }
            if (pendingDefaultLibrary)
            {
                ShowDefaultLibrary();
            }
            else if (!string.IsNullOrEmpty(pendingLibraryName))
            {
                FGa.TGu library = libraryManager.Ntvc(pendingLibraryName, out _);
                if (library != null)
                {
                    LoadLibrary(pendingLibraryName, library);
                }
            }
        }

        /// <summary>
        /// Each library gets the current design document before the manager shows it; the same
        /// libraries in the same order are not shown again.
        /// </summary>
        private void ShowLibraries(IEnumerable<FGa.TGu> libraries, bool checkForUpdates)
        {
            libraries = libraries.ToList();
            if (Wgh.zgc.LTqb(libraries, libraryManager.Ltso().etbZ(), true))
            {
                return;
            }
            foreach (FGa.TGu library in libraries)
            {
                library.DesignDocument = Client.rCA5();
            }
            libraryManager.ltsP(libraries, checkForUpdates);
        }
    }
}
