/*
 * Exposes a remove-filter-from-repeater action for editing. Each getter and setter casts
 * base.Action and forwards the call with VylF() as its first argument. wC63 refreshes the info
 * text before running the base step, and the YCq.nC7 members just reroute to the public accessors.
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
    public class RemoveFilterActionModel : xTK.vTS, YCq.nC7
    {
        /// <summary>
        /// The cast throws InvalidCastException if base.Action is another action type.
        /// </summary>
        public IxRemoveFilterFromRepeaterAction GetRepeaterAction() => (IxRemoveFilterFromRepeaterAction)base.Action;
        protected override void wC63()
        {
            string infoText = qylq();
            string name = GetRepeaterAction().GetInfoText(VylF());
            // An empty name leaves the qylq() text as it is; only a non-empty name gets the extra
            // looked-up text appended before both reach Ryl4.
            if (name.Length > 0)
            {
                infoText += hVv.VV2.DT1g(wxDc.FxDB.bJku(93126));
            }
            Ryl4(infoText, name);
            base.wC63();
        }
        public bool GetRemoveAll() => GetRepeaterAction().GetRemoveAll(VylF());
        public void SetRemoveAll(bool value) { GetRepeaterAction().SetRemoveAll(VylF(), value); }
        public string GetFilterToRemove() => GetRepeaterAction().GetFilterToRemove(VylF());
        public void SetFilterToRemove(string value) { GetRepeaterAction().SetFilterToRemove(VylF(), value); }

        internal IEnumerable<string> GetFilterLabels()
        {
            // Distinct keeps first-seen order, so labels A, B, A give A, B. The query is deferred
            // and runs again on each enumeration.
            return this.fhsX<AddFilterToRepeaterInfo>().Select(info => info.Label).Distinct().Select(label => label);
        }

        // YCq.nC7 is how Lir.NamedItemScopeEditor (on page Ci1.fi5) reads and writes this model:
        // the default target is "remove all", the named one is the filter to remove.
        IEnumerable<string> YCq.nC7.Chu5() => GetFilterLabels();
        bool YCq.nC7.ghuN() => GetRemoveAll();
        void YCq.nC7.ChuS(bool value) => SetRemoveAll(value);
        string YCq.nC7.EhuU() => GetFilterToRemove();
        void YCq.nC7.WhuY(string value) => SetFilterToRemove(value);
    }
}
