/*
 * Renders two kinds of selectable widget into HTML: a plain text object whose look can vary by
 * style state, and a selection button, which gets a styled visual part and a separate input
 * element. Each renderer applies a style state through a RIPP scope and writes a style rule for
 * that state through the generator's StyleWriter. It keeps the HTML of the state that matches the
 * widget's own Selected, Error and disabled flags and emits it through the RepeaterContext. Group
 * names are given the reference id or the repeater item id when the reference or repeater sets the
 * isolation flags.
 */
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace zyup
{
    public static partial class Myu2
    {
        /// <summary>
        /// The id argument is later cast to string, so callers must pass a string id.
        /// </summary>
        private static void yyKY(this object widget, object context, object id)
        {
            var scope = new aqb();
            scope.pto = (PlainTextObject)widget;
            var reference = ((OutputGeneration.HtmlOutputGenerator)context).CurrentReference;
            // A view marked Default is treated the same as having no view at all.
            scope.viewToRender = reference != null ? reference.CurrentView : null;
            if (scope.viewToRender != null && scope.viewToRender.Default)
                scope.viewToRender = null;

            FyKn(scope.pto);
            // The original Disabled value is kept here and is the one used for currentState, the
            // HTML style and HyKh. Disabled is cleared while the states are rendered and set back
            // near the end.
            bool disabled = scope.pto.Disabled;
            scope.pto.Disabled = false;
            double rotation = scope.pto.Rotation;
            // hasStates chooses between the per-state branch and the single HyKh call below.
            bool hasStates = scope.pto.ULPs(!((OutputGeneration.HtmlOutputGenerator)context).VyZo());
            var bounds = scope.pto.xI4u();

            using (scope.pto.RIPP(IxStyleState.Normal, scope.viewToRender, true, false))
            {
                ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Xy0t(scope.pto, Fyuz(id), (OutputGeneration.HtmlOutputGenerator)context, hasStates, bounds.mA4m(), "", IxStyleState.Normal);
                // Writes one extra style rule for each state that vyls yields through the
                // scope.jej delegate. Each rule is written with the tI62(0d) scope also active.
                foreach (var state in eVaz.mVap.CVkx(vyls, new LVaf.gVah<IxStyleState, bool>(scope.jej)))
                {
                    using (scope.pto.RIPP(state, scope.viewToRender, true, false))
                    using (scope.pto.tI62(0d))
                    {
                        ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Xy0t(scope.pto, Fyuz(id), (OutputGeneration.HtmlOutputGenerator)context, hasStates, bounds.mA4m(), "", state);
                    }
                }

                // The suffixed id names the inner element that holds the state HTML. The plain id
                // stays on the outer element.
                string suffixedId = (string)id + lLQ0.ELQe.ULf1(323768);
                if (hasStates)
                {
                    // The saved disabled flag is used here, not the cleared one, so the state that
                    // counts as current matches the widget as the caller left it.
                    IxStyleState currentState = SyKx(scope.pto.Selected, scope.pto.Error, disabled);
                    string currentHtml = null;
                    // The Normal inner rect is this dIPB offset plus the widget's own size, not
                    // its position.
                    var offset = scope.pto.dIPB(((OutputGeneration.HtmlOutputGenerator)context).OutputStates, true, false);
                    using (scope.pto.RIPP(IxStyleState.Normal, scope.viewToRender, true, false))
                    {
                        ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.ey0M(suffixedId, offset + scope.pto.Rect.Size, 0d, 1d, null, null, null, false, default(FrameScrollBars), false, false);
                        // currentHtml starts as the Normal HTML. It is replaced only if a state in
                        // the loop below equals currentState.
                        currentHtml = DyKp(scope.pto, context, id, IxStyleState.Normal);
                    }

                    ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.ey0M((string)id, bounds, rotation, scope.pto.Opacity, scope.pto, null, null, false, default(FrameScrollBars), false, true);
                    ((OutputGeneration.HtmlOutputGenerator)context).RepeaterContext.nySm((string)id, ((OutputGeneration.HtmlOutputGenerator)context).HtmlStyle(scope.pto, disabled, scope.pto.Selected, false), scope.pto.Name, scope.pto.ToolTip, JylU(scope.pto), TyKt(context, scope.pto.SelectedStyleGroup), false, fyKf(bounds, ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Fy0p(), true, null));

                    foreach (var state in eVaz.mVap.CVkx(vyls, new LVaf.gVah<IxStyleState, bool>(scope.jek)))
                    {
                        using (scope.pto.RIPP(state, scope.viewToRender, true, false))
                        {
                            var stateHtml = DyKp(scope.pto, context, id, state);
                            if (currentState == state)
                                currentHtml = stateHtml;
                            var stateOffset = scope.pto.dIPB(((OutputGeneration.HtmlOutputGenerator)context).OutputStates, true, false);
                            ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(suffixedId, stateOffset + scope.pto.Rect.Size, 0d, 1d, "", state, null);
                            ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y((string)id, bounds, scope.pto.Rotation, scope.pto.Opacity, "", state, null);
                        }
                    }

                    ((OutputGeneration.HtmlOutputGenerator)context).RepeaterContext.BySW(suffixedId, currentHtml, "", lLQ0.ELQe.ULf1(329844) + (((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.EyWr() ? suffixedId : ""));
                }
                else
                {
                    // With no states, HyKh renders the widget in one pass using the original
                    // rotation and disabled flag.
                    HyKh(scope.pto, context, bounds, id, rotation, disabled, scope.viewToRender);
                }

                // Restores the Disabled flag that was cleared above.
                scope.pto.Disabled = disabled;
            }
        }

        private static void ByK3(object context)
        {
            ((OutputGeneration.HtmlOutputGenerator)context).RepeaterContext.aySh();
        }

        /// <summary>
        /// Assigns the widget id first and derives the input id and the suffixed inner id from it,
        /// so all the elements written below share one base id.
        /// </summary>
        private static void SyKG(this object widget, object context)
        {
            var scope = new aqc();
            scope.box = (SelectionButton)widget;
            var reference = ((OutputGeneration.HtmlOutputGenerator)context).CurrentReference;
            scope.viewToRender = reference != null ? reference.CurrentView : null;
            if (scope.viewToRender != null && scope.viewToRender.Default)
                scope.viewToRender = null;

            FyKn(scope.box);
            bool disabled = scope.box.Disabled;
            bool selected = scope.box.Selected;
            IxStyleState currentState = SyKx(selected, scope.box.Error, disabled);
            string currentHtml = null;
            string normalHtml = null;
            // selectedHtml is kept only as a fallback for the final HTML choice when no rendered
            // state matched currentState.
            string selectedHtml = null;
            string groupName = null;

            using (scope.box.ny8T(false, false))
            {
                string id = ((OutputGeneration.HtmlOutputGenerator)context).GetOrCreateWidgetId(scope.box);
                var bounds = scope.box.xI4u();
                string inputId = Fyuz(id);
                string suffixedId = id + lLQ0.ELQe.ULf1(323768);

                // This outer Normal scope stays open for the whole visual part. The nested scope
                // below differs only in its last argument and covers just the Normal HTML render.
                using (scope.box.RIPP(IxStyleState.Normal, scope.viewToRender, true, true))
                {
                    var radio = scope.box as RadioButton;
                    // Radio buttons use their RadioGroup as the selection style group, and other
                    // buttons use SelectedStyleGroup. Both go through TyKt, which adds isolation
                    // ids.
                    string styleGroup = radio == null ? scope.box.SelectedStyleGroup : radio.RadioGroup;
                    ((OutputGeneration.HtmlOutputGenerator)context).RepeaterContext.nySm(id, ((OutputGeneration.HtmlOutputGenerator)context).HtmlStyle(scope.box, disabled, selected, scope.box.Error), scope.box.Name, scope.box.ToolTip, JylU(scope.box), TyKt(context, styleGroup), false, fyKf(bounds, ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Fy0p(), true, null));
                    ((OutputGeneration.HtmlOutputGenerator)context).RepeaterContext.UySf(inputId);
                    ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Iy0O(id);

                    using (scope.box.RIPP(IxStyleState.Normal, scope.viewToRender, true, false))
                    {
                        global::Geometry.Rect normalBounds;
                        normalHtml = VyKE(scope.box, context, id, IxStyleState.Normal, out normalBounds);
                        ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.ey0M(suffixedId, normalBounds, 0d, 1d, null, null, null, false, default(FrameScrollBars), false, false);
                    }

                    ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.ey0M(id, bounds, 0d, scope.box.Opacity, scope.box, null, null, false, default(FrameScrollBars), false, true);

                    // The loop writes inner and outer style rules for each state and records the
                    // HTML for the current state and for Selected.
                    foreach (var state in eVaz.mVap.CVkx(vyls, new LVaf.gVah<IxStyleState, bool>(scope.jem)))
                    {
                        using (scope.box.RIPP(state, scope.viewToRender, true, false))
                        {
                            global::Geometry.Rect stateBounds;
                            string stateHtml = VyKE(scope.box, context, id, state, out stateBounds);
                            if (currentState == state)
                                currentHtml = stateHtml;
                            if (state == IxStyleState.Selected)
                                selectedHtml = stateHtml;
                            ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(suffixedId, stateBounds, 0d, 1d, "", state, null);
                            ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(id, bounds, 0d, scope.box.Opacity, "", state, null);
                        }
                    }

                    // Order of choice: the current state's HTML, then the Selected HTML if the
                    // button is selected, then the Normal HTML. For example, if a selected
                    // button's currentState was not yielded by the loop, selectedHtml is used, and
                    // it can itself be null if Selected was not yielded either.
                    string html = currentHtml ?? (selected ? selectedHtml : normalHtml);
                    ((OutputGeneration.HtmlOutputGenerator)context).RepeaterContext.BySW(suffixedId, html, "", lLQ0.ELQe.ULf1(329844) + (((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.EyWr() ? suffixedId : ""));
                    KyKe(scope.box, context, false);
                    ((OutputGeneration.HtmlOutputGenerator)context).RepeaterContext.NySv();

                    if (radio != null)
                    {
                        // A radio button with no group gets a name from eySB based on its id.
                        if (string.IsNullOrEmpty(radio.RadioGroup))
                        {
                            groupName = ((OutputGeneration.HtmlOutputGenerator)context).RepeaterContext.eySB(id);
                        }
                        else
                        {
                            groupName = radio.RadioGroup;
                            // The reference id and then the repeater item id are appended. For
                            // example, group "g" with reference id "r1" becomes "gr1", and then
                            // gets a separator string and the item id if the repeater also
                            // isolates radio groups.
                            if (((OutputGeneration.HtmlOutputGenerator)context).CurrentReference != null && ((OutputGeneration.HtmlOutputGenerator)context).CurrentReference.IsolateRadioGroups)
                                groupName = groupName + ((OutputGeneration.HtmlOutputGenerator)context).CurrentReferenceId;
                            if (((OutputGeneration.HtmlOutputGenerator)context).VyZo() && ((OutputGeneration.HtmlOutputGenerator)context).myZd().IsolateRadioGroups)
                                groupName = groupName + lLQ0.ELQe.ULf1(18804) + ((OutputGeneration.HtmlOutputGenerator)context).CurrentRepeaterItemId.ToString();
                        }
                    }
                }

                // The same type string is passed in both of the first two type slots of GyS3.
                string inputType = scope.box is RadioButton ? lLQ0.ELQe.ULf1(329876) : lLQ0.ELQe.ULf1(329856);
                // The label target is the input id only when EyWr is true. The same condition
                // decides whether the suffixed id is appended in BySW above.
                string labelFor = ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.EyWr() ? inputId : "";
                ((OutputGeneration.HtmlOutputGenerator)context).RepeaterContext.GyS3(inputId, inputType, inputType, labelFor, null, scope.box.ToolTip, false, false, int.MaxValue, selected, groupName);
                ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.ey0M(inputId, global::Geometry.Rect.Empty, 0d, 0d, null, null, null, false, default(FrameScrollBars), false, false);
                ((OutputGeneration.HtmlOutputGenerator)context).RepeaterContext.aySh();
            }
        }

        /// <summary>
        /// Renders one state's HTML with Selected temporarily forced to fit the state. Any state
        /// carrying the Selected flag sets it true, state value 0 sets it false, and other states
        /// leave it unchanged. It is restored before returning. The out bounds is the input rect
        /// relative to the widget plus the dIPB offset.
        /// </summary>
        private static string VyKE(this object widget, object context, object id, IxStyleState state, out global::Geometry.Rect bounds)
        {
            global::Geometry.Rect innerBounds;
            // This line must run before Selected is changed, so the bounds reflect the widget's
            // original selection.
            bounds = UyKw(widget, out innerBounds) + ((eI6b.FI6j)widget).dIPB(((OutputGeneration.HtmlOutputGenerator)context).OutputStates, true, false);
            bool wasSelected = ((eI6b.FI6j)widget).Selected;
            if (state.HasFlag(IxStyleState.Selected))
                ((eI6b.FI6j)widget).Selected = true;
            else if (state == 0)
                ((eI6b.FI6j)widget).Selected = false;
            string html = tyKz(widget, context, id, state, innerBounds);
            ((eI6b.FI6j)widget).Selected = wasSelected;
            return html;
        }

        /// <summary>
        /// Returns the ry8H rect moved by the widget's location and gives out the unmoved rect. For
        /// example, a widget at (100,50) with an input rect at (104,52,16,16) returns (4,2,16,16).
        /// </summary>
        private static global::Geometry.Rect UyKw(object widget, out global::Geometry.Rect inputBounds)
        {
            inputBounds = ((SelectionButton)widget).ry8H();
            return inputBounds - ((eI6b.FI6j)widget).Rect.Location;
        }

        /// <summary>
        /// Null or empty groups are returned unchanged. Reference isolation takes priority and puts
        /// the reference id before the group. Repeater isolation is checked only when reference
        /// isolation does not apply. The group argument must be a string or null.
        /// </summary>
        private static string TyKt(object context, object group)
        {
            if (string.IsNullOrEmpty((string)group))
                return (string)group;
            var reference = ((OutputGeneration.HtmlOutputGenerator)context).CurrentReference;
            if (reference != null && reference.IsolateSelectionGroups)
                return ((OutputGeneration.HtmlOutputGenerator)context).CurrentReferenceId + (string)group;
            // Builds the name from a format string, with the group and the current repeater item
            // id as its arguments.
            if (((OutputGeneration.HtmlOutputGenerator)context).VyZo() && ((OutputGeneration.HtmlOutputGenerator)context).myZd().IsolateSelectionGroups)
                return string.Format(lLQ0.ELQe.ULf1(31858), group, ((OutputGeneration.HtmlOutputGenerator)context).CurrentRepeaterItemId);
            return (string)group;
        }
    }
}
