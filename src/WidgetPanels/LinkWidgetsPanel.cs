/*
 * Builds a panel that lists the child objects of m_repeater as checkable rows, each showing an
 * object preview and its display name. Below the list is a settings line with a numeric box for an
 * auto-save idle time in seconds. A row starts checked when its object has content. Callers read
 * the checked rows' data through SelectedPreviewObjects and the number through AutoSaveValue. Both
 * depend on fields that only Init creates, and m_repeater must be set before Init runs because the
 * list is filled from it.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.DataTypes;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace WidgetPanels
{
	public class LinkWidgetsPanel : ContentPanel
	{
		private Repeater m_repeater;

		private ItemsPanel<WidgetItem> m_progressItems;

		private NumericBox m_autoSaveTIme;

		public override void Dispose()
		{
			base.Dispose();
			m_repeater = null;
		}

		/// <summary>
		/// This query is lazy, so each enumeration reads the checkboxes' current Selected state
		/// rather than a snapshot.
		/// </summary>
		public IEnumerable<ObjectAndPath> SelectedPreviewObjects => from x in m_progressItems
																	where x.Selected
																	select x.Data;

		/// <summary>
		/// The box allows 1 to 999 and starts at 3, and its value is cast to int.
		/// </summary>
		public int AutoSaveValue => (int)m_autoSaveTIme.Value;

		private void Init()
		{
			AXGrid widgetsConatainer = new AXGrid();
			// The star row gives the list all remaining height, while the separator and settings
			// rows take only what they need.
			widgetsConatainer.SetRows(GridUnit.Star, GridUnit.Auto, GridUnit.Auto);
			widgetsConatainer.SetColumns(GridUnit.Star);
			widgetsConatainer.AddContent(
				SelectedPreviewLinkBox(),
				new AXSeparator(),
				BuildSettingsLine()
				);
			this.Content = widgetsConatainer;
			this.UpdateLayout();
		}

		private LayoutFrame BuildSettingsLine()
		{
			// container controls
			var container = new AXStackPanel(false, 5, true);

			// MaxLength 3 matches ValueLimit 999, so any allowed value can be typed in full.
			m_autoSaveTIme = new NumericBox(true)
			{
				Minimum = 1,
				ValueLimit = 999,
				Width = 30,
				ReadOnly = false,
				FullControlClickable = false,
				MaxLength = 3,
				Value = 3,
			};

			var label = new AXLabel(TextSource.GetTrString("auto_save_when_idle"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.RegularDoubleTall, true);

			var ward = new AXLabel(TextSource.GetTrString("seconds"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.RegularDoubleTall, true);

			// combining everything
			container.AddContent(label, m_autoSaveTIme, ward);

			return new LayoutControl(LayoutAlignment.Center, LayoutAlignment.Center)
			{
				Content = container,
				MinHeight = 45
			};
		}

		private LayoutFrame SelectedPreviewLinkBox()
		{
			AXGrid listGrid = new AXGrid();
			listGrid.SetRows(GridUnit.Auto, GridUnit.Auto, GridUnit.Star);
			listGrid.SetColumns(GridUnit.Star);
			listGrid.RowSpacing = 10;

			AXStackPanel headBoxPanel = new AXStackPanel(false, 5, true);
			headBoxPanel.AddContent(
				new AXDecorator
				{
					Child = LinkBox.Create(ToonServerStringId.link_widgets, "", -1, true)
				},
				new AXLabel(TextSource.GetTrString(""), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true)
				);

			m_progressItems = new ItemsPanel<WidgetItem>(true, 0, true)
			{
				ItemMargin = 5
			};
			// Creates one row per child object, each with a 15 by 15 preview, a 10-unit margin and
			// the double-tall size.
			m_progressItems.AddItems(RepeaterFunctions.GetChildObjects(m_repeater)
				.Select(x => new WidgetItem(x, (15d, 15d), 10, ControlSize.RegularDoubleTall)));

			listGrid.AddContent(
				headBoxPanel,
				new AXLabel(TextSource.GetTrString(""), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.RegularDoubleTall, true),
				new AXGroupBox("", false, false)
				{
					Content = m_progressItems,
					AutoScroll = true
				}
				);

			return listGrid;
		}

		/// <summary>
		/// A checkbox row that keeps the ObjectAndPath it represents so the selection can be mapped
		/// back to objects.
		/// </summary>
		private class WidgetItem : TwoStateCheckBox
		{
			private readonly ObjectAndPath m_data;

			public ObjectAndPath Data => m_data;

			public DiagramObjectBase DiagramObject => Data.DiagramObject;

			public WidgetItem(ObjectAndPath data, AXSize size, double margin, ControlSize sizeLevel) : base("", ControlSize.Regular, true, false, false, true)
			{
				m_data = data;
				SizeLevel = sizeLevel;

				var container = new AXStackPanel(false, margin, true) { Height = 25, MinHeight = 25 };
				container.AddContent(
					new ObjectPreview(DiagramObject) { Size = size, Margin = new AXThickness(margin, 0, 0, 0) },
					new AXLabel(DiagramObject.DisplayName, null, AxStringAlignment.Near, AxStringAlignment.Center, sizeLevel, true)
					);

				this.Content = container;
				// The initial check state comes from the object's content.
				Selected = IsWidgetGeneral();
			}

			public override void Dispose()
			{
				base.Dispose();
			}

			private bool IsWidgetGeneral()
			{
				// An ImageBox counts only by its image, so an ImageBox with an empty image starts
				// unchecked even if it has text. Any other object counts by non-empty Text.
				ImageBox imginfo = DiagramObject as ImageBox;

				if (imginfo != null)
				{
					return !imginfo.Image.IsEmpty();
				}

				return !string.IsNullOrEmpty(DiagramObject.Text);
			}
		}
	}
}
