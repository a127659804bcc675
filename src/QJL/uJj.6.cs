/*
 * Writes repeater, wait, description and fire-events interaction actions to a PrimitiveWriter. In
 * each method, a is the action, b is the writer, and c is used only as an argument to VTpi. Most
 * methods follow the same steps. They write an action key and open an aTaH() scope. Then, for
 * every stored target path, they resolve the actual path and write a zTa9() entry that starts with
 * the target's id list and then holds the action's per-path settings. Targets whose resolved path
 * gives no object from j0JW(null) are left out, so the output can have fewer entries than the
 * action has paths, and per-path settings are always looked up with the stored path rather than
 * the resolved one.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;

namespace QJL
{
   public static partial class uJj
    {
	    /// <summary>
	    /// For each resolved target, writes whether all filters are removed, and adds a filter
	    /// string only when they are not.
	    /// </summary>
	    private static void EmitRemoveFilterFromRepeater(this object a, object b, object c)
	    {
	    	global::Quaratia.Writer.PrimitiveWriter writer = (global::Quaratia.Writer.PrimitiveWriter)b;
	    	writer.oC5t(wxDc.FxDB.bJku(287702), false);
	    	using (writer.aTaH())
	    	{
	    		foreach (CF6.oFZ textPath in ((IxDiagramObjectPathsAction)a).DiagramObjectPaths)
	    		{
	    			CF6.oFZ actualPath = ((IxAction)a).GetActualPath(textPath);
	    			if (!ReferenceEquals(actualPath.j0JW(null), null))
	    			{
	    				using (writer.zTa9())
	    				{
	    					bool removeAll = ((IxRemoveFilterFromRepeaterAction)a).GetRemoveAll(textPath);
	    					string filter = ((IxRemoveFilterFromRepeaterAction)a).GetFilterToRemove(textPath);
	    					writer.oC5t(wxDc.FxDB.bJku(265698), false);
	    					writer.bTa5(actualPath.c0JP());
	    					writer.LTaU(wxDc.FxDB.bJku(287752), removeAll, false);
	    					// This continue leaves the zTa9() block through its using, so the
	    					// entry is closed after the removeAll flag and the loop moves to the
	    					// next path with no filter field written.
	    					if (removeAll)
	    					{
	    						continue;
	    					}
	    					writer.NTac(wxDc.FxDB.bJku(287774), filter, false, false);
	    				}
	    			}
	    		}
	    	}
	    }

	    /// <summary>
	    /// Only targets that resolve to a Repeater get an entry, because the column lookup needs
	    /// the repeater's data; any other object or a missing one is skipped.
	    /// </summary>
	    private static void EmitAddSortToRepeater(this object a, object b, object c)
	    {
	    	global::Quaratia.Writer.PrimitiveWriter writer = (global::Quaratia.Writer.PrimitiveWriter)b;
	    	writer.oC5t(wxDc.FxDB.bJku(287798), false);
	    	using (writer.aTaH())
	    	{
	    		foreach (CF6.oFZ textPath in ((IxDiagramObjectPathsAction)a).DiagramObjectPaths)
	    		{
	    			CF6.oFZ actualPath = ((IxAction)a).GetActualPath(textPath);
	    			Repeater repeater = actualPath.j0JW(null) as Repeater;
	    			if (!ReferenceEquals(repeater, null))
	    			{
	    				using (writer.zTa9())
	    				{
	    					// Looks up the column by the stored id in the repeater's data; when
	    					// that gives null, the column name stored on the action is used
	    					// instead.
	    					fJ1.EJ5 column = repeater.Data.nTjd(((IxAddSortToRepeaterAction)a).GetColumnId(textPath));
	    					writer.oC5t(wxDc.FxDB.bJku(265698), false);
	    					writer.bTa5(actualPath.c0JP());
	    					writer.NTac(wxDc.FxDB.bJku(215178), ((IxAddSortToRepeaterAction)a).GetLabel(textPath), false, false);
	    					writer.LTaU(wxDc.FxDB.bJku(287838), ((IxAddSortToRepeaterAction)a).GetAscending(textPath), false);
	    					writer.LTaU(wxDc.FxDB.bJku(1690), ((IxAddSortToRepeaterAction)a).GetToggle(textPath), false);
	    					string text = wxDc.FxDB.bJku(287662);
	    					string text2;
	    					if (!ReferenceEquals(column, null))
	    					{
	    						text2 = column.Name;
	    					}
	    					else
	    					{
	    						text2 = ((IxAddSortToRepeaterAction)a).GetColumnName(textPath);
	    					}
	    					// The name is lowercased on both paths, so a column named "Price" is
	    					// written as "price".
	    					writer.NTac(text, text2.ToLower(), false, false);
	    					// The sort type is written as its underlying integer value, not as a
	    					// name.
	    					writer.KTaN(wxDc.FxDB.bJku(287860), (int)((IxAddSortToRepeaterAction)a).GetSortType(textPath), false);
	    					writer.LTaU(wxDc.FxDB.bJku(287880), ((IxAddSortToRepeaterAction)a).GetRemoveAllSorts(textPath), false);
	    				}
	    			}
	    		}
	    	}
	    }

	    /// <summary>
	    /// Has the same shape as filter removal, with a label in place of the filter string; the
	    /// check on a missing target comes before zTa9(), so no empty entry is opened for it.
	    /// </summary>
	    private static void EmitRemoveSortFromRepeater(this object a, object b, object c)
	    {
	    	global::Quaratia.Writer.PrimitiveWriter writer = (global::Quaratia.Writer.PrimitiveWriter)b;
	    	writer.oC5t(wxDc.FxDB.bJku(287912), false);
	    	using (writer.aTaH())
	    	{
	    		foreach (CF6.oFZ textPath in ((IxDiagramObjectPathsAction)a).DiagramObjectPaths)
	    		{
	    			CF6.oFZ actualPath = ((IxAction)a).GetActualPath(textPath);
	    			if (ReferenceEquals(actualPath.j0JW(null), null))
	    			{
	    				continue;
	    			}
	    			using (writer.zTa9())
	    			{
	    				bool removeAll = ((IxRemoveSortFromRepeaterAction)a).GetRemoveAll(textPath);
	    				string label = ((IxRemoveSortFromRepeaterAction)a).GetLabel(textPath);
	    				writer.oC5t(wxDc.FxDB.bJku(265698), false);
	    				writer.bTa5(actualPath.c0JP());
	    				writer.LTaU(wxDc.FxDB.bJku(287752), removeAll, false);
	    				if (removeAll)
	    				{
	    					continue;
	    				}
	    				writer.NTac(wxDc.FxDB.bJku(287958), label, false, false);
	    			}
	    		}
	    	}
	    }

	    private static void EmitSetRepeaterToPage(this object a, object b, object c)
	    {
	    	global::Quaratia.Writer.PrimitiveWriter writer = (global::Quaratia.Writer.PrimitiveWriter)b;
	    	writer.oC5t(wxDc.FxDB.bJku(287978), false);
	    	using (writer.aTaH())
	    	{
	    		foreach (CF6.oFZ textPath in ((IxDiagramObjectPathsAction)a).DiagramObjectPaths)
	    		{
	    			CF6.oFZ actualPath = ((IxAction)a).GetActualPath(textPath);
	    			if (!ReferenceEquals(actualPath.j0JW(null), null))
	    			{
	    				using (writer.zTa9())
	    				{
	    					SetPageType setPageType = ((IxSetRepeaterToPageAction)a).GetPageType(textPath);
	    					// The page type is written as its list-select string form, taken from
	    					// SetPageTypeFunctions.ToListSelect.
	    					string @string = SetPageTypeFunctions.ToListSelect(setPageType);
	    					StringLiteral pageValue = ((IxSetRepeaterToPageAction)a).GetPageValue(textPath);
	    					writer.oC5t(wxDc.FxDB.bJku(265698), false);
	    					writer.bTa5(actualPath.c0JP());
	    					writer.NTac(wxDc.FxDB.bJku(288018), @string, false, false);
	    					// Only SetPageType.Value carries an explicit page value; for every
	    					// other page type the entry ends after the type string.
	    					if (setPageType == SetPageType.Value)
	    					{
	    						writer.oC5t(wxDc.FxDB.bJku(288038), false);
	    						VTpi(pageValue, b, c);
	    					}
	    				}
	    			}
	    		}
	    	}
	    }

	    private static void EmitSetItemsPerRepeaterPage(this object a, object b, object c)
	    {
	    	global::Quaratia.Writer.PrimitiveWriter writer = (global::Quaratia.Writer.PrimitiveWriter)b;
	    	writer.oC5t(wxDc.FxDB.bJku(288060), false);
	    	using (writer.aTaH())
	    	{
	    		foreach (CF6.oFZ textPath in ((IxDiagramObjectPathsAction)a).DiagramObjectPaths)
	    		{
	    			CF6.oFZ actualPath = ((IxAction)a).GetActualPath(textPath);
	    			if (ReferenceEquals(actualPath.j0JW(null), null))
	    			{
	    				continue;
	    			}
	    			using (writer.zTa9())
	    			{
	    				bool noLimit = ((IxSetItemsPerRepeaterPageAction)a).GetNoLimit(textPath);
	    				StringLiteral itemsPerPageNumber = ((IxSetItemsPerRepeaterPageAction)a).GetStringLiteral(textPath);
	    				writer.oC5t(wxDc.FxDB.bJku(265698), false);
	    				writer.bTa5(actualPath.c0JP());
	    				writer.LTaU(wxDc.FxDB.bJku(288110), noLimit, false);
	    				// When there is no limit, the entry ends after the flag, so the
	    				// items-per-page literal is written only when a limit applies.
	    				if (noLimit)
	    				{
	    					continue;
	    				}
	    				writer.oC5t(wxDc.FxDB.bJku(288128), false);
	    				VTpi(itemsPerPageNumber, b, c);
	    			}
	    		}
	    	}
	    }

	    private static void EmitEmptyAction(this object a, object b, object c)
	    {
	    }

	    /// <summary>
	    /// Writes a single integer field with no aTaH() or per-target scope, unlike the path-based
	    /// actions.
	    /// </summary>
	    private static void EmitWait(this object a, object b, object c)
	    {
	    	((global::Quaratia.Writer.PrimitiveWriter)b).KTaN(wxDc.FxDB.bJku(288160), ((IxWaitAction)a).WaitTime, false);
	    }

	    private static void EmitActionDescription(this object a, object b, object c)
	    {
	    	ain locals = new ain();
	    	locals.writer = (global::Quaratia.Writer.PrimitiveWriter)b;
	    	// The description goes through HtmlTextFormatter.ToHtmlText (second argument true)
	    	// before it is written.
	    	locals.writer.NTac(wxDc.FxDB.bJku(288180), global::HtmlExport.HtmlTextFormatter.ToHtmlText(((IxAction)a).Description, true), false, false);
	    	locals.writer.oC5t(wxDc.FxDB.bJku(286322), false);
	    	// locals is an ain instance holding the writer, and the Lg5.Ogg delegate is bound to
	    	// its hyv method, so that callback has the same writer at hand.
	    	locals.writer.YTad(new Lg5.Ogg(locals.hyv));
	    }

	    private static void EmitFireEvents(this object a, object b, object c)
	    {
	    	global::Quaratia.Writer.PrimitiveWriter writer = (global::Quaratia.Writer.PrimitiveWriter)b;
	    	((IxFireEventsAction)a).UpdateFlags();
	    	writer.oC5t(wxDc.FxDB.bJku(288216), false);
	    	using (writer.aTaH())
	    	{
	    		foreach (KeyValuePair<CF6.oFZ, FireEventsActionInfo> keyValuePair in ((IxPathInfoMapAction<FireEventsActionInfo>)a).PathsInfoMap)
	    		{
	    			FireEventsActionInfo value = keyValuePair.Value;
	    			CF6.oFZ actualPath = ((IxAction)a).GetActualPath(keyValuePair.Key);
	    			// A page target is kept even when j0JW(null) finds no object, and it writes an
	    			// empty id list in place of the path's ids.
	    			bool flag = value.IsPage(actualPath);
	    			if (!flag && ReferenceEquals(actualPath.j0JW(null), null))
	    			{
	    				continue;
	    			}
	    			using (writer.zTa9())
	    			{
	    				writer.oC5t(wxDc.FxDB.bJku(286500), false);
	    				IEnumerable<Guid> ids = flag ? new Guid[0] : actualPath.c0JP();
	    				writer.bTa5(ids);
	    				// The reference check and the non-reference check are separate, so one
	    				// entry can carry raised events, fired events, both, or neither.
	    				if (value.IsReferenceDiagramObject(actualPath))
	    				{
	    					writer.oC5t(wxDc.FxDB.bJku(288242), false);
	    					writer.bTa5(value.RaisedEvents);
	    				}
	    				if (!value.IsNotReferenceDiagramObject(actualPath))
	    				{
	    					continue;
	    				}
	    				writer.oC5t(wxDc.FxDB.bJku(288274), false);
	    				// Fired events are mapped to strings through ahn.hvv.hwu and then written
	    				// as a list by zTaV.
	    				writer.zTaV(Wgh.zgc.Select<IxEventType, string>(value.FiredEvents, new YgM.igb<IxEventType, string>(ahn.hvv.hwu)));
	    			}
	    		}
	    	}
	    }
    }
}
