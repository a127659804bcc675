/*
 * Wraps a document-model Checkbox as a text widget and exposes its selected state.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace RPE.GeneratedCode.Controls
{
    public class CheckboxWidget : DIY.TextWidget
    {
        internal CheckboxWidget (Quaratia.DocumentModel.Objects.Checkbox checkbox):base(checkbox)
        {

        }

/// <summary>
/// Reads Selected from the Checkbox that f1D returns, at every call, so nothing is cached.
/// </summary>
public bool IsSelected()
{
return this.f1D<Quaratia.DocumentModel.Objects.Checkbox>().Selected;
}
    }
}
