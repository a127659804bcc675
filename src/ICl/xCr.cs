/*
 * Hosts a toggle button, a label and a picker, with the picker first loaded from the settings
 * value returned by EC4R().rhi3(). The toggle's Selected state mirrors picker.msu2(). Clicking the
 * toggle calls BsuF or qsuV on the picker, and GC46 writes picker.TlC() back through
 * settings.shi1.
 */
using System;
using Quaratia.Platform;

namespace ICl
{
	public class xCr : global::MelsaVan.Models.Grid.GridTrackSizeList, eCh.SCc
	{
    	/// <summary>
    	/// syncing is set while SyncToggle writes Selected, and applying while OnToggleClicked
    	/// changes the picker. Each handler returns early when the other's flag is set, so neither
    	/// change triggers the other handler again.
    	/// </summary>
    	Htz.utm toggleButton; PHy.rHb picker; bool syncing; bool applying;
    	readonly bC0.jCt settings;
    	
    	public bC0.jCt EC4R() => settings;
        public string Title => hVv.VV2.DT1g(wxDc.FxDB.bJku(93286));
        public string Description => hVv.VV2.DT1g(wxDc.FxDB.bJku(93332));

		void BuildControls()
		{
			var button = new Htz.utm("", ControlSize.Regular, true, false, false, true);
			button.Uv6v(ControlSize.Small);
			button.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(93452));
			toggleButton = button;
			toggleButton.Av6m(OnToggleClicked);
			
			picker = new PHy.rHb();
			picker.klb(EC4R().rhi3());
			picker.bsu5(OnPickerChanged);
			// Runs after the picker is loaded and its handler attached, so the toggle starts with
			// the picker's initial state.
			SyncToggle();
			
			AddControl(toggleButton, true);
			AddControl(new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(93506)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true), true);
			AddControl(picker, true);
		}

        void OnPickerChanged(object a, k2n.VariableEventArgs<VHR.GH6> b)
        {
			if (applying) return;
			SyncToggle();
		}
		
		void SyncToggle()
		{
            syncing = true;
            toggleButton.Selected = picker.msu2();
            syncing = false;
		}
		
		void OnToggleClicked(object a, EventArgs b)
		{
			if (syncing) return;
			applying = true;
			if (toggleButton.Selected) picker.BsuF();
			else picker.qsuV();
			applying = false;
		}

        public void GC46() { EC4R().shi1(picker.TlC()); }

    }

}
