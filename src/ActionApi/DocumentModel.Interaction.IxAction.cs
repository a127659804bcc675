/*
 * Wraps an interaction action together with the CaseItem it belongs to, and exposes the action's
 * type name internally.
 */
namespace ActionApi
{
    public class ActionItem : H17.i1k
    {
        private readonly CaseApi.CaseItem parentCase;

        internal ActionItem(Quaratia.DocumentModel.Interaction.IxAction ixAction, CaseApi.CaseItem parentCase) : base(ixAction)
        {
            this.parentCase = parentCase;
        }

        internal string GetTypeName() => f1D<Quaratia.DocumentModel.Interaction.IxAction>().TypeName;
    }
}
