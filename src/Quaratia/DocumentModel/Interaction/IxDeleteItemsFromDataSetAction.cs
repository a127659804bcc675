using System;
using System.Collections.Generic;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Action that deletes rows from a repeater's data set, keeping one info per target path.
    /// </summary>
    public class IxDeleteItemsFromDataSetAction : DataSetActionWithRowSelection<DeleteItemsFromDataSetInfo>
    {
        public IxDeleteItemsFromDataSetAction(gzw.qzn page) : base(page)
        {
        }

        public IxDeleteItemsFromDataSetAction(gzw.qzn page, Guid id) : base(page, id)
        {
        }

        /// <summary>
        /// Deleting rows changes the repeater's contents, so the repeater always has to refresh
        /// after this action.
        /// </summary>
        public override bool CausesRepeaterRefresh => true;
        protected override IEnumerable<string> SectionNames
        {
            get
            {
                yield return LocalizableStrings.SectionNames1;
            }
        }

        /// <summary>
        /// The data set name is looked up with a null argument here, and the key's display name
        /// names the target widget.
        /// </summary>
        protected override string GetDescription(KeyValuePair<DiagramObjectPath, DeleteItemsFromDataSetInfo> kvp)
        {
            return LocalizableStrings.DeleteItemsFromDataSetDescription(kvp.Value.GetDataSetName(null), kvp.Key.C0Jv());
        }

        public override string TypeName
        {
            get { return Instinct4LocalizableStrings.IxDeleteItemsFromDataSetAction_TypeName; }
        }

        /// <summary>
        /// The path argument is unused, so every new info starts out the same and targets only the
        /// current item.
        /// </summary>
        protected override DeleteItemsFromDataSetInfo CreateInfo(DiagramObjectPath d)
        {
            return new DeleteItemsFromDataSetInfo(Vmsi());
        }

        protected override string GetCaseName(VersionNumber version)
        {
            return LocalizableStrings.AddRowCaseName;
        }

        protected override string GetCaseNameIdentifier(VersionNumber version)
        {
            return Instinct4LocalizableStrings.AddRowCaseNameId;
        }

        protected override VersionNumber LoadVersion
        {
            get { return Instinct4Version.V61; }
        }
    }

    public class DeleteItemsFromDataSetInfo : DataSetInfoWithRowSelection
    {
        public DeleteItemsFromDataSetInfo(gzw.qzn page) : base(page)
        {
            SelectionType = ItemSelectionType.This;
        }

        public DeleteItemsFromDataSetInfo(gzw.qzn page, Guid itemId) : base(page, itemId)
        {
        }

        public override string TypeName => Instinct4LocalizableStrings.DeleteItemsFromDataSetInfo_TypeName;

        /// <summary>
        /// Row selectors are only adjusted for data saved at version V10 or later; older data keeps
        /// what the hooks leave.
        /// </summary>
        public override void Load()
        {
            EdgeCaseHooks();
            if (Version >= Instinct4Version.V10)
                FiddleRowSelectors();
        }
    }
}
