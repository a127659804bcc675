/*
 * Shows, for one referenced master placed on a diagram, a switcher of the master's adaptive views
 * and a collapsible section of per-element override editors (multiline text boxes and image
 * wells). Assigning Master rebuilds everything through Update, which clears the switcher, the
 * editor panel and the key map, then adds editors for qualifying descendants of the master's
 * objects. Each editor is registered in EditorOverrideKeys with a MasterOverrideKey. Its change
 * handler looks that key up, compares the new value with the stored override, applies a
 * MasterOverridesEdit through the client's editor and then notifies the master. IsUpdating is
 * written by SetUpdating, which Update hands to ReentrancyScope, and it keeps the top switcher's
 * handler from recording an edit during a rebuild.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Localization;
using ClickEventArgs = global::C20.a2t;
using Grid = global::Quaratia.Platform.GridPanel;
using AdaptiveView = global::dln.ulx;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace QuaratiaRP
{
	public class ReferencedMastersDialog : StackPanel
	{
		private ReferenceDiagramObject _master;
		private readonly ProjectClient _client;
		#region Design-time Fields
		private StackPanel _overridesPanel;
		private AdaptiveViewSwitcher MasterViews;
		private Section _section;
		private Grid _rootGrid;
		#endregion Design-time Fields
		/// <summary>
		/// Maps each editor control to the override key it edits, so the shared handlers can find
		/// the key from their sender; it is cleared on every Update.
		/// </summary>
		public readonly Dictionary<Control, MasterOverrideKey> EditorOverrideKeys;
		private bool IsUpdating;
		private List<Guid> _viewGuids;
		
		private ProjectClient Client => _client;
		
		public ReferenceDiagramObject Master
		{
			get => _master;
			set
			{
				_master = value;
				// Any assignment, including the same object or null, triggers a full rebuild of
				// the editors.
				Update();
			}
		}
		
		private void InitializeComponents()
		{
			_rootGrid = new Grid();
			_rootGrid.SetColumns(new[] { GridSizing.GridSize.Create(2d, double.MinValue), GridSizing.GridSize.Auto });
			_rootGrid.SetRows(new[] { GridSizing.GridSize.Star });
			
			MasterViews = new AdaptiveViewSwitcher();
			MasterViews.StretchHorizontally = true;
			MasterViews.Size = ControlSize.RegularDoubleTall;
			MasterViews.ShowBorder = false;
			MasterViews.ShowDropDown = true;
			MasterViews.ShiftOrder = true;
			MasterViews.SelectedItemChanged += MasterViews_SelectedItemChanged;
			
			var separator = new Control();
			separator.Height = 2d;
			separator.StyleClass = EncodedStrings.Get(30990);
			// The grid holds the separator and the view switcher; Update hides the whole grid when
			// the switcher has no items.
			_rootGrid.SetChildren(new Control[] { separator, MasterViews });
			
			_overridesPanel = new StackPanel(true, 0d, true, null);
			_overridesPanel.Width = 230d;
			_overridesPanel.Spacing = 15d;
			
			_section = new Section(Localizer.Translate(EncodedStrings.Get(53920)), EncodedStrings.Get(53942), false, false, -1d, false);
			_section.IsExpanded = true;
			
			var overridesContainer = new Container(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
			overridesContainer.HorizontalAlignment = LayoutAlignment.Far;
			overridesContainer.VerticalAlignment = LayoutAlignment.Fit;
			// Width is copied from the panel, so the 230 set above governs both.
			overridesContainer.Width = _overridesPanel.Width;
			overridesContainer.Margin = new Thickness(0d, 0d, 15d, 15d);
			overridesContainer.Content = _overridesPanel;
			_section.Content = overridesContainer;
			
			SetChildren(new Control[] { _rootGrid, _section });
		}
		#region Interaction Handlers
		
		private void MasterViews_SelectedItemChanged(object sender, SelectionChangedEventArgs e)
		{
			// While Update refills the items and selection, this event may fire; the IsUpdating
			// guard keeps that from writing a view change into the master's style.
			if (IsUpdating || !CanEdit())
				return;
			
			// The edit is built before the style call and applied after it, so it is constructed
			// from the master's state before the change.
			var edit = new ObjectStateEdit(EnumerableExtensions.Yield(Master), false);
			Master.Style.dmgw(((SwitchItem<AdaptiveView>)MasterViews.SelectedItem).Value.Id);
			ApplyEdit(edit);
		}
		
		private void MasterViewSwitcher_SelectedItemChanged(object sender, SelectionChangedEventArgs e)
		{
			var switcher = (AdaptiveViewSwitcher)sender;
			var key = EditorOverrideKeys[switcher];
			Guid? currentViewId = Master.GetViewOverride(key);
			Guid selectedViewId = ((SwitchItem<AdaptiveView>)switcher.SelectedItem).Value.Id;
			// Reselecting the view already stored as the override returns early, so no edit or
			// notification is produced. CanEdit is only checked after this comparison.
			if (currentViewId.HasValue && currentViewId.Value == selectedViewId)
				return;
			if (!CanEdit())
				return;
			
			ApplyEdit(new MasterOverridesEdit(Master, key, Master.WithViewOverride(key, ((SwitchItem<AdaptiveView>)switcher.SelectedItem).Value.Id)));
			// Notification follows the applied edit and passes an empty change list.
			Master.NotifyOverridesChanged(Array.Empty<OverrideChange>());
		}
		
		private void ImageEditor_ImageChanged(object sender, EventArgs e)
		{
			var editor = (ImageOverrideEditor)sender;
			var key = EditorOverrideKeys[editor];
			ImageReference? currentImage = Master.GetImageOverride(key);
			ImageReference image = editor.Image;
			// A missing override (null) never counts as equal, so the first image chosen always
			// produces an edit.
			if (currentImage.HasValue && currentImage.Value == image)
				return;
			
			ApplyEdit(new MasterOverridesEdit(Master, key, Master.WithImageOverride(key, editor.Image)));
			Master.NotifyOverridesChanged(Array.Empty<OverrideChange>());
		}
		
		private void TextEditor_TextCommitted(object sender, EventArgs e)
		{
			var textBox = (TextBox)sender;
			var key = EditorOverrideKeys[textBox];
			// Text is compared with the stored override, so a commit that leaves the text
			// unchanged adds no edit.
			if (Master.GetTextOverride(key) == textBox.Text)
				return;
			
			ApplyEdit(new MasterOverridesEdit(Master, key, Master.WithTextOverride(key, textBox.Text)));
			Master.NotifyOverridesChanged(Array.Empty<OverrideChange>());
		}
		#endregion Interaction Handlers
		
		private void Update()
		{
			// A disposed client leaves the current controls as they are, without clearing them.
			if (Client.IsDisposed)
				return;
			
			using var _ = ReentrancyScope.Enter(SetUpdating, IsUpdating);
			using var _2 = SuspendUpdates(true);
			// Everything is cleared before rebuilding; the keys created below take a snapshot of
			// _viewGuids at this point.
			_viewGuids.Clear();
			MasterViews.ClearItems();
			_overridesPanel.Clear();
			EditorOverrideKeys.Clear();
		
			if (Master != null)
			{
				if (Master.ReferredMaster.AdaptiveViewSet() != null)
				{
					MasterViews.Items = AdaptiveViewSwitcher.ItemsFrom<AdaptiveView>(Master.MasterViews);
					// Selection falls back to the default view when CurrentView is null.
					MasterViews.SelectedValue = Master.CurrentView ?? Master.MasterViews.DefaultAdaptiveView;
				}
				// The traversal is materialized into a list before any editors are created.
				foreach (var element in EnumerableExtensions.ToList(DiagramTraversal.Descendants(Master.DiagramObjects, false, true, false, false, false, false, null)))
					AddForElement(element);
			}
			_rootGrid.Visible = MasterViews.Items.HasAny();
		}
		
		private void AddForElement(DiagramObject element)
		{
			Control textEditor = null, imageEditor = null;
			bool hasEditors = false;
			// A text editor is added only for a TextRectObject whose text is not blank.
			if (element is TextRectObject && !TextHelpers.IsBlank(element.Text))
			{
				textEditor = CreateTextOverride(element);
				hasEditors = true;
			}
			// An image editor needs image support plus either a non-empty style image or the
			// ImageBox type. An ImageBox with no style image still gets one.
			if (element.Capabilities.SupportsImage() && (!element.Style.Image.IsEmpty() || element is ImageBox))
			{
				imageEditor = CreateImageOverride(element);
				hasEditors = true;
			}
			// Elements qualifying for neither editor get no group at all.
			if (!hasEditors)
				return;
			
			// Within the group, the text editor always comes before the image editor.
			var editors = new StackPanel(true, 17d, true, null);
			if (textEditor != null)
				editors.Add(textEditor, true);
			if (imageEditor != null)
				editors.Add(imageEditor, true);
			var group = LabeledGroup.Create(element.DisplayName, editors, false);
			// Matches the 230 width of the overrides panel.
			group.Width = 230d;
			_overridesPanel.Add(group, true);
		}
		
		private Control CreateMasterViewSwitcher(ReferenceDiagramObject @object)
		{
			var switcher = new AdaptiveViewSwitcher();
			switcher.ShowBorder = false;
			switcher.ShiftOrder = true;
			// AdaptiveView.None is appended to the items so that "no override" can be shown and
			// chosen.
			switcher.Items = AdaptiveViewSwitcher.ItemsFrom<AdaptiveView>(EnumerableExtensions.Combine(@object.MasterViews.AdaptiveViews, new[] { AdaptiveView.None }));
			// Unlike the text and image keys, this key uses the nested object's Id as its last
			// part.
			var key = new MasterOverrideKey(Master.ReferredMaster, EnumerableExtensions.Snapshot(_viewGuids), null, @object.Id);
			Guid? viewId = Master.GetViewOverride(key);
			AdaptiveView view = viewId.HasValue ? @object.MasterViews.FindView(viewId.Value, null) : null;
			// If there is no stored override, or its id is not found among the object's views,
			// None is selected.
			switcher.SelectedValue = view ?? AdaptiveView.None;
			switcher.SelectedItemChanged += MasterViewSwitcher_SelectedItemChanged;
			EditorOverrideKeys[switcher] = key;
			return switcher;
		}
		
		private Control CreateImageOverride(DiagramObject element)
		{
			var key = new MasterOverrideKey(Master.ReferredMaster, EnumerableExtensions.Snapshot(_viewGuids), null, element.EmsJ());
			// Any existing image override is passed in; the editor leaves its well untouched when
			// it is null.
			var editor = new ImageOverrideEditor(Master.GetImageOverride(key));
			EditorOverrideKeys[editor] = key;
			editor.ImageChanged += ImageEditor_ImageChanged;
			return editor;
		}
		
		private Control CreateTextOverride(DiagramObject element)
		{
			var textBox = new TextBox();
			textBox.IsMultiline = true;
			textBox.AcceptsReturn = true;
			textBox.MinLines = 1;
			// The placeholder shows a short prefix of the element's own text (TextHelpers.First
			// with 20) while no override is typed.
			textBox.Placeholder = TextHelpers.First(element.Text, 20);
			var key = new MasterOverrideKey(Master.ReferredMaster, EnumerableExtensions.Snapshot(_viewGuids), null, element.EmsJ());
			string text = Master.GetTextOverride(key);
			// A null override leaves the box empty, so the placeholder stays visible.
			if (text != null)
				textBox.Text = text;
			EditorOverrideKeys[textBox] = key;
			textBox.TextCommitted += TextEditor_TextCommitted;
			return textBox;
		}
		
		private void ApplyEdit(Edit edit)
		{
			// Every change made from this panel goes through the client's editor as a single edit.
			Client.Editor.ApplyEdit(edit, false);
		}
		
		private void SetUpdating(bool value)
		{
			IsUpdating = value;
		}
		
		/// <summary>
		/// A grid with one auto column and two rows that holds an import link above an image well;
		/// it re-raises the well's changes as ImageChanged.
		/// </summary>
		private class ImageOverrideEditor : Grid
		{
			/// <summary>
			/// Subscribers to ImageChanged are stored in this list instead of a plain delegate
			/// field.
			/// </summary>
			private readonly WeakEventHandlerList _imageChangedHandlers;
			private readonly ImageWell _imageWell;
			
			public event EventHandler ImageChanged
			{
				add => _imageChangedHandlers.Add(value, true);
				remove => _imageChangedHandlers.Remove(value);
			}
			
			internal ImageWell ImageWell => _imageWell;
			
			public ImageReference Image => ImageWell.Image;
			
			public ImageOverrideEditor(ImageReference? image)
			{
				_imageChangedHandlers = new WeakEventHandlerList();
				ColumnSpacing = 10d;
				SetColumns(new[] { GridSizing.GridSize.Auto });
				SetRows(new[] { GridSizing.GridSize.Star, GridSizing.GridSize.Auto });
				var imageWell = new ImageWell();
				imageWell.ThumbnailSize = new Size2(16d, 16d);
				imageWell.AllowDrop = true;
				imageWell.ShowClearButton = true;
				imageWell.BorderStyle = AxDashStyle.Dash;
				imageWell.ShowBorder = true;
				_imageWell = imageWell;
				if (image.HasValue)
					ImageWell.Image = image.Value;
				ImageWell.ImageChanged += ImageWell_ImageChanged;
				ImageWell.ClearRequested += ImageWell_ClearRequested;
				
				var importButton = new LinkButton();
				importButton.Text = Localizer.Translate(EncodedStrings.Get(208062));
				importButton.Clicked += ImportButton_Clicked;
				var buttonContainer = new Container(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
				buttonContainer.HorizontalAlignment = LayoutAlignment.Fill;
				buttonContainer.VerticalAlignment = LayoutAlignment.Center;
				buttonContainer.Add(importButton, true);
				SetChildren(new Control[] { buttonContainer, ImageWell });
			}
			
			private void OnImageChanged(EventArgs e)
			{
				_imageChangedHandlers.Invoke(this, e);
			}
			
			private void ImageWell_ClearRequested(object sender, EventArgs e)
			{
				// The clear button sets the image to None, so clearing follows the same
				// ImageChanged path as picking an image.
				ImageWell.Image = ImageReference.None;
			}
			
			private void ImageWell_ImageChanged(object sender, EventArgs e)
			{
				// Changes are forwarded with EventArgs.Empty whatever the well sent.
				OnImageChanged(EventArgs.Empty);
			}
			
			private void ImportButton_Clicked(object sender, ClickEventArgs e)
			{
				// A null result means no image was picked, and the current image is kept.
				ImageReference? image = ImageImporter.PickImage(true);
				if (image.HasValue)
					ImageWell.Image = image.Value;
			}
		}
	}
}
