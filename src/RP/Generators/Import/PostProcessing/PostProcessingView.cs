/*
 * Builds an import-wizard step where the user picks post-processing options from a checkable list,
 * under a select-all checkbox. Two flags keep the checkbox and the list from feeding changes back
 * into each other. ApplySelection hands the checked items to the import controller.
 */
using Quaratia.Client.Import;
using Quaratia.Platform;
using Quaratia.Localization;
using RP.UI.Bindings;
using RP.UI.Views;
using RP.UI.Views.Inspectors;
using RP.UI.Views.Layout;
using System;
using V0H;

namespace RP.Generators.Import.PostProcessing {
	public class PostProcessingView : ImportDialog, IExportInspector {
		private CheckboxLabel selectAllCheckbox;
		private ListView postProcessingList;
		private bool updatingCheckbox;
		private bool togglingAll;
		private readonly IImportController controller;
		public PostProcessingView(IImportController importController) {
			// The three grid rows hold the select-all checkbox, a caption and the list, which
			// takes the remaining height.
			SetRows(new GridUnit[] { GridUnit.Auto, GridUnit.Auto, GridUnit.Fill });
			SetColumns(new GridUnit[] { GridUnit.Fill });
			SetSpacing(5d);
			controller = importController;
			BuildLayout();
			ImportController().SetCurrentStep(ImportSteps.ImportGeneratorConfig);
		}
		public IImportController ImportController() {
			return controller;
		}
		public string Title => Localizer.Translate("FirstTimeWizardImportWizardPostProcessing");

		public string Description => Localizer.Translate("FirstTimeWizardImportWizardPostProcessingMessage");

		private void BuildLayout() {
			CheckboxLabel checkbox = new CheckboxLabel("", ControlSize.Regular, true, false, false, true);
			checkbox.SetControlSize(ControlSize.Small);
			checkbox.Text = Localizer.Translate(StringTable.Get(93102));
			selectAllCheckbox = checkbox;
			selectAllCheckbox.AddSelectionChangedHandler(new EventHandler(OnSelectAllChanged));
			ListView list = new ListView();
			list.SetItems(ImportController().PostProcessingOptions());
			postProcessingList = list;
			postProcessingList.AddItemCheckedHandler(new EventHandler<ItemEventArgs<PostProcessingData>>(OnItemCheckedChanged));
			// Sets the checkbox's initial state from the options' initial checked state, before
			// the controls are added.
			SyncSelectAllCheckbox();
			AddChild(selectAllCheckbox, true);
			AddChild(new TextLabel(Localizer.Translate(StringTable.Get(93156)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true), true);
			AddChild(postProcessingList, true);
		}

		private void OnItemCheckedChanged(object sender, ItemEventArgs<PostProcessingData> e) {
			// Item events raised during a bulk check or uncheck are ignored, so the checkbox is
			// not re-synced item by item.
			if (togglingAll) {
				return;
			}
			SyncSelectAllCheckbox();
		}

		private void SyncSelectAllCheckbox() {
			// Set while the checkbox is changed in code, so OnSelectAllChanged does not treat it
			// as a user toggle and overwrite every item.
			updatingCheckbox = true;
			selectAllCheckbox.Selected = postProcessingList.AllChecked();
			updatingCheckbox = false;
		}

		private void OnSelectAllChanged(object sender, EventArgs e) {
			if (updatingCheckbox)
			{
				return;
			}
			togglingAll = true;
			if (selectAllCheckbox.Selected)
			{
				postProcessingList.CheckAll();
			}
			else
			{
				postProcessingList.UncheckAll();
			}
			togglingAll = false;
		}

		public void ApplySelection() {
			ImportController().SetPostProcessing(postProcessingList.CheckedItems());
		}
	}
}
