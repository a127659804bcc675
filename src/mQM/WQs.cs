/*
 * Drives interactive handles for editing the gradient fill returned by owner.IOOu(): point handles
 * for Center and Axis1 (plus Axis2 when the fill is radial), a line handle, and one handle per
 * interior color stop. wO74 frames the handles in tOGk, builds the ellipse TOG6 for radial fills,
 * then tO7d places every handle from the fill's stops. Edits go back the other way through
 * EditedFill, which builds a new gradient from the handle positions and their stops and hands it
 * to the owner. Selection is one index: 0 is Center, 1..n are the visible stop zones by iOGC, and
 * n+1 is the far end. YOGx, when not Nada, names a selected point handle and takes precedence over
 * the index. The mouse overrides pick the zone under the cursor, select it, and forward drags and
 * releases to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Drawing;
using FrK8;
using FRF;
using GrVt;
using Irba;
using jrVc;
using K7T;
using lrbk;
using NU7;
using MathUtilities;
using P7V;

namespace mQM;

public class WQs : E0G.Q0q
{
	private readonly eQJ.CQo owner;

	private readonly SQ8.lQa lineZone;

	private readonly List<fQ0.cQQ> pointZones;

	private readonly List<TQZ.WQB> stopZones;

	/// <summary>
	/// Snap helper built fresh by KO7M at the start of each point drag. LO7H reads it without a
	/// null check, so KO7M must run first.
	/// </summary>
	internal tIn.DIx HOGd;

	/// <summary>
	/// Frame rectangle of the edited object, offset by nO3P(). Its qFWI() maps the fill's points
	/// into this frame.
	/// </summary>
	public zrxP.Erx4 tOGk = DrxM.prxs.Mc7t;

	/// <summary>
	/// Starts at 1.0, so a degenerate ellipse on the first Axis1 drag gets equal height and width.
	/// </summary>
	private double aspectRatio = 1.0;

	/// <summary>
	/// Ellipse used only for radial fills. InitializeRadialBounds sets it, MoveRadialPoint reshapes
	/// it, and UpdatePoint derives the handle positions from it.
	/// </summary>
	internal qrxm.Irxp TOG6;

	/// <summary>
	/// Positions within TOG6's unit frame. UpdatePoint multiplies TOG6.qFWI() by these to place the
	/// handles that were not dragged.
	/// </summary>
	private readonly Dictionary<GradientPointType, irxv.srxh> relativePointPositions = new Dictionary<GradientPointType, irxv.srxh>
	{
		{
			GradientPointType.Center,
			new irxv.srxh(0.5, 0.5)
		},
		{
			GradientPointType.Axis1,
			new irxv.srxh(0.0, 0.5)
		},
		{
			GradientPointType.Axis2,
			new irxv.srxh(0.5, 0.0)
		}
	};

	/// <summary>
	/// Nada means the selection, if any, is a stop zone found through selectedStopIndex.
	/// </summary>
	public GradientPointType YOGx = GradientPointType.Nada;

	private int selectedStopIndex;

	/// <summary>
	/// Set on press and cleared on release. gO70 skips rebuilding while it is set, and LFjJ drags
	/// only while it is set.
	/// </summary>
	private bool isPressed;

	private bool pressedOnLine;

	internal WrVD Fill => owner.IOOu();

	[System.Runtime.CompilerServices.SpecialName]
	public bool wOGn()
	{
		return Fill is Irba.RadialGradient;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public sR1 AOGI()
	{
		return owner.ROOe();
	}

	/// <summary>
	/// The three point zones start with no stop. Stop zones are created lazily by VO7A and kept for
	/// reuse.
	/// </summary>
	public WQs(eQJ.CQo a, sQP.HQ4 b)
		: base(b, true)
	{
		stopZones = new List<TQZ.WQB>();
		owner = a;
		lineZone = new SQ8.lQa(this);
		List<fQ0.cQQ> list = new List<fQ0.cQQ>();
		list.Add(new fQ0.cQQ(this, GradientPointType.Center, null));
		list.Add(new fQ0.cQQ(this, GradientPointType.Axis1, null));
		list.Add(new fQ0.cQQ(this, GradientPointType.Axis2, null));
		pointZones = list;
	}

	/// <summary>
	/// Bounds must be set before InitializeRadialBounds reads tOGk, and TOG6 must be built before
	/// tO7d shows the handles. The Axis2 handle is visible only for radial fills.
	/// </summary>
	public void wO74()
	{
		ClearSelection();
		if (AOGI() is SelectionButton selectionButton)
		{
			tOGk = selectionButton.GetButtonRect() + nO3P();
		}
		else
		{
			tOGk = AOGI().SizingRect.Translate(nO3P());
		}
		if (wOGn())
		{
			InitializeRadialBounds();
		}
		tO7d();
		ShowZone(lineZone);
		lineZone.WOG8();
		RO7T(GradientPointType.Axis2).Visible = wOGn();
	}

	/// <summary>
	/// The lowest stop goes to Center and the highest to Axis1. Ties keep the first minimum and the
	/// last maximum. For stops 0.0, 0.5, 1.0 both ends drop out, and 0.5 gets stop zone index 1. A
	/// minimum at 0.3 would stay in the list and also get its own zone.
	/// </summary>
	public void tO7d()
	{
		List<SrVL> list = Fill.TnN9().ToList();
		SrVL first = list[0];
		SrVL minStop = first;
		SrVL maxStop = first;
		foreach (SrVL item in list.Skip(1))
		{
			if (item.gnNW() >= maxStop.gnNW())
			{
				maxStop = item;
			}
			if (item.gnNW() < minStop.gnNW())
			{
				minStop = item;
			}
		}
		FO7k(Fill.Center, GradientPointType.Center, minStop);
		FO7k(Fill.xnNh(), GradientPointType.Axis1, maxStop);
		if (Fill is Irba.RadialGradient radialFill)
		{
			FO7k(radialFill.Offset, GradientPointType.Axis2, null);
		}
		// An end stop at or beyond 0 or 1 is represented only by its point handle.
		if (minStop.gnNW() < 0.0 || MathExtensions.IsZero(minStop.gnNW(), 1E-05))
		{
			list.Remove(minStop);
		}
		if (maxStop.gnNW() > 1.0 || MathExtensions.IsOne(maxStop.gnNW(), 1E-05))
		{
			list.Remove(maxStop);
		}
		// Existing zones are reused in order and extra ones are created. Zones beyond list.Count
		// are left as they were.
		int num = Math.Min(stopZones.Count, list.Count);
		for (int i = 0; i < num; i++)
		{
			VO7A(list[i], stopZones[i], i);
		}
		for (int j = num; j < list.Count; j++)
		{
			VO7A(list[j], null, j);
		}
	}

	public void FO7k(irxv.srxh a, GradientPointType b, SrVL c)
	{
		fQ0.cQQ cQQ = RO7T(b);
		ShowZone(cQQ);
		cQQ.cOGW(a);
		cQQ.bOGf = c;
	}

	/// <summary>
	/// Index c + 1 because index 0 is reserved for Center. A reused zone takes the value of
	/// a.cnNP() as its stop.
	/// </summary>
	public void VO7A(SrVL a, TQZ.WQB b, int c)
	{
		if (b == null)
		{
			b = new TQZ.WQB(this, a);
			stopZones.Add(b);
		}
		else
		{
			b.bOGf = a.cnNP();
		}
		ShowZone(b);
		b.TOGb();
		b.iOGC = c + 1;
	}

	private void ShowZone(y0d.k03 zone)
	{
		zone.Visible = true;
		dO3m(zone);
	}

	private void HideZone(y0d.k03 zone)
	{
		zone.Visible = false;
		MO3U(zone);
	}

	internal void IO7x()
	{
		owner.BOOj(EditedFill);
	}

	internal void YO79()
	{
		owner.HOO7(EditedFill);
	}

	internal void tO7m()
	{
		owner.bOOG(EditedFill);
	}

	/// <summary>
	/// Adds the point stops first, then the visible stop zones. A missing Axis1 stop becomes black
	/// at 1.0, and a missing Center stop becomes a WnfR() stop at 0.0. An Axis1 stop at 0.8 is set
	/// to 1.0. A Center stop at 0.2 is set to 0.0, but one at 1.0 is left alone. qnNw acts on the
	/// zone's own stop object.
	/// </summary>
	private WrVD EditedFill
	{
		get
		{
			irxv.srxh center = GetPointPosition(GradientPointType.Center);
			irxv.srxh axis1 = GetPointPosition(GradientPointType.Axis1);
			WrVD fill;
			if (wOGn())
			{
				fill = new Irba.RadialGradient(new irxv.srxh[] { center, axis1, GetPointPosition(GradientPointType.Axis2) });
			}
			else
			{
				fill = new UrbB.lrb0(new irxv.srxh[] { center, axis1 });
			}
			SrVL centerStop = null;
			SrVL endStop = null;
			foreach (fQ0.cQQ item in pointZones)
			{
				if (item.bOGf != null)
				{
					fill.inNA(item.bOGf);
					if (item.nOGp == GradientPointType.Center)
					{
						centerStop = item.bOGf;
					}
					else if (item.nOGp == GradientPointType.Axis1)
					{
						endStop = item.bOGf;
					}
				}
			}
			foreach (TQZ.WQB zone in VisibleStopZones)
			{
				fill.inNA(zone.bOGf);
			}
			if (endStop == null)
			{
				fill.inNA(new SrVL(1.0, XrKJ.WrKo.Black));
			}
			else if (!MathExtensions.IsOne(endStop.gnNW(), 1E-05) && endStop.gnNW() < 1.0)
			{
				endStop.qnNw(1.0);
			}
			if (centerStop == null)
			{
				fill.inNA(new SrVL(0.0, XrKJ.WrKo.WnfR()));
			}
			else if (!MathExtensions.IsOne(centerStop.gnNW(), 1E-05) && centerStop.gnNW() < 1.0)
			{
				centerStop.qnNw(0.0);
			}
			return fill;
		}
	}

	/// <summary>
	/// Hidden zones, and zones whose stop PO78 cleared, are excluded and stay pooled for reuse by
	/// hO7C.
	/// </summary>
	private IEnumerable<TQZ.WQB> VisibleStopZones => stopZones.Where((TQZ.WQB zone) => zone.Visible && zone.bOGf != null);

	/// <summary>
	/// Only indices strictly greater than index move, so room opens after it or the gap left by a
	/// deleted stop closes.
	/// </summary>
	private void ShiftStopIndices(int index, bool increase)
	{
		foreach (TQZ.WQB item in VisibleStopZones.Where((TQZ.WQB stopZone) => stopZone.iOGC > index))
		{
			if (increase)
			{
				item.iOGC++;
			}
			else
			{
				item.iOGC--;
			}
		}
	}

	private int CountStopsBefore(double fraction)
	{
		return VisibleStopZones.Count((TQZ.WQB zone) => zone.bOGf.gnNW() < fraction);
	}

	private TQZ.WQB FindStopZone(int index)
	{
		return VisibleStopZones.FirstOrDefault((TQZ.WQB zone) => zone.iOGC == index);
	}

	/// <summary>
	/// Renumbers the visible stops 1..n in position order, for example 0.7, 0.2 become indices 2,
	/// 1.
	/// </summary>
	internal void vO7h()
	{
		int num = 1;
		foreach (TQZ.WQB item in VisibleStopZones.OrderBy((TQZ.WQB stopZone) => stopZone.bOGf.gnNW()))
		{
			item.iOGC = num++;
		}
	}

	/// <summary>
	/// With 2 stops, 0 selects Center, 3 selects Axis1, and 4 or any negative value is ignored. The
	/// zone is selected only when nOGQ() is false.
	/// </summary>
	internal void dO7o(int a)
	{
		if (a < 0)
		{
			return;
		}
		int stopCount = VisibleStopZones.OrderBy((TQZ.WQB zone) => zone.bOGf.gnNW()).ToList().Count;
		if (a > stopCount + 1)
		{
			return;
		}
		VQm.kQp kQp;
		if (a == 0)
		{
			kQp = RO7T(GradientPointType.Center);
		}
		else if (a == stopCount + 1)
		{
			kQp = RO7T(GradientPointType.Axis1);
		}
		else
		{
			kQp = VisibleStopZones.FirstOrDefault((TQZ.WQB zone) => zone.iOGC == a);
		}
		if (kQp != null && !kQp.nOGQ())
		{
			AOGG(kQp, b: false);
		}
	}

	private irxv.srxh GetPointPosition(GradientPointType pointType)
	{
		return RO7T(pointType).EOGB;
	}

	internal irxv.srxh HO7f(GradientPointType a)
	{
		return RO7T(a).gF8P();
	}

	public fQ0.cQQ RO7T(GradientPointType a)
	{
		return pointZones.FirstOrDefault((fQ0.cQQ z) => z.nOGp == a);
	}

	public void HO7Z(GradientPointType a)
	{
		if (wOGn())
		{
			MoveRadialPoint(a);
		}
		else
		{
			MoveLinearPoint(a);
		}
	}

	/// <summary>
	/// After the ellipse changes, UpdatePoints repositions every handle except the dragged one.
	/// </summary>
	private void MoveRadialPoint(GradientPointType pointType)
	{
		irxv.srxh position = HO7f(pointType);
		irxv.srxh center = TOG6.Center;
		switch (pointType)
		{
		case GradientPointType.Center:
			// Dragging Center translates the whole ellipse by the drag delta.
			TOG6 += position - center;
			break;
		case GradientPointType.Axis1:
		{
			// When MathExtensions.IsNaN holds for the height/width ratio, the last stored ratio is used
			// instead, so dragging Axis1 keeps the ellipse in proportion.
			double ratio = TOG6.Height / TOG6.Width;
			if (MathExtensions.IsNaN(ratio))
			{
				ratio = aspectRatio;
			}
			else
			{
				aspectRatio = ratio;
			}
			irxv.srxh offset = position - center;
			TOG6 = qrxm.Irxp.JcGY(center, position, offset.VcjF() * ratio);
			break;
		}
		case GradientPointType.Axis2:
		{
			// When offset equals BcjK nothing is recomputed. Otherwise the axis end is
			// offset.IcjR(false) scaled by Math.Sqrt of the Vcji() ratio of the current axis
			// offset to the new offset, and offset.VcjF() becomes the height.
			irxv.srxh offset = position - center;
			if (offset != irxv.srxh.BcjK)
			{
				irxv.srxh axisPoint = TOG6.vFWO();
				double height = offset.VcjF();
				irxv.srxh axisOffset = axisPoint - center;
				double scale = axisOffset.Vcji() / offset.Vcji();
				irxv.srxh axisEnd = offset.IcjR(false) * Math.Sqrt(scale) + center;
				TOG6 = qrxm.Irxp.JcGY(center, axisEnd, height);
			}
			break;
		}
		}
		UpdatePoints(pointType);
	}

	/// <summary>
	/// With Shift held, the other end moves by the same delta, which keeps the line's vector.
	/// Dragging Center or Axis2 moves Axis1, and dragging Axis1 moves Center.
	/// </summary>
	private void MoveLinearPoint(GradientPointType pointType)
	{
		if (IsShiftDown())
		{
			GradientPointType otherType = pointType == GradientPointType.Axis1 ? GradientPointType.Center : GradientPointType.Axis1;
			fQ0.cQQ otherPoint = RO7T(otherType);
			fQ0.cQQ point = RO7T(pointType);
			irxv.srxh delta = point.gF8P() - point.fOGX;
			otherPoint.COGa(otherPoint.fOGX + delta);
		}
		OO7v();
	}

	internal void gO7w(fQ0.cQQ a)
	{
		tIn.DIx hOGd = this.HOGd;
		if (hOGd != null)
		{
			hOGd.Reset();
		}
		TOGO(GetPointIndex(a.nOGp));
		SelectPoint(a.nOGp);
	}

	/// <summary>
	/// The candidate point always sits at index 0. A radial non-center drag also snaps to the
	/// center, and a linear drag without Shift also snaps to the opposite end. With Shift both ends
	/// move together, so there is nothing to snap to.
	/// </summary>
	internal xrnm.wrnp KO7M(irxv.srxh a, GradientPointType b, FrbA c)
	{
		List<int> snapIndices = new List<int> { 0 };
		List<irxv.srxh> snapPoints = new List<irxv.srxh> { a };
		bool isCenter = b == GradientPointType.Center;
		if (wOGn())
		{
			if (!isCenter)
			{
				snapPoints.Add(HO7f(GradientPointType.Center));
			}
		}
		else if (!IsShiftDown())
		{
			snapPoints.Add(HO7f(isCenter ? GradientPointType.Axis1 : GradientPointType.Center));
		}
		this.HOGd = new tIn.DIx(tOGk, snapPoints, snapIndices);
		return this.HOGd.LgSo(irxv.srxh.BcjK, tOGk.Location, c, false);
	}

	private static bool IsShiftDown()
	{
		return B7o.O78.jq5V().gFR4(Quaratia.Constants.AxKeys.Shift);
	}

	internal xrnm.wrnp LO7H(FrbA a, irxv.srxh b)
	{
		return this.HOGd.LgSo(b, tOGk.Location, a, false);
	}

	internal void pO7V(FrbA a)
	{
		tIn.DIx hOGd = this.HOGd;
		if (hOGd != null)
		{
			hOGd.JgSW(a, tOGk, Gei.deX.ObjectSnapLineColor, false, Editor.xGCy());
		}
	}

	private void UpdatePoints(GradientPointType movedType)
	{
		UpdatePoint(GradientPointType.Center, movedType);
		UpdatePoint(GradientPointType.Axis1, movedType);
		UpdatePoint(GradientPointType.Axis2, movedType);
		OO7v();
	}

	private void UpdatePoint(GradientPointType pointType, GradientPointType movedType)
	{
		if (pointType != movedType)
		{
			irxv.srxh srxh = TOG6.qFWI() * relativePointPositions[pointType];
			RO7T(pointType).COGa(srxh);
		}
	}

	/// <summary>
	/// Stop zones are positioned along the line, so they must be refreshed after any endpoint
	/// moves.
	/// </summary>
	internal void OO7v()
	{
		foreach (TQZ.WQB item in VisibleStopZones)
		{
			item.TOGb();
		}
		lineZone.WOG8();
	}

	/// <summary>
	/// Maps the fill's points into the tOGk frame and finds the principal axes. If that succeeds,
	/// the axes are written back to the fill through the inverse transform. TOG6 is built from
	/// origin and height either way.
	/// </summary>
	private void InitializeRadialBounds()
	{
		LU5 transform = tOGk.qFWI();
		Irba.RadialGradient radialFill = Fill as Irba.RadialGradient;
		irxv.srxh center = transform * radialFill.Center;
		irxv.srxh axis1 = transform * radialFill.xnNh();
		irxv.srxh axis2 = transform * radialFill.Offset;
		bool flag = FrK8.RadialGradient.GetPrincipalAxes(axis1 - center, axis2 - center, out var origin, out var height);
		irxv.srxh axisEnd = origin + center;
		if (flag)
		{
			LU5 inverse = transform.D2c8();
			radialFill.BnNo(inverse * axisEnd);
			radialFill.Offset = inverse * (height + center);
		}
		TOG6 = qrxm.Irxp.JcGY(center, axisEnd, height.VcjF());
	}

	public void GO7B(out irxv.srxh a, out irxv.srxh b)
	{
		LU5 lU = tOGk.qFWI();
		a = lU * GetPointPosition(GradientPointType.Center);
		b = lU * GetPointPosition(GradientPointType.Axis1);
	}

	public irxv.srxh eO7b(double a)
	{
		GO7B(out var start, out var end);
		return lrVk.hrVA.HnX9(start, end, a);
	}

	/// <summary>
	/// The clamped value from cnZ6, on a line built end-to-start, is inverted: 0.25 becomes 0.75.
	/// </summary>
	public double TO7N(irxv.srxh a)
	{
		GO7B(out var start, out var end);
		double val = new rrKG.CrKq(end, start)
		{
			Point = a
		}.cnZ6();
		double num = MathExtensions.Clamp(val, 0.0, 1.0);
		return 1.0 - num;
	}

	/// <summary>
	/// Does nothing while pressed, so an outside refresh cannot rebuild handles mid-drag.
	/// </summary>
	public void gO70()
	{
		if (isPressed)
		{
			return;
		}
		LO7t();
		wO74();
	}

	/// <summary>
	/// The new stop takes the fill's current color at a. With stops at 0.3 (1) and 0.7 (2),
	/// inserting 0.5 counts 1 stop before it. The 0.7 stop moves to 3, the new stop becomes 2 and
	/// is selected. The first hidden zone is reused if there is one.
	/// </summary>
	public void hO7C(double a)
	{
		XrKJ.WrKo color = Fill.InN6(a);
		SrVL stop = new SrVL(a, color);
		int num = CountStopsBefore(a);
		ShiftStopIndices(num, increase: true);
		VO7A(stop, stopZones.FirstOrDefault((TQZ.WQB zone) => !zone.Visible), num);
		TOGO(num + 1);
		SetSelectedStop(num + 1);
	}

	/// <summary>
	/// Returns false when no visible stop zone has the selected index, for example when Center is
	/// selected. Later stops shift down, and selection moves to the previous index, never below 0.
	/// </summary>
	public bool PO78()
	{
		TQZ.WQB wQB = FindStopZone(EOGR());
		if (wQB == null)
		{
			return false;
		}
		ShiftStopIndices(EOGR(), increase: false);
		int index = Math.Max(0, EOGR() - 1);
		HideZone(wQB);
		wQB.bOGf = null;
		wQB.gF8K();
		TOGO(index);
		SetSelectedStop(index);
		return true;
	}

	public void LO7t()
	{
		foreach (fQ0.cQQ item in pointZones)
		{
			HideZone(item);
		}
		foreach (TQZ.WQB item2 in stopZones)
		{
			HideZone(item2);
		}
		if (lineZone != null)
		{
			HideZone(lineZone);
		}
	}

	private void SelectPoint(GradientPointType pointType)
	{
		GOGi(GetPointIndex(pointType));
		YOGx = pointType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int EOGR()
	{
		return selectedStopIndex;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal void GOGi(int a)
	{
		selectedStopIndex = a;
	}

	/// <summary>
	/// YOGx is cleared only when index names a stop (1..n). Index 0 or n+1 keeps the point type.
	/// </summary>
	private void SetSelectedStop(int index)
	{
		GOGi(index);
		if (index != 0 && index <= VisibleStopZones.Count())
		{
			YOGx = GradientPointType.Nada;
		}
	}

	/// <summary>
	/// Axis1 and Axis2 both map to n+1, the far end of the index range.
	/// </summary>
	private int GetPointIndex(GradientPointType pointType)
	{
		if (pointType == GradientPointType.Center)
		{
			return 0;
		}
		if (pointType != GradientPointType.Nada)
		{
			return VisibleStopZones.Count() + 1;
		}
		return -1;
	}

	/// <summary>
	/// The previous zone is captured before selection resets to Center, so it can still be released
	/// and refreshed afterwards.
	/// </summary>
	private void ClearSelection()
	{
		VQm.kQp kQp = vOGF();
		SetSelectedStop(0);
		YOGx = GradientPointType.Center;
		if (kQp != null)
		{
			kQp.VOGL(false);
			kQp.gF8K();
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal VQm.kQp vOGF()
	{
		if (YOGx != GradientPointType.Nada)
		{
			return RO7T(YOGx);
		}
		if (EOGR() < 1)
		{
			return null;
		}
		return FindStopZone(EOGR());
	}

	/// <summary>
	/// When b is true, the owner is also given the new fill and the selected index.
	/// </summary>
	internal void AOGG(VQm.kQp a, bool b)
	{
		ClearSelection();
		xOG2(a);
		if (b)
		{
			TOGO(EOGR());
		}
	}

	/// <summary>
	/// Sends the owner the rebuilt fill through IO7x, then the index.
	/// </summary>
	private void TOGO(int a)
	{
		IO7x();
		owner.sOOg(a);
	}

	internal void xOG2(VQm.kQp a)
	{
		if (a is fQ0.cQQ cQQ)
		{
			SelectPoint(cQQ.nOGp);
		}
		else if (a is TQZ.WQB z)
		{
			SetSelectedStop(z.iOGC);
		}
		a.gF8K();
	}

	/// <summary>
	/// A hit zone takes priority over the line. A press on the line that is neither left nor right
	/// falls through with pressedOnLine still set. A press on nothing forwards a Space key event to
	/// the owner and returns false.
	/// </summary>
	public override bool eFjT(C7v a, FrbA b)
	{
		isPressed = true;
		VQm.kQp kQp = FindZoneAtCursor();
		if (kQp != null)
		{
			kQp.qFjv(Editor.EG8k());
			kQp.VOGL(true);
			xOG2(kQp);
			return true;
		}
		irxv.srxh position = Editor.EG8k();
		if (lineZone.lOSW(position))
		{
			pressedOnLine = true;
			if (l50.i5Q.Left(a.CqSd()))
			{
				return lineZone.qFjv(position);
			}
			if (l50.i5Q.Right(a.CqSd()))
			{
				return lineZone.BFjr(position);
			}
		}
		owner.XOOY(this, new y7K(Quaratia.Constants.AxKeys.Space, null));
		isPressed = false;
		return false;
	}

	/// <summary>
	/// The selected zone receives the full press-to-release delta. Line actions fire only if the
	/// press started on the line and the release also lands on it.
	/// </summary>
	public override bool KFjn(C7v a, FrbA b)
	{
		VQm.kQp kQp = vOGF();
		if (kQp != null)
		{
			kQp.VOGL(false);
			irxv.srxh srxh = Editor.pGtI() - Editor.EG8k();
			kQp.Moved(srxh.X, srxh.Y);
		}
		isPressed = false;
		if (pressedOnLine && lineZone.lOSW(Editor.pGtI()))
		{
			pressedOnLine = false;
			if (l50.i5Q.Left(a.CqSd()))
			{
				return lineZone.EFjN();
			}
			if (l50.i5Q.Right(a.CqSd()))
			{
				return lineZone.kFjI();
			}
		}
		pressedOnLine = false;
		return base.KFjn(a, b);
	}

	/// <summary>
	/// Hovering over the line reports the position even when nothing is pressed.
	/// </summary>
	public override bool LFjJ(C7v a, FrbA b)
	{
		VQm.kQp kQp = vOGF();
		if (isPressed && kQp != null && kQp.nOGQ())
		{
			irxv.srxh delta = Editor.eGtk() - Editor.EG8k();
			kQp.EFjY(delta.X, delta.Y, Editor.eGtk(), b);
		}
		if (lineZone.lOSW(Editor.eGtk()))
		{
			lineZone.oFjm(Editor.eGtk());
		}
		return base.LFjJ(a, b);
	}

	/// <summary>
	/// Returns the first match in HotZones order, so overlapping handles resolve to the earlier
	/// one.
	/// </summary>
	private VQm.kQp FindZoneAtCursor()
	{
		return HotZones.OfType<VQm.kQp>().FirstOrDefault(ContainsCursor);
	}

	/// <summary>
	/// Editor is cleared after hiding. ContainsCursor and the mouse handlers read Editor, so they
	/// must not run after Exit.
	/// </summary>
	public void Exit()
	{
		ClearSelection();
		LO7t();
		Editor = null;
		pFjZ();
	}

	private bool ContainsCursor(VQm.kQp zone)
	{
		return zone.lOSW(Editor.EG8k());
	}
}
