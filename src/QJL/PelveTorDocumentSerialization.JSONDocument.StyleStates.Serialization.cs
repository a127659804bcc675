/*
 * Serializes document objects into a keyed writer: a reference with its id, name, parent id and
 * size; widgets with their styles, per-view data and type-specific extras; and repeaters. Each
 * method casts its object parameters to the writer, the persistence context and the model type.
 * Each scope opened with zTa9 or aTaH is disposed in a finally block, so it is closed even when a
 * write throws. WriteWidget is the main path: it writes common fields, per-view styles and
 * properties, children through vT6L, and interactions, then hands off to type-specific writers
 * such as WriteRepeater.
 */
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace QJL {
    public static partial class uJj {
        /// <summary>
        /// Passed as the fourth argument to nTrw for the widget's own style and for each per-view
        /// style that WriteWidget writes.
        /// </summary>
        public static readonly Jr9.brh<PName> hTpI;
        private static Dictionary<IxAction, List<CF6.oFZ>> actionTargets
            = new Dictionary<IxAction, List<CF6.oFZ>>();

        /// <summary>
        /// Writes one reference object as a keyed group: its id, its name, its parent's id, and
        /// then its size under the key from bJku(14378). The id depends on mapIds and Default. With
        /// mapIds false, the raw Id is formatted with the bJku(50340) format string. With mapIds
        /// true, a Default reference gets an empty id, and any other reference gets the id that
        /// context.q05R maps for it. A positive width replaces the written size's Width, so width
        /// 320 writes a width of 320; zero or a negative width keeps the reference's own size.
        /// </summary>
        public static void bT6c(this object target, object output, object persistenceContext, bool mapIds = true, double width = 0d)
        {
            var reference = (Jm8.Pma)target;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)output;
            var context = (cBB.QBo)persistenceContext;

            string id;
            if (!mapIds)
                id = reference.Id.ToString(wxDc.FxDB.bJku(50340));
            else if (reference.Default)
                id = "";
            else
                id = context.q05R(reference);

            var scope = writer.zTa9();
            try
            {
                string baseId = null;
                // baseId stays null for the BaseId reference, so neither its id nor its base view id
                // is written. The name line below then falls back to DisplayName().
                if (reference.Id != Jm8.Pma.BaseId)
                {
                    // With no parent, baseId is an empty string rather than null, so the base view
                    // id key is still written (empty) unless BaseViewId is BaseId. The parent id
                    // follows the same mapIds rule as the reference's own id.
                    var baseReference = reference.GetParentView();
                    if (baseReference == null)
                        baseId = "";
                    else if (mapIds)
                        baseId = context.q05R(baseReference);
                    else
                        baseId = baseReference.Id.ToString(wxDc.FxDB.bJku(50340));

                    writer.NTac(wxDc.FxDB.bJku(53662), id, false, false);
                }

                // For the BaseId reference, DisplayName() is written instead of Name.
                writer.NTac(wxDc.FxDB.bJku(53670), reference.Id != Jm8.Pma.BaseId ? reference.Name : reference.DisplayName(), false, false);
                // The base view id is written only when the reference is not BaseId and its
                // BaseViewId is not BaseId either.
                if (baseId != null && reference.BaseViewId != Jm8.Pma.BaseId)
                    writer.NTac(wxDc.FxDB.bJku(283602), baseId, false, false);

                // Throughout this file, oC5t writes a key, and the write that follows (here kTrv)
                // supplies that key's value.
                writer.oC5t(wxDc.FxDB.bJku(14378), false);
                var size = reference.Size;
                if (width > 0d)
                    size.Width = width;
                kTrv(size, output);
            }
            finally
            {
                scope.Dispose();
            }
        }

        /// <summary>
        /// Writes a widget's full record in a fixed order. Common fields come first, then the
        /// default style, per-view styles, per-view properties, children, the submit button and
        /// interactions. The type-specific parts come last. Each type check further down is its own
        /// if, not else-if, so an object of several matching types gets every matching block.
        /// </summary>
        private static void WriteWidget(this object widgetObject, object output, object persistenceContext)
        {
            var widget = (YJv.oJ2)widgetObject;
            var baseObject = (pxsC.gxsT)widgetObject;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)output;
            var context = (cBB.QBo)persistenceContext;

            var widgetScope = writer.zTa9();
            try
            {
                // panelState is set only when M0TD returns a yYd.cYx; otherwise panel stays null
                // and the panel id and state index are skipped.
                var panelState = widget.M0TD() as yYd.cYx;
                DynamicPanel panel = panelState != null ? panelState.j0gK() : null;

                writer.yTa6(wxDc.FxDB.bJku(53662), baseObject.EmsJ(), false);
                writer.NTac(wxDc.FxDB.bJku(215178), widget.Name, false, false);
                writer.NTac(wxDc.FxDB.bJku(283626), widget.FriendlyTypeName, false, false);
                // IsContained, Disabled, Selected and Error are written only when true, so a
                // missing key means false. The Y0yS value on the next lines is written in both
                // cases.
                if (widget.IsContained) writer.LTaU(wxDc.FxDB.bJku(283654), true, false);
                if (panel != null)
                {
                    writer.yTa6(wxDc.FxDB.bJku(283680), panel.EmsJ(), false);
                    var stateIndex = 0;

                    // A linear search for the position of panelState among the panel's states.
                    // With 3 states and a match at position 1, the index written is 1. If nothing
                    // matches, the loop ends with stateIndex equal to NumberOfPanelStates, here 3,
                    // and that value is written.
                    while (stateIndex < panel.NumberOfPanelStates)
                    {
                        if (panel.GetPanelDiagram(stateIndex) == panelState) break;
                        stateIndex += 1;
                    }

                    writer.KTaN(wxDc.FxDB.bJku(283720), stateIndex, false);
                }

                // The gBtz() substring is removed from the type name before jTpG is applied; the
                // style type name below is handled the same way.
                writer.NTac(wxDc.FxDB.bJku(215044), jTpG(baseObject.TypeName.Replace(hmT.NmG.sxCw.gBtz(), "")), false, false);
                writer.NTac(wxDc.FxDB.bJku(283744), jTpG(widget.StyleTypeName.Replace(hmT.NmG.sxCw.gBtz(), "")), false, false);
                if (widget.Disabled) writer.LTaU(wxDc.FxDB.bJku(283766), true, false);
                writer.LTaU(wxDc.FxDB.bJku(283786), widget.Y0yS(), false);
                if (widget.Selected) writer.LTaU(wxDc.FxDB.bJku(283804), true, false);
                if (widget.Error) writer.LTaU(wxDc.FxDB.bJku(283824), true, false);

                var fitPanel = widgetObject as DynamicPanel;
                // For a fit-to-content dynamic panel, G0hG receives the fit size plus
                // DYNAMIC_PANEL_PADDING before the default style is written at the key from
                // bJku(265912).
                if (fitPanel != null && fitPanel.FitToContent)
                    widget.G0hG(fitPanel.GetFitSize(0, true, false, false, false, false, false) + fitPanel.DYNAMIC_PANEL_PADDING, false, true);

                writer.oC5t(wxDc.FxDB.bJku(265912), false);
                nTrw(widget.MyStyle, output, persistenceContext, hTpI, false, null);
                var plainText = widgetObject as PlainTextObject;
                if (plainText != null)
                    writer.LTaU(wxDc.FxDB.bJku(283838), plainText.HideHintOnFocus, false);
                // The flag is written only if the capabilities allow text rotation and
                // TextRotation differs from Rotation by more than 1e-05. For example, 90 against 0
                // writes it, while 45.000001 against 45 counts as zero and does not.
                if (Quaratia.Platform.Controls.CapabilitiesHelper.TextRotation(widget.Capabilities) && !global::Shared.Numerics.NumberExtensions.IsZero(widget.TextRotation - widget.Rotation, 1e-05))
                    writer.LTaU(wxDc.FxDB.bJku(283876), true, false);

                writer.oC5t(wxDc.FxDB.bJku(265926), false);
                var stylesScope = writer.zTa9();
                try
                {
                    // One entry per view key from v00K. When qCEh() is an xFg.gFU, the raw key is
                    // formatted with the bJku(50340) format. Otherwise context.N05O maps the key,
                    // and a null result skips the entry, so unmapped views are left out.
                    foreach (var entry in widget.v00K())
                    {
                        string viewKey;
                        if (!((object)baseObject.qCEh() is xFg.gFU))
                            viewKey = context.N05O(entry.Key);
                        else
                            viewKey = entry.Key.ToString(wxDc.FxDB.bJku(50340));

                        if (viewKey == null) continue;
                        writer.oC5t(viewKey, false);
                        // The fit size is recomputed inside the M05J scope for this key, so G0hG
                        // runs once per view while that scope is active, and before that view's
                        // style is written.
                        using (context.M05J(entry.Key))
                        {
                            var statePanel = widgetObject as DynamicPanel;
                            if (statePanel != null && statePanel.FitToContent)
                                widget.G0hG(statePanel.GetFitSize(0, true, false, false, false, false, false) + statePanel.DYNAMIC_PANEL_PADDING, false, true);
                            nTrw(entry.Value, output, persistenceContext, hTpI, false, widget.M00E());
                        }
                    }
                }
                finally
                {
                    stylesScope.Dispose();
                }

                writer.oC5t(wxDc.FxDB.bJku(283916), false);
                var viewsScope = writer.zTa9();
                try
                {
                    // Writes per-view properties from the context, grouped by view and index. An
                    // index of -1 uses the view name alone as the key; any other index combines
                    // view and index through the bJku(33084) format string. Property values are
                    // written as strings.
                    foreach (var view in context.G05i(widget))
                    {
                        foreach (var index in context.v05S(view))
                        {
                            writer.oC5t(index != -1 ? string.Format(wxDc.FxDB.bJku(33084), view, index) : view, false);
                            var propertiesScope = writer.zTa9();
                            try
                            {
                                foreach (var property in context.F05n(view, index))
                                {
                                    writer.NTac(property, context.I05U(view, index, property), false, false);
                                }
                            }
                            finally
                            {
                                propertiesScope.Dispose();
                            }
                        }
                    }
                }
                finally
                {
                    viewsScope.Dispose();
                }

                var container = widgetObject as IDiagramObjectContainer;
                // children is null when the object is not a container. Except for tables, the
                // InlineLinks are combined into the list through vTqG, so tables never have their
                // inline links written here.
                List<YJv.oJ2> children = widgetObject is IDiagramObjectContainer
                    ? Wgh.zgc.ITqD<YJv.oJ2>(container.DiagramObjects)
                    : null;
                if (!(widgetObject is Table))
                    children = Wgh.zgc.ITqD<YJv.oJ2>(Wgh.zgc.vTqG<YJv.oJ2>(children, widget.InlineLinks));
                // Children are passed to vT6L with false as the last argument; WriteRepeater
                // passes true for its base diagram objects.
                if (Wgh.zgc.tTqa<YJv.oJ2>(children))
                    vT6L(children, output, persistenceContext, false);

                var submitButton = widget.SubmitButton;
                if (submitButton != null && submitButton.j0JW(null) != null && submitButton.j0JW(null) != null)
                {
                    writer.oC5t(wxDc.FxDB.bJku(213484), false);
                    var submitScope = writer.zTa9();
                    try
                    {
                        // Writes the key from bJku(265698) with the value from F0Ja() written raw
                        // through bTa5, followed by the submit button's id from d0J3().
                        writer.oC5t(wxDc.FxDB.bJku(265698), false);
                        writer.bTa5(submitButton.F0Ja());
                        writer.yTa6(wxDc.FxDB.bJku(53662), submitButton.d0J3(), false);
                    }
                    finally
                    {
                        submitScope.Dispose();
                    }
                }

                // The key at 283948 is written by this branch only when HasInputInteractions() is
                // true, and by the following one only when it is false. So it is never written
                // twice for one widget.
                if (widget.AnyIxTreeNodeMatches())
                {
                    // jCaS() is written by aTr4 under the key from bJku(265958), but only when
                    // AnyIxTreeNodeMatches() is true.
                    writer.oC5t(wxDc.FxDB.bJku(265958), false);
                    aTr4(widget.jCaS(), output, persistenceContext);
                    if (widget.HasInputInteractions() && !widget.NaturalFocus)
                        writer.LTaU(wxDc.FxDB.bJku(283948), true, false);
                }

                if (!widget.NaturalFocus && widget.w0yM() && !widget.HasInputInteractions())
                    writer.LTaU(wxDc.FxDB.bJku(283948), true, false);

                // A null result from p05F leaves out the interactions key entirely, rather than
                // writing an empty group.
                var interactions = context.p05F(widget);
                if (interactions != null)
                {
                    writer.oC5t(wxDc.FxDB.bJku(266040), false);
                    var interactionsScope = writer.zTa9();
                    try
                    {
                        bT6X(output, persistenceContext, interactions);
                    }
                    finally
                    {
                        interactionsScope.Dispose();
                    }
                }

                var textObject = widgetObject as PlainTextObject;
                if (textObject != null)
                    lT6j(output, textObject);

                var selectionButton = widgetObject as SelectionButton;
                if (selectionButton != null)
                {
                    var richTextPanel = selectionButton.RichTextPanel;
                    // Writes the rich text panel's X, or 0 when the selection button has no rich
                    // text panel.
                    writer.KTan(wxDc.FxDB.bJku(283968), richTextPanel != null ? richTextPanel.X : 0d, false);
                }

                var vectorShape = widgetObject as VectorShape;
                if (vectorShape != null)
                    tT6p(output, persistenceContext, vectorShape);

                var screenshot = widgetObject as Screenshot;
                if (screenshot != null)
                    sT6A(output, persistenceContext, screenshot);

                var treeNode = widgetObject as TreeNodeObject;
                // The tree root is skipped; only non-root tree nodes go to dT6r.
                if (treeNode != null && !treeNode.IsTreeRoot)
                    dT6r(output, treeNode);

                var dynamicPanel = widgetObject as DynamicPanel;
                if (dynamicPanel != null)
                    WT6Y(output, persistenceContext, dynamicPanel);

                var layer = widgetObject as Layer;
                if (layer != null)
                    pT66(output, persistenceContext, layer);

                var repeater = widgetObject as Repeater;
                if (repeater != null)
                    WriteRepeater(output, persistenceContext, repeater);

                var referenceObject = widgetObject as ReferenceDiagramObject;
                if (referenceObject != null)
                    writer.yTa6(wxDc.FxDB.bJku(283990), referenceObject.ReferredPackageId, false);

                var menu = widgetObject as MenuObject;
                // Only submenus write this key, using the id of their ParentCell.
                if (menu != null && menu.IsSubMenu)
                    writer.yTa6(wxDc.FxDB.bJku(284010), menu.ParentCell.EmsJ(), false);

                var inlineFrame = widgetObject as InlineFrame;
                if (inlineFrame != null)
                {
                    writer.oC5t(wxDc.FxDB.bJku(284038), false);
                    DTrQ(inlineFrame.DefaultTarget, output, persistenceContext);
                }

                // Both auto-fit flags are always written for text rectangles, whether true or
                // false.
                var textRect = widgetObject as TextRectObject;
                if (textRect != null)
                {
                    writer.LTaU(wxDc.FxDB.bJku(284054), textRect.AutoFitWidth, false);
                    writer.LTaU(wxDc.FxDB.bJku(284082), textRect.AutoFitHeight, false);
                }
            }
            finally
            {
                widgetScope.Dispose();
            }
        }

        /// <summary>
        /// Returns kTru's key for an IxStyleState and ToString() for anything else; a null value
        /// throws NullReferenceException from the ToString call.
        /// </summary>
        private static string StateKey(object value)
        {
            if (value is IxStyleState state)
                return kTru(state);

            return value.ToString();
        }

        /// <summary>
        /// Writes repeater data inside a keyed group. The group holds the isolation and fit flags,
        /// the shown item range, a default style group, and one group per view with its bounds and
        /// only those style fields the view overrides. After that group closes, the Propagate flag,
        /// the base diagram objects, the data and per-view item selection states are written at the
        /// enclosing level. colorScheme is fetched once and used for every color written.
        /// </summary>
        private static void WriteRepeater(object output, object persistenceContext, object repeaterObject)
        {
            var writer = (global::Quaratia.Writer.PrimitiveWriter)output;
            var context = (cBB.QBo)persistenceContext;
            var repeater = (Repeater)repeaterObject;
            var widget = (YJv.oJ2)repeaterObject;
            var colorScheme = context.h0eV();

            writer.oC5t(wxDc.FxDB.bJku(284112), false);
            var repeaterScope = writer.zTa9();
            try
            {
                writer.LTaU(wxDc.FxDB.bJku(284146), repeater.IsolateRadioGroups, false);
                writer.LTaU(wxDc.FxDB.bJku(284174), repeater.IsolateSelectionGroups, false);
                writer.LTaU(wxDc.FxDB.bJku(284210), repeater.FitToContent, false);
                writer.oC5t(wxDc.FxDB.bJku(284238), false);
                var itemsScope = writer.aTaH();
                try
                {
                    // A range whose First is greater than Second writes an empty list.
                    var range = repeater.ItemsToShowRange();
                    // The range is inclusive at both ends. For example, First 2 and Second 4
                    // writes the items 2, 3 and 4.
                    for (int item = range.First; item <= range.Second; item += 1) writer.JC5l(item, false);
                }
                finally
                {
                    itemsScope.Dispose();
                }

                writer.oC5t(wxDc.FxDB.bJku(223226), false);
                var styleScope = writer.zTa9();
                try
                {
                    // The default style group is always written from the static Wxxr.ExxI.omR1
                    // style, not from this repeater.
                    var style = Wxxr.ExxI.omR1;
                    writer.LTaU(wxDc.FxDB.bJku(284256), style.kmRi(), false);
                    writer.KTan(wxDc.FxDB.bJku(284292), style.PaddingLeft, false);
                    writer.KTan(wxDc.FxDB.bJku(284318), style.PaddingTop, false);
                    writer.KTan(wxDc.FxDB.bJku(284342), style.PaddingRight, false);
                    writer.KTan(wxDc.FxDB.bJku(284370), style.PaddingBottom, false);
                    writer.KTaN(wxDc.FxDB.bJku(284400), style.Wrap, false);
                    writer.LTaU(wxDc.FxDB.bJku(284412), style.Vertical, false);
                    writer.KTan(wxDc.FxDB.bJku(284432), style.emRw(), false);
                    writer.KTan(wxDc.FxDB.bJku(284470), style.EmRM(), false);
                    writer.LTaU(wxDc.FxDB.bJku(284504), style.YmRm(), false);
                    writer.KTaN(wxDc.FxDB.bJku(284530), style.pmR4(), false);
                    writer.KTaN(wxDc.FxDB.bJku(284558), style.StartPage, false);
                    writer.oC5t(wxDc.FxDB.bJku(284578), false);
                    // Each color passes through AdjustSaturation with the context's color scheme
                    // before cTrm writes it.
                    cTrm(AdjustSaturation(style.nmR0().Color, colorScheme), output);
                    writer.oC5t(wxDc.FxDB.bJku(284600), false);
                    cTrm(AdjustSaturation(style.qmRJ().Color, colorScheme), output);
                }
                finally
                {
                    styleScope.Dispose();
                }

                // Width and height are written for every mapped view; each style field follows
                // only when Om3t accepts its matching flag. These keys match the default style
                // group, so a view that overrides only PaddingLeft holds just width, height and
                // the key from bJku(284292). View keys are mapped with the same rule WriteWidget
                // uses, and a null key skips the view.
                var htmlBounds = repeater.GetItemBoundsByView();
                foreach (var viewId in htmlBounds.Keys)
                {
                    string viewKey;
                    if (!((object)((pxsC.gxsT)repeaterObject).qCEh() is xFg.gFU))
                        viewKey = context.N05O(viewId);
                    else
                        viewKey = viewId.ToString(wxDc.FxDB.bJku(50340));

                    if (viewKey == null) continue;
                    writer.oC5t(viewKey, false);
                    var viewScope = writer.zTa9();
                    try
                    {
                        var bounds = htmlBounds[viewId];
                        writer.KTan(wxDc.FxDB.bJku(80840), bounds.Width, false);
                        writer.KTan(wxDc.FxDB.bJku(80854), bounds.Height, false);
                        var adaptiveStyle = repeater.AdaptiveRepeaterStyle(viewId);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.kmOD()))
                            writer.LTaU(wxDc.FxDB.bJku(284256), adaptiveStyle.kmRi(), false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.QmOm()))
                            writer.KTan(wxDc.FxDB.bJku(284292), adaptiveStyle.PaddingLeft, false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.AmOB()))
                            writer.KTan(wxDc.FxDB.bJku(284318), adaptiveStyle.PaddingTop, false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.NmOu()))
                            writer.KTan(wxDc.FxDB.bJku(284342), adaptiveStyle.PaddingRight, false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.QmO4()))
                            writer.KTan(wxDc.FxDB.bJku(284370), adaptiveStyle.PaddingBottom, false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.PmOR()))
                            writer.KTaN(wxDc.FxDB.bJku(284400), adaptiveStyle.Wrap, false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.HmOa()))
                            writer.LTaU(wxDc.FxDB.bJku(284412), adaptiveStyle.Vertical, false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.vmOg()))
                            writer.KTan(wxDc.FxDB.bJku(284432), adaptiveStyle.emRw(), false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.fmOk()))
                            writer.KTan(wxDc.FxDB.bJku(284470), adaptiveStyle.EmRM(), false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.umOQ()))
                            writer.LTaU(wxDc.FxDB.bJku(284504), adaptiveStyle.YmRm(), false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.WmOl()))
                            writer.KTaN(wxDc.FxDB.bJku(284530), adaptiveStyle.pmR4(), false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.AmOC()))
                            writer.KTaN(wxDc.FxDB.bJku(284558), adaptiveStyle.StartPage, false);
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.WmO1()))
                        {
                            writer.oC5t(wxDc.FxDB.bJku(284578), false);
                            cTrm(AdjustSaturation(adaptiveStyle.nmR0().Color, colorScheme), output);
                        }
                        if (Jxxn.nxxf.Om3t(adaptiveStyle.cmOE()))
                        {
                            writer.oC5t(wxDc.FxDB.bJku(284600), false);
                            cTrm(AdjustSaturation(adaptiveStyle.qmRJ().Color, colorScheme), output);
                        }
                    }
                    finally
                    {
                        viewScope.Dispose();
                    }
                }
            }
            finally
            {
                repeaterScope.Dispose();
            }

            // Written after repeaterScope is disposed, so this flag and everything below sit
            // outside the repeater group.
            writer.LTaU(wxDc.FxDB.bJku(284620), repeater.Propagate, false);

            vT6L(repeater.BaseDiagram.DiagramObjects, output, persistenceContext, true);
            writer.oC5t(wxDc.FxDB.bJku(266028), false);

            // mTjo is called on the data before dTp1 writes it, so the written data reflects that
            // call.
            widget.Data.mTjo();

            dTp1(widget.Data, output, persistenceContext);
            writer.oC5t(wxDc.FxDB.bJku(284642), false);

            // The sequence from ITLI is written with each string passed through jTpG.
            writer.zTaV(Wgh.zgc.Select<string, string>(widget.Data.ITLI(), jTpG));
            writer.oC5t(wxDc.FxDB.bJku(284664), false);
            var selectionScope = writer.zTa9();
            try
            {
                // For each view id from U05Q and each item id from h05G, an object is written
                // holding the item id plus its selected and disabled states. It uses the same keys
                // as WriteWidget's Selected and Disabled flags, with the widget's own flag passed
                // to s05E alongside the item.
                foreach (var viewId in context.U05Q(((pxsC.gxsT)repeaterObject).EmsJ()))
                {
                    writer.oC5t(viewId, false);
                    var itemsScope = writer.aTaH();
                    try
                    {
                        foreach (var itemId in context.h05G(viewId))
                        {
                            var itemScope = writer.zTa9();
                            try
                            {
                                writer.NTac(wxDc.FxDB.bJku(53662), itemId, false, false);
                                writer.LTaU(wxDc.FxDB.bJku(283804), context.s05E(viewId, itemId, IxStyleState.Selected, widget.Selected), false);
                                writer.LTaU(wxDc.FxDB.bJku(283766), context.s05E(viewId, itemId, IxStyleState.Disabled, widget.Disabled), false);
                            }
                            finally
                            {
                                itemScope.Dispose();
                            }
                        }
                    }
                    finally
                    {
                        itemsScope.Dispose();
                    }
                }
            }
            finally
            {
                selectionScope.Dispose();
            }
        }

        /// <summary>
        /// Returns nm7U applied to the color with the saturation value that ColorSaturation reads
        /// from the color scheme.
        /// </summary>
        private static nxAg.NxAU AdjustSaturation(nxAg.NxAU color, object colorScheme)
        {
            return color.nm7U(Xxsz.fxsm.ColorSaturation(colorScheme));
        }
    }
}
