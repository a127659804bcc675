/*
 * List box item that gives each SelectableObject a small XOw toggler with ellipsis trimming and,
 * on click, copies the toggler's Selected state to the object WL9 maps it to.
 */
using System;

using Quaratia.Platform;
using CKx;
using jryD;
using LOj;

namespace RuleItems
{
    public class OperationRuleListBoxItem : SKK<XOw, SelectableObject> {
        public OperationRuleListBoxItem(double startValue = 0) : base(7, 7, startValue) { }
        protected override XOw RFrC(SelectableObject control) {
            XOw toggler = new XOw(control);
            toggler.Aqvp(ControlSize.Small);
            toggler.fqvU(AxStringTrimming.EllipsisCharacter);
            toggler.eqvX(new EventHandler(OnCheckBoxClick));
            return toggler;
        }


        void OnCheckBoxClick(object sender, EventArgs e) {
            var rule = (XOw)sender;
            var wgt = WL9[rule];
            // When WL9 gives null for this toggler, the click changes nothing.
            if (wgt != null) {
                wgt.Selected = rule.Selected; 
            }
        }
        /// <summary>
        /// Hands eqvB the same handler RFrC registered through eqvX.
        /// </summary>
        protected override void fFrg(XOw toggler) {
            toggler.eqvB(new EventHandler(OnCheckBoxClick));
        }
    }
}
