using System.Collections.Generic;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The half that needs what the tree lacks: the info's data set name (GetDataSetName), the
    /// case name overrides and their strings, the document version constants (Instinct4Version)
    /// and the info's load hooks (EdgeCaseHooks, FiddleRowSelectors, Version).
    /// </summary>
    public partial class IxDeleteItemsFromDataSetAction
    {
        /// <summary>
        /// The data set name is looked up with a null argument here, and the key's display name
        /// names the target widget.
        /// </summary>
        protected override string GetInfoText(KeyValuePair<DiagramObjectPath, DeleteItemsFromDataSetInfo> kvp)
        {
            return Strings.DeleteItemsFromDataSetDescription(kvp.Value.GetDataSetName(null), kvp.Key.C0Jv());
        }

        protected override string GetCaseName(VersionNumber version)
        {
            return LocalizableStrings.AddRowCaseName;
        }

        protected override string GetCaseNameIdentifier(VersionNumber version)
        {
            return Instinct4LocalizableStrings.AddRowCaseNameId;
        }

        protected override fXY.SXF LoadVersion
        {
            get { return Instinct4Version.V61; }
        }
    }

    public partial class DeleteItemsFromDataSetInfo
    {
        /// <summary>
        /// Row selectors are only adjusted for data saved at version V10 or later; older data keeps
        /// what the hooks leave.
        /// </summary>
        public override void Load()
        {
            EdgeCaseHooks();
            if (LmsG() >= Instinct4Version.V10)
                FiddleRowSelectors();
        }
    }
}
