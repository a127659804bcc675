using System.Collections.Generic;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The half that needs what the tree lacks: the strings of the paths and infos element names,
    /// the document version constants (Instinct4Version) and the info's load hooks (EdgeCaseHooks,
    /// FiddleRowSelectors, Version); no base in any build declares an info Load(). The entry text
    /// reads the info's GetText(null) (the readable GetDataSetName, which no build holds).
    /// </summary>
    public partial class IxDeleteItemsFromDataSetAction
    {
        /// <summary>
        /// The info's own text (its row selection, read with a null path as the sibling data set
        /// actions do) and the key's display name, which names the target widget.
        /// </summary>
        protected override string GetInfoText(KeyValuePair<DiagramObjectPath, DeleteItemsFromDataSetInfo> kvp)
        {
            return Strings.DeleteItemsFromDataSetDescription(kvp.Value.GetText(null), kvp.Key.C0Jv());
        }

        /// <summary>
        /// The paths element name (build C's GetPathsElementName, the readable GetCaseName; the
        /// sibling path/info actions override this pair of version-taking names next to
        /// LoadVersion the same way).
        /// </summary>
        protected override string GetPathsElementName(fXY.SXF version)
        {
            return LocalizableStrings.AddRowCaseName;
        }

        /// <summary>The infos element name (build C's GetInfosElementName, the readable GetCaseNameIdentifier).</summary>
        protected override string GetInfosElementName(fXY.SXF version)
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
