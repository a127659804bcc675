// Build C's list-options dialog (the options of one or more list objects: add, move up, move down,
// delete, edit in place, and whether several options may be selected), ported from build B's twin
// rvi.zvX. B keeps no constructor; C's callers (hGr.jGI.4 "new Tj3(<list objects>, DiagramEditor)"
// and PM6.RMZ.20 "new xjN.Tj3(list, this)") pass the list objects, or one list object, and the
// diagram editor. The dialog title is left unset: no build holds the constructor that set it.
// B's bulk "edit items" button is left out: its dialog (B's nMK.yMN) is declared in no build.
//
// Hidden string ids that first-commit C lines give the same buttons: 37884 add label/tooltip and
// 37800 delete label/tooltip (SpecView:112,120), 100262/37760 up label/tooltip and 100270/37778
// down label/tooltip (oLB.PLY:252-259, ojl.Mjr:64,66). B's description above the list (112974),
// check box text (113174) and base name of a new option (113270) are hidden strings whose build C
// ids are not known, so the first two are left unset and new options are named from "".
namespace xjN
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::MelsaVan.Models.Grid;
    using Quaratia.DocumentModel.Objects;

    public class Tj3 : H4h.k4c
    {
        private readonly List<ListObject> selectedListObjects;
        private readonly PM6.RMZ documentEditor;

        /// <summary>Ids of the first list object's options when the dialog opened, in order.</summary>
        private readonly List<Guid> originalOptionGuids;
        /// <summary>
        /// The options being edited: copies of the first list object's options that keep their
        /// ids, so edits stay in the dialog until OK and OK can tell which option was which.
        /// </summary>
        private readonly List<Bxsc.sxsB> listOptions;

        private Eff.wfO moveUpButton;
        private Eff.wfO moveDownButton;
        private Eff.wfO deleteButton;
        private uQ8.YQa optionsEditor;
        private Htz.utm syncAllOptionsCheckBox;

        public Tj3(ListObject listObject, PM6.RMZ documentEditor)
            : this(new ListObject[] { listObject }, documentEditor)
        {
        }

        /// <summary>
        /// Edits the options of the list objects; the list starts from the first object's options
        /// and OK gives every object a copy of the edited list.
        /// </summary>
        public Tj3(IEnumerable<ListObject> listObjects, PM6.RMZ documentEditor)
        {
            VxDz.txDm.oWct5B();
            selectedListObjects = listObjects.ToList();
            this.documentEditor = documentEditor;
            List<Bxsc.sxsB> options = selectedListObjects[0].Options;
            originalOptionGuids = options.Select(option => option.EmsJ()).ToList();
            listOptions = options.Select(option => (Bxsc.sxsB)option.Xmsh(option.Vmsi())).ToList();
            InitializeControls();
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OkButton_Click));
        }

        private void InitializeControls()
        {
            GridTrackSizeList lytAll = new GridTrackSizeList();
            lytAll.nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.OneProportion, GridTrackSize.Fit });
            lytAll.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });
            lytAll.eshP(H4h.k4c.thXy);

            V0H.TextLabel text = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            GridTrackSizeList btnsLyt = new GridTrackSizeList();
            btnsLyt.Margin = norratra.HtN.Current.yvSU();
            btnsLyt.cshi(10d);
            btnsLyt.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
            btnsLyt.Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.OneProportion });

            gfv.Wf2 addItemBtn = new gfv.Wf2(uvO.Hv0.@add, hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)), 5d);
            addItemBtn.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37884));
            addItemBtn.osDP(new EventHandler<C20.a2t>(AddButton_Click));

            gfv.Wf2 upButton = new gfv.Wf2(uvO.Hv0.up, hVv.VV2.DT1g(wxDc.FxDB.bJku(100262)), 5d);
            upButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37760));
            moveUpButton = upButton;
            moveUpButton.osDP(new EventHandler<C20.a2t>(MoveUpButton_Click));

            gfv.Wf2 downButton = new gfv.Wf2(uvO.Hv0.down, hVv.VV2.DT1g(wxDc.FxDB.bJku(100270)), 5d);
            downButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37778));
            moveDownButton = downButton;
            moveDownButton.osDP(new EventHandler<C20.a2t>(MoveDownButton_Click));

            gfv.Wf2 removeButton = new gfv.Wf2(uvO.Hv0.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), 5d);
            removeButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37800));
            deleteButton = removeButton;

            // The holder stretches over the last column and puts the delete button at the far side.
            Tto.JnPProvider deleteButtonHolder = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            deleteButtonHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            deleteButtonHolder.Content = deleteButton;
            deleteButton.osDP(new EventHandler<C20.a2t>(DeleteButton_Click));

            optionsEditor = new uQ8.YQa();
            optionsEditor.MultiSelect = true;
            optionsEditor.TextValidating += OptionsEditor_CellEdited;

            Htz.utm checkBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            // The check box starts from the first selected object only; at least one list object
            // is selected.
            checkBox.Selected = selectedListObjects[0].Multiple;
            syncAllOptionsCheckBox = checkBox;

            // The button states are set once here; from then on the Can*Changed handlers keep them
            // current.
            moveUpButton.SetActive(optionsEditor.CanMoveUp);
            moveDownButton.SetActive(optionsEditor.CanMoveDown);
            deleteButton.SetActive(optionsEditor.CanRemove);
            // The editor works on listOptions itself: inserts, moves and deletes change that list.
            optionsEditor.Efu(listOptions);
            optionsEditor.AllowMultipleSelection = syncAllOptionsCheckBox.Selected;
            optionsEditor.CanMoveUpChanged += OnCanMoveUpChanged;
            optionsEditor.CanMoveDownChanged += OnCanMoveDownChanged;
            optionsEditor.CanRemoveChanged += OnCanDeleteChanged;
            syncAllOptionsCheckBox.Av6m(new EventHandler(SyncAllOptionsCheckBox_CheckedChanged));

            btnsLyt.AddControls(new GnV.JnP[] { addItemBtn, moveUpButton, moveDownButton, deleteButtonHolder });

            GridTrackSizeList listOptionsLyt = new GridTrackSizeList();
            listOptionsLyt.nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.OneProportion });
            listOptionsLyt.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });
            listOptionsLyt.AddControls(new GnV.JnP[] { btnsLyt, optionsEditor });

            lytAll.AddControls(new GnV.JnP[] { text, listOptionsLyt, syncAllOptionsCheckBox });

            Content = lytAll;
        }

        private void OnCanMoveUpChanged(object sender, EventArgs e)
        {
            moveUpButton.SetActive(optionsEditor.CanMoveUp);
        }

        private void OnCanMoveDownChanged(object sender, EventArgs e)
        {
            moveDownButton.SetActive(optionsEditor.CanMoveDown);
        }

        private void OnCanDeleteChanged(object sender, EventArgs e)
        {
            deleteButton.SetActive(optionsEditor.CanRemove);
        }

        private void SyncAllOptionsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            optionsEditor.AllowMultipleSelection = syncAllOptionsCheckBox.Selected;
        }

        private IEnumerable<string> GetOptionTexts()
        {
            return listOptions.Select(option => option.lmmb());
        }

        /// <summary>Updates the options of the selected list objects when the dialog closes with OK.</summary>
        private void OkButton_Click(object sender, h2J.VariableEventArgs e)
        {
            // Nothing is written to the document unless the dialog closes with OK.
            if (qhp5().DialogResult != Quaratia.Platform.AxDialogResult.OK)
                return;

            // Moving focus to the editor first lets an in-progress edit finish and reach
            // listOptions before the option list is copied.
            optionsEditor.Focus();

            gcD.wce editsWithTheirNewLocations = new gcD.wce(Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
            // Maps each option's current index to its index before editing. Options added in this
            // dialog have no original id and get no entry. Example: originals [A,B,C] reordered to
            // [C,A,New] give {0:2, 1:0}.
            Dictionary<int, int> guidToLocation = new Dictionary<int, int>();
            for (int i = 0; i < listOptions.Count; i++)
            {
                int location = originalOptionGuids.IndexOf(listOptions[i].EmsJ());
                if (location != -1)
                {
                    guidToLocation[i] = location;
                }
            }

            // Each selected list object gets its own copy of the options, so the edits share no
            // option objects.
            foreach (ListObject listObject in selectedListObjects)
            {
                editsWithTheirNewLocations.Add(new ListOptionsEdit(
                    listObject,
                    ListObject.GetTemporarySelectedObjects(listOptions, listObject.Vmsi()).ToList(),
                    syncAllOptionsCheckBox.Selected,
                    guidToLocation));
            }

            // All edits are recorded in one call, after every edit has been built.
            documentEditor.mMUh(editsWithTheirNewLocations, true);

            using (global::MelsaVanLib.Edits.CommandEditBase.CreateCombineScope())
            {
                foreach (ListObject item in selectedListObjects)
                {
                    item.PerformOptionsChanged();
                }
            }
        }

        /// <summary>Only an empty string is rejected; whitespace-only text counts as valid.</summary>
        private bool IsValidOptionText(string a) => a.Length > 0;

        private void AddButton_Click(object sender, C20.a2t e)
        {
            string name = norratra.HtN.Dvey(string.Empty, GetOptionTexts(), true, false);
            int idx = optionsEditor.SelectedIndex;
            // With no selection the new option goes after the last one (at 0 in an empty list).
            if (idx == -1)
                idx = optionsEditor.GetItemCount() - 1;

            optionsEditor.InsertEntry(idx + 1, new Bxsc.sxsB(selectedListObjects[0].Vmsi(), name, false));
            // The inserted option becomes the selection, so repeated adds follow one another.
            optionsEditor.SelectedIndex = idx + 1;
            optionsEditor.EditSelectedItem(null);
        }

        private void MoveUpButton_Click(object sender, C20.a2t e)
        {
            optionsEditor.MoveUp();
        }

        private void MoveDownButton_Click(object sender, C20.a2t e)
        {
            optionsEditor.MoveDown();
        }

        private void DeleteButton_Click(object sender, C20.a2t e)
        {
            optionsEditor.RemoveItem(optionsEditor.SelectedItem);
            // Deleting changes what is selected, so the selection is brought back in range (B's
            // SelectNone(false, false), the inner list's EnsureSelection).
            optionsEditor.UpdateItems(false, false);
        }

        /// <summary>Updates the text stored in an option when its row is edited in place.</summary>
        private void OptionsEditor_CellEdited(object sender, tvx.evs e)
        {
            GnV.JnP textControl = e.nvgd();
            // The edited text is stored on the control before this runs; its Text still holds the
            // old value.
            string newText = fnN.xn3.AsF1<string>(textControl, GnV.JnP.ksFi);
            string oldText = textControl.Text;
            if (newText == oldText)
                return;

            if (IsValidOptionText(newText))
            {
                // The edited row is the selected one.
                listOptions[optionsEditor.SelectedIndex].WmmD(newText);
                textControl.Text = newText;
            }
            else
            {
                // An empty entry is rolled back by storing the old text again, so the option is
                // left unchanged.
                fnN.xn3.TsF3<string>(textControl, GnV.JnP.ksFi, oldText);
            }
        }

        /// <summary>
        /// Gives a list object a new option list and multiple-selection flag, as the readable
        /// Quaratia.DocumentModel.Objects.ListObjectEdit does on its own edit base and option
        /// type: text and selection are kept as values, and the options that existed before keep
        /// their objects (changedOptions maps a new index to an old one).
        /// </summary>
        private sealed class ListOptionsEdit : global::MelsaVanLib.Edits.CommandEditBase
        {
            private readonly ListObject listObject;

            private readonly bool oldMultiple;
            private readonly List<Bxsc.sxsB> oldOptions;
            private readonly List<string> oldOptionsText;
            private readonly List<bool> oldOptionsSelected;

            private readonly bool newMultiple;
            private readonly List<Bxsc.sxsB> newOptions;
            private readonly List<string> newOptionsText;
            private readonly List<bool> newOptionsSelected;

            public ListOptionsEdit(ListObject listObject, IEnumerable<Bxsc.sxsB> newOptions, bool newMultiple, Dictionary<int, int> changedOptions)
                : base(true)
            {
                this.listObject = listObject;
                oldOptions = listObject.Options;
                // Text and selection are kept as values because the same option objects may be in
                // both lists and be changed in place.
                oldOptionsText = oldOptions.Select(option => option.lmmb()).ToList();
                oldOptionsSelected = oldOptions.Select(option => option.Selected).ToList();
                oldMultiple = listObject.Multiple;
                this.newOptions = new List<Bxsc.sxsB>(newOptions);
                newOptionsText = this.newOptions.Select(option => option.lmmb()).ToList();
                newOptionsSelected = this.newOptions.Select(option => option.Selected).ToList();
                this.newMultiple = newMultiple;

                // The old option object is reused at each mapped position.
                foreach (KeyValuePair<int, int> pair in changedOptions)
                {
                    this.newOptions[pair.Key] = oldOptions[pair.Value];
                }
            }

            public override void Commit()
            {
                for (int i = 0; i < newOptions.Count; i++)
                {
                    newOptions[i].WmmD(newOptionsText[i]);
                    newOptions[i].Selected = newOptionsSelected[i];
                }
                listObject.Options = newOptions;
                listObject.Multiple = newMultiple;
                base.Commit();
            }

            public override void RollBack()
            {
                for (int i = 0; i < oldOptions.Count; i++)
                {
                    oldOptions[i].WmmD(oldOptionsText[i]);
                    oldOptions[i].Selected = oldOptionsSelected[i];
                }
                listObject.Options = oldOptions;
                listObject.Multiple = oldMultiple;
                base.RollBack();
            }
        }
    }
}
