namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The members of the enable/disable widgets action that wait on lost pieces: the document
    /// version type (DocumentVersion) and its threshold (xIFS.aIsF), and the default-path hooks of
    /// the action base (AddDefaultPaths, GetInteractionElementHierarchy, PathsToAddToElementIds).
    /// </summary>
    public partial class IxEnableDisableWidgetsAction
    {
        protected override string GetPathsElementName(DocumentVersion a)
        {
            // Versions at or above the threshold use the newer resource key; older ones keep the
            // earlier key.
            return a >= xIFu.xIFS.aIsF ? "actionEnableDisableWidgetsOnWidgets1WidgetIs6Action" : "actionEnableDisableWidgetsOnWidgetsWidgetIs6Action";
        }

        protected override string GetInfosElementName(DocumentVersion a)
        {
            return a >= xIFu.xIFS.aIsF ? "actionEnableDisableWidgetsOnTarget" : "actionEnableDisableWidgetsTarget";
        }

        protected override void AddDefaultPaths()
        {
            foreach (CF6.oFZ i in IxDiagramObjectPathsAction.PathsToAddToElementIds(GetInteractionElementHierarchy()))
                AddPath(i);
        }
    }
}
