/*
 * Follows the same pattern as the filter model, but for removing sorts. Its accessors cast
 * base.Action to the sort action and pass VylF() first. wC63 builds the info text from qylq() and
 * the action's case label. Label reads and writes the action's label, which the interface comment
 * names as the editor's target.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Models.Interactions.Repeaters
{
    public class RemoveSortActionModel : xTK.vTS, dCa.oCu
    {
        public IxRemoveSortFromRepeaterAction GetRepeaterAction() => (IxRemoveSortFromRepeaterAction)base.Action;
        protected override void wC63()
        {
            string infoText = qylq();
            string repeater = GetRepeaterAction().GetCaseLabel(VylF());
            // The appended text uses the same lookup key as the filter model and is added only
            // when the case label is non-empty.
            if (repeater.Length > 0)
            {
                infoText += hVv.VV2.DT1g(wxDc.FxDB.bJku(93126));
            }
            Ryl4(infoText, repeater);
            base.wC63();
        }

        public IEnumerable<string> GetSortLabels()
        {
            // Duplicate labels collapse to their first occurrence, and order is kept.
            return this.fhsX<AddSortToRepeaterInfo>().Select(info => info.Label).Distinct().Select(label => label);
        }

        public bool GetRemoveAll() => GetRepeaterAction().GetRemoveAll(VylF());
        public void SetRemoveAll(bool value) { GetRepeaterAction().SetRemoveAll(VylF(), value); }

        // dCa.oCu is how xi3.LabeledItemScopeEditor (on page DiP.pil) reads and writes this model:
        // the default target is "remove all", the labelled one is the sort to remove (Label).
        IEnumerable<string> dCa.oCu.Thur() => GetSortLabels();
        bool dCa.oCu.BhuA() => GetRemoveAll();
        void dCa.oCu.Dhuj(bool value) => SetRemoveAll(value);

        public string Label
        {
            get { return GetRepeaterAction().GetLabel(VylF()); }
            set { GetRepeaterAction().SetLabel(VylF(), value); }
        }
    }
}
