/*
 * Builds one instance of each editor tool for a single editor and exposes them as read-only
 * fields; every tool is constructed with that same editor.
 */
namespace HSE
{
    public class EditorTools
    {
        public readonly iSc.ySB FirstTool;
        public readonly nSg.PSU SecondTool;
        public readonly OSi.xSy ThirdTool;
        public readonly XKs.eSz FourthTool;
        public readonly BRISANEX.ESp FifthTool;
        public readonly gMX.BMp SixthTool;
        public readonly WSo.DragConnectState SeventhTool;
        public readonly XSA.tSH RectangleTool;
        public readonly MST.iSG EighthTool;
        public readonly XSA.tSH EllipseTool;
        public readonly fS8.mSa NinthTool;
        public EditorTools(PM6.RMZ editor)
        {
            FirstTool = new iSc.ySB(editor);
            SecondTool = new nSg.PSU(editor);
            ThirdTool = new OSi.xSy(editor);
            FourthTool = new XKs.eSz(editor);
            FifthTool = new BRISANEX.ESp(editor);
            SixthTool = new gMX.BMp(editor);
            SeventhTool = new WSo.DragConnectState(editor);
            // The rectangle and ellipse tools share the type XSA.tSH and are both created through
            // its Fyqe factory, differing only in the Shape argument.
            RectangleTool = XSA.tSH.Fyqe(editor, Quaratia.Platform.Shape.Rectangle);
            EighthTool = new MST.iSG(editor);
            EllipseTool = XSA.tSH.Fyqe(editor, Quaratia.Platform.Shape.Ellipse);
            NinthTool = new fS8.mSa(editor);
        }
    }
}
