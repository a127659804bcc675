/*
 * Edits an add-items action by its selection type (This, All or Rule), plus the rule's literal
 * text and scope, all forwarded through ntp7() with VylF() first.
 */
using Newtonsoft.Json;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Models.Interactions.WindowsAndPanels
{
    public class AddItemActionModel : YG1.kGg<IxModifyDataSetEditItemsAction>
    {
        /// <summary>
        /// Each Is* check reads the type afresh and compares it with one value, so at most one is
        /// true, and a type outside these three makes all of them false.
        /// </summary>
        public bool IsAddThis() => ntp7().GetSelectionType(VylF()) == ItemSelectionType.This;
        public bool IsAddAll() => ntp7().GetSelectionType(VylF()) == ItemSelectionType.All;
        public bool IsAddRule() => ntp7().GetSelectionType(VylF()) == ItemSelectionType.Rule;
        public string GetLiteralText() => ntp7().GetRuleText(VylF());
        public lFX.aFp GetLiteralScope() => ntp7().GetRuleScope(VylF());
        public void SetAddThis() { ntp7().SetSelectionType(VylF(), ItemSelectionType.This); }
        public void SetAddAll() { ntp7().SetSelectionType(VylF(), ItemSelectionType.All); }
        public void SetAddRule() { ntp7().SetSelectionType(VylF(), ItemSelectionType.Rule); }
        public void SetLiteral(string literalText, lFX.aFp scope) { ntp7().SetRule(VylF(), literalText, scope); }
    }
}
