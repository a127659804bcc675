/*
 * Builds a hidden popup list of size presets: header rows and selectable size rows, one per entry
 * of DevicePresets.All. Show fills the auto-width and page-size rows with the current edit area
 * size, selects the given index and makes the list visible. It also subscribes to two client
 * events, and Hide removes those subscriptions, so each Show is expected to be paired with one
 * Hide. Picking an item, resizing the edit area, or returning focus to the canvas panel all hide
 * the popup.
 */
namespace Quaratia.Host.Windows.msgLoading
{
	#region Usings

	using System;
	using System.Windows.Forms;
	using Quaratia;
	using Quaratia.Host;
	using Quaratia.Host.Commands;
	using Quaratia.Host.Commands.Actions;
	using Quaratia.Platform;
	using AxThickness = global::NrVy.prKz;

	#endregion

	public class MsgBoxWindow : WindowPanelBase
	{
		/// <summary>
		/// Holds header rows and size rows in preset order, so SelectedIndex counts headers too.
		/// </summary>
		private readonly SelectionList<XControl> _sizeList;
		private readonly MsgBoxSizeItem _autoWidthItem;
		private readonly MsgBoxSizeItem _pageSizeItem;
		private readonly IClientManager _client;

		/// <summary>
		/// Item1 true makes a non-selectable header from Item2, ignoring Item3 and Item4 (width and
		/// height).
		/// </summary>
		private static XControl CreateItem((bool, string, int, int) preset)
		{
			if (preset.Item1)
			{
				return ListItem.AsHeader<StyledTextBlock>(new StyledTextBlock(preset.Item2, AssetResources.Current.ModelNoteTextStyle, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true));
			}
			return new MsgBoxSizeItem(preset.Item2, preset.Item3, preset.Item4);
		}

		public int SelectedIndex
		{
			get { return _sizeList.SelectedIndex; }
		}

		public MsgBoxWindow(IClientManager client)
			: base(true, 0d, true, null)
		{
			var sizeList = new SelectionList<XControl>(false);
			sizeList.ItemPadding = new AxThickness(15d, 5d);
			sizeList.ShowBorder = false;
			sizeList.ShowScrollBar = false;
			sizeList.AllowMultiSelect = false;
			sizeList.CloseOnSelect = true;
			_sizeList = sizeList;

			foreach (var preset in DevicePresets.All)
			{
				var item = CreateItem(preset);
				// Once both special rows are found the title checks stop, so the first row with
				// each title is the one Show updates.
				if (_autoWidthItem == null || _pageSizeItem == null)
				{
					var sizeItem = item as MsgBoxSizeItem;
					if (sizeItem != null)
					{
						// Show assumes both titles occur in the presets, since it writes through
						// these fields without a null check.
						if (sizeItem.Title == DevicePresets.AutoWidthName)
						{
							_autoWidthItem = sizeItem;
						}
						else if (sizeItem.Title == DevicePresets.PageSizeName)
						{
							_pageSizeItem = sizeItem;
						}
					}
				}
				_sizeList.Add(item);
			}

			PackStart(_sizeList, true);
			Visible = false;
			_client = client;
			_sizeList.SelectionChanged += OnSizeSelected;
		}

		private void OnSizeSelected(object sender, SelectionEventArgs<XControl> e)
		{
			Hide();
		}

		internal void Show(int selectedIndex)
		{
			var pageBounds = _client.EditArea.GetBoundsOnDevice();
			// A zero or negative width falls back per row: with width 0, auto-width shows 1024 and
			// page width shows 375, while with width 800 both show 800.
			var autoWidth = pageBounds.Width > 0d ? pageBounds.Width : 1024d;
			var pageWidth = pageBounds.Width > 0d ? pageBounds.Width : 375d;
			var pageHeight = pageBounds.Height > 0d ? pageBounds.Height : 667d;
			_autoWidthItem.SizeTextBlock.Text = string.Format(Strings.Format_AutoWidth, autoWidth);
			_pageSizeItem.SizeTextBlock.Text = string.Format("{0} by {1}", pageWidth, pageHeight);
			_sizeList.SelectedIndex = selectedIndex;
			Visible = true;
			// These handlers are attached only while the popup is visible.
			_client.EditAreaSizeChanged += OnEditAreaResized;
			_client.ActivePanelChanged += OnActivePanelChanged;
		}

		private void Hide()
		{
			Visible = false;
			_client.EditAreaSizeChanged -= OnEditAreaResized;
			_client.ActivePanelChanged -= OnActivePanelChanged;
		}

		private void OnActivePanelChanged(object sender, EventArgs e)
		{
			// Switching to any panel other than the canvas leaves the popup open.
			if (ReferenceEquals(_client.ActivePanel, _client.CanvasPanel))
			{
				Hide();
			}
		}

		private void OnEditAreaResized(object sender, EventArgs e)
		{
			Hide();
		}

		public class MsgBoxSizeItem : SelectableItemPanel
		{
			public string Title { get; private set; }

			public StyledTextBlock SizeTextBlock { get; private set; }

			/// <summary>
			/// A negative width leaves the size text empty so it can be filled later, as Show does;
			/// for example (375, 667) shows "375 by 667".
			/// </summary>
			public MsgBoxSizeItem(string text, int width, int height)
			{
				SetSupportedStates(new[] { ItemState.Hover, ItemState.Selected });
				SetHighlightStates(new[] { ItemState.Hover });
				Title = text;
				PackStart(new StyledTextBlock(text, AssetResources.Current.ModelNoteTextStyle, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), true);

				var sizeTextBlock = new StyledTextBlock(string.Empty, AssetResources.Current.ModelNoteTextStyle, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				sizeTextBlock.SetStyleClass(ResourceNames.SizeTextStyle);
				SizeTextBlock = sizeTextBlock;

				var sizePanel = new StackLayoutPanel(LayoutAlignment.End, LayoutAlignment.Fill, new AxThickness());
				sizePanel.PackStart(SizeTextBlock, true);
				PackStart(sizePanel, true);

				if (width >= 0)
				{
					SizeTextBlock.Text = string.Format("{0} by {1}", width, height);
				}
			}
		}
	}
}
