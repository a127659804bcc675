/*
 * Builds and drives a pin-page settings panel: a checkbox, two labelled groups that each hold
 * three alignment radio buttons and a numeric box, and a second checkbox. InitializeLayout creates
 * the controls, copies the public properties into them, wires the handlers, then nests the grids
 * and assigns Content. After that, handlers copy control state back into the properties, which are
 * plain stores, so setting a property later does not reach the controls. The first checkbox's
 * state goes into PinToBrowser and, through nO94, to both groups and the second checkbox; the
 * groups and the second checkbox push their CO95 result back into it.
 */
using System;
using AIVB;
using Quaratia;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using AUwd;
using BAW8;
using CNUY;
using FUoH;
using hOM0;
using HUwh;
using hUl8;
using iU02;
using lLQ0;
using mUmu;
using nUd5;
using pA5n = global::Geometry.Rect;
using WUWq;
using XOFN;
namespace zNl9 {
    public class PinPageProperties : lNUB {
        IUwm PinPagePropCheckbox;
        cUl4 PinPageHorWhereLabel;
        kUwt PinPageLeftRadioButton;
        kUwt PinPageMiddleRadioButton;
        kUwt PinPageRightRadioButton;
        NumericTextBox PinPageXSpin;
        cUl4 PinPageVertWhereLabel;
        kUwt PinPageTopRadioButton;
        kUwt PinPageCenterRadioButton;
        kUwt PinPageBottomRadioButton;
        NumericTextBox PinPageYSpin;
        IUwm BrowserCheckbox;
        /// <summary>
        /// Read by the Left and Top handlers as the X or Y value put back into the numeric box when
        /// that button is selected.
        /// </summary>
        pA5n _lastPosition;
        bool _pinToBrowser;
        PinAlignment _pinPageHorAlignment;
        PinAlignment _pinPageVerAlignment;
        double _xSpinValue;
        double _ySpinValue;
        private void InitializeLayout() {
            // Outer grid: five row sizes, one for each of the five children added at the end, in
            // the same order, in a single column.
            GridDefinition w0 = new GridDefinition();
            w0.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            w0.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            w0.pUWp(10d);
            nUd5.yUdP p0 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            p0.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182194));

            PinPagePropCheckbox = new IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            PinPagePropCheckbox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182440));
            PinPagePropCheckbox.KO99(new BoundingBox(0d, 5d, 0d, 0d));

            PinPageHorWhereLabel = new cUl4();
            PinPageHorWhereLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182486));
            PinPageHorWhereLabel.KO99(new BoundingBox(0d, 10d, 0d, 0d));
            // Horizontal group body: holds the radio-button row and the caption-plus-number row,
            // and is attached to PinPageHorWhereLabel once filled.
            hOM0.wOMe w1 = new hOM0.wOMe(true, 0d, true, null);
            w1.IOM4(10d);
            WUo9 w2 = new WUo9();
            GridDefinition w3 = new GridDefinition();
            w3.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            // Three fixed 70-unit columns, one per radio button (Left, Middle, Right).
            w3.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(70d, double.MinValue), iU02.GridSize.Fixed(70d, double.MinValue), iU02.GridSize.Fixed(70d, double.MinValue) });
            w3.pUWp(10d);
            PinPageLeftRadioButton = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            PinPageLeftRadioButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62102));
            // Left and Top start selected, and they are the only buttons in their groups given a
            // mouse-down handler here.
            PinPageLeftRadioButton.Selected = true;
            PinPageLeftRadioButton.uUtw(new EventHandler(PinPageLeftRadioButton_MouseDown));
            PinPageMiddleRadioButton = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            PinPageMiddleRadioButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62086));
            PinPageRightRadioButton = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            PinPageRightRadioButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62072));
            GridDefinition w4 = new GridDefinition();
            w4.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            // Two fixed 50-unit columns: caption p1, then the X numeric box.
            w4.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(50d, double.MinValue), iU02.GridSize.Fixed(50d, double.MinValue) });
            w4.pUWp(5d);
            nUd5.yUdP p1 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // p1 and p2 use the same text id, so both numeric rows show the same caption.
            p1.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176792));
            PinPageXSpin = new NumericTextBox(true);

            PinPageVertWhereLabel = new cUl4();
            PinPageVertWhereLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182518));
            PinPageVertWhereLabel.KO99(new BoundingBox(0d, 10d, 0d, 0d));
            hOM0.wOMe w5 = new hOM0.wOMe(true, 0d, true, null);
            w5.IOM4(10d);
            WUo9 w6 = new WUo9();
            GridDefinition w7 = new GridDefinition();
            w7.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            w7.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(70d, double.MinValue), iU02.GridSize.Fixed(70d, double.MinValue), iU02.GridSize.Fixed(70d, double.MinValue) });
            w7.pUWp(10d);
            PinPageTopRadioButton = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            PinPageTopRadioButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62690));
            PinPageTopRadioButton.Selected = true;
            PinPageTopRadioButton.uUtw(new EventHandler(PinPageTopRadioButton_MouseDown));
            PinPageCenterRadioButton = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            PinPageCenterRadioButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182546));
            PinPageBottomRadioButton = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            PinPageBottomRadioButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62708));
            GridDefinition w8 = new GridDefinition();
            w8.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            w8.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(50d, double.MinValue), iU02.GridSize.Fixed(50d, double.MinValue) });
            w8.pUWp(5d);
            nUd5.yUdP p2 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            p2.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176792));
            PinPageYSpin = new NumericTextBox(true);

            BrowserCheckbox = new IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            BrowserCheckbox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182562));
            BrowserCheckbox.KO99(new BoundingBox(0d, 5d, 0d, 0d));

            // Properties are copied into the controls before any handler is attached, so none of
            // this file's handlers runs for these assignments.
            PinPagePropCheckbox.Selected = PinToBrowser;
            // Each group label and BrowserCheckbox gets the checkbox's selected state through
            // nO94, matching what the mouse-down handler does later, so the first display agrees
            // with later clicks.
            PinPageHorWhereLabel.nO94(PinPagePropCheckbox.Selected);
            PinPageXSpin.Value = XSpinValue;
            PinPageVertWhereLabel.nO94(PinPagePropCheckbox.Selected);
            PinPageYSpin.Value = YSpinValue;
            // BrowserCheckbox mirrors PinToCurrentPage, while PinToBrowser is tied to
            // PinPagePropCheckbox.
            BrowserCheckbox.Selected = PinToCurrentPage;
            BrowserCheckbox.nO94(PinPagePropCheckbox.Selected);

            // uUtw hooks the mouse-down handlers, MOjI the check-changed handlers and
            // AddTextEdited the numeric-box handlers.
            PinPagePropCheckbox.uUtw(new EventHandler(PinPagePropCheckbox_MouseDown));
            PinPageHorWhereLabel.MOjI(new EventHandler(PinPageHorWhereLabel_CheckChanged));
            PinPageXSpin.AddTextEdited(new EventHandler(PinPageXSpin_ValueChanged));
            PinPageVertWhereLabel.MOjI(new EventHandler(PinPageVertWhereLabel_CheckChanged));
            PinPageYSpin.AddTextEdited(new EventHandler(PinPageYSpin_ValueChanged));
            BrowserCheckbox.uUtw(new EventHandler(BrowserCheckbox_MouseDown));
            BrowserCheckbox.MOjI(new EventHandler(BrowserCheckbox_CheckChanged));

            // The tree is assembled inside-out: rows are filled, wrapped, attached to their group
            // labels with vOFS, and only then added to the outer grid.
            w8.WOFX(new YOFg[] { p2, PinPageYSpin });
            w7.WOFX(new YOFg[] { PinPageTopRadioButton, PinPageCenterRadioButton, PinPageBottomRadioButton });
            w6.vOFS(w7, true);
            w5.WOFX(new YOFg[] { w6, w8 });
            PinPageVertWhereLabel.vOFS(w5, true);
            w4.WOFX(new YOFg[] { p1, PinPageXSpin });
            w3.WOFX(new YOFg[] { PinPageLeftRadioButton, PinPageMiddleRadioButton, PinPageRightRadioButton });
            w2.vOFS(w3, true);
            w1.WOFX(new YOFg[] { w2, w4 });
            PinPageHorWhereLabel.vOFS(w1, true);
            w0.WOFX(new YOFg[] { p0, PinPagePropCheckbox, PinPageHorWhereLabel, PinPageVertWhereLabel, BrowserCheckbox });

            // Content is set last, once the whole nested tree is complete.
            Content = w0;
        }

        /// <summary>
        /// Copies the checkbox state into PinToBrowser first, then passes the same value to both
        /// groups and BrowserCheckbox so all three follow it.
        /// </summary>
        private void PinPagePropCheckbox_MouseDown(object? a, EventArgs b) {
            PinToBrowser = PinPagePropCheckbox.Selected;
            PinPageHorWhereLabel.nO94(PinPagePropCheckbox.Selected);
            PinPageVertWhereLabel.nO94(PinPagePropCheckbox.Selected);
            BrowserCheckbox.nO94(PinPagePropCheckbox.Selected);
        }

        /// <summary>
        /// Check-changed handlers on the groups and BrowserCheckbox write CO95 into
        /// PinPagePropCheckbox.Selected but do not touch PinToBrowser; that property changes only
        /// in the mouse-down handler.
        /// </summary>
        private void PinPageHorWhereLabel_CheckChanged(object? a, EventArgs b) {
            PinPagePropCheckbox.Selected = PinPageHorWhereLabel.CO95();
        }

        /// <summary>
        /// Runs on text edits and copies the box value unchanged into XSpinValue; no range is
        /// applied here.
        /// </summary>
        private void PinPageXSpin_ValueChanged(object? a, EventArgs b) {
            XSpinValue = PinPageXSpin.Value;
        }

        private void PinPageVertWhereLabel_CheckChanged(object? a, EventArgs b) {
            PinPagePropCheckbox.Selected = PinPageVertWhereLabel.CO95();
        }

        private void PinPageYSpin_ValueChanged(object? a, EventArgs b) {
            YSpinValue = PinPageYSpin.Value;
        }

        /// <summary>
        /// Updates only PinToCurrentPage; the check-changed handler below separately feeds
        /// BrowserCheckbox's CO95 into the first checkbox.
        /// </summary>
        private void BrowserCheckbox_MouseDown(object? a, EventArgs b) {
            PinToCurrentPage = BrowserCheckbox.Selected;
        }

        private void BrowserCheckbox_CheckChanged(object? a, EventArgs b) {
            PinPagePropCheckbox.Selected = BrowserCheckbox.CO95();
        }

        /// <summary>
        /// nO94 gets the inverse of Left's state. Example: with Left selected and _lastPosition.X
        /// at 40, the box gets nO94(false) and value 40; with Left cleared it gets nO94(true) and
        /// value 0. Setting Value here does not go through the text-edited handler in this file, so
        /// XSpinValue is unchanged.
        /// </summary>
        private void PinPageLeftRadioButton_MouseDown(object? a, EventArgs b) {
            PinPageXSpin.nO94(!PinPageLeftRadioButton.Selected);
            PinPageXSpin.Value = PinPageLeftRadioButton.Selected ? _lastPosition.X : 0d;
        }

        /// <summary>
        /// Same pattern as the Left handler on the Y axis: Top selected gives nO94(false) and
        /// _lastPosition.Y, otherwise nO94(true) and 0.
        /// </summary>
        private void PinPageTopRadioButton_MouseDown(object? a, EventArgs b) {
            PinPageYSpin.nO94(!PinPageTopRadioButton.Selected);
            PinPageYSpin.Value = PinPageTopRadioButton.Selected ? _lastPosition.Y : 0d;
        }

        /// <summary>
        /// Recomputes both alignments in one pass from all six buttons, so a single call leaves the
        /// horizontal and vertical properties consistent with the current selection.
        /// </summary>
        private void PinPage_RadioButton_MouseDown(object? a, EventArgs b) {
            // Each group is read as Center/Far if that button is selected and Near otherwise, so
            // Left and Top map to PinAlignment.Near.
            PinPageHorizontalAlignment = PinPageMiddleRadioButton.Selected ? PinAlignment.Center : PinPageRightRadioButton.Selected ? PinAlignment.Far : PinAlignment.Near;
            PinPageVerticalAlignment = PinPageCenterRadioButton.Selected ? PinAlignment.Center : PinPageBottomRadioButton.Selected ? PinAlignment.Far : PinAlignment.Near;
        }

        /// <summary>
        /// Plain stores with no change notification; the controls are not refreshed when these are
        /// set.
        /// </summary>
        public PinAlignment PinPageHorizontalAlignment { get => _pinPageHorAlignment; set { _pinPageHorAlignment = value; } }
        public PinAlignment PinPageVerticalAlignment { get => _pinPageVerAlignment; set { _pinPageVerAlignment = value; } }

        public double XSpinValue { get => _xSpinValue; set { _xSpinValue = value; } }
        public double YSpinValue { get => _ySpinValue; set { _ySpinValue = value; } }
        public bool PinToBrowser { get => _pinToBrowser; set { _pinToBrowser = value; } }
        /// <summary>
        /// Auto-property, false until set; read into BrowserCheckbox only during InitializeLayout.
        /// </summary>
        public bool PinToCurrentPage { get; set; }
    }
}
