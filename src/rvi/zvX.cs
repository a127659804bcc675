/*
 * Builds a dialog for editing the options shared by one or more selected list objects: a label, a
 * row of buttons, a check-item list bound to listOptions, and a checkbox. Button handlers change
 * the list through optionsEditor, and change events from the editor keep the move and delete
 * buttons in step with what it allows. When the result is OK, the options are copied into one
 * ListObjectEdit per selected object, grouped in a single CompositeEdit with a map from new to
 * original positions, and handed to documentEditor. selectedListObjects and listOptions must be
 * set before InitializeControls runs, since it reads selectedListObjects[0] and binds listOptions.
 */
using System;
using System.Linq;
using Quaratia;
using Quaratia.Platform;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace rvi
{
    public class zvX : mEc.hEL
    {
        private readonly System.Collections.Generic.List<Quaratia.DocumentModel.Objects.ListObject> selectedListObjects;
        private readonly sQP.HQ4 documentEditor;

        /// <summary>
        /// Option ids as they stood when editing began; OkButton_Click looks up each current
        /// option's id here to find where that option used to sit.
        /// </summary>
        private readonly System.Collections.Generic.List<System.Guid> originalOptionGuids;
        /// <summary>
        /// The working list of options; this same list object is assigned to optionsEditor.Entries,
        /// and SetOptionTexts resizes and renames it in place.
        /// </summary>
        private System.Collections.Generic.List<jryD.SelectableObject> listOptions;

        private sWC.MWO moveUpButton;
        private sWC.MWO moveDownButton;
        private sWC.MWO deleteButton;
        private sWC.MWO editItemsButton;
        private DVg.CheckItemList optionsEditor;
        private LOj.XOw syncAllOptionsCheckBox;

        private void InitializeControls()
        {
            GridDefinitions.GridDefinition lytAll;
            {
                GridDefinitions.GridDefinition lyt = new();
                // Three rows: the label fits its text, the options area takes the remaining
                // height, and the checkbox fits at the bottom.
                lyt.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
                lyt.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
                lyt.eYjO(mEc.hEL.L7Nx);
                lytAll = lyt;
            }

            eCr.MCy text;
            {
                eCr.MCy obj = new("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                obj.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(112974));
                text = obj;
            }

            GridDefinitions.GridDefinition btnsLyt;
            {
                GridDefinitions.GridDefinition lyt = new();
                lyt.PYL2(hOX.TOf.Current.rqVU());
                lyt.tYj7(10d);
                lyt.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
                // Four fit columns for add, edit, up and down, then a star column for
                // deleteButtonHolder, whose Far alignment pushes the delete button to the right
                // end of the row.
                lyt.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
                btnsLyt = lyt;
            }

            aWF.aW1 addItemBtn;
            {
                aWF.aW1 obj = new(t7O.c77.@add, DfF.nf1.i2JE(fraD.xraI.qESJ(37520)), 5d);
                obj.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37520));
                addItemBtn = obj;
            }
            addItemBtn.eYmH(AddButton_Click);

            {
                aWF.aW1 obj = new(t7O.c77.up, DfF.nf1.i2JE(fraD.xraI.qESJ(99912)), 5d);
                obj.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37396));
                moveUpButton = obj;
            }
            moveUpButton.eYmH(MoveUpButton_Click);

            {
                aWF.aW1 obj = new(t7O.c77.down, DfF.nf1.i2JE(fraD.xraI.qESJ(99920)), 5d);
                obj.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37414));
                moveDownButton = obj;
            }
            moveDownButton.eYmH(MoveDownButton_Click);

            {
                aWF.aW1 obj = new(t7O.c77.delete, DfF.nf1.i2JE(fraD.xraI.qESJ(37436)), 5d);
                obj.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37436));
                deleteButton = obj;
            }

            sO9.UIBase deleteButtonHolder;
            {
                sO9.UIBase obj = new(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(NrVy.prKz));
                obj.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
                obj.Content = deleteButton;
                deleteButtonHolder = obj;
            }
            deleteButton.eYmH(DeleteButton_Click);

            {
                aWF.aW1 obj = new(t7O.c77.multi, DfF.nf1.i2JE(fraD.xraI.qESJ(113152)), 5d);
                obj.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(113152));
                editItemsButton = obj;
            }

            {
                irxv.srxh size = editItemsButton.hYd3();
                editItemsButton.MYdF(new irxv.srxh(size.X, 0.5));
            }
            editItemsButton.eYmH(EditItemsButton_Click);

            {
                DVg.CheckItemList obj = new();
                obj.AllowMultiSelect = true;
                optionsEditor = obj;
            }
            optionsEditor.Changed += OptionsEditor_CellEdited;
            optionsEditor.SelectionChanged += OptionsEditor_SelectionChanged;

            {
                LOj.XOw obj = new("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                obj.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(113174));
                // Reads the first selected list object, so at least one must be present; its
                // Multiple value seeds the checkbox, which then sets AllowMultipleSelection below.
                obj.Selected = selectedListObjects[0].Multiple;
                syncAllOptionsCheckBox = obj;
            }

            // Button states start from what the editor currently allows, and the three
            // Can...Changed handlers subscribed below keep them current after that.
            moveUpButton.VYLW(optionsEditor.CanMoveUp);
            moveDownButton.VYLW(optionsEditor.CanMoveDown);
            deleteButton.VYLW(optionsEditor.CanRemoveSelection);
            optionsEditor.Entries = listOptions;
            optionsEditor.AllowMultipleSelection = syncAllOptionsCheckBox.Selected;
            optionsEditor.CanMoveUpChanged += OnCanMoveUpChanged;
            optionsEditor.CanMoveDownChanged += OnCanMoveDownChanged;
            optionsEditor.CanRemoveSelectionChanged += OnCanDeleteChanged;
            syncAllOptionsCheckBox.eqvX(SyncAllOptionsCheckBox_CheckedChanged);

            // Order matters: each control fills the next column of btnsLyt, so deleteButtonHolder
            // lands in the star column.
            btnsLyt.LYU6(new Qw3.kwG[] { addItemBtn, editItemsButton, moveUpButton, moveDownButton, deleteButtonHolder });

            GridDefinitions.GridDefinition listOptionsLyt;
            {
                GridDefinitions.GridDefinition lyt = new();
                lyt.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
                lyt.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
                listOptionsLyt = lyt;
            }
            listOptionsLyt.LYU6(new Qw3.kwG[] { btnsLyt, optionsEditor });

            // Children fill the three rows of lytAll in order: label, list area, checkbox.
            lytAll.LYU6(new Qw3.kwG[] { text, listOptionsLyt, syncAllOptionsCheckBox });

            Content = lytAll;
        }

        private void OnCanMoveUpChanged(object sender, EventArgs e)
        {
            moveUpButton.VYLW(optionsEditor.CanMoveUp);
        }

        private void OnCanMoveDownChanged(object sender, EventArgs e)
        {
            moveDownButton.VYLW(optionsEditor.CanMoveDown);
        }

        private void OnCanDeleteChanged(object sender, EventArgs e)
        {
            deleteButton.VYLW(optionsEditor.CanRemoveSelection);
        }

        /// <summary>
        /// Turning the checkbox on or off switches multiple selection in the editor at once, and
        /// the same value goes into each ListObjectEdit on OK.
        /// </summary>
        private void SyncAllOptionsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            optionsEditor.AllowMultipleSelection = syncAllOptionsCheckBox.Selected;
        }

        private System.Collections.Generic.IEnumerable<string> GetOptionTexts()
        {
            return listOptions.Select(option => option.GetName());
        }

        private void UpdateItems() { }

        ///<summary>Updates the options of the selected list objects.</summary>
        private void OkButton_Click(object sender, f5i.F5X e)
        {
            // Only a result equal to OK goes on; any other result returns before any edit is
            // built.
            if (D7NI().m7CM() != Quaratia.Platform.AxDialogResult.OK) return;
            
            optionsEditor.Focus();
            
            var editsWithTheirNewLocations = new yLB.CompositeEdit(Array.Empty<CL3.EditBase>());
            // Keys are current indices in listOptions and values are indices in
            // originalOptionGuids. For example, originals [A,B,C] and current [C,new,A] give {0:2,
            // 2:0}, and the new option at index 1 gets no entry.
            var guidToLocation = new System.Collections.Generic.Dictionary<int, int>();

            for (int i = 0; i < listOptions.Count; i++)
            {
                var guid = listOptions[i].vngU();
                var location = originalOptionGuids.IndexOf(guid);
                if (location != -1)
                {
                    guidToLocation[i] = location;
                }
            }

            foreach (var listObject in selectedListObjects)
            {
                // Each selected list object gets its own option list from DeepCopyOptions, built
                // with that object's TngZ() value, plus the checkbox state and the shared position
                // map.
                editsWithTheirNewLocations.Add(
                    new Quaratia.DocumentModel.Objects.ListObjectEdit(
                        listObject,
                        Quaratia.DocumentModel.Objects.ListObject.DeepCopyOptions(listOptions, listObject.TngZ()).ToList(),
                        syncAllOptionsCheckBox.Selected,
                        guidToLocation
                    )
                );
            }

            // All per-object edits reach documentEditor together as one composite edit.
            documentEditor.SGpA(editsWithTheirNewLocations, true);

            {
                // OnOptionsChanged runs for each object inside an EnableCombining scope, which is
                // disposed when this inner block ends.
                using var _ = CL3.EditBase.EnableCombining();
                foreach (Quaratia.DocumentModel.Objects.ListObject item in selectedListObjects)
                {
                    item.OnOptionsChanged();
                }
            }
        }

        private void CommitEdit()
        {
            optionsEditor.XWD();
            UpdateItems();
        }

        /// <summary>
        /// Only the empty string is rejected; text made only of spaces still counts as valid.
        /// </summary>
        private bool IsValidOptionText(string a) => a.Length > 0;

        private void AddButton_Click(object sender, P57.H55 e)
        {
            // The default name comes from QqwV, which receives the prompt text and the names of
            // all current options.
            string name = hOX.TOf.QqwV(DfF.nf1.i2JE(fraD.xraI.qESJ(113270)), GetOptionTexts(), true, false);
            int idx = optionsEditor.SelectedIndex;
            // With nothing selected, the new entry goes to the end. With 4 items, idx becomes 3
            // and the insert is at 4. With an empty list, idx becomes -1 and the insert is at 0.
            if (idx == -1) // If no index selected
                idx = optionsEditor.GetItemCount() - 1;

            optionsEditor.InsertEntry(idx + 1, new jryD.SelectableObject(selectedListObjects[0].TngZ(), name, false));
            optionsEditor.SelectedIndex = idx + 1;
            // The new entry is selected and opened for editing right away so its name can be typed
            // in.
            optionsEditor.EditSelectedItem(null);
            UpdateItems();
        }

        private void MoveUpButton_Click(object sender, P57.H55 e)
        {
            optionsEditor.MoveSelectedItemsUp();
        }

        private void MoveDownButton_Click(object sender, P57.H55 e)
        {
            optionsEditor.MoveSelectedItemsDown();
        }

        private void DeleteButton_Click(object sender, P57.H55 e)
        {
            // Only the single SelectedItem is removed, even when several entries are selected; the
            // selection is then cleared.
            optionsEditor.RemoveItem(optionsEditor.SelectedItem);
            optionsEditor.SelectNone(false, false);
            UpdateItems();
        }

        private void ClearOptions_Click(object sender, P57.H55 e)
        {
            optionsEditor.Clear();
            optionsEditor.SelectNone(false, false);
            UpdateItems();
        }

        private void CommitButton_Click(object sender, P57.H55 e)
        {
            CommitEdit();
        }

        private void EditItemsButton_Click(object sender, P57.H55 e)
        {
            var keyValuePairSelection = new nMK.yMN(optionsEditor);
            // Selected names are captured before the dialog opens so the selection can be restored
            // by text once the options are rewritten.
            var iii_selectedOptionText = optionsEditor.SelectedEntries.Select(obj => obj.GetName());
            var iii_formerSelection = iii_selectedOptionText.ToHashSet();
            if (keyValuePairSelection.J7Nn() == Quaratia.Platform.AxDialogResult.OK)
            {
                string valuesAsNewlineSepStr = hUM.aUs.v2q6(keyValuePairSelection.nGdU());
                int prevItemsLen = optionsEditor.Entries.Count;
                // RemoveEmptyEntries drops blank lines, so "a\n\nb" yields two options, not three.
                string[] valueArray = valuesAsNewlineSepStr.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                SetOptionTexts(listOptions, valueArray);
                optionsEditor.Entries = listOptions;
                var newLen = optionsEditor.Entries.Count;
                // If the list grew, or the old selected index is now past the end, selection moves
                // to the last entry. For example, 3 items growing to 5 selects index 4.
                if (newLen > prevItemsLen || newLen <= optionsEditor.SelectedIndex)
                    optionsEditor.SelectedIndex = newLen - 1;
                optionsEditor.DeselectAll();

                // Where is evaluated lazily while the loop runs, so removing a text from the set
                // means only the first item with that text is reselected; later duplicates stay
                // unselected.
                System.Collections.Generic.IEnumerable<LOj.XOw> selectionTemp = optionsEditor.Items.OfType<LOj.XOw>().Where(obj => iii_formerSelection.Contains(obj.Text));
                foreach (var item in selectionTemp)
                {
                    item.Selected = true;
                    iii_formerSelection.Remove(item.Text);
                }

                UpdateItems();
            }
        }

        /// <summary>
        /// Makes a match b in length and then renames entries in order, reusing existing objects.
        /// With 5 entries and 3 texts, index 3 is removed twice and the first three are renamed.
        /// With 2 entries and 4 texts, two blank entries are appended and all four are renamed.
        /// </summary>
        private void SetOptionTexts(System.Collections.Generic.List<jryD.SelectableObject> a, string[] b)
        {
            while (a.Count > b.Length)
                a.RemoveAt(b.Length);

            int numOfNewItemsNeeded = b.Length - a.Count;
            for (int i = 0; i < numOfNewItemsNeeded; i++)
            {
                a.Add(new jryD.SelectableObject(selectedListObjects[0].TngZ(), "", false));
            }

            for (int i = 0; i < b.Length; i++)
            {
                a[i].SetName(b[i]);
            }
        }

        ///<summary>Updates text stored in option items from textbox when editing.</summary>
        private void OptionsEditor_CellEdited(object sender, B5z.g5l e)
        {
            // The edited control carries both texts: property AYfM holds the text being typed, and
            // Text still holds the last accepted value.
            eCr.MCy textControl = (eCr.MCy)(object)e.GqF3();
            string newText = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(textControl, Qw3.kwG.AYfM);
            string oldText = textControl.Text;
            // If the text has not changed, there is nothing to store.
            if (newText == oldText)
                return;

            if (IsValidOptionText(newText))
            {
                // The option renamed is the one at the editor's selected index. Storing the new
                // text into Text as well makes it the old text for the next comparison.
                listOptions[optionsEditor.SelectedIndex].SetName(newText);
                textControl.Text = newText;
            }
            else
            {
                // Empty input is rejected by writing the old text back into AYfM, which undoes the
                // edit in the control.
                Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(textControl, Qw3.kwG.AYfM, oldText);
            }
        }

        private void OptionsEditor_SelectionChanged(object sender, EventArgs e)
        {
            UpdateItems();
        }
    }
}
