/*
 * Fires the editor's events and lets handlers subscribe and unsubscribe, builds drawing contexts
 * that carry the diagram transform, and draws the selection overlay with its snap guides. When the
 * diagram is smaller than the visible extent, the transform also centres it. DrawOverlay draws a
 * cached image at the hotspot. Inside EnterContext(context, false) it then draws a dashed outline
 * and the lines that GetSnapLines builds from the guide lists XyMy and eyMM. DrawSnapMatches uses
 * FindVerticalSnap and FindHorizontalSnap to pick the nearest guide rectangle lined up with a
 * given rectangle. It hands each match to YMNQ, which draws labelled distances through
 * DrawHorizontalDistance and DrawVerticalDistance.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using UxuM = global::Quaratia.SizeD;
using global::MelsaVan.Models.Grid;
using exQj;
using G2e;
using gxqi;
using Ix7j;
using norratra;
using AppRuntime;
using Nxuv;
using NxqP;
using pdN;
using static Quaratia.Events.SnapEvaluation;
using rxAc;
using S2p;
using zxA9 = global::Strokes.StrokePen;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using YgM;
using Shared.Numerics;

namespace PM6
{
	public partial class RMZ : GridTrackSizeList
	{
		public void DMSK(Quaratia.DocumentModel.Objects.ReferenceDiagramObject a)
		{
			// Handlers added through eMzd receive the given object wrapped in ValueEventArgs.
			this.oywc.Raise(this, new ValueEventArgs<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(a));
		}

		public void YMSQ(Quaratia.DocumentModel.Objects.Repeater a)
		{
			// Inner repeaters are skipped; only an outer repeater passes its BaseDiagram, with a
			// null second argument, to eM6m.
			if (a.IsInnerRepeater)
			{
				return;
			}
			this.eM6m(a.BaseDiagram, null);
		}

		private void nMSE(ValueEventArgs<ValueTuple<Qxqy, GeometryEditType>> a)
		{
			// The arguments go unchanged to the handlers added through AddGeometryEditHandler.
			this.TywU.Raise(this, a);
		}

		private void sMSI(EventArgs a)
		{
			// pMSf(true) runs before the event is raised, so handlers see its effect.
			this.pMSf(true);
			this.OywY.Raise(this, a);
		}

		/// <summary>
		/// Tells the handlers added through AddHandlerFour that the editor now shows another
		/// diagram; the Diagram setter calls it last.
		/// </summary>
		private void OMnq()
		{
			this.ryw6.Raise(this, EventArgs.Empty);
		}

		public void MMzC(EventHandler<mS1.DiagramObjectEventArgs> a)
		{
			this.Ryw5.Add(a, true);
		}

		public void CMz7(EventHandler a)
		{
			this.qywe.Add(a, true);
		}

		public void eMzd(EventHandler<ValueEventArgs<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>> a)
		{
			this.oywc.Add(a, true);
		}

		public void qMzF(EventHandler<ValueEventArgs<Quaratia.DocumentModel.Objects.Repeater>> a)
		{
			this.jywN.Add(a, true);
		}

		public void hMzf(EventHandler a)
		{
			// hMzf adds to the same rywS list that RemoveHandlerOne removes from, so the two form
			// a pair.
			this.rywS.Add(a, true);
		}

		public void RemoveHandlerOne(EventHandler a)
		{
			this.rywS.Remove(a);
		}

		public void AddHandlerTwo(EventHandler a)
		{
			this.Eywn.Add(a, true);
		}

		public void RemoveHandlerTwo(EventHandler a)
		{
			this.Eywn.Remove(a);
		}

		public void AddGeometryEditHandler(EventHandler<ValueEventArgs<ValueTuple<Qxqy, GeometryEditType>>> a)
		{
			this.TywU.Add(a, true);
		}

		public void RemoveGeometryEditHandler(EventHandler<ValueEventArgs<ValueTuple<Qxqy, GeometryEditType>>> a)
		{
			this.TywU.Remove(a);
		}

		public void AddHandlerThree(EventHandler a)
		{
			this.OywY.Add(a, true);
		}

		public void RemoveHandlerThree(EventHandler a)
		{
			this.OywY.Remove(a);
		}

		public void AddHandlerFour(EventHandler a)
		{
			this.ryw6.Add(a, true);
		}

		public void RemoveHandlerFour(EventHandler a)
		{
			this.ryw6.Remove(a);
		}

		internal jx7C CreateContext(bool applyTransform = true)
		{
			// With applyTransform false the new context is returned without the diagram transform.
			vxu2 context = new vxu2(LineHeightOptions.Browser);
			if (applyTransform)
			{
				this.ApplyDiagramTransform(context);
			}
			return context;
		}

		private jx7C GetOrCreateContext(ref jx7C context)
		{
			// Returns the new context only when it creates one, and null when the caller already
			// has one, so a non-null result shows that this call did the creating.
			if (context == null)
			{
				context = this.CreateContext(true);
				return context;
			}
			return null;
		}

		internal IDisposable EnterContext(jx7C context, bool applyTransform = true)
		{
			jx7C target = context;
			vxqL origin = default(vxqL);
			// The IDisposable from km68 is returned to the caller, whose using block ends it once
			// the nested drawing is done.
			IDisposable result = dxQC.km68(target, origin, double.NaN, double.NaN);
			if (applyTransform)
			{
				this.ApplyDiagramTransform(context);
				return result;
			}
			// When applyTransform is false, jCyk is called on the context in place of the diagram
			// transform.
			context.jCyk();
			return result;
		}

		private void ApplyDiagramTransform(jx7C context)
		{
			if (this.Diagram == null)
			{
				// Without a diagram the context is left as it is.
				return;
			}
			this.Diagram.ApplyCurrentTransform(context);
			// Centring is applied only when bMXq is true; otherwise only the diagram's own
			// transform is used.
			if (!this.bMXq())
			{
				return;
			}
			Qxqy bounds = this.Diagram.Bounds;
			double offsetX = 0.0;
			double offsetY = 0.0;
			UxuM extent = dxQC.jmrm(this.OMpT().SCGZ(), context);
			// Each axis is centred on its own and never shifted negatively: a width of 400 in an
			// extent of 600 gives offsetX 100, while a height of 500 in an extent of 300 leaves
			// offsetY at 0.
			if (bounds.Width < extent.Width)
			{
				offsetX = (extent.Width - bounds.Width) / 2.0;
			}
			if (bounds.Height < extent.Height)
			{
				offsetY = (extent.Height - bounds.Height) / 2.0;
			}
			context.BCxN(offsetX, offsetY);
		}

		public bool GetOptionA()
		{
			return this.Eywr;
		}

		public void SetOptionA(bool value)
		{
			this.Eywr = value;
		}

		public bool GetOptionB()
		{
			return this.fywp;
		}

		private void SetOptionB(bool value)
		{
			this.fywp = value;
		}

		private bool IsHighlighted()
		{
			return this.vywX;
		}

		private void SetHighlighted(bool value)
		{
			this.vywX = value;
		}

		public bool IsSelected()
		{
			return this.kywA;
		}

		private void SetSelected(bool value)
		{
			// The dependent state is recomputed only when the selection actually changes, but allowPick
			// is cleared on every call.
			if (this.kywA != value)
			{
				this.kywA = value;
				// SMjC gets true only when FMzQ is true, the editor is selected, and the open
				// dynamic panel is the one zMzx returns.
				this.SMjC(this.FMzQ() && this.kywA && this.GetOpenDynamicPanel() == this.zMzx());
			}
			// allowPick is cleared on every call, even when the selection has not changed.
			this.mMpG().allowPick = false;
		}

		public bool CanInteract()
		{
			// CanInteract and CanEdit test the same condition: both are false when Eyhx is set or
			// when SetLocked has set Wywj.
			return !this.Eyhx && !this.Wywj;
		}

		public bool CanEdit()
		{
			return !this.Eyhx && !this.Wywj;
		}

		public void SetLocked(bool value)
		{
			this.Wywj = value;
		}

		private void DrawOverlay(jx7C context)
		{
			if (this.IsSelected() || this.LMLz() || this.IsHighlighted() || this.sMjZ())
			{
				// The overlay image is built on first need from jytm.J0wB, with Syhq offset by
				// DMLM, and is reused for as long as RyhJ is not null.
				if (this.RyhJ == null)
				{
					this.RyhJ = AppHost.Services.DClp(this.jytm.J0wB(false, this.Oyhf, new Qxqy?(this.Syhq + this.DMLM())));
				}
				Qxqy hotspot = this.nMj9();
				// The hotspot grows by 1 unless a2K.TvRF is true for the diagram's box model.
				if (!a2K.TvRF(this.Diagram.uCEn().BoxModel))
				{
					hotspot.Size = hotspot.Size + 1.0;
				}
				// Exceptions thrown while drawing the image are swallowed so that the outline and
				// snap lines below still draw.
				try
				{
					// Full opacity is used only when the editor is highlighted while LMLz and sMjZ
					// are both false; for example, selected but not highlighted gives 0.2.
					double opacity = (!this.IsHighlighted() || this.LMLz() || this.sMjZ()) ? 0.2 : 1.0;
					context.yCxI(this.RyhJ, hotspot, opacity);
				}
				catch
				{
				}
			}
			// The area and snap lines are computed while the context still carries the transform,
			// before EnterContext(context, false) is entered.
			Qxqy area = dxQC.Cmr0(this.AMjF(), context);
			List<txql> snapLines = this.GetSnapLines(context);
			using (this.EnterContext(context, false))
			{
				if (this.IsSelected() || this.LMLz() || this.IsHighlighted() || this.sMjZ())
				{
					zxA9 pen = zxA9.CreateDashed(HtN.avcn().pvE2(), 1.0);
					PathData outline = PathData.FromRectangle(area.MWMV(0), 1.0, BoxModel.BorderBox);
					context.tCyd(pen, outline);
				}
				// Snap lines are drawn on every call, whatever the selection or highlight state.
				foreach (txql line in snapLines)
				{
					context.oCyy(new zxA9(Yd3.ObjectSnapLineColor, 1.0, AxDashStyle.Dash), line.kWTe, line.VWT5);
				}
				this.CMSV();
			}
		}

		private void DrawSnapMatches(jx7C context, Qxqy rect)
		{
			Qxqy verticalMatch = this.FindVerticalSnap(rect);
			// The finders return Qxqy.BWy2 when no candidate was chosen. A match is drawn only
			// when LWyC is false for it, and each match draws guides on its own axis only.
			if (!verticalMatch.LWyC())
			{
				this.YMNQ(context, rect, verticalMatch, true, false);
			}
			Qxqy horizontalMatch = this.FindHorizontalSnap(rect);
			if (!horizontalMatch.LWyC())
			{
				this.YMNQ(context, rect, horizontalMatch, false, true);
			}
		}

		/// <summary>
		/// Draws labelled distance guides from bounds to other. Guides sit on the centre of the
		/// overlap between the two rectangles, or on the centre of bounds when they do not overlap
		/// on that axis; a zero distance means the edges line up and draws nothing.
		/// </summary>
		private void YMNQ(jx7C context, Qxqy other, Qxqy bounds, bool showVertical = true, bool showHorizontal = true)
		{
			double overlapLeft = Math.Max(bounds.Left, other.Left);
			double overlapRight = Math.Min(bounds.Right, other.Right);
			// Bounds spanning x 0 to 100 and other spanning 50 to 150 overlap from 50 to 100,
			// giving centerX 75; bounds 0 to 40 and other 60 to 100 do not overlap, so centerX
			// falls back to 20, the middle of bounds.
			double centerX = overlapRight >= overlapLeft ? overlapLeft + (overlapRight - overlapLeft) / 2 : bounds.Left + bounds.Width / 2;
			double overlapTop = Math.Max(bounds.Top, other.Top);
			double overlapBottom = Math.Min(bounds.Bottom, other.Bottom);
			double centerY = overlapBottom >= overlapTop ? overlapTop + (overlapBottom - overlapTop) / 2 : bounds.Top + bounds.Height / 2;
			double start;
			double distance;
			if (showVertical)
			{
				// Other spanning y 0 to 50 and bounds spanning 80 to 120 give start 50 and
				// distance 30 here; the next block is then skipped because 80 is not below 50.
				if (bounds.Bottom > other.Top)
				{
					// Wholly below other: the gap from other's bottom to bounds' top; otherwise the
					// offset between the two top edges.
					if (bounds.Top > other.Bottom)
					{
						start = other.Bottom;
						distance = bounds.Top - other.Bottom;
					}
					else
					{
						start = Math.Min(bounds.Top, other.Top);
						distance = Math.Abs(other.Top - bounds.Top);
					}
					if (distance > 0)
						this.DrawVerticalDistance(context, centerX, start, distance);
				}
				// Other spanning 0 to 50 and bounds spanning 10 to 60 draw two guides of 10: one
				// from y 0 between the tops, and one from y 50 between the bottoms.
				if (bounds.Top < other.Bottom)
				{
					if (bounds.Bottom < other.Top)
					{
						start = bounds.Bottom;
						distance = other.Top - bounds.Bottom;
					}
					else
					{
						start = Math.Min(bounds.Bottom, other.Bottom);
						distance = Math.Abs(other.Bottom - bounds.Bottom);
					}
					if (distance > 0)
						this.DrawVerticalDistance(context, centerX, start, distance);
				}
			}
			if (showHorizontal)
			{
				// This mirrors the vertical case, using the left and right edges and centerY.
				if (bounds.Right > other.Left)
				{
					if (bounds.Left > other.Right)
					{
						start = other.Right;
						distance = bounds.Left - other.Right;
					}
					else
					{
						start = Math.Min(bounds.Left, other.Left);
						distance = Math.Abs(other.Left - bounds.Left);
					}
					if (distance > 0)
						this.DrawHorizontalDistance(context, start, centerY, distance);
				}
				if (bounds.Left < other.Right)
				{
					if (bounds.Right < other.Left)
					{
						start = bounds.Right;
						distance = other.Left - bounds.Right;
					}
					else
					{
						start = Math.Min(bounds.Right, other.Right);
						distance = Math.Abs(other.Right - bounds.Right);
					}
					if (distance > 0)
						this.DrawHorizontalDistance(context, start, centerY, distance);
				}
			}
		}

		/// <summary>
		/// A horizontal guide of distance units from (x, y), with a terminal at each end and the
		/// distance written above its middle, drawn in page units without the diagram transform.
		/// The end is distance - 1 from the start, so x 10 and distance 5 end at 14.
		/// </summary>
		private void DrawHorizontalDistance(jx7C context, double x, double y, double distance)
		{
			// Both ends are mapped through dxQC.ymrJ while the context still has its transform;
			// the drawing below then runs untransformed.
			vxqL start = dxQC.ymrJ(new vxqL(x, y), context);
			vxqL end = dxQC.ymrJ(new vxqL(x + (distance - 1), y), context);
			zxA9 pen = new zxA9(Yd3.ObjectSnapLineColor);
			using (this.EnterContext(context, false))
			{
				double lineY = start.Y;
				// With an odd pen width a fractional Y is floored onto a pixel row.
				if (pen.Width.IsOdd() && !(lineY % 1).IsZero(1E-05))
					lineY = Math.Floor(lineY);
				// Each terminal runs from lineY - 3 to lineY + 4, so it is 7 units long and
				// crosses the line.
				context.oCyy(pen, start.X, lineY - 3, start.X, lineY + 3 + 1);
				context.oCyy(pen, end.X, lineY - 3, end.X, lineY + 3 + 1);
				context.oCyy(pen, start.X, lineY, end.X, lineY);
				// The invariant culture fixes the number format. The label box is 1000 by 30 and
				// starts 10 left of the midpoint and 20 above the line.
				context.fCxL(distance.ToString(System.Globalization.CultureInfo.InvariantCulture), norratra.HtN.Current.BvNx(), new bxAi.MxAy(Yd3.ObjectSnapLineColor), new Qxqy((start.X + end.X) / 2.0 - 10, lineY - 20, 1000, 30));
			}
		}

		/// <summary>The vertical counterpart of DrawHorizontalDistance; the label sits 10 to the right of the line.</summary>
		private void DrawVerticalDistance(jx7C context, double x, double y, double distance)
		{
			vxqL start = dxQC.ymrJ(new vxqL(x, y), context);
			vxqL end = dxQC.ymrJ(new vxqL(x, y + distance - 1), context);
			zxA9 pen = new zxA9(Yd3.ObjectSnapLineColor);
			using (this.EnterContext(context, false))
			{
				double lineX = start.X;
				if (pen.Width.IsOdd() && !(lineX % 1).IsZero(1E-05))
					lineX = Math.Floor(lineX);
				context.oCyy(pen, lineX - 3, start.Y, lineX + 3 + 1, start.Y);
				context.oCyy(pen, lineX - 3, end.Y, lineX + 3 + 1, end.Y);
				context.oCyy(pen, lineX, start.Y, lineX, end.Y);
				// The label box is 1000 by 30 and starts 6 above the vertical midpoint.
				context.fCxL(distance.ToString(System.Globalization.CultureInfo.InvariantCulture), norratra.HtN.Current.BvNx(), new bxAi.MxAy(Yd3.ObjectSnapLineColor), new Qxqy(lineX + 10, (start.Y + end.Y) / 2.0 - 6, 1000, 30));
			}
		}

		internal List<txql> GetSnapLines(jx7C context)
		{
			RMZ.sr closure = new RMZ.sr();
			closure.gfx = context;
			// Horizontal guides are added to the list before vertical ones. A null context selects
			// the static selectors in si.faa; otherwise the selectors of the closure that captures
			// the context are used.
			List<txql> list = new List<txql>();
			if (closure.gfx == null)
			{
				list.AddRange(zgc.Select<HorizontalGuide, txql>(this.XyMy, new igb<HorizontalGuide, txql>(RMZ.si.faa.fcp)));
				list.AddRange(zgc.Select<VerticalGuide, txql>(this.eyMM, new igb<VerticalGuide, txql>(RMZ.si.faa.fcq)));
			}
			else
			{
				list.AddRange(zgc.Select<HorizontalGuide, txql>(this.XyMy, new igb<HorizontalGuide, txql>(closure.ffe)));
				list.AddRange(zgc.Select<VerticalGuide, txql>(this.eyMM, new igb<VerticalGuide, txql>(closure.fff)));
			}
			return list;
		}

		private Qxqy FindVerticalSnap(Qxqy rect)
		{
			// X is zeroed in both rectangles so that only vertical position counts toward the
			// distance from xmrq. Because the test is strict, the first candidate at the smallest
			// distance is kept, and one at 10000 or more is never chosen.
			Qxqy source = new Qxqy(0.0, rect.Y, rect.Width, rect.Height);
			Qxqy snapResult = Qxqy.BWy2;
			double best = 10000.0;
			foreach (VerticalGuide guide in this.eyMM)
			{
				foreach (Qxqy candidate in guide.Rects)
				{
					// A guide counts only when its Value is within 1E-05 of the rectangle's left
					// edge, centre X or right edge.
					if (!NumberExtensions.IsNear(guide.Value, rect.X, 1E-05) && !NumberExtensions.IsNear(guide.Value, rect.Center.X, 1E-05) && !NumberExtensions.IsNear(guide.Value, rect.Right, 1E-05))
					{
						continue;
					}
					Qxqy target = new Qxqy(0.0, candidate.Y, candidate.Width, candidate.Height);
					double fromFirst = Math.Min(dxQC.xmrq(source.wChI(), target.wChI()), dxQC.xmrq(source.wChI(), target.LChf()));
					double fromSecond = Math.Min(dxQC.xmrq(source.LChf(), target.wChI()), dxQC.xmrq(source.LChf(), target.LChf()));
					double distance = Math.Min(fromFirst, fromSecond);
					if (distance < best)
					{
						snapResult = candidate;
						best = distance;
					}
				}
			}
			return snapResult;
		}

		private Qxqy FindHorizontalSnap(Qxqy rect)
		{
			// This mirrors FindVerticalSnap: Y is zeroed, dCh9 is used in place of LChf, and the
			// guide Value must match the top, centre Y or bottom.
			Qxqy source = new Qxqy(rect.X, 0.0, rect.Width, rect.Height);
			Qxqy snapResult = Qxqy.BWy2;
			double best = 10000.0;
			foreach (HorizontalGuide guide in this.XyMy)
			{
				foreach (Qxqy candidate in guide.Rects)
				{
					if (!NumberExtensions.IsNear(guide.Value, rect.Y, 1E-05) && !NumberExtensions.IsNear(guide.Value, rect.Center.Y, 1E-05) && !NumberExtensions.IsNear(guide.Value, rect.Bottom, 1E-05))
					{
						continue;
					}
					Qxqy target = new Qxqy(candidate.X, 0.0, candidate.Width, candidate.Height);
					double fromFirst = Math.Min(dxQC.xmrq(source.wChI(), target.wChI()), dxQC.xmrq(source.wChI(), target.dCh9()));
					double fromSecond = Math.Min(dxQC.xmrq(source.dCh9(), target.wChI()), dxQC.xmrq(source.dCh9(), target.dCh9()));
					double distance = Math.Min(fromFirst, fromSecond);
					if (distance < best)
					{
						snapResult = candidate;
						best = distance;
					}
				}
			}
			return snapResult;
		}
	}
}
