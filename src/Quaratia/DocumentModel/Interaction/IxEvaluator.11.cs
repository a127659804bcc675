/*
 * Applies interaction actions to diagram objects: visibility of tree nodes, opacity, focus,
 * selection, text, list options, and paging and row data of repeaters. Most changes run inside a
 * scope opened by V1cQ(path, false), either directly, through Eval, or through Visit. When the
 * path passes through a repeater other than the current one in i1V0, Visit runs the action once
 * per item returned by n1VH, setting i1V0 and O1VW before each run. SetSelected recurses through
 * references, layers and dynamic panels and raises select events through e1c3. EvalDelayed and
 * SaveDirtyState share the collections n1IM, z1VJ and P1V2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DataDesign;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Groups;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Styles;
using Quaratia.Utility;

namespace Quaratia.DocumentModel.Interaction
{
	public partial class IxEvaluator
	{
		/// <summary>
		/// Sets Visible on every child and recurses only into expanded children, so a collapsed
		/// child gets the value but its own children keep theirs; the node passed in is not
		/// changed.
		/// </summary>
		private void SetVisibility(TreeNodeObject node, bool val)
		{
			foreach (TreeNodeObject childNode in node.ChildNodes)
			{
				childNode.Visible = val;
				if (!childNode.IsExpanded)
				{
					continue;
				}
				SetVisibility(childNode, val);
			}
		}

		private void Animate(IPath path, DiagramObject obj, double val)
		{
			Visit(delegate
			{
				SetPanelOpacity(obj, val);
			}, path);
		}

		/// <summary>
		/// val is a percentage: 50 becomes 0.5. Any object other than a dynamic panel changes its
		/// whole Diagram's opacity, which affects everything drawn on that diagram.
		/// </summary>
		private void SetPanelOpacity(DiagramObject obj, double val)
		{
			if (obj is DynamicPanel dynamicPanel)
			{
				dynamicPanel.OverrideOpacity = val / 100.0;
			}
			else
			{
				obj.Diagram.Opacity = val / 100.0;
			}
		}

		private double GetOpacity(IPath path, DiagramObject obj)
		{
			return Eval(path, () => obj.Opacity);
		}

		private void SetFocus(IPath path, DiagramObject obj, Func<bool> eval)
		{
			Visit(delegate
			{
				// The first delegate receives the render transform and stores the result of eval
				// in FocusNeedsToBeSet; the second delegate does nothing, so eval is only called
				// from the first.
				Result<RenderTransform, RenderTransform>.Do(obj.GetWPFRenderTransform(), delegate(RenderTransform visible)
				{
					visible.FocusNeedsToBeSet = eval();
				}, delegate
				{
				}).Default();
			}, path);
		}

		private void SetSelected(IPath path, DiagramObject obj, bool exp)
		{
			DynamicPanel dynamicPanel = obj as DynamicPanel;
			Layer layer = obj as Layer;
			ReferenceDiagramObject reference = obj as ReferenceDiagramObject;
			// Only plain objects already in the requested state return early. Layers, panels and
			// references always recurse, because their children may differ from the container's
			// own flag.
			if (exp == obj.Selected && dynamicPanel == null && layer == null && reference == null)
			{
				return;
			}
			if (reference != null)
			{
				// The copy gets the reference's guid in both Expanded and Collapsed, so each child
				// is addressed through the reference; its target is then reset for each child.
				IPath path2 = (IPath)path.Copy();
				path2.Expanded.Add(reference.GetGuid());
				path2.Collapsed.Add(reference.GetGuid());
				// ToList takes a snapshot of the children before the recursion runs.
				foreach (DiagramObject item in reference.DiagramObjects.ToList())
				{
					path2.SetTarget(item.GetGuid());
					IDisposable disposable = h1cf(reference.GetGuid(), null);
					try
					{
						SetSelected(path2, item, exp);
					}
					finally
					{
						disposable?.Dispose();
					}
				}
			}
			else
			{
				if (layer != null || dynamicPanel != null)
				{
					IPath path3 = (IPath)path.Copy();
					List<DiagramObject> enumerable = (layer != null) ? layer.DiagramObjects.ToList() : dynamicPanel.PanelDiagrams.SelectMany((Quaratia.DocumentModel.Objects.Diagram dw) => dw.DiagramObjects).ToList();
					foreach (DiagramObject item2 in enumerable)
					{
						path3.SetTarget(item2.GetGuid());
						SetSelected(path3, item2, exp);
					}
				}
				// Reached for layers, panels and plain objects; a reference's own Selected flag is
				// never set, but its events below still fire.
				obj.Selected = exp;
			}
			// OnSelect or OnDeselect is raised first, then OnSelectedChange, for every object that
			// did not return early.
			e1c3(obj, path, exp ? IxEventType.OnSelect : IxEventType.OnDeselect);
			e1c3(obj, path, IxEventType.OnSelectedChange);
		}

		private void SetSelectedOption(IPath path, ListObject list, ListOption option)
		{
			Visit(delegate
			{
				list.SelectOption(option);
			}, path);
		}

		private void SetText(IPath path, DiagramObject obj, Func<object> eval)
		{
			Visit(delegate
			{
				if (obj is BuiltinPasswordField builtinPasswordField)
				{
					string text = null;
					if (InteractionMap.TryGetValue(obj.ObjectType, out var value))
					{
						// With an InteractionMap entry the value is a string cut to
						// MaxValueLength: a limit of 8 turns "abcdefghij" into "abcdefgh".
						text = (string)eval();
						if (text.Length > value.MaxValueLength)
						{
							text = text.SafeSubstring(0, value.MaxValueLength);
						}
					}
					if (text != null)
					{
						builtinPasswordField.ActualPwd = text;
					}
					else
					{
						// Without a map entry, Id receives the evaluated value, except that a
						// StringLiteral equal to SystemSpecial.Password_Count makes Id take the
						// current ActualPwd. eval may run twice here.
						builtinPasswordField.Id = ((!(eval() is StringLiteral stringLiteral) || !(stringLiteral.Value == SystemSpecial.Password_Count)) ? ((object)eval()) : ((object)builtinPasswordField.ActualPwd));
					}
				}
				else if (obj is TextBoxBase)
				{
					// File-type text boxes are left unchanged, though WPFInvalidate still runs for
					// them.
					if (!(((TextBoxBase)obj).type == IXTextBoxType.File))
					{
						string text2 = null;
						if (InteractionMap.TryGetValue(obj.ObjectType, out var value2))
						{
							text2 = (string)eval();
							if (text2.Length > value2.MaxValueLength)
							{
								text2 = text2.SafeSubstring(0, value2.MaxValueLength);
							}
						}
						if (text2 != null)
						{
							obj.SetText(text2);
						}
						else
						{
							// Without a map entry the value must be TextData; with no expression
							// runs it is stored as plain text, otherwise as TextData.
							TextData textData = (TextData)eval();
							if (textData.ExpressionRunCount == 0)
							{
								obj.SetText(textData.GetText());
							}
							else
							{
								obj.SetTextData(textData);
							}
						}
					}
				}
				else if (obj is BuiltinBreadCrumb)
				{
					if (eval() is ListLiteral)
					{
						// List values are joined with "|": a list of a, b, c becomes "a|b|c".
						List<string> list = new List<string>();
						foreach (object value3 in ((ListLiteral)eval()).Values)
						{
							list.Add(value3.ToString());
						}
						obj.SetText(string.Join("|", list));
					}
					else
					{
						obj.SetText((string)eval());
					}
				}
				else
				{
					object obj2 = eval();
					if (obj2 is ListLiteral)
					{
						List<string> list2 = new List<string>();
						foreach (object value4 in ((ListLiteral)obj2).Values)
						{
							list2.Add(value4.ToString());
						}
						obj.SetText(string.Join("|", list2));
					}
					else
					{
						obj.SetText(obj2.ToString());
					}
				}
				WPFInvalidate(obj);
			}, path);
		}

		private string GetText(IPath path, IHasText obj)
		{
			return Eval(path, () => obj.GetText());
		}

		private void SetStartPage(IPath path, Repeater rp, int page)
		{
			IDisposable disposable = V1cQ(path, false);
			try
			{
				rp.RepeaterChain.StartPage = page;
			}
			finally
			{
				disposable?.Dispose();
			}
		}

		private void SetItemsPerPage(IPath path, Repeater rp, int count)
		{
			IDisposable disposable = V1cQ(path, false);
			try
			{
				rp.RepeaterChain.SetItemsPerPage(count);
			}
			finally
			{
				disposable?.Dispose();
			}
		}

		/// <summary>
		/// Appends each source row after the existing rows, copying columns by position, so source
		/// column j must match repeater column j. A repeater with 3 rows given 2 rows gets new rows
		/// 3 and 4.
		/// </summary>
		private void SetRdoData(IPath path, Repeater rp, DataDataSet obj)
		{
			IDisposable disposable = V1cQ(path, false);
			try
			{
				DataDataSet repeaterData = rp.Data;
				for (int i = 0; i < obj.CountRows(); i++)
				{
					int newRow = repeaterData.CountRows();
					repeaterData.AddRow(false);
					for (int j = 0; j < obj.CountCols(); j++)
					{
						repeaterData.SetCellData(newRow, j, obj.GetCellData(i, j), false, true);
					}
				}
			}
			finally
			{
				disposable?.Dispose();
			}
		}

		/// <summary>
		/// The row list in z1IO for this path is kept in line with the deletions. When the path has
		/// no entry, a new list is updated but not stored.
		/// </summary>
		private void DeleteRows(IPath path, Repeater rp, List<int> rows)
		{
			List<int> value;
			if (!z1IO.ContainsKey(path))
			{
				value = new List<int>();
			}
			else
			{
				value = z1IO[path];
			}
			List<int> list2 = value;
			IDisposable disposable = V1cQ(path, false);
			try
			{
				DataDataSet repeaterData = rp.Data;
				// Deletes from the end of rows backwards, so with ascending indexes an earlier
				// deletion cannot shift a row still to be deleted.
				for (int num = rows.Count - 1; num >= 0; num--)
				{
					int num2 = rows[num];
					repeaterData.DeleteRow(num2, false);
					if (list2 == null)
					{
						break;
					}
					// Stored indexes above the deleted row move down by one and an equal index is
					// dropped: deleting row 5 turns [2, 5, 7] into [2, 6].
					for (int num3 = list2.Count - 1; num3 >= 0; num3--)
					{
						if (list2[num3] > num2)
						{
							List<int> list3;
							List<int> list4 = (list3 = list2);
							int index;
							int index2 = (index = num3);
							index = list3[index];
							list4[index2] = index - 1;
						}
						else if (list2[num3] == num2)
						{
							list2.RemoveAt(num3);
						}
					}
				}
			}
			finally
			{
				disposable?.Dispose();
			}
		}

		private void SetRdoRow(IPath path, Repeater rp, List<int> rows, DataDataSet obj)
		{
			IDisposable disposable = V1cQ(path, false);
			try
			{
				DataDataSet states = rp.Data;
				// Each source row is a pair: column 0 holds a column name and column 1 the value
				// to write into that column of every listed row.
				for (int i = 0; i < obj.CountRows(); i++)
				{
					string strValue = obj.GetCellData(i, 0).GetText();
					CellData cellData = obj.GetCellData(i, 1);
					int cellType = states.GetCellType(states.GetColFromName(strValue).DataCol);
					foreach (int item in rows)
					{
						V1cY(s1VX.Peek(), rp, item);
						CellData cellData2 = cellData;
						StringLiteral expression = cellData2.Expression;
						// The expression is evaluated again for each target row inside the h1cf
						// and m1g7 scopes, and the same CellData instance is reused, so
						// CachedValue is overwritten before each SetCellData call.
						IDisposable disposable2 = h1cf(rp.GetGuid(), item);
						try
						{
							IDisposable disposable3 = m1g7(rp, null);
							try
							{
								if ((object)expression != null)
								{
									cellData2.CachedValue = y1NS(expression);
								}
							}
							finally
							{
								disposable3?.Dispose();
							}
						}
						finally
						{
							disposable2?.Dispose();
						}
						states.SetCellData(item, cellType, cellData2, false, true);
					}
				}
				// V1ci runs once, after all pairs and rows have been written.
				V1ci();
			}
			finally
			{
				disposable?.Dispose();
			}
		}

		/// <summary>
		/// Returns the result of func evaluated inside the path scope; the scope is disposed even
		/// if func throws.
		/// </summary>
		private T Eval<T>(IPath path, Func<T> func)
		{
			IDisposable disposable = V1cQ(path, false);
			try
			{
				return func();
			}
			finally
			{
				disposable?.Dispose();
			}
		}

		private void Visit(Action a, IPath path)
		{
			Guid outerRepeater = ((i1V0 == null) ? Guid.Empty : i1V0.GetGuid());
			// An empty path falls back to B1VC for finding the ancestor.
			Guid leastCommonAncestor = (path.IsEmpty() ? GetLeastCommonAncestor(B1VC) : GetLeastCommonAncestor(path));
			bool noAncestor = leastCommonAncestor == Guid.Empty;
			bool flag = outerRepeater != Guid.Empty;
			Repeater outer = null;
			// The action runs once when there is no ancestor, when the ancestor is the current
			// repeater, or when the ancestor path resolves to null. K1co is held only when an
			// outer repeater is set and there is no ancestor.
			if (noAncestor || outerRepeater == leastCommonAncestor || (outer = ToRepeater(path)) == null)
			{
				IDisposable disposable = (flag && noAncestor) ? K1co() : null;
				try
				{
					IDisposable disposable1 = V1cQ(path, false);
					try
					{
						a();
					}
					finally
					{
						disposable1?.Dispose();
					}
				}
				finally
				{
					disposable?.Dispose();
				}
				return;
			}
			IDisposable disposable2 = flag ? K1co() : null;
			try
			{
				// Otherwise the action runs once per item of the ancestor repeater, with i1V0 and
				// O1VW set and z1cd and V1cQ scopes held for each run.
				foreach (int item in n1VH(outer))
				{
					i1V0 = outer;
					O1VW = item;
					IDisposable disposable3 = z1cd(path, null);
					try
					{
						IDisposable disposable4 = V1cQ(path, false);
						try
						{
							a();
						}
						finally
						{
							disposable4?.Dispose();
						}
					}
					finally
					{
						disposable3?.Dispose();
					}
				}
			}
			finally
			{
				disposable2?.Dispose();
			}
		}

		/// <summary>
		/// Returns the first Collapsed guid where Expanded has ended or differs: Expanded [A] and
		/// Collapsed [A, B] give B. Equal counts always give Guid.Empty.
		/// </summary>
		private static Guid GetLeastCommonAncestor(object repeater)
		{
			IPath path = (IPath)repeater;
			if (path.Expanded.Count == path.Collapsed.Count)
			{
				return Guid.Empty;
			}
			for (int i = 0; i < path.Collapsed.Count; i++)
			{
				if (path.Expanded.Count == i || path.Expanded[i] != path.Collapsed[i])
				{
					return path.Collapsed[i];
				}
			}
			return Guid.Empty;
		}

		/// <summary>
		/// Rebuilds the shared prefix of the path, targets the first diverging guid and resolves it
		/// against TopDiagram; the cast throws if the result is not a Repeater.
		/// </summary>
		private Repeater? ToRepeater(IPath path)
		{
			IPath path2 = new IPath(path.Root, (List<Guid>)null, (List<Guid>)null, default(Guid));
			for (int i = 0; i < path.Collapsed.Count; i++)
			{
				Guid guid = path.Collapsed[i];
				if (i == path.Expanded.Count || path.Expanded[i] != guid)
				{
					path2.SetTarget(guid);
					break;
				}
				path2.Expanded.Add(guid);
				path2.Collapsed.Add(guid);
			}
			return (Repeater)path2.Resolve(TopDiagram);
		}

		private IDisposable Collect()
		{
			return DisposableAction.Create(new Func<bool>(Y1Vh), z1IA);
		}

		private void EvalDelayed(IxAction action, IPath path, Repeater rp)
		{
			// While ItemId is not -1 the only effect is setting t1Vk.
			if (ItemId != -1)
			{
				t1Vk = true;
				return;
			}
			// If z1VJ records this path for the action, the path leaves n1IM and p1V9 runs at
			// once; otherwise the path is added to n1IM once, compared with ==.
			if (z1VJ.ContainsKey(action) && z1VJ[action].Any((IPath p) => p == path))
			{
				n1IM.RemoveAll((IPath p) => p == path);
				p1V9(path, rp);
				return;
			}
			if (!n1IM.Any((IPath p) => p == path))
			{
				n1IM.Add(path);
			}
		}

		private IDisposable SaveDirtyState()
		{
			// The three collections are copied and then cleared; disposing replaces the fields
			// with the copies, discarding anything added in between. The dictionary copies share
			// their inner lists with the originals.
			List<IPath> savedDirty = new List<IPath>(n1IM);
			Dictionary<IxAction, List<IPath>> savedLastAction = new Dictionary<IxAction, List<IPath>>(z1VJ);
			Dictionary<int, List<IPath>> savedLastCaseGroup = new Dictionary<int, List<IPath>>(P1V2);
			n1IM.Clear();
			z1VJ.Clear();
			P1V2.Clear();
			return new DisposableAction(delegate
			{
				n1IM = savedDirty;
				z1VJ = savedLastAction;
				P1V2 = savedLastCaseGroup;
			}, null);
		}
	}
}
