/*
 * Shows a single underlined link that opens a settings dialog for the layout action's data.
 * Clicking it passes the data's site, settings, owner object and diagram object to the dialog, and
 * on OK the dialog's data is applied back and the view refreshed.
 */
namespace MelsaVan.Code.Pages.Binding_Editing
{
    using global::Quaratia.Platform;
    using global::Quaratia.Localization;
    using ClickEventArgs = global::C20.a2t;

    public class Responsive_Layout_Editor : ActionEditorBase<LayoutActionData>
    {
        private readonly EditorContext context;

        public Responsive_Layout_Editor(EditorContext context)
        {
            this.context = context;
            LinkButton editButton = new LinkButton();
            editButton.Text = Localizer.Translate(EncodedStrings.Get(91960));
            editButton.Underline = true;
            editButton.AutoSize = true;
            editButton.Click += OnEditClicked;
            Content = editButton;
        }

        protected override void UpdateControls()
        {
            RefreshView();
        }

        private void RefreshView()
        {
        }

        private void OnEditClicked(object sender, ClickEventArgs e)
        {
            SettingsDialog dialog = new SettingsDialog(GetData().GetSite(), context, Localizer.Translate(EncodedStrings.Get(183860)), GetData().GetSettings(), GetData().GetOwner().ThisObject, GetData().DiagramObject);
            // The dialog's footer is hidden.
            dialog.GetFooter().SetVisible(false);
            if (dialog.ShowDialog() == AxDialogResult.OK)
            {
                GetData().ApplySettings(dialog.Data);
                RefreshView();
            }
            // The dialog is disposed whether it was confirmed or cancelled.
            dialog.Dispose();
        }
    }
}
