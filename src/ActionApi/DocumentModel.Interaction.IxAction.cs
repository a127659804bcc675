/*
 * Wraps an interaction action model object and reports its type name.
 */
namespace ActionApi
{
    public class ActionItem : qrw.urW
    {
        private readonly CaseApi.CaseItem parentCase;
        internal string GetTypeName() => sgZ<Quaratia.DocumentModel.Interaction.IxAction>().TypeName;
    }
}
