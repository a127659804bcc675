/*
 * Lets the user pick a model object from a checkable tree, with a search field above it that
 * refilters the tree on every text change. The grid holds an instruction label, the search field
 * and a panel containing the tree. SubmitButton reads the model of the first checked node, and
 * when set it checks the matching node, then refreshes and expands the tree. When _singleSelection
 * is true, checking a node unchecks every other checked node. IsShareableObject tests objects
 * against the SupportedTypes list.
 */
using System;
using System.Linq;
using Quaratia.Platform;
using ModelObject = global::eI6b.FI6j;
using DialogBase = global::Quaratia.Platform.UI.Controls.DialogContent;
using LabelControl = global::Quaratia.Platform.UI.Controls.Label;
using ControlBase = global::Qw3.kwG;

namespace Quaratia.Compiler.Dialogs
{
    public class TreeSelectionDialog : DialogBase 
    {
        /// <summary>
        /// Captured once when the type is initialised; IsShareableObject tests against this array.
        /// </summary>
        public static readonly string[] SupportedTypes = Strings.SupportedPages;

        protected GridPanel _mainFlow;
        protected LabelControl _labelInstruction;
        private SearchField _searchField;

        public SelectionTree Tree;
        /// <summary>
        /// When true, OnChangedSelection keeps at most one node checked.
        /// </summary>
        protected readonly bool _singleSelection;

        private void InitUI()
        {
            _mainFlow = new GridPanel
            {
                Columns = new[] { GridSizing.GridSize.Fill },
                Rows = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Fill, GridSizing.GridSize.Auto }
            };

            _labelInstruction = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = Strings.Dialog_DestinationTreeViewLabel };
            _labelInstruction.AutoSize(true);

            _searchField = new SearchField(null, true, false, true, ControlSize.Small, true);
            // The search gets each node's text through SelectionTree.GetNodeText.
            _searchField.SetTextSelector(SelectionTree.GetNodeText);
            // A top margin of 10 separates the search field from the instruction label.
            _searchField.Margin = new Thickness(0, 10, 0, 0);
            _searchField.TextChanged += OnFilterChanged;

            var stack = new ContentPanel { BorderVisible = false, Margin = new Thickness(0, 5, 0, 0) };

            Tree = new SelectionTree();
            Tree.NodeCheckChanged += OnChangedSelection;
            stack.Content = Tree;

            _mainFlow.AddChildren(new ControlBase[] { _labelInstruction, _searchField, stack });
            Content = _mainFlow;
        }

        private void OnFocused(object sender, EventArgs e)
        {
            _searchField.Focus();
        }

        protected static bool IsShareableObject(object obj)
        {
            return ObjectTypes.IsOneOf(obj, SupportedTypes);
        }

        public ModelObject SubmitButton
        {
            get
            {
                // Each checked node must be a ModelTreeNode, or the cast throws. With none checked
                // the result is null, and with several checked only the first is returned.
                return Tree.GetCheckedNodes().Select(checkedNode => ((ModelTreeNode)checkedNode).GetModel()).FirstOrDefault();
            }
            set
            {
                // A null value leaves the tree untouched, so setting null does not clear an
                // existing check.
                if (value != null)
                {
                    ModelTreeNode node = Tree.FindNode(value);
                    // An object not found in the tree checks nothing, but the tree is still
                    // refreshed and expanded.
                    if (node != null)
                    {
                        node.CheckState = ButtonState.Selected;
                    }
                    Tree.RefreshNodes();
                    Tree.ExpandNodes();
                }
            }
        }

        private void OnFilterChanged(object sender, EventArgs e)
        {
            // Runs the search again with the field's current filter on every change; the other two
            // arguments stay fixed.
            Tree.Search(_searchField.GetFilter(null), "", false);
        }

        private void OnChangedSelection(object sender, TreeNodeEvents.CheckChangedArgs e)
        {
            var node = (ModelTreeNode)e.Node;
            // Unchecking needs no handling, because only a newly checked node can break the
            // single-selection rule.
            if (ButtonStates.Selected(node.CheckState))
            {
                if (_singleSelection)
                {
                    // Every other checked node is unchecked. Checking B while A is checked leaves
                    // only B checked.
                    foreach (ITreeNode other in Tree.GetCheckedNodes().Where(n => n != node))
                    {
                        other.CheckState = ButtonState.Unselected;
                    }
                }
            }
        }
    }
}
