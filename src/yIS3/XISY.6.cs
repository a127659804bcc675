/*
 * Turns interaction actions and image-state settings into calls on a UVpG.nVp3 writer, with an
 * HtmlOutputGenerator context that supplies resource paths and collects repeater data. The covered
 * actions are scroll-to-widget, adaptive-view switching, enable/disable, focus, tree
 * expand/collapse and data-set add/modify/delete/update. Most action methods resolve each target
 * with r1xa and skip it when fygi(null) returns null, so unresolved targets produce no output. The
 * data-set methods share WriteRowSelection for their selection fields. Per-item output is often
 * passed to OIux, zVpZ or nVp0 as a delegate over a closure that captures the writer and context.
 */
using System;
using System.Collections.Generic;

namespace yIS3
{
    public static partial class XISY
    {
        private static void WriteImageState(UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context, eI6b.FI6j widget, string propertyName, Quaratia.DocumentModel.Interaction.SetImageStatesInfo imageStates, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state, COnD.eOn7 view = null)
        {
            // The closure holds the view so that the hra predicate sees the current value while
            // the loop below replaces it.
            XISY.ahz closure = new XISY.ahz();
            closure.view = view;
            Quaratia.DocumentModel.Interaction.SetImageStateInfo stateInfo = imageStates.I1Ac(state);
            // A non-empty entry for the requested state skips all fallback logic and is written
            // directly.
            if (stateInfo.IsEmpty())
            {
                // With no image for the Normal state there is nothing to fall back to, so nothing
                // is written, not even the property name.
                if (state == Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal)
                {
                    return;
                }
                fAUl.tAUK style = widget.AdaptiveStyle(closure.view).OO2A();
                UO8i.zO8b stateStyle = XA19.eA1s.sA1h(style, state);
                // While BO5H holds for the state style, the view is replaced by vV7G's pick from
                // the widget's adaptive views under closure.hra, and the style is recomputed. The
                // loop stops once BO5H is false or the view becomes null.
                while (VOPp.oOP2.BO5H(stateStyle) && closure.view != null)
                {
                    IEnumerable<COnD.eOn7> views = lyUF.QyUL.AdaptiveViews(widget);
                    // The predicate is cached in closure.hqz, so it is built on the first
                    // iteration and reused on later ones within this call.
                    pVaY.jVai<COnD.eOn7> predicate = closure.hqz;
                    if (predicate == null)
                    {
                        predicate = new pVaY.jVai<COnD.eOn7>(closure.hra);
                        closure.hqz = predicate;
                    }
                    closure.view = eVaz.mVap.vV7G<COnD.eOn7>(views, predicate);
                    style = widget.AdaptiveStyle(closure.view).OO2A();
                    stateStyle = XA19.eA1s.sA1h(style, state);
                }
                // The search ran out of views and BO5H still holds, so the state gets no image.
                if (VOPp.oOP2.BO5H(stateStyle))
                {
                    return;
                }
                // If lA1H accepts the state style's IO2r value, the method returns without
                // writing.
                if (XA19.eA1s.lA1H(stateStyle.IO2r()))
                {
                    return;
                }
                // For MouseDown with no own image, the MouseOver style is also checked. If that
                // style passes the same BO5H/lA1H test that ends the method above, nothing is
                // written.
                if (state == Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown)
                {
                    stateInfo = imageStates.I1Ac(state);
                    if (stateInfo.IsEmpty())
                    {
                        UO8i.zO8b mouseOverStyle = XA19.eA1s.sA1h(style, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver);
                        if (!VOPp.oOP2.BO5H(mouseOverStyle) && XA19.eA1s.lA1H(mouseOverStyle.IO2r()))
                        {
                            return;
                        }
                    }
                }
                // The fallback uses the Normal image. For example, a MouseOver state with no image
                // whose style passes the checks is written with the Normal image. If Normal is
                // empty too, nothing is written.
                if (stateInfo.IsEmpty())
                {
                    stateInfo = imageStates.I1Ac(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal);
                    if (stateInfo.IsEmpty())
                    {
                        return;
                    }
                }
            }
            // The property name goes out before the aVpW scope opens, so the image data is nested
            // under propertyName.
            writer.vLDT(propertyName, false);
            using (writer.aVpW())
            {
                if (stateInfo.IsStaticImage)
                {
                    // A static image is written once per key in context.UsedNames, with the value
                    // resolved for that key. The output therefore holds one field per key.
                    foreach (string key in context.UsedNames)
                    {
                        SOWk.CacheableImageSource staticImage = stateInfo.StaticImage;
                        // Each key gets the resource path for the image hash under that variant,
                        // so the same hash can map to different paths per key.
                        writer.DVp7(key, context.GetResourcePathForVariant(staticImage.GetHash(), key), false, false);
                    }
                }
                else
                {
                    // A non-static image is written as one fixed key followed by its ImageLiteral
                    // through hIKx.
                    writer.vLDT(lLQ0.ELQe.ULf1(294772), false);
                    hIKx(stateInfo.ImageLiteral, writer, context);
                }
            }
        }

        /// <summary>
        /// Nothing is written when the action has no TargetWidgetPath or when the resolved target's
        /// fygi(null) is null. Otherwise the target's jygQ value is written, and the remaining
        /// output goes to nVp0 through closure.hrb, which reads the captured writer and action.
        /// </summary>
        private static void WriteScrollToWidget(this Quaratia.DocumentModel.Interaction.IxScrollToWidgetAction action, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            XISY.aia closure = new XISY.aia();
            closure.writer = writer;
            closure.action = action;
            if (closure.action.TargetWidgetPath == null)
            {
                return;
            }
            // r1xa resolves the stored path through the action itself, and the resolved path, not
            // the raw one, is used from here on.
            iygO.AygU target = closure.action.r1xa(closure.action.TargetWidgetPath);
            if (target.fygi(null) == null)
            {
                return;
            }
            closure.writer.vLDT(lLQ0.ELQe.ULf1(294308), false);
            closure.writer.YVpa(target.jygQ());
            closure.writer.vLDT(lLQ0.ELQe.ULf1(294790), false);
            closure.writer.nVp0(new rVaK.dVau(closure.hrb));
        }

        private static void WriteSetAdaptiveView(this Quaratia.DocumentModel.Interaction.IxSetAdaptiveViewAction action, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            // The output is conditional: a null from w1Ok leaves the writer untouched.
            string viewId = action.w1Ok();
            if (viewId != null)
            {
                writer.DVp7(lLQ0.ELQe.ULf1(294808), viewId, false, false);
            }
        }

        private static void WriteEnableDisableWidgets(this Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.EnableDisableWidgetsInfo> action, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            // writer and context (hrc) are captured so that the hrd delegate can write each
            // EnableDisableWidgetsInfo from inside OIux. OIux receives the ActualPathInfoMap and
            // two key strings.
            XISY.aib closure = new XISY.aib();
            closure.writer = writer;
            closure.hrc = context;
            closure.writer.vLDT(lLQ0.ELQe.ULf1(294846), false);
            OIux<Quaratia.DocumentModel.Interaction.EnableDisableWidgetsInfo>(closure.writer, action.ActualPathInfoMap, lLQ0.ELQe.ULf1(294308), lLQ0.ELQe.ULf1(294870), new bVak.tVal<Quaratia.DocumentModel.Interaction.EnableDisableWidgetsInfo>(closure.hrd));
        }

        public static void bIuE(this object info, object writer, object context)
        {
            // The parameters are typed object, so the casts here and on the info below throw
            // InvalidCastException if the types do not match. Enum.GetName yields null for an
            // EnableAction value that is not a defined member.
            UVpG.nVp3 jsonWriter = (UVpG.nVp3)writer;
            using (jsonWriter.aVpW())
            {
                jsonWriter.DVp7(lLQ0.ELQe.ULf1(294908), Enum.GetName(typeof(Quaratia.DocumentModel.Interaction.EnableActionType), ((Quaratia.DocumentModel.Interaction.EnableDisableWidgetsInfo)info).EnableAction), false, false);
            }
        }

        private static void WriteSetFocusOnWidget(this Quaratia.DocumentModel.Interaction.IxSetFocusOnWidgetAction action, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            // The target paths come first, followed by the SelectTextOnFocus flag.
            WriteTargetPaths(action, writer, context);
            writer.BVp6(lLQ0.ELQe.ULf1(294936), action.SelectTextOnFocus, false);
        }

        private static void WriteTargetPaths(Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction action, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            XISY.aic closure = new XISY.aic();
            closure.writer = writer;
            closure.writer.vLDT(lLQ0.ELQe.ULf1(272258), false);
            IEnumerable<iygO.AygU> paths = action.ActualDiagramObjectPaths;
            // Each delegate in this pipeline is created from the shared XISY.ahf.hok instance on
            // first use and kept in a static field of XISY.ahf for later calls.
            LVaf.gVah<iygO.AygU, agx<iygO.AygU, eI6b.FI6j>> toPair = XISY.ahf.hor;
            if (toPair == null)
            {
                toPair = new LVaf.gVah<iygO.AygU, agx<iygO.AygU, eI6b.FI6j>>(XISY.ahf.hok.hpe);
                XISY.ahf.hor = toPair;
            }
            // Each path is paired with a widget (agx<AygU, FI6j>), the pairs are filtered by hpf,
            // and the surviving pairs are mapped back to their paths. Only targets passing the
            // filter reach zVpZ.
            IEnumerable<agx<iygO.AygU, eI6b.FI6j>> pairs = eVaz.mVap.Select<iygO.AygU, agx<iygO.AygU, eI6b.FI6j>>(paths, toPair);
            LVaf.gVah<agx<iygO.AygU, eI6b.FI6j>, bool> filter = XISY.ahf.hos;
            if (filter == null)
            {
                filter = new LVaf.gVah<agx<iygO.AygU, eI6b.FI6j>, bool>(XISY.ahf.hok.hpf);
                XISY.ahf.hos = filter;
            }
            IEnumerable<agx<iygO.AygU, eI6b.FI6j>> filtered = eVaz.mVap.CVkx<agx<iygO.AygU, eI6b.FI6j>>(pairs, filter);
            LVaf.gVah<agx<iygO.AygU, eI6b.FI6j>, iygO.AygU> toPath = XISY.ahf.hot;
            if (toPath == null)
            {
                toPath = new LVaf.gVah<agx<iygO.AygU, eI6b.FI6j>, iygO.AygU>(XISY.ahf.hok.hpg);
                XISY.ahf.hot = toPath;
            }
            IEnumerable<iygO.AygU> targets = eVaz.mVap.Select<agx<iygO.AygU, eI6b.FI6j>, iygO.AygU>(filtered, toPath);
            // zVpZ writes the filtered targets, using closure.hre for each path.
            closure.writer.zVpZ<iygO.AygU>(targets, new bVak.tVal<iygO.AygU>(closure.hre));
        }

        private static void WriteExpandCollapseTree(this Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.ExpandCollapseTreeInfo> action, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            // This follows the same shape as WriteEnableDisableWidgets, with different key strings
            // and hrf as the per-info writer.
            XISY.aid closure = new XISY.aid();
            closure.writer = writer;
            closure.hrc = context;
            closure.writer.vLDT(lLQ0.ELQe.ULf1(294846), false);
            OIux<Quaratia.DocumentModel.Interaction.ExpandCollapseTreeInfo>(closure.writer, action.ActualPathInfoMap, lLQ0.ELQe.ULf1(294960), lLQ0.ELQe.ULf1(294988), new bVak.tVal<Quaratia.DocumentModel.Interaction.ExpandCollapseTreeInfo>(closure.hrf));
        }

        private static void WriteExpandCollapseTreeInfo(this Quaratia.DocumentModel.Interaction.ExpandCollapseTreeInfo info, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            using (writer.aVpW())
            {
                // The Expand flag is the only field, written inside its own object scope.
                writer.BVp6(lLQ0.ELQe.ULf1(295028), info.Expand, false);
            }
        }

        private static void WriteModifyEditItems(this Quaratia.DocumentModel.Interaction.IxModifyDataSetEditItemsAction action, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            string propertyName;
            // The Add flag selects which of two property names the array is written under.
            if (action.Add)
            {
                propertyName = lLQ0.ELQe.ULf1(295090);
            }
            else
            {
                propertyName = lLQ0.ELQe.ULf1(295044);
            }
            writer.vLDT(propertyName, false);
            // The array scope opened by tVpX holds one object per X1UK entry whose target
            // resolves. Unresolved entries are dropped, so the array can be shorter than the map,
            // or empty.
            using (writer.tVpX())
            {
                foreach (KeyValuePair<iygO.AygU, Quaratia.DocumentModel.Interaction.ModifyEditItemsInfo> entry in action.X1UK)
                {
                    iygO.AygU target = action.r1xa(entry.Key);
                    if (target.fygi(null) != null)
                    {
                        using (writer.aVpW())
                        {
                            Quaratia.DocumentModel.Interaction.ModifyEditItemsInfo info = entry.Value;
                            writer.vLDT(lLQ0.ELQe.ULf1(272158), false);
                            writer.YVpa(target.jygQ());
                            // The row selection is written inside the same object, after the
                            // target's jygQ value.
                            WriteRowSelection(info, writer, context);
                        }
                    }
                }
            }
        }

        private static void WriteAddItemsToDataSet(this Quaratia.DocumentModel.Interaction.IxAddItemsToDataSetAction action, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            writer.vLDT(lLQ0.ELQe.ULf1(295126), false);
            using (writer.tVpX())
            {
                foreach (iygO.AygU path in action.DiagramObjectPaths)
                {
                    iygO.AygU target = action.r1xa(path);
                    if (target.fygi(null) == null)
                    {
                        continue;
                    }
                    using (writer.aVpW())
                    {
                        // gIkk runs on the items before they are registered with the context and
                        // written through HIKV, so both see the items after that call.
                        RIkh.WIkm items = action.r1rt(path);
                        items.gIkk();
                        context.AddRepeaterData(items);
                        writer.vLDT(lLQ0.ELQe.ULf1(272158), false);
                        writer.YVpa(target.jygQ());
                        writer.vLDT(lLQ0.ELQe.ULf1(272488), false);
                        HIKV(items, writer, context);
                    }
                }
            }
        }

        private static void WriteDeleteItemsFromDataSet(this Quaratia.DocumentModel.Interaction.IxDeleteItemsFromDataSetAction action, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            // The structure matches WriteModifyEditItems, but with one fixed property name and
            // entries from IxDeleteItemsFromDataSetAction.X1UK.
            writer.vLDT(lLQ0.ELQe.ULf1(295160), false);
            using (writer.tVpX())
            {
                foreach (KeyValuePair<iygO.AygU, Quaratia.DocumentModel.Interaction.DeleteItemsFromDataSetInfo> entry in action.X1UK)
                {
                    iygO.AygU target = action.r1xa(entry.Key);
                    if (target.fygi(null) == null)
                    {
                        continue;
                    }
                    using (writer.aVpW())
                    {
                        writer.vLDT(lLQ0.ELQe.ULf1(272158), false);
                        writer.YVpa(target.jygQ());
                        WriteRowSelection(entry.Value, writer, context);
                    }
                }
            }
        }

        private static void WriteUpdateItemsInDataSet(this Quaratia.DocumentModel.Interaction.IxUpdateItemsInDataSetAction action, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            writer.vLDT(lLQ0.ELQe.ULf1(295204), false);
            using (writer.tVpX())
            {
                foreach (KeyValuePair<iygO.AygU, Quaratia.DocumentModel.Interaction.UpdateItemsInDataSetInfo> entry in action.X1UK)
                {
                    iygO.AygU target = action.r1xa(entry.Key);
                    if (target.fygi(null) == null)
                    {
                        continue;
                    }
                    using (writer.aVpW())
                    {
                        writer.vLDT(lLQ0.ELQe.ULf1(272158), false);
                        writer.YVpa(target.jygQ());
                        WriteRowSelection(entry.Value, writer, context);
                        // The values are registered with the context as repeater data before being
                        // written.
                        RIkh.WIkm values = action.x1LN(entry.Key);
                        context.AddRepeaterData(values);
                        writer.vLDT(lLQ0.ELQe.ULf1(295240), false);
                        using (writer.aVpW())
                        {
                            // Each row is one column/value pair: cell 0 supplies the column name
                            // as text and cell 1 the value. A table with three rows produces three
                            // UIKy calls inside a single object.
                            for (int row = 0; row < values.pI7c(); row++)
                            {
                                RepeaterValues.CellValue columnCell = values.II7T(row, 0);
                                string column = columnCell.GetText();
                                RepeaterValues.CellValue value = values.II7T(row, 1);
                                UIKy(writer, context, column, value);
                            }
                        }
                    }
                }
            }
        }

        private static void WriteRowSelection(this Quaratia.DocumentModel.Interaction.DataSetInfoWithRowSelection info, UVpG.nVp3 writer, OutputGeneration.HtmlOutputGenerator context)
        {
            // The selection type is always written as the string from pIuk. Rule and RowIndex then
            // add a rule under the same key, taken from Rule or RowIndicesRule. Any other type
            // writes the type alone.
            writer.DVp7(lLQ0.ELQe.ULf1(220278), pIuk(info.SelectionType), false, false);
            if (info.SelectionType == Quaratia.DocumentModel.Interaction.ItemSelectionType.Rule)
            {
                writer.vLDT(lLQ0.ELQe.ULf1(295254), false);
                hIKx(info.Rule, writer, context);
            }
            else if (info.SelectionType == Quaratia.DocumentModel.Interaction.ItemSelectionType.RowIndex)
            {
                writer.vLDT(lLQ0.ELQe.ULf1(295254), false);
                hIKx(info.RowIndicesRule, writer, context);
            }
        }

        /// <summary>
        /// The body is empty, so the writer gets no output for this action and the arguments are
        /// ignored.
        /// </summary>
        private static void WriteNoData(this object action, object writer, object context)
        {
        }
    }
}
