/*
 * Handles drag-over feedback for a row list drawn as a tree. zLXK scrolls when the pointer is near
 * the viewport edge and maps the pointer to a row (LKt). It then climbs parent nodes through yLZt
 * until qLXl accepts one as the drop parent, setting the effect to Move, Copy or None. FindDropRow
 * and AdvanceDropRow move LKt and the marker row OKd, and UpdateDropMarker repaints old and new
 * rows through InvalidateRow. The nested list class can keep an item-to-position dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.Platform;
using fD0;
using gUig;
using k18N;
using l7E;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using pA5n = global::Geometry.Rect;
using dAPE = global::Quaratia.Geometry.Vector2D;
using YOL6;

namespace SZF
{
	
	public partial class TZL : TOLR
	{
		
		private partial class UVxN : IList<rDe>, ICollection<rDe>, IEnumerable<rDe>, IEnumerable
		{
			
			private readonly List<rDe> items;

			
			/// <summary>
			/// Maps each item to its position in items; it is written only while indexed is true.
			/// </summary>
			private readonly Dictionary<rDe, int> indexByItem;

			private bool indexed;

			private bool IsIndexed()
			{
				return indexed;
			}

			/// <summary>
			/// Turning the flag on writes every current item's position into the dictionary at
			/// once.
			/// </summary>
			public void XVx1(bool value)
			{
				indexed = value;
				RebuildIndex();
			}

			private void RebuildIndex()
			{
				if (!IsIndexed())
				{
					return;
				}
				for (int i = 0; i < items.Count; i++)
				{
					indexByItem[items[i]] = i;
				}
			}

			/// <summary>
			/// Lowers the stored position of each item from start onward by one; it does nothing
			/// when not indexed.
			/// </summary>
			private void ShiftIndicesDown(int start)
			{
				if (IsIndexed())
				{
					for (int i = start; i < items.Count; i++)
					{
						Dictionary<rDe, int> dictionary = indexByItem;
						rDe key = items[i];
						int num = dictionary[key];
						dictionary[key] = num - 1;
					}
				}
			}
		}

		protected internal override void zLXK(u18g args)
		{
			// The drop is refused (effect None, marked handled) unless both bOsI() and uKm hold.
			if (!bOsI() || !uKm)
			{
				args.P18L(AxDragDropEffects.None);
				args.j18U(true);
				return;
			}
			dAPE location = args.Location;
			double scrollY = location.Y;
			// Example: viewport top 100 and contentY 105 gives 5 < 10, so scrollY drops by 10. The
			// bottom edge works the same way with +10.
			double contentY = scrollY + uO9r().Y;
			pA5n viewport = Host.ViewportBounds;
			if (contentY - viewport.Location.Y < 10.0)
			{
				scrollY -= 10.0;
			}
			viewport = Host.ViewportBounds;
			if (viewport.Bottom - contentY < 10.0)
			{
				scrollY += 10.0;
			}
			ESg(CZS(scrollY));
			args.P18L(AxDragDropEffects.Move);
			args.j18U(true);
			int oldRow = LKt;
			int oldMarker = OKd;
			location = args.Location;
			// A pointer within 10 units of the top means a drop before the first row, shown as LKt
			// = -1.
			if (location.Y < 10.0)
			{
				LKt = -1;
			}
			else
			{
				location = args.Location;
				// The pointer sits 10 units below its row line; when oZZ finds no row, the last
				// row is used.
				int row = oZZ(location.Y - 10.0, false);
				LKt = ((row == -1) ? (ySD() - 1) : row);
			}
			bool external = PSp() && aLXZ(args.Data);
			List<rDe> nodes = args.Data.p1Cv<List<rDe>>(ELQe.ULf1(31638));
			if (LKt == -1)
			{
				if (external)
				{
					args.P18L(AxDragDropEffects.Copy);
				}
				else
				{
					args.P18L(qLXl(nodes, null) ? AxDragDropEffects.Move : AxDragDropEffects.None);
				}
				OKd = -1;
				InvalidateRow(0);
				UpdateDropMarker(oldRow, oldMarker, args.F18q());
				return;
			}
			if (args.F18q() == AxDragDropEffects.None)
			{
				UpdateDropMarker(oldRow, oldMarker, args.F18q());
				return;
			}
			// Internal drags must carry at least one node, and nodes[0] must belong to this
			// control.
			if (nodes != null && (nodes.Count < 1 || nodes[0].nCS() != this))
			{
				args.P18L(AxDragDropEffects.None);
				UpdateDropMarker(oldRow, oldMarker, args.F18q());
				return;
			}
			rDe target = eZb(LKt);
			location = args.Location;
			// The depth comes from X in columns of 18 after a 9-unit margin. Example: X = 45 gives
			// (int)36 / 18 = 2, minus 1, so 1.
			int indent = (int)(location.X - 9.0) / 18 - 1;
			rDe lastNode = eZb(ySD() - 1);
			location = args.Location;
			// Below the bottom of the last row, the drop goes one level above the target row.
			if (location.Y > UZu(ySD() - 1) + gUig.yUir.WUEO.Height + hLXc(lastNode))
			{
				indent = target.Indent - 1;
			}
			rDe node = target;
			bool accepted = external;
			if (TLWX())
			{
				if (indent != JSR().Indent - 1)
				{
					// Climb from the target by the difference in depth, then keep climbing until
					// qLXl accepts or the ancestors run out.
					for (int step = 0; step < target.Indent - indent; step++)
					{
						node = node.yLZt();
					}
					FindDropRow(node);
					while (!accepted)
					{
						accepted = qLXl(nodes, node);
						if (accepted || node == null)
						{
							break;
						}
						node = node.yLZt();
						if (node != null)
						{
							FindDropRow(node);
						}
						else
						{
							AdvanceDropRow();
						}
					}
				}
				else
				{
					AdvanceDropRow();
					if (!accepted)
					{
						accepted = qLXl(nodes, null);
					}
				}
			}
			else
			{
				// Here a candidate shallower than the first dragged node is swapped for its first
				// child (UDX(0)), or null if it has none.
				int topIndent = nodes[0].Indent;
				FindDropRow(node);
				while (!accepted)
				{
					accepted = qLXl(nodes, node);
					if (accepted || node == null)
					{
						break;
					}
					if (node.Indent < topIndent)
					{
						node = (node.OCf() ? node.UDX(0) : null);
						if (node != null)
						{
							OKd = JZH(node);
							LKt = OKd;
						}
					}
					else
					{
						node = node.yLZt();
						if (node != null)
						{
							FindDropRow(node);
						}
						else
						{
							AdvanceDropRow();
						}
					}
				}
			}
			// For external data accepted starts true, so the loops above never run and the effect
			// is Copy.
			if (external)
			{
				args.P18L(AxDragDropEffects.Copy);
			}
			else
			{
				args.P18L(accepted ? AxDragDropEffects.Move : AxDragDropEffects.None);
			}
			UpdateDropMarker(oldRow, oldMarker, args.F18q());
		}

		
		/// <summary>
		/// Repaints the current and previous row and marker; hlY records whether any drop effect is
		/// shown.
		/// </summary>
		private void UpdateDropMarker(int oldRow, int oldMarker, AxDragDropEffects effect)
		{
			hlY = effect != AxDragDropEffects.None;
			InvalidateRow(LKt);
			if (OKd != LKt)
			{
				InvalidateRow(OKd);
			}
			if (oldMarker != OKd)
			{
				InvalidateRow(oldMarker);
			}
			if (oldRow != LKt)
			{
				InvalidateRow(oldRow);
			}
		}

		
		/// <summary>
		/// OKd becomes node's row. Scanning down from LKt, it stops before the first row dSE
		/// rejects, at the first non-QCn row one level deeper than node, or at a row whose FC8 is
		/// its parent's YRr() minus one when the next row is at most one level deeper.
		/// </summary>
		private void FindDropRow(rDe node)
		{
			OKd = JZH(node);
			if (OKd == LKt)
			{
				return;
			}
			for (int row = LKt; row < ySD(); row++)
			{
				rDe current = eZb(row);
				if (!dSE(node, current))
				{
					LKt = row - 1;
					return;
				}
				if (current.QCn())
				{
					continue;
				}
				if (current.Indent == node.Indent + 1)
				{
					LKt = row;
					return;
				}
				if (current.FC8() == current.yLZt().YRr() - 1)
				{
					rDe next = ((row < ySD() - 1) ? eZb(row + 1) : null);
					if (next == null || next.Indent - node.Indent <= 1)
					{
						LKt = row;
						return;
					}
				}
			}
		}

		
		/// <summary>
		/// Clears the marker and sets LKt to the row just before the next row whose yLZt() is null,
		/// or to the last row.
		/// </summary>
		private void AdvanceDropRow()
		{
			OKd = -1;
			bool flag = false;
			for (int row = LKt + 1; row < ySD(); row++)
			{
				if (eZb(row).yLZt() == null)
				{
					LKt = row - 1;
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				LKt = ySD() - 1;
			}
		}

		private void InvalidateRow(int row)
		{
			// The width is the greater of the viewport width and Width, plus 2.
			Size2D extent = Host.ViewportSize;
			double width;
			if (extent.Width > Width)
			{
				extent = Host.ViewportSize;
				width = extent.Width;
			}
			else
			{
				width = Width;
			}
			width += 2.0;
			if (row == -1)
			{
				// Row -1 repaints a thin strip at the top, half the WUEO height plus 2 tall.
				Host.InvalidateBounds(new pA5n(-1.0, -1.0, width, gUig.yUir.WUEO.Height / 2.0 + 2.0), this);
				return;
			}
			if (row < 0 || row >= ySD())
			{
				return;
			}
			i7G item = FZi(row);
			if (item == null)
			{
				return;
			}
			// The band starts half the WUEO height above the row's top so the drop line drawn
			// there is repainted.
			double top = UZu(row) - gUig.yUir.WUEO.Height / 2.0;
			double height = item.Height + gUig.yUir.WUEO.Height + 2.0;
			Host.InvalidateBounds(new pA5n(-1.0, top, width, height), this);
		}

		/// <summary>
		/// The base version rejects every drop; overrides decide which parents accept the nodes.
		/// </summary>
		public virtual bool qLXl(List<rDe> nodes, rDe target)
		{
			return false;
		}

		protected internal override void nLXa(u18g args)
		{
			// With no row, the top strip is repainted and COF6(false, false) is called; otherwise
			// an active row is repainted and reset.
			if (LKt < 0)
			{
				InvalidateRow(0);
				COF6(false, false);
			}
			if (uKm && jOsr() && LKt >= 0)
			{
				InvalidateRow(LKt);
				LKt = -1;
			}
			uKm = false;
			base.nLXa(args);
		}

		
		private void OnFlagChanged(bool value)
		{
			zOsc(value);
		}

		
		private void OnFlagToggled(bool value)
		{
			zOsc(value);
		}

		
		private void OnFlagSet(bool value)
		{
			zOsc(value);
		}

		
		private bool MatchesFilter(rDe node)
		{
			return llL(node);
		}

		
		private bool IsFilterMatch(rDe node)
		{
			return llL(node);
		}

		protected override bool xLXk()
		{
			return false;
		}

		public IEnumerable<rDe> XSn(rDe node)
		{
			return HKn.hVxG(node);
		}

		public IEnumerable<rDe> xSe(rDe node)
		{
			return HKn.rVx3(node);
		}

		public bool LS0(rDe node)
		{
			return HKn.UVxB(node);
		}

		public bool vSW(rDe node)
		{
			return HKn.cVxY(node);
		}
	}
}
