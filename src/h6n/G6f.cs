using System;
using System.IO;

namespace h6n
{
    /// <summary>
    /// The team dialog that downloads a team project (build C; build B holds it as
    /// TeamProjectDownload.GetTeamProjectDialog, the readable code as GetTeamProjectPage). Its
    /// button moves through three panels: pick the project (the download runs on the next click),
    /// save the downloaded copy, then the summary. IMO9 gives the path the copy was saved to.
    /// </summary>
    public class G6f : gR7.lRQ
    {
        private readonly ProjectSelector selector;
        private readonly lRs.m6z readyPanel;
        private readonly b6O.a60 summaryPanel;
        private readonly string tempDirectory;
        private string tempFilePath;
        private string destinationPath;
        private bool downloaded;

        public G6f(Ppf.opO context)
            : base(context)
        {
            VxDz.txDm.oWct5B();
            tempDirectory = AppRuntime.AppHost.CreateTemporaryDirectoryForCurrentExecutable(null);
            // The translation keys are the ones build B's twin passes to its lookup.
            qhp5().Title = hVv.VV2.DT1g("ChooseLocation");
            NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState.Create);
            mMRS(gR7.lRQ.mMRz);
            summaryPanel = new b6O.a60();
            readyPanel = new lRs.m6z(false);
            selector = new ProjectSelector();
            selector.AddBrowseHandler(new EventHandler(OnBrowse));
            AMR2(selector);
            zMRp(true);
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OnClosing));
        }

        /// <summary>The browse button opens the server's project picker; the pick comes back to the selector.</summary>
        private void OnBrowse(object sender, EventArgs e)
        {
            uMRG(false, (GnV.JnP)sender);
        }

        protected override double uCsG()
        {
            return 43d;
        }

        protected override string jCsE()
        {
            return hVv.VV2.DT1g("Create");
        }

        /// <summary>The path the downloaded project was saved to, or null.</summary>
        public string IMO9()
        {
            return destinationPath;
        }

        protected override void lCsy(object sender, C20.a2t e)
        {
            if (ReferenceEquals(uMRV(), selector))
            {
                mMRS(gR7.lRQ.zMxy);
                // Each download gets a fresh name, so a retry never meets a leftover file.
                tempFilePath = Path.Combine(AppRuntime.AppHost.CreateTemporaryDirectoryForCurrentExecutable(null), string.Concat(Guid.NewGuid().ToString("N"), ".tmp"));
                StartDownload();
            }
            else if (ReferenceEquals(uMRV(), readyPanel))
            {
                destinationPath = gMR8(selector.ProjectName, selector.ShortcutType);
                // No path chosen: the save panel stays, so the user can try again.
                if (global::MelsaVan.StringExtensions.IsEmpty(destinationPath))
                {
                    return;
                }
                // The copy's result is not checked: a failed copy shows its error and the
                // summary follows all the same.
                CopyToDestination();
                NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState.Finished);
                mMRS(gR7.lRQ.zMxt);
                zMRp(false);
                summaryPanel.jMOk(selector.ProjectName);
                summaryPanel.zMOK(selector.ProjectId);
                summaryPanel.eMOE(dMRH().Host);
                AMR2(summaryPanel);
            }
            else if (ReferenceEquals(uMRV(), summaryPanel))
            {
                qhp5().Accept();
            }
        }

        private void StartDownload()
        {
            // Without a usable connection the download never starts.
            if (!pdN.Yd3.Ns6(dMRH()))
            {
                Reset();
                return;
            }
            m8C.B8T settings = new m8C.B8T();
            settings.SetCheckProviderMode(N8U.TeamOperation.CheckProviderMode.LeaveToUser);
            settings.File = VMxT.PCAU();
            settings.SetStepCount(3d);
            DMRY(settings);
            SMRo();
        }

        /// <summary>
        /// Downloads the project to the temp file. downloaded is set only after the download
        /// returned, so a partial download never counts.
        /// </summary>
        protected override void fC6F()
        {
            try
            {
                VMxT.PCAU().Team.Cvsf(new Ooe.aoK(hVv.VV2.DT1g(string.Empty)));
                qoX.Dop.Y9a.GetTeamProject(selector.ProjectName, selector.WorkspaceName, tempFilePath, dMRH(), selector.ProjectId, selector.ShortcutType);
                downloaded = true;
            }
            catch (Exception ex)
            {
                downloaded = false;
                if (ex is UnauthorizedAccessException)
                {
                    dMRd(hVv.VV2.DT1g("PermissionError"), false, null);
                }
                else if (ex is PathTooLongException)
                {
                    dMRd(hVv.VV2.DT1g("FilePathTooLong"), false, null);
                }
                else if (ex is global::MelsaVan.Valdero.ValderoException && ((global::MelsaVan.Valdero.ValderoException)ex).ErrorType == Quaratia.International.ValderoErrorType.ConnectionErrorOffline)
                {
                    dMRd(hVv.VV2.DT1g("ValdeRoClosedError"), false, ex);
                }
                else
                {
                    dMRd(ex.Message, false, ex);
                }
            }
        }

        /// <summary>After a failed download the dialog goes back to its start; else the save panel shows.</summary>
        protected override void FCsx()
        {
            if (!downloaded)
            {
                Reset();
                return;
            }
            NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState.Save);
            mMRS(gR7.lRQ.KMxw);
            zMRp(false);
            AMR2(readyPanel);
        }

        private bool CopyToDestination()
        {
            try
            {
                File.Copy(tempFilePath, destinationPath, true);
                return true;
            }
            catch (Exception ex)
            {
                dMRd(ex.Message, false, null);
                return false;
            }
        }

        /// <summary>Drops a partial download and restores the Create button; the selector stays.</summary>
        private void Reset()
        {
            downloaded = false;
            if (!global::MelsaVan.StringExtensions.IsEmpty(tempFilePath) && File.Exists(tempFilePath))
            {
                File.Delete(tempFilePath);
            }
            NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState.Create);
            mMRS(gR7.lRQ.mMRz);
        }

        protected override void yCsh()
        {
            // The base constructor may call this before selector is assigned.
            selector?.Clear();
            base.yCsh();
        }

        private void OnClosing(object sender, h2J.VariableEventArgs e)
        {
            if (FMRA())
            {
                DeleteTempFiles();
            }
        }

        /// <summary>Errors are ignored, so cleanup never keeps the dialog from closing.</summary>
        private void DeleteTempFiles()
        {
            try
            {
                if (!global::MelsaVan.StringExtensions.IsEmpty(tempFilePath) && File.Exists(tempFilePath))
                {
                    File.Delete(tempFilePath);
                }
                IVT.HVG.VTxX(tempDirectory);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The panel where the user picks the project (build B's TeamProjectSelection.TeamProjectSelector,
        /// the readable TeamFileSelectPanel): the chosen project's name and a browse button. The
        /// picker's choice arrives through OnPanelData; the panel is ready once a project id is set.
        /// </summary>
        private class ProjectSelector : MelsaVan.TeamPanelBase
        {
            private readonly V0H.TextLabel projectLabel;
            private readonly V0H.TextLabel descriptionLabel;
            private readonly rVz.qVm browseClicked = new rVz.qVm();

            public ProjectSelector()
            {
                zsCZ(5d);
                descriptionLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                descriptionLabel.Text = hVv.VV2.DT1g("BrowseForProjectDescription");
                descriptionLabel.SetSize(Quaratia.Platform.ControlSize.Small);
                global::MelsaVan.Models.Grid.GridTrackSizeList panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(30d, double.MinValue) });
                panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                panel.KeyPress += new EventHandler<rvy.pvb>(OnPanelPaint);
                projectLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                projectLabel.Text = hVv.VV2.DT1g("SelectTeamProject");
                projectLabel.SetSize(Quaratia.Platform.ControlSize.RegularDoubleTall);
                projectLabel.Margin = new global::Quaratia.RectD(5d, 0d, 0d, 0d);
                Eff.wfO browseButton = new Eff.wfO();
                browseButton.Margin = new global::Quaratia.RectD(0d, 8d, 10d, 8d);
                // The button's text is a hidden string whose build C id is not known, so it is not set.
                browseButton.osDP(new EventHandler<C20.a2t>((sender, e) => browseClicked.Raise(sender, e)));
                panel.AddControls(new GnV.JnP[] { projectLabel, browseButton });
                AddControls(new GnV.JnP[] { descriptionLabel, panel });
            }

            private void OnPanelPaint(object sender, rvy.pvb e)
            {
                global::MelsaVan.Models.Grid.GridTrackSizeList panel = (global::MelsaVan.Models.Grid.GridTrackSizeList)sender;
                Ix7j.jx7C graphics = e.uvkq();
                rxAc.PathData border = new rxAc.PathData(1.0, Quaratia.Platform.BoxModel.BorderBox);
                border.AddRoundedRectangle(panel.ClientRectangle, 2.0, Quaratia.Platform.Position.All);
                graphics.tCyd(norratra.HtN.avcn().PrimaryBorderColor.lm7n(1.0), border);
            }

            public string ProjectId { get; private set; }

            public string ProjectName { get; private set; }

            /// <summary>The picker's entries carry no workspace; null lets the download use the default.</summary>
            public string WorkspaceName { get; private set; }

            public Quaratia.Platform.ShortcutFileType ShortcutType { get; private set; }

            public void AddBrowseHandler(EventHandler handler)
            {
                browseClicked.Add(handler, true);
            }

            /// <summary>Entries of any other type are ignored and keep the current choice.</summary>
            protected internal override void OnPanelData(object sender, fQd.wQx.Pee e)
            {
                Xjt.gjv.fDK entry = e.ayD2() as Xjt.gjv.fDK;
                if (entry == null)
                {
                    return;
                }
                ProjectId = entry.wy5l();
                OnReadyChanged(ProjectId != null);
                projectLabel.Text = descriptionLabel.TsDe(entry.Text, 120d, true, false);
                ProjectName = entry.Text;
                ShortcutType = entry.sy5G();
            }

            /// <summary>Only the label and the id are reset, which turns the panel not ready.</summary>
            public void Clear()
            {
                projectLabel.Text = hVv.VV2.DT1g("SelectTeamProject");
                ProjectId = null;
                OnReadyChanged(false);
            }
        }
    }
}
