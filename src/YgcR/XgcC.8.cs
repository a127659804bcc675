/*
 * Refreshes the grid definition's property editors so they match the current widget selection.
 * When Client.hLeL() is true, the work goes to Client.Editor.BcAU and nothing else runs. Otherwise
 * the distinct ActualTypeName values of Widgets are gathered, and each editor in lg1A is tested
 * against the type-name collection that Jg1O holds for it, so editors that fail the list.CVRM test
 * are skipped. Editors that implement IUwm get their Selected state from sgVM over a filtered
 * widget set. The rest are cast to their concrete control type and given text, images, indices or
 * visibility according to the WidgetSpecificProps value paired with them, all inside the scope
 * returned by TgyU().
 */
using System;
using System.Collections.Generic;

using Quaratia;
using Quaratia.Annotations;
using Quaratia.CodeConverter;
using Quaratia.CodeConverter.Language;
using Quaratia.CodeConverter.Language.CodeDom;
using Quaratia.Composition;
using Quaratia.Composition.ControlsSpec;
using Quaratia.Composition.ValueProviders;
using Quaratia.Data;
using Quaratia.Diagram.DBGen;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Net;
using Quaratia.Platform;
using Quaratia.Platform.Cef.Geometry;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Controls.MenuBehavior.JustInTimeLoading;
using Quaratia.Platform.Core.MediaSmarts;
using Quaratia.Platform.Core.ShapesDb;
using Quaratia.Platform.Gdiplus;
using Quaratia.Platform.Gdiplus.Geometry;
using Quaratia.Platform.Gdiplus.Geometry.CanvasConversion;
using Quaratia.Reports;
using Quaratia.Serialization;
using Quaratia.Validation;
using Quaratia.Values;
using Quaratia.Values.ValueConversions;

using static eVaz.mVap;
using FI6j = eI6b.FI6j;
using FOWa = SOWk.CacheableImageSource;
using GIpK = eIpl.DiagramObjectExtensions;
using h1fO = u1fA.h1fO;
using HU1M = pU1q.HU1M;
using IUwm = HUwh.IUwm;

namespace YgcR {
    public partial class XgcC : WUWq.GridDefinition, RAki.OAkb, iVn9.sVns {
        
        /// <summary>
        /// forceUpdate only affects the HasIxStyle editor, which is refreshed only when it is true;
        /// every other editor is refreshed on each call that gets past the first check.
        /// </summary>
        private void UpdateEditors(bool forceUpdate = false) {
            // When this holds, Client.Editor.BcAU receives this grid and none of the editors below
            // is touched.
            if (Client.hLeL()) {
                Client.Editor.BcAU(this);
                return;
            }
            // Distinct type names of the current widgets: the Contains check keeps duplicates out,
            // so three widgets of the same type add one entry, and an empty Widgets gives an empty
            // list.
            List<string> list = new List<string>();
            foreach (FI6j w in Widgets) {
                if (!list.Contains(w.ActualTypeName)) {
                    list.Add(w.ActualTypeName);
                }
            }
            // Every editor update below runs inside the disposable returned by TgyU(), and the
            // using block disposes it even if an update throws.
            using (TgyU()) {
                // lg1A pairs each editor control with the property it shows; Jg1O is read by
                // indexer without a check, so it must hold an entry for every key in lg1A.
                foreach (KeyValuePair<XOFN.YOFg, WidgetSpecificProps> entry in lg1A) {
                    ICollection<string> collection = Jg1O[entry.Key];
                    // An editor whose type-name collection fails the CVRM test against the
                    // selected types keeps its previous state and is not reset.
                    if (!list.CVRM(collection)) {
                        continue;
                    }
                    // IUwm editors are handled by the first switch and then skip the second one.
                    // Every other key falls through to casts, so its concrete type must match the
                    // type its case casts to, or an InvalidCastException follows.
                    IUwm uwm = entry.Key as IUwm;
                    if (uwm != null) {
                        // Each case calls sgVM with false as the fallback, a widget set and a
                        // selector for one boolean. egVO narrows the set for properties every
                        // widget has; GIpK.SelectionFilter<T> narrows it to the one widget kind
                        // that has the property.
                        switch (entry.Value) {
                        case WidgetSpecificProps.Disable:
                            uwm.Selected = sgVM(false, egVO(collection), (FI6j q) => q.Disabled);
                            break;
                        case WidgetSpecificProps.Selected:
                            uwm.Selected = sgVM(false, egVO(collection), (FI6j q) => q.Selected);
                            break;
                        case WidgetSpecificProps.ErrorStyle:
                            uwm.Selected = sgVM(false, egVO(collection), (FI6j q) => q.ErrorStyle);
                            break;
                        case WidgetSpecificProps.PreserveCorners:
                            uwm.Selected = sgVM(false, GIpK.SelectionFilter<ImageBox>(Widgets, collection), (ImageBox q) => q.PreserveCorners);
                            // Besides the checked state, the editor's nO94 flag is set from AV7e
                            // over every ImageBox in Widgets, not only those that pass the
                            // collection filter.
                            entry.Key.nO94(Widgets.qVk1<ImageBox>().AV7e((ImageBox q) => q.PreserveCorners));
                            break;
                        case WidgetSpecificProps.FitToImage:
                            uwm.Selected = sgVM(false, GIpK.SelectionFilter<ImageBox>(Widgets, collection), (ImageBox q) => q.FitToImage);
                            break;
                        case WidgetSpecificProps.FitToContent:
                            uwm.Selected = sgVM(false, GIpK.SelectionFilter<DynamicPanel>(Widgets, collection), (DynamicPanel q) => q.FitToContent);
                            break;
                        case WidgetSpecificProps.FitToHtmlContent:
                            uwm.Selected = sgVM(false, GIpK.SelectionFilter<Repeater>(Widgets, collection), (Repeater q) => q.FitToContent);
                            break;
                        case WidgetSpecificProps.Propagate:
                            uwm.Selected = sgVM(false, egVO(collection), (FI6j q) => q.Propagate);
                            break;
                        case WidgetSpecificProps.IsPercentWidth:
                            uwm.Selected = sgVM(false, GIpK.SelectionFilter<DynamicPanel>(Widgets, collection), (DynamicPanel q) => q.IsPercentWidth);
                            break;
                        case WidgetSpecificProps.Readonly:
                            uwm.Selected = sgVM(false, GIpK.SelectionFilter<PlainTextObject>(Widgets, collection), (PlainTextObject q) => q.Readonly);
                            break;
                        case WidgetSpecificProps.ShowTreeNodeIcon:
                            uwm.Selected = sgVM(false, GIpK.SelectionFilter<TreeNodeObject>(Widgets, collection), (TreeNodeObject q) => q.ShowIcon);
                            break;
                        case WidgetSpecificProps.IsolateRadioButtons:
                            // One editor serves two widget kinds. When collection contains the
                            // string from ULf1(15480), the Repeater flag is read; otherwise the
                            // ReferenceDiagramObject flag is read.
                            uwm.Selected = collection.Contains(lLQ0.ELQe.ULf1(15480))
                                ? sgVM(false, GIpK.SelectionFilter<Repeater>(Widgets, collection), (Repeater q) => q.IsolateRadioGroups)
                                : sgVM(false, GIpK.SelectionFilter<ReferenceDiagramObject>(Widgets, collection), (ReferenceDiagramObject q) => q.HasIxIsolateGroup);
                            break;
                        case WidgetSpecificProps.IsolateSelectionButtons:
                            // Same branching as the radio-group case, applied to the
                            // selection-group flags.
                            uwm.Selected = collection.Contains(lLQ0.ELQe.ULf1(15480))
                                ? sgVM(false, GIpK.SelectionFilter<Repeater>(Widgets, collection), (Repeater q) => q.IsolateSelectionGroups)
                                : sgVM(false, GIpK.SelectionFilter<ReferenceDiagramObject>(Widgets, collection), (ReferenceDiagramObject q) => q.HasIxIsolateSelection);
                            break;
                        case WidgetSpecificProps.AutoFitWidth:
                            uwm.Selected = sgVM(false, GIpK.SelectionFilter<VectorShape>(Widgets, collection), (VectorShape q) => q.AutoFitWidth);
                            break;
                        case WidgetSpecificProps.AutoFitHeight:
                            uwm.Selected = sgVM(false, GIpK.SelectionFilter<VectorShape>(Widgets, collection), (VectorShape q) => q.AutoFitHeight);
                            break;
                        case WidgetSpecificProps.AutoUpdate:
                            uwm.Selected = sgVM(false, GIpK.SelectionFilter<Screenshot>(Widgets, collection), (Screenshot q) => q.AutoUpdate);
                            break;
                        }
                        // Skips the second switch, so an IUwm key whose property has no case above
                        // is left unchanged.
                        continue;
                    }
                    switch (entry.Value) {
                    case WidgetSpecificProps.SelectionGroup:
                        // The selection-group combo is filled only when Widgets passes yV7Q();
                        // otherwise its text keeps the previous value.
                        if (Widgets.yV7Q()) {
                            Quaratia.Components.ComboBox box = (Quaratia.Components.ComboBox)entry.Key;
                            box.Text = sgVM("", egVO(collection), (FI6j q) => q.SelectionGroupName);
                        }
                        break;
                    case WidgetSpecificProps.AssignRadio:
                        if (Widgets.yV7Q()) {
                            Quaratia.Components.ComboBox box = (Quaratia.Components.ComboBox)entry.Key;
                            box.Text = sgVM("", GIpK.SelectionFilter<RadioButton>(Widgets, collection), (RadioButton q) => q.IxAssignRadioButtonFsmState);
                        }
                        break;
                    // The Scrollbars enum is cast to int, with 0 as the fallback, and the number
                    // is passed to the combo's MOrh.
                    case WidgetSpecificProps.DPScrollBars:
                        ((Quaratia.Components.ComboBox)entry.Key).MOrh(sgVM(0, GIpK.SelectionFilter<DynamicPanel>(Widgets, collection), (DynamicPanel q) => (int)q.Scrollbars));
                        break;
                    // Same integer pattern as the scrollbars combo, reading the TextBox InputType
                    // enum.
                    case WidgetSpecificProps.InputType:
                        ((Quaratia.Components.ComboBox)entry.Key).MOrh(sgVM(0, GIpK.SelectionFilter<TextBox>(Widgets, collection), (TextBox q) => (int)q.InputType));
                        break;
                    case WidgetSpecificProps.Tooltip: {
                            KUQl.PUQK textField = (KUQl.PUQK)entry.Key;
                            textField.Text = sgVM("", egVO(collection), (FI6j q) => q.Tooltip);
                            break;
                        }
                    case WidgetSpecificProps.MaxLength: {
                            KUQl.PUQK textField = (KUQl.PUQK)entry.Key;
                            // int.MaxValue is the fallback and is shown as an empty box. For
                            // example, 255 shows "255", while int.MaxValue shows "", and so does a
                            // TextBox whose MaxLength is set to int.MaxValue.
                            int num = sgVM(int.MaxValue, GIpK.SelectionFilter<TextBox>(Widgets, collection), (TextBox q) => q.MaxLength);
                            textField.Text = ((num != int.MaxValue) ? num.ToString() : "");
                            break;
                        }
                    case WidgetSpecificProps.PinToBrowser:
                        // Pin-to-browser editing is passed to kgI8 with the DynamicPanel subset of
                        // the selection.
                        kgI8((nUd5.yUdP)entry.Key, GIpK.SelectionFilter<DynamicPanel>(Widgets, collection));
                        break;
                    case WidgetSpecificProps.AssignSubmit: {
                            // The submit editor is read from the key with GetValue using
                            // wNRh.VNRm.mN6j. The widgets for this case come from Cgy2, not from
                            // Widgets.
                            wNRh.VNRm submitEditor = global::Prototype.Library.Core.ControlExtensions.GetValue<wNRh.VNRm>((oOIL.zOIq)entry.Key, wNRh.VNRm.mN6j);
                            List<FI6j> list2 = GIpK.SelectionFilter(Cgy2, collection).lVD1();
                            // XNRu receives a widget only when exactly one passes the filter; zero
                            // or two or more matches pass null.
                            submitEditor.XNRu((list2.Count != 1) ? null : list2.First(), DiagramEditor.kc9V());
                            submitEditor.mNRe(h1fO.X1fM(list2, (FI6j p) => p.IxAssignSubmitButton));
                            break;
                        }
                    case WidgetSpecificProps.ImportImage: {
                            BUaS.PUaZ imageEditor = (BUaS.PUaZ)entry.Key;
                            // If collection contains the ULf1(16894) string, the image comes from
                            // each ImageBox's FileBytes; otherwise it comes from each
                            // VectorShape's GetObjectImage(). Both are wrapped by fYxh.vYJf.bYBF,
                            // with FOWa.Empty as the fallback.
                            imageEditor.aUk9(!collection.Contains(lLQ0.ELQe.ULf1(16894)) ? sgVM(FOWa.Empty, GIpK.SelectionFilter<VectorShape>(Widgets, collection), (VectorShape q) => fYxh.vYJf.bYBF(q.GetObjectImage())) : sgVM(FOWa.Empty, GIpK.SelectionFilter<ImageBox>(Widgets, collection), (ImageBox q) => fYxh.vYJf.bYBF(q.FileBytes)));
                            break;
                        }
                    case WidgetSpecificProps.SvgToShapes:
                        // Visibility comes from yV7Q over the ImageBoxes whose image source kind
                        // is FileData or WidgetImageSource.
                        entry.Key.Visible = GIpK.SelectionFilter<ImageBox>(Widgets, collection).CVkx(delegate (ImageBox q) {
                            KindOfImageSource kindOfImageSource = q.GetKindOfImageSource();
                            return kindOfImageSource == KindOfImageSource.FileData || kindOfImageSource == KindOfImageSource.WidgetImageSource;
                        }).yV7Q();
                        break;
                    case WidgetSpecificProps.ExpandCollapse: {
                            rVUL expandCollapse = (rVUL)entry.Key;
                            IUwm selected = expandCollapse.IVUY();
                            // The checked state follows IsExpanded and is then copied into nO94 on
                            // the tVUi() part.
                            selected.Selected = sgVM(false, GIpK.SelectionFilter<TreeNodeObject>(Widgets, collection), (TreeNodeObject q) => q.IsExpanded);
                            expandCollapse.tVUi().nO94(selected.Selected);
                            // In each of the two image calls, the selector ignores its argument
                            // and returns a fixed image. The first call pairs a collapsed fallback
                            // with an expanded selector, and the second pairs them the other way
                            // round.
                            SOWk.CacheableImageSource nO = sgVM(VUyP.qUy6.YUyp(HU1M.tree0_collapsed), GIpK.SelectionFilter<TreeNodeObject>(Widgets, collection), (TreeNodeObject q) => aOGX.PUaZ(VUyP.qUy6.YUyp(HU1M.tree0_expanded)));
                            SOWk.CacheableImageSource nO2 = sgVM(VUyP.qUy6.YUyp(HU1M.tree0_expanded), GIpK.SelectionFilter<TreeNodeObject>(Widgets, collection), (TreeNodeObject q) => aOGX.PUaZ(VUyP.qUy6.YUyp(HU1M.tree0_collapsed)));
                            expandCollapse.AVUj().xVUr().aUk9(nO);
                            expandCollapse.vVUH().xVUr().aUk9(nO2);
                            break;
                        }
                    case WidgetSpecificProps.ListItems:
                        // List items go to egV4, which receives child 1 of the key through
                        // mOFa(1), cast to the text-field type.
                        egV4((nUd5.yUdP)entry.Key.mOFa(1), collection);
                        break;
                    case WidgetSpecificProps.MenuPadding:
                        ((oOIL.zOIq)entry.Key).Text = sgVM(3.0, GIpK.SelectionFilter<MenuObject>(Widgets, collection), (MenuObject q) => q.MenuPadding).ToString();
                        break;
                    case WidgetSpecificProps.TreeNodeIcon: {
                            BUaS.PUaZ imageEditor = (BUaS.PUaZ)entry.Key;
                            SOWk.CacheableImageSource fOWa = SOWk.CacheableImageSource.Empty;
                            imageEditor.aUk9(sgVM(fOWa, GIpK.SelectionFilter<TreeNodeObject>(Widgets, collection), (TreeNodeObject q) => q.IconImage));
                            break;
                        }
                    case WidgetSpecificProps.TreeNodeGrid: {
                            // sgIh selects the tree nodes, and lVD1 yields a List, so the five
                            // helpers below all receive the same list instance.
                            List<TreeNodeObject> list3 = sgIh(collection).lVD1();
                            hOM0.wOMe hOM = (hOM0.wOMe)entry.Key;
                            // Children 3 to 7 of the grid get the results of WgI0, VgIZ, KgIK,
                            // xgIk and OgIC in that order, so these indices must match the grid's
                            // layout.
                            hOM.mOFa(3).nO94(WgI0(list3));
                            hOM.mOFa(4).nO94(VgIZ(list3));
                            hOM.mOFa(5).nO94(KgIK(list3));
                            hOM.mOFa(6).nO94(xgIk(list3));
                            hOM.mOFa(7).nO94(OgIC(list3));
                            break;
                        }
                    case WidgetSpecificProps.SelectShape:
                        kgVJ(((BVUd)entry.Key).mVUo(), collection);
                        break;
                    case WidgetSpecificProps.HasIxStyle:
                        // Refreshed only on forced updates; otherwise this editor keeps its
                        // content.
                        if (forceUpdate) {
                            ((IgNh.InteractiveBrushTextBox)entry.Key).igN0(GIpK.SelectionFilter(Widgets, collection));
                        }
                        break;
                    case WidgetSpecificProps.VectorOps:
                        // rgyO receives the whole Client and Widgets rather than the
                        // collection-filtered set.
                        rgyO(Client, Widgets);
                        break;
                    case WidgetSpecificProps.Hint:
                        ((KUQl.PUQK)entry.Key).Text = sgVM("", GIpK.SelectionFilter<PlainTextObject>(Widgets, collection), (PlainTextObject q) => q.Hint);
                        break;
                    case WidgetSpecificProps.ShapeReferencePage: {
                            List<VectorShape> shapes = GIpK.SelectionFilter<VectorShape>(Widgets, collection).lVD1();
                            // ugyM is the selector and Guid.Empty is the fallback. A non-empty id
                            // shows the first shape's ReferencePageOrFolderName; otherwise the
                            // text from UIVh("") is shown.
                            Guid referenceId = sgVM(Guid.Empty, shapes, ugyM);
                            nUd5.yUdP pageField = (nUd5.yUdP)entry.Key;
                            pageField.Text = (referenceId != Guid.Empty) ? shapes.First().ReferencePageOrFolderName : AIVB.sIVi.UIVh("");
                            break;
                        }
                    case WidgetSpecificProps.MenuItemGrid: {
                            // jgI1 picks the table cell for the selection; when it returns null,
                            // this editor is left unchanged.
                            TableCell tableCell = jgI1(collection);
                            if (!(tableCell != null)) {
                                break;
                            }
                            // The tooltip goes on the last child returned by mOsB(), and its text
                            // key depends on HasSubmenu; the static tOFM is called after it is
                            // set.
                            XOFN.YOFg yOFg = entry.Key.mOsB().Last();
                            yOFg.ToolTip = AIVB.sIVi.UIVh(tableCell.HasSubmenu ? "menuitem_submenu_ago_menu" : "menuitem_normal_ago_menu");
                            XOFN.YOFg.tOFM();
                            break;
                        }
                    }
                }
            }
        }
    }
}
