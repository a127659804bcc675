/*
 * Three import-wizard steps, each a grid panel that implements eCh.SCc and works against a shared
 * bC0.jCt form that EC4R returns. Each constructor sets up its grid tracks, stores the form,
 * builds its controls in CreateGui, syncs a select-all check box, and then reports its step to the
 * form through ihiN. The field steps also call pfT on each field whose lmmb() key is absent from
 * the form's matching annotation field set. Each select-all box and its lists drive one another,
 * and the updatingSelectAll flag stops that loop from feeding back. GC46 copies the step's option
 * box back into the form, and the styles step's GC46 does nothing.
 */
using System;
using Quaratia.Platform;
namespace Quaratia.Client.Import
{
	/// <summary>
	/// Step that lists the fields from EC4R().bhiM() with a select-all box above the list and an
	/// option box below it.
	/// </summary>
	public class PageAnnotationFieldsStep : global::MelsaVan.Models.Grid.GridTrackSizeList, eCh.SCc
	{
		private Htz.utm optionCheckBox,selectAllCheckBox;
		private uQ8.YQa fieldsList;
		/// <summary>
		/// The form passed to the constructor; it supplies the field lists and the option's
		/// starting value, and GC46 writes the option back to it.
		/// </summary>
		private readonly bC0.jCt importForm;
		/// <summary>
		/// True only while UpdateSelectAllCheckBox assigns the select-all box, so a change event
		/// raised by that assignment does not touch the list.
		/// </summary>
		private bool updatingSelectAll;
		
		public PageAnnotationFieldsStep(bC0.jCt form)
		{
			// Every step's constructor makes this call before any grid or control setup.
			VxDz.txDm.oWct5B();
			// The three tracks match, in count and order, the three controls that CreateGui adds:
			// select-all, the list panel and the option box.
			nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit});
			Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			eshP(H4h.k4c.thXy);
			importForm=form;
			
			// Must run before the loop below, because that loop calls pfT on fieldsList and
			// CreateGui creates fieldsList.
			CreateGui();
			
			// Each field is tested against the page fragment annotation field set held by the
			// form.
			wxHE.VxHh fieldSet=EC4R().khiH().Q09P().PageFragmentAnnotationFieldSet;
			foreach(Bxsc.sxsB field in EC4R().bhiM())
			{
				// pfT is called only for fields whose lmmb() key omli does not find in that set.
				// If the set holds every key, the list is left as Efu filled it.
				if(!fieldSet.jmIH().omli(field.lmmb())) {
					fieldsList.pfT(field,wxDc.FxDB.bJku(94314));}
			}
			
			// Runs after the loop so the select-all box reflects the list after any pfT calls.
			UpdateSelectAllCheckBox();
			EC4R().ihiN(ImportSteps.ImportFieldSet);
		}
		
		/// <summary>
		/// Builds the controls in the order the grid places them. The list panel has a label row in
		/// a Fit track and the list in the proportional track.
		/// </summary>
		private void CreateGui() {
			selectAllCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true);
			selectAllCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(94342));
			selectAllCheckBox.Av6m(new EventHandler(selectAllCheckBox_Changed));
			
			optionCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true);
			// The option box starts from the form's Vhi0 value, and GC46 later writes it back with
			// yhiv.
			optionCheckBox.Selected = EC4R().Vhi0();
			optionCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(94392));
			
			fieldsList = new uQ8.YQa();
			fieldsList.Efu(EC4R().bhiM());
			
			V0H.TextLabel fieldsLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			fieldsLabel.JvrU(ControlSize.Small);
			fieldsLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(94642));
			
			// The handler is attached after Efu has loaded the list.
			fieldsList.rfP(new EventHandler(fieldsList_Changed));
			
			global::MelsaVan.Models.Grid.GridTrackSizeList fieldsPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			fieldsPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			fieldsPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			fieldsPanel.cshi(10d);
			fieldsPanel.NshR(5d);
			fieldsPanel.Margin = new global::Quaratia.RectD(1d,0d,1d,0d);
			fieldsPanel.AddControl(fieldsLabel, true);
			fieldsPanel.AddControl(fieldsList, true);
			
			// AddControl order fixes the grid position, so reordering these three calls moves the
			// controls between the Fit and proportional tracks.
			AddControl(selectAllCheckBox, true);
			AddControl(fieldsPanel, true);
			AddControl(optionCheckBox, true);
		}
		
		public bC0.jCt EC4R() {
			return importForm;
		}
		public string Title {
			get {
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(94714));
			}
		}
		public string Description {
			get {
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(94766));
			}
		}
		/// <summary>
		/// Passes the option box state back to the form. The form only sees the option through this
		/// call.
		/// </summary>
		public void GC46() {
			EC4R().yhiv(optionCheckBox.Selected);
		}
		
		/// <summary>
		/// When the box is checked, calls Ofh on the list, and when it is cleared, calls TfM. It
		/// returns early during the programmatic update to avoid a feedback loop.
		/// </summary>
		private void selectAllCheckBox_Changed(object sender, EventArgs e) {
			if (updatingSelectAll) {
				return;
			}
			if (selectAllCheckBox.Selected) {
				fieldsList.Ofh();
			} else {
				fieldsList.TfM();
			}
		}
		
		/// <summary>
		/// Sets the box from the list's jfy() result, with the guard flag raised so
		/// selectAllCheckBox_Changed ignores the change.
		/// </summary>
		private void UpdateSelectAllCheckBox() {
			updatingSelectAll = true;
			selectAllCheckBox.Selected = fieldsList.jfy();
			updatingSelectAll = false;
		}
		
		private void fieldsList_Changed(object sender, EventArgs e) {
			UpdateSelectAllCheckBox();
		}
	}
}
namespace Quaratia.Client.Import
{
	/// <summary>
	/// Step with two style lists side by side, filled from phi4() and Nhix(), under one select-all
	/// box; it has no option box.
	/// </summary>
	public class ImportStylesStep : global::MelsaVan.Models.Grid.GridTrackSizeList, eCh.SCc
	{
		private uQ8.YQa rightStylesList,leftStylesList;
		private Htz.utm selectAllCheckBox;
		private readonly bC0.jCt importForm;
		private bool updatingSelectAll;
		
		public ImportStylesStep(bC0.jCt form)
		{
			VxDz.txDm.oWct5B();
			// Two tracks for the two controls added in CreateGui: the select-all box at Fit and
			// the lists panel taking the proportional share.
			nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			eshP(H4h.k4c.thXy);
			importForm=form;
			
			CreateGui();
			// Called after CreateGui because it reads both lists and sets the box that CreateGui
			// creates.
			UpdateSelectAllCheckBox();
			EC4R().ihiN(ImportSteps.ImportStyles);
		}
		
		private void CreateGui() {
			V0H.TextLabel leftLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			leftLabel.JvrU(ControlSize.Small);
			leftLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(94960));
			
			V0H.TextLabel rightLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			rightLabel.JvrU(ControlSize.Small);
			rightLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(95044));
			
			leftStylesList = new uQ8.YQa();
			leftStylesList.Efu(EC4R().phi4());
			leftStylesList.rfP(new EventHandler(leftStylesList_Changed));
			
			rightStylesList = new uQ8.YQa();
			rightStylesList.Efu(EC4R().Nhix());
			rightStylesList.rfP(new EventHandler(rightStylesList_Changed));
			
			selectAllCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true);
			selectAllCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(95128));
			selectAllCheckBox.Av6m(new EventHandler(selectAllCheckBox_Changed));
			
			global::MelsaVan.Models.Grid.GridTrackSizeList listsPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			listsPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			// Two equal proportional tracks give the left and right columns; the labels are added
			// first so they land above their lists.
			listsPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			listsPanel.cshi(15d);
			listsPanel.NshR(5d);
			listsPanel.Margin = new global::Quaratia.RectD(1d,0d,1d,0d);
			listsPanel.AddControl(leftLabel, true);
			listsPanel.AddControl(rightLabel, true);
			listsPanel.AddControl(leftStylesList, true);
			listsPanel.AddControl(rightStylesList, true);
			
			AddControl(selectAllCheckBox, true);
			AddControl(listsPanel, true);
		}
		
		public bC0.jCt EC4R() {
			return importForm;
		}
		public string Title {
			get {
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(95166));
			}
		}
		public string Description {
			get {
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(95206));
			}
		}
		/// <summary>
		/// Nothing from this step is written back to the form.
		/// </summary>
		public void GC46() {
		}
		
		private void selectAllCheckBox_Changed(object sender, EventArgs e) {
			if (updatingSelectAll) {
				return;
			}
			// Both lists get the same call, so one click applies Ofh or TfM to both.
			if (selectAllCheckBox.Selected) {
				leftStylesList.Ofh();
				rightStylesList.Ofh();
			} else {
				leftStylesList.TfM();
				rightStylesList.TfM();
			}
		}
		
		private void UpdateSelectAllCheckBox() {
			updatingSelectAll = true;
			// The box is checked only when jfy() is true for both lists. For example, left true
			// and right false leaves it cleared.
			selectAllCheckBox.Selected = leftStylesList.jfy() && rightStylesList.jfy();
			updatingSelectAll = false;
		}
		
		/// <summary>
		/// Either list's change re-evaluates the combined state.
		/// </summary>
		private void leftStylesList_Changed(object sender, EventArgs e) {
			UpdateSelectAllCheckBox();
		}
		
		private void rightStylesList_Changed(object sender, EventArgs e) {
			UpdateSelectAllCheckBox();
		}
	}
}
namespace Quaratia.Client.Import
{
	/// <summary>
	/// Step combining the field list from nhaj(), filtered as in the page step, with a second list
	/// from ahiw(), a select-all box over both, and an option box.
	/// </summary>
	public class WidgetAnnotationFieldsStep : global::MelsaVan.Models.Grid.GridTrackSizeList, eCh.SCc
	{
		private Htz.utm optionCheckBox,selectAllCheckBox;
		private uQ8.YQa fieldsList,extraFieldsList;
		private readonly bC0.jCt importForm;
		private bool updatingSelectAll;
		
		public WidgetAnnotationFieldsStep(bC0.jCt form)
		{
			VxDz.txDm.oWct5B();
			nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit});
			Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			eshP(H4h.k4c.thXy);
			importForm=form;
			
			CreateGui();
			
			// Same filtering as the page step, but against the diagram object annotation field set
			// and the fields from nhaj().
			wxHE.VxHh fieldSet=EC4R().khiH().Q09P().DiagramObjectAnnotationFieldSet;
			foreach(Bxsc.sxsB field in EC4R().nhaj())
			{
				if(!fieldSet.jmIH().omli(field.lmmb())) {
					// Only fieldsList is touched here. extraFieldsList keeps the contents Efu gave
					// it.
					fieldsList.pfT(field,wxDc.FxDB.bJku(94314));}
			}
			
			UpdateSelectAllCheckBox();
			EC4R().ihiN(ImportSteps.ImportPageStyles);
		}
		
		private void CreateGui() {
			selectAllCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true);
			selectAllCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(95320));
			selectAllCheckBox.Av6m(new EventHandler(selectAllCheckBox_Changed));
			
			optionCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true);
			// The starting value comes from Whgq, and GC46 writes the result back with lhg4.
			optionCheckBox.Selected = EC4R().Whgq();
			optionCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(95402));
			
			fieldsList = new uQ8.YQa();
			fieldsList.Efu(EC4R().nhaj());
			
			extraFieldsList = new uQ8.YQa();
			extraFieldsList.Efu(EC4R().ahiw());
			
			V0H.TextLabel fieldsLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			fieldsLabel.JvrU(ControlSize.Small);
			fieldsLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(95666));
			
			V0H.TextLabel extraFieldsLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			extraFieldsLabel.JvrU(ControlSize.Small);
			extraFieldsLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(95752));
			
			fieldsList.rfP(new EventHandler(fieldsList_Changed));
			extraFieldsList.rfP(new EventHandler(extraFieldsList_Changed));
			
			global::MelsaVan.Models.Grid.GridTrackSizeList listsPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			listsPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			listsPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			listsPanel.cshi(15d);
			listsPanel.NshR(5d);
			listsPanel.Margin = new global::Quaratia.RectD(1d,0d,1d,0d);
			// AddControls fills the two-by-two grid in the order given, putting the two labels in
			// the Fit track and the two lists below them.
			listsPanel.AddControls(new GnV.JnP[] {fieldsLabel, extraFieldsLabel, fieldsList, extraFieldsList});
			
			// Same three-track order as the page step: select-all, the lists panel, then the
			// option box.
			AddControls(new GnV.JnP[] {selectAllCheckBox, listsPanel, optionCheckBox});
		}
		
		public bC0.jCt EC4R() {
			return importForm;
		}
		public string Title {
			get {
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(95808));
			}
		}
		public string Description {
			get {
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(95882));
			}
		}
		/// <summary>
		/// Commits the option box to the form with lhg4.
		/// </summary>
		public void GC46() {
			EC4R().lhg4(optionCheckBox.Selected);
		}
		
		private void selectAllCheckBox_Changed(object sender, EventArgs e) {
			if (updatingSelectAll) {
				return;
			}
			if (selectAllCheckBox.Selected) {
				fieldsList.Ofh();
				extraFieldsList.Ofh();
			} else {
				fieldsList.TfM();
				extraFieldsList.TfM();
			}
		}
		
		private void UpdateSelectAllCheckBox() {
			updatingSelectAll = true;
			// Both lists must report jfy() true for the box to show checked.
			selectAllCheckBox.Selected = fieldsList.jfy() && extraFieldsList.jfy();
			updatingSelectAll = false;
		}
		
		private void fieldsList_Changed(object sender, EventArgs e) {
			UpdateSelectAllCheckBox();
		}
		
		private void extraFieldsList_Changed(object sender, EventArgs e) {
			UpdateSelectAllCheckBox();
		}
	}
}
