/*
 * Runs a step-by-step upgrade dialog that brings a project's team data and this application to the
 * same major version. RefreshUpgradeState compares the two major versions and picks a path.
 * OnClosing moves a shared step counter forward each time the dialog result is OK, and ShowStep
 * draws the page for that step. Review steps that find nothing to show advance the counter
 * themselves, so empty pages are skipped. The upgrade itself runs through the worker, which calls
 * DoWork and then OnWorkFinished; a failing check sets hasError, and the next OK then closes with
 * Cancel.
 */
using Quaratia.International;
using Quaratia.Platform;

namespace DNmE
{
    public class aNmG : CNUY.lNUB
    {
        private readonly vUEa.oUEl contentHost;
        private readonly jUo0.bUoe detailsBox;
        private readonly WUWq.GridDefinition detailsPanel;
        private readonly nUd5.yUdP titleLabel;
        private readonly nUd5.yUdP footerLabel;
        /// <summary>
        /// Set only by RefreshUpgradeState; it chooses which set of stages ShowStep walks through.
        /// </summary>
        private UpgradeStates upgradeState;
        /// <summary>
        /// Current stage; OnClosing, OnWorkFinished and the skip branches of ShowStep all raise it
        /// with ++step so it stays equal to the page shown.
        /// </summary>
        private int step = 0;
        private Jymw.IymE project;
        private readonly tV0a.TV0l appVersion;
        private bool hasError;
        /// <summary>
        /// True while a connection or unknown-error page is shown; OnClosing then re-checks or
        /// cancels instead of advancing.
        /// </summary>
        private bool awaitingRetry = false;
        private readonly or4w.mr4E worker;
        /// <summary>
        /// Written by DoWork and read by OnWorkFinished once the worker finishes.
        /// </summary>
        private bool workSucceeded = false;
        /// <summary>
        /// Kept so OnWorkFinished can stop the bar built by CreateProgressContent.
        /// </summary>
        private jUoV.gUoc progressBar;
        /// <summary>
        /// Set only by ReviewPendingChanges on the local path; DoWork uses it to pick E1Wo over
        /// i1Wh.
        /// </summary>
        private bool hasPendingChanges = false;
        /// <summary>
        /// Lets ReviewRemovedPackages add an extra title part when the package page came first.
        /// </summary>
        private bool hasReviewedPackages = false;
        /// <summary>
        /// Holds the exception from the last failed check; the Unknown page appends its Message,
        /// and it is null after a check that succeeded.
        /// </summary>
        private System.Exception checkError;

        /// <summary>
        /// Outcome of comparing major versions; NeedConnection and Unknown come only from a failed
        /// check.
        /// </summary>
        private enum UpgradeStates
        {
            NoUpgradesNeeded,
            NeedUpgradeCloud,
            NeedUpgradeLocal,
            NeedConnection,
            Unknown
        }

        private Jymw.IymE.n10V Team
        {
            get { return project.Team; }
        }

        /// <summary>
        /// The checks run in a fixed order: worker state first, then retry handling, then a non-OK
        /// result, then the error state, and only then a step forward.
        /// </summary>
        private void OnClosing(object sender, O155.J15P e)
        {
            if (worker.wr2D())
            {
                e.d158(true);
                return;
            }
            // A result still at its default value becomes OK, and d158 gets false.
            if (worker.Gr26() && TNUd().GetDialogResult() == default(AxDialogResult))
            {
                e.d158(false);
                TNUd().SetDialogResult(AxDialogResult.OK);
                return;
            }
            // On a retry page a non-OK result re-runs the check and redraws the intro, while OK
            // turns into Cancel.
            if (awaitingRetry)
            {
                if (TNUd().GetDialogResult() != AxDialogResult.OK)
                {
                    awaitingRetry = false;
                    RefreshUpgradeState();
                    ShowStep(0);
                    e.d158(true);
                    return;
                }
                TNUd().SetDialogResult(AxDialogResult.Cancel);
                e.d158(false);
                return;
            }
            // Any result other than OK leaves e untouched.
            if (TNUd().GetDialogResult() != AxDialogResult.OK)
            {
                return;
            }
            if (hasError)
            {
                TNUd().SetDialogResult(AxDialogResult.Cancel);
                return;
            }
            // The value passed to d158 is whether ShowStep drew a page; past the last stage it is
            // false.
            e.d158(ShowStep(++step));
        }

        /// <summary>
        /// Starts the version check again from the intro page; step is not reset here.
        /// </summary>
        private void OnRecheck(object sender, System.EventArgs e)
        {
            RefreshUpgradeState();
            ShowStep(0);
        }

        /// <summary>
        /// Draws the page for a stage and returns false only for a stage past the end of the chosen
        /// path. Stage 0 is the intro for all paths. Review stages return true when they showed
        /// something; when there is nothing to show, they call ShowStep(++step) to move on.
        /// Example: with no conflicts, packages or removals, OK on stage 1 calls stage 2, where the
        /// status check passes, then 3, 4 and 5, and lands on the confirmation at 6, leaving step
        /// equal to 6.
        /// </summary>
        private bool ShowStep(int stage)
        {
            if (stage == 0)
            {
                contentHost.Content = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(159012)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                QNUv().Visible = false;
                cNUo().Text = lLQ0.ELQe.ULf1(92014);
                return true;
            }
            switch (upgradeState)
            {
                case UpgradeStates.NeedUpgradeCloud:
                    QNUv().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(159188));
                    QNUv().Visible = true;
                    switch (stage)
                    {
                        case 1:
                            contentHost.Content = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(160760)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                            cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(161074));
                            return true;
                        case 2:
                            // CheckTeamStatus returns true only when it shows an error, so a
                            // passing check moves straight on.
                            if (CheckTeamStatus())
                            {
                                return true;
                            }
                            return ShowStep(++step);
                        case 3:
                            if (ReviewConflicts())
                            {
                                return true;
                            }
                            return ShowStep(++step);
                        case 4:
                            if (ReviewPackages())
                            {
                                return true;
                            }
                            return ShowStep(++step);
                        case 5:
                            if (ReviewRemovedPackages())
                            {
                                return true;
                            }
                            return ShowStep(++step);
                        case 6:
                            contentHost.Content = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(161118)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                            cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92014));
                            return true;
                        // Entering stage 7 starts the upgrade, and OnWorkFinished moves to stage 8
                        // when it succeeds.
                        case 7:
                            contentHost.Content = CreateProgressContent(lLQ0.ELQe.ULf1(161798));
                            StartWork();
                            return true;
                        case 8:
                            contentHost.Content = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(162154)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                            cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92014));
                            cNUo().nO94(true);
                            QNUv().Visible = false;
                            return true;
                        default:
                            return false;
                    }
                case UpgradeStates.NeedUpgradeLocal:
                    QNUv().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(159188));
                    QNUv().Visible = true;
                    switch (stage)
                    {
                        // If pending changes are shown, step is raised one extra time, so the next
                        // OK goes to 3 and starts the work, skipping the confirmation at 2.
                        case 1:
                            if (!ReviewPendingChanges())
                            {
                                return ShowStep(++step);
                            }
                            step++;
                            return true;
                        case 2:
                            contentHost.Content = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(159236)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                            cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92014));
                            return true;
                        case 3:
                            contentHost.Content = CreateProgressContent(lLQ0.ELQe.ULf1(159616));
                            StartWork();
                            return true;
                        case 4:
                            contentHost.Content = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(159978)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                            cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92014));
                            cNUo().nO94(true);
                            QNUv().Visible = false;
                            return true;
                        default:
                            return false;
                    }
                // Both failure pages set awaitingRetry so OnClosing offers a re-check rather than
                // a step forward.
                case UpgradeStates.NeedConnection:
                    contentHost.Content = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(160158)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                    cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92014));
                    QNUv().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(160462));
                    QNUv().Visible = true;
                    awaitingRetry = true;
                    return true;
                case UpgradeStates.Unknown:
                    contentHost.Content = new nUd5.yUdP(string.Concat(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(160504)), checkError.Message), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                    cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92014));
                    QNUv().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(160462));
                    QNUv().Visible = true;
                    awaitingRetry = true;
                    return true;
                // NoUpgradesNeeded ends up here and leaves the content as it was.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Hides QNUv and passes false to nO94 on cNUo while the upgrade runs; both handlers are
        /// attached before WLuC is called.
        /// </summary>
        private void StartWork()
        {
            QNUv().Visible = false;
            cNUo().nO94(false);
            worker.ArJS(new System.EventHandler(DoWork));
            worker.Finished += new System.EventHandler(OnWorkFinished);
            worker.WLuC();
        }

        /// <summary>
        /// On success it advances to the result page; otherwise it shows a failure message and
        /// enters the error state.
        /// </summary>
        private void OnWorkFinished(object sender, System.EventArgs e)
        {
            progressBar.Stop();
            if (workSucceeded)
            {
                ShowStep(++step);
                return;
            }
            contentHost.Content = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(162372)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            SetErrorState();
        }

        /// <summary>
        /// Stores the result in workSucceeded for OnWorkFinished; info is not used.
        /// </summary>
        private void DoWork(object sender, System.EventArgs e)
        {
            string info;
            if (hasPendingChanges)
            {
                workSucceeded = Team.E1Wo(out info);
            }
            else
            {
                workSucceeded = Team.i1Wh(out info);
            }
        }

        /// <summary>
        /// Builds a one-column grid with two rows: a 200-wide progress bar above the message text.
        /// The bar is stored in progressBar before it goes into the panel.
        /// </summary>
        private XOFN.YOFg CreateProgressContent(string message)
        {
            WUWq.GridDefinition panel = new WUWq.GridDefinition();
            panel.iUWR(new iU02.GridSize[1] { iU02.GridSize.PUWI });
            panel.bUWD(new iU02.GridSize[2]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy
            });
            panel.EUW5(35.0);
            panel.KO99(new BAW8.BoundingBox(0.0, 70.0, 0.0, 0.0));
            jUoV.gUoc bar = new jUoV.gUoc();
            bar.BO9L(new global::Geometry.Size2D(200.0, gUig.yUir.Current.iU3E()));
            bar.Size = new global::Geometry.Size2D(200.0, gUig.yUir.Current.iU3E());
            bar.KO99(new BAW8.BoundingBox(0.0, 5.0, 0.0, 0.0));
            bar.zUoA(true);
            progressBar = bar;
            panel.WOFX(new XOFN.YOFg[2]
            {
                progressBar,
                new nUd5.yUdP(message, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            });
            return panel;
        }

        /// <summary>
        /// Returns false, leaving hasPendingChanges false, when all three lists fail the yV7Q test.
        /// Otherwise it lists removals, then updates, then conflicts, each under its own header,
        /// and changes the cNUo text. The z109 and L10T(false) calls come before and after the
        /// reads.
        /// </summary>
        private bool ReviewPendingChanges()
        {
            Team.z109();
            System.Collections.Generic.List<CyeG.Rye3> list = eVaz.mVap.lVD1(Team.S1W7(true));
            System.Collections.Generic.List<CyeG.Rye3> conflicts = eVaz.mVap.lVD1(Team.s1WD(false));
            System.Collections.Generic.List<CyeG.Rye3> removes = eVaz.mVap.lVD1(Team.e1Wk(false));
            Team.L10T(false);
            // This flag outlives the page and later makes DoWork call E1Wo.
            hasPendingChanges = (eVaz.mVap.yV7Q(list) || eVaz.mVap.yV7Q(conflicts) || eVaz.mVap.yV7Q(removes));
            if (!hasPendingChanges)
            {
                return false;
            }
            // wVDf gets a predicate matching items that are also in conflicts, so updates are
            // checked against the conflict list before they are shown.
            eVaz.mVap.wVDf(list, info => conflicts.Contains(info));
            string text = "";
            if (eVaz.mVap.yV7Q(removes))
            {
                text += lLQ0.ELQe.ULf1(162572);
            }
            // Removal lines take a name from each item through nyez and a package name through
            // gyor, joined by one separator and ended by another.
            foreach (CyeG.Rye3 info in removes)
            {
                string text2 = info.nyez().OOh5().kOo3();
                string text3 = project.gyor().gODS(info.PackageId).SOlJ();
                text = text + text2 + lLQ0.ELQe.ULf1(13082) + text3 + lLQ0.ELQe.ULf1(2700);
            }
            if (eVaz.mVap.yV7Q(list))
            {
                text += lLQ0.ELQe.ULf1(162600);
            }
            foreach (CyeG.Rye3 item in list)
            {
                string text4 = project.gyor().gODS(item.PackageId).SOlJ();
                text = text + text4 + lLQ0.ELQe.ULf1(2700);
            }
            if (eVaz.mVap.yV7Q(conflicts))
            {
                text += lLQ0.ELQe.ULf1(162644);
            }
            foreach (CyeG.Rye3 conflict in conflicts)
            {
                string text5 = project.gyor().gODS(conflict.PackageId).SOlJ();
                text = text + text5 + lLQ0.ELQe.ULf1(2700);
            }
            ShowDetails(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(162674)), text, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(162828)));
            cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(163360));
            return true;
        }

        /// <summary>
        /// hasError makes the next OK in OnClosing close with Cancel, so no later stage is reached.
        /// </summary>
        private void SetErrorState()
        {
            hasError = true;
            QNUv().Visible = false;
            cNUo().Visible = true;
            cNUo().nO94(true);
            cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92014));
        }

        /// <summary>
        /// Reuses the single details panel; a footer containing the marker string goes through
        /// NUmr, and any other footer is set as plain text.
        /// </summary>
        private void ShowDetails(string title, string details, string footer)
        {
            titleLabel.Text = title;
            detailsBox.Text = details;
            if (footer.Contains(lLQ0.ELQe.ULf1(142850)))
            {
                footerLabel.NUmr(footer, null, null);
            }
            else
            {
                footerLabel.Text = footer;
            }
            contentHost.Content = detailsPanel;
        }

        /// <summary>
        /// Returns false when O1Wm succeeds; otherwise shows its info text and enters the error
        /// state.
        /// </summary>
        private bool CheckTeamStatus()
        {
            string info;
            if (Team.O1Wm(out info))
            {
                return false;
            }
            contentHost.Content = new nUd5.yUdP(info, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            SetErrorState();
            return true;
        }

        /// <summary>
        /// Any update or conflict found here shows the list and then calls SetErrorState, which
        /// stops the cloud path at this stage.
        /// </summary>
        private bool ReviewConflicts()
        {
            Team.z109();
            System.Collections.Generic.List<CyeG.Rye3> updates = eVaz.mVap.lVD1(Team.S1W7(true));
            System.Collections.Generic.List<CyeG.Rye3> conflicts = eVaz.mVap.lVD1(Team.s1WD(false));
            Team.L10T(false);
            if (!eVaz.mVap.yV7Q(updates) && !eVaz.mVap.yV7Q(conflicts))
            {
                return false;
            }
            eVaz.mVap.wVDf(updates, info => conflicts.Contains(info));
            string text = "";
            if (eVaz.mVap.yV7Q(updates))
            {
                text += lLQ0.ELQe.ULf1(163406);
            }
            foreach (CyeG.Rye3 item in updates)
            {
                string text2 = project.gyor().gODS(item.PackageId).SOlJ();
                text = text + text2 + lLQ0.ELQe.ULf1(2700);
            }
            if (eVaz.mVap.yV7Q(conflicts))
            {
                text += lLQ0.ELQe.ULf1(162644);
            }
            foreach (CyeG.Rye3 conflict in conflicts)
            {
                string text3 = project.gyor().gODS(conflict.PackageId).SOlJ();
                text = text + text3 + lLQ0.ELQe.ULf1(2700);
            }
            ShowDetails(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(163448)), text, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(163568)));
            SetErrorState();
            return true;
        }

        /// <summary>
        /// Shows each item with a name from nyez and its package name, and records that this page
        /// was shown for the removal page.
        /// </summary>
        private bool ReviewPackages()
        {
            System.Collections.Generic.List<CyeG.Rye3> packages = eVaz.mVap.lVD1(Team.S1Wa(false));
            if (!eVaz.mVap.yV7Q(packages))
            {
                return false;
            }
            hasReviewedPackages = true;
            string text = "";
            foreach (CyeG.Rye3 item in packages)
            {
                string text2 = item.nyez().OOh5().kOo3();
                string text3 = project.gyor().gODS(item.PackageId).SOlJ();
                text = text + text2 + lLQ0.ELQe.ULf1(13082) + text3 + lLQ0.ELQe.ULf1(2700);
            }
            ShowDetails(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(163706)), text, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(163816)));
            cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(163912));
            return true;
        }

        /// <summary>
        /// Reads the removals straight from e1Wk without copying them into a list, and lists one
        /// package name per line.
        /// </summary>
        private bool ReviewRemovedPackages()
        {
            System.Collections.Generic.IEnumerable<CyeG.Rye3> removes = Team.e1Wk(false);
            if (!eVaz.mVap.yV7Q(removes))
            {
                return false;
            }
            string text = "";
            foreach (CyeG.Rye3 item in removes)
            {
                string text2 = project.gyor().gODS(item.PackageId).SOlJ();
                text = text + text2 + lLQ0.ELQe.ULf1(2700);
            }
            string message = lLQ0.ELQe.ULf1(163946);
            // The middle title part is added only if ReviewPackages showed its page earlier.
            string arg = (hasReviewedPackages ? lLQ0.ELQe.ULf1(163958) : "");
            ShowDetails(AIVB.sIVi.UIVh(message + arg + lLQ0.ELQe.ULf1(163972)), text, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(164038)));
            cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92014));
            return true;
        }

        /// <summary>
        /// Only major versions are compared. Example: team major 3 and app major 4 gives 3 &lt; 4,
        /// so NeedUpgradeCloud; team 5 and app 4 gives NeedUpgradeLocal; equal majors give
        /// NoUpgradesNeeded.
        /// </summary>
        private void RefreshUpgradeState()
        {
            checkError = null;
            try
            {
                tV0a.TV0l teamVersion = Team.R1WW();
                if (teamVersion.Major < appVersion.Major)
                {
                    upgradeState = UpgradeStates.NeedUpgradeCloud;
                }
                else if (teamVersion.Major > appVersion.Major)
                {
                    upgradeState = UpgradeStates.NeedUpgradeLocal;
                }
                else
                {
                    upgradeState = UpgradeStates.NoUpgradesNeeded;
                }
            }
            catch (System.Exception ex)
            {
                // From the tuple given by p101, the second element is logged if it is not null or
                // empty; otherwise the first is logged.
                var (text, item, _) = Team.p101();
                string msg = (EVXj.StringExtensions.IsNotNullOrEmpty(item) ? item : text);
                Lc8A.ic8O.lc8l(ex, msg, true);
                sVXr.wVXx serverError = ex as sVXr.wVXx;
                // Only a wVXx error whose bVXc is the server-no-response type leads to the
                // connection page; any other exception leads to Unknown.
                if (serverError != null && serverError.bVXc == ValderoErrorType.ServerNoResponse)
                {
                    upgradeState = UpgradeStates.NeedConnection;
                }
                else
                {
                    upgradeState = UpgradeStates.Unknown;
                }
                checkError = ex;
            }
        }
    }
}
