/*
 * Wraps a document-model ListBox and exposes whether it allows multiple selection.
 */
namespace RPE.GeneratedCode.Forms
{
    public class ListBoxWidget : gVV.EVc
    {
        internal ListBoxWidget (Quaratia.DocumentModel.Objects.ListBox listBox):base(listBox)
        {

        }

        public bool IsMultiple()
        {
            // Reads Multiple from the underlying ListBox at every call.
            return this.f1D<Quaratia.DocumentModel.Objects.ListBox>().Multiple;
        }
    }
}
