using System;

namespace Ppf
{
    /// <summary>
    /// A desktop client as the rest of the program sees it: its main window, document, project,
    /// editors, commands and controller. hdw.Xdn implements it.
    /// </summary>
    public interface opO
    {
        WXG.XX8 RCAD();
        qoX.Dop PCAU();
        VJc.ProjectDocument rCA5();
        pxsC.gxsT cCAx();
        pxsC.gxsT lCAh();
        uxCs.jxTz DCA6();
        FXl.YXr VCAy();
        kXC.dXT DCAW();
        AXa.EXu nCA0();
        eXO.XXt<AXa.EXu> hCAt();
        eXO.XXt<AXq.IX7> aCAn();
        pJE.tJh ICAd();
        object DiagramEditor { get; }
        doj.UoC DocumentSettings { get; }
        eXO.XXt<Ipz.apm> Components { get; }
        kxTi.KxTy Controller { get; }
        string RCAc();
        void CommitOuterObject(bool clearEditors = true);
        void ECA2();
        void OpenDocument(String filename, Boolean skipUpgradeWarning = false);
        void eCQ0(string keys);
        bool NCQo();
        void NCQB();
        void DCAH(Guid packageId, Guid itemId = default(Guid), Boolean skipCommit = false);
        void QCA8(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType type, bool showStartup = false);
        void eCAT(bool value);
        void UCAX();
        void sCAz(System.Collections.Generic.IEnumerable<Guid> designIds);
        void ShowContextMenu(mxTP.VxTl menu, global::Geometry.Vector2D location);
        void yCvh(EventHandler handler);
        void mCvd(EventHandler handler);
        void fCvl(EventHandler handler);
        void gCvO(EventHandler handler);
        void pCv3(EventHandler handler);
        void dCAI(EventHandler<L2v.n22> handler);
        void vCA9(EventHandler<L2v.n22> handler);
        event EventHandler Load;
        event EventHandler<h2J.VariableEventArgs> BeforeClose;
        event EventHandler Closed;
        string FCAa();
        bool gCAB();
        void pCv5(qoX.Dop document);
        void CloseClient();
        void FCAk(uXQ.IMasterCacheEntry pane);
        System.Threading.Tasks.Task FCA7();
        void bCAM(uXQ.IMasterCacheEntry a, L2v.n22 b = null);
        void Undo();
        void Redo();
        bool Cut();
        bool Copy();
        bool Paste();
        void SelectAll();
        void Delete();
    }
}
