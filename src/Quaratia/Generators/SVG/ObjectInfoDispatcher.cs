/*
 * Writes the document model out as nested info records through an InfoWriter: one routine covers a
 * view's key, name, base view and size, and another covers a diagram object's identity, flags,
 * default and per-view styles, field labeling, children, interactions, notes and type-specific
 * extras, with repeaters handled by their own AddInfo overload. Every OpenInfo or OpenInfoList is
 * paired with a CloseInfo, so the calls must stay balanced for the nesting to come out right.
 * ExportContext supplies view names, field data, notes and row states, and EnterView scopes work
 * to one view. Colors pass through AdjustColor so that they carry the document's saturation
 * setting.
 */
using System;
using System.Collections.Generic;
using Quaratia.Generators.Attribs;
using Quaratia.DocumentModel.Data;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Project;
using Quaratia.Generators.Drawing;
using Quaratia.Generators.SvgDraw;
using Quaratia.Generators.Info;
using Quaratia.Generators.Common;
using Quaratia.Generators.Extension;
using AdaptiveView = global::dln.ulx;
using Seq = global::Wgh.zgc;

namespace Quaratia.Generators.SVG
{
    public static partial class ObjectInfoDispatcher
    {
        /// <summary>
        /// Property set passed to each AddStyleInfo call in AddObjectInfo, both for the default
        /// style and for every per-view style.
        /// </summary>
        public static readonly PropertySet<Quaratia.Constants.PName> StyleProperties;
        private static Dictionary<IxAction, List<ObjectReference>> actionReferences;

        /// <summary>
        /// Writes one view record. When useNames is false, the view and its base are keyed by their
        /// formatted Id. When useNames is true, the default view gets an empty key and any other
        /// view gets its ExportContext name. A width above zero replaces only the width of the size
        /// that is written; zero or less keeps the view's own width.
        /// </summary>
        public static void AddViewInfo(this AdaptiveView view, InfoWriter parent, ExportContext scope, bool useNames = true, double width = 0d)
        {
            string viewKey;
            if (!useNames)
                viewKey = view.Id.ToString(StringTable.Get(49976));
            else if (view.Default)
                viewKey = "";
            else
                viewKey = scope.ViewName(view);

            parent.OpenInfo();

            // A null baseKey means no base entry is written at all; it stays null when the view's
            // Id equals AdaptiveView.JYNA.
            string baseKey = null;
            if (view.Id != AdaptiveView.JYNA)
            {
                // A missing base view yields an empty key rather than null, so a base entry can
                // still be written with an empty value if BaseViewId is not JYNA.
                var baseView = view.gYNn();
                if (baseView == null)
                    baseKey = "";
                else if (!useNames)
                    baseKey = baseView.Id.ToString(StringTable.Get(49976));
                else
                    baseKey = scope.ViewName(baseView);

                // The key entry is written only for views whose Id differs from JYNA, while the
                // name entry below is always written.
                parent.UseInfo(StringTable.Get(53298), viewKey);
            }

            // The name comes from view.Name, except for the JYNA view, which takes its name from
            // JYb8.
            parent.UseInfo(StringTable.Get(53306), view.Id != AdaptiveView.JYNA ? view.Name : view.JYb8());

            if (baseKey != null && view.BaseViewId != AdaptiveView.JYNA)
            {
                parent.UseInfo(StringTable.Get(283252), baseKey);
            }

            // NameInfo comes right before the nested size write, so AddSizeInfo's output lands
            // under that name.
            parent.NameInfo(StringTable.Get(14378));
            var size = view.Size;
            if (width > 0d)
            {
                size.Width = width;
            }
            AddSizeInfo(size, parent);

            parent.CloseInfo();
        }

        /// <summary>
        /// Writes the full record for one diagram object and recurses into its children through
        /// AddObjectsInfo. The order of steps matters: fit-to-content panels are resized before any
        /// style is written, and per-view work runs inside EnterView so the view-dependent values
        /// come from that view.
        /// </summary>
        private static void AddObjectInfo(this DiagramObject obj, InfoWriter parent, ExportContext scope)
        {
            parent.OpenInfo();

            // An owner panel is found only when the object sits in a PanelStateDiagram; for any
            // other diagram no panel or state entries are written.
            var stateDiagram = obj.M0TD() as PanelStateDiagram;
            DynamicPanel ownerPanel = stateDiagram != null ? stateDiagram.GetOwnerPanel() : null;

            parent.UseInfo(StringTable.Get(53298), obj.EmsJ());
            parent.UseInfo(StringTable.Get(214822), obj.Name);
            parent.UseInfo(StringTable.Get(283276), obj.FriendlyTypeName);
            // Flags such as this one are written only when true, so a missing entry in the output
            // stands for false.
            if (obj.IsContained)
                parent.UseInfo(StringTable.Get(283304), true);

            if (ownerPanel != null)
            {
                parent.UseInfo(StringTable.Get(283330), ownerPanel.GetGuid());
                // Linear search for the object's state diagram among the panel's states. With
                // three states and a match on the second, the index is 1; with no match the loop
                // ends with stateIndex equal to NumberOfPanelStates, here 3, and that value is
                // written.
                int stateIndex = 0;
                for (; stateIndex < ownerPanel.NumberOfPanelStates; stateIndex++)
                {
                    if (ownerPanel.GetPanelDiagram(stateIndex) == stateDiagram)
                        break;
                }
                parent.UseInfo(StringTable.Get(283370), stateIndex);
            }

            // The ObjectTypeNames prefix is removed from anywhere in the type name before
            // formatting, for both the type and the style type.
            parent.UseInfo(StringTable.Get(214688), FormatTypeName(obj.TypeName.Replace(ObjectTypeNames.Prefix(), "")));
            parent.UseInfo(StringTable.Get(283394), FormatTypeName(obj.StyleTypeName.Replace(ObjectTypeNames.Prefix(), "")));
            if (obj.Disabled)
                parent.UseInfo(StringTable.Get(283416), true);
            parent.UseInfo(StringTable.Get(283436), obj.Y0yS());
            if (obj.Selected)
                parent.UseInfo(StringTable.Get(283454), true);
            if (obj.Error)
                parent.UseInfo(StringTable.Get(283474), true);

            var panel = obj as DynamicPanel;
            if (panel != null && panel.FitToContent)
            {
                // A fit-to-content dynamic panel is resized to its fit size plus
                // DYNAMIC_PANEL_PADDING before its default style is written.
                obj.G0hG(panel.GetFitSize(0, true, false, false, false, false, false) + panel.DYNAMIC_PANEL_PADDING, false, true);
            }

            parent.NameInfo(StringTable.Get(265562));
            AddStyleInfo(obj.MyStyle, parent, scope, StyleProperties, false, null);

            var plainText = obj as PlainTextObject;
            if (plainText != null)
                parent.UseInfo(StringTable.Get(283488), plainText.HideHintOnFocus);

            // Written only when the object supports text rotation and its text rotation differs
            // from its rotation by more than 1e-05.
            if (CapabilityChecks.TextRotation(obj.Capabilities) && !FloatMath.IsZero(obj.TextRotation - obj.Rotation, 1e-05))
                parent.UseInfo(StringTable.Get(283526), true);

            parent.OpenInfo(StringTable.Get(265576));
            // Each adaptive style entry is keyed by view. Inside a LibraryDocument the key is the
            // formatted view id; otherwise it is the ExportContext view name, and a view with no
            // name is skipped.
            foreach (var adaptiveStyle in obj.v00K())
            {
                string viewName = obj.qCEh() is LibraryDocument
                    ? adaptiveStyle.Key.ToString(StringTable.Get(49976))
                    : scope.ViewNameById(adaptiveStyle.Key);
                if (viewName == null)
                    continue;

                parent.NameInfo(viewName);
                // The view scope lasts through the resize and the style write, so GetFitSize is
                // evaluated for that view.
                using (scope.EnterView(adaptiveStyle.Key))
                {
                    var viewPanel = obj as DynamicPanel;
                    if (viewPanel != null && viewPanel.FitToContent)
                    {
                        obj.G0hG(viewPanel.GetFitSize(0, true, false, false, false, false, false) + viewPanel.DYNAMIC_PANEL_PADDING, false, true);
                    }
                    AddStyleInfo(adaptiveStyle.Value, parent, scope, StyleProperties, false, obj.M00E());
                }
            }
            parent.CloseInfo();

            // Field labeling: every field name is visited with each of its indexes. An index of -1
            // uses the bare name, and any other index is appended in brackets, so field "Title" at
            // index 2 becomes "Title[2]".
            parent.OpenInfo("SourceOfLabeling");
            foreach (var rowId in scope.GetFieldNames(obj))
            {
                foreach (var colId in scope.GetFieldIndexes(rowId))
                {
                    parent.OpenInfo(colId != -1 ? string.Format("{0}[{1}]", rowId, colId) : rowId);

                    foreach (var name in scope.GetFieldKeys(rowId, colId))
                    {
                        parent.UseInfo(name, scope.GetFieldValue(rowId, colId, name));
                    }

                    parent.CloseInfo();
                }
            }
            parent.CloseInfo();

            var container = obj as IDiagramObjectContainer;
            // Children are the container's objects, and every non-Table object also gets its
            // InlineLinks joined in. AddObjectsInfo runs only when the Seq.PTqx check passes.
            List<DiagramObject> children = obj is IDiagramObjectContainer ? Seq.ITqD<DiagramObject>(container.DiagramObjects) : null;
            if (!(obj is Table))
            {
                children = Seq.ITqD<DiagramObject>(Seq.ITup<DiagramObject>(children, obj.InlineLinks));
            }
            if (Seq.PTqx<DiagramObject>(children))
            {
                AddObjectsInfo(children, parent, scope, false);
            }

            var submitButton = obj.SubmitButton;
            if (submitButton != null && submitButton.j0JW(null) != null && submitButton.j0JW(null) != null)
            {
                parent.OpenInfo(StringTable.Get(213128));
                parent.NameInfo(StringTable.Get(265348));
                parent.UseInfoValue(submitButton.F0Ja());
                parent.UseInfo(StringTable.Get(53298), submitButton.d0J3());
                parent.CloseInfo();
            }

            // The interaction block and the focus flag below are tied together: the flag is
            // written here for objects with input interactions and without NaturalFocus, or at the
            // next check for w0yM objects without input interactions.
            if (obj.AnyIxTreeNodeMatches())
            {
                parent.NameInfo(StringTable.Get(265608));
                AddInteractionsInfo(obj.jCaS(), parent, scope);
                if (obj.HasInputInteractions() && !obj.NaturalFocus)
                    parent.UseInfo(StringTable.Get(283598), true);
            }

            if (!obj.NaturalFocus && obj.w0yM() && !obj.HasInputInteractions())
                parent.UseInfo(StringTable.Get(283598), true);

            // The notes section is written only when ExportContext returns notes for the object.
            var notes = scope.GetNotes(obj);
            if (notes != null)
            {
                parent.OpenInfo(StringTable.Get(265690));
                AddNotesInfo(parent, scope, notes);
                parent.CloseInfo();
            }

            // Type-specific extras follow; each cast is tested on its own, so an object that
            // matches several types writes each of their blocks.
            var plainTextObject = obj as PlainTextObject;
            if (plainTextObject != null)
                AddInfo(parent, plainTextObject);

            var selectionButton = obj as SelectionButton;
            if (selectionButton != null)
            {
                var richTextPanel = selectionButton.RichTextPanel;
                // Selection buttons write the X of their rich text panel, or 0 when they have
                // none.
                parent.UseInfo(StringTable.Get(283618), richTextPanel != null ? richTextPanel.X : 0d);
            }

            var vectorShape = obj as VectorShape;
            if (vectorShape != null)
                AddInfo(parent, scope, vectorShape);

            var screenshot = obj as Screenshot;
            if (screenshot != null)
                AddInfo(parent, scope, screenshot);

            var treeNode = obj as TreeNodeObject;
            // Tree nodes write their extra block unless they are the tree root.
            if (treeNode != null && !treeNode.IsTreeRoot)
                AddInfo(parent, treeNode);

            var dynamicPanel = obj as DynamicPanel;
            if (dynamicPanel != null)
                AddInfo(parent, scope, dynamicPanel);

            var layer = obj as Layer;
            if (layer != null)
                AddInfo(parent, scope, layer);

            var repeater = obj as Repeater;
            if (repeater != null)
                AddInfo(parent, scope, repeater);

            var reference = obj as ReferenceDiagramObject;
            if (reference != null)
                parent.UseInfo(StringTable.Get(283640), reference.ReferredPackageId);

            var menu = obj as MenuObject;
            // Submenus write the guid of the menu cell they hang from.
            if (menu != null && menu.IsSubMenu)
                parent.UseInfo(StringTable.Get(283660), menu.ParentCell.GetGuid());

            var inlineFrame = obj as InlineFrame;
            if (inlineFrame != null)
            {
                parent.NameInfo(StringTable.Get(283688));
                AddTargetInfo(inlineFrame.DefaultTarget, parent, scope);
            }

            var textRect = obj as TextRectObject;
            if (textRect != null)
            {
                parent.UseInfo(StringTable.Get(283704), textRect.AutoFitWidth);
                parent.UseInfo(StringTable.Get(283732), textRect.AutoFitHeight);
            }

            // Closes the record opened at the start of the method.
            parent.CloseInfo();
        }

        /// <summary>
        /// IxStyleState values are named through StyleStateName and anything else through ToString;
        /// a null state throws NullReferenceException at the ToString call.
        /// </summary>
        private static string StateName(object state)
        {
            if (state is Quaratia.Platform.ObjectPersistanceContext.IxStyleState)
                return StyleStateName((Quaratia.Platform.ObjectPersistanceContext.IxStyleState)state);
            return state.ToString();
        }

        /// <summary>
        /// Writes the repeater block: flags, the shown item indexes, the default item style,
        /// per-view bounds and overridden styles, then the base diagram's objects, data, column
        /// keys and per-view row states. The document from scope.Doc() feeds AdjustColor for every
        /// fill and border color.
        /// </summary>
        static void AddInfo(InfoWriter parent, ExportContext scope, Repeater alias)
        {
            var dr = scope.Doc();

            parent.OpenInfo("inforepeater");

            parent.UseInfo("IsolateRadioGroups", alias.IsolateRadioGroups);
            parent.UseInfo("IsolateSelectionGroups", alias.IsolateSelectionGroups);
            parent.UseInfo("FitToContent", alias.FitToContent);

            parent.OpenInfoList("items");
            {
                // The range is inclusive at both ends: First 0 and second 2 write items 0, 1 and
                // 2, and a second value below First writes an empty list.
                var repeatingRange = alias.ItemsToShowRange();
                for (int index = repeatingRange.First; index <= repeatingRange.GetSecond(); index++)
                {
                    parent.AddInfoItem(index);
                }
            }
            // Closes the "items" list; the "inforepeater" record stays open until later.
            parent.CloseInfo();

            parent.OpenInfo("style");
            {
                // Every default-style value is written unconditionally, while the per-view block
                // below writes only the values whose override flag is set.
                var defaultStyle = RepeaterItemStyle.Default;

                parent.UseInfo("Overridden", defaultStyle.IsOverridden());
                parent.UseInfo("IsOverriddenPaddingLeft", defaultStyle.PaddingLeft);
                parent.UseInfo("IsOverriddenPaddingTop", defaultStyle.PaddingTop);
                parent.UseInfo("IsOverriddenPaddingRight", defaultStyle.PaddingRight);
                parent.UseInfo("IsOverriddenPaddingBottom", defaultStyle.PaddingBottom);
                parent.UseInfo("IsOverriddenWrap", defaultStyle.Wrap);
                parent.UseInfo("IsOverriddenVertical", defaultStyle.Vertical);
                parent.UseInfo("IsOverriddenVerticalSpacing", defaultStyle.GetVerticalSpacing());
                parent.UseInfo("IsOverriddenHorizontalSpacing", defaultStyle.GetHorizontalSpacing());
                parent.UseInfo("IsOverriddenHorizontalAlignment", defaultStyle.AlignHorizontally());
                parent.UseInfo("IsOverriddenStartItem", defaultStyle.GetStartItem());
                parent.UseInfo("IsOverriddenStartPage", defaultStyle.StartPage);

                parent.NameInfo("fill");
                AddColorInfo(AdjustColor(defaultStyle.GetFill().Color, dr), parent);

                parent.NameInfo("border");
                AddColorInfo(AdjustColor(defaultStyle.GetBorder().Color, dr), parent);
            }
            parent.CloseInfo();

            var bounds = alias.GetHtmlBounds();
            foreach (var viewId in bounds.Keys)
            {
                // Per-view bounds use the same naming rule as adaptive styles: a formatted id
                // inside a LibraryDocument, the ExportContext name otherwise, and views with no
                // name are skipped.
                string viewName = alias.GetRoot() is LibraryDocument
                    ? viewId.ToString(StringTable.Get(49976))
                    : scope.ViewNameById(viewId);
                if (viewName == null)
                    continue;

                parent.OpenInfo(viewName);
                {
                    var size = bounds[viewId];
                    parent.UseInfo("Width", size.Width);
                    parent.UseInfo("Height", size.Height);

                    var viewStyle = alias.AdaptiveRepeaterStyle(viewId);
                    if (OverrideFlags.IsSet(viewStyle.HasOverriddenFlag()))
                        parent.UseInfo("Overridden", viewStyle.IsOverridden());
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenPaddingLeft()))
                        parent.UseInfo("IsOverriddenPaddingLeft", viewStyle.PaddingLeft);
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenPaddingTop()))
                        parent.UseInfo("IsOverriddenPaddingTop", viewStyle.PaddingTop);
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenPaddingRight()))
                        parent.UseInfo("IsOverriddenPaddingRight", viewStyle.PaddingRight);
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenPaddingBottom()))
                        parent.UseInfo("IsOverriddenPaddingBottom", viewStyle.PaddingBottom);
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenWrap()))
                        parent.UseInfo("IsOverriddenWrap", viewStyle.Wrap);
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenVertical()))
                        parent.UseInfo("IsOverriddenVertical", viewStyle.Vertical);
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenVerticalSpacing()))
                        parent.UseInfo("IsOverriddenVerticalSpacing", viewStyle.GetVerticalSpacing());
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenHorizontalSpacing()))
                        parent.UseInfo("IsOverriddenHorizontalSpacing", viewStyle.GetHorizontalSpacing());
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenHorizontalAlignment()))
                        parent.UseInfo("IsOverriddenHorizontalAlignment", viewStyle.AlignHorizontally());
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenStartItem()))
                        parent.UseInfo("IsOverriddenStartItem", viewStyle.GetStartItem());
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenStartPage()))
                        parent.UseInfo("IsOverriddenStartPage", viewStyle.StartPage);
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenFill()))
                    {
                        parent.NameInfo("fill");
                        AddColorInfo(AdjustColor(viewStyle.GetFill().Color, dr), parent);
                    }
                    if (OverrideFlags.IsSet(viewStyle.IsOverriddenBorder()))
                    {
                        parent.NameInfo("border");
                        AddColorInfo(AdjustColor(viewStyle.GetBorder().Color, dr), parent);
                    }
                }
                parent.CloseInfo();
            }

            // Closes "inforepeater", so everything written after it lands on the enclosing object
            // record.
            parent.CloseInfo();

            parent.UseInfo(StringTable.Get(284270), alias.Propagate);
            AddObjectsInfo(alias.BaseDiagram.DiagramObjects, parent, scope, true);

            parent.NameInfo(StringTable.Get(265678));
            // Data.Prepare runs before AddDataInfo and ColumnNames read the data.
            alias.Data.Prepare();
            AddDataInfo(alias.Data, parent, scope);

            parent.NameInfo(StringTable.Get(284292));
            parent.UseInfoItems(Seq.Select<string, string>(alias.Data.ColumnNames(), ColumnKey));

            parent.OpenInfo(StringTable.Get(284314));
            // Each row-state view becomes a list with one record per row id. The repeater's own
            // Selected and Disabled flags are passed along to GetRowState for each row.
            foreach (var viewName in scope.GetRowStateViews(alias.GetGuid()))
            {
                parent.OpenInfoList(viewName);
                foreach (var rowId in scope.GetRowIds(viewName))
                {
                    parent.OpenInfo();
                    parent.UseInfo(StringTable.Get(53298), rowId);
                    parent.UseInfo(StringTable.Get(283454), scope.GetRowState(viewName, rowId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected, alias.Selected));
                    parent.UseInfo(StringTable.Get(283416), scope.GetRowState(viewName, rowId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled, alias.Disabled));
                    parent.CloseInfo();
                }
                parent.CloseInfo();
            }
            parent.CloseInfo();
        }

        /// <summary>
        /// Applies the document's color saturation setting to a color through WithSaturation; used
        /// for the repeater's fill and border colors, both default and overridden.
        /// </summary>
        private static ArgbColor AdjustColor(ArgbColor color, ProjectDocument doc)
        {
            return color.WithSaturation(DocumentSettings.ColorSaturation(doc));
        }
    }
}
