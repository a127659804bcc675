/*
 * Holds static command handlers for the diagram editor. Each handler finds its targets (the
 * selection, widgets filtered by type names, or a set the caller passes in) and turns the
 * requested change into an edit object that runs through Do. Client, Editor and Selection call
 * into the platform on every access, so nothing is cached between handler calls. The public
 * setters share one pattern: explicit panels or widgets take precedence over ids, and when
 * jHD.F2en reports false for the targets they fall back to the widgets GetContainerWidgets finds
 * for the current view. Value changes go either through ApplyValueEdits, which hands one edit a
 * getter and a setter, or through BeginEdit, whose disposable scope wraps direct property writes.
 */
using System;
using System.Collections.Generic;
using FRF;
using FHt;
using CRj;
using kHp;
using PHd;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace LQ5
{
    public abstract partial class CommandHandlerPackage
    {
        /// <summary>
        /// The static readonly command fields can only be assigned in a static initializer or the
        /// static constructor, so after type initialization they cannot be replaced.
        /// </summary>
        private static readonly DrkD.irkI command1;
        private static readonly DrkD.irkI command2;
        private static readonly DrkD.irkI command3;
        private static readonly DrkD.irkI command4;
        public static erkJ.MenuItem CommandFactory1;
        private static readonly DrkD.irkI command5;
        private static readonly DrkD.irkI command6;
        private static readonly DrkD.irkI command7;
        private static readonly DrkD.irkI command8;
        private static readonly DrkD.irkI command9;
        private static readonly DrkD.irkI command10;
        private static readonly DrkD.irkI command11;
        private static readonly DrkD.irkI command12;
        private static readonly DrkD.irkI command13;
        private static readonly string text1;
        private static readonly string text2;
        private static readonly string text3;
        private static readonly string text4;
        private static readonly string text5;
        public static erkJ.MenuItem CommandFactory2;
        public static erkJ.MenuItem CommandFactory3;
        /// <summary>
        /// Backing field for CurrentCommandFactory; only code inside this class can write it,
        /// through the private setter.
        /// </summary>
        private static erkJ.MenuItem currentCommandFactory;
        private static erkJ.MenuItem commandFactory4;
        private static erkJ.MenuItem commandFactory5;
        private static erkJ.MenuItem commandFactory6;
        private static erkJ.MenuItem commandFactory7;
        private static erkJ.MenuItem commandFactory8;
        private static erkJ.MenuItem commandFactory9;
        private static DrkD.irkI command14;
        private static erkJ.MenuItem commandFactory10;
        private static readonly DrkD.irkI command15;
        private static readonly DrkD.irkI command16;
        private static readonly DrkD.irkI command17;
        private static readonly DrkD.irkI command18;
        private static readonly DrkD.irkI command19;
        private static DrkD.irkI command20;
        private static erkJ.MenuItem commandFactory11;
        private static erkJ.MenuItem commandFactory12;
        private static DrkD.irkI command21;
        private static DrkD.irkI command22;
        private static readonly DrkD.irkI command23;
        public static erkJ.MenuItem CommandFactory13;
        public static erkJ.MenuItem CommandFactory14;
        private static readonly DrkD.irkI command24;
        private static erkJ.MenuItem commandFactory15;
        internal static Vrk8.mrka handler1;
        private static readonly DrkD.irkI command25;
        private static readonly DrkD.irkI command26;
        private static readonly DrkD.irkI command27;
        private static readonly DrkD.irkI command28;
        internal static Vrk8.mrka handler2;
        private static readonly DrkD.irkI command29;
        private static readonly DrkD.irkI command30;
        private static readonly DrkD.irkI command31;
        private static readonly DrkD.irkI command32;
        private static Vrk8.mrka handler3;
        private static urkG.hrkq menuItem1;
        private static urkG.hrkq menuItem2;
        private static urkG.hrkq menuItem3;
        private static urkG.hrkq menuItem4;
        private static urkG.hrkq menuItem5;
        private static urkG.hrkq menuItem6;
        private static TableCell tableCell;
        private static int value1;
        private static int value2;
        private static Vrk8.mrka handler4;
        private static readonly DrkD.irkI command33;
        private static readonly DrkD.irkI command34;
        private static readonly DrkD.irkI command35;
        private static readonly DrkD.irkI command36;
        private static readonly DrkD.irkI command37;
        private static readonly DrkD.irkI command38;
        internal static Vrk8.mrka handler5;
        private static readonly DrkD.irkI command39;
        private static erkJ.MenuItem commandFactory16;
        private static Vrk8.mrka handler6;
        private static readonly DrkD.irkI command40;
        private static readonly DrkD.irkI command41;
        private static readonly DrkD.irkI command42;
        private static readonly DrkD.irkI command43;
        private static readonly DrkD.irkI command44;
        private static readonly DrkD.irkI command45;
        private static readonly DrkD.irkI command46;
        private static readonly DrkD.irkI command47;
        private static readonly DrkD.irkI command48;
        private static readonly DrkD.irkI command49;
        private static erkJ.MenuItem commandFactory17;
        private static readonly DrkD.irkI command50;
        private static readonly DrkD.irkI command51;
        private static readonly DrkD.irkI command52;
        private static readonly DrkD.irkI command53;
        private static readonly DrkD.irkI command54;
        private static readonly DrkD.irkI command55;
        private static erkJ.MenuItem commandFactory18;
        internal static Vrk8.mrka handler7;
        internal static Vrk8.mrka handler8;
        private static CommandHandlerPackage instance;

        /// <summary>
        /// Evaluated on each access rather than stored, so the properties below it also re-resolve
        /// every time.
        /// </summary>
        private static iej.eew Client
        {
            get { return iej.eew.diK(); }
        }

        /// <summary>
        /// A direct cast: if DiagramEditor is some other non-null type this throws
        /// InvalidCastException, and every handler that touches Editor fails with it.
        /// </summary>
        private static sQP.HQ4 Editor
        {
            get { return (sQP.HQ4)Client.DiagramEditor; }
        }

        private static p9K.U9N Selection
        {
            get { return Editor.tG0S(); }
        }

        private static IEnumerable<sR1> GetWidgets(bool all = true)
        { return Editor.rGDT(all); }

        /// <summary>
        /// A non-null ids collection that lacks the qESJ(18186) entry filters all editor widgets by
        /// those type names; null ids, or ids holding that entry, filter the current selection
        /// instead.
        /// </summary>
        private static IEnumerable<sR1> GetByIdsOrSelection(ICollection<string> ids)
        {
            return ids != null && !ids.Contains(fraD.xraI.qESJ(18186)) ? LogicExtensions.OfTypeNames(GetWidgets(), ids) : LogicExtensions.OfTypeNames(Selection, ids);
        }

        /// <summary>
        /// Resolves the active view in one of two ways. A PanelState view is unwrapped through
        /// vgFh, and any other view is tried directly as EIy.G9z; either way its PgFn widgets are
        /// returned as DynamicPanel. Otherwise an XIe.CIr view yields its Repeater. Any other view
        /// returns null, so callers get no fallback widgets from it.
        /// </summary>
        private static IEnumerable<sR1> GetContainerWidgets()
        {
            MryA.pryg view = Client.sFYo();
            global::Quaratia.Diagram.Interface.PanelState panelEditor = view as global::Quaratia.Diagram.Interface.PanelState;
            EIy.G9z panelView = panelEditor != null ? panelEditor.vgFh() : view as EIy.G9z;
            if (panelView != null)
                return jHD.B2eT<DynamicPanel>(panelView.PgFn());
            var repeaterEditor = view as XIe.CIr;
            return view is XIe.CIr ? jHD.B2eT<Repeater>(repeaterEditor.Repeater) : null;
        }

        private static bool EditorFlag
        {
            get { return Editor.SGNW(); }
        }

        /// <summary>
        /// Packs the widgets, the new value and the getter/setter pair into a single S1T.P1k edit,
        /// so the whole batch goes to Do as one edit instead of one per widget.
        /// </summary>
        private static void ApplyValueEdits<TValue, TWidget>(IEnumerable<TWidget> widgets, TValue value, VHP<TWidget, TValue> getValue, dHq<TWidget, TValue> setValue)
            where TWidget : sR1
        {
            Do(new S1T.P1k<TValue, TWidget>(widgets, value, getValue, setValue));
        }

        /// <summary>
        /// The cast throws InvalidCastException when edit is not a CL3.EditBase. Every edit in this
        /// class is funnelled through here with the same true flag.
        /// </summary>
        private static void Do(object edit)
        {
            Editor.SGpA((CL3.EditBase)edit, true);
        }

        /// <summary>
        /// The edit is cast once, before the scope opens, and captured by the lambda. Client.LRK
        /// gets a gHU.FHJ callback that calls Do with it. Callers build the edit from the targets
        /// before the using block writes the new values.
        /// </summary>
        private static IDisposable BeginEdit(object edit)
        {
            var pendingEdit = (CL3.EditBase)edit;
            return Client.LRK(new gHU.FHJ(() => Do(pendingEdit)));
        }

        private static PQD.GQI CurrentInteractionMapEvent
        {
            get { return Editor.CGbp(); }
        }

        /// <summary>
        /// Runs the twenty setup methods in this fixed order and forwards sender to the ones that
        /// take it.
        /// </summary>
        public static void Initialize(object sender)
        {
            rOcW(sender);
            IOcR(sender);
            eOnQ();
            yOYT(sender);
            EOY6(sender);
            pOnE();
            fOnI(sender);
            WOnX();
            qOYN(sender);
            LOn6(sender);
            IOnK();
            bOn2(sender);
            xOc7();
            eOnr(sender);
            lOnj(sender);
            FOn7(sender);
            rOnG(sender);
            MOnO(sender);
            COYz(sender);
            rOnJ(sender);
        }

        /// <summary>
        /// Builds a urkG.hrkq from the icMB value of a (which must be a Wrkl.irkj, or the cast
        /// throws) and a text looked up by key, with null as the third argument.
        /// </summary>
        private static urkG.hrkq CreateMenuItem(object a)
        {
            return new urkG.hrkq(((Wrkl.irkj)a).icMB(), DfF.nf1.i2JE(fraD.xraI.qESJ(189790)), null);
        }

        /// <summary>
        /// Same shape as CreateMenuItem, but takes BcM0 from a and uses a different lookup key.
        /// </summary>
        private static urkG.hrkq CreateAlternateMenuItem(object a)
        {
            return new urkG.hrkq(((Wrkl.irkj)a).BcM0(), DfF.nf1.i2JE(fraD.xraI.qESJ(189814)), null);
        }

        /// <summary>
        /// Calls the same YBo entry point as OnImageOptionOff's counterpart pattern, here EO4A with
        /// false, while OnOptimizeImageDialog goes through OptimizeImageFromCommand.
        /// </summary>
        private static void OnOptimizeImage(object a, object b)
        {
            uBJ.YBo.EO4A(Editor, false);
        }

        private static void OnOptimizeImageDialog(object a, object b)
        {
            uBJ.YBo.OptimizeImageFromCommand(Editor);
        }

        /// <summary>
        /// Unboxes the command's Value as bool, which throws if Value is null or not a bool, and
        /// passes null ids so the image boxes come from OfTypeNames over all widgets.
        /// </summary>
        private static void OnPreserveCornersToggled(object a, object b)
        {
            SetPreserveCorners(null, (bool)((Quaratia.Commands.Command)a).Value);
        }

        private static void OnConvertToSvg(object a, object b)
        {
            uBJ.YBo.ConvertToSvg(Editor, Selection);
        }

        private static void OnImageOptionOn(object a, object b)
        {
            uBJ.YBo.WO44(Editor, true);
        }

        private static void OnImageOptionOff(object a, object b)
        {
            uBJ.YBo.WO44(Editor, false);
        }

        /// <summary>
        /// Materializes the matching ImageBox widgets, drops nulls, maps each one to a
        /// PreserveCornersEdit and wraps them all in one CompositeEdit, so a single Do call applies
        /// every box.
        /// </summary>
        public static void SetPreserveCorners(ICollection<string> ids, bool value)
        {
            List<ImageBox> boxes = jHD.c2ed<ImageBox>(LogicExtensions.OfTypeNames<ImageBox>(GetWidgets(), ids));
            var targets = jHD.G2Em<ImageBox>(boxes, new VHP<ImageBox, bool>(box => box != null));
            var edits = jHD.Select<ImageBox, PreserveCornersEdit>(targets, new VHP<ImageBox, PreserveCornersEdit>(box => CreatePreserveCornersEdit(box, value)));
            Do(new yLB.CompositeEdit((IEnumerable<CL3.EditBase>)edits));
        }

        /// <summary>
        /// Picks the corner rectangle by case. Disabling always uses DrxM.prxs.Pc7C. Enabling a box
        /// that already has the feature keeps its current PreserveCornersRect, so re-enabling does
        /// not reset it. Enabling a box that lacks it starts from (0.25, 0.25, 0.5, 0.5).
        /// </summary>
        private static PreserveCornersEdit CreatePreserveCornersEdit(object box, bool enable)
        {
            var imageBox = (ImageBox)box;
            DrxM.prxs corners;
            if (!enable)
                corners = DrxM.prxs.Pc7C;
            else if (imageBox.PreserveCornersEnabled)
                corners = imageBox.PreserveCornersRect;
            else
                corners = new DrxM.prxs(0.25, 0.25, 0.5, 0.5);
            return new PreserveCornersEdit(imageBox, corners, null);
        }

        /// <summary>
        /// Focuses the editor before calling DGp1 with the current selection; OnSelectionOptionOn
        /// differs only in passing true.
        /// </summary>
        private static void OnSelectionOptionOff(object a, object b)
        {
            Editor.Focus();
            Editor.DGp1(Selection, false);
        }

        private static void OnSelectionOptionOn(object a, object b)
        {
            Editor.Focus();
            Editor.DGp1(Selection, true);
        }

        /// <summary>
        /// The list is materialized once, so the acY edit and the loop see the same boxes.
        /// FitToImage is set directly inside the BeginEdit scope rather than through
        /// ApplyValueEdits.
        /// </summary>
        public static void SetFitToImage(ICollection<string> ids, bool value)
        {
            List<ImageBox> boxes = jHD.c2ed<ImageBox>(LogicExtensions.OfTypeNames<ImageBox>(GetWidgets(), ids));
            using (BeginEdit(new FcR.acY((IEnumerable<sR1>)boxes)))
            {
                foreach (var box in boxes)
                {
                    box.FitToImage = value;
                }
            }
        }

        /// <summary>
        /// When the first selected widget is not a DynamicPanel, the as-cast passes null to fGBT.
        /// </summary>
        private static void OnOpenSelectedPanel(object a, object b)
        {
            Editor.fGBT((object)jHD.First<sR1>((IEnumerable<sR1>)Selection) as DynamicPanel);
        }

        private static void OnFitToContentToggled(object a, object b)
        {
            AutosizeFitChildren(null, (bool)((Quaratia.Commands.Command)a).Value);
        }

        /// <summary>
        /// Panels, when given, override ids. Unlike AutosizeFitToParent there is no container
        /// fallback, and FitToContent is written directly inside a BeginEdit scope.
        /// </summary>
        public static void AutosizeFitChildren(ICollection<string> ids, bool val, IEnumerable<DynamicPanel> panels = null)
        {
            var targets = panels ?? LogicExtensions.OfTypeNames<DynamicPanel>(GetWidgets(), ids);
            using (BeginEdit(new FcR.acY((IEnumerable<sR1>)targets)))
            {
                foreach (var panel in targets)
                {
                    panel.FitToContent = val;
                }
            }
        }

        private static void OnFitToParentToggled(object a, object b)
        {
            AutosizeFitToParent(null, (bool)((Quaratia.Commands.Command)a).Value);
        }

        /// <summary>
        /// When F2en reports false for the filtered panels, the panels of the current container
        /// view from GetContainerWidgets are used instead. The change then goes through a single
        /// ApplyValueEdits edit.
        /// </summary>
        public static void AutosizeFitToParent(ICollection<string> ids, bool val, IEnumerable<DynamicPanel> panels = null)
        {
            var targets = panels ?? LogicExtensions.OfTypeNames<DynamicPanel>(GetWidgets(), ids);
            if (!jHD.F2en<DynamicPanel>(targets))
            {
                targets = jHD.S2Eh<DynamicPanel>(GetContainerWidgets());
            }
            ApplyValueEdits<bool, DynamicPanel>(targets, val, panel => panel.FitToParent, (panel, value) => panel.FitToParent = value);
        }

        private static void OnEditorAction(object a, object b)
        {
            Editor.bGpX();
        }

        /// <summary>
        /// The four scrollbar handlers differ only in the PanelScrollbars value, and all of them
        /// target panels by null ids.
        /// </summary>
        private static void OnScrollbarsBothAsNeeded(object a, object b)
        {
            SetSelectedScrollbars(PanelScrollbars.BothAsNeeded);
        }

        private static void OnScrollbarsNone(object a, object b)
        {
            SetSelectedScrollbars(PanelScrollbars.None);
        }

        private static void OnScrollbarsVerticalAsNeeded(object a, object b)
        {
            SetSelectedScrollbars(PanelScrollbars.VerticalAsNeeded);
        }

        private static void OnScrollbarsHorizontalAsNeeded(object a, object b)
        {
            SetSelectedScrollbars(PanelScrollbars.HorizontalAsNeeded);
        }

        private static void SetSelectedScrollbars(PanelScrollbars scrollbars)
        {
            SetScrollbars(null, scrollbars);
        }

        /// <summary>
        /// Same resolution as AutosizeFitToParent, except both the primary and the fallback targets
        /// are materialized with c2ed before the edit is built.
        /// </summary>
        public static void SetScrollbars(ICollection<string> ids, PanelScrollbars val, IEnumerable<DynamicPanel> panels = null)
        {
            var targets = panels ?? jHD.c2ed<DynamicPanel>(LogicExtensions.OfTypeNames<DynamicPanel>(GetWidgets(), ids));
            if (!jHD.F2en<DynamicPanel>(targets))
            {
                targets = jHD.c2ed<DynamicPanel>(jHD.S2Eh<DynamicPanel>(GetContainerWidgets()));
            }
            ApplyValueEdits<PanelScrollbars, DynamicPanel>(targets, val, panel => panel.Scrollbars, (panel, value) => panel.Scrollbars = value);
        }

        private static void OnPinToBrowser(object a, object b)
        {
            EditPinToBrowser((object)jHD.First<sR1>((IEnumerable<sR1>)Selection) as DynamicPanel);
        }

        /// <summary>
        /// Opens the pin dialog for this one panel. Any result other than OK returns without an
        /// edit. On OK, one DynamicPanelPinEdit carries PinToBrowser and the five other dialog
        /// values.
        /// </summary>
        private static void EditPinToBrowser(object panel)
        {
            var dialog = new pMn.hMx(new DynamicPanel[] { (DynamicPanel)panel });
            if (dialog.J7Nn() != AxDialogResult.OK)
                return;
            Do(new DynamicPanelPinEdit((DynamicPanel)panel, dialog.PinToBrowser, dialog.AGkr(), dialog.vGkg(), dialog.GGkG(), dialog.iGkn(), dialog.zGkE()));
        }

        /// <summary>
        /// Unboxes Value as bool, the same as the other toggle handlers; true calls oGpo, false
        /// calls gGpK.
        /// </summary>
        private static void OnEditorOptionToggled(object a, object b)
        {
            if ((bool)((Quaratia.Commands.Command)a).Value)
                Editor.oGpo();
            else
                Editor.gGpK();
        }

        private static void OnClearEditorState(object a, object b)
        {
            Editor.DGpp(null);
        }

        /// <summary>
        /// Resolves targets like AutosizeFitToParent but over any sR1 widget. Null entries from the
        /// container fallback are dropped before StyleEnabled is applied in one edit.
        /// </summary>
        public static void StyleEdits(ICollection<string> ids, bool b, IEnumerable<sR1> widgets = null)
        {
            var targets = widgets ?? jHD.c2ed<sR1>(LogicExtensions.OfTypeNames(GetWidgets(), ids));
            if (!jHD.F2en<sR1>(targets))
            {
                targets = jHD.c2ed<sR1>(jHD.G2Em<sR1>(GetContainerWidgets(), new VHP<sR1, bool>(widget => widget != null)));
            }
            ApplyValueEdits<bool, sR1>(targets, b, widget => widget.StyleEnabled, (widget, value) => widget.StyleEnabled = value);
        }

        /// <summary>
        /// Identical resolution to StyleEdits; only the property differs, here AutoSize.
        /// </summary>
        public static void AutoSizeEdits(ICollection<string> ids, bool b, IEnumerable<sR1> widgets = null)
        {
            var targets = widgets ?? jHD.c2ed<sR1>(LogicExtensions.OfTypeNames(GetWidgets(), ids));
            if (!jHD.F2en<sR1>(targets))
            {
                targets = jHD.c2ed<sR1>(jHD.G2Em<sR1>(GetContainerWidgets(), new VHP<sR1, bool>(widget => widget != null)));
            }
            ApplyValueEdits<bool, sR1>(targets, b, widget => widget.AutoSize, (widget, value) => widget.AutoSize = value);
        }

        /// <summary>
        /// Public read, private write: only this class can change which factory is current.
        /// </summary>
        public static erkJ.MenuItem CurrentCommandFactory
        {
            get { return currentCommandFactory; }
            private set { currentCommandFactory = value; }
        }
    }
}
