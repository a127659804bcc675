/*
 * Interaction-map node that hosts a RegionActionEditor for a region action, with a translated
 * title.
 */
namespace MelsaVan.Code.Widgets.InteractionMap
{
    using global::Quaratia.DocumentModel.Interaction;
    using global::Quaratia.Localization;

    public class RegionInteractionMapNode : ActionEditorHost<RegionActionData>
    {
        public RegionInteractionMapNode(ActionOwner owner, IxAction action, EditorContext context) : base(owner, action, context)
        {
            SetTitle(Localizer.Translate(EncodedStrings.Get(183904)));
        }

        protected override ActionEditorBase<RegionActionData> CreateEditor(EditorContext context)
        {
            RegionActionEditor editor = new RegionActionEditor();
            // Each new editor gets the host action's data, which must be RegionActionData or the
            // cast throws.
            editor.SetData((RegionActionData)GetAction().GetData());
            return editor;
        }
    }
}
