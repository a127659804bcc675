/*
 * An empty subclass; all its behaviour comes from its generic base.
 */
namespace FgYs
{
    public class IxModifyDataSetEditItemsAction : lgGt.UgGG<Quaratia.DocumentModel.Interaction.IxModifyDataSetEditItemsAction, Quaratia.DocumentModel.Interaction.ModifyEditItemsInfo>
    {
    }
}
