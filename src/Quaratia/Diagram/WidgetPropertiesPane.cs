/*
 * Brings the pane's property editors in line with the current widget selection. It first gathers
 * the distinct type names of the selected widgets. It then visits each registered editor and skips
 * any whose widget types do not pass the SeqUtil.AllIn check against those names. Toggle editors
 * get their Selected state from a first switch; every other editor is cast to its concrete control
 * type in a second switch and given text, an index, an image, items or enabled states. All writes
 * happen inside a SuspendUpdates scope, and the whole refresh is abandoned while the client
 * reports itself suspended.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Controls;
using Quaratia.Widgets;
using Quaratia.Localization;

namespace Quaratia.Diagram
{
    public partial class WidgetPropertiesPane
    {
        #region Editors

        /// <summary>
        /// Reads Widgets, PageWidgets, Editors and EditorWidgetTypes, and writes only to editor
        /// controls. forceUpdate matters only to the HasIxStyle case, whose style editor is
        /// reloaded only when the flag is true.
        /// </summary>
        private void UpdateEditors(bool forceUpdate = false)
        {
            // While the client is suspended, no editor is touched; the pane is handed to
            // Client.Editor.Abort and the method returns at once.
            if (Client.IsSuspended())
            {
                Client.Editor.Abort(this);
                return;
            }

            // Holds each distinct ActualTypeName among the selected widgets, in first-seen order.
            // For example, three text boxes and one image give two entries.
            var drawn = new List<string>();

            foreach (var element in Widgets)
            {
                //dups
                if (drawn.Contains(element.ActualTypeName))
                    continue;

                drawn.Add(element.ActualTypeName);
            }

            // Editor writes are wrapped in SuspendUpdates so the scope is released when the loop
            // ends or throws, even on an early exit.
            using (SuspendUpdates())
            {
                foreach (var kvp in Editors)
                {
                    // The indexer is used without a presence check, so every key in Editors must
                    // also be a key in EditorWidgetTypes.
                    var typeNames = EditorWidgetTypes[kvp.Key];
                    // The editor is refreshed only if SeqUtil.AllIn accepts the distinct names
                    // gathered above against the editor's own type list; otherwise it is left
                    // holding its previous value.
                    if (!SeqUtil.AllIn(drawn, typeNames))
                        continue;

                    // The as-cast yields null for any editor that is not a ToggleEditor, which
                    // routes that editor past the first switch to the second.
                    var checkBox = kvp.Key as ToggleEditor;
                    var prop = kvp.Value;

                    if (checkBox != null)
                    {
                        switch (prop)
                        {
                            case WidgetSpecificProps.Disable:
                                // Each toggle case passes false as the first argument to
                                // UniformValue, together with only the widgets of the editor's
                                // types, and writes the result straight into Selected.
                                checkBox.Selected = UniformValue(false, WidgetsOfTypes(typeNames), w => w.Disabled);
                                break;

                            case WidgetSpecificProps.Selected:
                                checkBox.Selected = UniformValue(false, WidgetsOfTypes(typeNames), w => w.Selected);
                                break;

                            case WidgetSpecificProps.ErrorStyle:
                                checkBox.Selected = UniformValue(false, WidgetsOfTypes(typeNames), w => w.HasErrorStyle);
                                break;

                            case WidgetSpecificProps.PreserveCorners:
                                checkBox.Selected = UniformValue(false, WidgetFilter.OfType<ImageBox>(Widgets, typeNames), i => i.PreserveCorners);
                                // Unlike its Selected value, the enabled state of this toggle
                                // looks at every ImageBox in Widgets, not only those matching
                                // typeNames, and requires all of them to report
                                // CanPreserveCorners.
                                kvp.Key.SetEnabled(SeqUtil.All(SeqUtil.OfType<ImageBox>(Widgets), i => i.CanPreserveCorners));
                                break;

                            case WidgetSpecificProps.FitToImage:
                                checkBox.Selected = UniformValue(false, WidgetFilter.OfType<ImageBox>(Widgets, typeNames), i => i.FitToImage);
                                break;

                            case WidgetSpecificProps.FitToContent:
                                checkBox.Selected = UniformValue(false, WidgetFilter.OfType<DynamicPanel>(Widgets, typeNames), p => p.FitToContent);
                                break;

                            case WidgetSpecificProps.FitToHtmlContent:
                                checkBox.Selected = UniformValue(false, WidgetFilter.OfType<Repeater>(Widgets, typeNames), r => r.FitToHtmlContent);
                                break;

                            case WidgetSpecificProps.Propagate:
                                checkBox.Selected = UniformValue(false, WidgetsOfTypes(typeNames), w => w.Propagate);
                                break;

                            case WidgetSpecificProps.IsPercentWidth:
                                checkBox.Selected = UniformValue(false, WidgetFilter.OfType<DynamicPanel>(Widgets, typeNames), p => p.IsPercentWidth);
                                break;

                            case WidgetSpecificProps.Readonly:
                                checkBox.Selected = UniformValue(false, WidgetFilter.OfType<PlainTextObject>(Widgets, typeNames), t => t.Readonly);
                                break;

                            case WidgetSpecificProps.ShowTreeNodeIcon:
                                checkBox.Selected = UniformValue(false, WidgetFilter.OfType<TreeNodeObject>(Widgets, typeNames), n => n.ShowTreeNodeIcon);
                                break;

                            case WidgetSpecificProps.IsolateRadioButtons:
                                // The choice between reading Repeater or ReferenceDiagramObject
                                // depends on whether typeNames holds the EncodedStrings entry
                                // 16426; the next case makes the same choice for the
                                // selection-button flag.
                                if (typeNames.Contains(EncodedStrings.Get(16426)))
                                    checkBox.Selected = UniformValue(false, WidgetFilter.OfType<Repeater>(Widgets, typeNames), r => r.IsolateRadioButtons);
                                else
                                    checkBox.Selected = UniformValue(false, WidgetFilter.OfType<ReferenceDiagramObject>(Widgets, typeNames), r => r.IsolateRadioButtons);
                                break;

                            case WidgetSpecificProps.IsolateSelectionButtons:
                                if (typeNames.Contains(EncodedStrings.Get(16426)))
                                    checkBox.Selected = UniformValue(false, WidgetFilter.OfType<Repeater>(Widgets, typeNames), r => r.IsolateSelectionButtons);
                                else
                                    checkBox.Selected = UniformValue(false, WidgetFilter.OfType<ReferenceDiagramObject>(Widgets, typeNames), r => r.IsolateSelectionButtons);
                                break;

                            case WidgetSpecificProps.AutoFitWidth:
                                checkBox.Selected = UniformValue(false, WidgetFilter.OfType<VectorShape>(Widgets, typeNames), v => v.AutoFitWidth);
                                break;

                            case WidgetSpecificProps.AutoFitHeight:
                                checkBox.Selected = UniformValue(false, WidgetFilter.OfType<VectorShape>(Widgets, typeNames), v => v.AutoFitHeight);
                                break;

                            case WidgetSpecificProps.AutoUpdate:
                                checkBox.Selected = UniformValue(false, WidgetFilter.OfType<Screenshot>(Widgets, typeNames), s => s.AutoUpdate);
                                break;
                        }

                        // A toggle editor never reaches the second switch, even when its property
                        // has no case in the first switch.
                        continue;
                    }

                    // Each case here casts kvp.Key to a specific control type, so the editor
                    // registered for a property must be of that type or the cast throws.
                    switch (prop)
                    {
                        case WidgetSpecificProps.HasIxStyle:
                            if (forceUpdate)
                                ((StyleEditor)kvp.Key).SetWidgets(WidgetFilter.Matching(Widgets, typeNames));
                            break;

                        case WidgetSpecificProps.SelectionGroup:
                            // The selection-group and radio-assignment combos are set only when
                            // Widgets has at least one element; with an empty selection their text
                            // is left as it was.
                            if (SeqUtil.Any<Widget>(Widgets))
                                ((ComboBoxChange)kvp.Key).Text = UniformValue("", WidgetsOfTypes(typeNames), w => w.SelectionGroup);
                            break;

                        case WidgetSpecificProps.AssignRadio:
                            if (SeqUtil.Any<Widget>(Widgets))
                                ((ComboBoxChange)kvp.Key).Text = UniformValue("", WidgetFilter.OfType<RadioButton>(Widgets, typeNames), r => r.AssignRadio);
                            break;

                        case WidgetSpecificProps.Tooltip:
                            ((TextEditor)kvp.Key).Text = UniformValue("", WidgetsOfTypes(typeNames), w => w.Tooltip);
                            break;

                        case WidgetSpecificProps.Hint:
                            ((TextEditor)kvp.Key).Text = UniformValue("", WidgetFilter.OfType<PlainTextObject>(Widgets, typeNames), t => t.Hint);
                            break;

                        case WidgetSpecificProps.MaxLength:
                            // int.MaxValue is the first argument and also the marker for an empty
                            // box. A result of 50 shows "50", while a result equal to int.MaxValue
                            // shows nothing.
                            int maxLength = UniformValue(int.MaxValue, WidgetFilter.OfType<TextBox>(Widgets, typeNames), t => t.MaxLength);
                            ((TextEditor)kvp.Key).Text = maxLength != int.MaxValue ? maxLength.ToString() : "";
                            break;

                        case WidgetSpecificProps.DPScrollBars:
                            ((ComboBoxChange)kvp.Key).SelectIndex(UniformValue(0, WidgetFilter.OfType<DynamicPanel>(Widgets, typeNames), p => (int)p.ScrollBars));
                            break;

                        case WidgetSpecificProps.InputType:
                            ((ComboBoxChange)kvp.Key).SelectIndex(UniformValue(0, WidgetFilter.OfType<TextBox>(Widgets, typeNames), t => (int)t.InputType));
                            break;

                        case WidgetSpecificProps.PinToBrowser:
                            UpdatePinToBrowser((TypeAheadComboBOX)kvp.Key, WidgetFilter.OfType<DynamicPanel>(Widgets, typeNames));
                            break;

                        case WidgetSpecificProps.ListItems:
                            // List items are written into the child at index 1 of this editor, not
                            // into the editor itself.
                            UpdateListItems((TypeAheadComboBOX)kvp.Key.Child(1), typeNames);
                            break;

                        case WidgetSpecificProps.SelectShape:
                            var shapePicker = (ShapePicker)kvp.Key;
                            UpdateShapeList(shapePicker.List(), typeNames);
                            break;

                        case WidgetSpecificProps.ShapeReferencePage:
                            var shapes = SeqUtil.ToList(WidgetFilter.OfType<VectorShape>(Widgets, typeNames));
                            // ReferenceTargetId is passed as a method group. When the result is
                            // not Guid.Empty, the name shown comes from the first shape in the
                            // list, which was materialised so it can be read twice.
                            var target = UniformValue(Guid.Empty, shapes, ReferenceTargetId);
                            ((TypeAheadComboBOX)kvp.Key).Text = target != Guid.Empty
                                ? SeqUtil.First(shapes).ReferencePageOrFolderName
                                : Localizer.Translate("");
                            break;

                        case WidgetSpecificProps.ImportImage:
                            IconImage importIcon;
                            // Whether the icon comes from ImageBox or VectorShape widgets depends
                            // on whether typeNames holds the EncodedStrings entry 17840.
                            if (typeNames.Contains(EncodedStrings.Get(17840)))
                                importIcon = UniformValue(IconImage.None, WidgetFilter.OfType<ImageBox>(Widgets, typeNames), i => i.ImportIcon);
                            else
                                importIcon = UniformValue(IconImage.None, WidgetFilter.OfType<VectorShape>(Widgets, typeNames), v => v.ImportIcon);
                            ((ImageEditor)kvp.Key).SetImage(importIcon);
                            break;

                        case WidgetSpecificProps.AssignSubmit:
                            // GetAttached is given WidgetPicker.None as its second argument, and
                            // the result is used below without a null check.
                            var picker = EditorExtensions.GetAttached<WidgetPicker>((ControlEditor)kvp.Key, WidgetPicker.None);
                            var candidates = SeqUtil.ToList(WidgetFilter.Matching(PageWidgets, typeNames));
                            // A widget is preselected only when exactly one page widget matches;
                            // zero or several candidates give a null selection, while every
                            // candidate is still listed.
                            Widget current = candidates.Count != 1 ? null : SeqUtil.First(candidates);
                            picker.SetSelection(current, DiagramEditor.Current());
                            var items = ListUtil.Map<PickerItem, Widget>(candidates, w => new PickerItem(w));
                            picker.SetItems(items);
                            break;

                        case WidgetSpecificProps.VectorOps:
                            // Vector operations are refreshed from the client and the full Widgets
                            // collection, without filtering by typeNames.
                            UpdateVectorOps(Client, Widgets);
                            break;

                        case WidgetSpecificProps.SvgToShapes:
                            var svgImages = SeqUtil.Where(WidgetFilter.OfType<ImageBox>(Widgets, typeNames), i => i.IsSvg);
                            // The SVG conversion editor is shown only while at least one matching
                            // ImageBox reports IsSvg, and is hidden otherwise.
                            kvp.Key.Visible = SeqUtil.Any(svgImages);
                            break;

                        case WidgetSpecificProps.TreeNodeGrid:
                            // The node list is materialised once because each of the five checks
                            // below takes the same nodes.
                            var nodes = SeqUtil.ToList(TreeNodesOfTypes(typeNames));
                            var tno = (TreeNodeOwner)kvp.Key;
                            // Children 3 to 7 of the tree node grid are enabled one by one from
                            // CanAddChild, CanRemove, CanIndent, CanOutdent and CanMove.
                            tno.Child(3).SetEnabled(CanAddChild(nodes));
                            tno.Child(4).SetEnabled(CanRemove(nodes));
                            tno.Child(5).SetEnabled(CanIndent(nodes));
                            tno.Child(6).SetEnabled(CanOutdent(nodes));
                            tno.Child(7).SetEnabled(CanMove(nodes));
                            break;

                        case WidgetSpecificProps.TreeNodeIcon:
                            ((ImageEditor)kvp.Key).SetImage(UniformValue(IconImage.None, WidgetFilter.OfType<TreeNodeObject>(Widgets, typeNames), n => n.Icon));
                            break;

                        case WidgetSpecificProps.ExpandCollapse:
                            var box = (ExpandCollapseEditor)kvp.Key;
                            var toggle = box.Toggle();
                            toggle.Selected = UniformValue(false, WidgetFilter.OfType<TreeNodeObject>(Widgets, typeNames), n => n.ShowExpandCollapseIcon);
                            // The icon panel is enabled only when the toggle just computed is
                            // selected, so the toggle must be set first.
                            box.IconPanel().SetEnabled(toggle.Selected);
                            // The first argument for each expand/collapse icon is loaded from the
                            // tree0 resources by ImageCache.Load on every refresh, whatever the
                            // selected nodes hold.
                            var collapsedIcon = UniformValue(ImageCache.Load(IconResources.tree0_collapsed, "", -1d, true), WidgetFilter.OfType<TreeNodeObject>(Widgets, typeNames), n => n.CollapsedIcon);
                            var expandedIcon = UniformValue(ImageCache.Load(IconResources.tree0_expanded, "", -1d, true), WidgetFilter.OfType<TreeNodeObject>(Widgets, typeNames), n => n.ExpandedIcon);
                            box.CollapsedButton().Icon().SetImage(collapsedIcon);
                            box.ExpandedButton().Icon().SetImage(expandedIcon);
                            break;

                        case WidgetSpecificProps.MenuPadding:
                            // 3 is the first argument for menu padding, and the double is shown
                            // through its default ToString formatting.
                            double padding = UniformValue(3d, WidgetFilter.OfType<MenuObject>(Widgets, typeNames), m => m.Padding);
                            ((ControlEditor)kvp.Key).Text = padding.ToString();
                            break;

                        case WidgetSpecificProps.MenuItemGrid:
                            // When SelectedCell returns null, the grid's tooltip is left as it
                            // was.
                            TableCell cell = SelectedCell(typeNames);
                            if (cell != null)
                            {
                                // Only the last child of the grid gets the new tooltip; its text
                                // key depends on whether the selected cell has a submenu, and
                                // UpdateToolTips is then called on PropertyEditor.
                                var last = SeqUtil.Last(kvp.Key.Children());
                                last.ToolTip = Localizer.Translate(cell.HasSubmenu ? EncodedStrings.Get(87506) : EncodedStrings.Get(87480));
                                PropertyEditor.UpdateToolTips();
                            }
                            break;
                    }
                }
            }
        }
        #endregion
    }
}
