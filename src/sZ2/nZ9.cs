using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace sZ2
{
    /// <summary>
    /// Publish dialog of build C (twin of build B's I45.V4F). The target drop-down in the header
    /// picks the server (row 0) or local output (row 1); the panel shown in the side column decides
    /// the publish type that OMT2 reports. The settings are the project's publish settings
    /// (qca.fcu) chosen in the configuration selector of JZb.cZR. On OK a local publish checks and
    /// creates its output folder; DHZ.nH4.ql1 then publishes what was chosen.
    /// Build C holds no twin of B's update, team and split-button panels, nor of its login list,
    /// so the server row always shows the new-prototype panel (B starts on Update when the
    /// document already has a prototype id).
    /// </summary>
    public sealed class nZ9 : JZb.cZR
    {
        /// <summary>
        /// When set, the dialog always opens expanded.
        /// </summary>
        private readonly bool forceExpanded;
        private LZi.cZy newPrototypePanel;
        private pZS.bZM localPanel;
        private qca.fcu publishSettings;
        private readonly Qf6.QfZ targetDropDown;
        private bool changingTarget;

        protected override string OC44()
        {
            return wxDc.FxDB.bJku(29354);
        }

        public nZ9(Ppf.opO owner, Guid id, bool localOnly, bool forceExpanded) : base(owner, id, true, 0d)
        {
            this.forceExpanded = forceExpanded;
            targetDropDown = new Qf6.QfZ();
            targetDropDown.zskA(false);
            targetDropDown.Cs1s(true);
            targetDropDown.Mskh(ControlContext.PublishDialog);
            targetDropDown.ksk8(ControlSize.RegularDoubleTall);
            targetDropDown.Margin = new global::Quaratia.RectD(5d, 5d, 25d, 5d);
            targetDropDown.Trimming = AxStringTrimming.EllipsisCharacter;
            targetDropDown.Bs1I(new EventHandler<tvx.evs>(OnTargetChanged));
            JMw3(targetDropDown);
            MsDG(new IDisposable[] { targetDropDown });
            // Row 0 is the server and row 1 local output, as in build B. Their captions are hidden
            // strings that build C's own files do not use, so the rows stay without text here.
            targetDropDown.Ms3A(new List<string> { "", "" });
            targetDropDown.Fsku(localOnly ? 1 : 0);
            // Fsku may not raise the selection event when the index does not change, so the panel
            // is shown here as well.
            ShowTargetPanel();
            qhp5().Shown += OnDialogShown;
        }

        private void OnDialogShown(object sender, EventArgs e)
        {
            // The forced flag opens the dialog expanded once it is shown.
            if (forceExpanded)
            {
                Expand(true);
            }
        }

        protected override void ACsF()
        {
            newPrototypePanel = new LZi.cZy();
            localPanel = new pZS.bZM(uMwZ());
            MsDG(new IDisposable[] { newPrototypePanel, localPanel });
        }

        protected override void uCsc(Icq.SpecSettings configuration)
        {
            base.uCsc(configuration);
            publishSettings = (qca.fcu)configuration;
            localPanel.UMtj(publishSettings);
        }

        /// <summary>
        /// Builds fresh settings for the package that carry over only the output folder and the
        /// local copy (flag and folder) from the current ones.
        /// </summary>
        public override void ACRS()
        {
            string folder = publishSettings.Y0YM();
            bool localCopy = publishSettings.e0Y3();
            string localCopyFolder = publishSettings.f0YQ();
            qca.fcu settings = (qca.fcu)DHZ.nH4.Ilg(Client, Configuration.PackageId);
            settings.T0YP(folder);
            settings.Y0Y1(localCopy);
            settings.x0YG(localCopyFolder);
            Configuration = settings;
        }

        /// <summary>
        /// The settings that the dialog publishes.
        /// </summary>
        public qca.fcu PublishSettings
        {
            get { return publishSettings; }
        }

        /// <summary>
        /// The re-entry flag keeps a nested selection event, raised while the index is set, from
        /// switching the panels again.
        /// </summary>
        private void OnTargetChanged(object sender, tvx.evs e)
        {
            if (changingTarget)
            {
                return;
            }
            changingTarget = true;
            ShowTargetPanel();
            changingTarget = false;
        }

        private void ShowTargetPanel()
        {
            // Index 1 is always the local output entry.
            if (targetDropDown.sskJ() == 1)
            {
                aCsa(localPanel);
            }
            else
            {
                aCsa(newPrototypePanel);
            }
        }

        /// <summary>
        /// The publish type of the panel shown.
        /// </summary>
        public PublishType OMT2()
        {
            return ((QZc.OZB)SMwg()).hCsS();
        }

        public string WorkspaceName
        {
            get { return OMT2() == PublishType.Initial ? newPrototypePanel.WorkspaceName : null; }
        }

        public override void ECsi(object sender, h2J.VariableEventArgs e)
        {
            base.ECsi(sender, e);
            // Everything below runs only when the dialog closes with OK. Setting the value keeps
            // it open.
            if (qhp5().DialogResult != AxDialogResult.OK)
            {
                return;
            }
            if (OMT2() == PublishType.Initial)
            {
                Client.PCAU().DocumentSettings.PrototypeName = newPrototypePanel.KMtu();
            }
            if (global::MelsaVan.StringExtensions.IsNotEmpty(WorkspaceName))
            {
                Client.PCAU().DocumentSettings.WorkspaceName = WorkspaceName;
            }
            // The document settings above are committed before the document is flushed, so the
            // saved copy carries the new name and workspace.
            Client.CommitOuterObject(true);
            Client.PCAU().FlushPending();
            if (OMT2() == PublishType.Local && !ValidateLocalFolder())
            {
                e.Value = true;
            }
        }

        /// <summary>
        /// Trailing separators are removed, so "C:\out\proto\" becomes "C:\out\proto". A missing
        /// parent folder other than the default prototype folder is created only after the user
        /// agrees; a refusal or a failed create keeps the dialog open.
        /// </summary>
        private bool ValidateLocalFolder()
        {
            string folder = localPanel.kMtY().Trim().TrimEnd(new char[] { '\\', '/' });
            localPanel.yMt6(folder);
            if (folder.Length == 0)
            {
                return false;
            }
            string path = folder.Replace('/', '\\');
            int last = path.LastIndexOf('\\');
            // With no separator, or one only at position 0, the whole path is treated as the
            // parent.
            string parent = last <= 0 ? folder : folder.Substring(0, last);
            // Only a parent other than the default prototype folder asks first (as in build B).
            if (parent != DvI.Yv1.DefaultPrototypePath && !Directory.Exists(parent))
            {
                if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.IT1i(wxDc.FxDB.bJku(29820), new object[] { parent }), AppRuntime.AppHost.DefaultCaption))
                {
                    return false;
                }
            }
            if (!Directory.Exists(folder))
            {
                try
                {
                    Directory.CreateDirectory(folder);
                }
                catch (Exception)
                {
                    AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(29966), new object[] { folder }), null);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Shortens "folder/name" to maxWidth by dropping folder characters from the end one at a
        /// time. When the folder reaches 3 characters or fewer, the whole string is trimmed with a
        /// suffix instead. The marker that build B puts between a shortened folder and the name is
        /// a hidden string that build C's own files do not use, so it is left empty here.
        /// </summary>
        public static string VMTb(object name, object folder, double maxWidth, object font)
        {
            string str;
            if (global::MelsaVan.StringExtensions.IsNotEmpty((string)folder))
            {
                str = string.Concat((string)folder, wxDc.FxDB.bJku(29814), (string)name);
            }
            else
            {
                str = (string)name ?? "";
            }
            double width = GnV.JnP.AsDf(str, font, 10000d, true).Width;
            int num = 3;
            while (width > maxWidth)
            {
                if (((string)folder).Length <= num)
                {
                    return GnV.JnP.lsD5(str, maxWidth, font, true, true);
                }
                folder = ((string)folder).Remove(((string)folder).Length - 1).Trim();
                str = string.Concat((string)folder, "", (string)name);
                width = GnV.JnP.AsDf(str, font, 10000d, true).Width;
            }
            // A leading backslash is removed when the folder was empty.
            return str.TrimStart(new char[] { '\\' });
        }
    }
}
