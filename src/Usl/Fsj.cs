/*
 * Lets the user mark rows of a three-column list view with four buttons beside it, then splits the
 * rows' GUIDs into chosen and not chosen. The button handlers relabel the first column of one row
 * or of every row, and keep checkedItems in step by mapping a row to its GUID through itemIdMap.
 * ApplySelection then fills SelectedItems from checkedItems and fills UnselectedItems with every
 * mapped GUID not in checkedItems.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;

namespace Usl
{
    public class Fsj : mEc.hEL
    {
        private GridDefinitions.GridDefinition listTable;
        private rCi.QCX multiListView;
        private static readonly string selected = DfF.nf1.i2JE(fraD.xraI.qESJ(175820));
        private static readonly string notSelected = DfF.nf1.i2JE(fraD.xraI.qESJ(175840));
        private readonly hdO.ydF<Qw3.kwG, Guid> itemIdMap;
        private List<Guid> checkedItems;
        private List<Guid> _selectedItems;
        private ICollection<Guid> _unselectedItems;

        public Fsj()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            GridDefinitions.GridDefinition rootTable = new GridDefinitions.GridDefinition();
            rootTable.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            rootTable.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            rootTable.eYjO(5d);

            eCr.MCy titleLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.bYLx(true);
            titleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(174956));

            listTable = new GridDefinitions.GridDefinition();
            listTable.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(180d, double.MinValue) });
            listTable.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            listTable.eYjO(5d);

            multiListView = new rCi.QCX();
            multiListView.Header = new string[] { DfF.nf1.i2JE(fraD.xraI.qESJ(92402)), DfF.nf1.i2JE(fraD.xraI.qESJ(175756)), DfF.nf1.i2JE(fraD.xraI.qESJ(175788)) };

            sO9.UIBase buttonPanel = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz));
            buttonPanel.VerticalAlignment = LayoutAlignment.Near;

            cwp.AwM buttonStack = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            buttonStack.NYxC(5d);

            sWC.MWO selectButton = new sWC.MWO();
            selectButton.bYLx(true);
            selectButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(175820));
            selectButton.eYmH(new EventHandler<P57.H55>(selectButton_MouseDown));

            sWC.MWO deselectButton = new sWC.MWO();
            deselectButton.bYLx(true);
            deselectButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(175840));
            deselectButton.eYmH(new EventHandler<P57.H55>(deselectButton_MouseDown));

            sWC.MWO selectAllButton = new sWC.MWO();
            selectAllButton.bYLx(true);
            selectAllButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(175860));
            selectAllButton.eYmH(new EventHandler<P57.H55>(selectAllButton_MouseDown));

            sWC.MWO deselectAllButton = new sWC.MWO();
            deselectAllButton.bYLx(true);
            deselectAllButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(175896));
            deselectAllButton.eYmH(new EventHandler<P57.H55>(deselectAllButton_MouseDown));

            buttonStack.LYU6(new Qw3.kwG[] { selectButton, deselectButton, selectAllButton, deselectAllButton });
            buttonPanel.lYUx(buttonStack, true);
            listTable.LYU6(new Qw3.kwG[] { multiListView, buttonPanel });
            rootTable.LYU6(new Qw3.kwG[] { titleLabel, listTable });
            Content = rootTable;
        }

        public List<Guid> SelectedItems {
            get {
                return _selectedItems;
            }
            private set {
                _selectedItems = value;
            }
        }

        /// <summary>
        /// With nothing checked, SelectedItems keeps its previous value. Otherwise it receives the
        /// checkedItems list itself, so later single select or deselect clicks change it until
        /// select-all or deselect-all replaces checkedItems.
        /// </summary>
        private void ApplySelection(object sender, f5i.F5X e) {
            if (checkedItems.Count != 0) {
                SelectedItems = checkedItems;
            }

            // The unselected set is worked out by subtraction. If the map holds A, B and C and B
            // is checked, removing B leaves A and C. When every GUID is checked, the result is
            // empty and UnselectedItems keeps its previous value.
            List<Guid> unselected = new List<Guid>(itemIdMap.Values);
            foreach (Guid id in checkedItems) {
                unselected.Remove(id);
            }

            if (unselected.Count == 0) {
                return;
            }

            UnselectedItems = unselected;
        }

        public ICollection<Guid> UnselectedItems {
            get {
                return _unselectedItems;
            }
            private set {
                _unselectedItems = value;
            }
        }

        private void selectButton_MouseDown(object sender, P57.H55 e) {
            cwp.AwM selectedItem = multiListView.bYO9();
            if (selectedItem == null) {
                return;
            }

            ((eCr.MCy)selectedItem.YYUQ(0)).Text = selected;
            // The row is relabelled even when it is already checked, and this check keeps each
            // GUID in checkedItems once.
            if (checkedItems.Contains(itemIdMap[selectedItem])) {
                return;
            }

            checkedItems.Add(itemIdMap[selectedItem]);
        }

        private void deselectButton_MouseDown(object sender, P57.H55 e) {
            cwp.AwM selectedItem = multiListView.bYO9();
            if (selectedItem == null) {
                return;
            }

            ((eCr.MCy)selectedItem.YYUQ(0)).Text = notSelected;
            checkedItems.Remove(itemIdMap[selectedItem]);
        }

        private void selectAllButton_MouseDown(object sender, P57.H55 e) {
            foreach (cwp.AwM item in multiListView.Items) {
                ((eCr.MCy)item.YYUQ(0)).Text = selected;
            }

            // Every row is relabelled, and checkedItems becomes a fresh copy of all mapped GUIDs
            // in the map's enumeration order.
            checkedItems = new List<Guid>(itemIdMap.Values);
        }

        private void deselectAllButton_MouseDown(object sender, P57.H55 e) {
            // Replacing the list rather than clearing it leaves any list already exposed through
            // SelectedItems unchanged.
            checkedItems = new List<Guid>();
            foreach (cwp.AwM item in multiListView.Items) {
                ((eCr.MCy)item.YYUQ(0)).Text = notSelected;
            }
        }
    }
}
