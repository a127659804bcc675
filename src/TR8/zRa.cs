/*
 * Builds a dialog that lists the repeater's linkable diagram objects as checkable items above a
 * numeric spinner, and reports the choices made. The constructor stores the repeater before
 * building the layout because the list is filled from it. Each item starts checked only when its
 * object has content. OMxQ yields the contexts of the checked items, and OMxE gives the spinner
 * value as an int. Dispose drops the repeater reference before disposing the base.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;



namespace TR8
{
	public class zRa: H4h.k4c
	{
		private Repeater _repeater;
		private Jne.WnS<WidgetItem> _widgetList;
		private R0q.G07 _percentageSpinner;

		// The dialog's title is a hidden string and is not set here.
		public zRa(Repeater repeater)
		{
			// _repeater has to be assigned before _Initialize, since _InstantiateListControl reads
			// it to fill the widget list.
			_repeater = repeater;
			_Initialize();
		}

		public override void Dispose()
		{
			_repeater = null;
			base.Dispose();
		}

		/// <summary>
		/// Filters the list to items whose Selected flag is set and maps each one to its
		/// DiagramObjectAndPath, so unchecked items are left out of the result.
		/// </summary>
		public IEnumerable<PFT.WidgetSelectionContext> OMxQ() => 
			Wgh.zgc.Select<WidgetItem, PFT.WidgetSelectionContext>(Wgh.zgc.bTuF<WidgetItem>(_widgetList, item => item.Selected), item => item.DiagramObjectAndPath);

		/// <summary>
		/// The cast drops any fractional part of the spinner value.
		/// </summary>
		public int OMxE() => (int)_percentageSpinner.Value;

		private void _Initialize()
		{
			var stack = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			stack.nshJ(new[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			stack.Oshq(new[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });

			stack.AddControls(new GnV.JnP[]
			{
				_InstantiateListControl(),
				new VnI.zn1(),
				_InstantiateFilterControl(),
			});

			Content = stack;

			HhpV();
		}

		private GnV.JnP _InstantiateFilterControl()
		{
			var stack = new VnM.jni(false, 5, true, null);

			_percentageSpinner = new R0q.G07(true);
			_percentageSpinner.jvpI(1);
			_percentageSpinner.gvpC(999);
			_percentageSpinner.Width = 30;
			_percentageSpinner.cvjU(false);
			_percentageSpinner.Jvje(false);
			_percentageSpinner.avp1(3);
			// The spinner starts at 3 each time the dialog is built, so OMxE returns 3 if the user
			// leaves it untouched.
			_percentageSpinner.Value = 3;

			stack.AddControls(new GnV.JnP[]
			{
				new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(74444)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.RegularDoubleTall, true),
				_percentageSpinner,
				new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(165898)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.RegularDoubleTall, true),
			});

			var border = new Tto.JnPProvider(LayoutAlignment.Far, LayoutAlignment.Far, default)
			{
				Content = stack,
			};
			border.MinimumHeight = 45;

			return border;
		}

		private GnV.JnP _InstantiateListControl()
		{
			var panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			panel.nshJ(new[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			panel.Oshq(new[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			panel.NshR(10);

			var toolBar = new VnM.jni(false, 5, true, null);
			var linkButton = new y0m.v0w();
			linkButton.csmg(lvt.gvv.LvCe(uvO.Hv0.link_widgets, "", -1, true));
			toolBar.AddControls(new GnV.JnP[]
			{
				linkButton,
				new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(165920)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true),
			});

			_widgetList = new Jne.WnS<WidgetItem>(true, 0, true, null);
			_widgetList.zsCZ(5);
			// One WidgetItem is created for each object returned by LinkableDiagramObjectData,
			// each with a 15 × 15 icon indented by 10. An empty result leaves the list empty.
			_widgetList.AddControlRange(Wgh.zgc.Select<PFT.WidgetSelectionContext, WidgetItem>(RepeaterFunctions.LinkableDiagramObjectData(_repeater),
				objAndPath => new WidgetItem(objAndPath, (global::Quaratia.SizeD)(15d, 15d), 10, ControlSize.RegularDoubleTall)));

			var expander = new wfu.Ofq(wxDc.FxDB.bJku(166098), false, false, null)
			{
				Content = _widgetList,
			};
			expander.MsgR(true);

			panel.AddControls(new GnV.JnP[]
			{
				toolBar,
				new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(165954)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.RegularDoubleTall, true),
				expander,
			});

			return panel;
		}

		private class WidgetItem: Htz.utm
		{
			public PFT.WidgetSelectionContext DiagramObjectAndPath { get; }
			public YJv.oJ2 DiagramObject => DiagramObjectAndPath.DiagramObject;

			public WidgetItem(PFT.WidgetSelectionContext objAndPath, global::Quaratia.SizeD iconSize, double offsetWidth, ControlSize controlSize) : base("", ControlSize.Regular, true, false, false, true)
			{
				VxDz.txDm.oWct5B();

				DiagramObjectAndPath = objAndPath;
				Uv6v(controlSize);

				var content = new VnM.jni(false, offsetWidth, true, null)
				{
					Height = 25,
				};
				content.MinimumHeight = 25;

				var icon = new QHM.oHi(DiagramObject) { Size = iconSize };
				icon.Margin = new global::Quaratia.RectD(offsetWidth, 0, 0, 0);

				content.AddControls(new GnV.JnP[]
				{
					icon,
					new V0H.TextLabel(DiagramObject.DisplayName, null, AxStringAlignment.Near, AxStringAlignment.Center, controlSize, true),
				});

				Content = content;

				// Runs after DiagramObjectAndPath is set, since HasContent reads DiagramObject
				// through it.
				Selected = HasContent();
			}

			public override void Dispose()
			{
				base.Dispose();
			}

			/// <summary>
			/// Decides the initial check state. An ImageBox counts only when its image is not
			/// empty, and any other object counts only when its Text is neither null nor empty. An
			/// object with null or blank Text therefore starts unchecked.
			/// </summary>
			private bool HasContent()
			{
				if (DiagramObject is ImageBox imageBox)
				{
					// if file is missing
					var image = imageBox.Image;
					return !image.IsEmpty();
				}

				// others only when they have text
				return !string.IsNullOrEmpty(DiagramObject.Text);
			}


		}
	}
}
