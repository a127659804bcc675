using System;

namespace doC
{
    /// <summary>
    /// A desktop client as the rest of build B sees it: its main window, file, design document,
    /// commands, controller, editors and panes. iej.eew implements it (build C: Ppf.opO).
    /// </summary>
    public interface coO
    {
        event EventHandler Load;
        event EventHandler<f5i.F5X> BeforeClose;
        event EventHandler Closed;
        event EventHandler<t5F.d51> MF30;
        object CF3A();
        gD8.eDa MF3x();
        CRD.DesignDocument bF35();
        Wrkl.irkj KF3R();
        brkM.Lrks Controller { get; }
        object DiagramEditor { get; }
        Quaratia.Core.Document DocumentSettings { get; }
        MryA.pryg sFYo();
        mRL.NRt SFY9();
        pJN.kJe LF3U();
        BNr.nNy jF3w();
        INV.hNK mF3E();
        TJO.IndexedList<BJx.qJb> hF34();
        TJO.IndexedList<qJV.qJK> hF3f();
        string RF3W();
        string iF3H();
        bool hFYJ();
        bool oF3m();
        void BF3d();
        void DF3s();
        void CloseClient();
        void CommitOuterObject(bool clearEditors = true);
        void hFYu(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType type, bool showStartup = false);
        void qFK5(gD8.eDa file);
        void uFYD(Guid packageId, Guid objectId = default(Guid), bool skipCommit = false);
        void vF3i(pJN.kJe pane, t5F.d51 e);
        void UFYC(BNr.nNy pane);
        void kFYw(string url);
        /// <summary>
        /// Opens the file at filename; when skipUpgradeWarning is true the warning for older
        /// documents is not shown.
        /// </summary>
        void OpenDocument(string filename, bool skipUpgradeWarning = false);
        /// <summary>Generates the prototype of the open document.</summary>
        System.Threading.Tasks.Task VF3v();
        void ShowContextMenu(urkG.hrkq menu, irxv.srxh location);
        void pF31(EventHandler handler);
        void MFK2(EventHandler handler);
        void Undo();
        void Redo();
        bool Cut();
        bool Copy();
        bool Paste();
        void Delete();
        void SelectAll();
    }
}
