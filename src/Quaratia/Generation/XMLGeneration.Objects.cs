/*
 * Writes design-model objects into an OutputWriter as nested key/value objects: device
 * descriptions, diagram objects with their base and per-state styles, pages, children and
 * type-specific sections, and repeater layout data. Every method takes the writer and context as
 * object and casts them to OutputWriter and GenerationContext. Throughout, a call to Element names
 * the value written next, such as an object opened by BeginObject, an array or a fill, so the two
 * must stay paired and in order. AddDiagramObject recurses into child objects through
 * AddDiagramObjects, and repeater writes its base diagram's objects the same way. Style states are
 * keyed by the name the context gives, or by the raw GUID when the page's project is a
 * ProjectEdit, and states with no name are skipped.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Core.BuiltIn;
using Quaratia.Core.GenerationEngine;
using Quaratia.Constants;
using Quaratia.Utils;
using DoubleUtil = global::Quaratia.Platform.MathUtil;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using ModelObject = global::eI6b.FI6j;

namespace Quaratia.Generation {
    public static partial class XMLGeneration
    {
        /// <summary>
        /// Property set handed to every AddStyle call in AddDiagramObject, for the base style and
        /// for each state style alike.
        /// </summary>
        public static readonly PropertySet<PName> StyleProperties;

        /// <summary>
        /// Static, so its entries are shared by every generation run in the process rather than by
        /// one context.
        /// </summary>
        private static Dictionary<IxAction, List<XAttribute>> m_objectActionsToAttrsCache = new Dictionary<IxAction, List<XAttribute>>();

        /// <summary>
        /// The device name depends on useNames: when true, the default device gets an empty string
        /// and any other device gets its name from the context; when false, the Id is formatted
        /// with "D" (hyphenated digits). A width above zero replaces the size's Width before it is
        /// written; zero or a negative width keeps the device's own width.
        /// </summary>
        public static void AddDevice(this object device, object writer, object context, bool useNames = true, double width = 0d) {
            var output = (OutputWriter)writer;
            string o;
            Guid n;
            if(useNames)
                o = ((DeviceCapabilities)device).Default ? "" : ((GenerationContext)context).GetDeviceName((DeviceCapabilities)device);
            else {
                n = ((DeviceCapabilities)device).Id;
                o = n.ToString("D");
            }
            string deviceName = o;

            using(output.BeginObject()) {
                string baseDeviceName = null;
                // Only non-default devices get an id and a base device name, so for the default
                // device baseDeviceName stays null and basedevice is never written. A non-default
                // device without a base device gets an empty base name.
                if(((DeviceCapabilities)device).Id != DeviceCapabilities.DefaultId)
                {
                    var baseDevice = ((DeviceCapabilities)device).BaseDevice();
                    string o3;
                    if(baseDevice != null)
                    {
                        if(!useNames) {
                            n = baseDevice.Id;
                            o3 = n.ToString("D");
                        }
                        else
                            o3 = ((GenerationContext)context).GetDeviceName(baseDevice);
                    }
                    else
                        o3 = "";
                    baseDeviceName = o3;

                    output.SetString("id", deviceName, false, false);
                }

                output.SetString("type", ((DeviceCapabilities)device).Id == DeviceCapabilities.DefaultId ? ((DeviceCapabilities)device).DefaultName() : ((DeviceCapabilities)device).Name, false, false);

                // The check is on BaseViewId, not on whether BaseDevice() returned anything, so an
                // empty basedevice string can be written.
                if(baseDeviceName != null && ((DeviceCapabilities)device).BaseViewId != DeviceCapabilities.DefaultId) output.SetString("basedevice", baseDeviceName, false, false);

                output.Element("size", false);
                var size = ((DeviceCapabilities)device).Size;
                // For example, a device size of 375 by 667 with width 320 is written as 320 by
                // 667.
                if(width > 0d) size.Width = width;
                AddSize(size, writer);
            }
        }

        /// <summary>
        /// Writes one diagram object: identity and type fields, flags that appear only when true,
        /// the base style, state styles, pages, child objects, submit action, extended properties,
        /// focus and view overrides, then sections that depend on the object's concrete type.
        /// Sections are written in a fixed order inside a single object scope.
        /// </summary>
        private static void AddDiagramObject(this object obj, object writer, object context) {
            var output = (OutputWriter)writer;
            var generationContext = (GenerationContext)context;
            using(output.BeginObject()) {
                // A parent that is not a PanelState leaves parentPanel null, so parentPanel and
                // panelStateIndex are omitted.
                var parentState = ((DiagramObject)obj).M0TD() as PanelState;
                var parentPanel = parentState != null ? parentState.GetOwnerPanel() : null;

                output.SetId("id", ((ModelObject)obj).GetId(), false);
                output.SetString("friendlyName", ((DiagramObject)obj).Name, false, false);
                output.SetString("friendlyType", ((DiagramObject)obj).FriendlyTypeName, false, false);

                if(((DiagramObject)obj).IsContained)
                    output.SetBool("contained", true, false);

                if(parentPanel != null) {
                    output.SetId("parentPanel", parentPanel.GetId(), false);
                    // Linear search for the parent state's position among the panel's states; with
                    // three states and a match at the second, 1 is written, and with no match the
                    // loop ends at 3 and 3 is written.
                    int stateIndex = 0;
                    for(; stateIndex < parentPanel.NumberOfPanelStates; stateIndex = stateIndex + 1) {
                        if(parentPanel.GetPanelState(stateIndex) == parentState) break;
                    }
                    output.SetInt("panelStateIndex", stateIndex, false);
                }

                // Every occurrence of the object suffix is removed from the type name before
                // SimplifyTypeName runs; the style name gets the same treatment.
                output.SetString("type", SimplifyTypeName(((ModelObject)obj).TypeName.Replace(NamingContext.Current.GetObjectSuffix(), "")), false, false);
                output.SetString("style", SimplifyTypeName(((DiagramObject)obj).StyleTypeName.Replace(NamingContext.Current.GetObjectSuffix(), "")), false, false);

                if(((DiagramObject)obj).Disabled)
                    output.SetBool("disabled", true, false);

                // Unlike the neighbouring flags, location is written whether its value is true or
                // false.
                output.SetBool("location", ((DiagramObject)obj).Y0yS(), false);
                
                if (((DiagramObject)obj).Selected)
                    output.SetBool("selected", true, false);

                if(((DiagramObject)obj).Error)
                    output.SetBool("error", true, false);

                // For a fit-to-content dynamic panel, G0hG receives the fitted size plus
                // DYNAMIC_PANEL_PADDING before the base style is written, so the style output
                // comes after that call.
                if (obj is DynamicPanel dp1 && dp1.FitToContent)
                    ((DiagramObject)obj).G0hG(dp1.GetFitSize(0, true, false, false, false, false, false) + dp1.DYNAMIC_PANEL_PADDING, false, true);

                output.Element("styleProperties", false);
                AddStyle(((DiagramObject)obj).MyStyle, writer, context, StyleProperties, false, null);

                if (obj is PlainTextObject pto)
                    output.SetBool("hinttoplaceholder", pto.HideHintOnFocus, false);

				// Only write text rotation if it's different from object rotation.
                if(Capabilities.TextRotation(((DiagramObject)obj).Capabilities) && !DoubleUtil.AreClose(((DiagramObject)obj).TextRotation - ((DiagramObject)obj).Rotation, 1e-05))
                    output.SetBool("textRotation", true, false);

                output.Element("stateStyles", false);
                using(output.BeginObject()) {
                    // Each entry pairs a style state key with its style; the key is written either
                    // as a "D"-formatted GUID or as the context's name for it, and a null name
                    // skips the state.
                    foreach(var state in ((DiagramObject)obj).v00K()) {
                        string styleStateName;
                        if(((ModelObject)obj).GetPageProject() is ProjectEdit)
                            styleStateName = state.Key.ToString("D");
                        else
                            styleStateName = generationContext.GetStyleStateName(state.Key);
                        if(styleStateName == null) continue;

                        output.Element(styleStateName, false);
                        // The context is put into this state for the duration of the block, and
                        // the fitted size of a dynamic panel is recomputed inside it, once per
                        // state, before that state's style is written.
                        using(generationContext.EnterStyleState(state.Key)) {
                            if(obj is DynamicPanel dp2 && dp2.FitToContent)
                                ((DiagramObject)obj).G0hG(dp2.GetFitSize(0, true, false, false, false, false, false) + dp2.DYNAMIC_PANEL_PADDING, false, true);

                            // Unlike the base style call, which passes null, state styles pass
                            // M00E() as the last argument.
                            AddStyle(state.Value, writer, context, StyleProperties, false, ((DiagramObject)obj).M00E());
                        }
                    }
                }

                output.Element("pages", false);
                using(output.BeginObject()) {
                    foreach(var pageName in generationContext.GetPages((DiagramObject)obj)) {
                        foreach(var siblingIndex in generationContext.GetSiblingIndexes(pageName)) {
                            // A sibling index of -1 means the page name is used alone; page "Home"
                            // with index 2 becomes "Home_2".
                            var objectName = siblingIndex == -1 ? pageName : string.Format("{0}_{1}", pageName, siblingIndex);

                            output.Element(objectName, false);
                            using(output.BeginObject()) {
                                foreach(var prop in generationContext.GetPageProperties(pageName, siblingIndex))
                                    output.SetString(prop, generationContext.GetProperty(pageName, siblingIndex, prop), false, false);
                            }
                        }
                    }
                }

                // Add sub-diagram objects
                var diagramObjectContainer1 = obj as IDiagramObjectContainer;
                // Tables write only their contained objects; every other object also gets its
                // InlineLinks appended. Children are written only when the combined list has any,
                // and with false as the last argument, whereas repeater passes true.
                var subDiagramObjects = obj is IDiagramObjectContainer ? Sequence.ToList<DiagramObject>(diagramObjectContainer1.DiagramObjects) : null;
                if(!(obj is Table)) subDiagramObjects = Sequence.ToList<DiagramObject>(Sequence.Concat<DiagramObject>(subDiagramObjects, ((DiagramObject)obj).InlineLinks));
                if(Sequence.Any<DiagramObject>(subDiagramObjects)) AddDiagramObjects(subDiagramObjects, writer, context, false);

                // Add action added by the submit button
                var submitAction1 = ((DiagramObject)obj).SubmitButton;
                // The submit section is written only when j0JW(null) is non-null; inside it,
                // actionGroup names the actions from F0Ja, and the id follows.
                if(submitAction1 != null && submitAction1.j0JW(null) != null) {
                    if(submitAction1.j0JW(null) != null) {
                        output.Element("submitAction", false);
                        using(output.BeginObject()) {
                            output.Element("actionGroup", false);
                            output.AddActions(submitAction1.F0Ja());
                            output.SetId("id", submitAction1.d0J3(), false);
                        }
                    }
                }

                // Add any extra properties added by the widget itself
                if(((DiagramObject)obj).AnyIxTreeNodeMatches()) {
                    output.Element("extProperties", false);
                    AddExtendedProperties(((DiagramObject)obj).jCaS(), writer, context);
                    // This branch needs input interactions and the one below needs none, so
                    // focusable is written at most once for an object.
                    if(((DiagramObject)obj).HasInputInteractions() && !((DiagramObject)obj).NaturalFocus)
                        output.SetBool("focusable", true, false);
                }

                if(!((DiagramObject)obj).NaturalFocus && ((DiagramObject)obj).w0yM() && !((DiagramObject)obj).HasInputInteractions())
                    output.SetBool("focusable", true, false);

                // View overrides are written only when the context returns a non-null set for this
                // object.
                var viewOverrides = generationContext.GetViewOverrides((DiagramObject)obj);
                if(viewOverrides != null) {
                    output.Element("viewOverrides", false);
                    using(output.BeginObject()) {
                        AddViewOverrides(writer, context, viewOverrides);
                    }
                }

                // Each type test below is independent, so an object of several matching types gets
                // every matching section in this order.
                if (obj is PlainTextObject pto2)
                    richText(writer, pto2);

                if (obj is SelectionButton selB)
                    output.SetDouble("richTextPanelX", selB.RichTextPanel?.X ?? 0d, false);

                var value = obj as VectorShape;
                if(value != null)
                    path(writer, context, value);

                if(obj is Screenshot s)
                    screenshot(writer, context, s);

                // A tree root gets no tree section; only non-root nodes do.
                if(obj is TreeNodeObject tno && !tno.IsTreeRoot) tree(writer, tno);

                if(obj is DynamicPanel dp) dynamicPanel(writer, context, dp);

                if(obj is Layer layer) layers(writer, context, layer);

                if (obj is Repeater r) repeater(writer, context, r);

                if(obj is ReferenceDiagramObject rdo)
                    output.SetId("masterPackageID", rdo.ReferredPackageId, false);

                // The parent id comes from ParentCell and is written only for submenus.
                if(obj is MenuObject menu && menu.IsSubMenu)
                    output.SetId("parent", menu.ParentCell.GetId(), false);

                if(obj is InlineFrame inlineFrame) {
                    output.Element("defaultTarget", false);
                    frameTarget(inlineFrame.DefaultTarget, writer, context);
                }

                if(obj is TextRectObject textRect) {
                    output.SetBool("autofitwidth", textRect.AutoFitWidth, false);
                    output.SetBool("autofitheight", textRect.AutoFitHeight, false);
                }
            }
        }
        
        /// <summary>
        /// An IxStyleState is described through StyleStateDescription and anything else through
        /// ToString, so a null state ends in a NullReferenceException.
        /// </summary>
        private static string StateName(object state) {
            if(state is Quaratia.Platform.ObjectPersistanceContext.IxStyleState)
                return StyleStateDescription((Quaratia.Platform.ObjectPersistanceContext.IxStyleState)state);
            return state.ToString();
        }

        /// <summary>
        /// Writes a "repeater" object with isolation and fit flags, item indexes, default layout
        /// and per-state overrides; after that object closes, the propagation flag, the base
        /// diagram's objects, the data columns and the used column names are written at the outer
        /// level.
        /// </summary>
        private static void repeater(object writer, object context, object obj) {
            var output = (OutputWriter)writer;
            var lookup = ((GenerationContext)context).GetProject();

            output.Element("repeater", false);
            using(output.BeginObject()) {
                output.SetBool("isolateRadioButtons", ((Repeater)obj).IsolateRadioGroups, false);
                output.SetBool("isolateSelections", ((Repeater)obj).IsolateSelectionGroups, false);
                output.SetBool("fitToContent", ((Repeater)obj).FitToContent, false);

                output.Element("item", false);
                using(output.BeginArray()) {
                    var dr = ((Repeater)obj).DataColumnRange();
                    // The range is inclusive at both ends: First 1 and last 3 write 1, 2, 3, and a
                    // First above the last writes an empty array.
                    for(var i = dr.First; i <= dr.GetLast(); ++i) output.AddValue(i, false);
                }

                output.Element("layout", false);
                using(output.BeginObject()) {
                    // The base layout comes from RepeaterStyle.Default rather than the repeater
                    // itself; each state below writes only the values its adaptive style has set,
                    // so a reader would take the defaults and apply those overrides.
                    var layout = RepeaterStyle.Default;
                    output.SetBool("olretainpositioning", layout.GetRetainPositioning(), false);
                    output.SetDouble("olpaddingleft", layout.PaddingLeft, false);
                    output.SetDouble("olpaddingtop", layout.PaddingTop, false);
                    output.SetDouble("olpaddingright", layout.PaddingRight, false);
                    output.SetDouble("olpaddingbottom", layout.PaddingBottom, false);
                    output.SetInt("olwrapcell", layout.Wrap, false);
                    output.SetBool("olisvertical", layout.Vertical, false);
                    output.SetDouble("olhorizontalspacing", layout.GetHorizontalSpacing(), false);
                    output.SetDouble("olverticalspacing", layout.GetVerticalSpacing(), false);
                    output.SetBool("olvertalltem", layout.GetVerticalAlign(), false);
                    output.SetInt("olmaxcellperpageinsteadofwidth", layout.GetMaxCells(), false);
                    output.SetInt("olmaxnumberinsteadofsizelimit", layout.StartPage, false);

                    output.Element("olshowborder", false);
                    // Border and selection colours are passed through the project's saturation
                    // setting before the fill is written.
                    AddFill(GetTransformedColor(layout.GetBorderFill().Color, lookup), writer);

                    output.Element("olselectioncolor", false);
                    AddFill(GetTransformedColor(layout.GetSelectionFill().Color, lookup), writer);
                }

                var itemSizes = ((Repeater)obj).GetItemSizes();
                foreach(var viewId in itemSizes.Keys) {
					string stateName;
                    // Same naming rule as state styles in AddDiagramObject: GUID text for a
                    // ProjectEdit page, otherwise the context's name, with null names skipped.
                    if (!(((ModelObject)obj).GetPageProject() is ProjectEdit)) {
						stateName = ((GenerationContext)context).GetStyleStateName(viewId);
					} else {
						stateName = viewId.ToString("D");
					}
					
					var name = stateName;
                    if(name == null) continue;

                    output.Element(name, false);
                    using(output.BeginObject()) {
                        var itemSize = itemSizes[viewId];
                        // Item width and height are always written for a named state, whether or
                        // not any layout value is overridden.
                        output.SetDouble("width", itemSize.Width, false);
                        output.SetDouble("height", itemSize.Height, false);

                        var nps = ((Repeater)obj).AdaptiveRepeaterStyle(viewId);
                        if(StyleValue.IsSet(nps.RetainPositioningValue())) output.SetBool("olretainpositioning", nps.GetRetainPositioning(), false);
                        if(StyleValue.IsSet(nps.PaddingLeftValue())) output.SetDouble("olpaddingleft", nps.PaddingLeft, false);
                        if(StyleValue.IsSet(nps.PaddingTopValue())) output.SetDouble("olpaddingtop", nps.PaddingTop, false);
                        if(StyleValue.IsSet(nps.PaddingRightValue())) output.SetDouble("olpaddingright", nps.PaddingRight, false);
                        if(StyleValue.IsSet(nps.PaddingBottomValue())) output.SetDouble("olpaddingbottom", nps.PaddingBottom, false);
                        if(StyleValue.IsSet(nps.WrapValue())) output.SetInt("olwrapcell", nps.Wrap, false);
                        if(StyleValue.IsSet(nps.VerticalValue())) output.SetBool("olisvertical", nps.Vertical, false);
                        if(StyleValue.IsSet(nps.HorizontalSpacingValue())) output.SetDouble("olhorizontalspacing", nps.GetHorizontalSpacing(), false);
                        if(StyleValue.IsSet(nps.VerticalSpacingValue())) output.SetDouble("olverticalspacing", nps.GetVerticalSpacing(), false);
                        if(StyleValue.IsSet(nps.VerticalAlignValue())) output.SetBool("olvertalltem", nps.GetVerticalAlign(), false);
                        if(StyleValue.IsSet(nps.MaxCellsValue())) output.SetInt("olmaxcellperpageinsteadofwidth", nps.GetMaxCells(), false);
                        if(StyleValue.IsSet(nps.StartPageValue())) output.SetInt("olmaxnumberinsteadofsizelimit", nps.StartPage, false);

                        if(StyleValue.IsSet(nps.BorderFillValue())) {
                            output.Element("olshowborder", false);
                            AddFill(GetTransformedColor(nps.GetBorderFill().Color, lookup), writer);
                        }

                        if(StyleValue.IsSet(nps.SelectionFillValue())) {
                            output.Element("olselectioncolor", false);
                            AddFill(GetTransformedColor(nps.GetSelectionFill().Color, lookup), writer);
                        }
                    }
                }
            }

            // Written after the repeater object closes, so it sits beside it in the diagram object
            // rather than inside it.
            output.SetBool("onPropagating", ((Repeater)obj).Propagate, false);

            AddDiagramObjects(((Repeater)obj).BaseDiagram.DiagramObjects, writer, context, true);

            // Export column names for repeater item
            output.Element("columns", false);
            ((DiagramObject)obj).Data.EnsureEvaluated();
            addRepeaterData(((DiagramObject)obj).Data, writer, context);

            // Output property with list of columns used during generation for this repeater
            output.Element("columnsUsed", false);
            // Each used column name is mapped through RepeatDataSet.GetName before the list is
            // written.
            output.AddStrings(Sequence.Select<string, string>(((DiagramObject)obj).Data.UsedColumnNames(), RepeatDataSet.GetName));
        }

        /// <summary>
        /// Lightens or darkens the colour by the project's ColorSaturation setting; the project
        /// argument is whatever GetProject returned from the context.
        /// </summary>
        private static ColorTransform GetTransformedColor(ColorTransform transform, object project) {
            return transform.LightenOrDarken(ProjectSettings.ColorSaturation(project));
        }
    }
}
