/*
 * Exposes the delete-items action's item selection mode and rule as setter methods and read-only
 * flags, forwarding every call to IxAction together with the inherited Node. The three setters and
 * three flags pair up over the ItemSelectionType values This, Rule and Marked, and the rule text
 * and scope are stored and read back through the same Node.
 */
using Quaratia.DocumentModel.Interaction;

namespace Quaratia
{
    public class DeleteItemsFromDataSetProperty : UniqueFidelityAction<IxDeleteItemsFromDataSetAction>
    {
        public void SetSelectionTypeThis() {
            IxAction.SetSelectionType(Node, ItemSelectionType.This);
        }

        public void SetSelectionTypeRule() {
            IxAction.SetSelectionType(Node, ItemSelectionType.Rule);
        }

        public void SetSelectionTypeMarked() {
            IxAction.SetSelectionType(Node, ItemSelectionType.Marked);
        }

        public void SetRule(string text, ExpressionScope scope) {
            IxAction.SetRule(Node, text, scope);
        }

        public DeleteItemsFromDataSetProperty() {

        }

        /// <summary>
        /// Each flag reads the selection type from Node on every access; nothing is cached in this
        /// class.
        /// </summary>
        public bool IsInteractiveThis
        {
            get { return IxAction.GetSelectionType(Node) == ItemSelectionType.This; }
        }

        public bool IsInteractiveRule
        {
            get { return IxAction.GetSelectionType(Node) == ItemSelectionType.Rule; }
        }

        public bool IsInteractiveMarked
        {
            get { return IxAction.GetSelectionType(Node) == ItemSelectionType.Marked; }
        }

        public string InteractiveRuleText
        {
            get { return IxAction.GetRuleText(Node); }
        }

        public ExpressionScope InteractiveRuleScope
        {
            get { return IxAction.GetRuleScope(Node); }
        }

    }
}
