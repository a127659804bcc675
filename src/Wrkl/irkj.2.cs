using DrkD;

namespace Wrkl
{
    /// <summary>
    /// The file, print, tab, edit, team, publish and help commands. Each one is built once by the
    /// command set (its name and texts come through the string decoder) and stored here, so callers
    /// get the same command object on every read and can compare commands by reference.
    /// </summary>
    public partial class irkj
    {
        public irkI FileNew { get; private set; }
        public irkI FileNewWidgetLibrary { get; private set; }
        public irkI FileOpen { get; private set; }
        public irkI FileRecent { get; private set; }
        public irkI FileClearRecent { get; private set; }
        public irkI FileSave { get; private set; }
        public irkI FileSaveAs { get; private set; }
        public irkI FileAutoSave { get; private set; }
        public irkI FileRecover { get; private set; }
        public irkI FileImport { get; private set; }
        public irkI FileConvertToCurrentVersion { get; private set; }
        public irkI FileNewTeamProject { get; private set; }
        public irkI FileNewTeamLibrary { get; private set; }
        public irkI FileGetTeamProject { get; private set; }
        public irkI FileExportTeamProject { get; private set; }
        public irkI PrintSetup { get; private set; }
        public irkI PrintOuterObject { get; private set; }
        public irkI PrintDocument { get; private set; }
        public irkI ExportToImageOuterObject { get; private set; }
        public irkI ExportToImageDocument { get; private set; }
        public irkI Preferences { get; private set; }
        public irkI FileExit { get; private set; }
        public irkI OpenDocument { get; private set; }
        public irkI SyncOuterObject { get; private set; }
        public irkI UpdateEditors { get; private set; }
        public irkI CloseOuterObject { get; private set; }
        public irkI CloseAllTabs { get; private set; }
        public irkI NextOuterObject { get; private set; }
        public irkI PreviousOuterObject { get; private set; }
        public irkI NextOuterObjectVisibleOrder { get; private set; }
        public irkI PreviousOuterObjectVisibleOrder { get; private set; }

        public irkI Undo { get; private set; }
        public irkI Redo { get; private set; }
        public irkI Cut { get; private set; }
        public irkI Copy { get; private set; }
        public irkI Paste { get; private set; }
        public irkI Find { get; private set; }
        public irkI Replace { get; private set; }
        public irkI SelectAll { get; private set; }
        public irkI Delete { get; private set; }
        public irkI SpellCheck { get; private set; }

        public irkI TeamProjectManager { get; private set; }
        public irkI AddTeamProject { get; private set; }
        public irkI GetTeamProject { get; private set; }
        public irkI UpdateTeamProject { get; private set; }
        public irkI CommitTeamProject { get; private set; }
        public irkI CheckOutTeamProject { get; private set; }
        public irkI CheckInTeamProject { get; private set; }
        public irkI UndoCheckOutTeamProject { get; private set; }
        public irkI UpdateOuterObject { get; private set; }
        public irkI CommitOuterObject { get; private set; }
        public irkI CheckOutOuterObject { get; private set; }
        public irkI CheckInOuterObject { get; private set; }
        public irkI UndoCheckOutOuterObject { get; private set; }
        public irkI TeamGetHistoryBrowser { get; private set; }
        public irkI TeamInviteUsers { get; private set; }
        public irkI TeamRepointProject { get; private set; }

        public irkI PreviewPrototype { get; private set; }
        public irkI Prototype { get; private set; }
        public irkI PrototypeOnePage { get; private set; }
        public irkI Specification { get; private set; }
        public irkI ValdeRo { get; private set; }
        public irkI PublishOptions { get; private set; }
        public irkI SignInValdeRo { get; private set; }
        public irkI SignInQuaratiaOptions { get; private set; }

        public irkI Help { get; private set; }
        public irkI Search { get; private set; }
        public irkI Forum { get; private set; }
        public irkI SubmitFeedback { get; private set; }
        public irkI StartDialog { get; private set; }
        public irkI ManageLicenseKey { get; private set; }
        public irkI StartEnterpriseTrial { get; private set; }
        public irkI CheckForUpdate { get; private set; }
        public irkI ThanksDialog { get; private set; }
        public irkI AboutUbiquity { get; private set; }
        public irkI ManageServers { get; private set; }
    }
}
