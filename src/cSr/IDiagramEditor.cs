using System;
using Quaratia.DocumentModel.Objects;
using Vector = global::Geometry.Vector2D;

namespace cSr
{
    /// <summary>
    /// The diagram editor as its interaction modes (DiagramMode and its subclasses) see it: the
    /// diagram, selection and view state they read, the edits they commit and the events they
    /// hook. PM6.RMZ is the editor that implements it.
    /// </summary>
    public interface IDiagramEditor
    {
        hdw.Xdn Client { get; }

        pJE.tJh Diagram { get; }

        hF7.SameContainerObjectList Selection { get; }

        bool RenderGuidesInBack { get; }

        bool ShowLocSizeTooltip { get; }

        event EventHandler Mywh;

        Vector GetOrigin();

        double BMAA();

        tn0.Vnt OMpT();

        Vector DMLM();

        Vector dMLn();

        Vector mMzT();

        Vector WMjv();

        void cMjs(Vector value);

        gxqi.Qxqy OMjx();

        gxqi.Qxqy aMjO();

        uSF.InteractionState cMjt();

        HSE.EditorTools xMjy();

        pJE.tJh GetActiveDiagram();

        DynamicPanel GetOpenDynamicPanel();

        DynamicPanel zMzx();

        Repeater GetOpenRepeater();

        YJv.oJ2 GetOpenContainerWidget();

        YJv.oJ2 FirstSelected();

        int SelectionCount();

        bool IsSelected(YJv.oJ2 item, bool deep = false, bool excludeDeepRoot = false);

        bool IsLargeSelection();

        bool IsEditable();

        bool GetShowFootnotes();

        bool GetOptionA();

        bool GetOptionB();

        bool nMLj();

        bool mMzW();

        bool wMAo();

        void SelectOnlyObject(YJv.oJ2 item, bool scrollIntoView = false, bool mapToLayer = true);

        void fM6k(YJv.oJ2 item);

        void eM6m(pJE.tJh diagram, Layer layer);

        bool mMUh(global::MelsaVanLib.Edits.CommandEditBase edit, bool getFocus = true);

        global::MelsaVanLib.Edits.CommandEditBase qMYv(YJv.oJ2 item);

        void EndEdit(bool commit = true);

        void iMny();

        void sMA8(bool value);

        void aMSj(EventArgs a);

        void GMSc(LSO.Zone captured);

        void JMSe(LSO.Zone captured);

        void QMnT(Vp0.Gpt a);

        void SMn0(Vp0.Gpt a);

        bool WMnv(Vp0.Gpt a);

        Disposables.DisposableAction XM6J();

        void hMzf(EventHandler a);

        void rMzL(EventHandler a);

        void AddHandlerThree(EventHandler a);

        void RemoveHandlerThree(EventHandler a);

        void AddHandlerFour(EventHandler a);

        void RemoveHandlerFour(EventHandler a);

        void RemoveHandlerOne(EventHandler a);

        // Called by jSW.ISD (the slice/crop mode) through DiagramMode.Editor; RMZ declares them.
        void HMzM(bxT8.rxTa cursor);

        Vector OMzs();

        void RMnU(bool splitColumns, bool splitRows);

        Vector TML0();

        Vector fML6();

        void xMnn(gxqi.Qxqy rect, bool preview = false, bool keepBounds = false);
    }
}
