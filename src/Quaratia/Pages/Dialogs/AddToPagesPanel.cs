/*
 * Builds a dialog panel where the user ticks pages in the document's page tree and, when
 * ShowOptions is true, also picks placement and skip options. BuildLayout creates every control,
 * seeds each from the panel's current property values, attaches change handlers, then nests the
 * controls and assigns the result to Content. Most of the change handlers copy one control's state
 * back into a property with a private setter, so callers read the user's choices from the public
 * properties rather than from the controls. The four tool buttons only change check marks in the
 * tree.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Utilities;
using V0H;
using ClickEventArgs = global::C20.a2t;
using IconButton = global::sWC.MWO;
using Theme = global::Quaratia.RP.Core.Theme;
using Icons = global::t7O.c77;

namespace Quaratia.Pages.Dialogs
{
    public class AddToPagesPanel : DialogContent
    {
        private readonly ProjectDocument _document;
        private readonly string _description;
        private readonly bool _showOptions;
        private IEnumerable<Guid> _selectedPageIds;
        private bool _skipPagesWithItem;
        /// <summary>
        /// Backing value for PlaceInBackground; BuildLayout reads it to seed the background radio,
        /// and the radio's handler overwrites it afterwards.
        /// </summary>
        private bool _placeInBackground;
        private bool _sendToBack;
        /// <summary>
        /// LocationX and LocationY seed the two spinners and then track them, with no clamping of
        /// their own beyond the spinners' range.
        /// </summary>
        private double _locationX;
        private double _locationY;
        private GridBox _treeArea;
        private PageTreeView _pageTree;
        private ToolButton _selectAllButton;
        private ToolButton _selectNoneButton;
        private ToolButton _selectChildrenButton;
        private ToolButton _deselectChildrenButton;
        private RadioOption _placeInBackgroundRadio;
        private RadioOption _specifyLocationRadio;
        private StackBox _locationPanel;
        private SpinBox _xSpinner;
        private SpinBox _ySpinner;
        private CheckOption _sendToBackCheck;
        private CheckOption _skipPagesCheck;

        public ProjectDocument Document
        {
            get { return _document; }
        }

        public string Description
        {
            get { return _description; }
        }

        public bool ShowOptions
        {
            get { return _showOptions; }
        }

        public IEnumerable<Guid> SelectedPageIds
        {
            get { return _selectedPageIds; }
            private set { _selectedPageIds = value; }
        }

        public bool SkipPagesWithItem
        {
            get { return _skipPagesWithItem; }
            private set { _skipPagesWithItem = value; }
        }

        public bool PlaceInBackground
        {
            get { return _placeInBackground; }
            private set { _placeInBackground = value; }
        }

        public bool SendToBack
        {
            get { return _sendToBack; }
            private set { _sendToBack = value; }
        }

        public double LocationX
        {
            get { return _locationX; }
            private set { _locationX = value; }
        }

        public double LocationY
        {
            get { return _locationY; }
            private set { _locationY = value; }
        }

        private void PageTree_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            SelectedPageIds = _pageTree.GetCheckedIds();
        }

        private void PageTree_NodeActivated(object sender, EventArgs e)
        {
        }

        private void PageTree_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void SelectAll_Click(object sender, ClickEventArgs e)
        {
            _pageTree.CheckAll();
        }

        private void SelectNone_Click(object sender, ClickEventArgs e)
        {
            _pageTree.UncheckAll();
        }

        /// <summary>
        /// Acts on the highlighted tree node, not on the checked ones, so the user must select a
        /// node first.
        /// </summary>
        private void SelectChildren_Click(object sender, ClickEventArgs e)
        {
            // When no node is selected this is null and the click does nothing, rather than
            // passing null into CheckChildren.
            var node = _pageTree.GetSelectedNode();
            if (node != null)
            {
                _pageTree.CheckChildren(node);
            }
        }

        private void DeselectChildren_Click(object sender, ClickEventArgs e)
        {
            // Same null guard as SelectChildren_Click: with no highlighted node the uncheck is
            // skipped.
            var node = _pageTree.GetSelectedNode();
            if (node != null)
            {
                _pageTree.UncheckChildren(node);
            }
        }

        private void BuildLayout()
        {
            // Controls are created first and only nested at the end of this method, so every child
            // exists before any container receives it.
            var root = new GridBox();
            // Five rows where only the second is Fill; the five children added at the end, in the
            // same order, put the tree area in that row so it takes the spare height.
            root.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            root.SetColumns(new[] { GridSizing.GridSize.Fill });
            root.SetRowSpacing(DialogContent.ItemSpacing);

            var descriptionLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // Description is only read here, so a later change to it does not update the label.
            descriptionLabel.Text = Description;

            _treeArea = new GridBox();
            // Auto row for the button bar and Fill row for the tree frame, matching the two
            // children added to _treeArea later.
            _treeArea.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
            _treeArea.SetColumns(new[] { GridSizing.GridSize.Fill });

            var treeFrame = new HeaderPanel();
            // Not collapsible, so the tree cannot be hidden behind its header.
            treeFrame.SetCollapsible(false);
            treeFrame.SetHeader(StringTable.Get(31478));

            _pageTree = new PageTreeView();
            _pageTree.SetShowCheckBoxes(true);
            // The explicit cast throws InvalidCastException if the document's tree root is not a
            // PageTreeNode.
            _pageTree.SetRoot((PageTreeNode)Document.GetPageTree());
            _pageTree.AddNodeActivated(PageTree_NodeActivated);
            _pageTree.AddSelectionChanged(PageTree_SelectionChanged);

            var buttonRow = new GridBox();
            buttonRow.SetMargin(Theme.Current.GetToolbarMargin());
            // Puts 5 units between the four tool buttons, which all use the same 5 spacing inside.
            buttonRow.SetColumnSpacing(5d);
            buttonRow.SetRows(new[] { GridSizing.GridSize.Auto });
            buttonRow.SetColumns(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });

            _selectAllButton = new IconButton(Icons.select_all, LocalReader.Read(StringTable.Get(100478)), 5d);
            _selectAllButton.AddClick(SelectAll_Click);
            _selectNoneButton = new IconButton(Icons.select_none, LocalReader.Read(StringTable.Get(100502)), 5d);
            _selectNoneButton.AddClick(SelectNone_Click);
            _selectChildrenButton = new IconButton(Icons.select_all_children, LocalReader.Read(StringTable.Get(32532)), 5d);
            _selectChildrenButton.AddClick(SelectChildren_Click);
            _deselectChildrenButton = new IconButton(Icons.deselect_all_children, LocalReader.Read(StringTable.Get(32566)), 5d);
            _deselectChildrenButton.AddClick(DeselectChildren_Click);

            var placementGroup = new GroupFrame();
            placementGroup.Text = LocalReader.Read(StringTable.Get(100528));
            // With ShowOptions false this group and the options group below are hidden, leaving
            // only the description, tree and note visible.
            placementGroup.Visible = ShowOptions;
            placementGroup.SetMargin(new Margin(0d, DialogContent.GroupSpacing, 0d, 0d));

            var placementStack = new StackBox(true, 0d, true, (IEnumerable<ViewElement>)null);
            placementStack.SetSpacing(DialogContent.ItemSpacing);

            var locationChoice = new ChoiceGroup();

            var radioStack = new StackBox(true, 0d, true, (IEnumerable<ViewElement>)null);
            radioStack.SetSpacing(DialogContent.ItemSpacing);

            // Both radios go into one ChoiceGroup through radioStack, and only the background
            // radio is seeded from a property.
            _placeInBackgroundRadio = new RadioOption("", ControlSize.Regular, true, false, false, true);
            _placeInBackgroundRadio.Text = LocalReader.Read(StringTable.Get(100548));

            _specifyLocationRadio = new RadioOption("", ControlSize.Regular, true, false, false, true);
            _specifyLocationRadio.Text = LocalReader.Read(StringTable.Get(100610));

            _locationPanel = new StackBox(true, 0d, true, (IEnumerable<ViewElement>)null);
            // Lays the location controls out in a row: X label, X spinner, unit, Y label, Y
            // spinner, unit.
            _locationPanel.Vertical = false;
            _locationPanel.SetSpacing(5d);

            var xLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            xLabel.Text = LocalReader.Read(StringTable.Get(100646));
            // A left margin of 23 indents the X label so the coordinate row sits under the radio
            // text, while the Y label gets only 5 from its spinner.
            xLabel.Margin = new global::Quaratia.RectD(23d, 0d, 0d, 0d);

            _xSpinner = new SpinBox(true);
            // Both spinners accept values from -1000 to 10000, so a LocationX of 12000 would be
            // outside their range.
            _xSpinner.SetMaximum(10000d);
            _xSpinner.SetMinimum(-1000d);
            _xSpinner.SetWidth(40d);

            var xUnitLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            xUnitLabel.Text = LocalReader.Read(StringTable.Get(100660));

            var yLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            yLabel.Text = LocalReader.Read(StringTable.Get(100668));
            yLabel.Margin = new global::Quaratia.RectD(5d, 0d, 0d, 0d);

            _ySpinner = new SpinBox(true);
            _ySpinner.SetMaximum(10000d);
            _ySpinner.SetMinimum(-1000d);
            _ySpinner.SetWidth(40d);

            var yUnitLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            yUnitLabel.Text = LocalReader.Read(StringTable.Get(100660));

            _sendToBackCheck = new CheckOption("", ControlSize.Regular, true, false, false, true);
            _sendToBackCheck.Text = LocalReader.Read(StringTable.Get(100680));

            var optionsGroup = new GroupFrame();
            optionsGroup.Text = LocalReader.Read(StringTable.Get(100708));
            optionsGroup.Visible = ShowOptions;
            optionsGroup.SetMargin(new Margin(0d, DialogContent.GroupSpacing, 0d, 0d));

            _skipPagesCheck = new CheckOption("", ControlSize.Regular, true, false, false, true);
            _skipPagesCheck.Text = LocalReader.Read(StringTable.Get(100726));

            // Fit alignment on both axes is set first, then horizontal is changed to Near so the
            // note hugs the left edge.
            var noteBox = new AlignBox(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Margin));
            noteBox.HorizontalAlignment = LayoutAlignment.Near;
            noteBox.VerticalAlignment = LayoutAlignment.Fit;

            var noteLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            noteLabel.Text = LocalReader.Read(StringTable.Get(100848));
            noteLabel.Margin = new global::Quaratia.RectD(0d, 5d, 0d, 0d);

            treeFrame.Content = _pageTree;
            // Binds the tree to the document after it is placed in its frame.
            _pageTree.Bind(Document);

            // Seeding happens before the handlers are attached below, so these assignments cannot
            // fire the handlers and write the same values back.
            _placeInBackgroundRadio.Selected = PlaceInBackground;
            // The coordinate row starts enabled only if the specify-location radio is already
            // selected; afterwards its handler keeps this in step.
            _locationPanel.SetEnabled(_specifyLocationRadio.Selected);
            _xSpinner.Value = LocationX;
            _ySpinner.Value = LocationY;
            _sendToBackCheck.Selected = SendToBack;
            _skipPagesCheck.Selected = SkipPagesWithItem;

            // From here on, every user change to these six controls flows back into the matching
            // property or panel state.
            _placeInBackgroundRadio.AddSelectedChanged(PlaceInBackgroundRadio_SelectedChanged);
            _specifyLocationRadio.AddSelectedChanged(SpecifyLocationRadio_SelectedChanged);
            _xSpinner.AddValueChanged(XSpinner_ValueChanged);
            _ySpinner.AddValueChanged(YSpinner_ValueChanged);
            _sendToBackCheck.AddSelectedChanged(SendToBackCheck_SelectedChanged);
            _skipPagesCheck.AddSelectedChanged(SkipPagesCheck_SelectedChanged);

            // Assembly runs from the innermost containers outwards, ending with the root grid.
            noteBox.SetChild(noteLabel, true);
            optionsGroup.SetChild(_skipPagesCheck, true);
            _locationPanel.AddChildren(new ViewElement[] { xLabel, _xSpinner, xUnitLabel, yLabel, _ySpinner, yUnitLabel });
            radioStack.AddChildren(new ViewElement[] { _placeInBackgroundRadio, _specifyLocationRadio });
            locationChoice.SetChild(radioStack, true);
            placementStack.AddChildren(new ViewElement[] { locationChoice, _locationPanel, _sendToBackCheck });
            placementGroup.SetChild(placementStack, true);
            buttonRow.AddChildren(new ViewElement[] { _selectAllButton, _selectNoneButton, _selectChildrenButton, _deselectChildrenButton });
            _treeArea.AddChildren(new ViewElement[] { buttonRow, treeFrame });
            // Child order here fixes which grid row each element gets, so reordering this list
            // moves the tree out of the Fill row.
            root.AddChildren(new ViewElement[] { descriptionLabel, _treeArea, placementGroup, optionsGroup, noteBox });

            // Assigning Content last hands the fully built tree of controls to the dialog in one
            // step.
            Content = root;
        }

        /// <summary>
        /// Only the background radio's state is stored; choosing the other radio is seen as
        /// PlaceInBackground turning false.
        /// </summary>
        private void PlaceInBackgroundRadio_SelectedChanged(object sender, EventArgs e)
        {
            PlaceInBackground = _placeInBackgroundRadio.Selected;
        }

        /// <summary>
        /// Enables or greys out the X and Y controls; it stores no property, so the spinner values
        /// persist while disabled.
        /// </summary>
        private void SpecifyLocationRadio_SelectedChanged(object sender, EventArgs e)
        {
            _locationPanel.SetEnabled(_specifyLocationRadio.Selected);
        }

        private void XSpinner_ValueChanged(object sender, EventArgs e)
        {
            // Copies the spinner value on every change, so LocationX always matches the last value
            // shown.
            LocationX = _xSpinner.Value;
        }

        private void YSpinner_ValueChanged(object sender, EventArgs e)
        {
            LocationY = _ySpinner.Value;
        }

        private void SendToBackCheck_SelectedChanged(object sender, EventArgs e)
        {
            // Mirrors the send-to-back box into SendToBack, the only place that property is
            // written after seeding.
            SendToBack = _sendToBackCheck.Selected;
        }

        private void SkipPagesCheck_SelectedChanged(object sender, EventArgs e)
        {
            // Mirrors the skip box into SkipPagesWithItem for callers to read once the dialog
            // closes.
            SkipPagesWithItem = _skipPagesCheck.Selected;
        }
    }
}
