using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace iej
{
    /// <summary>
    /// Build B's desktop client: it owns the open file and its design document, the command set,
    /// the style controller, the client extensions (the diagram pane comes first), the tool boxes
    /// and the floating windows, and keeps the current page, the active pane and the selection
    /// (build C: hdw.Xdn, build A: qsM.MsA with VVdl.IVdK).
    /// </summary>
    public partial class eew : doC.coO
    {
        private static eew current;
        private static bool versionNoticeSuppressed;

        private readonly HrT4.frTE window;
        private readonly Wrkl.irkj commands;
        private readonly brkM.Lrks controller;
        private readonly TJO.IndexedList<BJx.qJb> extensions;
        private readonly TJO.IndexedList<qJV.qJK> panes;
        private readonly reF.Je1 toolboxes;
        private readonly eNh.WNk floatingWindows;
        private readonly INV.hNK documentPanel;
        private readonly List<CL3.EditBase> undoStack;
        private readonly List<CL3.EditBase> redoStack;
        private readonly string defaultFileName;
        private gD8.eDa file;
        private MryA.pryg currentObject;
        private MryA.pryg activeObject;
        private pJN.kJe activePane;
        private hrN1.hrNc activeField;
        private Quaratia.Platform.Controls.Capabilities capabilities;
        private Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType;
        private bool isFreezing;
        private bool clearPreviousEdit;
        private bool hasUnsavedChanges;
        private bool isEditingText;
        private bool isEditMode;
        private bool isApplyingHistory;

        private EventHandler closedHandlers;
        private EventHandler<t5F.d51> notificationHandlers;
        private EventHandler activeEditorHandlers;
        private EventHandler diagramOpenedHandlers;
        private EventHandler diagramClosingHandlers;
        private EventHandler currentViewHandlers;
        private EventHandler selectionHandlers;
        private EventHandler clientChangedHandlers;
        private EventHandler paneFocusHandlers;

        static eew()
        {
            Lraj.eraw.uYtZJ6();
        }

        /// <summary>
        /// Binds the client to its main window and makes it the current client. The tool box
        /// manager adds the diagram pane to the extensions, so the list exists before it is made.
        /// </summary>
        public eew(HrT4.frTE window, GridDefinitions.GridDefinition host, gD8.eDa file, Wrkl.irkj commands, brkM.Lrks controller, string defaultFileName)
        {
            Lraj.eraw.uYtZJ6();
            this.window = window;
            this.file = file;
            this.commands = commands;
            this.controller = controller;
            this.defaultFileName = defaultFileName;
            undoStack = new List<CL3.EditBase>();
            redoStack = new List<CL3.EditBase>();
            extensions = new TJO.IndexedList<BJx.qJb>();
            panes = new TJO.IndexedList<qJV.qJK>();
            floatingWindows = new eNh.WNk();
            floatingWindows.Client = this;
            documentPanel = new INV.hNK();
            documentPanel.Client = this;
            toolboxes = new reF.Je1(host, this);
            window.FormClosed += (sender, e) => closedHandlers?.Invoke(this, EventArgs.Empty);
            current = this;
        }

        /// <summary>The client created last.</summary>
        public static eew diK()
        {
            return current;
        }

        /// <summary>
        /// Turns off the version-difference notice of OpenDocument until the returned object is
        /// disposed (build C: dRu).
        /// </summary>
        public static IDisposable fRe()
        {
            versionNoticeSuppressed = true;
            return new Scope(() => versionNoticeSuppressed = false);
        }

        public event EventHandler Load
        {
            add { window.Load += value; }
            remove { window.Load -= value; }
        }

        public event EventHandler<f5i.F5X> BeforeClose
        {
            add { window.BeforeClose += value; }
            remove { window.BeforeClose -= value; }
        }

        public event EventHandler Closed
        {
            add { closedHandlers += value; }
            remove { closedHandlers -= value; }
        }

        /// <summary>Through the interface the notification is an event; kF3O and MF30 attach and detach.</summary>
        event EventHandler<t5F.d51> doC.coO.MF30
        {
            add { kF3O(value); }
            remove { MF30(value); }
        }

        public object CF3A() => window;

        public gD8.eDa MF3x() => file;

        /// <summary>Makes the file the client's open file.</summary>
        public void qFK5(gD8.eDa value)
        {
            file = value;
            clientChangedHandlers?.Invoke(this, EventArgs.Empty);
        }

        public CRD.DesignDocument bF35() => file?.agK7();

        public Wrkl.irkj KF3R() => commands;

        public brkM.Lrks Controller => controller;

        public Quaratia.Core.Document DocumentSettings => file?.DocumentSettings;

        public TJO.IndexedList<BJx.qJb> hF34() => extensions;

        public TJO.IndexedList<qJV.qJK> hF3f() => panes;

        public reF.Je1 siP() => toolboxes;

        public eNh.WNk Xi4() => floatingWindows;

        public INV.hNK mF3E() => documentPanel;

        /// <summary>The diagram pane: the first diagram pane among the client extensions.</summary>
        public BNr.nNy riH() => extensions.OfType<BNr.nNy>().FirstOrDefault();

        /// <summary>The diagram pane that was active last, or the main one.</summary>
        public BNr.nNy jF3w() => activePane as BNr.nNy ?? riH();

        public sQP.HQ4 Editor => jF3w()?.Editor;

        public object DiagramEditor => Editor;

        public Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get { return capabilities; }
            set
            {
                if (capabilities != value)
                {
                    capabilities = value;
                    clientChangedHandlers?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>The open page or master.</summary>
        public MryA.pryg sFYo() => currentObject;

        /// <summary>Its package id, or Guid.Empty when nothing is open.</summary>
        public Guid viB() => currentObject == null ? Guid.Empty : currentObject.PFVq();

        /// <summary>The open object as a page package, or its owning package (build C: OxA).</summary>
        public E92.f9C ziC() => currentObject as E92.f9C ?? currentObject?.TngZ() as E92.f9C;

        public mRL.NRt SFY9() => Editor?.Diagram;

        /// <summary>The size of the page the resource stands for, or null (build C: JRh).</summary>
        public xrnm.wrnp? mR7(MzC.xzO resource)
        {
            if (resource == null)
            {
                return null;
            }
            return (file.OpenDocument(resource.PackageId, resource.fnrt()) as E92.f9C)?.Size;
        }

        /// <summary>The object last activated with RFY1.</summary>
        public MryA.pryg LFYl() => activeObject;

        public void RFY1(MryA.pryg value)
        {
            activeObject = value;
            selectionHandlers?.Invoke(this, EventArgs.Empty);
        }

        public pJN.kJe LF3U() => activePane;

        /// <summary>Makes the pane the active one and tells the listeners.</summary>
        public void HRD(pJN.kJe pane)
        {
            if (ReferenceEquals(activePane, pane))
            {
                return;
            }
            activePane = pane;
            activeEditorHandlers?.Invoke(this, EventArgs.Empty);
            paneFocusHandlers?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>True when the container is the active pane.</summary>
        public bool YF3k(tAp.uAM container) => ReferenceEquals(activePane, container);

        /// <summary>
        /// Makes this the current client, activates the pane (the diagram pane when none is given)
        /// and raises its notification, with no special handling when none is given (build C: bCAM).
        /// </summary>
        public void vF3i(pJN.kJe pane, t5F.d51 e)
        {
            current = this;
            HRD(pane ?? riH());
            notificationHandlers?.Invoke(this, e ?? new t5F.d51(t5F.d51.HandlingType.None));
        }

        /// <summary>
        /// Makes this the current client, activates the pane when one is given, and raises the
        /// notification that the controlled editor skips (build C: XCAQ).
        /// </summary>
        public void oF3b(pJN.kJe pane = null)
        {
            current = this;
            if (pane != null)
            {
                HRD(pane);
            }
            notificationHandlers?.Invoke(this, new t5F.d51(t5F.d51.HandlingType.SkipControlledEditor));
        }

        public hrN1.hrNc UF3X() => activeField;

        public void vF3y(hrN1.hrNc field)
        {
            activeField = field;
            currentViewHandlers?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens the package (build C: DCAH). When it is already open only the object is
        /// selected; otherwise the open one is committed unless skipCommit, and an empty id or an
        /// unknown package leaves nothing open.
        /// </summary>
        public void uFYD(Guid packageId, Guid objectId = default(Guid), bool skipCommit = false)
        {
            if (currentObject != null && viB() == packageId)
            {
                SelectObject(objectId);
                return;
            }
            using (mRo(true))
            {
                if (currentObject != null)
                {
                    diagramClosingHandlers?.Invoke(this, EventArgs.Empty);
                    if (!skipCommit)
                    {
                        CommitOuterObject(false);
                    }
                }
                MzC.xzO node = packageId == Guid.Empty ? null : bF35().UnOh(packageId);
                currentObject = node == null ? null : file.OpenDocument(node.PackageId, node.fnrt());
                if (currentObject == null)
                {
                    return;
                }
                diagramOpenedHandlers?.Invoke(this, EventArgs.Empty);
                SelectObject(objectId);
            }
        }

        /// <summary>
        /// Reopens the page and object that were current when the document's settings were
        /// saved, if that page is still in the document; a failure is logged and not passed on
        /// (build A: qsM.MsA.k96, build C: hdw.Xdn.exq). A finished server fetch calls it.
        /// </summary>
        public void Ki1()
        {
            var current = DocumentSettings.GetCurrentPair();
            try
            {
                if (bF35().UnOh(current.First) != null)
                {
                    uFYD(current.First, current.Second, false);
                }
            }
            catch (Exception ex)
            {
                Rf4.Logger.LogException(ex);
            }
        }

        private void SelectObject(Guid objectId)
        {
            if (objectId != Guid.Empty)
            {
                RFY1(bF35().UnOh(viB()).YnrZ(objectId) as MryA.pryg);
            }
        }

        /// <summary>Selects the object of the id in the open page (build C: IRx).</summary>
        public void fRi(Guid objectId)
        {
            SelectObject(objectId);
        }

        /// <summary>Leaves text editing and reopens the open page.</summary>
        public void fRn()
        {
            CommitOuterObject(true);
            Guid packageId = viB();
            uFYD(Guid.Empty, Guid.Empty, true);
            uFYD(packageId, Guid.Empty, true);
        }

        /// <summary>
        /// Opens one change scope (build C: OR8); a nested call while one is open gets null. The
        /// edit, when given, runs when the scope ends.
        /// </summary>
        public IDisposable mRo(bool clearPreviousEdit, gHU.FHJ edit = null)
        {
            if (isFreezing)
            {
                return null;
            }
            isFreezing = true;
            this.clearPreviousEdit = clearPreviousEdit;
            return new Scope(() =>
            {
                edit?.Invoke();
                isFreezing = false;
            });
        }

        public IDisposable LRK(gHU.FHJ edit) => mRo(true, edit);

        /// <summary>True while a change scope is open.</summary>
        public bool JFYe() => isFreezing;

        /// <summary>True while a change scope is open or undo or redo replays an edit (build C: XCQZ).</summary>
        public bool rFYh() => isFreezing || isApplyingHistory;

        public bool Giz() => isFreezing;

        /// <summary>True while undo or redo replays an edit.</summary>
        public bool hFYO() => isApplyingHistory;

        /// <summary>True while a text field is being edited.</summary>
        public bool nFYp() => isEditingText;

        public void IFYI(bool value) => isEditingText = value;

        public bool s3J() => isEditingText;

        public void GFYn(bool value)
        {
            isEditMode = value;
            clientChangedHandlers?.Invoke(this, EventArgs.Empty);
        }

        public bool hFYT() => isEditMode;

        /// <summary>
        /// The open object can be changed: one is open and, in a team project, its package can be
        /// submitted (build C: NCQo).
        /// </summary>
        public bool hFYJ() => currentObject != null && (!file.Team.NqnW() || file.Team.pqqo(currentObject.PFVq()).ngP7());

        /// <summary>True while the file has changes not yet saved (build C: gCAB).</summary>
        public bool oF3m() => hasUnsavedChanges;

        /// <summary>Marks the file as changed (build C: UCAX).</summary>
        public void BF3d()
        {
            hasUnsavedChanges = true;
            clientChangedHandlers?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Makes this the current client and tells the panes, as before a dialog (build C: ECA2).</summary>
        public void DF3s()
        {
            current = this;
            notificationHandlers?.Invoke(this, new t5F.d51(t5F.d51.HandlingType.None));
        }

        public bool IsClosed => window.IsDisposed;

        public void CloseClient()
        {
            window.Close();
        }

        /// <summary>The file name a new document gets.</summary>
        public string RF3W() => defaultFileName;

        /// <summary>The file name a new library gets.</summary>
        public string iF3H() => System.IO.Path.ChangeExtension(defaultFileName, ".rplib");

        /// <summary>Ends the text editing, when clearEditors, and writes the open object's data.</summary>
        public void CommitOuterObject(bool clearEditors = true)
        {
            if (clearEditors)
            {
                activeField = null;
                isEditingText = false;
            }
            currentObject?.CommitObjectData();
        }

        /// <summary>
        /// Starts a new document of the type: the file gets the default name, is marked as
        /// changed, and its first page is opened.
        /// </summary>
        public void hFYu(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType type, bool showStartup = false)
        {
            documentType = type;
            uFYD(Guid.Empty, Guid.Empty, true);
            undoStack.Clear();
            redoStack.Clear();
            file.FileName = type == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary ? iF3H() : RF3W();
            BF3d();
            uFYD(bF35().OfflineLibraryId, Guid.Empty, false);
        }

        /// <summary>Tells the panes after the settings dialog and gives the pane the focus back.</summary>
        public void UFYC(BNr.nNy pane)
        {
            vF3i(pane, null);
            pane.Focus();
        }

        /// <summary>
        /// Applies the pane's edit and records it (build C: BCQf): it joins the last undo step
        /// when it combines with it, else it becomes a new step and the redo steps go.
        /// </summary>
        public void UFYP(BNr.nNy pane, CL3.EditBase edit)
        {
            using (mRo(true))
            {
                edit.Commit();
                CL3.EditBase last = undoStack.LastOrDefault();
                CL3.EditBase combined = last == null || clearPreviousEdit ? null : last.Combine(edit);
                if (combined != null)
                {
                    undoStack[undoStack.Count - 1] = combined;
                }
                else if (edit.SaveForUndoAndError)
                {
                    undoStack.Add(edit);
                    redoStack.Clear();
                }
            }
            BF3d();
        }

        /// <summary>Rolls the last step back onto the redo steps.</summary>
        public void Undo() => Replay(undoStack, redoStack, edit => edit.RollBack());

        /// <summary>Commits the last undone step again.</summary>
        public void Redo() => Replay(redoStack, undoStack, edit => edit.Commit());

        private void Replay(List<CL3.EditBase> from, List<CL3.EditBase> to, Action<CL3.EditBase> apply)
        {
            CL3.EditBase edit = from.LastOrDefault();
            // The step may refuse before it is taken off its list, so a refused step stays there.
            if (edit == null || !(from == undoStack ? edit.BeforeRollBack() : edit.BeforeCommit()))
            {
                return;
            }
            from.RemoveAt(from.Count - 1);
            isApplyingHistory = true;
            try
            {
                using (mRo(true))
                {
                    apply(edit);
                }
            }
            finally
            {
                isApplyingHistory = false;
            }
            to.Add(edit);
            BF3d();
        }

        public bool Cut() => Editor != null && Editor.Cut();

        public bool Copy() => Editor != null && Editor.Copy();

        public bool Paste() => Editor != null && Editor.Paste();

        public void Delete() => Editor?.Delete();

        public void SelectAll() => Editor?.SelectAll();

        /// <summary>Opens the menu at the location, rounded to whole units, as a zero-size box in the main window.</summary>
        public void ShowContextMenu(urkG.hrkq menu, irxv.srxh location)
        {
            window.ShowContextMenu(menu, new DrxM.prxs(location.kcrv(0, MidpointRounding.AwayFromZero), xrnm.wrnp.ncIT));
        }

        /// <summary>Opens the address in the default browser.</summary>
        public void kFYw(string url)
        {
            Process.Start(url);
        }

        /// <summary>Runs the testing suite of the file in a progress window (build A: the same).</summary>
        public void DebugRunTestingSuite(string path)
        {
            var runner = new r4n.s4x(null, false);
            runner.d78S(new RgB.Ng0(this, path));
            runner.mFEN();
        }

        public void kF3O(EventHandler<t5F.d51> handler) => notificationHandlers += handler;

        public void MF30(EventHandler<t5F.d51> handler) => notificationHandlers -= handler;

        public void pF31(EventHandler handler) => activeEditorHandlers += handler;

        public void WF3c(EventHandler handler) => activeEditorHandlers -= handler;

        public void xF3l(EventHandler handler) => diagramOpenedHandlers += handler;

        public void iF39(EventHandler handler) => diagramOpenedHandlers -= handler;

        public void SFKz(EventHandler handler) => diagramClosingHandlers += handler;

        public void FF3p(EventHandler handler) => currentViewHandlers += handler;

        public void MFK2(EventHandler handler) => selectionHandlers += handler;

        public void hFYM(EventHandler handler) => clientChangedHandlers += handler;

        public void kFYF(EventHandler handler) => clientChangedHandlers -= handler;

        public void d3A(EventHandler handler) => paneFocusHandlers += handler;

        public void o36(EventHandler handler) => paneFocusHandlers -= handler;

        /// <summary>Runs the callback when disposed.</summary>
        private sealed class Scope : IDisposable
        {
            private Action onDispose;

            public Scope(Action onDispose)
            {
                this.onDispose = onDispose;
            }

            public void Dispose()
            {
                onDispose?.Invoke();
                onDispose = null;
            }
        }
    }
}
