/*
 * Keeps the list syxt of point objects in step with the shape kyR5's control points and handles
 * selecting, deleting, rounding, sharpening and nudging those points. Only Visible entries count,
 * and each is tagged with a loop number IyXY. Within a loop, points are ordered by their position
 * in syxt, so inserts reposition entries and neighbour lookups wrap within a list. Edits end in
 * fyRR, which refreshes control points, raises hot-zone changes and updates. A nudge series keeps
 * a single edit in uyxM until iyRO passes it to Editor.mMUh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace OSb
{
	public partial class VSR : fM3.UMV
	{
		/// <summary>
		/// Writes each loop's control points, transformed by the sizing rect, into consecutive syxt
		/// slots and tags them with their loop index. It returns early in OpenPen mode unless
		/// sizing, and also when not in Pen mode.
		/// </summary>
		public void YyOc(bool sizing = false)
		{
			// Stored before the mode checks, so it is refreshed even when the method returns
			// early.
			this.eyRn = this.kyR5.SizingRect;
			if (!sizing && jSk.DiagramModeExtMethods.OpenPen(Editor.cMjt()))
			{
				return;
			}
			if (!jSk.DiagramModeExtMethods.Pen(Editor.cMjt()))
			{
				return;
			}
			global::Geometry.AffineTransform sizingRect = this.kyR5.SizingRect.RChr();
			int loop = 0;
			int num = 0;
			// num is the running slot offset. With loops of 4 and 3 points, slots 0–3 get loop 0
			// and slots 4–6 get loop 1.
			foreach (List<CxA6.lxAZ> loopPoints in this.kyR5.MultipleControlPoints(0.0))
			{
				List<CxA6.lxAZ> points = jxqo.yxqY.iWvE(sizingRect, loopPoints);
				for (int i = 0; i < points.Count; i++)
				{
					this.uyON(i + num).ayX1(points[i], loop);
				}
				loop++;
				num += loopPoints.Count;
			}
			// Slots past the last written point (from 7 in that example) are left over from an
			// earlier, larger shape and get kyXK.
			for (int j = num; j < this.syxt.Count; j++)
			{
				this.syxt[j].kyXK();
			}
		}

		/// <summary>
		/// Reuses the existing entry at this index, or falls back to uyOe when the list is too
		/// short or the slot is null.
		/// </summary>
		private VSR.cWv uyON(int num)
		{
			VSR.cWv cWv = this.syxt.ElementAtOrDefault(num);
			if (cWv == null)
			{
				cWv = this.uyOe();
			}
			return cWv;
		}

		/// <summary>
		/// Adds a point into loop position.First, built from points[2] with points[1] and
		/// points[3]. When points[0] is a real vector, the previous neighbour gets points[0] and
		/// the next neighbour gets points[4]. The new point then becomes the only selection.
		/// </summary>
		private void eyOS(global::Geometry.Vector2D[] points, ValueTypes.ValuePair<int, int> position)
		{
			CxA6.lxAZ segment = new CxA6.lxAZ(points[2], points[1], points[3], true);
			// The slot index equals the number of visible points, so the first entry past them is
			// reused if there is one.
			VSR.cWv cWv = this.uyON(this.dyRb().Count<VSR.cWv>());
			cWv.Visible = true;
			cWv.ayX1(segment, position.First);
			// The point is removed and reinserted so it sits just before the point at
			// position.Second in its loop, not at the end of the list.
			this.syxt.Remove(cWv);
			// QyOn runs after the removal, so position.Second indexes the loop without the new
			// point and must be below that loop's visible count.
			VSR.cWv next = this.QyOn(position.First)[position.Second];
			int index = this.syxt.IndexOf(next);
			this.syxt.Insert(index, cWv);
			if (!points[0].HasNaN())
			{
				List<VSR.cWv> list = this.QyOn(cWv.IyXY);
				VSR.MyOL(cWv, list).LyXd(points[0]);
				VSR.ByOA(cWv, list).wyX8(points[4]);
			}
			this.RyRy(cWv, false);
			this.UpdateControlPoints(true);
		}

		/// <summary>
		/// Every query below builds on this filter, so hidden entries never count as points.
		/// </summary>
		internal IEnumerable<VSR.cWv> dyRb()
		{
			return this.syxt.Where((VSR.cWv kae) => kae.Visible);
		}

		internal List<VSR.cWv> QyOn(int loop)
		{
			return this.dyRb().Where((VSR.cWv kae) => kae.IyXY == loop).ToList<VSR.cWv>();
		}

		/// <summary>
		/// First and Last throw when the loop has no visible points.
		/// </summary>
		private VSR.cWv IyOU(int loop = 0)
		{
			return this.QyOn(loop).First<VSR.cWv>();
		}

		private VSR.cWv uyOY(int loop = 0)
		{
			return this.QyOn(loop).Last<VSR.cWv>();
		}

		/// <summary>
		/// Calls tyXI(false) on the first entry and tyXI(true) on the rest, then moves the entries
		/// to the end of syxt in reverse order. For example, [a, b, c] ends up as …, c, b, a.
		/// </summary>
		private void myO6(List<VSR.cWv> list)
		{
			bool flag = true;
			List<VSR.cWv>.Enumerator enumerator = list.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					VSR.cWv current = enumerator.Current;
					current.tyXI(!flag);
					this.syxt.Remove(current);
					flag = false;
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			for (int i = list.Count - 1; i >= 0; i--)
			{
				this.syxt.Add(list[i]);
			}
		}

		/// <summary>
		/// Number of distinct loops among the visible points.
		/// </summary>
		internal int TyR7()
		{
			return this.dyRb().Select((VSR.cWv kae) => kae.IyXY).Distinct<int>().Count<int>();
		}

		internal IEnumerable<VSR.cWv> uyR8()
		{
			return this.dyRb().Where((VSR.cWv kae) => kae.Selected);
		}

		internal IEnumerable<VSR.cWv> fyR9()
		{
			return this.dyRb().Where((VSR.cWv kae) => kae.pyXS.HigherSegmentExists);
		}

		private VSR.cWv qyRF()
		{
			return this.uyR8().First<VSR.cWv>();
		}

		/// <summary>
		/// Loop of the first selected point, or 0 when nothing is selected.
		/// </summary>
		private int PyR2()
		{
			if (this.uyR8().Any<VSR.cWv>())
			{
				return this.qyRF().IyXY;
			}
			return 0;
		}

		/// <summary>
		/// FyOr and PyOp step across all visible points, so they can cross into another loop. syOX
		/// and lyOj stay inside current's loop.
		/// </summary>
		private VSR.cWv FyOr(VSR.cWv current)
		{
			return VSR.ByOA(current, this.dyRb().ToList<VSR.cWv>());
		}

		private VSR.cWv PyOp(VSR.cWv current)
		{
			return VSR.MyOL(current, this.dyRb().ToList<VSR.cWv>());
		}

		private VSR.cWv syOX(VSR.cWv current)
		{
			List<VSR.cWv> majorPnts = this.QyOn(current.IyXY);
			return VSR.ByOA(current, majorPnts);
		}

		/// <summary>
		/// The index wraps through NumberExtensions.IncrementWrap using the list count, so the neighbour of the last
		/// point is looked up within the same list; current must be in the list.
		/// </summary>
		private static VSR.cWv ByOA(object current, List<VSR.cWv> intersection)
		{
			int num = intersection.IndexOf((VSR.cWv)current);
			global::Shared.Numerics.NumberExtensions.IncrementWrap(intersection.Count, ref num);
			return intersection[num];
		}

		private VSR.cWv lyOj(VSR.cWv current)
		{
			List<VSR.cWv> majorPnts = this.QyOn(current.IyXY);
			return VSR.MyOL(current, majorPnts);
		}

		/// <summary>
		/// Mirror of ByOA, stepping back with DecrementWrap.
		/// </summary>
		private static VSR.cWv MyOL(object current, List<VSR.cWv> intersection)
		{
			int num = intersection.IndexOf((VSR.cWv)current);
			global::Shared.Numerics.NumberExtensions.DecrementWrap(intersection.Count, ref num);
			return intersection[num];
		}

		/// <summary>
		/// Clears selection on each visible point and on its DyXn and uyXU, then drops eyxh. Hidden
		/// entries keep their flags.
		/// </summary>
		internal void yyOz()
		{
			IEnumerator<VSR.cWv> enumerator = this.dyRb().GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					VSR.cWv current = enumerator.Current;
					current.Selected = false;
					current.DyXn.Selected = false;
					current.uyXU.Selected = false;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			this.eyxh = null;
		}

		/// <summary>
		/// Selects the visible points whose tyX9 location lies inside bounds, adding to the current
		/// selection when preserveOldSelection is true.
		/// </summary>
		internal void nyRw(gxqi.Qxqy bounds, bool preserveOldSelection)
		{
			if (!preserveOldSelection)
			{
				this.yyOz();
			}
			using (IEnumerator<VSR.cWv> enumerator = this.dyRb().Where((VSR.cWv kae) => bounds.Contains(kae.tyX9())).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current.Selected = true;
				}
			}
			this.Wyv3().RaiseHotZonesChanged();
		}

		public void GyRt()
		{
			if (this.wyRl())
			{
				this.nyRw(this.kyR5.BoundingRect, true);
			}
		}

		internal void JyRh(int loop = 0)
		{
			this.RyRy(this.IyOU(loop), false);
		}

		internal void ryRM(int loop = 0)
		{
			this.RyRy(this.uyOY(loop), false);
		}

		/// <summary>
		/// Clearing the others first (unless curveOnly) leaves curve as the only selected point.
		/// </summary>
		internal void RyRy(VSR.cWv curve, bool curveOnly = false)
		{
			this.eyxh = null;
			if (!curveOnly)
			{
				this.yyOz();
			}
			curve.Selected = true;
			this.Wyv3().RaiseHotZonesChanged();
		}

		/// <summary>
		/// Unless GyO8, clears HigherSegmentExists on the last point of the selected loop and
		/// deletes the selected points. PyR2 is read again afterwards, so it falls back to loop 0
		/// if nothing stays selected.
		/// </summary>
		internal void byRT()
		{
			if (this.GyO8())
			{
				return;
			}
			this.UpdateControlPoints(false);
			this.ryR1(CxA6.lxAZ.Im74);
			this.uyOY(this.PyR2()).pyXS.HigherSegmentExists = false;
			this.DeleteSelectedPoints(false);
			this.uyOY(this.PyR2()).Selected = true;
		}

		internal void DeleteSelectedPoints(bool fromContextMenu)
		{
			if (fromContextMenu)
			{
				this.AyRm();
			}
			// When every visible point is selected, the whole shape goes through Editor.fMUv and
			// Editor.mMUh instead of deleting points one by one.
			if (this.dyRb().All((VSR.cWv kae) => kae.Selected))
			{
				Editor.mMUh(Editor.fMUv(new[] { this.kyR5 }, true, RetainAnn.None), true);
				Editor.cMjt().iygm();
				return;
			}
			// The loops are grouped before any deletion, so xyR0 and EyRv see each loop in full.
			List<IGrouping<int, VSR.cWv>> conv = this.dyRb().GroupBy((VSR.cWv kae) => kae.IyXY).ToList<IGrouping<int, VSR.cWv>>();
			this.xyR0(conv);
			List<VSR.cWv> selected = this.uyR8().ToList<VSR.cWv>();
			if (selected.Any<VSR.cWv>())
			{
				// The handle from myXa is disposed in finally, even if a deletion throws.
				IDisposable dr = selected.First<VSR.cWv>().myXa(true);
				try
				{
					this.EyRv(conv);
					foreach (VSR.cWv cwv2 in selected)
					{
						cwv2.Delete();
					}
					this.fyRR(false);
					this.eyvC.k0hw(false, null);
					this.JyRr = true;
					return;
				}
				finally
				{
					if (dr != null)
					{
						dr.Dispose();
					}
				}
			}
			// Runs only when xyR0 left nothing selected: the first point with a higher segment
			// gets gyXQ and is then reselected.
			List<VSR.cWv> endPoints = this.fyR9().ToList<VSR.cWv>();
			if (endPoints.Any<VSR.cWv>())
			{
				VSR.cWv cWv = endPoints.First<VSR.cWv>();
				IDisposable dr = cWv.myXa(true);
				try
				{
					cWv.gyXQ();
					this.fyRR(false);
					this.eyvC.k0hw(false, null);
				}
				finally
				{
					if (dr != null)
					{
						dr.Dispose();
					}
				}
				cWv.Selected = true;
			}
		}

		/// <summary>
		/// A loop that would keep exactly one unselected point is fully deselected. For example,
		/// with 3 points and 2 selected, 1 would remain, so none are deleted. A fully selected loop
		/// has 0 unselected points and stays selected.
		/// </summary>
		private void xyR0(IEnumerable<IGrouping<int, VSR.cWv>> conv)
		{
			foreach (IGrouping<int, VSR.cWv> grouping in conv)
			{
				if (grouping.Count((VSR.cWv kae) => !kae.Selected) == 1)
				{
					foreach (VSR.cWv cwv in grouping)
					{
						cwv.Selected = false;
					}
				}
			}
		}

		/// <summary>
		/// If a loop's last point is selected and has no higher segment, the last point in that
		/// loop whose pyXS has one loses it.
		/// </summary>
		private void EyRv(IEnumerable<IGrouping<int, VSR.cWv>> conv)
		{
			foreach (IGrouping<int, VSR.cWv> grouping in conv)
			{
				VSR.cWv cWv = grouping.Last<VSR.cWv>();
				if (grouping.Last<VSR.cWv>().Selected && !cWv.HigherSegmentExists)
				{
					List<VSR.cWv> list = grouping.Where((VSR.cWv kae) => kae.pyXS.HigherSegmentExists).ToList<VSR.cWv>();
					if (list.Any<VSR.cWv>())
					{
						list.Last<VSR.cWv>().pyXS.HigherSegmentExists = false;
					}
				}
			}
		}

		internal void RoundSelectedPoints(bool fromContextMenu, int handleMode = 3)
		{
			Action<VSR.cWv> arg = delegate (VSR.cWv k)
			{
				k.FyXC(handleMode);
			};
			// Rounding proceeds only if every selected point passes dmDA() or vmDX(). Sharpening
			// requires each to fail at least one of them.
			this.OyRs(fromContextMenu, arg, (VSR.cWv kae) => kae.pyXS.dmDA() || kae.pyXS.vmDX());
		}

		internal void SharpenSelectedPoints(bool fromContextMenu)
		{
			Action<VSR.cWv> arg = delegate (VSR.cWv k)
			{
				k.TyXZ();
			};
			this.OyRs(fromContextMenu, arg, (VSR.cWv kae) => !kae.pyXS.dmDA() || !kae.pyXS.vmDX());
		}

		/// <summary>
		/// Applies func to every selected point in one myXa batch. Afterwards it refreshes through
		/// fyRR when Jyvl is true, and otherwise sets KyRN and calls pCUc.
		/// </summary>
		private void OyRs(bool fromContextMenu, Action<VSR.cWv> func, Func<VSR.cWv, bool> testToProceed)
		{
			if (fromContextMenu)
			{
				this.AyRm();
			}
			List<VSR.cWv> list = this.uyR8().ToList<VSR.cWv>();
			if (list.All((VSR.cWv kae) => testToProceed(kae)))
			{
				if (!this.wyRl() && !this.GyO8())
				{
					this.fyO9(true);
				}
				IDisposable dr = list.First<VSR.cWv>().myXa(true);
				try
				{
					foreach (VSR.cWv obj in list)
					{
						func(obj);
					}
					if (this.Jyvl())
					{
						this.fyRR(false);
						this.eyvC.k0hw(false, null);
					}
					else
					{
						this.KyRN = true;
						this.pCUc();
					}
				}
				finally
				{
					if (dr != null)
					{
						dr.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Restores selection on eyxh. yyOz and RyRy set it to null, so this acts only if something
		/// set it again later.
		/// </summary>
		private void AyRm()
		{
			if (this.eyxh != null)
			{
				this.eyxh.Selected = true;
			}
		}

		public void tyRW(Direction direction, bool first)
		{
			List<VSR.cWv> list = this.uyR8().ToList<VSR.cWv>();
			if (!list.Any<VSR.cWv>())
			{
				return;
			}
			global::Geometry.Vector2D offset = global::Geometry.Vector2D.DirectionVectors[direction];
			// On the first nudge, the offset comes from Editor.XMYh using the bounds of the
			// selected points. Later nudges use the plain direction vector.
			if (first)
			{
				bool flag;
				gxqi.Qxqy bounds = exQj.dxQC.Nm6A((from kae in list
												   select kae.tyX9()).ToList<global::Geometry.Vector2D>());
				offset = Editor.XMYh(bounds, direction, out flag);
			}
			// The edit object is created only once per nudge series and stored for iyRO to commit;
			// UpdateControlPoints is toggled around its creation.
			if (this.uyxM == null)
			{
				this.UpdateControlPoints(false);
				this.uyxM = (VectorShapeEdit)list.First<VSR.cWv>().fCUt();
				this.UpdateControlPoints(true);
			}
			this.EyRJ(0.0, list, (double vcnx, VSR.cWv proper) => offset, true);
			// When wyRl is true, the per-point Update and OnChanged calls are skipped.
			if (this.wyRl())
			{
				return;
			}
			foreach (VSR.cWv k in list)
			{
				k.Update();
				k.OnChanged();
			}
		}

		/// <summary>
		/// Moves each point by point(coord, point) through pyXS.lmD6, then refreshes once for the
		/// whole list.
		/// </summary>
		private void EyRJ(double coord, List<VSR.cWv> list, Func<double, VSR.cWv, global::Geometry.Vector2D> point, bool undoable)
		{
			foreach (VSR.cWv cwv in list)
			{
				cwv.pyXS.lmD6(point(coord, cwv));
			}
			this.fyRR(undoable);
		}

		/// <summary>
		/// Offset that moves a point's X to vcnx and keeps its Y. For example, a point at (10, 5)
		/// with vcnx 30 gives (20, 0). ayRq does the same on Y.
		/// </summary>
		private static global::Geometry.Vector2D ryRu(double vcnx, object proper)
		{
			global::Geometry.Vector2D location = ((VSR.cWv)proper).tyX9();
			return new global::Geometry.Vector2D(vcnx - location.X, 0.0);
		}

		private static global::Geometry.Vector2D ayRq(double vcnx, object proper)
		{
			global::Geometry.Vector2D location = ((VSR.cWv)proper).tyX9();
			return new global::Geometry.Vector2D(0.0, vcnx - location.Y);
		}

		/// <summary>
		/// Moves the single selection from the first selected point to the previous visible point
		/// (onlyCurve) or the next one.
		/// </summary>
		internal void RyR4(bool onlyCurve)
		{
			VSR.cWv current = this.uyR8().FirstOrDefault<VSR.cWv>();
			if (current == null)
			{
				return;
			}
			VSR.cWv value;
			if (onlyCurve)
			{
				value = this.PyOp(current);
			}
			else
			{
				value = this.FyOr(current);
			}
			this.RyRy(value, false);
		}

		/// <summary>
		/// Clearing uyxM makes the next tyRW start a new edit.
		/// </summary>
		internal void iyRO()
		{
			if (this.uyxM != null)
			{
				Editor.mMUh(this.uyxM, true);
				this.uyxM = null;
			}
		}

		internal void fyRR(bool invalidate = false)
		{
			this.UpdateControlPoints(true);
			this.gyvk();
			this.Wyv3().RaiseHotZonesChanged();
			this.Update();
		}
	}
}
