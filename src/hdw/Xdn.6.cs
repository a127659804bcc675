using System;
using System.Collections.Generic;

namespace hdw
{
    /// <summary>
    /// The members the other parts of the client (and its callers) use under build C's names. Where
    /// Xdn.cs already declares the state under a descriptive name, the build C name reads and writes
    /// that field; the history members lead to the undo/redo part (DiagramEditActionHistory.cs), whose
    /// build A twins are MsA's nLeF, fLes, gHZ, hLeL, U9L, g9O, T9G and N93.
    /// </summary>
    public abstract partial class Xdn : Ppf.opO
    {
        private readonly rVz.qVm messageChangedHandlers = new rVz.qVm();
        private bool uiG;
        private bool ViE;
        private bool cil;
        private bool Rix;
        private bool vik;
        private bool Ai3;
        private bool Ci1;
        private bool XiQ;

        /// <summary>
        /// The package cache of the open project (build A: zTF; readable: the project store).
        /// </summary>
        private fzY.AzF iaD
        {
            get { return pendingMessages; }
        }

        /// <summary>
        /// Packages waiting for release, each with the thread marks of its release requests (build A:
        /// aTs).
        /// </summary>
        private Dictionary<gzw.qzn, string> ha7
        {
            get { return commandLabels; }
        }

        /// <summary>
        /// Packages edited since the last commit (build A: QjI).
        /// </summary>
        private Jr9.brh<gzw.qzn> TiK
        {
            get { return pendingCommands; }
        }

        private Rln.bl0<Guid, List<global::MelsaVanLib.Edits.CommandEditBase>> da8
        {
            get { return primaryRuntimes; }
        }

        private Rln.bl0<Guid, List<global::MelsaVanLib.Edits.CommandEditBase>> aad
        {
            get { return secondaryRuntimes; }
        }

        private rVz.qVm aiP
        {
            get { return auxiliaryHandlers; }
        }

        /// <summary>
        /// WindowRefreshed, which axF raises: like A's twelfth list (MsA's deactivatedHandlers) it
        /// has no raiser of its own.
        /// </summary>
        private rVz.qVm VaY
        {
            get { return refreshedHandlers; }
        }

        /// <summary>
        /// WindowDeactivated, which GR4 raises and yCvh adds to: like A's fourth list (MsA's
        /// shownHandlers, added to by qLng) it has no raiser of its own.
        /// </summary>
        private rVz.qVm yaf
        {
            get { return deactivatedHandlers; }
        }

        /// <summary>
        /// The current project node (readable: CurrentNode).
        /// </summary>
        private pxsC.gxsT Dii
        {
            get { return primaryState; }
            set { primaryState = value; }
        }

        /// <summary>
        /// The previous project node (readable: PreviousNode).
        /// </summary>
        private pxsC.gxsT Iig
        {
            get { return secondaryState; }
            set { secondaryState = value; }
        }

        private string ViI
        {
            get { return pendingFilePath; }
            set { pendingFilePath = value; }
        }

        public IDisposable OR8(bool doClearPrevEdit = true, Lg5.Ogg edit = null)
        {
            return BeginHistoryChange(doClearPrevEdit, edit);
        }

        public IDisposable ARd(Lg5.Ogg edit)
        {
            return BeginHistoryChangeFor(edit);
        }

        /// <summary>
        /// Same nesting rule as Freeze: a nested call gets null, which callers check before
        /// disposing.
        /// </summary>
        private IDisposable yR9()
        {
            return Freeze();
        }

        public fcl.Dcr qCQ9()
        {
            return CaptureState();
        }

        public bool cCQu()
        {
            return IsUndoing;
        }

        public bool DCQI()
        {
            return IsFreezing;
        }

        public bool XCQZ()
        {
            return IsHistorySuspended;
        }

        private void dxL(bool value)
        {
            SetUndoing(value);
        }

        private void Tah(bool value)
        {
            SetFreezing(value);
        }

        private void nRo()
        {
            NotifyHistoryChanged();
        }

        private List<global::MelsaVanLib.Edits.CommandEditBase> fRN(Ipz.apm targetDesign)
        {
            return GetRedoStack(targetDesign);
        }

        private List<global::MelsaVanLib.Edits.CommandEditBase> VRc(Ipz.apm targetDesign)
        {
            return GetUndoStack(targetDesign);
        }

        private void wRC()
        {
            ClearAllHistory();
        }

        public void BCQf(Ipz.apm targetDesign, global::MelsaVanLib.Edits.CommandEditBase executedChanges)
        {
            RecordChanges(targetDesign, executedChanges);
        }

        /// <summary>
        /// Drops the undo and redo history of the given designs, as before a replace that rewrites
        /// them.
        /// </summary>
        public void sCAz(IEnumerable<Guid> designIds)
        {
            RemoveHistory(designIds);
        }

        /// <summary>
        /// Sets the suppressed flag (build A: qLnd); the welcome screen passes every assignment of
        /// its licence-required state.
        /// </summary>
        public void eCAT(bool value)
        {
            IsSuppressed = value;
        }

        /// <summary>
        /// True while the welcome screen reports that a licence is required; the editor then draws
        /// no hover highlight.
        /// </summary>
        public bool VCAm()
        {
            return isSuppressed;
        }

        /// <summary>
        /// Marks the document as having changes not yet saved (build A: DLnw); the close prompt
        /// reads the flag through gCAB.
        /// </summary>
        public void UCAX()
        {
            MarkCompleted();
        }

        /// <summary>
        /// True while the document has changes not yet saved (build A: kLnt).
        /// </summary>
        public bool gCAB()
        {
            return IsCompleted;
        }

        /// <summary>
        /// Sets or clears the unsaved-changes flag: edits, undo and redo set it; loading, closing
        /// and a team project change clear it.
        /// </summary>
        private void JxG(bool value)
        {
            IsCompleted = value;
        }

        /// <summary>
        /// Single-key shortcuts and digit zoom keys are on only when the setting allows them and no
        /// text editor is active.
        /// </summary>
        private bool kaK()
        {
            return CanHandleOuterShortcut();
        }

        /// <summary>
        /// The open child windows attached to this client (build A: NHN).
        /// </summary>
        public vHC.rHT sx1()
        {
            return Bridge;
        }

        /// <summary>
        /// Shows a tool box container in its own child window at the bounds (build A: SLv5); the
        /// flag keeps the container's stored location, the offset shifts the bounds back.
        /// </summary>
        public void iCve(v7X.A7p container, gxqi.Qxqy bounds, bool restoreLocation = false, global::Geometry.Vector2D offset = default)
        {
            ShowPopup(container, bounds, restoreLocation, offset);
        }

        /// <summary>
        /// Converts the given document to the current version (build A: pLv7); the menu command
        /// passes the open document.
        /// </summary>
        public void pCv5(qoX.Dop document)
        {
            RunOnUiThread(document);
        }

        /// <summary>
        /// Opens the menu at the location in the main window, rounded to whole units, as a
        /// zero-size trigger box (build A: ShowContextMenu and k9I).
        /// </summary>
        public void ShowContextMenu(mxTP.VxTl menu, global::Geometry.Vector2D location)
        {
            RCAD().ShowContextMenu(menu, new gxqi.Qxqy(location.Round(0, MidpointRounding.AwayFromZero), global::Quaratia.SizeD.Zero));
        }

        public double TCvF()
        {
            return GetScaleFactor();
        }

        /// <summary>
        /// The active reporter (build A: LLnv), null when none is shown.
        /// </summary>
        private object sCAv()
        {
            return GetReporter();
        }

        /// <summary>
        /// Raised after the current project node changes (build A: the event behind ActivateNode).
        /// </summary>
        public void yCvh(EventHandler handler)
        {
            yaf.Add(handler, true);
        }

        public void mCvd(EventHandler handler)
        {
            yaf.Remove(handler);
        }

        /// <summary>
        /// Adds to the first list, which RaiseShown re-raises with this client as sender (build A:
        /// XLvJ on MsA's forwardedHandlers).
        /// </summary>
        public void fCvl(EventHandler handler)
        {
            shownHandlers.Add(handler, true);
        }

        /// <summary>
        /// WindowMoved, raised when the selected object changes (RCAO; A's twin: aLnI).
        /// </summary>
        public void gCvO(EventHandler handler)
        {
            movedHandlers.Add(handler, true);
        }

        public void pCv3(EventHandler handler)
        {
            movedHandlers.Remove(handler);
        }

        /// <summary>
        /// WindowActivated, raised at the start of DCAH, before the outgoing project is released
        /// (A's twin: pLnx).
        /// </summary>
        public void YCvy(EventHandler handler)
        {
            activatedHandlers.Add(handler, true);
        }

        private void XOH(EventArgs e)
        {
            RaiseActivated(e);
        }

        /// <summary>
        /// WindowRestored, raised when Capabilities changes (A's twin: oLnO).
        /// </summary>
        public void UCvk(EventHandler handler)
        {
            restoredHandlers.Add(handler, true);
        }

        public void RCvz(EventHandler handler)
        {
            restoredHandlers.Remove(handler);
        }

        private void qOf(EventArgs e)
        {
            RaiseRestored(e);
        }

        /// <summary>
        /// WindowMinimized, raised when the page view manager (fCAY) is replaced (A's twin: tLn1).
        /// </summary>
        public void nCvm(EventHandler handler)
        {
            minimizedHandlers.Add(handler, true);
        }

        private void IO2(EventArgs e)
        {
            RaiseMinimized(e);
        }

        /// <summary>
        /// Raises Closed while the project is torn down, once the window has closed (build A: tss).
        /// </summary>
        private void zO9(EventArgs e)
        {
            RaiseClosed(e);
        }

        /// <summary>
        /// Raised after every assignment of ViI, changed or not (build A: Cs3).
        /// </summary>
        private void uON(EventArgs e)
        {
            messageChangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Replaces the open document with a new one of the given type (build A: yLeU). A widget
        /// library is loaded from the library file; a standard document is built in place, after
        /// the team link is turned off and the file lock released, with the untitled name and the
        /// default file path. Either way the document is marked modified, the window title shows its
        /// name, its changed-package list is cleared and its first sitemap page is opened; the
        /// sitemap must have a top-level node.
        /// </summary>
        public virtual void QCA8(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType type, bool showStartup = false)
        {
            BmV.ImageAsset.ClearCaches();
            if (type == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                string message;
                PCAU().Load(FCAa(), out message, true, Quaratia.IO.AccessMode.ReadWrite);
            }
            else
            {
                qoX.Dop.Y9a team = PCAU().Team;
                if (team != null)
                {
                    team.fvs2(false);
                }
                PCAU().ReleaseFileLock();
                VJc.ProjectDocument.AddLibrary(PCAU(), Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, null);
                PCAU().FileName = qx5();
                PCAU().Q09P().Name = hVv.VV2.DT1g(wxDc.FxDB.bJku(8460));
            }
            PCAU().IsModified = true;
            WRZ();
            PCAU().O0dJ();
            if (type == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard || type == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                var firstNode = PCAU().Q09P().Sitemap.Tree.Children[0];
                Guid pageId = (Guid)PCAU().Q09P().Sitemap.J01S(firstNode);
                DCAH(pageId, default(Guid), false);
            }
            if (showStartup)
            {
                TdI.AppEngine.esm().tCsR(this);
            }
        }

        /// <summary>
        /// Registers a package in the project's package cache (build A: lsz): a sub-package under its
        /// id, any other as the main package of its context.
        /// </summary>
        private void vRk(gzw.qzn package)
        {
            iaD.Kmtb(package.WCEd(), package.IsSubPackage ? package.PackageId : Guid.Empty, package);
        }

        /// <summary>
        /// Adds to TiK every package reachable from the current project through its open child
        /// packages (readable: CollectReleasedProjects).
        /// </summary>
        private void wRi()
        {
            foreach (gzw.qzn package in iaD.fmtH(ux6()))
            {
                AddWithChildren(package);
            }
        }

        private void AddWithChildren(gzw.qzn package)
        {
            TiK.Add(package);
            foreach (gzw.qzn child in cc.cmi.cnf(package))
            {
                AddWithChildren(child);
            }
        }
    }
}
