using System;
using System.Collections.Generic;
using System.IO;

namespace DHZ
{
    /// <summary>
    /// Static entry points for a project's output settings packages (twin of build A's
    /// PublishGeneration.CtxMenuGroupsForDocOperations and of the readable Quaratia.TestTeam, whose
    /// string ids are build C's); every output kind is told apart by its type name.
    /// </summary>
    public abstract class nH4
    {
        /// <summary>
        /// The output type names offered in the add list; the kind under 29440 is not among them.
        /// </summary>
        public static IEnumerable<string> dlK()
        {
            yield return wxDc.FxDB.bJku(29542);
            yield return wxDc.FxDB.bJku(29354);
            yield return wxDc.FxDB.bJku(29256);
            yield return wxDc.FxDB.bJku(29644);
        }

        /// <summary>
        /// The settings of the client's project for this package. Returns null only when the
        /// package id is not in the project's package list; a missing file or package list throws,
        /// and so does a stored package that cannot be built from its type name.
        /// </summary>
        public static Icq.SpecSettings Ilg(object client, Guid packageId)
        {
            qoX.Dop file = ((Ppf.opO)client).PCAU();
            if (file == null)
                throw new Exception(string.Format(wxDc.FxDB.bJku(28930), packageId));

            VJc.ProjectDocument packages = file.Q09P();
            if (packages == null)
                throw new Exception(string.Format(wxDc.FxDB.bJku(29006), file.FileName, packageId));

            vzf.wzO packageInfo = packages.Wm04(packageId);
            if (packageInfo == null)
                return null;

            // The settings stored in the file for this package come first; new ones are built only
            // when none are stored.
            Icq.SpecSettings configuration = (Icq.SpecSettings)file.a0d8(packageInfo.PackageId, packageInfo.gmh8());
            if (configuration == null)
            {
                configuration = Plk(packageInfo.gmh8(), packages);
                if (configuration == null)
                    throw new Exception(wxDc.FxDB.bJku(29106) + packageInfo.gmh8() + wxDc.FxDB.bJku(29210));

                // New settings are tied to the requested package id before they are returned.
                configuration.hmMk(packageId);
            }
            return configuration;
        }

        /// <summary>
        /// New settings of the given type name over the package list; an unknown name gives null.
        /// The other builds also build the kind under 29440 here; its build C class is not known yet.
        /// </summary>
        public static Icq.SpecSettings Plk(object typeName, object packages)
        {
            string type = (string)typeName;
            if (type == wxDc.FxDB.bJku(29256))
                return new jcQ.vcA((wxsG.ixs8)packages);
            if (type == wxDc.FxDB.bJku(29354))
                return new qca.fcu((wxsG.ixs8)packages);
            if (type == wxDc.FxDB.bJku(29542))
                return new icZ.dc4((wxsG.ixs8)packages);
            if (type == wxDc.FxDB.bJku(29644))
                return new PrintSettingsModel.PrintSettings((wxsG.ixs8)packages);
            return null;
        }

        /// <summary>
        /// Shows the settings dialog for the package's output kind. Returns true only when a dialog
        /// was confirmed, its package id still resolves and, for the kind under 29256, every used
        /// output folder exists or was created. The out value may be set even when false is
        /// returned.
        /// </summary>
        public static bool rl3(object client, Guid id, out Icq.SpecSettings configuration, bool suppressDialogs = false, h49.O4E task = null)
        {
            Ppf.opO document = (Ppf.opO)client;
            // Throws if no package has this id, because Wm04's result is used without a null check.
            string type = document.rCA5().Wm04(id).gmh8();
            bool result = false;
            qoX.Dop.Y9a team = document.PCAU().Team;
            qBP.SBl teamSettings = team.JvWY();

            // For a team project the team settings are read before any dialog (build A's twin
            // reads its settings' name the same way and drops the value).
            if (team.FvBh())
            {
                teamSettings.H0VK();
            }
            Quaratia.Platform.AxDialogResult dialogResult;

            if (type == wxDc.FxDB.bJku(29440))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(29682)));
                configuration = null;
            }
            else if (type == wxDc.FxDB.bJku(29542))
            {
                // Committed before the dialog opens so it starts from the current outer object.
                document.CommitOuterObject(true);
                string exportDir = "";
                bool generateMasters = false;
                if (team.FvBh())
                {
                    exportDir = teamSettings.GetInvokeScriptletScriptlet();
                    generateMasters = teamSettings.GetInvokeScriptletBlocking();
                }
                Quaratia.Client.ExportPage exportPage = new Quaratia.Client.ExportPage(document, id, generateMasters, exportDir);
                dialogResult = exportPage.Khp2();
                icZ.dc4 exportSettings = (icZ.dc4)exportPage.Configuration;
                configuration = exportSettings;
                if (dialogResult == Quaratia.Platform.AxDialogResult.OK)
                {
                    // A confirmed dialog still fails if its package was removed from the project
                    // meanwhile.
                    if (document.PCAU().Q09P().Wm04(exportSettings.PackageId) == null)
                    {
                        return false;
                    }
                    result = true;
                }
                // Written back even on cancel, with what the dialog held.
                if (team.FvBh())
                {
                    teamSettings.SetInvokeScriptletScriptlet(exportSettings.H0LW());
                    teamSettings.SetInvokeScriptletBlocking(exportSettings.j0Lv());
                    team.Wvmc(true);
                }
            }
            else if (type == wxDc.FxDB.bJku(29354))
            {
                configuration = null;
                tHQ.iHA.PQa(client, true);
            }
            else if (type == wxDc.FxDB.bJku(29256))
            {
                // This kind needs an active licence; without one only an info message is shown.
                if (dxAu.IxAq.GmbR())
                {
                    document.CommitOuterObject(true);
                    Preferences.PreferencesDialog preferencesDialog = new Preferences.PreferencesDialog(document, id);
                    dialogResult = preferencesDialog.Khp2();
                    jcQ.vcA listSettings = (jcQ.vcA)preferencesDialog.Configuration;
                    configuration = listSettings;
                    if (dialogResult != Quaratia.Platform.AxDialogResult.OK)
                    {
                        return result;
                    }
                    if (document.PCAU().Q09P().Wm04(listSettings.PackageId) == null)
                    {
                        return false;
                    }
                    char separator = Path.DirectorySeparatorChar;
                    string primaryPath = listSettings.m0n5();
                    // Both replacements together turn either marker into the platform separator
                    // before searching for the last one.
                    primaryPath = primaryPath.Replace(wxDc.FxDB.bJku(29808), wxDc.FxDB.bJku(29814));
                    primaryPath = primaryPath.Replace(wxDc.FxDB.bJku(29814), separator.ToString());
                    int lastSeparator = primaryPath.LastIndexOf(separator);
                    string absolutePath = "";
                    if (listSettings.X0nV())
                    {
                        // A separator at index 0 or none at all leaves the folder empty, which is
                        // reported as an error; for "out/a.txt" the folder is "out/".
                        if (lastSeparator > 0)
                        {
                            absolutePath = primaryPath.Substring(0, lastSeparator + 1);
                        }
                        if (absolutePath.Length <= 0)
                        {
                            AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(30126)), null);
                            return result;
                        }
                        if (!Directory.Exists(absolutePath))
                        {
                            // The user must agree before a missing folder is created; declining
                            // returns false.
                            if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.IT1i(wxDc.FxDB.bJku(29820), new object[] { absolutePath }), AppRuntime.AppHost.DefaultCaption))
                            {
                                return result;
                            }
                            try
                            {
                                Directory.CreateDirectory(absolutePath);
                            }
                            catch
                            {
                                AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(29966), new object[] { absolutePath }), null);
                                return result;
                            }
                        }
                    }
                    // Same checks as the first path, with its own error message.
                    string secondaryPath = listSettings.a0Uk();
                    secondaryPath = secondaryPath.Replace(wxDc.FxDB.bJku(29808), wxDc.FxDB.bJku(29814));
                    secondaryPath = secondaryPath.Replace(wxDc.FxDB.bJku(29814), separator.ToString());
                    lastSeparator = secondaryPath.LastIndexOf(separator);
                    absolutePath = "";
                    if (listSettings.l0Ui())
                    {
                        if (lastSeparator > 0)
                        {
                            absolutePath = secondaryPath.Substring(0, lastSeparator + 1);
                        }
                        if (absolutePath.Length <= 0)
                        {
                            AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(30234)), null);
                            return result;
                        }
                        if (!Directory.Exists(absolutePath))
                        {
                            if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.IT1i(wxDc.FxDB.bJku(29820), new object[] { absolutePath }), AppRuntime.AppHost.DefaultCaption))
                            {
                                return result;
                            }
                            try
                            {
                                Directory.CreateDirectory(absolutePath);
                            }
                            catch
                            {
                                AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(29966), new object[] { absolutePath }), null);
                                return result;
                            }
                        }
                    }
                    result = true;
                }
                else
                {
                    configuration = null;
                    AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(30350)));
                }
            }
            else if (type == wxDc.FxDB.bJku(29644))
            {
                // The calling dialog is closed and marked under 30464, from which it knows to be
                // shown afresh after generation. The other builds do this only when printing is
                // enabled; build C holds no such switch, so here it happens whenever a calling
                // dialog is given.
                if (task != null)
                {
                    task.Cancel();
                    task.SetProperty(wxDc.FxDB.bJku(30464), false);
                }
                H6X.PrintDialog printDialog = new H6X.PrintDialog(document, false);
                dialogResult = printDialog.Khp2();
                PrintSettingsModel.PrintSettings printSettings = printDialog.Configuration;
                configuration = printSettings;
                if (dialogResult == Quaratia.Platform.AxDialogResult.OK)
                {
                    if (document.PCAU().Q09P().Wm04(printSettings.PackageId) == null)
                    {
                        return false;
                    }
                    result = true;
                }

                if (team.FvBh())
                {
                    team.Wvmc(true);
                }
            }
            else
            {
                configuration = null;
            }
            return result;
        }

        /// <summary>
        /// Publishes what the publish dialog chose (build A's twin is
        /// CtxMenuGroupsForDocOperations.Publish). In a team project the local copy folder and flag
        /// are saved to the team settings first, the reverse of what the republish command reads
        /// from them. A local publish is generated in process. The hand-off of any other publish
        /// type to the upload operation has no class in build C yet (nor in the other builds), so
        /// it is not done here.
        /// </summary>
        public static void ql1(object dialog, object client)
        {
            Ppf.opO document = (Ppf.opO)client;
            sZ2.nZ9 publishDialog = (sZ2.nZ9)dialog;
            qca.fcu settings = publishDialog.PublishSettings;
            qoX.Dop.Y9a team = document.PCAU().Team;
            if (team.FvBh())
            {
                team.JvWY().SetPublishText(settings.f0YQ());
                team.JvWY().SetPublishFlag(settings.e0Y3());
                team.Wvmc(true);
            }

            if (publishDialog.OMT2() == Quaratia.Platform.WindowlessControls.PublishType.Local)
            {
                Generate(document.PCAU(), settings, client);
                UVw.iVn.VTK5();
            }
        }

        /// <summary>
        /// Runs the generator for the settings' type name. The settings under 29256 are generated
        /// directly, so their exceptions reach the caller; other names do nothing. The other
        /// builds also run the kinds under 29542 and 29354 as modal progress tasks and report
        /// their errors; their build C generation classes are not known yet.
        /// </summary>
        public static void Generate(object file, object gc, object client)
        {
            string typeName = ((Icq.SpecSettings)gc).TypeName;
            if (typeName == wxDc.FxDB.bJku(29256))
            {
                new KNk.qNN().Generate((Icq.SpecSettings)gc, (qoX.Dop)file);
            }
        }
    }
}
