namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The members of the enable/disable widgets action that wait on lost pieces: the document
    /// version threshold (xIFS.aIsF, build C's iNq.lN7.xTbo), and the
    /// default-path hooks of the action base (AddDefaultPaths, GetInteractionElementHierarchy,
    /// PathsToAddToElementIds).
    /// </summary>
    public partial class IxEnableDisableWidgetsAction
    {
        protected override string GetPathsElementName(fXY.SXF a)
        {
            // Versions at or above the threshold use the newer resource key; older ones keep the
            // earlier key.
            return a >= iNq.lN7.xTbo ? "actionEnableDisableWidgetsOnWidgets1WidgetIs6Action" : "actionEnableDisableWidgetsOnWidgetsWidgetIs6Action";
        }

        protected override string GetInfosElementName(fXY.SXF a)
        {
            return a >= iNq.lN7.xTbo ? "actionEnableDisableWidgetsOnTarget" : "actionEnableDisableWidgetsTarget";
        }

        protected override void AddDefaultPaths()
        {
            foreach (CF6.oFZ i in IxDiagramObjectPathsAction.PathsToAddToElementIds(GetInteractionElementHierarchy()))
                AddPath(i);
        }
    }
}
