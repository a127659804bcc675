/*
 * Edits an items-per-page action through the object ntp7() returns, always passing VylF() first.
 * The count is set as a literal text plus scope, as a no-limit flag, or by a reset to default.
 */
using Newtonsoft.Json;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Models.Interactions.Repeaters
{
    public class SetItemsPerPageActionModel : YG1.kGg<IxSetItemsPerRepeaterPageAction>
    {
        public bool GetNoLimit() => ntp7().GetNoLimit(VylF());
        public void SetNoLimit(bool value) { ntp7().SetNoLimit(VylF(), value); }

        public string GetItemsPerPageText() => ntp7().GetItemsPerPage(VylF());
        /// <summary>
        /// Returns only the scope of the stored literal; the literal's text comes from
        /// GetItemsPerPageText.
        /// </summary>
        public lFX.aFp GetItemsPerPage() => ntp7().GetStringLiteral(VylF()).Scope;
        public void SetItemsPerPage(string literalText, lFX.aFp scope)
        {
            ntp7().SetItemsPerPage(VylF(), literalText, scope);
        }
        public void SetItemsPerPageDefault() { ntp7().SetItemsPerPageToDefault(VylF()); }
    }
}
