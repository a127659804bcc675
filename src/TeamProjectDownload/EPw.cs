/*
 * Runs a multi-page dialog that lets the user pick a team project, downloads it to a uniquely
 * named temporary file, copies that file to a chosen destination, and ends on a summary page.
 * GetTeamProjectDialog owns three pages, and in sFEt it picks the next step from whichever page is
 * current: the selector starts the download, the finished page copies the file, and the summary
 * page closes the dialog with Ok. bFIV performs the download and records success in downloaded,
 * which zFEG reads to either advance to the finished page or Reset. TeamProjectSelector stores the
 * chosen item's id, name, workspace and shortcut type, and raises selection and validity events
 * through weak events.
 */
using System;
using System.IO;
namespace TeamProjectDownload {
    public class GetTeamProjectDialog : Bsb.RsV {
        readonly TeamProjectSelection.TeamProjectSelector selector;
        readonly DownloadFinished.DownloadFinishedPage downloadFinishedPage;
        readonly hP2.cPC summaryPage;
        readonly string tempDirectory;
        /// <summary>
        /// tempFilePath stays null until the selector page's command runs. downloaded becomes true
        /// only after GetTeamProject in bFIV returns without an exception, and Reset clears it
        /// again.
        /// </summary>
        string tempFilePath; string destinationPath; bool downloaded;
        /// <summary>
        /// The dialog starts on the selector page in the Create button state; Reset later restores
        /// this same button state and qGRu value.
        /// </summary>
        public GetTeamProjectDialog(doC.coO a) : base(a) {
            tempDirectory=B7o.O78.wq5Q(null);
            D7NI().Title=DfF.nf1.i2JE("ChooseLocation");
            uGRE(Quaratia.Platform.WindowlessControls.TeamButtonState.Create);
            qGRu(Bsb.RsV.uGR6);
            summaryPage=new hP2.cPC();
            downloadFinishedPage=new DownloadFinished.DownloadFinishedPage(false);
            selector=new TeamProjectSelection.TeamProjectSelector();
            selector.AddProjectSelectedHandler(new EventHandler(OnProjectSelected));
            oGRn(selector);
            kGRS(true);
            D7NI().N7CG(new EventHandler<f5i.F5X>(OnWindowClosing));
        }
        /// <summary>
        /// The sender is cast to Qw3.kwG, so it must be the control that raised the browser event
        /// forwarded by TeamProjectSelector.
        /// </summary>
        private void OnProjectSelected(object a, EventArgs b)=>CGlb(false,(Qw3.kwG)a);
        protected override double bFE4()=>43;
        protected override string dFE2()=>DfF.nf1.i2JE("Create");
        public string DestinationPath()=>destinationPath;
        private void SetDestinationPath(string a)=>destinationPath=a;
        #region Command events
        /// <summary>
        /// Dispatches on the page currently shown, compared by reference with the three pages built
        /// in the constructor; any other page does nothing.
        /// </summary>
        protected override void sFEt(object a, P57.H55 b) {
            if(ReferenceEquals(OGRY(),selector)) {
                qGRu(Bsb.RsV.TGRs);
                // A fresh GUID in N format (32 hex digits, no dashes) gives each download attempt
                // its own temporary file name.
                tempFilePath=Path.Combine(B7o.O78.wq5Q(null),string.Concat(Guid.NewGuid().ToString("N"),".tmp"));
                StartDownload();
            } else if(ReferenceEquals(OGRY(),downloadFinishedPage)) {
                SetDestinationPath(XGRG(ProjectName(),ShortcutType()));
                // When D2qK reports true for the destination path, nothing is copied and the page
                // does not change.
                if(hUM.aUs.D2qK(DestinationPath()))return;
                // On failure, CopyToDestination reports the error itself; the steps below run
                // either way.
                CopyToDestination();
                uGRE(Quaratia.Platform.WindowlessControls.TeamButtonState.Finished);
                qGRu(Bsb.RsV.hGRA);
                kGRS(false);
                // The summary shows the selector's project name and id, plus the Host of iGRg().
                summaryPage.GGuD(selector.ProjectName());
                summaryPage.SGuX(selector.ProjectId());
                summaryPage.GGuN(iGRg().Host);
                oGRn(summaryPage);
            } else if(ReferenceEquals(OGRY(),summaryPage)) {
                D7NI().Ok();
            }
        }
        /// <summary>
        /// Branches on the flag set by bFIV. A failed download resets the dialog to its start
        /// state; a successful one switches to the Save button state and shows the finished page.
        /// </summary>
        protected override void zFEG() {
            if(!downloaded) {
                Reset();
                return;
            }
            uGRE(Quaratia.Platform.WindowlessControls.TeamButtonState.Save);
            qGRu(Bsb.RsV.jGRk);
            kGRS(false);
            oGRn(downloadFinishedPage);
        }
        #endregion
        private bool CopyToDestination() {
            // Overwrite is true, so an existing file at the destination is replaced.
            try{File.Copy(tempFilePath, DestinationPath(), true);
                return true;
            }
            catch(Exception c) {
                // Any exception is shown with its message and turned into false instead of
                // propagating to sFEt.
                RGRO(c.Message,false,null);return false;
            }
        }
        #region Logic
        private void Reset() {
            downloaded=false;
            // Deletes the previous attempt's temp file so retries leave nothing behind; sFEt picks
            // a new name for each attempt.
            if(!hUM.aUs.D2qK(tempFilePath) && File.Exists(tempFilePath))File.Delete(tempFilePath);
            uGRE(Quaratia.Platform.WindowlessControls.TeamButtonState.Create);
            qGRu(Bsb.RsV.uGR6);
        }
        #endregion
        private void StartDownload() {
            // If yYB rejects the iGRg() value, no download is started and the dialog returns to
            // its start state.
            if(!Gei.deX.yYB(iGRg())) {
                Reset();
                return;
            }
            var options=new jgh.Pgk();
            options.bjVR(igU.RgJ.CheckProviderMode.LeaveToUser);
            options.File=UGR9.MF3x();
            options.rjV1(3d);
            FGRi(options);
            OGR7();
        }
        public string WorkspaceName=>selector.WorkspaceName;
        private string ProjectId()=>selector.ProjectId();
        public string ProjectName()=>selector.ProjectName();
        private Quaratia.Platform.ShortcutFileType ShortcutType()=>selector.ShortcutType();
        protected override void bFIV() {
            try {
                UGR9.MF3x().Team.Vqq4(new HD0.vDQ(DfF.nf1.i2JE(string.Empty)));
                // Writes the project into tempFilePath, which sFEt set just before StartDownload;
                // downloaded is set only if this call returns normally.
                gD8.eDa.tFx.GetTeamProject(ProjectName(),WorkspaceName,tempFilePath,iGRg(),ProjectId(),ShortcutType());
                downloaded=true;
            } catch(Exception a) {
                downloaded=false;
                // Cases are tested in order. The two file-system exceptions report a fixed key
                // without the exception. The offline case matches only a uUv.SUh whose P2q1 is
                // ConnectionErrorOffline. Anything else shows the raw message with the exception
                // attached.
                switch(a){
                    case UnauthorizedAccessException _: RGRO("PermissionError",false,null);break;
                    case PathTooLongException _: RGRO("FilePathTooLong",false,null);break;
                    case uUv.SUh {P2q1:Quaratia.International.ValderoErrorType.ConnectionErrorOffline}:RGRO("ValdeRoClosedError",false,a);break;
                    default:RGRO(a.Message,false,a);break;
                }
            }
        }
        protected override void OFEq() {
            // Clearing resets the selector's label and sets its project id to null, which raises
            // validity changed with false before the base logic runs.
            selector?.Clear();
            base.OFEq();
        }
        private void OnWindowClosing(object a, f5i.F5X b) {
            // Temp files are removed only when DGRy() returns true.
            if(DGRy())DeleteTempFiles();
        }
        /// <summary>
        /// Errors while deleting are swallowed, so cleanup never throws out of the closing handler.
        /// </summary>
        private void DeleteTempFiles() {
            try {
                if(!hUM.aUs.D2qK(tempFilePath) && File.Exists(tempFilePath))File.Delete(tempFilePath);
                Gfg.FileHelper.DeleteDirectory(tempDirectory);
            } catch(Exception) {
            }
        }
    }
}
namespace TeamProjectSelection {
    /// <summary>
    /// A page with a description line above a bordered one-row grid; the grid holds the project
    /// label in its star column and a browser control in its fit column.
    /// </summary>
    public class TeamProjectSelector : DialogPages.DialogPage {
        #region Fields
        readonly EventHelpers.WeakEvent projectSelected=new EventHelpers.WeakEvent();
        readonly eCr.MCy projectLabel; eCr.MCy descriptionLabel;
        string projectId; string projectName; string workspaceName; Quaratia.Platform.ShortcutFileType shortcutType;
        #endregion
        public TeamProjectSelector() {
            NYxC(5d);
            descriptionLabel=new eCr.MCy("",null,Quaratia.Platform.AxStringAlignment.Near,Quaratia.Platform.AxStringAlignment.Center,Quaratia.Platform.ControlSize.Regular,true);
            descriptionLabel.Text=DfF.nf1.i2JE("BrowseForProjectDescription");
            descriptionLabel.fqBU(Quaratia.Platform.ControlSize.Small);
            var panel=new GridDefinitions.GridDefinition();
            panel.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fixed(30d,double.MinValue)});
            panel.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star,GridSizing.GridSize.Fit});
            panel.SYhT(new EventHandler<N7s.v7P>(OnPanelPaint));
            projectLabel=new eCr.MCy("",null,Quaratia.Platform.AxStringAlignment.Near,Quaratia.Platform.AxStringAlignment.Center,Quaratia.Platform.ControlSize.Regular,true);
            projectLabel.Text=DfF.nf1.i2JE("SelectTeamProject");
            projectLabel.fqBU(Quaratia.Platform.ControlSize.RegularDoubleTall);
            projectLabel.PYL2(new NrVy.prKz(5d,0d,0d,0d));
            var browser=new HWo.DW8();
            browser.PYL2(new NrVy.prKz(0d,8d,10d,8d));
            browser.eYmH(new EventHandler<P57.H55>(OnBrowserProjectSelected));
            panel.LYU6(new Qw3.kwG[]{projectLabel,browser});
            LYU6(new Qw3.kwG[]{descriptionLabel,panel});
        }
        #region Properties
        public string ProjectId()=>projectId;
        /// <summary>
        /// Validity follows the id alone: any non-null id, even an empty one, counts as valid, and
        /// null as invalid.
        /// </summary>
        private void SetProjectId(string a) {
            projectId=a;
            RaiseValidityChanged(projectId != null);
        }
        public string ProjectName()=>projectName;
        private void SetProjectName(string a)=>projectName=a;
        public string WorkspaceName {
            get=>workspaceName;
            private set=>workspaceName=value;
        }
        public Quaratia.Platform.ShortcutFileType ShortcutType()=>shortcutType;
        private void SetShortcutType(Quaratia.Platform.ShortcutFileType a)=>shortcutType=a;
        #endregion
        /// <summary>
        /// Items that are not mvO.Cv7.raQ are ignored. The id is set first, so validity handlers
        /// run before the new item's workspace, name and shortcut type are stored.
        /// </summary>
        protected internal override void OnItemChosen(object a, eVe.AVr.NZ0 b) {
            var c=b.tOUo() as mvO.Cv7.raQ;
            if(c==null)return;
            SetProjectId(c.LOw4());
            WorkspaceName=c.NOwS();
            // The label shows eOwA() passed through XYUI with 120 as an argument, while
            // ProjectName keeps the unchanged value.
            projectLabel.Text=descriptionLabel.XYUI(c.eOwA(),120d,true,false);
            SetProjectName(c.eOwA());
            SetShortcutType(c.EOw5());
        }
        /// <summary>
        /// Forwards the browser's sender and arguments unchanged to the weak projectSelected event.
        /// </summary>
        private void OnBrowserProjectSelected(object a,P57.H55 b)=>projectSelected.Raise(a,b);
        public void AddProjectSelectedHandler(EventHandler a)=>projectSelected.Add(a,true);
        public void RemoveProjectSelectedHandler(EventHandler a)=>projectSelected.Remove(a);
        /// <summary>
        /// Restores the placeholder text and clears the id; the name, workspace and shortcut type
        /// keep their last values.
        /// </summary>
        public void Clear() {
            projectLabel.Text=DfF.nf1.i2JE("SelectTeamProject");
            SetProjectId(null);
        }
        /// <summary>
        /// Strokes a rounded-rectangle path around the panel's bounds in the theme's primary border
        /// color; the path is built with 1, and its corners are rounded with 2 on all sides.
        /// </summary>
        private void OnPanelPaint(object a, N7s.v7P b) {
            var panel=(Qw3.kwG)a;
            b.OqSN();
            var border=new ShapeGeometry.ShapePath(1d,Quaratia.Platform.BoxModel.BorderBox);
            border.RoundedRectangle((zrxP.Erx4)panel.CYQ8(),2d,Quaratia.Platform.Position.All);
            var graphics=b.OqSN();
            var borderColor=hOX.TOf.Uqam().PrimaryBorderColor;
            graphics.yF5q(borderColor.cnQc(1d),border);
        }
    }
}
namespace DownloadFinished {
    public class DownloadFinishedPage : DialogPages.DialogPage {
        /// <summary>
        /// a picks the message key: false gives FileSavedCheckSafe and true gives
        /// FileSavedReadOnlyCheckSafe. GetTeamProjectDialog passes false.
        /// </summary>
        public DownloadFinishedPage(bool a){
            PYL2(new NrVy.prKz(12d,0d));
            eCr.MCy title=new eCr.MCy("",null,Quaratia.Platform.AxStringAlignment.Near,Quaratia.Platform.AxStringAlignment.Center,Quaratia.Platform.ControlSize.Regular,true);
            title.fqBU(Quaratia.Platform.ControlSize.RegularDoubleTall);title.Text=DfF.nf1.i2JE("Done");
            title.Font=title.Font.UnWP();
            eCr.MCy message=new eCr.MCy("",null,Quaratia.Platform.AxStringAlignment.Near,Quaratia.Platform.AxStringAlignment.Center,Quaratia.Platform.ControlSize.Regular,true);
            message.fqBU(Quaratia.Platform.ControlSize.RegularDoubleTall);
            message.Text=DfF.nf1.i2JE(string.Concat(!a?"FileSaved":"FileSavedReadOnly","CheckSafe"));
            var spacer=new ow6.mwH(0d,16d,0d,22d);
            var image=new pCw.ECW();image.dYYG(U75.t7F.fq96(t7O.c77.finished_filler,"",-1d,true));
            image.LYL7(new xrnm.wrnp(197d,54d));
            var readyLabel=new eCr.MCy("",null,Quaratia.Platform.AxStringAlignment.Near,Quaratia.Platform.AxStringAlignment.Center,Quaratia.Platform.ControlSize.Regular,true);
            readyLabel.fqBU(Quaratia.Platform.ControlSize.Regular);readyLabel.Text=DfF.nf1.i2JE("YourTeamLibraryIsReadToUse");
            readyLabel.HorizontalAlignment=Quaratia.Platform.AxStringAlignment.Center;readyLabel.PYL2(new NrVy.prKz(0d,19d,0d,0d));
            var pointer=new pCw.ECW();pointer.dYYG(U75.t7F.fq96(t7O.c77.info_pointer,"",-1d,true));
            pointer.HorizontalAlignment=Quaratia.Platform.LayoutAlignment.Center;
            pointer.PYL2(new NrVy.prKz(0d,8d,0d,0d));
            // Children are stacked in this order: title, message, spacer, the 197 by 54 image, the
            // centered ready label, then the pointer.
            LYU6(new Qw3.kwG[]{title,message,spacer,image,readyLabel,pointer});
        }
    }
}
namespace DialogPages {
    /// <summary>Base class</summary>
    public abstract class DialogPage:cwp.AwM {
        /// <summary>
        /// Carries the page's current validity as a bool. Subclasses raise it through
        /// RaiseValidityChanged, as TeamProjectSelector does whenever its project id changes.
        /// </summary>
        readonly WeakEvents.WeakEvent<C5a.j5B<bool>> validityChanged=new WeakEvents.WeakEvent<C5a.j5B<bool>>();
        protected void RaiseValidityChanged(bool a)=>validityChanged.Raise(this,new C5a.j5B<bool>(a));
        public void AddValidityChangedHandler(EventHandler<C5a.j5B<bool>> a)=>validityChanged.Add(a,true);
        public void RemoveValidityChangedHandler(EventHandler<C5a.j5B<bool>> a)=>validityChanged.Remove(a);
        protected DialogPage():base(true,0d,true,(System.Collections.Generic.IEnumerable<Qw3.kwG>)null){}
        /// <summary>
        /// The default does nothing; pages that react to a chosen item override it.
        /// </summary>
        internal protected virtual void OnItemChosen(object a,eVe.AVr.NZ0 b){}
    }
}
