/*
 * Runs a diagram's on-load interactions ahead of rendering: it collects the OnLoad actions, adds
 * the events those actions trigger, and applies their visible effects directly to the widgets. The
 * public TriggerOnLoadEvent(s) entry points record the diagram owner in curEvaluatingWidget. The
 * private TriggerOnLoadEvents recursion then walks inline frames and reference diagrams, carrying
 * a list of visited diagram TreeIDs so a page is not loaded into its own chain again. Actions come
 * from GetActions, which calls GetCasesToRun and then GetActionsOfCases. ExpandActionsCore keeps
 * adding the OnPanelStateChange, OnShow/OnHide, OnMove and OnFocus actions of affected widgets
 * until no new ones appear. ApplyOnLoadPanelActions separately applies one interaction map's panel
 * actions and returns DynamicPanelInfo snapshots whose Restore puts those panels back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections;
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.ModelManager;
using Quaratia.MyException;
using Quaratia.MyLogger;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utilities;
using Quaratia.DocumentModel.Forms;
using Newtonsoft.Json.Linq;
using Quaratia.WireframeClient.Viewer.FormWidgetViews;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using PointD = global::Quaratia.Geometry.Vector2D;
using RectangleD = global::Geometry.Rect;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using ModelObject = global::eI6b.FI6j;

namespace Quaratia.WireframeClient.Core
{
    public partial class WidgetInteractionEvaluator
    {
        /// <summary>
        /// Owner of the diagram whose on-load events are being evaluated, set by both public
        /// trigger methods; DoEvalStringWithWValue substitutes its Name only when it is a Page.
        /// </summary>
        private DiagramOwner curEvaluatingWidget;
        /// <summary>
        /// Needed before any inline frame with a page target is processed, because
        /// AdjustWidthForAllInlineFrames calls Getspi on it and EvaluateIxActions reads its
        /// DocumentModel.
        /// </summary>
        private HTMLClient client;

        public WidgetInteractionEvaluator()
        {
        }

        /// <summary>
        /// Must be assigned before triggering events on diagrams whose inline frames target pages,
        /// since those paths dereference it without a null check.
        /// </summary>
        public HTMLClient Client
        {
            get { return client; }
            set { client = value; }
        }

        /// <summary>
        /// Prepares a diagram for a single evaluation pass and returns the evaluation settings
        /// derived from the page view, without running any actions itself.
        /// </summary>
        public InteractionEvaluator.EvaluateInfo TriggerOnLoadEvent(ILazyValueProvider node, ActivePageView pageView)
        {
            global::pJE.tJh diagram = node.GetLazyValue<global::pJE.tJh>();
            // Repeaters are initialized before the owner is recorded and the evaluate info is
            // built, so the evaluation sees the repeater contents.
            RepeaterFunctions.InitializeRepeaters(diagram, true);
            curEvaluatingWidget = (DiagramOwner)diagram.Owner;

            // Flags are taken from the view: evaluation is on when not editing, unscaled when not
            // scaled, adaptive as the view says, and the last argument is always true.
            return diagram.CreateEvaluateInfo(!pageView.IsEditing, !pageView.IsScaled, pageView.IsAdaptive, true);
        }

        /// <summary>
        /// Public entry that records the owner and starts the recursive trigger; loadedDiagrams
        /// collects the TreeIDs visited along the way and is modified in place.
        /// </summary>
        public void TriggerOnLoadEvents(ILazyValueProvider node, ActivePageView pageView, bool triggerRefDiagramEvent, List<Guid> loadedDiagrams)
        {
            global::pJE.tJh diagram = node.GetLazyValue<global::pJE.tJh>();
            curEvaluatingWidget = (DiagramOwner)diagram.Owner;
            TriggerOnLoadEvents(diagram, pageView, triggerRefDiagramEvent, loadedDiagrams);
        }

        /// <summary>
        /// Recursive worker. triggerRefDiagramEvent is true for top-level and inline-frame pages
        /// and false for reference diagrams, so width adjustment of inline frames runs only at
        /// those levels.
        /// </summary>
        private void TriggerOnLoadEvents(global::pJE.tJh diagram, ActivePageView pageView, bool triggerRefDiagramEvent, List<Guid> loadedDiagrams)
        {
            // Non-short-circuit AND; both flags must be true for inline frames to be resolved and
            // recursed into before this diagram's own actions run.
            if (pageView.IsAutoWidthAffectedInMasters & triggerRefDiagramEvent)
            {
                AdjustWidthForAllInlineFrames(diagram, pageView, loadedDiagrams);
            }

            ProcessInlineFrameDefaultTargets(diagram);

            // When hyperlinks are disabled, nothing below runs, including the recursion into
            // reference diagrams, so no nested on-load actions fire either.
            if (pageView.AreHyperlinksEnabled)
            {
                List<IxAction> actions = new List<IxAction>();
                DiagramOwner owner = diagram.Owner as DiagramOwner;
                if (owner != null)
                {
                    // Only custom-template owners contribute their own OnLoad actions; ordinary
                    // owners add nothing here, but their custom-template objects still do.
                    if (owner.IsCustomTemplate)
                    {
                        List<IxAction> actionsForParent = GetActions(owner.interactionMap, Quaratia.Constants.IxEventType.OnLoad);
                        if (actionsForParent != null)
                        {
                            actions.AddRange(actionsForParent);
                        }
                    }

                    // Scans the diagram's objects (using the same T0wv flags as the
                    // reference-diagram loop) and keeps only custom-template objects that carry
                    // OnLoad actions.
                    foreach (DiagramObject obj in diagram.T0wv<DiagramObject>(true, false, true))
                    {
                        if (obj.IsCustomTemplateObject)
                        {
                            List<IxAction> actionsForObject = GetActions(obj.interactionMap, Quaratia.Constants.IxEventType.OnLoad);
                            if (actionsForObject != null) actions.AddRange(actionsForObject);
                        }
                    }
                }

                // An empty action list skips evaluation and the post-evaluate steps, but reference
                // diagrams are still visited afterwards.
                if (!LanguageExtensions.IsNullOrEmpty<IxAction>(actions))
                {
                    // The same list is passed as both the target and the first summary, so every
                    // OnLoad action is scanned once for follow-on events, and whatever is found is
                    // appended to it.
                    ExpandActionsCore(actions, actions);

                    // Inline frames linked by these actions are resolved first, then panel
                    // visibility is set, then form operations run in list order, so expanded
                    // actions apply after the OnLoad ones that caused them.
                    EvaluateIxActions(diagram, actions, pageView, loadedDiagrams);
                    SetVisibilityOfDelayedWidgetsAfterFirstEvaluate(diagram, actions);
                    PerformFormOperationsAfterFirstEvaluate(diagram, actions);
                }

                // Each valid master instance gets its own recursion with a fresh visited list and
                // triggerRefDiagramEvent false, so its inline frames are not width-adjusted here.
                foreach (ReferenceDiagramObject refDiagramObject in diagram.T0wv<ReferenceDiagramObject>(true, false, true))
                {
                    if (!refDiagramObject.IsNullOrBadMaster)
                    {
                        TriggerOnLoadEvents(refDiagramObject.ReferredPage.Diagram, pageView, false, new List<Guid>());
                    }
                }
            }
        }

        /// <summary>
        /// Works to a fixed point: each pass scans only summary, the actions added by the previous
        /// pass, and appends newly triggered actions to actions. For example, a set-panel-state
        /// action adds the panel's OnPanelStateChange actions, and the next pass scans just those.
        /// </summary>
        private void ExpandActionsCore(List<IxAction> actions, List<IxAction> summary)
        {
            // Buffer for actions triggered by this pass; it may contain duplicates until filtered
            // by Uniq against the full list.
            List<IxAction> wa = new List<IxAction>();
            foreach (IxAction ixAction in summary)
            {
                // Set-panel-state actions only expand for paths that resolve to a repeater panel;
                // paths where GetPanelInRepeater returns null add nothing.
                if (ixAction is IxSetPanelStateAction setPanelStateAction)
                {
                    foreach (ObjectPath op in setPanelStateAction.DiagramObjectPaths)
                    {
                        IRepeater r = setPanelStateAction.GetPanelInRepeater(op);
                        if (r != null)
                        {
                            List<IxAction> onPanelStateChangeEvents = GetActions(r.DynamicPanel.interactionMap, Quaratia.Constants.IxEventType.OnPanelStateChange);
                            if (onPanelStateChangeEvents != null)
                            {
                                wa.AddRange(onPanelStateChangeEvents);
                            }
                        }
                    }
                }
                else if (ixAction is IxFadeWidgetAction iwfa)
                {
                    foreach (ObjectPath op in iwfa.DiagramObjectPaths)
                    {
                        DiagramObject objectRepeatable = iwfa.GetRepeatableDiagramObject(op);
                        if (objectRepeatable != null)
                        {
                            // The fade kind picks the event: Show adds OnShow, Hide adds OnHide,
                            // and any other kind (a toggle) uses the widget's current visibility,
                            // so a visible widget adds OnHide.
                            FadeWidgetInfo fwInfo = iwfa.PathsInfoMap[op];
                            List<IxAction> relatedActions;
                            if (fwInfo.FadeActionType == FadeActionType.Show)
                            {
                                relatedActions = GetActions(objectRepeatable.interactionMap, Quaratia.Constants.IxEventType.OnShow);
                            }
                            else if (fwInfo.FadeActionType == FadeActionType.Hide)
                            {
                                relatedActions = GetActions(objectRepeatable.interactionMap, Quaratia.Constants.IxEventType.OnHide);
                            }
                            else
                            {
                                relatedActions = GetActions(objectRepeatable.interactionMap, objectRepeatable.Visible ? Quaratia.Constants.IxEventType.OnHide : Quaratia.Constants.IxEventType.OnShow);
                            }
                            if (relatedActions != null)
                            {
                                wa.AddRange(relatedActions);
                            }
                        }
                    }
                }
                else if (ixAction is IxMoveWidgetAction imwa)
                {
                    // Move and focus actions expand the same way, adding the resolved widget's
                    // OnMove or OnFocus actions respectively.
                    foreach (ObjectPath op in imwa.DiagramObjectPaths)
                    {
                        DiagramObject fw = imwa.GetRepeatableDiagramObject(op);
                        if (fw != null)
                        {
                            List<IxAction> onMoveEvents = GetActions(fw.interactionMap, Quaratia.Constants.IxEventType.OnMove);
                            if (onMoveEvents != null)
                            {
                                wa.AddRange(onMoveEvents);
                            }
                        }
                    }
                }
                else if (ixAction is IxSetFocusOnWidgetAction focusAction)
                {
                    foreach (ObjectPath op in focusAction.DiagramObjectPaths)
                    {
                        DiagramObject fw = focusAction.GetRepeatableDiagramObject(op);
                        if (fw != null)
                        {
                            List<IxAction> onFocusEvents = GetActions(fw.interactionMap, Quaratia.Constants.IxEventType.OnFocus);
                            if (onFocusEvents != null)
                            {
                                wa.AddRange(onFocusEvents);
                            }
                        }
                    }
                }
            }

            // Uniq is given the accumulated list, and only its result is appended and recursed on;
            // the recursion ends when a pass yields nothing from Uniq.
            List<IxAction> newActions = wa.Uniq<IxAction>(actions).ToList();
            if (newActions.Any())
            {
                actions.AddRange(newActions);
                ExpandActionsCore(actions, newActions);
            }
        }

        /// <summary>
        /// Applies the lasting state changes of the evaluated actions in list order, so a later
        /// action on the same widget overrides an earlier one.
        /// </summary>
        private void PerformFormOperationsAfterFirstEvaluate(global::pJE.tJh diagram, List<IxAction> actions)
        {
            if (actions.Count == 0)
            {
                return;
            }

            foreach (IxAction action in actions)
            {
                if (action is IxEnableDisableWidgetsAction)
                {
                    foreach (var kvp in (action as IxEnableDisableWidgetsAction).WidgetActions)
                    {
                        var op = kvp.Key;
                        var r = action.GetRepeatableDiagramObject(op);
                        var enableAction = kvp.Value.EnableAction;

                        // A plain text object becomes disabled on Disable, or on Toggle when it is
                        // currently enabled; enabling is not handled here.
                        if (r is PlainTextObject && (enableAction == EnableActionType.Disable ||
                            (enableAction == EnableActionType.Toggle && !(r as PlainTextObject).Disabled)))
                        {
                            (r as PlainTextObject).Disabled = true;
                        }

                        // This check runs after the plain-text update above, so for a toggled
                        // plain text object r.Disabled may already be true at this point.
                        if (enableAction == EnableActionType.Disable ||
                            (enableAction == EnableActionType.Toggle && !r.Disabled))
                        {
                            // Only these widgets lack a built-in disabled widget style, so it is applied here.
                            if (r is TreeNodeObject || r is ImageBox || r is VectorShape || r is TableCell)
                            {
                                // For tree nodes, the disabled style goes onto the node's
                                // VectorShape rather than the node itself.
                                if (r is TreeNodeObject)
                                {
                                    r = (r as TreeNodeObject).VectorShape;
                                }
                                r.ApplyWidgetStyle(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled, true, false);
                            }
                        }
                    }
                }

                // Sets tree node expansion to the action's Expand flag; non-tree widgets at the
                // path are ignored.
                if (action is IxExpandCollapseTreeAction)
                {
                    foreach (var kvp in (action as IxExpandCollapseTreeAction).WidgetActions)
                    {
                        var op = kvp.Key;
                        var r = action.GetRepeatableDiagramObject(op);
                        var expand = kvp.Value.Expand;
                        if (expand)
                        {
                            if (r is TreeNodeObject)
                            {
                                (r as TreeNodeObject).IsExpanded = true;
                            }
                        }
                        else
                        {
                            if (r is TreeNodeObject)
                            {
                                (r as TreeNodeObject).IsExpanded = false;
                            }
                        }
                    }
                }

                // Fade actions are applied as an immediate visibility change: Show sets it
                // visible, Hide sets it hidden, and any other kind flips the current value.
                if (action is IxFadeWidgetAction)
                {
                    IxFadeWidgetAction fadeWidgetAction = action as IxFadeWidgetAction;
                    foreach (ObjectPath op in fadeWidgetAction.DiagramObjectPaths)
                    {
                        DiagramObject widget = action.GetRepeatableDiagramObject(op);
                        if (widget != null)
                        {
                            FadeWidgetInfo fwInfo = fadeWidgetAction.PathsInfoMap[op];
                            if (fwInfo.FadeActionType == FadeActionType.Show)
                            {
                                widget.Visible = true;
                            }
                            else if (fwInfo.FadeActionType == FadeActionType.Hide)
                            {
                                widget.Visible = false;
                            }
                            else
                            {
                                widget.Visible = !widget.Visible;
                            }
                        }
                    }
                }

                // Each moved path starts its own cascade with a fresh moved-path list, since null
                // is passed.
                if (action is IxMoveWidgetAction)
                {
                    foreach (var kvp in (action as IxMoveWidgetAction).WidgetActions)
                    {
                        var op = kvp.Key;
                        var info = kvp.Value;
                        MoveWidgetForAdjustWidth(action, op, info, null);
                    }
                }
                // Expression actions are passed to EvaluateWValue.
                if (action is IxExprAction)
                {
                    EvaluateWValue((IxExprAction)action);
                }
            }
        }

        /// <summary>
        /// Resolves a one-argument function call to a value read from current widget or variable
        /// state; literals return their own value, and any other shape returns null.
        /// </summary>
        private object ProcessExpression(IxExprAction currentAction, Expr expr)
        {
            if (expr is LiteralExpr)
            {
                return (expr as LiteralExpr).LiteralValue;
            }

            FCall fCall = expr as FCall;
            // Calls with zero or more than one argument are not handled and produce null.
            if (fCall == null || fCall.ArgCount != 1)
            {
                return null;
            }

            // The argument list is copied into a new list only to index its first element.
            Expr firstArg = new List<Expr>(fCall.Args)[0];
            DiagramObjectPathLiteral pathLiteral = firstArg as DiagramObjectPathLiteral;
            if (pathLiteral != null)
            {
                var path = (ObjectPath)pathLiteral.LiteralValue;
                var widget = currentAction.GetRepeatableDiagramObject(path);
                string functionName = fCall.FunctionName;

                // Function mapping: PrevSelected gives a selection button's Selected flag,
                // PrevValue gives Disabled, PrevOptionCount gives the first selected list item's
                // Text, and PrevText gives the text of IHasText widgets; any other function name
                // gives null.
                if (functionName == FunctionNames.PrevSelected)
                {
                    var selectionButton = widget as SelectionButton;
                    if (selectionButton == null)
                    {
                        return null;
                    }
                    return selectionButton.Selected;
                }
                if (functionName == FunctionNames.PrevValue)
                {
                    return widget.Disabled;
                }
                if (functionName == FunctionNames.PrevOptionCount)
                {
                    var list = widget as ListObject;
                    if (list == null || !list.SelectedObjects.Any())
                    {
                        return null;
                    }
                    return list.SelectedObjects.First().Text;
                }
                if (functionName == FunctionNames.PrevText)
                {
                    if (widget is IHasText)
                    {
                        return (widget as IHasText).Text;
                    }
                    return null;
                }
                // Prefers the text length of the first selected option of a list; without one it
                // falls back to the widget text length, e.g. a text box holding "abc" gives 3.
                if (functionName == FunctionNames.PrevTextLen)
                {
                    ListOption selectedOption = null;
                    if (widget is ListObject)
                    {
                        selectedOption = (widget as ListObject).Options.FirstOrDefault(op => op.Selected);
                    }
                    if (selectedOption != null)
                    {
                        return selectedOption.Text.Length;
                    }
                    if (widget is IHasText)
                    {
                        return (widget as IHasText).Text.Length;
                    }
                    return null;
                }
                return null;
            }

            // For a global-variable argument, the result is a string built from the SMT resource
            // strings with the variable name between them, not the variable's value.
            GlobalVariableLiteral gvLiteral = firstArg as GlobalVariableLiteral;
            if (gvLiteral == null)
            {
                return null;
            }
            var gv = gvLiteral.LiteralValue as GlobalVariable;
            if (gv == null)
            {
                return null;
            }
            if (fCall.FunctionName == FunctionNames.DecimalPlaces)
            {
                return SMT.EvaluateRP_ExprFunction_DecimalPlacesPrefix + gv.Name + SMT.EvaluateRP_ExprFunction_GetGVValue;
            }
            else if (fCall.FunctionName == FunctionNames.RoundingMode)
            {
                return SMT.EvaluateRP_ExprFunction_RoundingModePrefix + gv.Name + SMT.EvaluateRP_ExprFunction_GetGVValue;
            }

            return null;
        }

        /// <summary>
        /// Replaces wValueStr with the current owner's Name in plain strings and in document text
        /// boxes, but only when the owner is a Page; other values are returned unchanged.
        /// </summary>
        private object DoEvalStringWithWValue(object val)
        {
            var newStr = val as string;
            if (newStr != null)
            {
                if (curEvaluatingWidget is Page)
                {
                    return newStr.Replace(wValueStr, curEvaluatingWidget.Name);
                }
                return val;
            }

            // A DocumentTextBox is changed in place through its Replace method, and the same
            // object is returned.
            DocumentTextBox dt = val as DocumentTextBox;
            if (dt != null && curEvaluatingWidget is Page)
            {
                dt.Replace(wValueStr, curEvaluatingWidget.Name);
            }
            return val;
        }

        /// <summary>
        /// For each inline frame whose default target is a page, assigns that page for rendering
        /// and recurses into its on-load events, unless the page's diagram is already in
        /// traveledDiagrams.
        /// </summary>
        private void AdjustWidthForAllInlineFrames(global::pJE.tJh diagram, ActivePageView pageView, List<Guid> traveledDiagrams)
        {
            // The current diagram is marked before its frames are scanned, so a frame pointing
            // back at this page is skipped.
            traveledDiagrams.Add(diagram.TreeID);
            IEnumerable<InlineFrame> inlines = diagram.T0wv<InlineFrame>(true, true, true);
            foreach (InlineFrame inline in inlines)
            {
                IxTarget defaultTarget = inline.DefaultTarget;
                if (defaultTarget != null && defaultTarget.TargetType == IxTargetType.Page)
                {
                    ResourceElement node = (ResourceElement) this.Client.Getspi(new PackageId(defaultTarget.TargetPagePackageId));
                    if (node != null)
                    {
                        Page page = node.GetLazyValue<Page>();
                        // Each recursion gets a copy of the visited list, so sibling frames
                        // loading the same page are both processed, while a frame chain that loops
                        // back stops.
                        if (!traveledDiagrams.Contains(page.Diagram.TreeID))
                        {
                            inline.PageForRender = page;
                            TriggerOnLoadEvents(page.Diagram, pageView, true, new List<Guid>(traveledDiagrams));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overrides inline frame pages from frame link actions among the evaluated actions. When a
        /// frame is linked to a different page, that page is loaded and its on-load events run.
        /// </summary>
        private void EvaluateIxActions(global::pJE.tJh diagram, IEnumerable<IxAction> actions, ActivePageView pageView, ICollection<Guid> traveledDiagrams)
        {
            // The diagram is recorded as visited before its frames are scanned, so a link action
            // that targets the same page ends the method.
            traveledDiagrams.Add(diagram.TreeID);
            // performance optimization: create link actions only for linking additional pages.
            List<IxAction> additionalLinkActions = new List<IxAction>(GetIxActionsByType(actions, typeof(IxLinkFrameAction)));

            foreach (InlineFrame inline in diagram.T0wv<InlineFrame>(true, true, true))
            {
                IxTarget foundLinkActionTarget = null;
                // Only exact IxLinkFrameAction instances with frame link type are checked; if
                // several target the same frame, the last match in list order wins.
                foreach(IxAction linkAction in additionalLinkActions)
                {
                    IxLinkFrameAction ixLinkFramAction = (IxLinkFrameAction)linkAction;
                    if(ixLinkFramAction.CurrentLinkType == LinkType.Frame)
                    {
                        foreach (ObjectPath inlinePath in ixLinkFramAction.FrameToTarget.Keys)
                        {
                            if (inlinePath == inline)
                            {
                                foundLinkActionTarget = ixLinkFramAction.FrameToTarget[inlinePath];
                            }
                        }
                    }
                }

                if (foundLinkActionTarget != null && foundLinkActionTarget.TargetType == IxTargetType.Page)
                {
                    Guid pageId = foundLinkActionTarget.TargetPagePackageId;
                    // Skips frames already rendering the target page, e.g. a frame whose default
                    // target was resolved to the same page during width adjustment.
                    if (inline.PageForRender == null || inline.PageForRender.PackageId != pageId)
                    {
                        Page startPage = this.Client.DocumentModel.GetPage(pageId, true, null, Guid.Empty, null);
                        if (startPage != null)
                        {
                            // A target already on the visited path ends the whole method, so
                            // frames after this one in T0wv order are not processed.
                            if (traveledDiagrams.Contains(startPage.Diagram.TreeID))
                            {
                                return;
                            }

                            inline.PageForRender = startPage;
                            TriggerOnLoadEvents(startPage.Diagram, pageView, true, new List<Guid>(traveledDiagrams));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After evaluation, each repeater panel addressed by a set-panel-state action is switched
        /// to the repeater's StateId and made visible.
        /// </summary>
        private static void SetVisibilityOfDelayedWidgetsAfterFirstEvaluate(global::pJE.tJh diagram, List<IxAction> actions)
        {
            if (actions.Count == 0)
            {
                return;
            }

            foreach (IxAction action in actions)
            {
                if (action is IxSetPanelStateAction)
                {
                    IxSetPanelStateAction setPanelStateAction = action as IxSetPanelStateAction;
                    foreach (ObjectPath op in setPanelStateAction.DiagramObjectPaths)
                    {
                        IRepeater r = setPanelStateAction.GetPanelInRepeater(op);
                        if (r != null)
                        {
                            DynamicPanel panel = r.DynamicPanel;
                            panel.SelectPanelState(r.StateId, 0);
                            panel.SetVisible(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches the exact runtime type; subclasses of actionType are not included. The result is
        /// a lazy query over the given sequence.
        /// </summary>
        private static IEnumerable<IxAction> GetIxActionsByType(IEnumerable<IxAction> IxActions, Type actionType)
        {
            return IxActions.Where(a => actionType == a.GetType());
        }

        /// <summary>
        /// Applies a move action to one widget and then follows the widget's OnMove actions, moving
        /// WithThis targets by the same delta. movedPaths guards against cycles, so each path in
        /// one cascade moves at most once.
        /// </summary>
        private static void MoveWidgetForAdjustWidth(IxAction action, ObjectPath objectPath, MoveWidgetInfo info, List<ObjectPath> movedPaths = null)
        {
            if (movedPaths == null)
            {
                movedPaths = new List<ObjectPath>();
            }

            DiagramObject widget = action.GetRepeatableDiagramObject(objectPath);

            if (widget == null)
            {
                return;
            }
            PointD delta = PointD.Empty;
            // Absolute moves compute the delta through the outer-position walk; Delta moves add
            // the offset to the location. Any other move type leaves the delta empty, so WithThis
            // followers are not moved.
            if (info.MoveType == MoveBehavior.Absolute)
            {
                // When move a widget from inside panel to screen(master) position, we need to know
                // the final screen position, if any parent panel has anchor, we use this position as starting point to calculate the delta and
                // move panel to the screen position

                delta = GetDeltaForMoveToOuterPosition(widget, new List<Guid>(objectPath.RDOIDs), objectPath.Owner, info.NoVarLocationOrDelta);

            }
            else if (info.MoveType == MoveBehavior.Delta)
            {
                widget.q0h3(widget.Location + info.NoVarLocationOrDelta, false, true);
                delta = info.NoVarLocationOrDelta;
            }
            // The path is recorded before following OnMove events, so a follower that points back
            // at this widget is skipped.
            movedPaths.Add(objectPath);
            List<IxAction> onMoveEvents = GetActions(widget.interactionMap, Quaratia.Constants.IxEventType.OnMove);
            if (onMoveEvents == null)
            {
                return;
            }
            foreach (IxAction onMoveAction in onMoveEvents)
            {
                var moveAction = onMoveAction as IxMoveWidgetAction;
                if (moveAction != null)
                {
                    foreach (var kvp in moveAction.WidgetActions)
                    {
                        var opath = kvp.Key;
                        var minfo = kvp.Value;
                        // Only resolvable, not-yet-moved WithThis targets follow. Each one gets a
                        // synthetic Delta move info built with the delta's X and Y as string
                        // literals, with no easing and zero duration.
                        if (moveAction.GetRepeatableDiagramObject(opath) != null && !movedPaths.Contains(opath) && minfo.MoveType == MoveBehavior.WithThis)
                        {
                            double x = delta.X;
                            double y = delta.Y;
                            var tempInfo = new MoveWidgetInfo(minfo.Owner, 0.0, MoveBehavior.Delta);
                            tempInfo.XValue = new StringLiteral(moveAction.Owner, x.ToString(), null, null, null);
                            tempInfo.YValue = new StringLiteral(moveAction.Owner, y.ToString(), null, null, null);
                            tempInfo.MoveType = MoveBehavior.Delta;
                            tempInfo.Easing = AnimationEasing.None;
                            tempInfo.Duration = 0.0;
                            MoveWidgetForAdjustWidth(moveAction, opath, tempInfo, movedPaths);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts a target location given for the outermost page into a delta for a widget that
        /// may sit inside nested reference-diagram panels. The walk starts at the widget's diagram
        /// and climbs one panel per remaining RDO id, taken from the end of the list. It returns
        /// PointD.Empty if any panel in the chain cannot be resolved.
        /// </summary>
        private static PointD GetDeltaForMoveToOuterPosition(DiagramObject widget, List<Guid> remainingRDOIds, ModelObject owner, PointD locationInPanel)
        {

            List<ReferenceDiagramObject> panels = new List<ReferenceDiagramObject>();

            PointD newScreenLocation = widget.Location;

            pJE.tJh parentDiagram = widget.OwningDiagram;

            PointD deltaInPanel = new PointD(0, 0);


            // Stops at a master diagram, at a diagram not owned by a referenced-diagram owner, or
            // when the ids run out. The caller passes a copy, because the ids are removed from
            // this list as they are used.
            while (!(parentDiagram is MasterDiagram) && (parentDiagram.Owner is ReferencedDiagramOwner) && remainingRDOIds.Count > 0)
            {
                Guid rdoId = remainingRDOIds[remainingRDOIds.Count - 1];
                remainingRDOIds.RemoveAt(remainingRDOIds.Count - 1);
                // The panel is looked up by an ObjectPath built from the ids still left after
                // removing this one, i.e. the path to the panel's own container.
                ReferenceDiagramObject panel = new ObjectPath(owner, remainingRDOIds, null, rdoId).GetDiagramObject(null) as ReferenceDiagramObject;

                if (panel == null)
                {
                    return PointD.Empty;
                }
                panels.Add(panel);
                parentDiagram = panel.GetParentDiagram();

                RectangleD oldPanelBounds = panel.Bounds;


                PointD oldPanelLocationForDeltaKeepingParent = new PointD(0, 0);

                // A background panel is first passed its bounds location and is no longer marked
                // as background. Its former location-to-bounds offset is kept and subtracted from
                // the next panel up in the chain.
                if (panel.IsBackground)
                {
                    oldPanelLocationForDeltaKeepingParent = panel.Location - oldPanelBounds.Location;
                    panel.q0h3(oldPanelBounds.Location, false, true);
                    panel.IsBackground = false;
                }

                panel.q0h3(panel.Location - deltaInPanel, false, true);
                // Accumulates the widget's position in outer coordinates by adding each panel's
                // location-to-bounds offset.
                newScreenLocation = newScreenLocation + panel.Location - panel.Bounds.Location;
                deltaInPanel = oldPanelLocationForDeltaKeepingParent;
            }

            // calculate delta

            PointD delta = PointD.Empty;

            // With no panels crossed, the widget moves directly. For example, a widget at (10,10)
            // on a page with a target of (40,30) gives a delta of (30,20) and moves to (40,30).
            if (parentDiagram is MasterDiagram || parentDiagram.Owner is Page)
            {
                DiagramObject widgetPath = widget;
                PointD newWidgetLocation = locationInPanel - newScreenLocation;
                delta = (newWidgetLocation);


                if (panels.Count == 0)
                {
                    widgetPath.q0h3(widgetPath.Location + newWidgetLocation, false, true);
                }


                ReferenceDiagramObject lastPanel = null;
                // Panels are replayed innermost first. Each step passes the pending shift to the
                // current widget or panel, then takes the change in the next panel's bounds as the
                // shift for the panel above it.
                while (panels.Count > 0)
                {
                    lastPanel = panels[0];
                    panels.RemoveAt(0);
                    RectangleD oldPanelBounds = lastPanel.Bounds;
                    widgetPath.q0h3(widgetPath.Location + newWidgetLocation, false, true);
                    newWidgetLocation = lastPanel.Bounds.Location - oldPanelBounds.Location;
                    widgetPath = lastPanel;

                }

                // The outermost panel receives the shift left over from its inner panel's bounds
                // change.
                if (lastPanel != null)
                {
                    widgetPath.q0h3(widgetPath.Location + newWidgetLocation, false, true);
                }
            }

            return delta;
        }

        /// <summary>
        /// Applies the first OnLoad event's panel-related actions from one interaction map. It
        /// returns snapshots of the panels changed by set-state and move actions, or null when
        /// there is no map, event, runnable case or action.
        /// </summary>
        public static IEnumerable<DynamicPanelInfo> ApplyOnLoadPanelActions(object itm)
        {
            if (itm == null)
            {
                return null;
            }
            // The argument must be an InteractionMap that also implements IInteractionTree; any
            // other non-null object makes the cast throw.
            InteractionMap map = (InteractionMap)itm;
            IxEvent onLoadEvent = GetOnLoadEvent(map);
            if (onLoadEvent == null)
            {
                return null;
            }
            InteractionNode eventNode = ((IInteractionTree)itm).GetNode(onLoadEvent);
            if (eventNode == null)
            {
                return null;
            }
            List<IxCase> cases = GetCasesToRun(map, onLoadEvent, eventNode);
            if (cases == null || cases.Count == 0)
            {
                return null;
            }
            List<IxAction> actions = GetActionsOfCases(map, cases);
            if (actions == null || actions.Count == 0)
            {
                return null;
            }
            // Each query filters on exact action type, so subclasses of these actions are not
            // applied.
            IEnumerable<IxAction> setPanelStateActions = GetIxActionsByType(actions, typeof(IxSetPanelStateAction));
            IEnumerable<IxAction> fadeActions = GetIxActionsByType(actions, typeof(IxFadeWidgetAction));
            IEnumerable<IxAction> moveActions = GetIxActionsByType(actions, typeof(IxMoveWidgetAction));
            return ApplyPanelActions(setPanelStateActions, fadeActions, moveActions);
        }

        /// <summary>
        /// Returns the actions of the runnable cases of the map's event of this type, or null
        /// whenever the map, event, tree node, cases or actions are missing, so callers check only
        /// for null.
        /// </summary>
        private static List<IxAction> GetActions(InteractionMap itm, Quaratia.Constants.IxEventType eventType)
        {
            if (itm == null)
            {
                return null;
            }
            IxEvent ixEvent = itm.GetEvent(eventType, Guid.Empty, Guid.Empty);
            if (ixEvent == null)
            {
                return null;
            }
            InteractionNode eventNode = ((IInteractionTree)itm).GetNode(ixEvent);
            if (eventNode == null)
            {
                return null;
            }
            List<IxCase> cases = GetCasesToRun(itm, ixEvent, eventNode);
            if (cases == null || cases.Count == 0)
            {
                return null;
            }
            List<IxAction> actions = GetActionsOfCases(itm, cases);
            if (actions == null || actions.Count == 0)
            {
                return null;
            }
            return actions;
        }

        /// <summary>
        /// Flattens the actions of the given cases in case order; if any case has no action list,
        /// the whole result becomes null and the actions already gathered are dropped.
        /// </summary>
        private static List<IxAction> GetActionsOfCases(InteractionMap itm, List<IxCase> cases)
        {
            List<IxAction> actions = new List<IxAction>();
            foreach (IxCase rpCase in cases)
            {
                if (itm.GetActions(rpCase) == null)
                {
                    return null;
                }
                foreach (IxAction action in itm.GetActions(rpCase))
                {
                    actions.Add(action);
                }
            }
            return actions;
        }

        /// <summary>
        /// Picks which cases of an event run. Without if-groups only the first case runs. With
        /// if-groups every case accepted by IsCaseRunnable runs, and the result may be an empty
        /// list.
        /// </summary>
        private static List<IxCase> GetCasesToRun(InteractionMap itm, IxEvent onLoadEvent, InteractionNode eventNode)
        {
            List<IxCase> cases;
            if (!itm.HasIfGroups(eventNode))
            {
                IxCase firstCase = LanguageExtensions.EmptyIfNull(itm.GetCases(onLoadEvent)).FirstOrDefault();
                if (firstCase == null)
                {
                    return null;
                }
                cases = new List<IxCase> { firstCase };
            }
            else
            {
                IEnumerable<IxCase> allCases = itm.GetCases(onLoadEvent);
                if (allCases == null)
                {
                    return null;
                }
                cases = new List<IxCase>();
                // GetCases is called again inside the null-safe wrapper, but allCases was already
                // checked for null above.
                cases.AddRange(LanguageExtensions.EmptyIfNull(allCases).Where(rpCase => IsCaseRunnable(rpCase, onLoadEvent, itm)));
            }
            return cases;
        }

        /// <summary>
        /// Takes the first OnLoad event in the order GetEvents returns them; maps with no OnLoad
        /// event give null.
        /// </summary>
        private static IxEvent GetOnLoadEvent(InteractionMap itm)
        {
            IEnumerable<IxEvent> onLoadEvents = itm.GetEvents().Where(ev => ev.EventType == Quaratia.Constants.IxEventType.OnLoad);
            if (!onLoadEvents.Any())
            {
                return null;
            }
            return onLoadEvents.First();
        }

        /// <summary>
        /// Fades are applied first, then panel states, then moves. Each set-state and move snapshot
        /// is taken before its change, so Restore returns the panel to its state before that
        /// change.
        /// </summary>
        private static List<DynamicPanelInfo> ApplyPanelActions(IEnumerable<IxAction> setPanelStateActions, IEnumerable<IxAction> fadeActions, IEnumerable<IxAction> moveActions)
        {
            List<DynamicPanelInfo> panelInfos = new List<DynamicPanelInfo>();

            // Fade paths are resolved directly rather than through a repeater, and only dynamic
            // panels are affected. A toggle flips the current visibility, and no snapshot is
            // recorded for fades.
            foreach (IxAction action in fadeActions)
            {
                IxFadeWidgetAction iwfa = (IxFadeWidgetAction)action;
                foreach (ObjectPath op in iwfa.DiagramObjectPaths)
                {
                    DynamicPanel panel = op.GetDiagramObject(null) as DynamicPanel;
                    if (panel != null)
                    {
                        FadeWidgetInfo fwInfo = iwfa.PathsInfoMap[op];
                        if (fwInfo.FadeActionType == FadeActionType.Show)
                        {
                            panel.SetVisible(true);
                        }
                        else if (fwInfo.FadeActionType == FadeActionType.Hide)
                        {
                            panel.SetVisible(false);
                        }
                        else
                        {
                            panel.SetVisible(!panel.Visible);
                        }
                    }
                }
            }

            foreach (IxAction action in setPanelStateActions)
            {
                IxSetPanelStateAction setPanelStateAction = (IxSetPanelStateAction)action;
                foreach (ObjectPath op in setPanelStateAction.DiagramObjectPaths)
                {
                    IRepeater r = setPanelStateAction.GetPanelInRepeater(op);
                    if (r != null)
                    {
                        DynamicPanel panel = r.DynamicPanel;
                        // The snapshot is added before SelectPanelState, so it holds the states as
                        // they were before the switch.
                        panelInfos.Add(new DynamicPanelInfo(panel));
                        panel.SelectPanelState(r.StateId, 0);
                    }
                }
            }

            foreach (IxAction action in moveActions)
            {
                foreach (var kvp in ((IxMoveWidgetAction)action).WidgetActions)
                {
                    DynamicPanel panel = kvp.Key.GetDiagramObject(null) as DynamicPanel;
                    if (panel != null)
                    {
                        panelInfos.Add(new DynamicPanelInfo(panel));
                        // Absolute moves pass the stored location as the panel's new location, and
                        // any other type adds it to the current location; the snapshot is taken
                        // before either.
                        if (kvp.Value.MoveType == MoveBehavior.Absolute)
                        {
                            panel.q0h3(kvp.Value.NoVarLocationOrDelta, false, true);
                        }
                        else
                        {
                            panel.q0h3(panel.Location + kvp.Value.NoVarLocationOrDelta, false, true);
                        }
                    }
                }
            }

            return panelInfos;
        }

        /// <summary>
        /// A case with a condition is never run here, since conditions are not evaluated. A
        /// condition-free case runs if it starts a new if-group or is the first child under its
        /// parent node.
        /// </summary>
        private static bool IsCaseRunnable(IxCase rpCase, IxEvent onLoadEvent, InteractionMap itm)
        {
            if (rpCase.Condition != null)
            {
                return false;
            }
            if (rpCase.IsNewIfGroup)
            {
                return true;
            }
            return ((IInteractionTree)itm).GetNode(rpCase).IndexInParent == 0;
        }

        /// <summary>
        /// Snapshot of a dynamic panel's visibility, state list and location, taken when
        /// constructed or when Panel is reassigned, for later use by Restore.
        /// </summary>
        public class DynamicPanelInfo
        {
            private bool visible;
            private DynamicPanel panel;
            private List<PanelState> states;
            private PointD panelLocation;

            public DynamicPanelInfo(DynamicPanel a)
            {
                panel = a;
                Visible = a.Visible;
                // ToList makes a new list, so later changes to the panel's state collection do not
                // alter the saved list.
                states = panel.PanelStates.ToList();
                panelLocation = a.Location;
            }

            public bool Visible
            {
                get { return visible; }
                private set { visible = value; }
            }

            public DynamicPanel Panel
            {
                get { return panel; }
                // Assigning a panel takes a new snapshot of it, replacing the values captured for
                // the previous panel.
                set
                {
                    panel = value;
                    Visible = panel.Visible;
                    states = panel.PanelStates.ToList();
                    panelLocation = panel.Location;
                }
            }

            /// <summary>
            /// Reapplies visibility, the saved state list, a refresh of each state, and the saved
            /// location through q0h3, in that order.
            /// </summary>
            public void Restore()
            {
                panel.SetVisible(Visible);
                panel.SetPanelStates(states);
                foreach (PanelState state in states)
                {
                    panel.RefreshPanelState(state);
                }
                panel.q0h3(panelLocation, false, true);
            }
        }
    }

}
