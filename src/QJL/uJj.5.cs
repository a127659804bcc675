/*
 * Serializes interaction data through a PrimitiveWriter: the image for one widget style state, and
 * the fields of several action types such as scroll, focus, enable/disable, expand/collapse,
 * dataset edits and repeater filters. Each handler casts its object parameters to the concrete
 * action, writer and context types, then writes keys and values inside scopes opened by zTa9 or
 * aTaH. Handlers that take widget paths resolve them with GetActualPath and skip any path whose
 * j0JW(null) is null, so arrays can be shorter than the action's map or list. Nested values such
 * as rules, literals, conditions and datasets go to VTpi, eTps, dTp1 and gTpQ with the same writer
 * and context objects.
 */
using System;
using System.Linq;
using Quaratia.Utility;
using Quaratia.DocumentModel;
using System.IO;
using System.IO.Compression;
using Quaratia.Platform;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.ObjectPersistanceContext;

namespace QJL
{
    public static partial class uJj
    {
        /// <summary>
        /// Writes propertyName and an image for one style state, or writes nothing at all. An image
        /// set explicitly for the state is written at once. Otherwise the widget's style, searched
        /// up the adaptive view chain, must define a value for the state, and several early returns
        /// can stop the write. If the checks pass and no image is set for the state, the Normal
        /// image is used instead. Example: for MouseOver with no MouseOver image, a style value
        /// that passes both checks, and a Normal image set, the Normal image is written under
        /// propertyName.
        /// </summary>
        static void PTr2(object writerObject, object context, object widget, object propertyName, object imageStates, IxStyleState state, Jm8.Pma adaptiveView = null)
        {
            var view = adaptiveView;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;
            var hrc = (cBB.QBo)context;

            // The explicit image for the requested state is checked before any style lookup.
            var imageState = ((Quaratia.DocumentModel.Interaction.SetImageStatesInfo)imageStates).GetSetImageStateInfo(state);

            // A non-empty explicit image skips every style check and falls through to the writing
            // code below.
            if (!imageState.IsEmpty())
            {
                
            }
            else if (state == IxStyleState.Normal)
            {
                return;
            }
            else
            {
                // A null adaptive view gives the widget's base style.
                var style = ((YJv.oJ2)widget).AdaptiveStyle(view).FmuK();

                var stateValue = Jxxn.nxxf.Am3m(style, state);
                // parentFilter carries the current view into the predicate hyp, and the delegate
                // is built only once and cached in hyo for later iterations.
                var parentFilter = new aih();
                // Walk up the adaptive view chain while this view defines no value for the state.
                // Each step picks the first adaptive view that is a parent of the current view.
                // The loop also stops once the view becomes null, which is the base style.
                while (Xxsz.fxsm.SmmS(stateValue) && view != null)
                {
                    // The view must be stored on the filter before dTqq runs, so each lookup is
                    // relative to the view reached so far.
                    parentFilter.view = view;
                    view = Wgh.zgc.dTqq(RFO.SF0.AdaptiveViews(widget), parentFilter.hyo ?? (parentFilter.hyo = new HgT.ag8<Jm8.Pma>(parentFilter.hyp)));
                    style = ((YJv.oJ2)widget).AdaptiveStyle(view).FmuK();
                    stateValue = Jxxn.nxxf.Am3m(style, state);
                }

                // Neither the adaptive views nor the base style define a value for this state, so
                // no property is written.
                if (Xxsz.fxsm.SmmS(stateValue))
                {
                    return;
                }

                // The write is dropped when Om3t holds for the image property of the state's style
                // value.
                if (Jxxn.nxxf.Om3t(stateValue.ImageProperty()))
                {
                    return;
                }

                // For MouseDown the MouseOver style value is also checked, but only when no
                // MouseDown image is set explicitly.
                if (state == IxStyleState.MouseDown)
                {
                    imageState = ((Quaratia.DocumentModel.Interaction.SetImageStatesInfo)imageStates).GetSetImageStateInfo(state);
                    if (imageState.IsEmpty())
                    {
                        var mouseOverValue = Jxxn.nxxf.Am3m(style, IxStyleState.MouseOver);
                        // A defined MouseOver value whose image property satisfies Om3t ends the
                        // write for MouseDown as well.
                        if (!Xxsz.fxsm.SmmS(mouseOverValue) && Jxxn.nxxf.Om3t(mouseOverValue.ImageProperty()))
                        {
                            return;
                        }
                    }
                }


                // With no image for the state itself, the Normal image is used; if that is empty
                // too, nothing is written.
                if (imageState.IsEmpty())
                {
                    imageState = ((Quaratia.DocumentModel.Interaction.SetImageStatesInfo)imageStates).GetSetImageStateInfo(IxStyleState.Normal);
                    if (imageState.IsEmpty())
                    {
                        return;
                    }
                }
            }

            // The property name is written only after every early return has been passed, so a
            // skipped state leaves no key without a value.
            writer.oC5t((string)propertyName, false);
            using (writer.zTa9())
            {
                // A static image is written once per key in hrc.UniqueNames, so every key gets its own
                // resolved value. Any other image is written as one literal.
                if (imageState.IsStaticImage)
                {
                    foreach (var key in hrc.UniqueNames)
                    {
                        var staticImage = imageState.StaticImage;
                        writer.NTac(key, hrc.U058(staticImage.GetHash(), key), false, false);
                    }
                }
                else
                {
                    // A non-static image is written under a fixed key, and VTpi writes the literal
                    // itself.
                    writer.oC5t(wxDc.FxDB.bJku(287008), false);
                    VTpi(imageState.ImageLiteral, writerObject, context);
                }
            }
        }

        /// <summary>
        /// Writes the scroll target and its options only when TargetWidgetPath is set and resolves
        /// to an existing widget; otherwise nothing is written for the action.
        /// </summary>
        static void ETrf(this object ActionHandler, object writerObject, object context)
        {
            var action = (Quaratia.DocumentModel.Interaction.IxScrollToWidgetAction)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;

            if (action.TargetWidgetPath != null)
            {
                // The stored path is converted with GetActualPath before the widget check, and
                // c0JP of the resolved path is what gets written.
                var targetPath = action.GetActualPath(action.TargetWidgetPath);
                if (targetPath.j0JW(null) != null)
                {
                    writer.oC5t(wxDc.FxDB.bJku(286500), false);
                    writer.bTa5(targetPath.c0JP());
                    writer.oC5t(wxDc.FxDB.bJku(287026), false);
                    // The options object is written through a callback, so its fields are nested
                    // under the preceding key.
                    aii state = new aii { writer = writer, action = action };
                    // aii holds the writer and the action so that hyr can write the action's
                    // options when YTad invokes it.
                    writer.YTad(new Lg5.Ogg(state.hyr));
                }
            }
        }

        /// <summary>
        /// Writes the adaptive view key under one field; a null key means the action writes
        /// nothing.
        /// </summary>
        static void cTr5(this object ActionHandler, object writerObject, object context)
        {
            var action = (Quaratia.DocumentModel.Interaction.IxSetAdaptiveViewAction)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;

            var id = action.GetAdaptiveViewKey();
            if (id == null)
            {
                return;
            }
            writer.NTac(wxDc.FxDB.bJku(287044), id, false, false);
        }

        /// <summary>
        /// Writes a fixed key, then hands the action's ActualPathInfoMap to WritePathInfoMap with
        /// two key strings and a callback that writes each entry's info through dTrc.
        /// </summary>
        static void jTre(this object ActionHandler, object writerObject, object context)
        {
            var action = (Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.EnableDisableWidgetsInfo>)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;
            var hrc = (cBB.QBo)context;

            writer.oC5t(wxDc.FxDB.bJku(287082), false);
            WritePathInfoMap<Quaratia.DocumentModel.Interaction.EnableDisableWidgetsInfo>(writer, action.ActualPathInfoMap, wxDc.FxDB.bJku(286500), wxDc.FxDB.bJku(287106), new ugr.Callback<Quaratia.DocumentModel.Interaction.EnableDisableWidgetsInfo>(info => dTrc(info, writer, hrc)));
        }

        /// <summary>
        /// Writes one object holding the name of EnableAction; Enum.GetName gives null for a value
        /// not defined in EnableActionType.
        /// </summary>
        public static void dTrc(this object info, object writerObject, object context)
        {
            var enableInfo = (Quaratia.DocumentModel.Interaction.EnableDisableWidgetsInfo)info;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;
            using (writer.zTa9())
            {
                writer.NTac(wxDc.FxDB.bJku(287144), System.Enum.GetName(typeof(Quaratia.DocumentModel.Interaction.EnableActionType), enableInfo.EnableAction), false, false);
            }
        }

        /// <summary>
        /// The path array from UTrS is written before SelectTextOnFocus, so both land in the same
        /// enclosing scope in that order.
        /// </summary>
        static void iTrN(this object ActionHandler, object writerObject, object context)
        {
            var action = (Quaratia.DocumentModel.Interaction.IxSetFocusOnWidgetAction)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;
            UTrS(ActionHandler, writerObject, context);
            writer.LTaU(wxDc.FxDB.bJku(287172), action.SelectTextOnFocus, false);
        }

        /// <summary>
        /// Writes a key followed by an array of the action's actual diagram object paths, keeping
        /// only paths that resolve to a widget.
        /// </summary>
        static void UTrS(object ActionHandler, object writerObject, object context)
        {
            var focusAction = (Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;

            writer.oC5t(wxDc.FxDB.bJku(265798), false);

            // Each path is paired with its j0JW result, so the predicate passed to bTuF tests the
            // widget while the path itself is kept for output.
            var pathsWithWidgets = Wgh.zgc.Select(focusAction.ActualDiagramObjectPaths, path => new { Path = path, Widget = path.j0JW(null) });
            var existingWidgets = Wgh.zgc.bTuF(pathsWithWidgets, item => item.Widget != null);
            // Example: for three paths where only the middle one has no widget, the array holds
            // two path strings.
            var paths = Wgh.zgc.Select(existingWidgets, item => item.Path);

            writer.UTaF<CF6.oFZ>(paths, new ugr.Callback<CF6.oFZ>(path => writer.bTa5(path.c0JP())));
        }

        /// <summary>
        /// Follows the same pattern as jTre and writes the same outer key, but uses different keys
        /// for the map and a callback that writes each entry's Expand flag through nTrU.
        /// </summary>
        static void vTrn(this object ActionHandler, object writerObject, object context)
        {
            var action = (Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.ExpandCollapseTreeInfo>)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;
            var hrc = (cBB.QBo)context;

            writer.oC5t(wxDc.FxDB.bJku(287082), false);
            WritePathInfoMap<Quaratia.DocumentModel.Interaction.ExpandCollapseTreeInfo>(writer, action.ActualPathInfoMap, wxDc.FxDB.bJku(287196), wxDc.FxDB.bJku(287224), new ugr.Callback<Quaratia.DocumentModel.Interaction.ExpandCollapseTreeInfo>(info => nTrU(info, writer, hrc)));
        }

        /// <summary>
        /// Writes a single boolean, Expand, inside its own object.
        /// </summary>
        static void nTrU(this object info, object writerObject, object context)
        {
            var treeInfo = (Quaratia.DocumentModel.Interaction.ExpandCollapseTreeInfo)info;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;
            using (writer.zTa9())
            {
                writer.LTaU(wxDc.FxDB.bJku(287264), treeInfo.Expand, false);
            }
        }

        /// <summary>
        /// Writes one array under a key that depends on action.Add, with one object per map entry
        /// whose resolved path has a widget.
        /// </summary>
        static void fTrY(this object ActionHandler, object writerObject, object context)
        {
            var action = (Quaratia.DocumentModel.Interaction.IxModifyDataSetEditItemsAction)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;

            var key = action.Add ? wxDc.FxDB.bJku(287326) : wxDc.FxDB.bJku(287280);
            writer.oC5t(key, false);
            using (writer.aTaH())
            {
                foreach (var entry in ((Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.ModifyEditItemsInfo>)ActionHandler).PathsInfoMap)
                {
                    var path = ((Quaratia.DocumentModel.Interaction.IxAction)ActionHandler).GetActualPath(entry.Key);
                    if (path.j0JW(null) == null)
                    {
                        continue;
                    }
                    using (writer.zTa9())
                    {
                        var info = entry.Value;
                        writer.oC5t(wxDc.FxDB.bJku(265698), false);
                        writer.bTa5(path.c0JP());
                        // FTp0 converts the selection type to the written value; a rule follows
                        // only for the Rule selection type.
                        writer.NTac(wxDc.FxDB.bJku(287362), FTp0(info.SelectionType), false, false);
                        if (info.SelectionType == Quaratia.DocumentModel.Interaction.ItemSelectionType.Rule)
                        {
                            writer.oC5t(wxDc.FxDB.bJku(287380), false);
                            VTpi(info.Rule, writerObject, context);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each diagram object path that resolves to a widget, writes an object holding the
        /// resolved path and the dataset for that path.
        /// </summary>
        static void OTr6(this object ActionHandler, object writerObject, object context)
        {
            var action = (Quaratia.DocumentModel.Interaction.IxAddItemsToDataSetAction)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;
            var hrc = (cBB.QBo)context;

            writer.oC5t(wxDc.FxDB.bJku(287394), false);
            using (writer.aTaH())
            {
                foreach (var objectPath in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)ActionHandler).DiagramObjectPaths)
                {
                    var path = ((Quaratia.DocumentModel.Interaction.IxAction)ActionHandler).GetActualPath(objectPath);
                    if (path.j0JW(null) == null)
                    {
                        continue;
                    }
                    using (writer.zTa9())
                    {
                        // The dataset is looked up with the stored objectPath rather than the
                        // resolved one, and mTjo and hrc.D05e run on it before dTp1 writes it.
                        var dataSet = action.GetDataSet(objectPath);
                        dataSet.mTjo();
                        hrc.D05e(dataSet);
                        writer.oC5t(wxDc.FxDB.bJku(265698), false);
                        writer.bTa5(path.c0JP());
                        writer.oC5t(wxDc.FxDB.bJku(266028), false);
                        dTp1(dataSet, writerObject, context);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same per-entry structure as fTrY but writes a fixed array key and different
        /// keys for the selection type and the rule.
        /// </summary>
        static void QTrr(this object ActionHandler, object writerObject, object context)
        {
            var action = (Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.DeleteItemsFromDataSetInfo>)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;

            writer.oC5t(wxDc.FxDB.bJku(287428), false);
            using (writer.aTaH())
            {
                foreach (var entry in action.PathsInfoMap)
                {
                    var path = ((Quaratia.DocumentModel.Interaction.IxAction)ActionHandler).GetActualPath(entry.Key);
                    if (path.j0JW(null) == null)
                    {
                        continue;
                    }
                    using (writer.zTa9())
                    {
                        writer.oC5t(wxDc.FxDB.bJku(265698), false);
                        writer.bTa5(path.c0JP());
                        writer.NTac(wxDc.FxDB.bJku(215044), FTp0(entry.Value.SelectionType), false, false);
                        // Only the Rule selection type writes a rule; other selection types write
                        // just the path and the type.
                        if (entry.Value.SelectionType == Quaratia.DocumentModel.Interaction.ItemSelectionType.Rule)
                        {
                            writer.oC5t(wxDc.FxDB.bJku(287472), false);
                            VTpi(entry.Value.Rule, writerObject, context);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one object per map entry whose resolved path has a widget, holding the path, the
        /// selection type, an optional rule, and the values to set.
        /// </summary>
        static void iTrp(this object ActionHandler, object writerObject, object context)
        {
            var action = (Quaratia.DocumentModel.Interaction.IxUpdateItemsInDataSetAction)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;
            var hrc = (cBB.QBo)context;

            writer.oC5t(wxDc.FxDB.bJku(287484), false);
            using (writer.aTaH())
            {
                foreach (var entry in ((Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.UpdateItemsInDataSetInfo>)ActionHandler).PathsInfoMap)
                {
                    var path = ((Quaratia.DocumentModel.Interaction.IxAction)ActionHandler).GetActualPath(entry.Key);
                    if (path.j0JW(null) != null)
                    {
                        using (writer.zTa9())
                        {
                            writer.oC5t(wxDc.FxDB.bJku(265698), false);
                            writer.bTa5(path.c0JP());
                            writer.NTac(wxDc.FxDB.bJku(215044), FTp0(entry.Value.SelectionType), false, false);
                            // Rule and RowIndex write under the same key but use different values:
                            // Rule writes the entry's Rule, RowIndex writes its RowIndicesRule,
                            // and other types write no rule.
                            if (entry.Value.SelectionType == Quaratia.DocumentModel.Interaction.ItemSelectionType.Rule)
                            {
                                writer.oC5t(wxDc.FxDB.bJku(287472), false);
                                VTpi(entry.Value.Rule, writerObject, context);
                            }
                            else if (entry.Value.SelectionType == Quaratia.DocumentModel.Interaction.ItemSelectionType.RowIndex)
                            {
                                writer.oC5t(wxDc.FxDB.bJku(287472), false);
                                VTpi(entry.Value.RowIndicesRule, writerObject, context);
                            }
                            // The dataset is passed to hrc.D05e before its rows are written;
                            // unlike OTr6, mTjo is not called on it here.
                            var dataSet = action.GetDataSet(entry.Key);
                            hrc.D05e(dataSet);
                            writer.oC5t(wxDc.FxDB.bJku(287520), false);
                            using (writer.zTa9())
                            {
                                // Each row becomes one field: eTLs(i, 0) supplies the name through
                                // PTAL and eTLs(i, 1) the value, both given to gTpQ. For example,
                                // lTjr() returning 2 gives two gTpQ calls for rows 0 and 1, and 0
                                // gives an empty object.
                                for (int i = 0; i < dataSet.lTjr(); i++)
                                {
                                    var nameItem = dataSet.eTLs(i, 0);
                                    var name = nameItem.PTAL();
                                    var valueItem = dataSet.eTLs(i, 1);
                                    gTpQ(writerObject, context, name, valueItem);
                                }
                            }
                        }
                    }

                }
            }
        }

        static void DTrX(this object ActionHandler, object writerObject, object context)
        {
        }

        /// <summary>
        /// Writes one object per action path that resolves to a Repeater; paths that resolve to
        /// anything else, or to nothing, are skipped.
        /// </summary>
        static void lTrA(this object ActionHandler, object writerObject, object context)
        {
            var action = (Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)ActionHandler;
            var writer = (global::Quaratia.Writer.PrimitiveWriter)writerObject;

            writer.oC5t(wxDc.FxDB.bJku(287534), false);
            using (writer.aTaH())
            {
                foreach (var objectPath in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)ActionHandler).DiagramObjectPaths)
                {
                    var path = ((Quaratia.DocumentModel.Interaction.IxAction)ActionHandler).GetActualPath(objectPath);
                    var repeater = path.j0JW(null) as Quaratia.DocumentModel.Objects.Repeater;
                    if (repeater == null)
                    {
                        continue;
                    }
                    using (writer.zTa9())
                    {
                        writer.oC5t(wxDc.FxDB.bJku(265698), false);
                        writer.bTa5(path.c0JP());
                        var removeOtherFilters = action.GetRemoveOtherFilters(objectPath);
                        // RemoveOtherFilters forces the combo type to Any; otherwise the combo
                        // type configured for the path is used, and it is written as its integer
                        // value.
                        var filterComboType = removeOtherFilters ? Quaratia.DocumentModel.Interaction.FilterComboType.Any : action.GetFilterComboType(objectPath);
                        var filterComboTypeValue = (int)filterComboType;

                        writer.LTaU(wxDc.FxDB.bJku(287578), removeOtherFilters, false);
                        writer.KTaN(wxDc.FxDB.bJku(287618), filterComboTypeValue, false);
                        writer.NTac(wxDc.FxDB.bJku(215178), action.GetLabel(objectPath), false, false);

                        // Without a condition, only the filter is written through VTpi; the
                        // continue still disposes the zTa9 scope, so the object is closed before
                        // the next path.
                        if (!action.GetUseCondition(objectPath))
                        {
                            writer.oC5t(wxDc.FxDB.bJku(287686), false);
                            VTpi(action.GetFilter(objectPath), writerObject, context);
                            continue;
                        }
                        // The column is looked up in the repeater's data by id; when nTjd returns
                        // null, the stored column name is written instead.
                        var column = repeater.Data.nTjd(action.GetColumnId(objectPath));
                        writer.oC5t(wxDc.FxDB.bJku(287640), false);
                        eTps(action.GetCondition(objectPath), writerObject, context);

                        // The name is lowercased with the current culture, so a column named Price
                        // is written as price.
                        writer.NTac(wxDc.FxDB.bJku(287662), (column != null ? column.Name : action.GetColumnName(objectPath)).ToLower(), false, false);
                    }
                }
            }
        }
    }
}
