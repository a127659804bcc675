/*
 * Lets a user rename a dynamic panel and edit its ordered list of states, each a name paired with
 * a PanelState that stays null for states added here. The states list and the on-screen stateList
 * are kept in step by inserting, moving and removing at the same index in both. Edit, Edit All and
 * an item double-click record which state to open, or that all should open, and then call Ok.
 * Objects of deleted states collect in removedObjects and duplication info is kept per original
 * state, and both can be read through the public accessors.
 */
namespace QEN
{
    using System.Collections.Generic;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using FRF;
    using rdV = ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>;

    public class JEe : mEc.hEL
    {
        private nCs.HCP nameTextBox;

        private sWC.MWO addButton;

        private sWC.MWO duplicateButton;

        private sWC.MWO moveUpButton;

        private sWC.MWO moveDownButton;

        private sWC.MWO editButton;

        private sWC.MWO deleteButton;

        private H29.T2R stateList;

        private readonly bool canEdit;

        private readonly DynamicPanel dynamicPanel;

        /// <summary>
        /// Parallel to the stateList items: entry i holds the name and PanelState of list item i,
        /// so every change must touch both at the same index.
        /// </summary>
        private readonly List<rdV> states;

        /// <summary>
        /// Written only by SetSelectedIndex, from the Edit button or an item double-click, and read
        /// back through K7Va.
        /// </summary>
        private int selectedIndex;

        private bool editAllStates;

        private string panelName;

        /// <summary>
        /// Objects of deleted states that existed before duplication here, queued by OnDeleteClick.
        /// </summary>
        private readonly List<sR1> removedObjects;

        /// <summary>
        /// Keyed by the original state a duplicate was made from, not by the copy.
        /// </summary>
        private readonly Dictionary<global::Quaratia.Diagram.Interface.PanelState, CR0.cRQ> duplicatedStates;

        private void BuildLayout()
        {
            GridDefinitions.GridDefinition rootGrid = new GridDefinitions.GridDefinition();
            // Three rows: header (label and name box), the small states caption, then the body
            // that takes the remaining height.
            rootGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            rootGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            rootGrid.eYjO(10d);

            GridDefinitions.GridDefinition headerGrid = new GridDefinitions.GridDefinition();
            headerGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            headerGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            headerGrid.eYjO(5d);

            eCr.MCy nameLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            nameLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(136468));
            // Created here so the header grid can hold it; its initial text comes from panelName
            // below.
            nameTextBox = new nCs.HCP();

            eCr.MCy statesLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            statesLabel.fqBU(ControlSize.Small);
            statesLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(136510)).ToUpper();
            statesLabel.FF7y(fraD.xraI.qESJ(32452));

            GridDefinitions.GridDefinition bodyGrid = new GridDefinitions.GridDefinition();
            bodyGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            bodyGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });

            GridDefinitions.GridDefinition toolbarGrid = new GridDefinitions.GridDefinition();
            toolbarGrid.PYL2(hOX.TOf.Current.rqVU());
            toolbarGrid.tYj7(10d);
            toolbarGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            // Six fitted columns for the buttons, then a star column that holds the delete
            // container.
            toolbarGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });

            aWF.aW1 add = new aWF.aW1(t7O.c77.add, DfF.nf1.i2JE(fraD.xraI.qESJ(37520)), 5d);
            add.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37520));
            addButton = add;
            addButton.eYmH(OnAddClick);

            aWF.aW1 duplicate = new aWF.aW1(t7O.c77.duplicate, DfF.nf1.i2JE(fraD.xraI.qESJ(99182)), 5d);
            duplicate.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(99182));
            duplicateButton = duplicate;
            duplicateButton.eYmH(OnDuplicateClick);

            aWF.aW1 up = new aWF.aW1(t7O.c77.up, DfF.nf1.i2JE(fraD.xraI.qESJ(99912)), 5d);
            up.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37396));
            moveUpButton = up;
            moveUpButton.eYmH(OnMoveUpClick);

            aWF.aW1 down = new aWF.aW1(t7O.c77.down, DfF.nf1.i2JE(fraD.xraI.qESJ(99920)), 5d);
            down.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37414));
            moveDownButton = down;
            moveDownButton.eYmH(OnMoveDownClick);

            aWF.aW1 edit = new aWF.aW1(t7O.c77.edit_state, DfF.nf1.i2JE(fraD.xraI.qESJ(136536)), 5d);
            edit.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(136536));
            editButton = edit;
            editButton.eYmH(OnEditClick);

            aWF.aW1 editAllButton = new aWF.aW1(t7O.c77.multi, DfF.nf1.i2JE(fraD.xraI.qESJ(136560)), 5d);
            editAllButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(136560));
            irxv.srxh scale = editAllButton.hYd3();
            // Keeps the button's X scale and sets its Y scale to 0.5; this button is not kept in a
            // field, so only its click handler refers to it.
            editAllButton.MYdF(new irxv.srxh(scale.X, 0.5));
            editAllButton.eYmH(OnEditAllClick);

            aWF.aW1 delete = new aWF.aW1(t7O.c77.delete, DfF.nf1.i2JE(fraD.xraI.qESJ(37436)), 5d);
            delete.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37436));
            deleteButton = delete;

            // The container stretches over the star column and aligns its content Far, pushing the
            // delete button to the right end of the toolbar.
            sO9.UIBase deleteContainer = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz))
            {
                HorizontalAlignment = LayoutAlignment.Far,
                Content = deleteButton
            };
            deleteButton.eYmH(OnDeleteClick);

            H29.T2R list = new H29.T2R();
            list.AllowMultiSelect = true;
            // MinimumItemCount of 1 matches OnDeleteClick refusing to remove the last state.
            list.MinimumItemCount = 1;
            stateList = list;
            stateList.ItemChanged += OnItemDoubleClick;
            stateList.Changed += OnItemRenamed;
            stateList.SelectionChanged += OnItemsChanged;

            // The text is assigned before OnNameTextChanged is attached on the next lines, so this
            // initial value is not written back through SetPanelName.
            nameTextBox.Text = M7VX();
            editButton.VYLW(stateList.CanEditSelection);
            nameTextBox.uq8N(OnNameTextChanged);
            stateList.CanEditSelectionChanged += OnSelectionChanged;

            toolbarGrid.LYU6(new Qw3.kwG[] { addButton, duplicateButton, editButton, editAllButton, moveUpButton, moveDownButton, deleteContainer });
            bodyGrid.LYU6(new Qw3.kwG[] { toolbarGrid, stateList });
            headerGrid.LYU6(new Qw3.kwG[] { nameLabel, nameTextBox });
            rootGrid.LYU6(new Qw3.kwG[] { headerGrid, statesLabel, bodyGrid });
            Content = rootGrid;
        }

        private void OnNameTextChanged(object sender, System.EventArgs e)
        {
            SetPanelName(nameTextBox.Text);
        }

        private void OnSelectionChanged(object sender, System.EventArgs e)
        {
            editButton.VYLW(stateList.CanEditSelection);
        }

        private void OnShown(object sender, System.EventArgs e)
        {
            nameTextBox.Focus();
        }

        private void UpdateDeleteToolTip()
        {
            // The alternative tooltip is used only when something is selected, at most one item
            // remains and editing is allowed, which is the case where OnDeleteClick would refuse.
            if (stateList.SelectedItem != null && stateList.GetItemCount() <= 1 && B7VT())
            {
                deleteButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(136622));
            }
            else
            {
                deleteButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(136594));
            }
        }

        private void InitializeButtonStates()
        {
            // Each handler is subscribed and then called once, so the buttons start in sync with
            // the list's current capabilities.
            if (B7VT())
            {
                stateList.CanRemoveSelectionChanged += UpdateDeleteButton;
                stateList.CanMoveUpChanged += UpdateMoveUpButton;
                stateList.CanMoveDownChanged += UpdateMoveDownButton;
                stateList.HasSingleSelectionChanged += UpdateDuplicateButton;
                UpdateDeleteButton(this, System.EventArgs.Empty);
                UpdateMoveUpButton(this, System.EventArgs.Empty);
                UpdateMoveDownButton(this, System.EventArgs.Empty);
                UpdateDuplicateButton(this, System.EventArgs.Empty);
            }
            else
            {
                // Read-only mode: editing controls are disabled, while the Edit button and the
                // Edit All button are not touched here and keep their state.
                addButton.VYLW(false);
                duplicateButton.VYLW(false);
                moveUpButton.VYLW(false);
                moveDownButton.VYLW(false);
                deleteButton.VYLW(false);
                nameTextBox.VYLW(false);
                stateList.cYea(false);
            }
        }

        private void OnAddClick(object sender, P57.H55 e)
        {
            // The name is derived from a base text and the current item texts, so it is computed
            // against what the list shows now.
            string name = hOX.TOf.QqwV(DfF.nf1.i2JE(fraD.xraI.qESJ(54474)), stateList.ItemTexts, true, false);
            int index = stateList.ListData.InsertionIndex;
            // A new state carries a null PanelState; the same index goes to both lists to keep
            // them parallel.
            O7Vw().Insert(index, new rdV(name, null));
            stateList.ListData.InsertText(index, name);
            stateList.SelectedIndex = index;
            // Selecting and starting an in-place edit lets the user rename the new entry right
            // away.
            stateList.EditSelectedItem(null);
        }

        private void OnDuplicateClick(object sender, P57.H55 e)
        {
            string name = hOX.TOf.QqwV(DfF.nf1.i2JE(fraD.xraI.qESJ(54474)), stateList.ItemTexts, true, false);
            int index = stateList.ListData.InsertionIndex;
            // The source is the entry just before the insertion index; for example, with
            // InsertionIndex 3 the copy of states[2] goes in at 3.
            rdV source = O7Vw()[index - 1];
            global::Quaratia.Diagram.Interface.PanelState original = source.Second;
            CR0.cRQ duplicateInfo = null;
            // A source with a null PanelState, such as one added in this dialog, yields a null
            // copy, and only the name is duplicated.
            global::Quaratia.Diagram.Interface.PanelState copy = original != null
                ? original.Duplicate(original.pFVH(), original.TngZ().PFVq(), out duplicateInfo)
                : null;

            if (copy != null)
            {
                // After duplication the copy takes a value read from the original through
                // jgFU/qgFQ.
                copy.qgFQ(original.jgFU());
                if (duplicateInfo != null && duplicateInfo.J2bp())
                {
                    // Stored only when the returned info reports true from J2bp, replacing any
                    // earlier entry for the same original.
                    k7VC()[original] = duplicateInfo;
                }
            }

            O7Vw().Insert(index, new rdV(name, copy));
            stateList.ListData.InsertText(index, name);
            stateList.SelectedIndex = index;
            stateList.EditSelectedItem(null);
        }

        private void OnMoveUpClick(object sender, P57.H55 e)
        {
            int index = stateList.SelectedIndex;
            rdV entry = O7Vw()[index];
            // Example: states [A, B, C] with C selected at 2 become [A, B] then [A, C, B]; the
            // list then moves its own selection the same way.
            O7Vw().Remove(entry);
            O7Vw().Insert(index - 1, entry);
            stateList.MoveSelectedItemsUp();
        }

        private void OnMoveDownClick(object sender, P57.H55 e)
        {
            int index = stateList.SelectedIndex;
            rdV entry = O7Vw()[index];
            O7Vw().Remove(entry);
            O7Vw().Insert(index + 1, entry);
            stateList.MoveSelectedItemsDown();
        }

        private void OnEditClick(object sender, P57.H55 e)
        {
            SetSelectedIndex(stateList.SelectedIndex);
            // selectedIndex is set before Ok is called.
            D7NI().Ok();
        }

        private void OnEditAllClick(object sender, P57.H55 e)
        {
            SetEditAllStates(true);
            D7NI().Ok();
        }

        private void OnDeleteClick(object sender, P57.H55 e)
        {
            // The last state is never removed; a message is shown instead and nothing changes.
            if (stateList.GetItemCount() == 1)
            {
                B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(136744)));
                return;
            }

            rdV entry = O7Vw()[stateList.SelectedIndex];
            global::Quaratia.Diagram.Interface.PanelState state = entry.Second;
            if (state != null)
            {
                // If the state being deleted is a key here, only its entry is dropped; otherwise
                // all its sR1 objects are queued in removedObjects.
                if (k7VC().ContainsKey(state))
                {
                    k7VC().Remove(state);
                }
                else
                {
                    B7VN().AddRange(state.vgFh().t2tN<sR1>(true, false, true));
                }
            }

            // SelectedIndex is read before RemoveItem and SelectNone, which change the selection;
            // reversing the order would remove the wrong entry from states.
            O7Vw().RemoveAt(stateList.SelectedIndex);
            stateList.RemoveItem(stateList.SelectedItem);
            stateList.SelectNone(false, false);
            UpdateDeleteToolTip();
        }

        private void OnItemDoubleClick(object sender, M52.L5O<Qw3.kwG> e)
        {
            // The item's index in ListData becomes selectedIndex, then the dialog confirms with Ok
            // as the Edit button does.
            e.IqF5(true);
            SetSelectedIndex(stateList.ListData.IndexOf(e.GqF3()));
            D7NI().Ok();
        }

        private void OnItemRenamed(object sender, B5z.g5l e)
        {
            // The new name is read from the item's property while the label still shows the old
            // text, which allows the two to be compared.
            string newName = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(e.GqF3(), Qw3.kwG.AYfM);
            eCr.MCy label = (eCr.MCy)(object)e.GqF3();
            string oldName = label.Text;
            if (newName == oldName)
            {
                return;
            }

            if (IsValidName(newName))
            {
                rdV entry = O7Vw()[stateList.SelectedIndex];
                // Only the name changes; the PanelState of the entry is kept.
                O7Vw()[stateList.SelectedIndex] = new rdV(newName, entry.Second);
                label.Text = newName;
                return;
            }

            // If the prompt returns true, the event is flagged false and the typed text is left;
            // otherwise the property is reset to the old name.
            if (B7o.O78.Eq5T(DfF.nf1.i2JE(fraD.xraI.qESJ(136868))))
            {
                e.IqF5(false);
                return;
            }

            Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(e.GqF3(), Qw3.kwG.AYfM, oldName);
        }

        private void OnItemsChanged(object sender, System.EventArgs e)
        {
            UpdateDeleteToolTip();
        }

        /// <summary>
        /// Returns true for any argument.
        /// </summary>
        private static bool IsValidName(object name)
        {
            return true;
        }

        /// <summary>
        /// Result of the dialog settings: whether states may be changed, which drives
        /// InitializeButtonStates and the delete tooltip.
        /// </summary>
        public bool B7VT()
        {
            return canEdit;
        }

        public DynamicPanel U7VP()
        {
            return dynamicPanel;
        }

        /// <summary>
        /// The same list instance the handlers change, so callers see the final order and names.
        /// </summary>
        public List<rdV> O7Vw()
        {
            return states;
        }

        public int K7Va()
        {
            return selectedIndex;
        }

        private void SetSelectedIndex(int value)
        {
            selectedIndex = value;
        }

        public bool J7VD()
        {
            return editAllStates;
        }

        private void SetEditAllStates(bool value)
        {
            editAllStates = value;
        }

        public string M7VX()
        {
            return panelName;
        }

        private void SetPanelName(string value)
        {
            panelName = value;
        }

        public List<sR1> B7VN()
        {
            return removedObjects;
        }

        public Dictionary<global::Quaratia.Diagram.Interface.PanelState, CR0.cRQ> k7VC()
        {
            return duplicatedStates;
        }

        private void UpdateDeleteButton(object sender, System.EventArgs e)
        {
            // Each updater mirrors one stateList capability flag onto its button's enabled state.
            deleteButton.VYLW(stateList.CanRemoveSelection);
        }

        private void UpdateMoveUpButton(object sender, System.EventArgs e)
        {
            moveUpButton.VYLW(stateList.CanMoveUp);
        }

        private void UpdateMoveDownButton(object sender, System.EventArgs e)
        {
            moveDownButton.VYLW(stateList.CanMoveDown);
        }

        private void UpdateDuplicateButton(object sender, System.EventArgs e)
        {
            // Duplication is enabled only with a single selection, since OnDuplicateClick copies
            // one entry.
            duplicateButton.VYLW(stateList.HasSingleSelection);
        }
    }
}
