/*
 * Lets the user rename a dynamic panel and manage its named states: add, duplicate, reorder,
 * rename and delete them, or pick one state or all states to edit. The States list runs parallel
 * to the rows of stateList, and every handler that changes one changes the other at the same index
 * so the two stay aligned. Deleting a state either drops its entry from DuplicatedStates or adds
 * its objects to RemovedObjects, so the caller can read both afterwards. Choosing a state to edit
 * sets EditStateIndex or EditAllStates and then calls Accept on the object TNUd returns.
 * BuildLayout must run before ConfigureEditing, because ConfigureEditing uses the buttons and list
 * that BuildLayout creates.
 */
using System;
using System.Collections.Generic;
using b14t;
using cyM2;
using eI6b;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace DNr4
{
    public class DynamicPanelStatesEditor : CNUY.lNUB
    {
        private KUQl.PUQK nameTextBox;

        private oOIL.zOIq addButton;

        private oOIL.zOIq duplicateButton;

        private oOIL.zOIq moveUpButton;

        private oOIL.zOIq moveDownButton;

        private oOIL.zOIq editStateButton;

        private oOIL.zOIq deleteButton;

        private yU6B.OU6i stateList;

        private readonly bool editable;

        private readonly DynamicPanel panel;

        /// <summary>
        /// Each entry pairs a state's display name with its state object, and entry i matches row i
        /// of stateList. Second is null for states made by Add, and for duplicates of such states.
        /// </summary>
        private readonly List<ValueTypes.ValuePair<string, syMJ>> states;

        /// <summary>
        /// Set from the selected row by the edit button, or from the double-clicked row, just
        /// before Accept is called.
        /// </summary>
        private int editStateIndex;

        private bool editAllStates;

        private string panelName;

        /// <summary>
        /// Objects gathered from deleted states that were not themselves keys in DuplicatedStates.
        /// </summary>
        private readonly List<FI6j> removedObjects;

        /// <summary>
        /// Keyed by the state that was duplicated, not by its copy, and holds the annotation
        /// collection that Duplicate returned. Duplicating the same source twice overwrites the
        /// earlier entry.
        /// </summary>
        private readonly Dictionary<syMJ, KIK0.AnnotationCollection> duplicatedStates;

        public bool IsEditable
        {
            get { return editable; }
        }

        public DynamicPanel Panel
        {
            get { return panel; }
        }

        public List<ValueTypes.ValuePair<string, syMJ>> States
        {
            get { return states; }
        }

        public int EditStateIndex
        {
            get { return editStateIndex; }
            private set { editStateIndex = value; }
        }

        public bool EditAllStates
        {
            get { return editAllStates; }
            private set { editAllStates = value; }
        }

        public string PanelName
        {
            get { return panelName; }
            private set { panelName = value; }
        }

        public List<FI6j> RemovedObjects
        {
            get { return removedObjects; }
        }

        public Dictionary<syMJ, KIK0.AnnotationCollection> DuplicatedStates
        {
            get { return duplicatedStates; }
        }

        /// <summary>
        /// Builds the view as three stacked rows: the name label and text box, a caption, and a
        /// grid with the toolbar above the state list. It also creates every button and the list,
        /// and hooks up their handlers.
        /// </summary>
        private void BuildLayout()
        {
            WUWq.GridDefinition root = new WUWq.GridDefinition();
            root.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            root.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            root.pUWp(10.0);

            WUWq.GridDefinition nameRow = new WUWq.GridDefinition();
            nameRow.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            nameRow.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            nameRow.pUWp(5.0);

            nUd5.yUdP nameLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            nameLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(135574));

            nameTextBox = new KUQl.PUQK();

            nUd5.yUdP statesLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            statesLabel.BUmq(ControlSize.Small);
            statesLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(135616)).ToUpper();
            statesLabel.jLZp(lLQ0.ELQe.ULf1(31572));

            WUWq.GridDefinition statesGrid = new WUWq.GridDefinition();
            statesGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            statesGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

            // The toolbar has seven columns for seven items: add, duplicate, edit, edit all, up,
            // down, and the delete host. The last column is sized differently from the first six,
            // and deleteHost aligns the delete button to the far side inside it.
            WUWq.GridDefinition toolbar = new WUWq.GridDefinition();
            toolbar.KO99(gUig.yUir.Current.mU3C());
            toolbar.PUWJ(10.0);
            toolbar.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            toolbar.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });

            iOII.mOIV add = new iOII.mOIV(pU1q.HU1M.@add, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738)), 5.0);
            add.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738));
            addButton = add;
            addButton.GOLJ(new EventHandler<c14w>(OnAddClick));

            iOII.mOIV duplicate = new iOII.mOIV(pU1q.HU1M.duplicate, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98616)), 5.0);
            duplicate.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98616));
            duplicateButton = duplicate;
            duplicateButton.GOLJ(new EventHandler<c14w>(OnDuplicateClick));

            iOII.mOIV moveUp = new iOII.mOIV(pU1q.HU1M.up, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99346)), 5.0);
            // The up and down buttons use one string for their label and another for their
            // tooltip, unlike the other buttons, which reuse the same string for both.
            moveUp.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36614));
            moveUpButton = moveUp;
            moveUpButton.GOLJ(new EventHandler<c14w>(OnMoveUpClick));

            iOII.mOIV moveDown = new iOII.mOIV(pU1q.HU1M.down, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99354)), 5.0);
            moveDown.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36632));
            moveDownButton = moveDown;
            moveDownButton.GOLJ(new EventHandler<c14w>(OnMoveDownClick));

            iOII.mOIV editState = new iOII.mOIV(pU1q.HU1M.edit_state, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(135642)), 5.0);
            editState.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(135642));
            editStateButton = editState;
            editStateButton.GOLJ(new EventHandler<c14w>(OnEditStateClick));

            iOII.mOIV editAllButton = new iOII.mOIV(pU1q.HU1M.multi, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(135666)), 5.0);
            editAllButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(135666));
            // Keeps the edit-all button's X size component and sets Y to 0.5.
            global::Quaratia.Geometry.Vector2D size = editAllButton.AOIm();
            editAllButton.mOIh(new global::Quaratia.Geometry.Vector2D(size.X, 0.5));
            editAllButton.GOLJ(new EventHandler<c14w>(OnEditAllStatesClick));

            iOII.mOIV delete = new iOII.mOIV(pU1q.HU1M.delete, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654)), 5.0);
            delete.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654));
            deleteButton = delete;

            vUEa.oUEl deleteHost = new vUEa.oUEl(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(BAW8.BoundingBox));
            deleteHost.HorizontalAlignment = LayoutAlignment.Far;
            deleteHost.Content = deleteButton;

            deleteButton.GOLJ(new EventHandler<c14w>(OnDeleteClick));

            yU6B.OU6i list = new yU6B.OU6i();
            list.TUPu(true);
            list.xU51(1);
            stateList = list;
            stateList.GU5W(new EventHandler<P14K.o14S<XOFN.YOFg>>(OnItemDoubleClick));
            stateList.sOjE(new EventHandler<B148.r144>(OnItemRenaming));
            stateList.PU5m(new EventHandler(OnItemsChanged));

            // The initial text is set before OnNameTextChanged is subscribed, so loading PanelName
            // does not run that handler.
            nameTextBox.Text = PanelName;
            // Sets the edit button's initial enabled state from the list; OnSelectionChanged keeps
            // it in step afterwards.
            editStateButton.nO94(stateList.cU5i());
            nameTextBox.FUv8(new EventHandler(OnNameTextChanged));
            stateList.HU55(new EventHandler(OnSelectionChanged));

            toolbar.WOFX(new XOFN.YOFg[] { addButton, duplicateButton, editStateButton, editAllButton, moveUpButton, moveDownButton, deleteHost });
            statesGrid.WOFX(new XOFN.YOFg[] { toolbar, stateList });
            nameRow.WOFX(new XOFN.YOFg[] { nameLabel, nameTextBox });
            root.WOFX(new XOFN.YOFg[] { nameRow, statesLabel, statesGrid });
            Content = root;
        }

        /// <summary>
        /// Copies every text change straight into PanelName, so the property always holds the box's
        /// current text.
        /// </summary>
        private void OnNameTextChanged(object sender, EventArgs e)
        {
            PanelName = nameTextBox.Text;
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            editStateButton.nO94(stateList.cU5i());
        }

        private void FocusNameBox(object sender, EventArgs e)
        {
            nameTextBox.Focus();
        }

        /// <summary>
        /// Chooses between two delete tooltips. The first is used only when a row is selected,
        /// gU6K() is at most 1 and the editor is editable, which matches the case where
        /// OnDeleteClick refuses to delete.
        /// </summary>
        private void UpdateDeleteToolTip()
        {
            if (stateList.FUPi() != null && stateList.gU6K() <= 1 && IsEditable)
            {
                deleteButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(135728));
                return;
            }
            deleteButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(135700));
        }

        /// <summary>
        /// When read-only, disables every editing control and stops the list from being edited.
        /// When editable, subscribes four list events and calls each handler once, so the button
        /// states are correct before any event fires.
        /// </summary>
        private void ConfigureEditing()
        {
            if (!IsEditable)
            {
                addButton.nO94(false);
                duplicateButton.nO94(false);
                moveUpButton.nO94(false);
                moveDownButton.nO94(false);
                deleteButton.nO94(false);
                nameTextBox.nO94(false);
                stateList.tU5x(false);
                return;
            }
            stateList.vU57(new EventHandler(UpdateDeleteButton));
            stateList.uU5S(new EventHandler(UpdateMoveUpButton));
            stateList.pU5l(new EventHandler(UpdateMoveDownButton));
            stateList.HU5R(new EventHandler(UpdateDuplicateButton));
            UpdateDeleteButton(this, EventArgs.Empty);
            UpdateMoveUpButton(this, EventArgs.Empty);
            UpdateMoveDownButton(this, EventArgs.Empty);
            UpdateDuplicateButton(this, EventArgs.Empty);
        }

        /// <summary>
        /// Generates a name from a base string and the names already in the list (xUP5), then
        /// inserts a pair with a null state at the index pUCP returns. The same index is used in
        /// both States and the list rows, which keeps them aligned.
        /// </summary>
        private void OnAddClick(object sender, c14w e)
        {
            string name = gUig.yUir.lUiN(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53856)), stateList.xUP5(), true, false);
            int index = stateList.DU5J.pUCP();
            States.Insert(index, new ValueTypes.ValuePair<string, syMJ>(name, null));
            stateList.DU5J.DUDG(index, name);
            stateList.EUPH(index);
            stateList.QU6P(null);
        }

        /// <summary>
        /// Copies the entry just before the insertion index. For example, if pUCP returns 3, the
        /// source is States[2] and the copy goes in at 3. A null source state yields a null copy,
        /// so the new entry behaves like one made by Add.
        /// </summary>
        private void OnDuplicateClick(object sender, c14w e)
        {
            string name = gUig.yUir.lUiN(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53856)), stateList.xUP5(), true, false);
            int index = stateList.DU5J.pUCP();
            ValueTypes.ValuePair<string, syMJ> source = States[index - 1];
            syMJ sourceState = source.Second;
            KIK0.AnnotationCollection pending = null;
            syMJ copy;
            if (sourceState != null)
            {
                // Duplicate returns the copy and, through the out parameter, an annotation
                // collection for it.
                copy = sourceState.Duplicate(sourceState.rFrX(), sourceState.FORD().kFra(), out pending);
            }
            else
            {
                copy = null;
            }
            if (copy != null)
            {
                // Applies the source's pyMz value to the copy. The pending annotations are kept
                // only if they are non-null and HasRoot is true.
                copy.pyqx(sourceState.pyMz());
                if (pending != null && pending.HasRoot())
                {
                    DuplicatedStates[sourceState] = pending;
                }
            }
            States.Insert(index, new ValueTypes.ValuePair<string, syMJ>(name, copy));
            stateList.DU5J.DUDG(index, name);
            stateList.EUPH(index);
            stateList.QU6P(null);
        }

        /// <summary>
        /// Removes the selected pair and reinserts it one position earlier, then qUPc moves the
        /// list row to match. For example, selection 2 ends up at index 1.
        /// </summary>
        private void OnMoveUpClick(object sender, c14w e)
        {
            int index = stateList.KUP9();
            ValueTypes.ValuePair<string, syMJ> item = States[index];
            States.Remove(item);
            States.Insert(index - 1, item);
            stateList.qUPc();
        }

        /// <summary>
        /// Mirror of OnMoveUpClick: the pair is reinserted at index + 1 and oUPV moves the row.
        /// </summary>
        private void OnMoveDownClick(object sender, c14w e)
        {
            int index = stateList.KUP9();
            ValueTypes.ValuePair<string, syMJ> item = States[index];
            States.Remove(item);
            States.Insert(index + 1, item);
            stateList.oUPV();
        }

        private void OnEditStateClick(object sender, c14w e)
        {
            EditStateIndex = stateList.KUP9();
            TNUd().Accept();
        }

        /// <summary>
        /// Only sets the flag; EditStateIndex keeps whatever value it already had.
        /// </summary>
        private void OnEditAllStatesClick(object sender, c14w e)
        {
            EditAllStates = true;
            TNUd().Accept();
        }

        /// <summary>
        /// Refuses to delete when gU6K() is 1, showing a message instead, so the panel keeps at
        /// least one state.
        /// </summary>
        private void OnDeleteClick(object sender, c14w e)
        {
            if (stateList.gU6K() == 1)
            {
                B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(135850)));
                return;
            }
            ValueTypes.ValuePair<string, syMJ> item = States[stateList.KUP9()];
            syMJ state = item.Second;
            // A state whose key is found in DuplicatedStates only loses that entry. Any other
            // non-null state has its objects collected into RemovedObjects. States added with a
            // null object contribute nothing.
            if (state != null)
            {
                if (DuplicatedStates.ContainsKey(state))
                {
                    DuplicatedStates.Remove(state);
                }
                else
                {
                    RemovedObjects.AddRange(state.nyqg().XICY<FI6j>(true, false, true));
                }
            }
            // States.RemoveAt runs before the row is removed, because KUP9 still returns the
            // selected index at that point; removing the row first could change the selection.
            States.RemoveAt(stateList.KUP9());
            stateList.RemoveItem(stateList.FUPi());
            stateList.AU6l(false, false);
            UpdateDeleteToolTip();
        }

        /// <summary>
        /// Takes the index from the double-clicked item through CUDf rather than from the current
        /// selection, then accepts, just like the edit button does.
        /// </summary>
        private void OnItemDoubleClick(object sender, P14K.o14S<XOFN.YOFg> e)
        {
            e.C14R(true);
            EditStateIndex = stateList.DU5J.CUDf(e.o147());
            TNUd().Accept();
        }

        /// <summary>
        /// Compares the value being committed (XObJ) with the label's current text and does nothing
        /// when they are equal.
        /// </summary>
        private void OnItemRenaming(object sender, B148.r144 e)
        {
            string newName = global::Prototype.Library.Core.ControlExtensions.GetValue<string>(e.o147(), XOFN.YOFg.XObJ);
            string oldName = ((nUd5.yUdP)e.o147()).Text;
            if (newName == oldName)
            {
                return;
            }
            // On an accepted name, the pair is replaced so that it keeps its state object, and the
            // label text is updated to the new name.
            if (IsValidStateName(newName))
            {
                ValueTypes.ValuePair<string, syMJ> item = States[stateList.KUP9()];
                States[stateList.KUP9()] = new ValueTypes.ValuePair<string, syMJ>(newName, item.Second);
                ((nUd5.yUdP)e.o147()).Text = newName;
                return;
            }
            if (B12G.C123.y12X(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(135974))))
            {
                e.C14R(false);
                return;
            }
            // Puts the old name back into the control's XObJ value.
            global::Prototype.Library.Core.ControlExtensions.SetValue<string>(e.o147(), XOFN.YOFg.XObJ, oldName);
        }

        /// <summary>
        /// Any change to the list items can change the count that UpdateDeleteToolTip checks, so
        /// the tooltip is refreshed here.
        /// </summary>
        private void OnItemsChanged(object sender, EventArgs e)
        {
            UpdateDeleteToolTip();
        }

        /// <summary>
        /// Returns true for every input, including null, so OnItemRenaming takes its accept branch
        /// whenever the name differs.
        /// </summary>
        private static bool IsValidStateName(object name)
        {
            return true;
        }

        /// <summary>
        /// Each of the four Update handlers sets one button's enabled state from a single list
        /// query. They are wired up only in editable mode.
        /// </summary>
        private void UpdateDeleteButton(object sender, EventArgs e)
        {
            deleteButton.nO94(stateList.TU5s());
        }

        private void UpdateMoveUpButton(object sender, EventArgs e)
        {
            moveUpButton.nO94(stateList.iU5O());
        }

        private void UpdateMoveDownButton(object sender, EventArgs e)
        {
            moveDownButton.nO94(stateList.GU5q());
        }

        private void UpdateDuplicateButton(object sender, EventArgs e)
        {
            duplicateButton.nO94(stateList.kU5T());
        }
    }
}
