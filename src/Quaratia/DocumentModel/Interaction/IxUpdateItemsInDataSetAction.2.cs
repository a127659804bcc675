namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The members of IxUpdateItemsInDataSetAction that wait on pieces the tree lacks: the on-load
    /// check IsOnLoadEvent, the ResourceLoader texts, and the DocumentVersion(s) and Constants of the
    /// broadcast and export names, whose build C twins are not known; the base declares neither
    /// GetDefaultBroadcastText nor GetExportTypeName.
    /// </summary>
    public partial class IxUpdateItemsInDataSetAction
    {
        public override string ModifyDisplayText(CF6.oFZ path, string eventTypeName)
        {
            // On-load events get a formatted name. Other events keep the name they were given.
            if (this.IsOnLoadEvent(path))
                return Common.ResourceLoader.GetStringStatic(ResourceKeys.UpdateItemsInDataSetAction_EventTypeFormat, eventTypeName);
            else
                return eventTypeName;
        }

        protected override string GetDefaultBroadcastText(Quaratia.DocumentModel.DocumentVersion version)
        {
            // Documents older than RepeaterDataSetVersion get the disabled broadcast text.
            if (version >= Quaratia.DocumentModel.DocumentVersions.RepeaterDataSetVersion)
            {
                return Interaction.Constants.UpdateVariableBroadcastText;
            }

            return Interaction.Constants.DisabledUpdateVariableBroadcastText;
        }

        protected override string GetExportTypeName(Quaratia.DocumentModel.DocumentVersion version)
        {
            // Older document versions export under the legacy type name.
            if (version >= Quaratia.DocumentModel.DocumentVersions.RepeaterDataSetVersion)
            {
                return Interaction.Constants.UpdateItemsInDataSetExportName;
            }

            return Interaction.Constants.LegacyUpdateItemsInDataSetExportName;
        }
    }
}
