/*
 * Supplies an annotation field whose editor is a HUt6.lUtR control sized RegularDoubleTall; the
 * header, details panel and Value handling all come from AnnotationField.
 */
namespace AnnotationEditor.ControlFields
{
    public class DoubleTallAnnotationField : Fields.AnnotationField
    {
        public DoubleTallAnnotationField(string head) : base(head)
        {
        }
        protected override XOFN.YOFg CreateEditor()
        {
            HUt6.lUtR control = new HUt6.lUtR();
            control.TUdG(Quaratia.Platform.ControlSize.RegularDoubleTall);
            control.MUdt(true);
            control.xUdo(10.0);
            return control;
        }
    }
}
