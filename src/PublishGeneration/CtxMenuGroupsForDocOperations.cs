/*
 * Maps package type keys to configuration objects and drives the configure-then-publish flow for a
 * document's packages. GetFileConfiguration reuses a configuration stored on the file for a
 * package. Otherwise it builds one through CreateConfiguration, which switches on the same
 * ELQe.ULf1 keys that CtxMenuView yields. ConfigureGeneration runs the type-specific dialog and
 * returns whether the caller may go on. Publish either generates locally through Generate or
 * passes the work to Hr4e. When the team check O1XW passes, team settings are refreshed before a
 * dialog and written back after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using lLQ0;

namespace PublishGeneration
{
    public abstract class CtxMenuGroupsForDocOperations
    {
        /// <summary>
        /// Yields four of the five type keys that CreateConfiguration accepts. The key
        /// ELQe.ULf1(28276) is not among them, and ConfigureGeneration only shows a message for
        /// that type.
        /// </summary>
        public static IEnumerable<string> CtxMenuView()
        {
            yield return ELQe.ULf1(28378);
            yield return ELQe.ULf1(28190);
            yield return ELQe.ULf1(28092);
            yield return ELQe.ULf1(28480);
        }

        public static l1FS.R1FZ GetClientConfiguration(object client, Guid packageId)
        {
            // The client is cast to rVnT.aVnH, so any other object type throws
            // InvalidCastException.
            return GetFileConfiguration(((rVnT.aVnH)client).QLna(), packageId);
        }

        public static l1FS.R1FZ GetFileConfiguration(object file, Guid packageId)
        {
            // A null file or a file without packages throws, but an unknown package id returns
            // null, so callers must check the result.
            if (file == null)
                throw new Exception(string.Format(ELQe.ULf1(27766), packageId));

            dIDy.DesignDocument packages = ((Jymw.IymE)file).gyor();
            if (packages == null)
                throw new Exception(string.Format(ELQe.ULf1(27842), ((Jymw.IymE)file).FileName, packageId));

            uOlo.mOlh packageInfo = packages.gODS(packageId);
            if (packageInfo == null)
                return null;

            // A configuration already stored on the file for this package id and type key is
            // reused. Only when that lookup gives null is a new one built and then given the
            // package id through sOan.
            l1FS.R1FZ configuration = (l1FS.R1FZ)((Jymw.IymE)file).jyh9(packageInfo.PackageId, packageInfo.fOl5());
            if (configuration == null)
            {
                configuration = CreateConfiguration(packageInfo.fOl5(), packages);
                if (configuration == null)
                    throw new Exception(string.Concat(ELQe.ULf1(27942), packageInfo.fOl5(), ELQe.ULf1(28046)));

                configuration.sOan(packageId);
            }
            return configuration;
        }

        /// <summary>
        /// The cast to string throws if typeName is any other type. A key other than the five
        /// compared below returns null, which GetFileConfiguration turns into an exception.
        /// </summary>
        public static l1FS.R1FZ CreateConfiguration(object typeName, object packages)
        {
            string type = (string)typeName;
            if (type == ELQe.ULf1(28092))
                return new L1LY.R1LB((uODH.DOD9)packages);
            if (type == ELQe.ULf1(28190))
                return new D1Fz.b1Fp((uODH.DOD9)packages);
            if (type == ELQe.ULf1(28276))
                return new c1iL.l1iq((uODH.DOD9)packages);
            if (type == ELQe.ULf1(28378))
                return new Q1iz.O1ip((uODH.DOD9)packages);
            if (type == ELQe.ULf1(28480))
                return new LyLG.vyL3((uODH.DOD9)packages);
            return null;
        }

        public static bool ConfigureGeneration(object client, Guid packageId, out l1FS.R1FZ configuration, bool reserved = false, TNOc.DialogControl printOptions = null)
        {
            var client1 = (rVnT.aVnH)client;
            // If gODS finds no package for this id and returns null, the chained fOl5 call throws
            // NullReferenceException.
            string typeName = client1.hLn7().gODS(packageId).fOl5();
            bool result = false;
            var team = client1.QLna().Team;
            // Settings are refreshed through RynP before any dialog reads them, so the site branch
            // starts from current team values.
            var teamSettings = team.e1Xt();
            if (team.O1XW())
                teamSettings.RynP();

            // This type has no configuration dialog; it only shows a message and returns false
            // with a null configuration.
            if (typeName == ELQe.ULf1(28276))
            {
                B12G.C123.u12S(AIVB.sIVi.UIVh(ELQe.ULf1(28518)));
                configuration = null;
                return result;
            }

            if (typeName == ELQe.ULf1(28378))
            {
                client1.CommitOuterObject(true);
                // Without a team, the dialog starts with an empty target and the option off.
                string publishTarget = "";
                bool publishOption = false;
                if (team.O1XW())
                {
                    publishTarget = teamSettings.NyeN();
                    publishOption = teamSettings.iyeI();
                }

                kN3w.nN3E siteDialog = new kN3w.nN3E(client1, packageId, publishOption, publishTarget);
                Quaratia.Platform.AxDialogResult dialogResult = siteDialog.cNUw();
                Q1iz.O1ip siteConfiguration = (Q1iz.O1ip)siteDialog.Configuration;
                configuration = siteConfiguration;
                if (dialogResult == Quaratia.Platform.AxDialogResult.OK)
                {
                    // The package may be gone after the dialog closes. Returning false here also
                    // skips writing the team settings below.
                    if (client1.QLna().gyor().gODS(siteConfiguration.PackageId) == null)
                        return false;
                    result = true;
                }

                // Reached after both OK and any other dialog result, so the dialog's values are
                // stored for the team either way.
                if (team.O1XW())
                {
                    teamSettings.Eyec(siteConfiguration.N1B1());
                    teamSettings.uyey(siteConfiguration.Q1BV());
                    team.C1WL(true);
                }
                return result;
            }

            if (typeName == ELQe.ULf1(28190))
            {
                configuration = null;
                // This type is handed to P36.IEM, and this method itself returns false with no
                // configuration for it.
                x3P.P36.IEM(client, true);
                return result;
            }

            if (typeName == ELQe.ULf1(28092))
            {
                // When the JLJg check fails, a message is shown and no dialog opens.
                if (!B12G.C123.D1pg().JLJg())
                {
                    configuration = null;
                    B12G.C123.u12S(AIVB.sIVi.UIVh(ELQe.ULf1(29186)));
                    return result;
                }

                client1.CommitOuterObject(true);
                hNGC.PNGD libraryDialog = new hNGC.PNGD(client1, packageId);
                Quaratia.Platform.AxDialogResult dialogResult = libraryDialog.cNUw();
                L1LY.R1LB libraryConfiguration = (L1LY.R1LB)libraryDialog.Configuration;
                configuration = libraryConfiguration;
                if (dialogResult != Quaratia.Platform.AxDialogResult.OK)
                    return result;
                if (client1.QLna().gyor().gODS(libraryConfiguration.PackageId) == null)
                    return false;

                // Both output paths must pass. The configuration is already set at this point, so
                // a false result does not mean it is null.
                if (!EnsureOutputDirectory(libraryConfiguration.U1Lh(), libraryConfiguration.z1Lt(), ELQe.ULf1(28962)))
                    return result;
                if (!EnsureOutputDirectory(libraryConfiguration.Y1FU(), libraryConfiguration.y1FI(), ELQe.ULf1(29070)))
                    return result;

                return true;
            }

            if (typeName == ELQe.ULf1(28480))
            {
                // When FLvt on the host's Print returns true, the passed options are cancelled and
                // their ELQe.ULf1(29300) value set to false before the dialog opens.
                if (printOptions != null && ClientApp.AppHost.GetInstance().Print.FLvt())
                {
                    printOptions.Cancel();
                    printOptions.SetValue(ELQe.ULf1(29300), false);
                }

                zNwr.bNwx printDialog = new zNwr.bNwx(client1, false);
                Quaratia.Platform.AxDialogResult dialogResult = printDialog.cNUw();
                LyLG.vyL3 printConfiguration = printDialog.Configuration;
                configuration = printConfiguration;
                if (dialogResult == Quaratia.Platform.AxDialogResult.OK)
                {
                    if (client1.QLna().gyor().gODS(printConfiguration.PackageId) == null)
                        return false;
                    result = true;
                }

                // Unlike the site branch, only C1WL is called here; no settings values are copied
                // back.
                if (team.O1XW())
                    team.C1WL(true);
                return result;
            }

            // Any unmatched type key ends here with a null configuration and false.
            configuration = null;
            return result;
        }

        private static bool EnsureOutputDirectory(string path, bool createDirectory, string emptyPathMessageKey)
        {
            // Two replacements normalize the path: ELQe.ULf1(28644) becomes ELQe.ULf1(28650),
            // which then becomes the platform separator. The result is only used below when
            // createDirectory is true.
            char separator = Path.DirectorySeparatorChar;
            path = path.Replace(ELQe.ULf1(28644), ELQe.ULf1(28650));
            path = path.Replace(ELQe.ULf1(28650), separator.ToString());
            if (!createDirectory)
                return true;

            // The directory keeps its trailing separator. With '/' as separator, out/site/index
            // has its last separator at index 8, giving out/site/. A path with no separator, or
            // one only at index 0, gives an empty directory and the empty-path message.
            int lastSeparator = path.LastIndexOf(separator);
            string directory = lastSeparator > 0 ? path.Substring(0, lastSeparator + 1) : "";
            if (directory.Length == 0)
            {
                B12G.C123.X12Z(AIVB.sIVi.UIVh(emptyPathMessageKey), null);
                return false;
            }

            if (Directory.Exists(directory))
                return true;

            // The user must confirm creating the missing directory; declining returns false and
            // nothing is created.
            if (!B12G.C123.S12e(AIVB.sIVi.CIVm(ELQe.ULf1(28656), new object[] { directory }), B12G.C123.P1pu))
                return false;

            try
            {
                Directory.CreateDirectory(directory);
                return true;
            }
            catch
            {
                // Any exception from CreateDirectory is caught, reported with the directory named,
                // and turned into false.
                B12G.C123.X12Z(AIVB.sIVi.CIVm(ELQe.ULf1(28802), new object[] { directory }), null);
                return false;
            }
        }

        public static void Publish(object calc, object client)
        {
            var client1 = (rVnT.aVnH)client;
            var gc = (aNjC.qNjD)calc;
            var team = client1.QLna().Team;
            // With a team, two values from the yNbE configuration are saved to the team settings
            // before publishing starts.
            if (team.O1XW())
            {
                team.e1Xt().Wynp(gc.yNbE().x1s9());
                team.e1Xt().hyer(gc.yNbE().S1sL());
                team.C1WL(true);
            }

            // Local publishing runs Generate in this process and then calls
            // MemoryCollector.Collect. Any other publish type goes to Hr4e with the original calc
            // object.
            if (gc.GNbf() == Quaratia.Platform.WindowlessControls.PublishType.Local)
            {
                Generate(client1.QLna(), gc.yNbE(), client);
                MIyr.MemoryCollector.Collect();
            }
            else
            {
                nr4n.fr4v.Hr4e(client, calc);
            }
        }

        public static void Generate(object file, object gc, object client)
        {
            // Stays null for the VIjs.Generate branch and for keys with no branch. Errors are
            // therefore reported below only for the two setting-driven types.
            mNMR.LoginDialog generationSetting = null;
            string TypeName = ((wORE.RORG)gc).TypeName;
            if (TypeName == ELQe.ULf1(28378))
            {
                // The site generator is attached to a setting object that, unlike the next branch,
                // also carries the client, and the setting is then passed to qLl7.
                srpt.Vrpw siteGeneration = new srpt.Vrpw((l1FS.R1FZ)gc, (Jymw.IymE)file);
                mNMR.LoginDialog setting = new mNMR.LoginDialog(null, false);
                setting.mNqN(siteGeneration);
                setting.NNM2(true);
                setting.Client = (rVnT.aVnH)client;
                generationSetting = setting;

                ClientApp.AppHost.GetConnections().qLl7(generationSetting);
            }
            else if (TypeName == ELQe.ULf1(28190))
            {
                lr2j.jr2T lr2jT = new lr2j.jr2T((D1Fz.b1Fp)gc, (Jymw.IymE)file);
                mNMR.LoginDialog setting = new mNMR.LoginDialog(null, false);
                setting.mNqN(lr2jT);
                setting.NNM2(true);
                generationSetting = setting;

                ClientApp.AppHost.GetConnections().qLl7(generationSetting);
            }
            else if (TypeName == ELQe.ULf1(28092))
            {
                oIj9.VIjs vIjs = new oIj9.VIjs();
                vIjs.Generate((l1FS.R1FZ)gc, (Jymw.IymE)file);
            }

            // Error is read from the setting after qLl7 returns. A non-null error is shown through
            // pNvs with two message keys and the exception attached.
            Exception error = generationSetting == null ? null : generationSetting.Error;
            if (error != null)
            {
                string emergency = AIVB.sIVi.UIVh(ELQe.ULf1(29318));
                new NNv9.pNvs(AIVB.sIVi.UIVh(ELQe.ULf1(12198)), emergency, generationSetting.Error).cNUw();
            }
        }
    }
}
