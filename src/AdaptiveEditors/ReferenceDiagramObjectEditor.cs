/*
 * Edits a reference to a master diagram. The top row picks which adaptive view of the master the
 * reference shows, and a collapsible section below lists text and image overrides for objects
 * inside the master. SetReferenceDiagramObject rebuilds the whole inspector through
 * GenerateInspectorContent, which clears the controls and refills them. Each override control is
 * registered in OverridesDictionary with a PagedMasterOverrideID. When that control changes, its
 * handler looks up the key and compares the control's value with the stored override. If they
 * differ, it sends a MasterOverridesEdit through the editor client and refreshes the master's
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.DocumentModel.Objects;
using Quaratia.Editors;
using Quaratia.Editors.Inspectors;
using Quaratia.Editors.Objects;
using Quaratia.Extensibility;
using Quaratia.Platform;
using Quaratia.Utils;
using Quaratia.DocumentModel;
using Quaratia.Localization;
using ClickEventArgs = global::C20.a2t;
using AlignmentPanel = global::sO9.UIBase;
using StringUtils = global::MelsaVan.StringExtensions;
using Grid = global::Quaratia.Platform.GridPanel;
using AdaptiveView = global::dln.ulx;

namespace AdaptiveEditors
{
    /// <summary>
    /// Stacks two children: the view-selection grid and the collapsible overrides section, both
    /// built in InitializeComponents.
    /// </summary>
    public class ReferenceDiagramObjectEditor : VerticalPanel
    {
        private ReferenceDiagramObject _obj;
        private readonly QuaratiaEditorClient _client;
        private VerticalPanel _overridesPanel;
        private ComboBox _viewSelect;
        private InspectorSection _overridesSection;
        private Grid _viewGrid;
        /// <summary>
        /// Maps each override input control to the override key it edits. Entries are added when
        /// controls are built and read back by the change handlers. A control must be registered
        /// here before its event fires. Cleared on every rebuild, so entries never outlive their
        /// controls.
        /// </summary>
        public readonly Dictionary<InspectorElement, PagedMasterOverrideID> OverridesDictionary = new Dictionary<InspectorElement, PagedMasterOverrideID>();
        /// <summary>
        /// Checked by viewSelect_Changed so that selection changes made while the inspector is
        /// being regenerated produce no edit.
        /// </summary>
        private bool _isGeneratingOverrides = false;
        /// <summary>
        /// Page ids copied into every new PagedMasterOverrideID; cleared at the start of each
        /// rebuild, so keys built during a rebuild copy its contents at that moment.
        /// </summary>
        private List<Guid> PageIDsToRefresh;

        private QuaratiaEditorClient Client
        {
            get { return _client; }
        }

        public ReferenceDiagramObject GetReferenceDiagramObject()
        {
            return _obj;
        }

        /// <summary>
        /// Replacing the object always rebuilds the whole inspector, discarding the old controls
        /// and their dictionary entries.
        /// </summary>
        public void SetReferenceDiagramObject(ReferenceDiagramObject value)
        {
            _obj = value;
            GenerateInspectorContent();
        }

        /// <summary>
        /// Builds the fixed control tree. GenerateInspectorContent only refills _viewSelect and
        /// _overridesPanel, so these controls must exist before it runs.
        /// </summary>
        private void InitializeComponents()
        {
            _viewGrid = new Grid();
            // A weighted left column holds the separator and a fill column takes the view combo; a
            // single auto-height row.
            _viewGrid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Weighted(2d, double.MinValue), GridSizing.GridSize.Fill });
            _viewGrid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });

            _viewSelect = new ComboBox();
            _viewSelect.SetStretch(true);
            _viewSelect.SetControlSize(ControlSize.RegularDoubleTall);
            _viewSelect.SetEditable(false);
            _viewSelect.SetShowDropDownArrow(true);
            _viewSelect.SetAutoWidth(true);
            _viewSelect.Changed += viewSelect_Changed;

            var separator = new InspectorElement();
            ScaleToDpi(2d);
            separator.Height = 2d;
            separator.SetStyleName(StringTable.Get(31950));
            _viewGrid.SetChildren(new InspectorElement[] { separator, _viewSelect });

            //Override list
            _overridesPanel = new VerticalPanel(true, 0d, true, null);
            _overridesPanel.Width = 230;
            _overridesPanel.Padding = 15;

            _overridesSection = new InspectorSection(Localizer.Translate(StringTable.Get(54538)), StringTable.Get(54560), false, false, -1d, false);
            _overridesSection.SetExpanded(true);

            // Wraps the override list so it aligns to the far side at the same 230 width as the
            // list, with a margin of 15 on two sides.
            AlignmentPanel scrollableInspectorContent = new AlignmentPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
            scrollableInspectorContent.HorizontalAlignment = LayoutAlignment.Far;
            scrollableInspectorContent.VerticalAlignment = LayoutAlignment.Fit;
            scrollableInspectorContent.Width = _overridesPanel.Width;
            scrollableInspectorContent.SetMargin(new Thickness(0d, 0d, 15d, 15d));
            scrollableInspectorContent.Content = _overridesPanel;
            _overridesSection.SetContent(scrollableInspectorContent);

            SetChildren(new InspectorElement[] { _viewGrid, _overridesSection });
        }

        /// <summary>
        /// Applies the chosen adaptive view to the referenced object's style. The edit is
        /// constructed from the object before SetViewId runs, then handed to the editor after the
        /// change.
        /// </summary>
        private void viewSelect_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Ignores changes raised while the inspector content is being generated.
            if (_isGeneratingOverrides)
                return;

            if (!CanEdit())
                return;

            var edit = new ObjectPropertiesEdit(EnumerableUtils.Yield<ReferenceDiagramObject>(GetReferenceDiagramObject()), false, null);
            // Casts the selected item to the view-carrying combo item and stores that view's Id on
            // the style.
            GetReferenceDiagramObject().GetStyle().SetViewId(((ComboBoxItem<AdaptiveView>)(object)_viewSelect.GetSelectedItem()).Value.Id);
            AddEdit(edit);
        }

        /// <summary>
        /// Rebuilds the inspector from the current object, returning at once while the project is
        /// closing. The flag's setter and its value on entry go to ValueRestorer for the span of
        /// the block. DeferUpdates wraps all control changes in the same block.
        /// </summary>
        private void GenerateInspectorContent()
        {
            if (Client.IsClosingProject())
                return;

            using (ValueRestorer.Create(new Setter<bool>(SetIsGeneratingOverrides), _isGeneratingOverrides))
            using (DeferUpdates(true))
            {
                // Clearing everything first keeps a repeated call from duplicating items or
                // leaving stale dictionary keys.
                PageIDsToRefresh.Clear();

                _viewSelect.Clear();
                _overridesPanel.RemoveAll();

                OverridesDictionary.Clear();

                if (GetReferenceDiagramObject() != null)
                {
                    // The view list is filled only when the master has an adaptive view set;
                    // otherwise _viewSelect stays empty and the grid is hidden below.
                    if (MasterExtensions.AdaptiveViewSet(GetReferenceDiagramObject().ReferredMaster) != null)
                    {
                        _viewSelect.Items = ComboBox.GetItemsFromAdaptiveViews(GetReferenceDiagramObject().MasterViews);

                        // With no current view on the reference, the master's default adaptive
                        // view is selected instead.
                        AdaptiveView current = GetReferenceDiagramObject().CurrentView != null ? GetReferenceDiagramObject().CurrentView : null;
                        _viewSelect.SetSelectedView(current ?? GetReferenceDiagramObject().MasterViews.DefaultAdaptiveView);
                    }

                    // Flattens the descendants of the reference's diagram objects into a list.
                    // Each one goes to AddNewOverride, which skips objects with nothing to
                    // override.
                    var objects = global::eIpl.DiagramObjectExtensions.Descendants(GetReferenceDiagramObject().DiagramObjects, false, true, false, false, false, false, null).ToList();

                    foreach (var diagramObject in objects)
                    {
                        AddNewOverride(diagramObject);
                    }
                }

                // Hides the view row when there is nothing to choose.
                _viewGrid.Visible = _viewSelect.Items.Any();
            }
        }

        /// <summary>
        /// Builds at most one labeled block per object. It adds a text input when the object is a
        /// text rectangle with non-blank text. It adds an image input when the object has the image
        /// capability and either has an image or is an image box. Example: a text rectangle with
        /// text but no image capability yields a block with only a text input; an object meeting
        /// neither test adds nothing.
        /// </summary>
        private void AddNewOverride(DiagramObject diagramObject)
        {
            InspectorElement textOverrideControl = null;
            InspectorElement imageOverrideControl = null;
            bool hasOverride = false;

            if (diagramObject is TextRectObject && !StringUtils.IsBlank(diagramObject.Text))
            {
                textOverrideControl = GetTextOverrideControl(diagramObject);
                hasOverride = true;
            }

            if (CapabilityExtensions.Image(diagramObject.Capabilities)
                && (!diagramObject.GetStyle().Image.IsEmpty() || diagramObject is ImageBox))
            {
                imageOverrideControl = GetImageOverrideControl(diagramObject);
                hasOverride = true;
            }

            if (!hasOverride)
                return;

            // The controls stack with spacing of 17, and the labeled block matches the list's 230
            // width.
            VerticalPanel overrideControls = new VerticalPanel(true, 17d, true, null);
            if (textOverrideControl != null)
                overrideControls.Add(textOverrideControl, true);
            if (imageOverrideControl != null)
                overrideControls.Add(imageOverrideControl, true);

            VerticalPanel overridePanel = LabeledPanel.Create(diagramObject.DisplayName, overrideControls, false);
            overridePanel.Width = 230;
            _overridesPanel.Add(overridePanel, true);
        }

        /// <summary>
        /// Builds a combo listing the master's views plus None. It selects the stored view override
        /// for the given reference object. It shows None when there is no override or the stored id
        /// matches no view.
        /// </summary>
        private InspectorElement GetViewOverrideControl(ReferenceDiagramObject referenceObject)
        {
            ComboBox viewSelect = new ComboBox();
            viewSelect.SetEditable(false);
            viewSelect.SetAutoWidth(true);
            // None is appended as the choice shown when no view override is stored.
            viewSelect.Items = ComboBox.GetItemsFromAdaptiveViews(referenceObject.MasterViews.AdaptiveViews.Concat(new AdaptiveView[] { AdaptiveView.None }));

            var overrideID = new PagedMasterOverrideID(GetReferenceDiagramObject().ReferredMaster, EnumerableUtils.Copy(PageIDsToRefresh), null, referenceObject.GetId());
            Guid? viewOverride = GetReferenceDiagramObject().GetViewOverride(overrideID);
            AdaptiveView selectedView = viewOverride.HasValue ? referenceObject.MasterViews.FindView(viewOverride.Value, null) : null;
            viewSelect.SetSelectedView(selectedView ?? AdaptiveView.None);

            viewSelect.Changed += ViewOverrideChanged;
            OverridesDictionary[viewSelect] = overrideID;

            return viewSelect;
        }

        /// <summary>
        /// Returns when the selected view Id equals the stored override, so re-selecting the same
        /// view adds no edit. The comparison is nullable: with no stored override, any selection
        /// counts as a change.
        /// </summary>
        private void ViewOverrideChanged(object sender, SelectionChangedEventArgs e)
        {
            var viewSelect = (ComboBox)sender;
            var overrideID = OverridesDictionary[viewSelect];
            Guid? viewOverride = GetReferenceDiagramObject().GetViewOverride(overrideID);
            Guid selectedViewId = ((ComboBoxItem<AdaptiveView>)(object)viewSelect.GetSelectedItem()).Value.Id;
            if (viewOverride == selectedViewId)
                return;

            if (!CanEdit())
                return;

            AddEdit(new MasterOverridesEdit(GetReferenceDiagramObject(), overrideID, GetReferenceDiagramObject().GeNewOverrideForView(overrideID, ((ComboBoxItem<AdaptiveView>)(object)viewSelect.GetSelectedItem()).Value.Id)));
            // Instances of the master are refreshed after the edit is added.
            GetReferenceDiagramObject().RefreshInstances();
        }

        /// <summary>
        /// The image input starts from the stored image override for this object's key, which may
        /// be absent.
        /// </summary>
        private InspectorElement GetImageOverrideControl(DiagramObject diagramObject)
        {
            var overrideID = new PagedMasterOverrideID(GetReferenceDiagramObject().ReferredMaster, EnumerableUtils.Copy(PageIDsToRefresh), null, diagramObject.GetId());
            var imageOverrideInput = new ImageInput(GetReferenceDiagramObject().GetImageOverride(overrideID));

            OverridesDictionary[imageOverrideInput] = overrideID;
            imageOverrideInput.ImageChanged += ImageOverrideChanged;

            return imageOverrideInput;
        }

        /// <summary>
        /// Adds an edit only when the preview's image differs from the stored override, so events
        /// that leave the image unchanged add nothing.
        /// </summary>
        private void ImageOverrideChanged(object sender, EventArgs e)
        {
            var imageInput = sender as ImageInput;
            var overrideID = OverridesDictionary[imageInput];
            if (GetReferenceDiagramObject().GetImageOverride(overrideID) != imageInput.DiagramImage)
            {
                AddEdit(new MasterOverridesEdit(GetReferenceDiagramObject(), overrideID, GetReferenceDiagramObject().GetNewOverrideForImage(overrideID, imageInput.DiagramImage)));
                GetReferenceDiagramObject().RefreshInstances();
            }
        }

        /// <summary>
        /// Multi-line text input whose placeholder shows the first 20 characters of the object's
        /// master text. An empty input still shows which text the override would replace.
        /// </summary>
        private InspectorElement GetTextOverrideControl(DiagramObject diagramObject)
        {
            TextInput input = new TextInput();
            input.SetMultiline(true);
            input.SetAcceptsReturn(true);
            input.SetMinimumLines(1);
            input.SetPlaceholder(StringUtils.First(diagramObject.Text, 20));

            var pagedOverrideId = new PagedMasterOverrideID(GetReferenceDiagramObject().ReferredMaster, EnumerableUtils.Copy(PageIDsToRefresh), null, diagramObject.GetId());
            var textOverride = GetReferenceDiagramObject().GetTextOverride(pagedOverrideId);
            // Only a stored override fills the input; otherwise it stays empty and the placeholder
            // shows.
            if (textOverride != null)
                input.Text = textOverride;

            OverridesDictionary[input] = pagedOverrideId;
            input.TextEdited += TextChanged;

            return input;
        }

        /// <summary>
        /// Compares the input text with the stored override for the key and adds an edit only when
        /// they differ, then refreshes instances. Typing text equal to the master text still
        /// differs from a null override, so it creates an override.
        /// </summary>
        private void TextChanged(object sender, EventArgs e)
        {
            var textInput = (TextInput)sender;
            var overridePageID = OverridesDictionary[textInput];
            if (GetReferenceDiagramObject().GetTextOverride(overridePageID) != textInput.Text)
            {
                AddEdit(new MasterOverridesEdit(GetReferenceDiagramObject(), overridePageID, GetReferenceDiagramObject().GetNewOverrideForText(overridePageID, textInput.Text)));
                GetReferenceDiagramObject().RefreshInstances();
            }
        }

        /// <summary>
        /// Every edit from this panel goes through the editor client's AddEdit with false as the
        /// second argument.
        /// </summary>
        private void AddEdit(IEdit edit)
        {
            Client.Editor.AddEdit(edit, false);
        }

        private void SetIsGeneratingOverrides(bool value)
        {
            _isGeneratingOverrides = value;
        }

        /// <summary>
        /// Image picker for one override: an import button above a clearable, drop-enabled preview.
        /// It republishes the preview's changes as its own ImageChanged event.
        /// </summary>
        private class ImageInput : Grid
        {
            /// <summary>
            /// Subscribers are stored here; the event's add and remove accessors forward to it.
            /// </summary>
            private readonly global::pIyO.SimpleWeakEvent _imageChangedHandlers;
            private readonly ImageView _imagePreview;

            public event EventHandler ImageChanged
            {
                add { _imageChangedHandlers.Add(value, true); }
                remove { _imageChangedHandlers.Remove(value); }
            }

            private void OnImageChanged(EventArgs e)
            {
                _imageChangedHandlers.Invoke(this, e);
            }

            internal ImageView ImagePreview
            {
                get { return _imagePreview; }
            }

            /// <summary>
            /// Reads the image currently held by the preview rather than a cached copy, so it
            /// reflects imports, drops and clears.
            /// </summary>
            public ImageData DiagramImage
            {
                get { return ImagePreview.GetImage(); }
            }

            public ImageInput(ImageData? image)
            {
                _imageChangedHandlers = new global::pIyO.SimpleWeakEvent();
                SetSpacing(10d);
                SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
                SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });

                ImageView imagePreview = new ImageView();
                imagePreview.SetMinimumSize(new Dimension(16d, 16d));
                imagePreview.SetShowBorder(true);
                imagePreview.SetAllowDrop(true);
                imagePreview.SetBorderDashStyle(AxDashStyle.Dash);
                imagePreview.SetClearable(true);
                _imagePreview = imagePreview;

                // A null image leaves the preview empty.
                if (image.HasValue)
                    ImagePreview.SetImage(image.Value);

                // Handlers are attached only after the starting image is set, so that initial
                // SetImage happens before anyone listens.
                ImagePreview.ImageChanged += ImagePreview_ImageChanged;
                ImagePreview.ClearRequested += ImagePreview_ClearRequested;

                Button importButton = new Button();
                importButton.Text = Localizer.Translate(StringTable.Get(202866));
                importButton.Click += ImportButton_Click;

                AlignmentPanel buttonPanel = new AlignmentPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
                buttonPanel.HorizontalAlignment = LayoutAlignment.Fill;
                buttonPanel.VerticalAlignment = LayoutAlignment.Center;
                buttonPanel.AddControl(importButton, true);

                SetChildren(new InspectorElement[] { buttonPanel, ImagePreview });
            }

            /// <summary>
            /// Clearing stores ImageData.Empty in the preview.
            /// </summary>
            private void ImagePreview_ClearRequested(object sender, EventArgs e)
            {
                ImagePreview.SetImage(ImageData.Empty);
            }

            private void ImagePreview_ImageChanged(object sender, EventArgs e)
            {
                OnImageChanged(EventArgs.Empty);
            }

            /// <summary>
            /// A cancelled pick returns null and leaves the current image as it is; a picked image
            /// replaces the preview's image.
            /// </summary>
            private void ImportButton_Click(object sender, ClickEventArgs e)
            {
                ImageData? image = ImagePicker.PickImage(true);
                if (!image.HasValue)
                    return;

                ImagePreview.SetImage(image.Value);
            }
        }
    }
}
