/*
 * Handles project closing, window-state changes, activation, adaptive-view changes and document
 * change notifications, and reads testing-suite command-line options. On a refresh,
 * OnDocumentChanging stores the id returned by fLer().kFra() in SjM when the team holds it, and
 * OnDocumentChanged reopens that id if hLn7() still finds it, then resets SjM to Guid.Empty. The
 * two handlers therefore work as a pair. Other changes reopen the last opened pair through k96.
 * QjI and zTF are cleared and rebuilt on each change.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform.Configuration;
namespace qsM
{
    public abstract partial class MsA : rVnT.aVnH
    {
        /// <summary>
        /// QwZ is hidden only when its Client is this instance. The configuration handler is
        /// removed before the team, gyor() and the document are disposed. A NullReferenceException
        /// during teardown is rethrown with the project and gyor() text in the message.
        /// </summary>
        private void OnProjectClosed(object sender, EventArgs e) {
			if (x3P.P36.QwZ == null) { }
			else if (x3P.P36.QwZ.Client == this) {
				x3P.P36.QwZ.Hide();
			}
			AATQ.QATo.gAbj(Vsd);
			Configurations.ActiveChanged -= est;
			tss(EventArgs.Empty);
			try {
				var team = QLna().Team; {
					if (team != null) {
						team.w103();
					}
				}
				QLna().gyor().Dispose();
				QLna().Dispose();
				zHb().sLJ();
			}
			catch (NullReferenceException exception) {
				throw new System.Exception($"Error unloading project {this} for document {QLna()}, dangling ref: {(QLna()?.gyor().ToString() ?? "<null!!>")}", exception);
			}
			bHI(false);
}
        /// <summary>
        /// Nothing is saved when e.q154() or z1RC holds. The maximized flag is saved before the
        /// position check. The position is written only when neither k1R6 nor the maximized flag
        /// holds, so a maximized window keeps its last saved position.
        /// </summary>
        private void OnWindowStateChanged(object sender, O155.J15P e) {
			WsF(e);
			if (e.q154()) {
				return;
			}
			if (global::Quaratia.Platform.PlatformEnumExtensions.z1RC(((AppUI.IAppWindow)KLnS()).AxWindowState)) {
				return;
			}
			Quaratia.Client.ClientSettings.ClientWindowMaximized = global::Quaratia.Platform.PlatformEnumExtensions.f1RR(((AppUI.IAppWindow)KLnS()).AxWindowState);
			if (global::Quaratia.Platform.PlatformEnumExtensions.k1R6(((AppUI.IAppWindow)KLnS()).AxWindowState) || Quaratia.Client.ClientSettings.ClientWindowMaximized) {
				return;
			}
			Quaratia.Client.ClientSettings.ClientWindowPosition = LLei() / ELvD();
}
        private void OnClientDeactivated(object sender, EventArgs e) {
			// The team is passed false here and true on activation. KLpf runs even when there is
			// no team.
			if (QLna().Team == null) { }
			else {
				QLna().Team.M1XS(false);
			}
			B12G.C123.O127().KLpf();
}
        private void OnClientActivated(object sender, EventArgs e) {
			if (QLna().Team == null) {
				return;
			}
			QLna().Team.M1XS(true);
}
        private void OnAdaptiveViewChanged(object sender, EventArgs e) {
			pLeV();
			DocumentSettings.CurrentAdaptiveView = cOvH.nOv9.jOvj(hLn7().CurrentAdaptiveView);
}
        public bool NTI() {
			return QLna().jyoc();
		}
        private void OnDocumentChanging(object sender, V15o.N15m<DocumentChangeAction> e) {
			// When fLer() is null, hasTeamItem is false and the team is not queried.
			bool hasTeamItem = (fLer()!=null)?QLna().Team.D1WC(fLer().kFra()):false;
			if (e.Value==DocumentChangeAction.Refresh)
			{
				SjM=((!hasTeamItem)?Guid.Empty:fLer().kFra());PHG().gbX();
			}
			if (hasTeamItem) {
				// The suspensions are null unless this is a refresh, which using accepts. They are
				// disposed in reverse order after nLec clears the view with empty ids.
				using (var tabSuspension = e.Value==DocumentChangeAction.Refresh?PHG().TabManager.srdk():null) {
					using (var viewSuspension = e.Value==DocumentChangeAction.Refresh?PHG().dbW():null) {
						nLec(Guid.Empty,Guid.Empty,true);
					}
				}
			}
			pLeV();
			QjI.Clear();
			g9O();
			// When O1XW is true, zTF is refilled from S1WR; otherwise it is emptied.
			if (QLna().Team.O1XW()) {
				UpdateTeamItems(QLna().Team.S1WR());
			}
			else {
				zTF.Clear();
			}
}
        /// <summary>
        /// A null sequence empties zTF instead of being passed to EOKk.
        /// </summary>
        private void UpdateTeamItems(IEnumerable<Guid> ids) {
			if (ids!=null) {
				zTF.EOKk(ids);
			}
			else {
				zTF.Clear();
			}
}
        private void OnDocumentChanged(object sender, V15o.N15m<DocumentChangeAction> e) {
			r91();
			PHG().oBn(e.Value==DocumentChangeAction.Refresh);
			// For other changes, k96 runs when Fyo1() is null or at least gIsG. bHI(false) follows
			// in either case.
			if (e.Value	!=DocumentChangeAction.Refresh) {
				wsV.Wsc.jsI();
				if (QLna().Fyo1() == null || QLna().Fyo1() >= xIFu.xIFS.gIsG) {
					k96();
				}
				bHI(false);
			}
			else if (SjM!=Guid.Empty && QLna().Team.D1WC(SjM)) {
				if (hLn7().gODS(SjM)!=null) {
					// This branch only runs on a refresh, so the view suspension is always created
					// here.
					using (var viewSuspension = e.Value==DocumentChangeAction.Refresh?PHG().dbW():null) {
						base.nLec(SjM,Guid.Empty,false);
					}
				}
				bHI(true);
			}
			SjM=Guid.Empty;
}
        /// <summary>
        /// The pair from mytQ is reopened only if hLn7() finds its First id. Exceptions are logged
        /// rather than propagated.
        /// </summary>
        public void k96() {
			ValueTypes.ValuePair<Guid,Guid> lastOpened = QLna().DocumentSettings.mytQ();
			try {
				if (hLn7().gODS(lastOpened.First) != null) {
					nLec(lastOpened.First,lastOpened.Second,false);
				}
			}
			catch (Exception exception) {
				global::Logging.Logger.cVzH(exception);
			}
}
        private void OnTeamProjectChanged(object sender, EventArgs e) {
			r91();
			bHI(false);
}
        /// <summary>
        /// For "/TESTINGSUITE:/FILE:a.txt,/P:800x600", the first colon splits off the key. The rest
        /// is split by commas into "/FILE:a.txt" and "/P:800x600". If several /TESTINGSUITE
        /// arguments are given, the last one wins.
        /// </summary>
        public void L95() {
			string[] testingSuiteArgs = null;
			string[] args = B12G.C123.e1pM();
			for (int index = 0; index < args.Length; index++) {
				string[] parts = args[index].Split(new char[] {':'}, 2);
				if (parts.Length != 2) {
					continue;
				}
				if (parts[0] == "/TESTINGSUITE") {
					testingSuiteArgs = parts[1].Split(',');
				}
			}
			if (testingSuiteArgs == null || testingSuiteArgs.Length == 0) {
				return;
			}
			System.IO.FileInfo fileInfo = null;
			bool runTestSuite = false;
			for (int index = 0; index < testingSuiteArgs.Length; index++) {
				string[] parts = testingSuiteArgs[index].Split(':');
				string key = parts[0];
				if (key == "/FILE") {
					fileInfo = new System.IO.FileInfo(parts[1]);
					// A missing file stops all processing, so no suite is run.
					if (!fileInfo.Exists) {
						return;
					}
				}
				else if (key == "/TESTSUITE") {
					runTestSuite = true;
				}
				else if (key == "/P") {
					string[] size = parts[1].Split('x');
					// "800x600" gives width 800 and height 600, each parsed with int.Parse.
					pUR2.sURJ.OURz(KLnS(), (global::Geometry.Size2D)new ValueTuple<double, double>(int.Parse(size[0]), int.Parse(size[1])));
				}
				else if (key == "/FAILIFMISSING") {
					zHb().kLvh();
				}
			}
			// The file run comes before the /TESTSUITE run.
			if (fileInfo != null) {
				DebugRunTestingSuite(fileInfo.FullName);
			}
			if (runTestSuite) {
				DebugRunTestingSuite("/TESTSUITE");
			}
        }
        public virtual void iLeh(string a) { }
        /// <summary>
        /// A package can be tracked only when it is not yet a key in aTs and zOal() is non-null.
        /// </summary>
        private bool CanTrackPackage(cOam.GOad package) {
            return !this.aTs.ContainsKey(package) && package.zOal() != null;
        }
        private bool IsPackageTracked(cOam.GOad package) {
            return this.aTs.ContainsKey(package);
        }
        private bool HasPackage(cOam.GOad package) {
            return this.aTs.ContainsKey(package);
        }
        private void RefreshView() {
            if (!this.fLes()) {
                return;
            }
            this.gHZ(false);
            // gHZ(false) always runs first. U9L is skipped when ValidateEditProvider is true.
            if (this.ValidateEditProvider) {
                return;
            }
            this.U9L();
        }
        private void AddDiagramPackage(SIDp.xID2 diagram) {
            var packages = this.QjI;
            var package = diagram.FORD();
            packages.Add(package);
        }
        internal static DynamicPanel FindDynamicPanel(object owner, Guid allStatesPanelId)
        {
            // A null owner or an empty id yields null. The owner's own panel is checked before
            // vV7G searches RI8r() for a matching bORZ id.
            eI6b.FI6j panel = (owner == null) ? null : ((HyA8.lyA4)owner).pL6W();
            if (panel == null || allStatesPanelId == Guid.Empty){return null;}
            if (panel.bORZ()==allStatesPanelId){return (DynamicPanel)(object)panel;}
            return eVaz.mVap.vV7G<DynamicPanel>(panel.RI8r(), p => p.bORZ() == allStatesPanelId);
        }
    }
}
