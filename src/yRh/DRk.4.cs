/*
 * Writes several data-set and repeater interaction actions through the writer. Each method casts
 * the untyped action to the matching interaction interface, writes a header name, then opens one
 * s2i9 scope that holds an h2ix entry for each stored path. Every path is first passed through
 * GetActualPath and skipped when vgct(null) yields null, or yields something other than a Repeater
 * for the repeater actions, so only paths that resolve produce entries. Each entry starts with the
 * same name and the resolved path from sgIc, then action-specific fields; nested rules,
 * conditions, data sets and value pairs go to P2bq, w2B0, D2bE and o2b1 with the same writer and
 * idGenerator.
 */
using System;

namespace yRh
{
    public static partial class DRk
    {
        /// <summary>
        /// Writes each path of a PathsInfoMap action with its AddItem kind, written through I2Bb,
        /// and a nested rule when that kind is Rule.
        /// </summary>
        private static void R2Bf(this object action, object writer, object idGenerator)
        {
            // The header string depends only on the Add flag, so both variants share the entry
            // layout below.
            var str = !((Quaratia.DocumentModel.Interaction.IxModifyDataSetEditItemsAction)action).Add ? fraD.xraI.qESJ(286930) : fraD.xraI.qESJ(286976);

            ((ufv.Qfh)writer).OF6y(str, false);
            // The s2i9 scope is disposed only after the loop, so it encloses every entry; an empty
            // PathsInfoMap still writes the header and an empty scope.
            using (var writerElement = ((ufv.Qfh)writer).s2i9())
            {
                foreach (var keyValuePair in ((Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.ModifyEditItemsInfo>)action).PathsInfoMap)
                {
                    // Keys whose resolved path gives null from vgct(null) are dropped without
                    // notice, so fewer entries can be written than the map holds.
                    var actualPath = ((Quaratia.DocumentModel.Interaction.IxAction)action).GetActualPath(keyValuePair.Key);
                    if (!(actualPath.vgct(null) == null))
                    {
                        var modifyEditItemsInfo = keyValuePair.Value;
                        // Each entry gets its own h2ix scope, which closes before the next key is
                        // handled.
                        using (((ufv.Qfh)writer).h2ix())
                        {
                            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(265348), false);
                            ((ufv.Qfh)writer).w2ih(actualPath.sgIc());
                            ((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(287012), I2Bb((Enum)modifyEditItemsInfo.AddItem), false, false);
                            // Only the Rule kind carries a nested rule; every other kind ends the
                            // entry after the AddItem field.
                            if (modifyEditItemsInfo.AddItem == Quaratia.DocumentModel.Interaction.AddItemType.Rule)
                            {
                                ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287030), false);
                                P2bq(modifyEditItemsInfo.Rule, writer, idGenerator);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each resolving path together with the data set that the action holds for it,
        /// serialized by D2bE.
        /// </summary>
        private static void i2BT(this object action, object writer, object idGenerator)
        {
            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287044), false);
            using (var writerElement = ((ufv.Qfh)writer).s2i9())
            {
                foreach (var diagramObjectPath in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action).DiagramObjectPaths)
                {
                    var actualPath = ((Quaratia.DocumentModel.Interaction.IxAction)action).GetActualPath(diagramObjectPath);
                    if (!(actualPath.vgct(null) == null))
                    {
                        using (((ufv.Qfh)writer).h2ix())
                        {
                            // The data set is looked up by the stored diagramObjectPath, not by
                            // the resolved actualPath.
                            OR9.TRR readOnlyDataSet = ((Quaratia.DocumentModel.Interaction.IxAddItemsToDataSetAction)action).GetDataSet(diagramObjectPath);
                            // K2CJ runs and the data set is passed to the id generator's jgwk
                            // before anything about it is written, so both steps come before D2bE.
                            readOnlyDataSet.K2CJ();
                            ((NtI.rt9)idGenerator).jgwk(readOnlyDataSet);
                            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(265348), false);
                            ((ufv.Qfh)writer).w2ih(actualPath.sgIc());
                            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(265678), false);
                            D2bE(readOnlyDataSet, writer, idGenerator);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each resolving path of a delete action with its SelectionType, and a nested rule
        /// only when that type is Rule; the layout matches R2Bf apart from the field names.
        /// </summary>
        private static void a2BZ(this object action, object writer, object idGenerator)
        {
            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287078), false);
            using (var writerElement = ((ufv.Qfh)writer).s2i9())
            {
                foreach (var keyValuePair in ((Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.DeleteItemsFromDataSetInfo>)action).PathsInfoMap)
                {
                    var actualPath = ((Quaratia.DocumentModel.Interaction.IxAction)action).GetActualPath(keyValuePair.Key);
                    if (!(actualPath.vgct(null) == null))
                    {
                        Quaratia.DocumentModel.Interaction.DeleteItemsFromDataSetInfo deleteItemsFromDataSetInfo = keyValuePair.Value;
                        using (((ufv.Qfh)writer).h2ix())
                        {
                            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(265348), false);
                            ((ufv.Qfh)writer).w2ih(actualPath.sgIc());
                            ((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(214688), I2Bb((Enum)deleteItemsFromDataSetInfo.SelectionType), false, false);
                            // Other selection types write nothing beyond the SelectionType field.
                            if (deleteItemsFromDataSetInfo.SelectionType == Quaratia.DocumentModel.Interaction.ItemSelectionType.Rule)
                            {
                                ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287122), false);
                                P2bq(deleteItemsFromDataSetInfo.Rule, writer, idGenerator);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Writes each resolving path of an update action with its SelectionType, the rule that
        /// selects rows, and then every row of the action's data set as a key and value pair.
        /// </summary>
        private static void x2BP(this object action, object writer, object idGenerator)
        {
            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287134), false);
            using (var writerElement = ((ufv.Qfh)writer).s2i9())
            {
                foreach (var keyValuePair in ((Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.UpdateItemsInDataSetInfo>)action).PathsInfoMap)
                {
                    var actualPath = ((Quaratia.DocumentModel.Interaction.IxAction)action).GetActualPath(keyValuePair.Key);
                    if (!(actualPath.vgct(null) == null))
                    {
                        using (((ufv.Qfh)writer).h2ix())
                        {
                            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(265348), false);
                            ((ufv.Qfh)writer).w2ih(actualPath.sgIc());
                            ((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(214688), I2Bb((Enum)keyValuePair.Value.SelectionType), false, false);
                            // Rule and RowIndex write under the same name, so the SelectionType
                            // written just before is the only thing that tells which rule object
                            // follows; any other type writes no rule.
                            if (keyValuePair.Value.SelectionType == Quaratia.DocumentModel.Interaction.ItemSelectionType.Rule)
                            {
                                ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287122), false);
                                P2bq(keyValuePair.Value.Rule, writer, idGenerator);
                            }
                            else if (keyValuePair.Value.SelectionType == Quaratia.DocumentModel.Interaction.ItemSelectionType.RowIndex)
                            {
                                ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287122), false);
                                P2bq(keyValuePair.Value.RowIndicesRule, writer, idGenerator);
                            }
                            // The data set is fetched by the stored key and written for every
                            // entry, whatever the selection type.
                            OR9.TRR readOnlyDataSet = ((Quaratia.DocumentModel.Interaction.IxUpdateItemsInDataSetAction)action).GetDataSet(keyValuePair.Key);
                            ((NtI.rt9)idGenerator).jgwk(readOnlyDataSet);
                            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287170), false);
                            // This inner h2ix scope wraps only the value pairs; a data set whose
                            // I2CZ is zero leaves it empty.
                            using (var writerElement2 = ((ufv.Qfh)writer).h2ix())
                            {
                                // Row i supplies column 0 as text and column 1 as the value to
                                // o2b1; for example, three rows give three o2b1 calls in row
                                // order, and columns past 1 are never read.
                                for (int i = 0; i < readOnlyDataSet.I2CZ(); i++)
                                {
                                    var value = readOnlyDataSet.h2C0(i, 0);
                                    string text = value.t20a();
                                    var value2 = readOnlyDataSet.h2C0(i, 1);
                                    o2b1(writer, idGenerator, text, value2);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes nothing: no header, scope or entry is produced for this action.
        /// </summary>
        private static void h2BW(this object action, object writer, object idGenerator)
        {
        }

        /// <summary>
        /// Writes a filter entry for each path that resolves to a Repeater, holding either a full
        /// filter rule or a condition on one column.
        /// </summary>
        private static void Q2Bw(this object action, object writer, object idGenerator)
        {
            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287184), false);
            using (var writerElement = ((ufv.Qfh)writer).s2i9())
            {
                foreach (J9E.k9T diagramObjectPath in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action).DiagramObjectPaths)
                {
                    var actualPath = ((Quaratia.DocumentModel.Interaction.IxAction)action).GetActualPath(diagramObjectPath);
                    // The as cast makes an object of any other type count as missing, so its path
                    // is skipped.
                    var repeater = actualPath.vgct(null) as Quaratia.DocumentModel.Objects.Repeater;
                    if (!(repeater == null))
                    {
                        using (((ufv.Qfh)writer).h2ix())
                        {
                            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(265348), false);
                            ((ufv.Qfh)writer).w2ih(actualPath.sgIc());
                            // When other filters are to be removed, the combo type is forced to
                            // Any and the stored value is not read; otherwise GetFilterComboType
                            // decides it.
                            bool flag = ((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).GetRemoveOtherFilters(diagramObjectPath);
                            Quaratia.DocumentModel.Interaction.FilterComboType filterComboType;
                            if (!flag)
                            {
                                filterComboType = ((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).GetFilterComboType(diagramObjectPath);
                            } else
                            {
                                filterComboType = Quaratia.DocumentModel.Interaction.FilterComboType.Any;
                            }
                            // The combo type is written as its integer enum value, not through
                            // I2Bb as the other enums in this class are.
                            int num = (int)filterComboType;
                            ((ufv.Qfh)writer).w2iP(fraD.xraI.qESJ(287228), flag, false);
                            ((ufv.Qfh)writer).o2if(fraD.xraI.qESJ(287268), num, false);
                            ((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(214822), ((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).GetLabel(diagramObjectPath), false, false);
                            // When GetUseCondition is false, the whole filter rule goes through
                            // P2bq; when it is true, a condition goes through w2B0 and is followed
                            // by a column name.
                            if (!((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).GetUseCondition(diagramObjectPath))
                            {
                                ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287336), false);
                                P2bq(((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).GetFilter(diagramObjectPath), writer, idGenerator);
                            } else
                            {
                                // The column id is looked up in the repeater's data; a found
                                // column supplies its current Name, otherwise the name stored on
                                // the action is used, and either one is lowercased, so a column
                                // named "Price" is written as "price".
                                pRH.CRU cru = repeater.Data.b2Cd(((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).GetColumnId(diagramObjectPath));
                                ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287290), false);
                                w2B0(((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).GetCondition(diagramObjectPath), writer, idGenerator);
                                ((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(287312), ((cru == null) ? ((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).GetColumnName(diagramObjectPath) : cru.Name).ToLower(), false, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a filter removal entry for each resolving path, with a remove-all flag and, only
        /// when that flag is false, the name of the filter to remove.
        /// </summary>
        private static void U2BM(this object action, object writer, object idGenerator)
        {
            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287352), false);
            using (var writerElement = ((ufv.Qfh)writer).s2i9())
            {
                foreach (var diagramObjectPath in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action).DiagramObjectPaths)
                {
                    var actualPath = ((Quaratia.DocumentModel.Interaction.IxAction)action).GetActualPath(diagramObjectPath);
                    if (!(actualPath.vgct(null) == null))
                    {
                        using (((ufv.Qfh)writer).h2ix())
                        {
                            // Both values are read before anything is written, even though
                            // filterToRemove is used only when removeAll is false.
                            bool removeAll = ((Quaratia.DocumentModel.Interaction.IxRemoveFilterFromRepeaterAction)action).GetRemoveAll(diagramObjectPath);
                            string filterToRemove = ((Quaratia.DocumentModel.Interaction.IxRemoveFilterFromRepeaterAction)action).GetFilterToRemove(diagramObjectPath);
                            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(265348), false);
                            ((ufv.Qfh)writer).w2ih(actualPath.sgIc());
                            ((ufv.Qfh)writer).w2iP(fraD.xraI.qESJ(287402), removeAll, false);
                            // With removeAll true the entry has no filter name field at all, not
                            // an empty one.
                            if (!removeAll)
                            {
                                ((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(287424), filterToRemove, false, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a sort entry for each path that resolves to a Repeater: label, ascending and
        /// toggle flags, lowercased column name, sort type as an integer, and a flag for removing
        /// all other sorts.
        /// </summary>
        private static void u2Ba(this object action, object writer, object idGenerator)
        {
            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(287448), false);

            using (var writerElement = ((ufv.Qfh)writer).s2i9())
            {
                foreach (var diagramObjectPath in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action).DiagramObjectPaths)
                {
                    var actualPath = ((Quaratia.DocumentModel.Interaction.IxAction)action).GetActualPath(diagramObjectPath);
                    var repeater = actualPath.vgct(null) as Quaratia.DocumentModel.Objects.Repeater;
                    if (!(repeater == null))
                    {
                        using (((ufv.Qfh)writer).h2ix())
                        {
                            // The column is looked up in the repeater's data by id in the same way
                            // as for filters: its current Name wins over the name stored on the
                            // action, and the lookup runs before any field of the entry is
                            // written.
                            pRH.CRU cru = repeater.Data.b2Cd(((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).GetColumnId(diagramObjectPath));
                            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(265348), false);
                            ((ufv.Qfh)writer).w2ih(actualPath.sgIc());
                            ((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(214822), ((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).GetLabel(diagramObjectPath), false, false);
                            ((ufv.Qfh)writer).w2iP(fraD.xraI.qESJ(287488), ((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).GetAscending(diagramObjectPath), false);
                            ((ufv.Qfh)writer).w2iP(fraD.xraI.qESJ(1690), ((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).GetToggle(diagramObjectPath), false);
                            ((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(287312), ((cru == null) ? ((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).GetColumnName(diagramObjectPath) : cru.Name).ToLower(), false, false);
                            ((ufv.Qfh)writer).o2if(fraD.xraI.qESJ(287510), (int)((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).GetSortType(diagramObjectPath), false);
                            ((ufv.Qfh)writer).w2iP(fraD.xraI.qESJ(287530), ((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).GetRemoveAllSorts(diagramObjectPath), false);
                        }
                    }
                }
            }
        }
    }
}
