/*
 * Lets the user mark rows of a two-column list view with four buttons beside it and then commit
 * the marked GUIDs. Each handler rewrites the first-column label of one row or of every row to one
 * of two static texts, and keeps checkedViews in step by mapping a row to its GUID through
 * itemIdViewIdMap. SelectedViews changes only when ApplySelection copies checkedViews into it.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;

namespace Esw
{
    public class DsW : mEc.hEL
    {
        private eCr.MCy titleLabel;
        private GridDefinitions.GridDefinition listTable;
        private rCi.QCX multiListView;
        /// <summary>
        /// These two texts use the same text keys as the deselect and select button captions, so a
        /// row's first column reads like the button last applied to it.
        /// </summary>
        private static readonly string notSelected = DfF.nf1.i2JE(fraD.xraI.qESJ(174614));
        private static readonly string selected = DfF.nf1.i2JE(fraD.xraI.qESJ(174640));
        private readonly hdO.ydF<Qw3.kwG, Guid> itemIdViewIdMap;
        private List<Guid> checkedViews;
        private IEnumerable<Guid> _selectedViews;

        public DsW()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            GridDefinitions.GridDefinition rootTable = new GridDefinitions.GridDefinition();
            rootTable.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            rootTable.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            rootTable.eYjO(5d);

            titleLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.bYLx(true);
            titleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(173880));

            eCr.MCy hintLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            hintLabel.bYLx(true);
            hintLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(174182));

            listTable = new GridDefinitions.GridDefinition();
            listTable.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(180d, double.MinValue) });
            listTable.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            listTable.eYjO(5d);

            multiListView = new rCi.QCX();
            multiListView.Header = new string[] { DfF.nf1.i2JE(fraD.xraI.qESJ(92402)), DfF.nf1.i2JE(fraD.xraI.qESJ(162976)) };

            sO9.UIBase buttonPanel = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz));
            buttonPanel.VerticalAlignment = LayoutAlignment.Near;

            cwp.AwM buttonStack = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            buttonStack.NYxC(5d);

            sWC.MWO deselectButton = new sWC.MWO();
            deselectButton.bYLx(true);
            deselectButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(174614));
            deselectButton.eYmH(new EventHandler<P57.H55>(deselectButton_MouseDown));

            sWC.MWO selectButton = new sWC.MWO();
            selectButton.bYLx(true);
            selectButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(174640));
            selectButton.eYmH(new EventHandler<P57.H55>(selectButton_MouseDown));

            sWC.MWO deselectAllButton = new sWC.MWO();
            deselectAllButton.bYLx(true);
            deselectAllButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(174680));
            deselectAllButton.eYmH(new EventHandler<P57.H55>(deselectAllButton_MouseDown));

            sWC.MWO selectAllButton = new sWC.MWO();
            selectAllButton.bYLx(true);
            selectAllButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(174714));
            selectAllButton.eYmH(new EventHandler<P57.H55>(selectAllButton_MouseDown));

            buttonStack.LYU6(new Qw3.kwG[] { deselectButton, selectButton, deselectAllButton, selectAllButton });
            buttonPanel.lYUx(buttonStack, true);
            listTable.LYU6(new Qw3.kwG[] { multiListView, buttonPanel });
            rootTable.LYU6(new Qw3.kwG[] { titleLabel, hintLabel, listTable });
            Content = rootTable;
        }

        /// <summary>
        /// An empty checkedViews leaves SelectedViews at its previous value. Otherwise the list
        /// itself is assigned, not a copy, so later single select or deselect clicks change what
        /// SelectedViews exposes until a select-all or deselect-all replaces checkedViews with a
        /// new list.
        /// </summary>
        private void ApplySelection(object sender, f5i.F5X e) {
            if (checkedViews.Count == 0) {
                return;
            }

            SelectedViews = checkedViews;
        }

        public IEnumerable<Guid> SelectedViews {
            get {
                return _selectedViews;
            }
            private set {
                _selectedViews = value;
            }
        }

        private void deselectButton_MouseDown(object sender, P57.H55 e) {
            cwp.AwM selectedItem = multiListView.bYO9();
            if (selectedItem == null) {
                return;
            }

            ((eCr.MCy)selectedItem.YYUQ(0)).Text = notSelected;
            // List.Remove on a GUID that is not present does nothing, so deselecting an unchecked
            // row only relabels it.
            checkedViews.Remove(itemIdViewIdMap[selectedItem]);
        }

        private void selectButton_MouseDown(object sender, P57.H55 e) {
            cwp.AwM selectedItem = multiListView.bYO9();
            if (selectedItem == null) {
                return;
            }

            ((eCr.MCy)selectedItem.YYUQ(0)).Text = selected;
            // The label is set before this check, so an already-checked row is still relabelled,
            // while its GUID stays in the list once.
            if (checkedViews.Contains(itemIdViewIdMap[selectedItem])) {
                return;
            }

            checkedViews.Add(itemIdViewIdMap[selectedItem]);
        }

        private void deselectAllButton_MouseDown(object sender, P57.H55 e) {
            // A new list is created rather than clearing the old one, so a list already handed to
            // SelectedViews keeps its contents.
            checkedViews = new List<Guid>();
            foreach (cwp.AwM item in multiListView.Items) {
                ((eCr.MCy)item.YYUQ(0)).Text = notSelected;
            }
        }

        private void selectAllButton_MouseDown(object sender, P57.H55 e) {
            foreach (cwp.AwM item in multiListView.Items) {
                ((eCr.MCy)item.YYUQ(0)).Text = selected;
            }

            checkedViews = new List<Guid>(itemIdViewIdMap.Values);
        }
    }
}
