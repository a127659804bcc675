/*
 * Refreshes the values shown by a set of cached editor controls so they match the widgets in
 * Widgets. UpdateEditors either hands the whole job to Client.Editor.QMnT, or collects the
 * distinct type names of the widgets and then walks every cached editor in dtjN inside one ItAe()
 * scope. Each editor is tied to a WidgetSpecificProps value and to the type names in Etjc, and
 * editors whose names fail the ST4G check against the collected list are left alone. Editors that
 * are Htz.utm check boxes get a bool from jtpL. The rest are cast to the concrete editor type each
 * case expects. The helpers at the end decide which tree-node grid controls are active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Controls;

namespace hGr
{
    public partial class jGI : global::MelsaVan.Models.Grid.GridTrackSizeList, ix7i.yx7y, Vp0.Gpt
    {
        /// <summary>
        /// forceUpdate only matters for the HasIxStyle editor, which is refreshed only when it is
        /// true; every other editor is refreshed on each call, and the flag has no effect when the
        /// XCQZ branch returns early.
        /// </summary>
        private void UpdateEditors(bool forceUpdate = false)
        {
            // When this check holds, Client's editor receives this object through QMnT, and none
            // of the cached editors below are touched.
            if (Client.XCQZ())
            {
                Client.Editor.QMnT(this);
                return;
            }
            // Holds the distinct ActualTypeName values in first-seen order; for widgets typed A,
            // B, A the list ends as A, B. With no widgets it stays empty, and that empty list is
            // what ST4G receives for each editor.
            List<string> list = new List<string>();
            foreach (YJv.oJ2 item in Widgets)
            {
                // List.Contains is a linear scan, so this loop costs about the number of widgets
                // times the number of distinct names; a repeated name is skipped rather than added
                // twice.
                if (list.Contains(item.ActualTypeName))
                {
                    continue;
                }
                list.Add(item.ActualTypeName);
            }
            // All editor updates run inside the single scope returned by ItAe(), and the using
            // block disposes it after the last editor, including when an update throws.
            using (ItAe())
            {
                // Each entry pairs an editor control with the property it shows; the value picks
                // the case below.
                foreach (KeyValuePair<GnV.JnP, WidgetSpecificProps> cachedEditor in dtjN)
                {
                    // These are the type names this editor applies to, and the same collection
                    // filters the widgets read in every case.
                    ICollection<string> typeNames = Etjc[cachedEditor.Key];
                    // An editor that fails the ST4G check against the collected names keeps
                    // whatever it showed before.
                    if (!Wgh.zgc.ST4G<string>(list, typeNames))
                    {
                        continue;
                    }
                    // Editors of type Htz.utm take the first switch. Any other editor becomes null
                    // here and goes to the second switch, so a property listed in only one switch
                    // does nothing for an editor of the other kind.
                    Htz.utm checkBox = (object)cachedEditor.Key as Htz.utm;
                    WidgetSpecificProps key = cachedEditor.Value;
                    if (checkBox != null)
                    {
                        // Each case gives jtpL false as the fallback, the matching widgets and a
                        // selector for one bool property, and stores the result in Selected.
                        switch (key)
                        {
                            case WidgetSpecificProps.Disable:
                                // dtpj(typeNames) supplies the widgets for properties every widget
                                // has, while the type-specific cases below filter Widgets with
                                // OfTypeName to the concrete class instead.
                                checkBox.Selected = jtpL<bool, YJv.oJ2>(false, dtpj(typeNames), (YJv.oJ2 widget) => widget.Disabled);
                                break;
                            case WidgetSpecificProps.Selected:
                                checkBox.Selected = jtpL<bool, YJv.oJ2>(false, dtpj(typeNames), (YJv.oJ2 widget) => widget.Selected);
                                break;
                            case WidgetSpecificProps.ErrorStyle:
                                checkBox.Selected = jtpL<bool, YJv.oJ2>(false, dtpj(typeNames), (YJv.oJ2 widget) => widget.Error);
                                break;
                            case WidgetSpecificProps.PreserveCorners:
                                // The checked state comes from the ImageBoxes that match
                                // typeNames. Whether the editor is active is decided by WTqi with
                                // CanPreserveCorners over every ImageBox in Widgets, not only the
                                // matching ones.
                                checkBox.Selected = jtpL<bool, ImageBox>(false, LJz.DiagramObjectExtensions.OfTypeName<ImageBox>(Widgets, typeNames), (ImageBox widget) => widget.PreserveCornersEnabled);
                                cachedEditor.Key.SetActive(Wgh.zgc.WTqi<ImageBox>(Widgets.OfType<ImageBox>(), (ImageBox widget) => widget.CanPreserveCorners));
                                break;
                            case WidgetSpecificProps.FitToContent:
                                checkBox.Selected = jtpL<bool, DynamicPanel>(false, LJz.DiagramObjectExtensions.OfTypeName<DynamicPanel>(Widgets, typeNames), (DynamicPanel widget) => widget.FitToContent);
                                break;
                            case WidgetSpecificProps.FitToImage:
                                checkBox.Selected = jtpL<bool, ImageBox>(false, LJz.DiagramObjectExtensions.OfTypeName<ImageBox>(Widgets, typeNames), (ImageBox widget) => widget.FitToImage);
                                break;
                            case WidgetSpecificProps.FitToHtmlContent:
                                // FitToHtmlContent reads the FitToContent property of Repeater
                                // widgets, whereas the FitToContent case reads it from
                                // DynamicPanel widgets.
                                checkBox.Selected = jtpL<bool, Repeater>(false, LJz.DiagramObjectExtensions.OfTypeName<Repeater>(Widgets, typeNames), (Repeater widget) => widget.FitToContent);
                                break;
                            case WidgetSpecificProps.Propagate:
                                // Each widget from dtpj is cast to IPropagates before Propagate is
                                // read.
                                checkBox.Selected = jtpL<bool, YJv.oJ2>(false, dtpj(typeNames), (YJv.oJ2 widget) => ((IPropagates)widget).Propagate);
                                break;
                            case WidgetSpecificProps.IsPercentWidth:
                                checkBox.Selected = jtpL<bool, DynamicPanel>(false, LJz.DiagramObjectExtensions.OfTypeName<DynamicPanel>(Widgets, typeNames), (DynamicPanel widget) => widget.IsPercentWidth);
                                break;
                            case WidgetSpecificProps.Readonly:
                                checkBox.Selected = jtpL<bool, PlainTextObject>(false, LJz.DiagramObjectExtensions.OfTypeName<PlainTextObject>(Widgets, typeNames), (PlainTextObject widget) => widget.ReadOnly);
                                break;
                            case WidgetSpecificProps.ShowTreeNodeIcon:
                                checkBox.Selected = jtpL<bool, TreeNodeObject>(false, LJz.DiagramObjectExtensions.OfTypeName<TreeNodeObject>(Widgets, typeNames), (TreeNodeObject widget) => widget.ShowIcon);
                                break;
                            case WidgetSpecificProps.IsolateRadioButtons:
                                // When typeNames contains the name returned by bJku(16426),
                                // Repeater widgets supply the value; otherwise
                                // ReferenceDiagramObject widgets do. The next case picks its
                                // source by the same test.
                                checkBox.Selected = typeNames.Contains(wxDc.FxDB.bJku(16426))
                                    ? jtpL<bool, Repeater>(false, LJz.DiagramObjectExtensions.OfTypeName<Repeater>(Widgets, typeNames), (Repeater widget) => widget.IsolateRadioGroups)
                                    : jtpL<bool, ReferenceDiagramObject>(false, LJz.DiagramObjectExtensions.OfTypeName<ReferenceDiagramObject>(Widgets, typeNames), (ReferenceDiagramObject widget) => widget.IsolateRadioGroups);
                                break;
                            case WidgetSpecificProps.IsolateSelectionButtons:
                                checkBox.Selected = typeNames.Contains(wxDc.FxDB.bJku(16426))
                                    ? jtpL<bool, Repeater>(false, LJz.DiagramObjectExtensions.OfTypeName<Repeater>(Widgets, typeNames), (Repeater widget) => widget.IsolateSelectionGroups)
                                    : jtpL<bool, ReferenceDiagramObject>(false, LJz.DiagramObjectExtensions.OfTypeName<ReferenceDiagramObject>(Widgets, typeNames), (ReferenceDiagramObject widget) => widget.IsolateSelectionGroups);
                                break;
                            case WidgetSpecificProps.AutoFitWidth:
                                // AutoFitWidth and AutoFitHeight read separate properties from the
                                // same set of matching VectorShapes.
                                checkBox.Selected = jtpL<bool, VectorShape>(false, LJz.DiagramObjectExtensions.OfTypeName<VectorShape>(Widgets, typeNames), (VectorShape widget) => widget.AutoFitWidth);
                                break;
                            case WidgetSpecificProps.AutoFitHeight:
                                checkBox.Selected = jtpL<bool, VectorShape>(false, LJz.DiagramObjectExtensions.OfTypeName<VectorShape>(Widgets, typeNames), (VectorShape widget) => widget.AutoFitHeight);
                                break;
                            case WidgetSpecificProps.AutoUpdate:
                                checkBox.Selected = jtpL<bool, Screenshot>(false, LJz.DiagramObjectExtensions.OfTypeName<Screenshot>(Widgets, typeNames), (Screenshot widget) => widget.AutoUpdate);
                                break;
                        }
                    }
                    else
                    {
                        // Editors here go through a direct cast to the type each case expects, so
                        // the editor stored for a property must be of that type, or the cast
                        // throws InvalidCastException.
                        switch (key)
                        {
                            case WidgetSpecificProps.AssignRadio:
                                // With no widgets at all the assignment is skipped and the text
                                // keeps its previous value; SelectionGroup below uses the same
                                // guard.
                                if (Widgets.Any())
                                {
                                    Qf6.QfZ obj = (Qf6.QfZ)(object)cachedEditor.Key;
                                    obj.Text = jtpL<string, RadioButton>("", LJz.DiagramObjectExtensions.OfTypeName<RadioButton>(Widgets, typeNames), (RadioButton radioButton) => radioButton.RadioGroup);
                                }
                                break;
                            case WidgetSpecificProps.MenuPadding:
                                {
                                    Eff.wfO obj = (Eff.wfO)(object)cachedEditor.Key;
                                    // 3.0 is the fallback handed to jtpL. The number is shown with
                                    // double.ToString(), which formats with the current culture.
                                    double padding = jtpL<double, MenuObject>(3.0, LJz.DiagramObjectExtensions.OfTypeName<MenuObject>(Widgets, typeNames), (MenuObject widget) => widget.MenuPadding);
                                    obj.Text = padding.ToString();
                                    break;
                                }
                            case WidgetSpecificProps.MenuItemGrid:
                                {
                                    TableCell cell = stX5(typeNames);
                                    if (cell != null)
                                    {
                                        // Only the last sub-editor's tooltip changes. Which text
                                        // it shows depends on whether the cell has a submenu. Reshow
                                        // is called afterwards, and only when a cell was found.
                                        GnV.JnP lastEditor = cachedEditor.Key.rs7e().Last();
                                        lastEditor.ToolTip = hVv.VV2.DT1g(cell.HasSubmenu ? wxDc.FxDB.bJku(87894) : wxDc.FxDB.bJku(87868));
                                        GnV.JnP.Reshow();
                                    }
                                    break;
                                }
                            case WidgetSpecificProps.Hint:
                                {
                                    P0y.H0b obj = (P0y.H0b)(object)cachedEditor.Key;
                                    obj.Text = jtpL<string, PlainTextObject>("", LJz.DiagramObjectExtensions.OfTypeName<PlainTextObject>(Widgets, typeNames), (PlainTextObject widget) => widget.PlaceholderText);
                                    break;
                                }
                            case WidgetSpecificProps.ListItems:
                                // ntXZ receives control 1 of the editor, cast to V0H.TextLabel,
                                // together with the type names.
                                ntXZ((V0H.TextLabel)(object)cachedEditor.Key.GetControl(1), typeNames);
                                break;
                            case WidgetSpecificProps.VectorOps:
                                // gtAc is given Client and all of Widgets, so typeNames plays no
                                // part in this case.
                                gtAc(Client, Widgets);
                                break;
                            case WidgetSpecificProps.SvgToShapes:
                                {
                                    IEnumerable<ImageBox> svgImages = LJz.DiagramObjectExtensions.OfTypeName<ImageBox>(Widgets, typeNames).Where((ImageBox widget) => widget.IsSvg);
                                    // The editor is shown only when at least one matching ImageBox
                                    // is an SVG, and it is hidden when no ImageBox matches.
                                    cachedEditor.Key.Visible = svgImages.Any();
                                    break;
                                }
                            case WidgetSpecificProps.HasIxStyle:
                                // Without forceUpdate this editor is not refreshed at all, even
                                // when the selection has changed.
                                if (forceUpdate)
                                {
                                    ((YGy.wGb)(object)cachedEditor.Key).ytrF(LJz.DiagramObjectExtensions.OfTypeName(Widgets, typeNames));
                                }
                                break;
                            case WidgetSpecificProps.ExpandCollapse:
                                {
                                    KDu kDu = (KDu)(object)cachedEditor.Key;
                                    // The check box is set first because the SetActive call on the
                                    // next line reads its Selected value; the other control is
                                    // active only while the box is checked.
                                    Htz.utm utm = kDu.KyV2();
                                    utm.Selected = jtpL<bool, TreeNodeObject>(false, LJz.DiagramObjectExtensions.OfTypeName<TreeNodeObject>(Widgets, typeNames), (TreeNodeObject widget) => widget.RootShowPlusMinus);
                                    kDu.pyVF().SetActive(utm.Selected);
                                    // Default collapsed and expanded images are built with LvCe
                                    // and serve as the jtpL fallbacks for RootPlusImage and
                                    // RootMinusImage. The resulting images are then handed to csmg
                                    // on two sub-editors.
                                    BmV.ImageAsset p = lvt.gvv.LvCe(uvO.Hv0.tree0_collapsed, "", -1.0, true);
                                    BmV.ImageAsset collapsedImage = jtpL<BmV.ImageAsset, TreeNodeObject>(p, LJz.DiagramObjectExtensions.OfTypeName<TreeNodeObject>(Widgets, typeNames), (TreeNodeObject widget) => widget.RootPlusImage);
                                    BmV.ImageAsset p2 = lvt.gvv.LvCe(uvO.Hv0.tree0_expanded, "", -1.0, true);
                                    BmV.ImageAsset expandedImage = jtpL<BmV.ImageAsset, TreeNodeObject>(p2, LJz.DiagramObjectExtensions.OfTypeName<TreeNodeObject>(Widgets, typeNames), (TreeNodeObject widget) => widget.RootMinusImage);
                                    kDu.EyV9().SyVk().csmg(collapsedImage);
                                    kDu.yyV8().SyVk().csmg(expandedImage);
                                    break;
                                }
                            case WidgetSpecificProps.TreeNodeIcon:
                                {
                                    y0m.v0w obj = (y0m.v0w)(object)cachedEditor.Key;
                                    // BmV.ImageAsset.Empty is the fallback passed to jtpL for the
                                    // icon image of the matching tree nodes.
                                    obj.csmg(jtpL<BmV.ImageAsset, TreeNodeObject>(BmV.ImageAsset.Empty, LJz.DiagramObjectExtensions.OfTypeName<TreeNodeObject>(Widgets, typeNames), (TreeNodeObject widget) => widget.IconImageBox.Image));
                                    break;
                                }
                            case WidgetSpecificProps.TreeNodeGrid:
                                {
                                    // ToList materializes the matching nodes once, so all five
                                    // helpers index and scan the same list; they take IList
                                    // because they read nodes[0].
                                    List<TreeNodeObject> treeNodes = otAs(typeNames).ToList();
                                    VnM.jni grid = (VnM.jni)(object)cachedEditor.Key;
                                    // Controls 3 to 7 are switched on by etA4, TtAx, XtAg, btA3
                                    // and CtAQ, in that order, and a false result leaves the
                                    // control inactive.
                                    grid.GetControl(3).SetActive(etA4(treeNodes));
                                    grid.GetControl(4).SetActive(TtAx(treeNodes));
                                    grid.GetControl(5).SetActive(XtAg(treeNodes));
                                    grid.GetControl(6).SetActive(btA3(treeNodes));
                                    grid.GetControl(7).SetActive(CtAQ(treeNodes));
                                    break;
                                }
                            case WidgetSpecificProps.AssignSubmit:
                                {
                                    // AsF1 turns the Eff.wfO editor into a Fyd.hyx, with
                                    // Fyd.hyx.iMCE as its second argument.
                                    Fyd.hyx submitEditor = fnN.xn3.AsF1<Fyd.hyx>((Eff.wfO)(object)cachedEditor.Key, Fyd.hyx.iMCE);
                                    // Submit targets are gathered from expandedWidgets, not from Widgets, so
                                    // this editor can differ from the others for the same
                                    // selection.
                                    List<YJv.oJ2> targets = LJz.DiagramObjectExtensions.OfTypeName(expandedWidgets, typeNames).ToList();
                                    // A target is passed to iMZY only when exactly one widget
                                    // matches; with zero or two targets it gets null.
                                    YJv.oJ2 singleTarget = (targets.Count == 1) ? targets.First() : null;
                                    submitEditor.iMZY(singleTarget, DiagramEditor.hMp6());
                                    // The submit button comes from JvTV over all targets, with
                                    // SubmitButton as the selector.
                                    CF6.oFZ submitTarget = pEW.uED.JvTV<CF6.oFZ, YJv.oJ2>(targets, (YJv.oJ2 widget) => widget.SubmitButton);
                                    submitEditor.wMZe(submitTarget);
                                    break;
                                }
                            case WidgetSpecificProps.InputType:
                                {
                                    Qf6.QfZ obj = (Qf6.QfZ)(object)cachedEditor.Key;
                                    // The TextBox Type value is cast to int, with 0 as the
                                    // fallback, and passed to Fsku; DPScrollBars does the same
                                    // with Scrollbars.
                                    obj.Fsku(jtpL<int, TextBox>(0, LJz.DiagramObjectExtensions.OfTypeName<TextBox>(Widgets, typeNames), (TextBox textBox) => (int)textBox.Type));
                                    break;
                                }
                            case WidgetSpecificProps.MaxLength:
                                {
                                    P0y.H0b obj2 = (P0y.H0b)(object)cachedEditor.Key;
                                    // int.MaxValue is the fallback and is shown as empty text. A
                                    // maximum length of 50 shows as "50", while a widget whose
                                    // MaxLength is itself int.MaxValue also shows empty text.
                                    int num2 = jtpL<int, TextBox>(int.MaxValue, LJz.DiagramObjectExtensions.OfTypeName<TextBox>(Widgets, typeNames), (TextBox textBox) => textBox.MaxLength);
                                    obj2.Text = ((num2 == int.MaxValue) ? "" : num2.ToString());
                                    break;
                                }
                            case WidgetSpecificProps.DPScrollBars:
                                {
                                    Qf6.QfZ obj = (Qf6.QfZ)(object)cachedEditor.Key;
                                    obj.Fsku(jtpL<int, DynamicPanel>(0, LJz.DiagramObjectExtensions.OfTypeName<DynamicPanel>(Widgets, typeNames), (DynamicPanel widget) => (int)widget.Scrollbars));
                                    break;
                                }
                            case WidgetSpecificProps.PinToBrowser:
                                // EtAC receives the editor as V0H.TextLabel and the DynamicPanels
                                // that match typeNames.
                                EtAC((V0H.TextLabel)(object)cachedEditor.Key, LJz.DiagramObjectExtensions.OfTypeName<DynamicPanel>(Widgets, typeNames));
                                break;
                            case WidgetSpecificProps.SelectShape:
                                {
                                    CDa shapeEditor = (CDa)(object)cachedEditor.Key;
                                    // MtXb gets the control returned by DyVU on the shape editor
                                    // plus the type names.
                                    MtXb(shapeEditor.DyVU(), typeNames);
                                    break;
                                }
                            case WidgetSpecificProps.ShapeReferencePage:
                                {
                                    List<VectorShape> vectorShapes = LJz.DiagramObjectExtensions.OfTypeName<VectorShape>(Widgets, typeNames).ToList();
                                    // DtAS is the selector for each shape's host id, with
                                    // Guid.Empty as the fallback.
                                    Guid hostId = jtpL<Guid, VectorShape>(Guid.Empty, vectorShapes, DtAS);
                                    V0H.TextLabel editor = (V0H.TextLabel)(object)cachedEditor.Key;
                                    // Guid.Empty yields the DT1g text of an empty string. Any
                                    // other id shows the ReferencePageOrFolderName of the first
                                    // matching shape only, not of each shape.
                                    editor.Text = ((hostId == Guid.Empty) ? hVv.VV2.DT1g("") : vectorShapes.First().ReferencePageOrFolderName);
                                    break;
                                }
                            case WidgetSpecificProps.ImportImage:
                                {
                                    y0m.v0w obj = (y0m.v0w)(object)cachedEditor.Key;
                                    // ImageBox images are shown when typeNames contains this name;
                                    // otherwise VectorShape images are. Both use BmV.ImageAsset.isLd as
                                    // the fallback.
                                    BmV.ImageAsset image = typeNames.Contains(wxDc.FxDB.bJku(17840))
                                        ? jtpL<BmV.ImageAsset, ImageBox>(BmV.ImageAsset.Empty, LJz.DiagramObjectExtensions.OfTypeName<ImageBox>(Widgets, typeNames), (ImageBox widget) => widget.Image)
                                        : jtpL<BmV.ImageAsset, VectorShape>(BmV.ImageAsset.Empty, LJz.DiagramObjectExtensions.OfTypeName<VectorShape>(Widgets, typeNames), (VectorShape widget) => widget.Image);
                                    obj.csmg(image);
                                    break;
                                }
                            case WidgetSpecificProps.Tooltip:
                                {
                                    P0y.H0b obj5 = (P0y.H0b)(object)cachedEditor.Key;
                                    // Tooltip and SelectionGroup read their text from the widgets
                                    // dtpj returns, with an empty string as the fallback.
                                    obj5.Text = jtpL<string, YJv.oJ2>("", dtpj(typeNames), (YJv.oJ2 widget) => widget.ToolTip);
                                    break;
                                }
                            case WidgetSpecificProps.SelectionGroup:
                                if (Widgets.Any())
                                {
                                    Qf6.QfZ obj = (Qf6.QfZ)(object)cachedEditor.Key;
                                    obj.Text = jtpL<string, YJv.oJ2>("", dtpj(typeNames), (YJv.oJ2 widget) => widget.SelectedStyleGroup);
                                }
                                break;
                        }
                    }
                }
            }
        }

        // The tree-node and table-cell helpers below follow the readable twin
        // (WidgetSpecificControlFactory.EventPattern.cs: GetTreeNodes, GetOnlyTableCell,
        // CanDeleteAll, CanMoveUp, CanMoveDown, CanIndent); CtAQ (CanOutdent) is in
        // MelsaVan.Main-CoreAdapter.cs.
        private IEnumerable<TreeNodeObject> otAs(ICollection<string> typeNames)
        {
            // The matching tree nodes come back without a list, so TreeNodeGrid calls ToList
            // before the helpers index them.
            return LJz.DiagramObjectExtensions.OfTypeName<TreeNodeObject>(Widgets, typeNames);
        }

        /// <summary>The only table cell of the paths, or null when there is none or several.</summary>
        private TableCell stX5(ICollection<string> typeNames)
        {
            // ToList lets the count be checked before the single cell is returned. For a selection
            // of two cells the result is null, and MenuItemGrid then leaves its tooltip unchanged.
            List<TableCell> cells = LJz.DiagramObjectExtensions.OfTypeName<TableCell>(Widgets, typeNames).ToList();
            return (cells.Count == 1) ? cells[0] : null;
        }

        /// <summary>A first node with no parent is the tree root, which cannot be deleted.</summary>
        private static bool etA4(IList<TreeNodeObject> nodes)
        {
            // PTqx guards the list before nodes[0] is read, and only the first node's parent is
            // checked, so later nodes do not affect the result.
            return Wgh.zgc.PTqx<TreeNodeObject>(nodes) && nodes[0].ParentNode != null;
        }

        /// <summary>Every node needs a sibling before it, or none moves.</summary>
        private static bool TtAx(IList<TreeNodeObject> nodes)
        {
            // A single node whose SiblingBefore is null makes the whole result false, whatever the
            // other nodes have.
            return Wgh.zgc.PTqx<TreeNodeObject>(nodes) && Wgh.zgc.All<TreeNodeObject>(nodes, (TreeNodeObject node) => node.SiblingBefore != null);
        }

        /// <summary>No node may be the last child of the first node's parent.</summary>
        private static bool XtAg(IList<TreeNodeObject> nodes)
        {
            if (!Wgh.zgc.PTqx<TreeNodeObject>(nodes))
                return false;
            // The last index comes from the first node's parent only. With four children it is 3,
            // so any node whose IndexInParent is 3 turns the result false, even when that node
            // sits under a different parent.
            int last = nodes[0].ParentNode.NumberChildren - 1;
            return Wgh.zgc.All<TreeNodeObject>(nodes, (TreeNodeObject node) => node.IndexInParent() != last);
        }

        /// <summary>The node with the smallest index in its parent needs a sibling before it.</summary>
        private static bool btA3(IList<TreeNodeObject> nodes)
        {
            if (!Wgh.zgc.PTqx<TreeNodeObject>(nodes))
                return false;
            // The lambda keeps whichever of two nodes has the smaller IndexInParent, and nodes[0]
            // is the seed handed to OT4v. For indexes 2, 0, 1 it keeps the node at 0, and on equal
            // indexes the earlier node stays because the test is strict.
            return Wgh.zgc.OT4v<TreeNodeObject, TreeNodeObject>(nodes, nodes[0], (TreeNodeObject top, TreeNodeObject cur) => cur.IndexInParent() < top.IndexInParent() ? cur : top).SiblingBefore != null;
        }
    }
}
