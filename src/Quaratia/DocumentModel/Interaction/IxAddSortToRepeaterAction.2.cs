using System;
using System.Collections.Generic;
using lLQ0;
using Quaratia.Localization;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The half that needs what the tree lacks: the path's display name (oFZ.C0Jv), the base's
    /// out half (GetInfoText of an entry, the path/info element names, LoadVersion), the legacy
    /// label registry (MultiKeyDictionary) and the version constant xIFS.aIsF, whose build C
    /// twin is not known (A's xIFS.rIst is ProjectVersions.RepeaterActionConversion).
    /// </summary>
    public partial class IxAddSortToRepeaterAction
    {
        protected override string GetInfoText(KeyValuePair<CF6.oFZ, AddSortToRepeaterInfo> kvp)
        {
            return Localizer.Format(ELQe.ULf1(340100), kvp.Value.GetText(), kvp.Key.C0Jv());
        }

        protected override string GetPathsElementName(fXY.SXF ver)
        {
            return ELQe.ULf1(340176);
        }

        protected override string GetInfosElementName(fXY.SXF ver)
        {
            return ELQe.ULf1(340734);
        }

        /// <summary>
        /// Registers each widget's legacy sort label against its current label so older references
        /// can be translated.
        /// </summary>
        public void ConvertLegacy(MultiKeyDictionary<Guid, Guid, string> translator)
        {
            // Documents loaded at or after RepeaterActionConversion are skipped; only earlier ones carry legacy
            // labels.
            if (LmsG() >= ProjectVersions.RepeaterActionConversion)
            {
                return;
            }

            foreach (var pair in PathsInfoMap)
            {
                // Widgets without a legacy label have nothing to translate.
                if (!string.IsNullOrEmpty(pair.Value.LegacyLabel))
                {
                    translator.Register(GetActualPath(pair.Key).d0J3(), AddSortToRepeaterInfo.TypeGuid, pair.Value.LegacyLabel, pair.Value.Label);
                }
            }
        }

        protected override fXY.SXF LoadVersion => xIFS.aIsF;
    }
}
