using Quaratia.DocumentModel.Expressions;
using lLQ0;
using System.Collections.Generic;
using System;

#nullable enable

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The half that needs what the tree lacks: the path's display name (oFZ.C0Jv), the base's
    /// out half (GetInfoText of an entry, the path/info element names), the legacy label
    /// registry (MultiKeyDictionary) and the version constant xIFS.aIsF, whose build C twin is
    /// not known (A's xIFS.rIst is ProjectVersions.RepeaterActionConversion).
    /// </summary>
    public partial class IxAddFilterToRepeaterAction
    {
        protected override string GetInfoText(KeyValuePair<CF6.oFZ, AddFilterToRepeaterInfo> kvp) => string.Format(ELQe.ULf1(340100), kvp.Value.GetText(null), kvp.Key.C0Jv());

        /// <summary>
        /// Documents at or above version xIFS.aIsF use the newer key; older ones keep the earlier
        /// key.
        /// </summary>
        protected override string GetPathsElementName(fXY.SXF v) => v >= xIFS.aIsF ? ELQe.ULf1(340176) : ELQe.ULf1(340144);

        protected override string GetInfosElementName(fXY.SXF v) => v >= xIFS.aIsF ? ELQe.ULf1(340242) : ELQe.ULf1(340206);

        public void ConvertLegacy(MultiKeyDictionary<Guid, Guid, string> lookup)
        {
            // Legacy labels are registered only for documents from editors older than RepeaterActionConversion;
            // newer documents return without touching the lookup.
            if (LmsG() >= ProjectVersions.RepeaterActionConversion) return;
            foreach (var pair in PathsInfoMap)
            {
                var id = pair.Key;
                var info = pair.Value;
                // RegisterRepeaterScope runs before the legacy label is read, so LegacyLabel and Label reflect
                // the current data set and query names.
                info.RegisterRepeaterScope(DataSet, GetTargetDataSet(id));
                if (!string.IsNullOrEmpty(info.LegacyLabel))
                {
                    // Keyed by the repeater's widget id, as the sort action does.
                    lookup.Register(GetActualPath(id).d0J3(), AddFilterToRepeaterInfo.AddedFilterId, info.LegacyLabel!, info.Label);
                }
            }
        }
    }
}
