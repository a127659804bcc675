/*
 * Builds a settings widget where the user picks standard or arcball viewing for a 3D plot and, in
 * arcball mode, a zoom level. Viewing and zoom choices are written to PluginProperties, and each
 * viewing change or configuration load ends by passing PluginProperties to the preview control.
 * The configuration setter runs the base setter first and then reads PluginProperties to set the
 * radio buttons and slider.
 */
using System;
using Quaratia.Platform;
using Quaratia.Localization;
using Label = global::V0H.TextLabel;

namespace Quaratia.UI.Widgets
{
	public class Plot3D : Base
	{
		RadioGroup _ViewingGroup;
		RadioButton _StandardViewing;
		RadioButton _ArcballViewing;
		Slider _ZoomSlider;
		Plot3DControl _Plot3D;
		HVStack _ZoomPanel;
		HVStack _Root;

		public Plot3D()
		{
			_Root = new HVStack(true, 0, true, null);
			_Root.Margin = Defaults.StackMargin;
			var title = new HeaderLabel("") { Text = Localizer.Translate(StringTable.Get(117360)) };

			_ViewingGroup = new RadioGroup();
			_ViewingGroup.SelectionChanged += ArcBall_Changed;

			var optionsPanel = new HVStack(false, 10, true, null);
			_StandardViewing = new RadioButton("", ControlSize.Regular, true, false, false, true) { Text = Localizer.Translate(StringTable.Get(149152)) };
			_ArcballViewing = new RadioButton("", ControlSize.Regular, true, false, false, true) { Text = Localizer.Translate(StringTable.Get(149182)) };

			_ZoomPanel = new HVStack(false, 4, true, null);
			var zoomLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = Localizer.Translate(StringTable.Get(149206)) };
			_ZoomSlider = new Slider(true) { Minimum = 0, Maximum = 100, Width = 30 };
			_ZoomSlider.ValueChanged += ZoomSlider_Changed;
			_ZoomPanel.AddChildren(zoomLabel, _ZoomSlider);

			optionsPanel.AddChildren(_StandardViewing, _ArcballViewing, _ZoomPanel);
			// Both radio buttons and the zoom panel sit inside the group's content, so the group's
			// SelectionChanged covers both viewing buttons.
			_ViewingGroup.SetContent(optionsPanel, true);

			var previewLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = Localizer.Translate(StringTable.Get(149248)) };
			_Plot3D = new Plot3DControl { PreferredWidth = 250, PreferredHeight = 100, ShowBorder = true };
			var plotPanel = new Panel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Margin)) { VerticalAlignment = LayoutAlignment.Fit, HorizontalAlignment = LayoutAlignment.Fit, Content = _Plot3D };
			_Root.AddChildren(title, _ViewingGroup, previewLabel, plotPanel);

			Content = new Panel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Margin)) { VerticalAlignment = LayoutAlignment.FitCenter, HorizontalAlignment = LayoutAlignment.Fill, Padding = Defaults.Padding + new Margin(-5, 0, 0, 0), Content = _Root };
		}

		/// <summary>
		/// Maps the slider's 0–100 range to a zoom fraction: a value of 37 stores 0.37.
		/// </summary>
		void ZoomSlider_Changed(object sender, EventArgs e)
		{
			PluginProperties.Zoom = _ZoomSlider.Value / 100.0;
		}

		/// <summary>
		/// Runs on any selection change in the group, so it handles switching to standard viewing
		/// as well as to arcball.
		/// </summary>
		void ArcBall_Changed(object sender, SelectionChangedEventArgs e)
		{
			PluginProperties.ArcballViewing = _ArcballViewing.Selected;
			if (PluginProperties.ArcballViewing)
			{
				_ZoomPanel.Enabled = true;
				// Converts the stored fraction back to slider units: a zoom of 0.375 gives 37.5,
				// which rounds away from zero to 38.
				_ZoomSlider.Value = (int)Math2.Round(PluginProperties.Zoom * 100, 0, MidpointRounding.AwayFromZero);
			}
			else
			{
				_ZoomPanel.Enabled = false;
			}
			// Pushes the updated properties to the preview so it reflects the new viewing mode.
			_Plot3D.SetQuaratiaComponent(PluginProperties);
		}

		public override global::XmlData.WidgetConfiguration Configuration
		{
			set
			{
				// Called before reading PluginProperties so the checks below see the values after
				// the base setter has run.
				base.Configuration = value;
				if (PluginProperties.ArcballViewing)
				{
					_ArcballViewing.Selected = true;
					_ZoomSlider.Value = (int)Math2.Round(PluginProperties.Zoom * 100, 0, MidpointRounding.AwayFromZero);
				}
				else
				{
					_StandardViewing.Selected = true;
					_ZoomPanel.Enabled = false;
				}
				_Plot3D.SetQuaratiaComponent(PluginProperties);
			}
		}
	}
}
