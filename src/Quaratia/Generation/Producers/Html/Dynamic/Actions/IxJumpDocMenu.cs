/*
 * Builds the menu widget for the jump option by creating an IxJumpUIMenu and giving it the
 * selector's current item.
 */
using Quaratia.DocumentModel.Text;
using Quaratia.Generation.App;
using Quaratia.Generation.Descriptors;
using Quaratia.Generation.Producers.Html.Dynamic.Base;
using Quaratia.Generation.Producers.Html.Rendering;

namespace Quaratia.Generation.Producers.Html.Dynamic.Actions
{
    public class IxJumpDocMenu : BaseMenuStateOption<ContentItemText>
    {
        protected override BaseWidget<ContentItemText> CreateWidget(ClientContext client)
        {
            IxJumpUIMenu widget = new IxJumpUIMenu();
            // The selected item must be a ContentItemText; a selected item of any other type makes
            // this cast throw.
            widget.SetItem((ContentItemText)Selector.SelectedItem);
            return widget;
        }
    }
}
