/*
 * Builds a panel where the user sets a node icon and picks which document nodes it should apply
 * to. The layout wires an icon picker to choose and clear buttons. The buttons replace the
 * picker's image and set IsChanged, and the picker's ImageChanged event copies each new image into
 * Image. Image should be set before InitializeLayout runs, because the picker is seeded from it
 * there. When the dialog closes, OnAccepted combines the selected scope radio button with Nodes to
 * fill TargetNodes, the property marked as dialog output.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Localization;
using SizeD = global::Geometry.Size2D;
using ClickEventArgs = global::C20.a2t;
using AlignmentPanel = global::sO9.UIBase;
using Label = global::V0H.TextLabel;
using Grid = global::MelsaVan.Models.Grid.GridTrackSizeList;
using StackPanel = global::Quaratia.Platform.StackPanel;
using ContentPanel = global::H4h.k4c;

namespace MelsaVan.Icons
{
    /// <summary>
    /// Lets the user pick or clear an icon and choose which tree nodes it applies to.
    /// </summary>
    public class NodeIconEditor : ContentPanel
    {
        private IconPicker _iconPicker;
        private RadioButton _selectedNodesRadio;
        private RadioButton _siblingsRadio;
        private RadioButton _siblingsAndDescendantsRadio;
        private NodeIcon _image;
        /// <summary>
        /// Set to true by the choose and clear handlers, and only when the icon actually differs.
        /// Within this class it is never reset to false.
        /// </summary>
        private bool _isChanged;
        private IEnumerable<DocumentNode> _nodes;
        private IEnumerable<DocumentNode> _targetNodes;

        private void InitializeLayout()
        {
            Grid grid = new Grid();
            // Four auto-sized rows, one for each child added at the end: header label, icon row,
            // scope group and note label. The single fill column stretches them to the panel
            // width.
            grid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            grid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            grid.SetSpacing(5d);
            Grid root = grid;

            Label iconLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            iconLabel.Text = Localizer.Translate(StringTable.Get(173496));

            StackPanel iconRow = new StackPanel(true, 0d, true, (IEnumerable<UiElement>)null);
            iconRow.Vertical = false;
            iconRow.SetPadding(new Thickness(10d, 10d, 0d, 5d));
            iconRow.SetSpacing(5d);

            IconPicker picker = new IconPicker();
            picker.SetIconSize(new SizeD(16d, 16d));
            picker.SetCompact(true);
            _iconPicker = picker;

            // A host of fixed 300-unit width keeps the button row a set size beside the picker and
            // centers it vertically.
            AlignmentPanel buttonsHost = new AlignmentPanel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Thickness));
            buttonsHost.VerticalAlignment = LayoutAlignment.Center;
            buttonsHost.Width = 300d;

            StackPanel buttons = new StackPanel(true, 0d, true, (IEnumerable<UiElement>)null);
            buttons.Vertical = false;
            buttons.SetSpacing(5d);

            Button chooseButton = new Button();
            chooseButton.SetAutoSize(true);
            chooseButton.Text = Localizer.Translate(StringTable.Get(93746));
            chooseButton.Click += OnChooseIconClicked;

            Button clearButton = new Button();
            clearButton.SetAutoSize(true);
            clearButton.Text = Localizer.Translate(StringTable.Get(113006));
            clearButton.Click += OnClearIconClicked;

            GroupBox scopeGroup = new GroupBox();
            scopeGroup.Text = Localizer.Translate(StringTable.Get(166786));

            BorderPanel scopeBorder = new BorderPanel();

            StackPanel scopeOptions = new StackPanel(true, 0d, true, (IEnumerable<UiElement>)null);
            scopeOptions.SetSpacing(5d);

            // The three radio buttons share one stack panel inside the scope group. GetTargetNodes
            // reads their Selected flags in the order they are created here.
            RadioButton selectedRadio = new RadioButton("", ControlSize.Regular, true, false, false, true);
            selectedRadio.Text = Localizer.Translate(StringTable.Get(173670));
            _selectedNodesRadio = selectedRadio;

            RadioButton siblingsRadio = new RadioButton("", ControlSize.Regular, true, false, false, true);
            siblingsRadio.Text = Localizer.Translate(StringTable.Get(173702));
            _siblingsRadio = siblingsRadio;

            RadioButton descendantsRadio = new RadioButton("", ControlSize.Regular, true, false, false, true);
            descendantsRadio.Text = Localizer.Translate(StringTable.Get(173750));
            // Siblings with descendants is the default scope, so TargetNodes comes from
            // GetParentDescendants unless the user picks another option.
            descendantsRadio.Selected = true;
            _siblingsAndDescendantsRadio = descendantsRadio;

            Label noteLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            noteLabel.Text = Localizer.Translate(StringTable.Get(173834));

            // The picker is seeded before the handler is attached, so this first SetImage does not
            // feed back into Image through OnIconPickerImageChanged.
            _iconPicker.SetImage(Image);
            _iconPicker.ImageChanged += OnIconPickerImageChanged;

            scopeOptions.AddChildren(new UiElement[] { _selectedNodesRadio, _siblingsRadio, _siblingsAndDescendantsRadio });
            scopeBorder.SetChild(scopeOptions, true);
            scopeGroup.SetChild(scopeBorder, true);
            buttons.AddChildren(new UiElement[] { chooseButton, clearButton });
            buttonsHost.AddControl(buttons, true);
            iconRow.AddChildren(new UiElement[] { _iconPicker, buttonsHost });
            // The child order must match the four rows defined above.
            root.AddChildren(new UiElement[] { iconLabel, iconRow, scopeGroup, noteLabel });
            Content = root;
        }

        private void OnIconPickerImageChanged(object sender, EventArgs e)
        {
            // Keeps Image in step with every picker change, including those made by the choose and
            // clear buttons.
            Image = _iconPicker.GetImage();
        }

        private void OnAccepted(object sender, DialogClosingEventArgs e)
        {
            // TargetNodes is computed only at close, so it reflects the scope in effect when the
            // dialog is accepted.
            TargetNodes = GetTargetNodes();
        }

        /// <summary>
        /// Tests the radios in order (selected nodes, siblings, siblings with descendants) and
        /// returns the first match, or null if none is selected. The wider scopes are resolved from
        /// Nodes by TreeNodeObject, so Nodes must be set first.
        /// </summary>
        private IEnumerable<DocumentNode> GetTargetNodes()
        {
            if (_selectedNodesRadio.Selected)
            {
                return Nodes;
            }
            if (_siblingsRadio.Selected)
            {
                return TreeNodeObject.GetSiblings(Nodes);
            }
            if (_siblingsAndDescendantsRadio.Selected)
            {
                return TreeNodeObject.GetParentDescendants(Nodes);
            }
            return null;
        }

        private void OnChooseIconClicked(object sender, ClickEventArgs e)
        {
            // If the chooser returns null, or the same icon the picker already shows, nothing
            // changes and IsChanged keeps its value.
            NodeIcon? icon = IconChooserDialog.ShowDialog(false);
            if (icon.HasValue && icon.Value != _iconPicker.GetImage())
            {
                _iconPicker.SetImage(icon.Value);
                IsChanged = true;
            }
        }

        private void OnClearIconClicked(object sender, ClickEventArgs e)
        {
            // Clearing an icon that is already None does nothing, so IsChanged turns true only
            // when an icon is actually removed.
            if (_iconPicker.GetImage() != NodeIcon.None)
            {
                _iconPicker.SetImage(NodeIcon.None);
                IsChanged = true;
            }
        }

        /// <summary>
        /// Holds the icon shown when the layout is built, and afterwards the picker's latest image.
        /// </summary>
        public NodeIcon Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }

        public bool IsChanged
        {
            get
            {
                return _isChanged;
            }
            set
            {
                _isChanged = value;
            }
        }

        /// <summary>
        /// The nodes the editor was opened for. GetTargetNodes widens this set according to the
        /// chosen scope.
        /// </summary>
        public IEnumerable<DocumentNode> Nodes
        {
            get
            {
                return _nodes;
            }
            set
            {
                _nodes = value;
            }
        }

        /// <summary>
        /// Filled by OnAccepted and marked as dialog output. It stays null until then, or if no
        /// scope radio is selected.
        /// </summary>
        [DialogOutput]
        public IEnumerable<DocumentNode> TargetNodes
        {
            get
            {
                return _targetNodes;
            }
            set
            {
                _targetNodes = value;
            }
        }
    }
}
