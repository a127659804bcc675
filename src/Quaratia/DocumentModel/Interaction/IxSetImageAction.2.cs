using Quaratia.Localization;
using DiagramObjectPath = global::CF6.oFZ;
namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The members of the set image action that wait on lost pieces of the action base: the
    /// unknown-value test (IsValueUnknown) and the path depth hooks (PathDepth,
    /// GetPathLevelWarning, GetPanelPathInfo).
    /// </summary>
    public partial class IxSetImageAction
    {
        public override string ModifyDisplayText(DiagramObjectPath path, string info)
        {
            // Paths whose value is unknown get the warning wrapped around the info text; other
            // paths return the info unchanged.
            if (IsValueUnknown(path))
            {
                return Localizer.TranslateFormat("Interaction_SetImagePOWarning", info);
            }
            return info;
        }

        protected override string GetPathLevelWarning(PathDepth depth)
        {
            // Depends on the PathDepth ordering: NestedMaster and every deeper level get the
            // child-page message.
            if (depth >= PathDepth.NestedMaster)
            {
                return "Interaction_SetImage_ChooseChildPage";
            }
            return "Interaction_SetImage_Warning";
        }

        protected override string GetPanelPathInfo(PathDepth depth)
        {
            // Uses the same NestedMaster threshold as GetPathLevelWarning, so the warning and the
            // panel info switch at the same depth.
            if (depth >= PathDepth.NestedMaster)
            {
                return "Choose this to set the image of a master in a nested page.";
            }
            return "Choose this to set the image of all widgets in the dynamic panel.";
        }
    }
}
