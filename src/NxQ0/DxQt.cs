/*
 * Prepares and draws a group of vector widgets by collecting its shapes, simplifying them and
 * rendering runs that share one style together. PmAD walks the tree with CollectShapes, which
 * passes each bxQP container's children through FmAV. FmAV splits them into runs of
 * CPathDataCommon shapes, folds filtered shapes into matching plain ones (ApplyFilters) and merges
 * a stroke-only/fill-only pair into one shape (MergeStrokeAndFill). GroupBySameStyle then forms
 * consecutive style groups, and DrawGroup turns each group into PathData outlines
 * (BuildOutlineShapes, BuildLoopCurves, tmAd) and fills and strokes them. Merging edits the
 * shapes' styles in place and removes the absorbed shapes from the working lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.Platform;
using CxA6;
using UxuM = global::Quaratia.SizeD;
using DrW;
using FxQy;
using gxqi;
using GxQJ;
using hxAP;
using hxQV;
using Ix7j;
using kxQI;
using LxAn;
using lxqe;
using nxAg;
using nxqb;
using NxqP;
using PxQv;
using SxQx = global::Quaratia.RectD;
using qxug;
using rxAc;
using sxQR;
using zxA9 = global::Strokes.StrokePen;
using Uxqk;
using UxQp;
using vxQD;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using wxDc;
using yxAb;
using YgM;
using Shared.Numerics;

namespace NxQ0;

public class DxQt : NxQ2
{
	/// <summary>
	/// Child widgets, walked recursively by CollectShapes and counted by type in ToString.
	/// </summary>
	public readonly List<CWidgetBase> OmAU = new List<CWidgetBase>();

	public UxuM NmAY;

	public Qxqy AmA6;

	public string XmAr = "";

	public string cmAp = "";

	public override string ToString()
	{
		try
		{
			if (OmAU.Count == 0)
			{
				return FxDB.bJku(526148);
			}
			// Groups children by runtime type name and formats each group as its count, a
			// separator and the type name.
			IEnumerable<string> value = zgc.Select(zgc.STqm(OmAU, (CWidgetBase x) => ((object)x).GetType().Name), (grK<string, CWidgetBase> x) => zgc.Count(x) + FxDB.bJku(3272) + x.Key);
			return FxDB.bJku(526166) + string.Join(FxDB.bJku(13712), value);
		}
		catch
		{
			return FxDB.bJku(526196);
		}
	}

	public DxQt(UxuM source, Qxqy jumpTo)
	{
		VxDz.txDm.oWct5B();
		NmAY = source;
		AmA6 = jumpTo;
	}

	public void PmAD(jx7C graphics)
	{
		// Filled depth-first in child order, so groups and drawing keep the original paint order.
		List<CWidgetBase> sameStyleGroups = new List<CWidgetBase>();
		CollectShapes(this, ref sameStyleGroups);
		zgc.IT4E(GroupBySameStyle(sameStyleGroups), delegate(List<CWidgetBase> sameStyleGroup)
		{
			DrawGroup(graphics, sameStyleGroup);
		});
	}

	private static void DrawGroup(object graphics, List<CWidgetBase> group)
	{
		// Style and geometry come from the first shape only; GroupBySameStyle guarantees the rest
		// share its fill, stroke, width and opacity.
		CPathDataCommon shape = zgc.First(group) as CPathDataCommon;
		if (shape != null && !(shape is AxQW))
		{
			SxaK.txaS stroke = shape.StrokeFill;
			NxQk lineSeg = stroke?.YChF(shape.Geometry);
			double radius = shape.StrokeWidth;
			NxQk fillBrush = shape.Fill?.YChF(shape.Geometry);
			// One outline list per group, so the fill and the stroke are each issued once for all
			// the group's shapes.
			List<PathData> outlineShapes = BuildOutlineShapes(group);
			// The fill is issued before the stroke so the outline paints over it.
			if (fillBrush != null && !fillBrush.IsTransparent)
			{
				GxAR fillComponent = fillBrush.MCx1(shape.Geometry, false);
				((jx7C)graphics).tCyO(fillComponent, outlineShapes);
			}
			// The outline is drawn only for a non-zero, valid stroke width and a visible stroke.
			if (!NumberExtensions.IsZero(radius, 1E-05) && !NumberExtensions.IsNaN(radius) && lineSeg != null && !lineSeg.IsTransparent)
			{
				// The pen width is the raw StrokeWidth of the first shape.
				zxA9 outlineComponent = new zxA9(lineSeg.MCx1(shape.Geometry, false), radius);
				((jx7C)graphics).hCyh(outlineComponent, outlineShapes);
			}
		}
		else
		{
			// Reached for groups led by a non-path widget or an AxQW, which GroupBySameStyle
			// always leaves as single-item groups; nothing is drawn for them.
			Debugger.Break();
		}
	}

	private static List<PathData> BuildOutlineShapes(List<CWidgetBase> list)
	{
		List<PathData> outlines = new List<PathData>();
		foreach (CWidgetBase item in list)
		{
			// A segment shape becomes one open two-point segment taken from its transformed end
			// points.
			if (item is CxQN.cxQ3 segmentShape)
			{
				segmentShape.GetTransformedPoints(out var start, out var end);
				NxqP.txql segment = new NxqP.txql(start, end);
				outlines.Add(tmAd(zgc.WTqS(segment), reptation: true, tryToMergeSubshapes: false));
			}
			else if (item is VxQ1 vertexShape)
			{
				// This shape's vertices form one closed loop, and tmAd is asked to close the path.
				List<xxAf> loopCurve_Shapes = BuildLoopCurves(zgc.ITqD(vertexShape.tmXX(false)));
				outlines.Add(tmAd(loopCurve_Shapes, reptation: false, tryToMergeSubshapes: true));
			}
			else if (item is Path pathShape)
			{
				// Each outline loop of a Path becomes its own PathData, left unclosed.
				outlines.AddRange(zgc.Select(pathShape.Outlines, (List<lxAZ> loop) => tmAd(BuildLoopCurves(loop), reptation: false, tryToMergeSubshapes: false)));
			}
		}
		return outlines;
	}

	private static List<xxAf> BuildLoopCurves(List<lxAZ> vertices)
	{
		List<xxAf> list = new List<xxAf>();
		// Starting from the last vertex makes the first segment run from the last vertex back to
		// the first, closing the loop.
		lxAZ previous = zgc.Last(vertices);
		foreach (lxAZ item in vertices)
		{
			xxAf segment;
			// With HigherSegmentExists the segment is built from the two vertex objects; otherwise
			// a plain segment between their Mm7B points is built and flagged with LmUt false.
			if (previous.HigherSegmentExists)
			{
				segment = new xxAf(previous, item);
			}
			else
			{
				segment = new xxAf(previous.Mm7B, item.Mm7B)
				{
					LmUt = false
				};
			}
			list.Add(segment);
			previous = item;
		}
		// Each curve is linked to the next one cyclically, the last back to the first, before
		// filtering.
		xxAf previousCurve = zgc.Last(list);
		foreach (xxAf item in list)
		{
			previousCurve.Link(item);
			previousCurve = item;
		}
		// Only curves with LmUt true are returned, so segments flagged false in the loop above are
		// linked to their neighbours but left out of the result.
		return zgc.ITqD(zgc.bTuF(list, (xxAf curve) => curve.LmUt));
	}

	public static PathData tmAd<TSegment>(List<TSegment> lineSegs, bool reptation, bool tryToMergeSubshapes = true) where TSegment : mxqK
	{
		// Null or empty input yields no PathData, and BuildOutlineShapes then adds a null entry.
		if ((object)lineSegs == null)
		{
			return null;
		}
		if (!zgc.PTqx(lineSegs))
		{
			return null;
		}
		// With reptation the segments are used unchanged; otherwise the whole list goes through
		// qxug.jxuU.kWqi first.
		IEnumerable<mxqK> subshapeSources = (reptation ? zgc.Select<TSegment, mxqK>(lineSegs, (TSegment x) => x) : qxug.jxuU.kWqi(lineSegs));
		PathData shape = new PathData(default(SxQx?), BoxModel.BorderBox);
		shape.VmNu(new SxQx(1.0));
		shape.BoxModel = BoxModel.BorderBox;
		// Every source segment is turned into a path item with HCxc, in order.
		shape.AddItems(zgc.ITqD(zgc.Select(subshapeSources, (mxqK x) => x.HCxc())), false);
		if (tryToMergeSubshapes)
		{
			shape.ClosePath();
		}
		return shape;
	}

	private static IEnumerable<List<CWidgetBase>> GroupBySameStyle(List<CWidgetBase> shapes)
	{
		List<List<CWidgetBase>> groups = new List<List<CWidgetBase>>();
		// An empty input gives no groups.
		if (!zgc.PTqx(shapes))
		{
			return groups;
		}
		CWidgetBase first = zgc.First(shapes);
		List<CWidgetBase> currentGroup = new List<CWidgetBase> { first };
		CPathDataCommon previous = first as CPathDataCommon;
		bool previousIsVector = previous != null;
		// Grouping is by consecutive runs: a shape is compared with the shape just before it,
		// never with an earlier one.
		foreach (CWidgetBase item in zgc.fTqz(shapes, 1))
		{
			CPathDataCommon vectorish = item as CPathDataCommon;
			bool isVector = vectorish != null;
			// Joins the current group only when both shapes are paths with the same style and Rmp7
			// holds between its transformed geometry and no member's. E.g. A, B same style and C
			// different gives [A, B], [C].
			if (previousIsVector && isVector && HaveSameStyle(previous, vectorish) && !zgc.WTqi(currentGroup, (CWidgetBase other) => vectorish.TransformedGeometry.Rmp7(other.TransformedGeometry)))
			{
				currentGroup.Add(item);
			}
			else
			{
				groups.Add(currentGroup);
				currentGroup = new List<CWidgetBase> { item };
			}
			// A non-path item sets previousIsVector false, so the next item always opens a new
			// group.
			previous = vectorish;
			previousIsVector = isVector;
		}
		groups.Add(currentGroup);
		return groups;
	}

	private static bool HaveSameStyle(object first, object second)
	{
		// Fill and stroke are compared with uWiy; width and opacity must agree within 1E-05.
		if (SxaK.txaS.uWiy(((CPathDataCommon)first).Fill, ((CPathDataCommon)second).Fill) && SxaK.txaS.uWiy(((CPathDataCommon)first).StrokeFill, ((CPathDataCommon)second).StrokeFill) && NumberExtensions.IsNear(((CPathDataCommon)first).StrokeWidth, ((CPathDataCommon)second).StrokeWidth, 1E-05))
		{
			return NumberExtensions.IsNear(((CPathDataCommon)first).Opacity, ((CPathDataCommon)second).Opacity, 1E-05);
		}
		return false;
	}

	private static void CollectShapes(object node, ref List<CWidgetBase> shapes)
	{
		if (node is bxQP container)
		{
			// Container children are simplified by FmAV without stroke combining before recursing.
			foreach (CWidgetBase child in FmAV(container.KmXA, false))
			{
				CollectShapes(child, ref shapes);
			}
			return;
		}
		if (node is DxQt group)
		{
			foreach (CWidgetBase child in group.OmAU)
			{
				CollectShapes(child, ref shapes);
			}
		}
		else if (node is CWidgetBase shape && !(shape is AxQW))
		{
			// Recalculate runs before the shape is queued, so the geometry used later for grouping
			// and drawing is current.
			shape.Recalculate(false);
			shapes.Add(shape);
		}
	}

	public static IEnumerable<CWidgetBase> FmAV(IEnumerable<CWidgetBase> shapes, bool combineStrokes = true)
	{
		List<CWidgetBase> quickShapesOutput = new List<CWidgetBase>();
		// Each run holds only path shapes or a single other widget.
		foreach (List<CWidgetBase> item in zgc.ITqD(SplitIntoRuns(shapes)))
		{
			// The run is non-empty here only for a run of path shapes, which alone get filtered
			// and merged.
			IEnumerable<CPathDataCommon> source = zgc.ATu5<CPathDataCommon>(item);
			if (zgc.PTqx(source))
			{
				List<CPathDataCommon> list = zgc.ITqD(ApplyFilters(zgc.ITqD(source)));
				MergeStrokeAndFill(list, combineStrokes);
				quickShapesOutput.AddRange(list);
			}
			else
			{
				quickShapesOutput.AddRange(item);
			}
		}
		return quickShapesOutput;
	}

	private static IEnumerable<List<CWidgetBase>> SplitIntoRuns(IEnumerable<CWidgetBase> shapes)
	{
		List<CWidgetBase> list = new List<CWidgetBase>();
		List<List<CWidgetBase>> list2 = new List<List<CWidgetBase>>();
		using (IEnumerator<CWidgetBase> enumerator = shapes.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				CWidgetBase current = enumerator.Current;
				if (current is CPathDataCommon)
				{
					list.Add(current);
					continue;
				}
				if (zgc.PTqx(list))
				{
					list2.Add(list);
					list = new List<CWidgetBase>();
				}
				// A non-path widget always forms its own run, so [P1, P2, X, P3] splits into [P1,
				// P2], [X], [P3].
				list2.Add(zgc.WTqS(current));
			}
		}
		if (zgc.PTqx(list))
		{
			list2.Add(list);
		}
		return list2;
	}

	private static IEnumerable<CPathDataCommon> ApplyFilters(List<CPathDataCommon> shapes)
	{
		List<CPathDataCommon> merged = new List<CPathDataCommon>();
		foreach (CPathDataCommon withFilter in zgc.bTuF(shapes, (CPathDataCommon x) => x.Filter != null))
		{
			// The shadow lookup is based on the colour of the filtered shape's fill.
			NxAU fillColor = withFilter.Fill.OChY();
			uxqN filteredFill;
			if (withFilter.Filter.TryGetShadow(fillColor, out filteredFill))
			{
				// A filtered shape is folded into the first unfiltered shape sharing its ReferenceName key;
				// without one it keeps the filtered fill itself and drops its plain fill.
				List<CPathDataCommon> list2 = zgc.ITqD(zgc.bTuF(shapes, (CPathDataCommon x) => x.Filter == null && x.ReferenceName != null && x.ReferenceName.Equals(withFilter.ReferenceName)));
				if (zgc.PTqx(list2))
				{
					CPathDataCommon target = zgc.First(list2);
					merged.Add(withFilter);
					target.StrokeStyle = filteredFill;
				}
				else
				{
					withFilter.StrokeStyle = filteredFill;
					withFilter.Fill = null;
				}
			}
			else if (withFilter.Filter.TryGetSpreadShadow(fillColor, out filteredFill))
			{
				// Spread shadow follows the shadow case, but the result goes to FillStyle instead
				// of StrokeStyle.
				List<CPathDataCommon> list3 = zgc.ITqD(zgc.bTuF(shapes, (CPathDataCommon x) => x.Filter == null && x.ReferenceName != null && x.ReferenceName.Equals(withFilter.ReferenceName)));
				if (zgc.PTqx(list3))
				{
					CPathDataCommon target = zgc.First(list3);
					merged.Add(withFilter);
					target.FillStyle = filteredFill;
				}
				else
				{
					withFilter.FillStyle = filteredFill;
					withFilter.Fill = null;
				}
			}
		}
		// Removal waits until after the loop, so the ReferenceName lookups above still see every
		// shape.
		foreach (CPathDataCommon item in merged)
		{
			shapes.Remove(item);
		}
		return shapes;
	}

	private static void MergeStrokeAndFill(List<CPathDataCommon> shapes, bool combineStrokes)
	{
		List<CPathDataCommon> list = new List<CPathDataCommon>();
		bool mergedFill = false;
		bool mergedStroke = false;
		// Only a run of exactly two path shapes is tried for merging.
		if (shapes.Count == 2)
		{
			bool bothPaths = shapes[0] is Path && shapes[1] is Path;
			bool bothRects = shapes[0] is VxQ1 && shapes[1] is VxQ1;
			CPathDataCommon stroked = null;
			CPathDataCommon unstroked = null;
			// stroked and unstroked end up set only when exactly one shape has no StrokeFill; if
			// both lack one, the second pass clears them.
			for (int i = 0; i < 2; i++)
			{
				if (shapes[i].StrokeFill == null)
				{
					if (stroked != null)
					{
						unstroked = null;
						stroked = null;
					}
					else
					{
						stroked = shapes[1 - i];
						unstroked = shapes[i];
					}
				}
			}
			if (stroked != null)
			{
				if (bothPaths)
				{
					Path strokedPath = stroked as Path;
					Path unstrokedPath = unstroked as Path;
					List<List<xxAf>> source = zgc.ITqD(Path.ToPathLoops(strokedPath.Operations));
					List<xxAf> list2 = zgc.ITqD(zgc.VTqh(Path.ToPathLoops(unstrokedPath.Operations)));
					// Half the rendered stroke width is the distance an outer or inner stroke
					// outline would keep from the fill outline.
					double solidGreaterThanFillRange = strokedPath.RenderedStrokeWidth * 0.5;
					qxug.jxuU.fWqH(ref source);
					// A fill merge needs every stroked loop's curve starts to lie half a stroke
					// width from the unstroked curves; otherwise a stroke merge is tried with
					// distance 0, meaning the outlines coincide.
					mergedFill = CurvesLieOnCurves(source, list2, solidGreaterThanFillRange);
					if (!mergedFill && stroked.StrokeAlignmentSource == null)
					{
						mergedStroke = CurvesLieOnCurves(source, list2);
					}
				}
				else if (bothRects)
				{
					double halfStroke = stroked.RenderedStrokeWidth * 0.5;
					Qxqy strokedBounds = stroked.Geometry;
					Qxqy unstrokedBounds = unstroked.Geometry;
					// Rectangles with identical bounds and a non-zero stroke merge as a stroke.
					mergedStroke = !NumberExtensions.IsZero(halfStroke, 1E-05) && strokedBounds == unstrokedBounds && stroked.StrokeAlignmentSource == null;
					// Otherwise each edge must differ by half the stroke within 0.001: stroke
					// width 4 and fill Left 10 match a stroked Left of 8 or 12.
					if (!mergedStroke && NumberExtensions.IsNear(Math.Abs(strokedBounds.Left - unstrokedBounds.Left), halfStroke, 0.001) && NumberExtensions.IsNear(Math.Abs(strokedBounds.Right - unstrokedBounds.Right), halfStroke, 0.001) && NumberExtensions.IsNear(Math.Abs(strokedBounds.Top - unstrokedBounds.Top), halfStroke, 0.001) && NumberExtensions.IsNear(Math.Abs(strokedBounds.Bottom - unstrokedBounds.Bottom), halfStroke, 0.001))
					{
						mergedFill = true;
					}
				}
				if (mergedFill)
				{
					if (combineStrokes)
					{
						// A stroked shape wider than the fill gives Inwards; otherwise Centered.
						unstroked.StrokeAlignment = ((!(stroked.Geometry.Width > unstroked.Geometry.Width)) ? StrokeAlignment.Centered : StrokeAlignment.Inwards);
						TakeStroke(list, unstroked, stroked);
						// Doubled after TakeStroke copied the width, so a width of 4 becomes 8.
						unstroked.RenderedStrokeWidth *= 2.0;
					}
					else
					{
						// Without combining, the stroked shape keeps its stroke and takes the
						// fill, and the fill-only shape is dropped.
						TakeFill(list, stroked, unstroked);
					}
				}
				else if (mergedStroke)
				{
					TakeStroke(list, unstroked, stroked);
					unstroked.StrokeAlignment = StrokeAlignment.Centered;
				}
			}
		}
		// Shapes with a StrokeAlignmentSource absorb the first shape without one that shares their
		// ReferenceName, inheriting its styles where theirs are unset and always its Fill.
		if (!mergedFill)
		{
			foreach (CPathDataCommon withClip in zgc.bTuF(shapes, (CPathDataCommon x) => x.StrokeAlignmentSource != null))
			{
				withClip.UpdateStrokeAlignment();
				List<CPathDataCommon> list3 = zgc.ITqD(zgc.bTuF(shapes, (CPathDataCommon x) => x.StrokeAlignmentSource == null && x.ReferenceName != null && x.ReferenceName.Equals(withClip.ReferenceName)));
				if (zgc.PTqx(list3))
				{
					CPathDataCommon unclipped = zgc.First(list3);
					list.Add(unclipped);
					if (unclipped.StrokeStyle != null && withClip.StrokeStyle == null)
					{
						withClip.StrokeStyle = unclipped.StrokeStyle;
					}
					if (unclipped.FillStyle != null && withClip.FillStyle == null)
					{
						withClip.FillStyle = unclipped.FillStyle;
					}
					withClip.Fill = unclipped.Fill;
				}
			}
		}
		// Every absorbed shape, the donor in each merge, leaves the caller's list here.
		foreach (CPathDataCommon item in list)
		{
			shapes.Remove(item);
		}
	}

	private static void TakeStroke(List<CPathDataCommon> list, object shape, object newCurve)
	{
		// The donor is queued for removal, and the receiving shape takes its rendered width and
		// stroke fill.
		list.Add((CPathDataCommon)newCurve);
		((CPathDataCommon)shape).RenderedStrokeWidth = ((CPathDataCommon)newCurve).RenderedStrokeWidth;
		((CPathDataCommon)shape).StrokeFill = ((CPathDataCommon)newCurve).StrokeFill;
	}

	private static void TakeFill(List<CPathDataCommon> list, object shape, object newCurve)
	{
		list.Add((CPathDataCommon)newCurve);
		((CPathDataCommon)shape).Fill = ((CPathDataCommon)newCurve).Fill;
	}

	private static bool CurvesLieOnCurves(List<List<xxAf>> curveLists, List<xxAf> checkedCurveList, double radius = 0.0)
	{
		bool flag = true;
		foreach (List<xxAf> curveList in curveLists)
		{
			// Empty loops are skipped and do not affect the result; no loops at all yields true.
			if (!zgc.PTqx(curveList))
			{
				continue;
			}
			if (!flag)
			{
				break;
			}
			int num = 0;
			// The first curve's result is kept and combined with every curve's result, so a miss
			// on the first curve fails the whole loop.
			bool num2 = IsOnAnyCurve(checkedCurveList, curveList[0], radius, ref num);
			using List<xxAf>.Enumerator enumerator2 = curveList.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				xxAf a = enumerator2.Current;
				bool flag2 = IsOnAnyCurve(checkedCurveList, a, radius, ref num);
				flag = num2 && flag2;
				if (!flag)
				{
					break;
				}
			}
		}
		return flag;
	}

	private static bool IsOnAnyCurve(List<xxAf> curves, object seg, double r, ref int preci)
	{
		int count = curves.Count;
		if (count == 1)
		{
			// With a single candidate curve, no search index is needed.
			return IsPointOnCurve(curves[0], ((mxqK)seg).kWTe, r);
		}
		// preci carries the index of the last match between calls, so the next curve of the same
		// loop is searched from near the previous hit, moving forward with IncrementWrap until
		// stopIndex.
		NumberExtensions.DecrementWrap(count, ref preci);
		int stopIndex = preci;
		NumberExtensions.DecrementWrap(count, ref stopIndex);
		while (preci != stopIndex)
		{
			if (IsPointOnCurve(curves[preci], ((mxqK)seg).kWTe, r))
			{
				return true;
			}
			NumberExtensions.IncrementWrap(count, ref preci);
		}
		return false;
	}

	private static bool IsPointOnCurve(object curve, vxqL point, double radius)
	{
		// A cheap bounds test inflated by the radius plus 0.001 rejects far points before any
		// distance is computed.
		Qxqy bounds = ((mxqK)curve).VCxa() + (radius + 0.001);
		if (!bounds.Contains(point))
		{
			return false;
		}
		// A kWTn curve is measured as a straight segment from kWTe to VWT5.
		if (((mxqK)curve).kWTn)
		{
			hxAP.LineSegment line = new hxAP.LineSegment(((mxqK)curve).kWTe, ((mxqK)curve).VWT5);
			line.Point = point;
			return NumberExtensions.IsNear(line.DistanceToSegment, radius, 0.001);
		}
		((xxAf)curve).tmne();
		double distanceSquared = ((xxAf)curve).Xmns(point, 1.0, 1.0, 0.001, 0.0, 1.0, out double _);
		// Xmns gives a squared distance, so it is compared with radius squared using a tolerance
		// scaled by the radius.
		return NumberExtensions.IsNear(distanceSquared, radius * radius, 0.001 * radius);
	}
}
