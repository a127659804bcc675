using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utils;
using Newtonsoft.Json;
using DiagramObjectPath = global::CF6.oFZ;

// Out half of IxEvaluator: the data set, fire-event and adaptive view handlers moved here from
// IxEvaluator.4.cs because they wait on pieces the tree does not hold: the evaluator's
// PushItemSelectionChange and EvaluateAdaptiveViewEvents, and C-typed L1Ir
// (still build A's COnD.eOn7). Joined since: RefreshDiagramObjects -> T1g2, GetKeyDOP -> ExtendTrap,
// PushUnresolvedItemContext -> K1co (steps out of the current item's scope), the page's interaction
// map (GetPageObject/IInteractionMapOwner) -> PageFragment.jCaS, the page load (RaisePageLoad,
// PageLoadEventArgs) -> the diagram's override step kTz5 with Quaratia.PluggableStatefulAPI.Events.OverrideRequest,
// GetDataSetInstancePath -> GetActualPath, IsSharedRepeater -> IsActiveEvaluator,
// PushRepeaterDataSetItemCorrelation -> EnterContext, PopRepeaterContext -> RestoreState,
// GetRepeaterForPath -> ToRepeater, GetRepeaterItemIndices -> n1VH, GetReferenceDOPForData -> TrimTrap,
// GetItemSetListForPath -> GetDataSet; ZZZSetItemsPerRepeaterPage, AddItemsToDataSet,
// ZZZDeleteItemsFromDataSetAction and SetWidgetGroupValues -> build A's SetItemsPerPage, SetRdoData,
// DeleteRows and SetRdoRow, ported in IxEvaluator.24.cs.
namespace Quaratia.DocumentModel.Interaction
{
	public partial class IxEvaluator
	{
		private void IxSetItemsPerRepeaterPageAction(IxSetItemsPerRepeaterPageAction a)
		{
			foreach (DiagramObjectPath diagramObjectPath in a.DiagramObjectPaths)
			{
				this.t1Vk = true;
				Repeater repeater = this.GetWidgetAtPath(diagramObjectPath) as Repeater;
				if (repeater != null)
				{
					// Shared repeaters are skipped by every data set action here.
					if (this.IsActiveEvaluator(repeater))
					{
						continue;
					}
					int newPageIndex;
					if (a.GetNoLimit(diagramObjectPath))
					{
						// Paths with this info use -1 as the page value instead of evaluating the
						// expression.
						newPageIndex = -1;
					}
					else
					{
						string text;
						using (this.m1g7(repeater, null))
						{
							text = this.Evaluate(a.GetStringLiteral(diagramObjectPath));
						}
						// A result that is not an integer skips this repeater and leaves its page
						// setting unchanged.
						if (!int.TryParse(text, out newPageIndex))
						{
							continue;
						}
					}
					DiagramObjectPath key = this.ExtendTrap(a.GetActualPath(diagramObjectPath));
					this.SetItemsPerPage(key, repeater, newPageIndex);
					this.EvalDelayed(a, key, repeater);
				}
			}
		}

		private void IxAddItemsToDataSetAction(IxAddItemsToDataSetAction a)
		{
			IEnumerator<DiagramObjectPath> enumerator = a.DiagramObjectPaths.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					DiagramObjectPath diagramObjectPath = enumerator.Current;
					this.t1Vk = true;
					Repeater repeater = this.GetWidgetAtPath(diagramObjectPath) as Repeater;
					if (repeater != null)
					{
						if (!this.IsActiveEvaluator(repeater))
						{
							UJo.BJY itemsToAdd = a.GetDataSet(diagramObjectPath);
							if (itemsToAdd.lTjr() == 0)
							{
								// An empty item set for one path ends the whole action, so later
								// paths in the list are not processed either.
								return;
							}
							DiagramObjectPath key = this.ExtendTrap(a.GetActualPath(diagramObjectPath));
							this.SetRdoData(key, repeater, itemsToAdd);
							this.EvalDelayed(a, key, repeater);
						}
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}

		private void IxModifyDataSetEditAction(IxModifyDataSetEditItemsAction a)
		{
			foreach (DiagramObjectPath diagramObjectPath in a.DiagramObjectPaths)
			{
				this.t1Vk = true;
				Repeater repeater = this.GetWidgetAtPath(diagramObjectPath) as Repeater;
				if (repeater != null)
				{
					if (!this.IsActiveEvaluator(repeater))
					{
						DiagramObjectPath keyPath = this.ExtendTrap(a.GetActualPath(diagramObjectPath));
						// The marked-row list is created on first use and stored, so later actions
						// on the same data set share it.
						if (!this.z1IO.ContainsKey(keyPath))
						{
							this.z1IO[keyPath] = new List<int>();
						}
						List<int> list2 = this.z1IO[keyPath];
						bool add = a.Add;
						ItemSelectionType selectionTypeForPath = a.GetSelectionType(diagramObjectPath);
						if (selectionTypeForPath == ItemSelectionType.RowIndex || selectionTypeForPath == ItemSelectionType.Rule)
						{
							StringLiteral stringLiteral = (selectionTypeForPath == ItemSelectionType.RowIndex) ? a.GetRowIndicesRule(diagramObjectPath) : a.GetRule(diagramObjectPath);
							for (int num = 0; num < repeater.Data.lTjr(); num++)
							{
								// Rows already in the requested state are skipped: when adding,
								// rows already marked; when removing, rows not marked.
								if (list2.Contains(num) == add)
								{
									continue;
								}
								// The row's data is applied before evaluating so the row index or
								// rule expression sees this row's values.
								this.SetState(this.s1VX.Peek(), repeater, num);
								bool flag2;
								using (PushItem(repeater.EmsJ(), new int?(num)))
								{
									using (this.m1g7(repeater, null))
									{
										flag2 = this.Evaluate(stringLiteral).ToLower() == bool.TrueString.ToLower();
									}
								}
								if (flag2)
								{
									if (add)
									{
										list2.Add(num);
									}
									else
									{
										list2.Remove(num);
									}
								}
							}
							// Pops one more repeater context after the loop, beyond the ones the
							// using blocks already released.
							this.RestoreState();
						}
						else if (selectionTypeForPath == ItemSelectionType.All)
						{
							// Selecting all first clears the list, so the result holds exactly
							// every row index (when adding) or nothing (when removing).
							list2.Clear();
							if (add)
							{
								for (int i = 0; i < repeater.Data.lTjr(); i++)
								{
									list2.Add(i);
								}
							}
						}
					}
				}
			}
		}

		private void IxDeleteItemsFromDataSetAction(IxDeleteItemsFromDataSetAction a)
		{
			foreach (DiagramObjectPath diagramObjectPath in a.DiagramObjectPaths)
			{
				this.t1Vk = true;
				Repeater repeater = this.GetWidgetAtPath(diagramObjectPath) as Repeater;
				if (repeater != null)
				{
					if (!this.IsActiveEvaluator(repeater))
					{
						DiagramObjectPath diagramObjectPath2 = this.ExtendTrap(a.GetActualPath(diagramObjectPath));
						List<int> list;
						// A data set with no marked rows gets a fresh empty list that is not
						// stored; deleting "Explicit" rows then removes nothing.
						if (!this.z1IO.ContainsKey(diagramObjectPath2))
						{
							list = new List<int>();
						}
						else
						{
							list = this.z1IO[diagramObjectPath2];
						}
						List<int> list2;
						ItemSelectionType selectionTypeForPath = a.GetSelectionType(diagramObjectPath);
						switch (selectionTypeForPath)
						{
						case ItemSelectionType.Current:
							// "Current" needs a current repeater row; without one this path is
							// skipped.
							if (this.i1V0 == null)
							{
								continue;
							}
							list2 = new List<int>
							{
								this.O1VW
							};
							break;
						case ItemSelectionType.RowIndex:
						case ItemSelectionType.Rule:
						{
							list2 = new List<int>();
							using (this.EnterContext(diagramObjectPath2, false))
							{
								// The row count is read once before the loop, so every index
								// checked refers to the data as it was before the delete.
								int rowCount = repeater.Data.lTjr();
								StringLiteral stringLiteral = (selectionTypeForPath == ItemSelectionType.RowIndex) ? a.GetRowIndicesRule(diagramObjectPath) : a.GetRule(diagramObjectPath);
								for (int i = 0; i < rowCount; i++)
								{
									this.SetState(this.s1VX.Peek(), repeater, i);
									using (PushItem(repeater.EmsJ(), new int?(i)))
									{
										using (this.m1g7(repeater, null))
										{
											bool flag = this.Evaluate(stringLiteral).ToLower() == bool.TrueString.ToLower();
											if (flag)
											{
												list2.Add(i);
											}
										}
									}
								}
							}
							this.RestoreState();
							break;
						}
						case ItemSelectionType.Explicit:
							// Explicit marked rows are sorted in place, which also reorders the
							// stored list, so the delete sees ascending indices.
							list.Sort();
							list2 = list;
							break;
						default:
							continue;
						}
						// The delete runs inside a selection-change scope so that the change to
						// the marked rows is handled as one step.
						using (this.PushItemSelectionChange())
						{
							this.DeleteRows(diagramObjectPath2, repeater, list2);
						}
						this.EvalDelayed(a, diagramObjectPath2, repeater);
					}
				}
			}
		}

		private void IxUpdateItemsInDataSetAction(IxUpdateItemsInDataSetAction a)
		{
			foreach (DiagramObjectPath diagramObjectPath in a.DiagramObjectPaths)
			{
				this.t1Vk = true;
				Repeater repeater = this.GetWidgetAtPath(diagramObjectPath) as Repeater;
				if (!(repeater == null))
				{
					if (!this.IsActiveEvaluator(repeater))
					{
						DiagramObjectPath diagramObjectPath2 = this.ExtendTrap(a.GetActualPath(diagramObjectPath));
						List<int> list;
						ItemSelectionType selectionTypeForPath = a.GetSelectionType(diagramObjectPath);
						switch (selectionTypeForPath)
						{
						case ItemSelectionType.RowIndex:
						case ItemSelectionType.Rule:
						{
							list = new List<int>();
							// The condition is the inverse of the delete action's: anything not
							// Rule reads the row index expression.
							StringLiteral stringLiteral = (selectionTypeForPath != ItemSelectionType.Rule) ? a.GetRowIndicesRule(diagramObjectPath) : a.GetRule(diagramObjectPath);
							using (this.EnterContext(diagramObjectPath2, false))
							{
								int rowCount = repeater.Data.lTjr();
								for (int i = 0; i < rowCount; i++)
								{
									this.SetState(this.s1VX.Peek(), repeater, i);
									using (PushItem(repeater.EmsJ(), new int?(i)))
									{
										using (this.m1g7(repeater, null))
										{
											bool flag = this.Evaluate(stringLiteral).ToLower() == bool.TrueString.ToLower();
											if (flag)
											{
												list.Add(i);
											}
										}
									}
								}
							}
							this.RestoreState();
							break;
						}
						case ItemSelectionType.Explicit:
							if (!this.z1IO.ContainsKey(diagramObjectPath2))
							{
								list = new List<int>();
							}
							else
							{
								list = this.z1IO[diagramObjectPath2];
							}
							// The stored marked-row list is sorted in place before the update is
							// applied in ascending row order.
							list.Sort();
							break;
						default:
							continue;
						}
						this.SetRdoRow(diagramObjectPath2, repeater, list, a.GetDataSet(diagramObjectPath));
						this.EvalDelayed(a, diagramObjectPath2, repeater);
					}
				}
			}
		}

		private void IxFireEventsAction(IxFireEventsAction action)
		{
			foreach (DiagramObjectPath diagramObjectPath in action.DiagramObjectPaths)
			{
				DiagramObjectPath instancePath = action.GetRaisingWidgetPath(diagramObjectPath);
				// When every object id on the raising path has an item index, or a current
				// repeater row is already set, the event fires once as is. Otherwise it fires once
				// per repeater item.
				if (instancePath.F0Ja().Count == instancePath.H0JO().Count || this.i1V0 != null)
				{
					this.EvaluateEvent(diagramObjectPath, action);
					continue;
				}
				Repeater repeater = this.ToRepeater(instancePath);
				if (repeater == null)
				{
					continue;
				}
				// Item indices are turned into data set IDs first, and each is looked up again per
				// iteration, so an event that reorders or removes rows still finds the right row.
				foreach (Guid dataSetId in this.n1VH(repeater).Select((int index) => repeater.Data.GetDataSetIDAtIndex(index)).ToList())
				{
					// The current repeater and row are left set after the loop, so later paths see
					// a current row.
					this.i1V0 = repeater;
					this.O1VW = repeater.Data.IndexOfDataSetID(dataSetId);
					using (PushItem(this.i1V0.EmsJ(), new int?(this.O1VW)))
					{
						using (this.PushPath(this.i1VZ, null))
						{
							this.EvaluateEvent(diagramObjectPath, action);
						}
					}
				}
			}
		}

		private void EvaluateEvent(DiagramObjectPath path, IxFireEventsAction action)
		{
			DiagramObjectPath diagramObjectPath = action.GetRaisingWidgetPath(path);
			IFe.lFK myMap;
			if (diagramObjectPath.Q0JD())
			{
				myMap = this.C1VQ.PageFragment.jCaS();
			}
			else
			{
				YJv.oJ2 dataSetContainer = this.GetWidgetAtPath(diagramObjectPath);
				if (dataSetContainer == null || !dataSetContainer.Placed)
				{
					return;
				}
				myMap = dataSetContainer.IxMap;
			}
			DiagramObjectPath keyDOP = this.ExtendTrap(diagramObjectPath);
			// A key path with fewer item indices than object ids gets an unresolved-item context
			// for the whole event; with a full set no context is pushed.
			IDisposable itemContext = (keyDOP.F0Ja().Count == keyDOP.H0JO().Count) ? null : this.K1co();
			using (itemContext)
			{
				if (action.SupportsRaised(path))
				{
					// Raised master events need a master instance; a page with an empty widget
					// path context has none and is skipped.
					if (!diagramObjectPath.Q0JD() || this.i1VZ.F0Ja().Count != 0)
					{
						ReferenceDiagramObject referenceDiagramObject = this.GetWidgetAtPath(diagramObjectPath) as ReferenceDiagramObject;
						// When the raising widget is not itself a master instance, the instance is
						// found from the current widget path context and the key path is replaced
						// by it.
						if (referenceDiagramObject == null)
						{
							keyDOP = this.TrimTrap((DiagramObjectPath)this.i1VZ.Copy(), false);
							referenceDiagramObject = keyDOP.j0JW(this.TopDiagram) as ReferenceDiagramObject;
						}
						Guid masterId = referenceDiagramObject.ReferredPackageId;
						IEnumerable<Guid> enumerable = action.GetObjectsInFiredEvents(path);
						foreach (IxEvent current in enumerable.Select((Guid raisedEventId) => referenceDiagramObject.IxMap.s0qV(Quaratia.Constants.IxEventType.Raised, masterId, raisedEventId)).Where(e => e != null))
						{
							// The visited marker stops a raised event from running again while it
							// is already running for this path, which keeps recursive event chains
							// finite.
							if (!this.IsIdRaised(path, current.RaisedEventInfoId))
							{
								using (this.TrapId(path, current.RaisedEventInfoId))
								{
									this.ApplyIxCaseActions(current.GetCaseEvents(), keyDOP);
								}
							}
						}
					}
				}
				if (action.SupportsFired(path))
				{
					IEnumerable<Quaratia.Constants.IxEventType> eventTypesInFiredEvents = action.GetEventTypesInFiredEvents(path);
					foreach (IxEvent current2 in eventTypesInFiredEvents.Select((Quaratia.Constants.IxEventType eventType) => myMap.s0qV(eventType, default(Guid), default(Guid))).Where(e => e != null))
					{
						// The same guard as above, keyed by event type, stops an event from firing
						// itself again within its own run.
						if (!this.IsEventRaised(path, current2.EventType))
						{
							using (this.TrapEvent(path, current2.EventType))
							{
								// Mouse down records the key path with the flag set; mouse over,
								// hover and move record it with the flag cleared; any other event
								// clears the recorded path.
								if (current2.EventType == Quaratia.Constants.IxEventType.OnMouseDown)
								{
									this.r1Vz = keyDOP;
									this.K1Ix = true;
								}
								else if (current2.EventType == Quaratia.Constants.IxEventType.OnMouseOver || current2.EventType == Quaratia.Constants.IxEventType.OnMouseHover || current2.EventType == Quaratia.Constants.IxEventType.OnMouseMove)
								{
									this.r1Vz = keyDOP;
									this.K1Ix = false;
								}
								else
								{
									this.r1Vz = null;
								}
								this.ApplyIxCaseActions(current2.GetCaseEvents(), keyDOP);
							}
						}
					}
				}
			}
		}

		private void action_SetAdaptiveView(IxSetAdaptiveViewAction action)
		{
			// When this flag is set, switching adaptive views is ignored.
			if (this.z1IA)
			{
				return;
			}
						// With UseViewIfBreakpointSame set, null is passed as the view rather than the chosen
			// view ID.
			this.L1Ir = ((!action.UsingMatchingSizeView) ? this.C1VQ.uCEn().bm09()?.FspS(action.AdaptiveViewId) : null);
			this.C1VQ.uCEn().vm0T(this.L1Ir);
			// The page fragment is updated and the page load raised before objects are refreshed,
			// so the refresh and state update work on the new view.
			this.TopDiagram.Update(Qwt.awv.Normal(this.L1Ir, false, true, true, true));
			this.TopDiagram.kTz5(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Reset, this.i1V5, false, true));
			using (IDisposable stopWatch = DebuggingHelper.TimeIt(string.Empty))
			{
				// The readable RefreshDiagramObjects(null, false) is the evaluator's setup step T1g2
				// (null: every repeater of the top diagram is reloaded, inside l1VL, whose flag z1IA
				// makes this action ignore view switches raised by the reload).
				this.T1g2(null, false);
				this.PropagateStates(this.TopDiagram.DiagramObjects, false, false, false);
			}
			// Adaptive view events fire last, after the diagram reflects the new view.
			this.EvaluateAdaptiveViewEvents(action);
		}
	}
}
