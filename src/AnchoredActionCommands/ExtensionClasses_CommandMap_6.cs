/*
 * Defines the editing side of two widget actions: a command that opens an editor for a set-size
 * action, the editor itself, a three-by-three anchor picker, and a command that opens an editor
 * for a fade action. AnchoredActionCommand.BLK1 creates an AnchoredActionEditor and hands it the
 * action through Rgc0. The editor fills its controls from the action in tLKO and writes each user
 * change straight back through its handlers. AnchorGrid keeps the selected cell and a separate
 * keyboard focus position. Every selection, whether from the mouse, a key or code, goes through a
 * cell click and OnCellClicked, which raises the weak selectionChanged event that the editor
 * listens to.
 */
using System;
using FSharp_Helpers;
using SIDp;
using lLQ0;
using UwQx;
using dXvc;
using AnchoredActionCommands;
using jOxd;
using KUQl;
using pRtY;
using KdC3;
using Quaratia.Constants;
using AnchorGrids;
using Quaratia.DocumentModel.Expressions;
using qsM;
using AnchoredActionEditors;
using VlXI;
using AxShape;
using EOVT;
using lyIT;
using B148;
using b14t;
using f1JK;
using lIy9;
using FNaU;
using zNqy;
using XOFN;
using AAfl;
using Quaratia.Platform;
using xAkU;
using OUrW;
using oABs;
using BAW8;
using JgGU;
using FSharpWrappers;
using Quaratia.DocumentModel.Core;
using qnMf;
using kgcm;
using WUWq;
using mUmu;
using jWrv;
using hOM0;
using dLvA;
using TgYH;
using qgcH;
using hkaN;
using gUig;
using xkay;
using iU02;
using YOL6;
using S18i;
using AKh0;
using f17W;
using O1j4;
using HgII;
using xN21;
using FadeActionCommands;
using Quaratia.DocumentModel;

namespace AnchoredActionCommands {
    /// <summary>
    /// Command for IxSetWidgetSizeAction whose editor is an AnchoredActionEditor.
    /// </summary>
    public class AnchoredActionCommand : qgcH.dgcs<JgGU.IxSetWidgetSizeAction> {
        public AnchoredActionCommand(SIDp.xID2 sig, Quaratia.DocumentModel.Interaction.IxAction action, qsM.MsA deps) : base(sig, action, deps) {
            QNDV(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(186878)));
        }
        /// <summary>
        /// Casting through object compiles for any source type, and throws InvalidCastException at
        /// run time if fNDg().Sus() is not an IxSetWidgetSizeAction.
        /// </summary>
        protected override kgcm.lgct<JgGU.IxSetWidgetSizeAction> BLK1(qsM.MsA deps) {
            var x = new AnchoredActionEditors.AnchoredActionEditor(deps);
            x.Rgc0((JgGU.IxSetWidgetSizeAction)(object)fNDg().Sus());
            x.EO9n(115.0);
            return x;
        }
    }
}
namespace AnchorGrids {
    /// <summary>
    /// Nine selectable cells in three rows and three columns, one per entry of AnchorNames, with
    /// arrow-key focus and Space to select.
    /// </summary>
    public class AnchorGrid : LUWj.GridLayoutPanel<AnchorGrids.AnchorGrid.AnchorCell> {
        /// <summary>
        /// Filled in the static constructor; cell order follows this array because the constructor
        /// adds cells in array order.
        /// </summary>
        public static readonly string[] AnchorNames;
        private AnchorCell selectedCell;
        /// <summary>
        /// Column and row of the keyboard-focused cell; it is (-1, -1) after construction and (0,
        /// 0) after rLSC.
        /// </summary>
        private (int, int) focusPosition;
        private readonly lIy9.WeakEvent<EventArgs> selectionChanged;
        /// <summary>
        /// Uses vOFK of the selected cell as an index into AnchorNames, so it depends on cells and
        /// names sharing one order; with no selection it returns an empty string.
        /// </summary>
        public string GetSelectedAnchor() {
            if (selectedCell == null) {
                return "";
            }
            return AnchorNames[vOFK(selectedCell)];
        }
        /// <summary>
        /// Selects by clicking the cell found for the name, so the same deselect, select and event
        /// steps run as for a mouse click.
        /// </summary>
        public void SetSelectedAnchor(string name) {
            ((AnchorCell)mOFa(eVaz.mVap.eVRb(AnchorNames, name))).RaiseClick();
        }
        /// <summary>
        /// Each item is -1 when nothing is selected; otherwise it reads the same two cell values
        /// that FindCell compares against Item1 and Item2.
        /// </summary>
        public (int, int) GetSelectedPosition() {
            return (selectedCell == null ? -1 : global::Prototype.Library.Core.ControlExtensions.GetValue<int>(selectedCell, eUWF.ConnectionSettings.bUW9), selectedCell == null ? -1 : global::Prototype.Library.Core.ControlExtensions.GetValue<int>(selectedCell, eUWF.ConnectionSettings.gUWs));
        }
        /// <summary>
        /// A position that matches no cell leaves the selection unchanged.
        /// </summary>
        public void SetSelectedPosition((int, int) value) {
            var val = FindCell((value.Item1, value.Item2));
            if (val == null)
            {
                return;
            }
            val.RaiseClick();
        }
        /// <summary>
        /// Linear scan that returns the first matching cell, or null.
        /// </summary>
        private AnchorGrids.AnchorGrid.AnchorCell FindCell((int, int) position) {
            foreach (AnchorCell next in eVaz.mVap.qVk1<AnchorCell>(mOsB())) {
                if (global::Prototype.Library.Core.ControlExtensions.GetValue<int>(next, eUWF.ConnectionSettings.bUW9) == position.Item1 && global::Prototype.Library.Core.ControlExtensions.GetValue<int>(next, eUWF.ConnectionSettings.gUWs) == position.Item2) {
                    AnchorCell val = next;
                    return val;
                }
            }
            return null;
        }
        public override bool ALai() {
            return true;
        }
        public (int, int) GetFocusPosition() {
            return focusPosition;
        }
        public void SetFocusPosition((int, int) value) {
            focusPosition = value;
        }
        /// <summary>
        /// Resets keyboard focus to the first cell once the base work is done.
        /// </summary>
        public override void rLSC() {
            base.rLSC();
            SetFocusPosition((0, 0));
        }
        public override void cLSa(EventArgs val) {
            base.cLSa(val);
        }
        /// <summary>
        /// Three columns and three rows of GridSize.PUWI hold the nine cells added below.
        /// </summary>
        public AnchorGrid(double dpi) {
            focusPosition = (-1, -1);
            selectionChanged = new lIy9.WeakEvent<EventArgs>();
            bUWD(new iU02.GridSize[3] {
                iU02.GridSize.PUWI,
                iU02.GridSize.PUWI,
                iU02.GridSize.PUWI
            });
            iUWR(new iU02.GridSize[3] {
                iU02.GridSize.PUWI,
                iU02.GridSize.PUWI,
                iU02.GridSize.PUWI
            });
            string[] heading = AnchorGrid.AnchorNames;
            foreach (string text in heading) {
                AddCell(text);
            }
            pUWp(dpi);
        }
        /// <summary>
        /// Arrow keys move focus and wrap at the edges: with three columns, Left from (0, 1) gives
        /// (2, 1) and Right from (2, 1) gives (0, 1). Space clicks the focused cell if one is
        /// found. Each handled key calls J18n(true), and base.OL0r still runs for every key.
        /// </summary>
        protected internal override void OL0r(S18i.p18b val) {
            Quaratia.Constants.AxKeys key = val.Q18m();
            switch (key) {
                case Quaratia.Constants.AxKeys.Space: {
                    AnchorGrids.AnchorGrid.AnchorCell focusedCell = FindCell(GetFocusPosition());
                    if (focusedCell != null) {
                        focusedCell.RaiseClick();
                    }
                    val.J18n(true);
                    break;
                }
                case Quaratia.Constants.AxKeys.Left: {
                    SetFocusPosition((((GetFocusPosition().Item1 == 0) ? (Columns.Count - 1) : (GetFocusPosition().Item1 - 1)), GetFocusPosition().Item2));
                    COF6(false, false);
                    val.J18n(true);
                    break;
                }
                case Quaratia.Constants.AxKeys.Up: {
                    SetFocusPosition((GetFocusPosition().Item1, ((GetFocusPosition().Item2 == 0) ? (yUXO.Count - 1) : (GetFocusPosition().Item2 - 1))));
                    COF6(false, false);
                    val.J18n(true);
                    break;
                }
                case Quaratia.Constants.AxKeys.Right: {
                    SetFocusPosition(((GetFocusPosition().Item1 + 1) % Columns.Count, GetFocusPosition().Item2));
                    COF6(false, false);
                    val.J18n(true);
                    break;
                }
                case Quaratia.Constants.AxKeys.Down: {
                    SetFocusPosition((GetFocusPosition().Item1, (GetFocusPosition().Item2 + 1) % yUXO.Count));
                    COF6(false, false);
                    val.J18n(true);
                    break;
                }
            }
            base.OL0r(val);
        }
        /// <summary>
        /// Outlines the focused cell only while tOHB() is true and focus matches a cell.
        /// </summary>
        public override void OnPaint(f1JK.i1Ju e) {
            base.OnPaint(e);
            if (tOHB()) {
                AnchorCell val = FindCell(GetFocusPosition());
                if (val != null) {
                    e.a1Jl().tFgK(new AxShape.AxLinePen(gUig.yUir.zUBD().RUga(), 1.0), val.GO90());
                }
            }
        }
        /// <summary>
        /// The tooltip is the localized anchor name, and each click goes to OnCellClicked.
        /// </summary>
        private void AddCell(string text) {
            AnchorGrids.AnchorGrid.AnchorCell val = new AnchorCell();
            val.ToolTip = Quaratia.DocumentModel.Expressions.IxConstants.Localize(text);
            val.GOLJ(OnCellClicked);
            vOFS(val, true);
        }
        /// <summary>
        /// Ignored while CO95() is false. Clicking the selected cell again changes nothing and
        /// raises no event. Otherwise the old cell is cleared before the new one is set, so at most
        /// one cell shows as selected.
        /// </summary>
        private void OnCellClicked(object sender, b14t.c14w val) {
            if (!CO95()) {
                return;
            }
            AnchorGrids.AnchorGrid.AnchorCell val2 = (AnchorCell)sender;
            if ((object)selectedCell != val2) {
                if (selectedCell != null) {
                    selectedCell.SetSelected(false);
                }
                selectedCell = val2;
                selectedCell.SetSelected(true);
                selectionChanged.Raise(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Handlers are held by a WeakEvent rather than a normal delegate field.
        /// </summary>
        public void AddSelectionChanged(EventHandler<EventArgs> handler) {
            selectionChanged.Add(handler, true);
        }
        public void RemoveSelectionChanged(EventHandler<EventArgs> handler) {
            selectionChanged.Remove(handler);
        }
        /// <summary>
        /// The first entry uses the same key that AnchoredActionEditor.tLKO uses as its fallback
        /// anchor.
        /// </summary>
        static AnchorGrid() {
            AnchorNames = new string[9] {
                lLQ0.ELQe.ULf1(57022),
                lLQ0.ELQe.ULf1(80002),
                lLQ0.ELQe.ULf1(186938),
                lLQ0.ELQe.ULf1(80012),
                lLQ0.ELQe.ULf1(184886),
                lLQ0.ELQe.ULf1(80024),
                lLQ0.ELQe.ULf1(186960),
                lLQ0.ELQe.ULf1(80038),
                lLQ0.ELQe.ULf1(186986)
            };
        }

        /// <summary>
        /// Grid cell that draws itself as selected or unselected.
        /// </summary>
        public class AnchorCell : YOL6.TOLR {
            private bool selected;
            public bool IsSelected() {
                return selected;
            }
            /// <summary>
            /// Calls COF6 only when the flag actually changes.
            /// </summary>
            public void SetSelected(bool value) {
                if (selected != value) {
                    selected = value;
                    COF6(false, false);
                }
            }
            protected override void cLWe(EventArgs val) {
                base.cLWe(val);
                if (CO95()) {
                    COF6(false, false);
                }
            }
            /// <summary>
            /// When selected and CO95() is true, fills a rounded rectangle with the accent colour.
            /// Otherwise it strokes one built with a 0.5 box, using a softer colour that depends on
            /// CO95().
            /// </summary>
            public override void OnPaint(f1JK.i1Ju val) {
                base.OnPaint(val);
                xAkU.PAk1 e = val.a1Jl();
                OUrW.oUr0 val3 = gUig.yUir.zUBD();
                if (IsSelected() && CO95()) {
                    AAfl.ShapePath val2 = AAfl.ShapePath.CreateRoundedCornersRectangle(wO9U(), 1.0, new BAW8.BoundingBox(0.0), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
                    oABs.ColorBrush pen = new oABs.ColorBrush(val3.PrimaryUiAccentColor);
                    e.QFgk(pen, val2);
                } else {
                    AAfl.ShapePath val4 = AAfl.ShapePath.CreateRoundedCornersRectangle(wO9U(), 1.0, new BAW8.BoundingBox(0.5), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
                    e.nFgu(new AxShape.AxLinePen(CO95() ? val3.SoftContrastUiColor : val3.VUgg()), val4);
                }
            }
            /// <summary>
            /// Sends a left-button click at zero vectors through GL0S, so code-driven selection
            /// runs the same handlers as the mouse.
            /// </summary>
            public void RaiseClick() {
                GL0S(new b14t.c14w(global::Quaratia.Geometry.Vector2D.Zero, global::Quaratia.Geometry.Vector2D.Zero, Quaratia.Platform.AxMouseButtons.Left));
            }
        }
    }
}
namespace AnchoredActionEditors {
    public partial class AnchoredActionEditor : kgcm.lgct<JgGU.IxSetWidgetSizeAction> {
        /// <summary>
        /// The width and height scopes are kept next to their text boxes and passed with the text
        /// on every write-back.
        /// </summary>
        private readonly qsM.MsA deps;
        private lyIT.IyIH firstValueLocals;
        private lyIT.IyIH secondValueLocals;
        private KUQl.PUQK firstValueBox;
        private EOVT.MOVH firstValueButton;
        private KUQl.PUQK secondValueBox;
        private EOVT.MOVH secondValueButton;
        private AnchorGrids.AnchorGrid anchorGrid;
        private Quaratia.Components.ComboBox easingList;
        private mUmu.NumericTextBox durationBox;
        /// <summary>
        /// Content must exist before rows are added. The width and height rows are combined with
        /// the anchor grid into one grid definition, which is added first, and the easing and
        /// duration row is added after it. The easing list is filled before its change handler is
        /// attached.
        /// </summary>
        private void BuildContent() {
            Content = new hOM0.wOMe(true, 0.0, true, null);
            Content.IOM4(14.0);
            WUWq.GridDefinition a = FNaU.aNa1.jNaL(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(187014)), out firstValueBox, out firstValueButton, 54.0);
            firstValueBox.FUv8(OnFirstValueChanged);
            firstValueButton.GOLJ(OnFirstValueButtonClicked);
            WUWq.GridDefinition val = FNaU.aNa1.jNaL(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(187020)), out secondValueBox, out secondValueButton, 54.0);
            secondValueBox.FUv8(OnSecondValueChanged);
            secondValueButton.GOLJ(OnSecondValueButtonClicked);
            WUWq.GridDefinition a2 = FNaU.aNa1.INam(a, val, out anchorGrid);
            anchorGrid.AddSelectionChanged(OnAnchorChanged);
            Content.vOFS(FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(187026)), a2, true), true);
            hOM0.wOMe animationRow = FNaU.aNa1.WNaT(out easingList, out durationBox, null, 18.0);
            easingList.PONF(IxConstants.ValidAnimationEasings());
            easingList.nON7(OnEasingChanged);
            durationBox.AddTextEdited(OnDurationChanged);
            Content.vOFS(animationRow, true);
        }
        /// <summary>
        /// Writes an empty string when no cell is selected.
        /// </summary>
        private void OnAnchorChanged(object sender, EventArgs val) {
            Wgce().Anchor = anchorGrid.GetSelectedAnchor();
        }
        /// <summary>
        /// Does nothing without an action. Scopes are assigned before the text, so a write-back
        /// triggered by setting Text would use the action's scope. An empty anchor falls back to
        /// the first AnchorNames key, and selecting it may write that key back through
        /// OnAnchorChanged. The easing list index is taken directly from the enum value.
        /// </summary>
        protected override void tLKO() {
            if (Wgce() == null) {
                return;
            }
            firstValueLocals = Wgce().WidthScope;
            secondValueLocals = Wgce().HeightScope;
            firstValueBox.Text = Wgce().Width;
            secondValueBox.Text = Wgce().Height;
            AnchorGrids.AnchorGrid grid = anchorGrid;
            grid.SetSelectedAnchor(EVXj.StringExtensions.IsNullOrEmpty(Wgce().Anchor) ? lLQ0.ELQe.ULf1(57022) : Wgce().Anchor);
            easingList.MOrh((int)Wgce().Easing);
            durationBox.Value = Wgce().Duration;
        }
        private void OnFirstValueChanged(object sender, EventArgs val) {
            Wgce().SetWidth(firstValueBox.Text, firstValueLocals);
        }
        /// <summary>
        /// Passes the current scope and text along with RestoreFirstValue, which Qgcv can call back
        /// with earlier values.
        /// </summary>
        private void OnFirstValueButtonClicked(object sender, b14t.c14w val) {
            Qgcv(deps, firstValueLocals, firstValueBox.Text, false, RestoreFirstValue);
        }
        private void OnSecondValueChanged(object sender, EventArgs val) {
            Wgce().SetHeight(secondValueBox.Text, secondValueLocals);
        }
        private void OnSecondValueButtonClicked(object sender, b14t.c14w val) {
            Qgcv(deps, secondValueLocals, secondValueBox.Text, false, RestoreSecondValue);
        }
        /// <summary>
        /// Passes false to durationBox.nO94 for easing value 0 and true for any other value.
        /// </summary>
        private void OnEasingChanged(object sender, B148.r144 val) {
            Wgce().Easing = (Quaratia.DocumentModel.Expressions.AnimationEasing)easingList.cOrm();
            durationBox.nO94((int)Wgce().Easing != 0);
        }
        private void OnDurationChanged(object sender, EventArgs val) {
            Wgce().Duration = durationBox.Value;
        }
        /// <summary>
        /// Restores the scope before the text and then calls SetWidth explicitly, so the action is
        /// updated whether or not setting Text fires OnFirstValueChanged.
        /// </summary>
        private void RestoreFirstValue(lyIT.IyIH prevColor, string prevValue) {
            firstValueLocals = prevColor;
            firstValueBox.Text = prevValue;
            Wgce().SetWidth(firstValueBox.Text, firstValueLocals);
        }
        private void RestoreSecondValue(lyIT.IyIH prevColor, string prevValue) {
            secondValueLocals = prevColor;
            secondValueBox.Text = prevValue;
            Wgce().SetHeight(secondValueBox.Text, secondValueLocals);
        }
    }
}
namespace FadeActionCommands {
    internal partial class FadeActionCommand : qgcH.dgcs<TgYH.IxFadeWidgetAction> {
        /// <summary>
        /// Calls pNav before building the fade editor. When the editor has an action, its FadeType
        /// is copied into DefaultFadeAction on the object Ggca() returns; a null action skips this
        /// step.
        /// </summary>
        protected override kgcm.lgct<TgYH.IxFadeWidgetAction> BLK1(qsM.MsA deps) {
            this.pNav(FNaU.aNa1.rNaG());
            var x = new xN21.rN2y(deps, SNaf());
            x.Rgc0((TgYH.IxFadeWidgetAction)(object)fNDg().Sus());
            if (x.Wgce() != null) {
                x.Wgce().Ggca().DefaultFadeAction = x.Wgce().FadeType;
            }
            return x;
        }
    }
}
