/*
 * Opens a file into the editor and switches which package is current. OpenDocument screens the
 * path, then takes one of two routes. Files that kTxC accepts take a team-project route: load a
 * configuration, read the archive version and possibly upgrade. All other files go through
 * PCAU().Load with confirmation and version dialogs. DCAH detaches handlers from the current
 * package, commits when needed, creates the new package through zRR if it is missing, and installs
 * it through GR4. The current package lives in Dii, a flag in Rix, and isSessionActive (set by
 * dRu) silences ERq's version notice.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace hdw
{
    public abstract partial class Xdn : Ppf.opO
    {
        public virtual void OpenDocument(String filename, Boolean skipUpgradeWarning = false)
        {
            // A path with this prefix is ignored silently, before any existence check.
            if (filename.StartsWith(wxDc.FxDB.bJku(9246)))
                return;

            if (!System.IO.File.Exists(filename))
            {
                AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(9282), new object[] { filename }), null);
                return;
            }

            // When qTxI rejects the file, sTxD picks between a plain informational notice and a
            // warning that names the current major version and the path.
            if (!IVT.HVG.qTxI(filename))
            {
                if (IVT.HVG.sTxD(filename))
                {
                    AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(9450)));
                    return;
                }
                AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(10172), new object[] { iNq.lN7.PTbY.Major, filename, wxDc.FxDB.bJku(8480), wxDc.FxDB.bJku(10366), wxDc.FxDB.bJku(10384), wxDc.FxDB.bJku(10400), wxDc.FxDB.bJku(10424) }), null);
                return;
            }

            // Updating the last access time is best-effort: any exception is swallowed so it
            // cannot stop the file from opening.
            if (a3j.f3C.iTGt())
            {
                try
                {
                    if (G2e.a2K.zvxc(AppRuntime.AppHost.Options.wCns()))
                        System.IO.File.SetLastAccessTime(filename, DateTime.Now);
                }
                catch (Exception)
                {
                }
            }

            // Image caches are cleared before either loading route runs.
            BmV.ImageAsset.ClearCaches();

            if (IVT.HVG.kTxC(filename))
            {
                // Opening the team file that is already loaded returns without any prompt.
                if (filename == PCAU().FileName)
                    return;

                if (!Quaratia.Platform.Configuration.Configurations.Active.AllowTeamProjects)
                {
                    AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(10436)));
                    return;
                }

                var configFile = new Qoi.coy(filename);
                // The configuration is given to the document first; if l08d then yields non-empty
                // text, that text is shown and loading stops.
                PCAU().G08j(configFile);
                if (Wgh.zgc.tTqa<char>(configFile.l08d()))
                {
                    AppRuntime.AppHost.ShowWarningMessage(configFile.l08d(), null);
                    return;
                }

                String message;
                fXY.SXF archiveVersion;
                // lylJ reports both an error message and the archive version; any message aborts
                // before the version is used.
                le7.feQ.lylJ(filename, out message, out archiveVersion);
                if (!global::MelsaVan.StringExtensions.IsEmpty(message))
                {
                    AppRuntime.AppHost.ShowWarningMessage(message, null);
                    return;
                }

                Boolean upgrade = false;
                // Archives older than LTbc need an upgrade. The user is asked unless
                // skipUpgradeWarning is set, and declining returns before anything loads.
                if (archiveVersion < iNq.lN7.LTbc)
                {
                    if (!skipUpgradeWarning && !AppRuntime.AppHost.AskYesQuestion(hVv.VV2.IT1i(wxDc.FxDB.bJku(10712), new object[] { archiveVersion.WTv9(), Quaratia.Platform.Configuration.Configurations.AppendVersion(true, false) }), null))
                        return;
                    upgrade = true;
                }

                // A message from qvsj is shown even when the load succeeded.
                var loaded = PCAU().Team.qvsj(filename, out message, upgrade);
                if (!String.IsNullOrEmpty(message))
                    AppRuntime.AppHost.ShowWarningMessage(message, null);
                if (!loaded)
                {
                    // A failed team load leaves a fresh standard document in place.
                    QCA8(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, false);
                    return;
                }

                if (!upgrade)
                {
                    ERq();
                    return;
                }

                // After an upgrade, lvmj runs and then s09G records the current version. If the
                // prompt was skipped, a popup at the editor's screen origin shows the old and new
                // versions instead, each formatted with iTvd(2).
                PCAU().Team.lvmj();
                PCAU().s09G(iNq.lN7.PTbY);
                if (skipUpgradeWarning)
                {
                    var popup = new g0X.r0p(@"", hVv.VV2.IT1i(wxDc.FxDB.bJku(11306), new object[] { iNq.lN7.TTb0().iTvd(2), archiveVersion.iTvd(2) }), 300.0, Quaratia.Platform.WindowlessControls.PopupShape.Normal) { Width = 400.0 };
                    popup.Show(((PM6.RMZ)DiagramEditor).PointToScreen(global::Geometry.Vector2D.Zero));
                }
                return;
            }

            try
            {
                // The three paths from eCt4 count as built-in files and skip the confirmation
                // below.
                Boolean isBuiltInFile = filename == AppRuntime.AppHost.Services.eCt4().BCYi()
                    || filename == AppRuntime.AppHost.Services.eCt4().UCYe()
                    || filename == AppRuntime.AppHost.Services.eCt4().VCYn();
                var file = new System.IO.FileInfo(filename);
                // Any other file that already exists needs a yes answer; declining returns before
                // loading.
                if (!isBuiltInFile && AppExtensions.AppHostExtensions.Exists(file) && !AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(wxDc.FxDB.bJku(11780)), null))
                    return;

                String loadError;
                var loaded = PCAU().Load(filename, out loadError, false, Quaratia.IO.AccessMode.ReadWrite);
                if (!String.IsNullOrEmpty(loadError))
                    AppRuntime.AppHost.ShowWarningMessage(loadError, null);
                if (!loaded)
                {
                    // On failure a blank standard document is created, unless option bCn9 is set.
                    if (!AppRuntime.AppHost.Options.bCn9())
                        QCA8(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, false);
                    return;
                }

                // Older documents go through the E4k dialog. If it is cancelled, the client closes
                // when bCn9 is set; otherwise a blank document replaces the loaded one. Only
                // current documents reach ERq.
                if (PCAU().Q09Q() < iNq.lN7.LTbc)
                {
                    if (o4J.E4k.Sh6m(PCAU(), this) == Quaratia.Platform.AxDialogResult.Cancel)
                    {
                        if (AppRuntime.AppHost.Options.bCn9())
                            CloseClient();
                        else
                            QCA8(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, false);
                    }
                }
                else
                {
                    ERq();
                }

                PCAU().o098(isBuiltInFile);
                // For the VCYn file, non-PC systems only set Rix; on PC, lRB clears Rix and
                // resizes the editor instead.
                if (filename == AppRuntime.AppHost.Services.eCt4().VCYn())
                {
                    if (AppRuntime.AppHost.OperatingSystem != Quaratia.Platform.OS.PC)
                        lxU(true);
                    else
                        lRB();
                }
            }
            catch (ICSharpCode.SharpZipLib.Zip.ZipException)
            {
                // Zip format errors become an error box naming the file; other exceptions go to
                // JRJ.
                var message = hVv.VV2.IT1i(wxDc.FxDB.bJku(11898), new object[] { filename });
                AppRuntime.AppHost.Services.dCth(message, hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                JRJ(ex, filename);
            }
        }

        private Boolean Exn()
        {
            return Rix;
        }

        private void lxU(Boolean value)
        {
            Rix = value;
        }

        /// <summary>
        /// Example: a bounds width of 800 gives 840 as the first argument to jMnZ, with -20 as the
        /// second.
        /// </summary>
        private void lRB()
        {
            lxU(false);
            PM6.RMZ editor = Ixc().Editor;
            global::Quaratia.SizeD bounds = OxA().m0iB();
            editor.jMnZ(bounds.Width + 40.0, new Double?(-20));
        }

        /// <summary>
        /// Logs the failing filename and then calls FTmr, only when fTGa is true; otherwise the
        /// exception is dropped.
        /// </summary>
        protected void JRJ(Exception exception, String filename)
        {
            if (a3j.f3C.fTGa())
            {
                aUS.hUM.QTmn(String.Concat(wxDc.FxDB.bJku(13158), filename));
                aUS.hUM.FTmr(null, null);
            }
        }

        /// <summary>
        /// Marks a session active, so ERq shows no notice. The returned disposable wraps the cnc
        /// callback, which decides what disposing does.
        /// </summary>
        public static IDisposable dRu()
        {
            isSessionActive = true;
            var callback = new Lg5.Ogg(Xdn.cc.cmi.cnc);
            return new Disposables.DisposableAction(callback, null);
        }

        /// <summary>
        /// Gives a notice only when the document version is below TTb0 and KTvH reports a gap of at
        /// least 3. A gap of 2 stays silent; a gap of 3 shows both versions, formatted with
        /// iTvd(3).
        /// </summary>
        private void ERq()
        {
            if (!(PCAU().Q09Q() < iNq.lN7.TTb0()))
                return;

            var difference = PCAU().Q09Q().KTvH(iNq.lN7.TTb0());
            if (difference < 3)
                return;

            var message = hVv.VV2.IT1i(wxDc.FxDB.bJku(13200), new object[] { PCAU().Q09Q().iTvd(difference), iNq.lN7.TTb0().iTvd(difference) });
            if (!isSessionActive)
                AppRuntime.AppHost.ShowInformationMessage(message);
        }

        /// <summary>
        /// Looks up the handler by TypeName before switching, and registers it only after Vxp has
        /// made the document current. The OR8 scope wraps raising yaf and setting the sync flag,
        /// and finally always disposes it.
        /// </summary>
        private void GR4(pxsC.gxsT document)
        {
            AXa.EXu handler = null;
            if (document != null)
                handler = listenersByName[document.TypeName];

            Vxp(document);
            if (document != null && handler != null)
                Rx7(handler);

            var disposable = OR8(true, null);
            try
            {
                yaf.Raise(this, EventArgs.Empty);
                DCA6().SyncOuterObject.Info.Value = true;
            }
            finally
            {
                if (disposable != null)
                    disposable.Dispose();
            }
        }

        private void YRO(Object sender, Quaratia.Team.TeamPackageActionsEventArgs e)
        {
            // Only actions that f08c matches against this editor mark the document for sync.
            if (e.f08c(ipv.sp2.fTTA(this)))
                DCA6().SyncOuterObject.Info.Value = true;
        }

        /// <summary>
        /// Builds a package for one of two known type names with the same owner and helper, then
        /// assigns packageId through hmMk; any other name throws.
        /// </summary>
        private gzw.qzn zRR(Guid packageId, String typeName)
        {
            gzw.qzn package;
            if (typeName == wxDc.FxDB.bJku(13500))
                package = new dFt.oFv((wxsG.ixs8)rCA5(), aCAs());
            else if (typeName == wxDc.FxDB.bJku(2338))
                package = new xFg.gFU((wxsG.ixs8)rCA5(), aCAs());
            else
                throw new Exception(hVv.VV2.DT1g(wxDc.FxDB.bJku(13524)));

            package.hmMk(packageId);
            return package;
        }

        public Guid ux6()
        {
            // Guid.Empty means no package is current; a qzn package reports its id through WCEd.
            if (cCAx() == null)
                return Guid.Empty;

            var package = cCAx() as gzw.qzn;
            if (package != null)
                return package.WCEd();
            return package.PackageId;
        }

        public pxsC.gxsT cCAx()
        {
            return Dii;
        }

        private void Vxp(pxsC.gxsT value)
        {
            Dii = value;
        }

        public pxsC.gxsT lCAh()
        {
            return Iig;
        }

        private void uxX(pxsC.gxsT value)
        {
            Iig = value;
        }

        public yFn.SFf OxA()
        {
            // An SFf is returned directly; any other document is converted through Vmsi.
            return cCAx() as yFn.SFf ?? (yFn.SFf)cCAx().Vmsi();
        }

        public pJE.tJh ICAd()
        {
            // For an SFf the result is its Diagram; otherwise the document itself is cast to the
            // diagram type.
            var document = cCAx() as yFn.SFf;
            if (document != null)
                return document.Diagram;
            return (pJE.tJh)cCAx();
        }

        public void DCAH(Guid packageId, Guid itemId = default(Guid), Boolean skipCommit = false)
        {
            if (cCAx() != null)
            {
                // Reselecting the current package under the same owner only moves the selection to
                // itemId, with no reload and no handler changes.
                if (ux6() == packageId && ReferenceEquals(cCAx().uCEn(), rCA5()))
                {
                    IRx(itemId);
                    return;
                }

                // The qOo handler is detached through the folder for SFf documents and directly
                // otherwise; this mirrors how it is reattached at the end.
                if (cCAx() is yFn.SFf document)
                {
                    if (document.VmMZ() != null)
                        document.VmMZ().Jmhz(new EventHandler(qOo));
                }
                else
                {
                    ((MmN.Em3)cCAx()).rCam(new EventHandler(qOo));
                }
            }

            bCAM(Ixc(), null);
            // The busy scope returned by yR9 is disposed in the finally block even on early
            // returns.
            var busy = yR9();
            try
            {
                XOH(EventArgs.Empty);
                // Switching to a different package under the same owner commits the old one
                // through tRa, unless skipCommit is set.
                if (!skipCommit && cCAx() != null && ReferenceEquals(cCAx().uCEn(), rCA5()) && ux6() != packageId)
                    tRa();

                // An empty id clears the current package without a folder lookup.
                if (packageId == Guid.Empty)
                {
                    GR4(null);
                    return;
                }

                vzf.wzO folder = rCA5().Wm04(packageId);
                if (folder == null)
                    return;

                // An existing package comes from UR3; otherwise one is built from the folder's
                // type name and registered through vRk.
                gzw.qzn package = UR3(folder, null);
                var typeName = folder.gmh8();
                if (package == null && !String.IsNullOrEmpty(typeName))
                {
                    package = zRR(packageId, typeName);
                    vRk(package);
                }

                if (ICAd() != null)
                {
                    // Caching is turned off on the current diagram and on every diagram that cnd
                    // selects from its screenshots.
                    RepeaterFunctions.AllowEveryCache(ICAd(), false);
                    IEnumerable<Screenshot> screenshots = ICAd().T0wv<Screenshot>(true, true, true);
                    var selector = new YgM.igb<Screenshot, pJE.tJh>(Xdn.cc.cmi.cnd);
                    foreach (var diagram in Wgh.zgc.ATuf<pJE.tJh>(Wgh.zgc.Select<Screenshot, pJE.tJh>(screenshots, selector)))
                        RepeaterFunctions.AllowEveryCache(diagram, false);
                }

                GR4(package);
                IRx(itemId);
                // After installation, qOo is attached again, matching the detach step above.
                if (cCAx() != null)
                {
                    if (cCAx() is yFn.SFf)
                        folder.AmhL(new EventHandler(qOo));
                    else
                        ((MmN.Em3)cCAx()).uCa3(new EventHandler(qOo));
                }
            }
            finally
            {
                if (busy != null)
                    busy.Dispose();
            }
        }
    }
}
