/*
 * Exposes and changes the item-selection mode of an IxDeleteItemsFromDataSetAction. Each member
 * forwards to the object returned by ntp7() and passes VylF() as the target, so all reads and
 * writes go through that one backing object and this class holds no fields of its own.
 */
using Quaratia.DocumentModel.Interaction;

namespace BTL
{
    public class XTj : YG1.kGg<IxDeleteItemsFromDataSetAction> {
        public bool IsThisSelection {
            get {
                // Each flag re-reads the selection type on every access, so a change made through
                // SelectThis, SelectRule or SelectMarked shows up at once.
                return ntp7().GetSelectionType(VylF()) == ItemSelectionType.This;
            }
        }
        public bool IsRuleSelection {
            get {
                return ntp7().GetSelectionType(VylF()) == ItemSelectionType.Rule;
            }
        }
        public bool IsMarkedSelection {
            get {
                return ntp7().GetSelectionType(VylF()) == ItemSelectionType.Marked;
            }
        }
        public string RuleText {
            get {
                return ntp7().GetRuleText(VylF());
            }
        }
        public lFX.aFp RuleScope {
            get {
                return ntp7().GetRuleScope(VylF());
            }
        }
        public void SelectThis() {
            ntp7().SetSelectionType(VylF(), ItemSelectionType.This);
        }
        public void SelectRule() {
            ntp7().SetSelectionType(VylF(), ItemSelectionType.Rule);
        }
        public void SelectMarked() {
            ntp7().SetSelectionType(VylF(), ItemSelectionType.Marked);
        }
        /// <summary>
        /// This method makes no SetSelectionType call of its own; the text and scope it stores are
        /// read back through RuleText and RuleScope.
        /// </summary>
        public void SetRule(string rule, lFX.aFp scope) {
            ntp7().SetRule(VylF(), rule, scope);
        }
        public XTj() {
            VxDz.txDm.oWct5B();
        }
    }
}
