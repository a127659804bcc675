/*
 * Walks a tree of diagram widgets, descending into dynamic panels, layers, reference objects and
 * each repeater item, to push disabled, selected and error flags down to nested widgets and to
 * mark validity. It also runs the actions of an interaction case by dispatching on each action's
 * type name, and resolves a diagram's placed owner and a widget's position measured up the owner
 * chain. Reference and repeater children are visited inside a disposable scope from h1cf, keyed by
 * the widget's GetRbGuid and, for repeaters, by each index from n1VH.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DataCapture.Infrastructure;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Adaptive;
using Quaratia.DocumentModel.Annotation;
using Quaratia.DocumentModel.FlowModel;
using Quaratia.DocumentModel.Infrastructure;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Output;
using Quaratia.DocumentModel.Styles;
using Quaratia.DocumentModel.Widgets;
using Quaratia.IO.Model.Producer;
using Quaratia.IO.Model.Serialization;
using Quaratia.IO.Widgets.SerializationUtil;
using Quaratia.Util;
using Quaratia.Util.Utilities;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        /// <summary>
        /// Flags are only ever set to true here, never cleared, so calling it with all three false
        /// still recurses but changes nothing on its own.
        /// </summary>
        private void PropagateStates(IEnumerable<FrameworkElement> a, bool b = false, bool c = false, bool d = false)
        {
            foreach (var item in a)
            {
                if (b)
                {
                    item.Disabled = true;
                }

                if (c)
                {
                    item.Selected = true;
                }

                if (d)
                {
                    item.Error = true;
                }

                // Only one container branch runs per item, tested in the order dynamic panel,
                // layer, reference, repeater.
                DynamicPanel dynamicPanel = item as DynamicPanel;
                Layer layer = item as Layer;
                ReferenceDiagramObject referenceDiagramObject = item as ReferenceDiagramObject;
                Repeater repeater = item as Repeater;
                // A child inherits a flag if the caller passed it or the container already had it.
                // For example, with b false but item.Disabled already true, every descendant is
                // still disabled.
                bool disabled = b || item.Disabled;
                bool selected = c || item.Selected;
                bool error = d || item.Error;
                if (dynamicPanel != null)
                {
                    // Flattens the widgets of every panel state, so hidden states receive the
                    // flags as well as the visible one.
                    PropagateStates(from x in dynamicPanel.PanelStates
                                    from o in x.DiagramObjects
                                    select o, disabled, selected, error);
                }
                else if (layer != null)
                {
                    PropagateStates(layer.DiagramObjects, disabled, selected, error);
                }
                else if (referenceDiagramObject != null)
                {
                    // The scope is disposed after the children are processed, so the nested calls
                    // only run while it is open.
                    using (h1cf(referenceDiagramObject.GetRbGuid(), null))
                    {
                        PropagateStates(referenceDiagramObject.DiagramObjects, disabled, selected, error);
                    }
                }
                else if (repeater != null)
                {
                    // Children are processed once per index from n1VH, each under its own scope,
                    // so the same DiagramObjects collection is visited repeatedly.
                    foreach (int item2 in n1VH(repeater))
                    {
                        using (h1cf(repeater.GetRbGuid(), item2))
                        {
                            PropagateStates(repeater.DiagramObjects, disabled, selected, error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no collection given, the walk starts from TopDiagram's objects. b asks for widgets
        /// without an original to be marked invalid.
        /// </summary>
        private void UpdateValidity(IEnumerable<FrameworkElement> a = null, bool b = false)
        {
            a = a ?? TopDiagram.DiagramObjects;
            foreach (var item in a)
            {
                ReferenceDiagramObject referenceDiagramObject = item as ReferenceDiagramObject;
                if (referenceDiagramObject != null)
                {
                    using (h1cf(referenceDiagramObject.GetRbGuid(), null))
                    {
                        // The flag passed down is true when the caller's b applies to a reference
                        // that has no original, or when the reference is not under local.
                        UpdateValidity(referenceDiagramObject.DiagramObjects, (b && item.GetOriginal() == null) || !referenceDiagramObject.IsUnderLocal());
                    }

                    // The reference itself is always marked valid. The continue skips the invalid
                    // marking further down, even when b is true.
                    referenceDiagramObject.SetHUp(isValid: true);
                    continue;
                }

                DynamicPanel dynamicPanel = item as DynamicPanel;
                if (dynamicPanel != null)
                {
                    // Nested calls here use the default b of false, so this walk alone never marks
                    // a panel's children invalid.
                    UpdateValidity(from st in dynamicPanel.PanelDiagrams
                                   from o in st.DiagramObjects
                                   select o);
                }

                Repeater repeater = item as Repeater;
                if (repeater != null)
                {
                    foreach (int item2 in n1VH(repeater))
                    {
                        using (h1cf(repeater.GetRbGuid(), item2))
                        {
                            // Like the panel call, this recursion does not pass b on.
                            UpdateValidity(repeater.DiagramObjects);
                        }
                    }
                }

                // Applied after any recursion, so a dynamic panel or repeater without an original
                // can be marked invalid once its children have been handled.
                if (b && item.GetOriginal() == null)
                {
                    item.SetHUp(isValid: false);
                }
            }
        }

        /// <summary>
        /// Actions run in the order IxActions returns them.
        /// </summary>
        private void EvaluateCase(IxCase a)
        {
            foreach (IxAction item in a.IxActions())
            {
                EvaluateAction(item);
            }
        }

        /// <summary>
        /// Each case casts to a concrete action type. If the object's runtime type does not match,
        /// the cast throws InvalidCastException.
        /// </summary>
        private void EvaluateAction(IxAction a)
        {
            switch (a.TypeName)
            {
                case "AddFilterToRepeaterAction":
                    B1Nm((IxAddFilterToRepeaterAction)a);
                    break;
                case "RemoveFilterFromRepeaterAction":
                    L1Nh((IxRemoveFilterFromRepeaterAction)a);
                    break;
                case "ScrollToWidgetAction":
                    A1Ng((IxScrollToWidgetAction)a);
                    break;
                case "RotateWidgetAction":
                    F1Nj((IxRotateWidgetAction)a);
                    break;
                // Both spellings route to the same handler.
                case "Expr":
                case "Expression":
                    i1NE((IxExprAction)a);
                    break;
                case "FadeWidgetAction":
                    E1Nb((IxFadeWidgetAction)a);
                    break;
                case "AddItemsToDataSetAction":
                    V1Nf((IxAddItemsToDataSetAction)a);
                    break;
                case "FireEventsAction":
                    U1N0((IxFireEventsAction)a);
                    break;
                case "SetPanelOrderAction":
                    m1NA((IxSetPanelOrderAction)a);
                    break;
                case "SetRepeaterToPageAction":
                    L1No((IxSetRepeaterToPageAction)a);
                    break;
                case "RemoveSortFromRepeaterAction":
                    O1Nd((IxRemoveSortFromRepeaterAction)a);
                    break;
                case "SetWidgetSizeAction":
                    k1NM((IxSetWidgetSizeAction)a);
                    break;
                case "ModifyDataSetEditItemsAction":
                    D1Nv((IxModifyDataSetEditItemsAction)a);
                    break;
                case "SetItemsPerRepeaterPageAction":
                    l1NQ((IxSetItemsPerRepeaterPageAction)a);
                    break;
                case "SetPanelStateAction":
                    F1Nc((IxSetPanelStateAction)a);
                    break;
                case "ExpandCollapseTreeAction":
                    p1N3((IxExpandCollapseTreeAction)a);
                    break;
                case "ShowHideWidgetsAction":
                    p1Ni((IxEnableDisableWidgetsAction)a);
                    break;
                case "SetImageAction":
                    W1NB((IxSetImageAction)a);
                    break;
                case "SetAdaptiveViewAction":
                    N1NZ((IxSetAdaptiveViewAction)a);
                    break;
                case "UpdateItemsInDataSetAction":
                    U1Ne((IxUpdateItemsInDataSetAction)a);
                    break;
                case "AddSortToRepeaterAction":
                    H1Nt((IxAddSortToRepeaterAction)a);
                    break;
                case "DeleteItemsFromDataSetAction":
                    w1Nn((IxDeleteItemsFromDataSetAction)a);
                    break;
                case "SetOpacityAction":
                    B1NG((IxSetOpacityAction)a);
                    break;
                case "MoveWidgetAction":
                    X1NO((IxMoveWidgetAction)a);
                    break;
                default:
                    // An unknown type name runs nothing and only sets t1Vk.
                    t1Vk = true;
                    break;
            }
        }

        /// <summary>
        /// Returns null when the owner is missing or not placed, so callers must handle that case.
        /// </summary>
        private FrameworkElement FindPlacedOwner(Quaratia.DocumentModel.Objects.Diagram a)
        {
            // Top-level is tested before detached, so a diagram that is both returns W1VD.
            if (a.IsTopLevel())
            {
                return W1VD;
            }

            if (a.IsDetached())
            {
                return h1VR;
            }

            FrameworkElement frameworkElement = a.GetOwner(null);
            if (frameworkElement == null || !frameworkElement.Placed)
            {
                return null;
            }

            return frameworkElement;
        }

        /// <summary>
        /// Starts from the widget's own Rect and adds an offset for each owner until id reaches
        /// k1Vv or the diagram has no parent.
        /// </summary>
        private Rectangle GetAbsoluteRect(FrameworkElement a)
        {
            Rectangle rectangle = a.Rect;
            ID id = a.GetId();
            // Works on a copy of i1VZ so that the R1Vm calls in the loop act on that copy rather
            // than on i1VZ itself.
            Quaratia.DocumentModel.Objects.Diagram diagram = (Quaratia.DocumentModel.Objects.Diagram)i1VZ.Copy();
            while (id != k1Vv)
            {
                HyperLink hyperLink = id as HyperLink;
                if (hyperLink != null)
                {
                    // A hyperlink hop adds its original's Location and then continues from the
                    // original's id, without consulting the diagram.
                    rectangle += hyperLink.GetOriginal().Location;
                    id = hyperLink.GetOriginal().GetId();
                    continue;
                }

                // Reaching a diagram with no parent ends the walk and returns the offsets gathered
                // so far.
                if (diagram.GetParent() == null)
                {
                    break;
                }

                // R1Vm runs before the owner lookup on every non-hyperlink hop. The owner is then
                // taken with TopDiagram and its Location is added.
                R1Vm(diagram, false);
                FrameworkElement frameworkElement = diagram.GetOwner(TopDiagram);
                rectangle += frameworkElement.Location;
                id = frameworkElement.GetId();
            }

            return rectangle;
        }
    }
}
