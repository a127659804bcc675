/*
 * Provides the interactive handles of a vector-shape editor. TWE draws an arrow glyph rotated for
 * its smart point. YW2 is a handle around the whole shape: it picks a cursor from the path under
 * the pointer and, on click, hands the hit segment to the owner. cWv is a vertex handle bound to
 * one segment, and it owns two curve handles. YW2 and cWv share SW9, which captures the owner and
 * its kyR5 shape at construction and opens batches through the owner.
 */
using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Ix7j;
using CxA6;
using vxqL = global::Geometry.Vector2D;
using mMF;
using oP8;

namespace OSb
{
	public partial class VSR : fM3.UMV
	{
		public partial class TWE : tMk.YMN
		{
			public override void Render(jx7C a)
			{
			    // Direction.Up has no case, so it keeps this 0-degree default.
			    double angle = 0d;
			    switch (ArrowDirection())
			    {
			        // None comes from the default branch of ArrowDirection, so Info must be an
			        // ArcShape here.
			        case Direction.None: angle = Shapes.Arcs.ArcShape.ToDrawingAngle(((Shapes.Arcs.ArcShape)Info).GetAngle(oyXq, false)); break;
			        case Direction.Left: angle = 270d; break;
			        case Direction.Right: angle = 90d; break;
			        case Direction.Down: angle = 180d; break;
			    }
			    exQj.dxQC.vmr1(a, GetBounds(), angle, Editor.BMAA(), true);
			}

			private Direction ArrowDirection()
			{
				switch (oyXq)
				{
					case SmartPoint.RightArrow: case SmartPoint.LeftArrow: case SmartPoint.LeftDoubleArrow: case SmartPoint.RightDoubleArrow: return Direction.Down;
					case SmartPoint.SpeechAnchor1: case SmartPoint.SpeechAnchor2: return ((Shapes.Speech.SpeechBubble)Info).GetAnchorSide(oyXq == SmartPoint.SpeechAnchor1);
					case SmartPoint.SpeechNotchPoint:
					    vxqL notch = Info.JWBG[SmartPoint.SpeechNotchPoint];
					    gxqi.Qxqy r = ((Shapes.Speech.SpeechBubble)Info).Bounds;
					    // Checks run in order, top first: a notch above r.Top gives Down even if
					    // it is also beyond the sides. Y is compared with r.Height and X with
					    // r.Width, not with Bottom or Right. A notch inside all four tests falls
					    // back to Up.
					    if (notch.Y < r.Top) return Direction.Down; else if (notch.Y > r.Height) return Direction.Up; else if (notch.X < r.Left) return Direction.Right; else if (notch.X > r.Width) return Direction.Left; else return Direction.Up;
					default: return Direction.None;
				}
			}
		}

		public abstract class SW9 : BMJ
		{
		    private readonly VSR owner;

			[System.Runtime.CompilerServices.SpecialName]
			internal VSR SyXi()
			{
				return owner;
			}

			private readonly VectorShape shape;

			internal VectorShape Shape
			{
				get
				{
					return shape;
				}
			}

			protected SW9(VSR a) : base(a)
			{
				owner = a;
				// Reads kyR5 once, so Shape keeps the shape the owner held at construction.
				shape = SyXi().kyR5;
			}

			/// <summary>
			/// Runs the owner's iyRO and byOR before Vyv9 opens the returned scope; callers dispose
			/// it to close the batch.
			/// </summary>
			internal IDisposable myXa(bool a = true)
			{
				SyXi().iyRO();
				SyXi().byOR();
				return Vyv9(a);
			}
		}

		public class YW2 : SW9
		{
		    public YW2(VSR a) : base(a)
			{
				// The handle starts in the state set by SetActive(false), with 80 passed to SetOrder.
				SetActive(false);
				SetOrder(80);
			}

			public override MovementFreedom GetMovementFreedom()
			{
				// Blocks dragging while the point from Editor.DMLM() lies inside the handle's own
				// geometry.
				if (kyvY().Contains(Editor.DMLM())) return MovementFreedom.None;
				return MovementFreedom.All;
			}

			public override bool SCUa()
			{
			    if (!base.SCUa())
			        return false;
				return Editor.IsOnlySelected(SyvF());
			}

			protected override void pCUc()
			{
				double zoom = Editor.BMAA();
				// Keeps the margin at 3 units up to 1x zoom and shrinks it above that, so it stays
				// a fixed on-screen width: zoom 2 gives 1.5, zoom 0.5 gives 3.
				double scale = global::Shared.Numerics.NumberExtensions.IsOne(zoom, 1e-05) || zoom < 1 ? 3d : 3d / zoom;
				SetGeometry(kyvY().Plus(scale));
			}

			public override int GetPriority()
			{
				return 2;
			}

			public override bool WCUw()
			{
				return true;
			}

			protected override ScalingMode GetScalingMode()
			{
				return ScalingMode.Scalable;
			}

			public override bool KCUW(vxqL a)
			{
				if (!Shape.IsLabel())
				{
					// The pointer is shifted by pyve() into shape coordinates before searching the
					// path.
					vxqL closest = Shape.ClosestPath(a - pyve(), Editor.BMAA());
					bool canInsertPoints = closest.IsNaN();
					bxT8.rxTa cursor;
					// Which cursor appears depends on the GetContext test and on whether points can be
					// inserted at the closest spot on the path. Labels leave the cursor unchanged.
					if (jSk.DiagramModeExtMethods.Pen(GetContext()))
						cursor = !canInsertPoints ? OSi.xSy.fyxm() : SyXi().wyRl() ? OSi.xSy.PyxB() : OSi.xSy.fyxm();
					else
						cursor = canInsertPoints ? null : OSi.xSy.lyx4();
					SetStyle(cursor);
				}
				return base.KCUW(a);
			}

			public override bool xCUT(vxqL a)
			{
				// The inner geometry area never counts as a hit. Otherwise only a visible handle
				// showing one of the two cursors set by KCUW counts.
				if (kyvY().Contains(a))
					return false;
				else if (!Visible)
					return false;
				else if (GetStyle() == OSi.xSy.lyx4())
					return true;
				else
					return GetStyle() == OSi.xSy.fyxm();
			}

			public override bool HandlesButton(AxMouseButtons a = AxMouseButtons.Left)
			{
				// The cursor chosen in KCUW decides the action: only fyxm leads to the segment
				// call below.
				if (GetStyle() != OSi.xSy.fyxm())
					return false;

				Tuple<int, int> hit = Shape.ClosestPointParams(out vxqL[] selected);
				// A negative path index means no segment was hit, so nothing is batched or
				// selected.
				if (hit.Item1 < 0)
					return false;
				ValueTypes.ValuePair<int, int> byStartAndEnd = new ValueTypes.ValuePair<int, int>(hit.Item1, hit.Item2);

				IDisposable batch = myXa(true);
			    // The finally block closes the batch even if eyOS throws.
			    try
			    {
			        SyXi().eyOS(selected, byStartAndEnd);
			    }
				finally
				{
					if (batch != null)
						batch.Dispose();
				}
				// Runs only after the batch has closed.
				SyvF().k0hw(false, null);

				return true;
			}

			public override bool BCSX()
			{
				// The lyx4 cursor switches to the third drawing tool instead.
				if (GetStyle() != OSi.xSy.lyx4())
					return false;
				Mode.DrawingMode.ThirdTool.Tyxy(true, Editor);
				return true;
			}

			public override global::MelsaVanLib.Edits.CommandEditBase fCUt()
			{
				return new VectorShapeEdit((YJv.oJ2)Shape);
			}

			public override void Render(jx7C a)
			{
				SyXi().vyO1(a);
			}

			public override void Scaled(double a, double b, vxqL c)
			{
				// Outside Pen context, an unlocked shape is passed to Editor.fM6k before the base
				// scaling.
				if (!jSk.DiagramModeExtMethods.Pen(GetContext()) && !Shape.IsLocked)
					Editor.fM6k(Shape);
				base.Scaled(a, b, c);
			}
		}

		public partial class cWv : SW9
		{
		    internal CxA6.lxAZ pyXS;

			[System.Runtime.CompilerServices.SpecialName]
			internal vxqL tyX9()
			{
				return pyXS.Mm7B;
			}

			internal readonly CWt DyXn;

			internal readonly CWt uyXU;

			/// <summary>
			/// Each vertex owns its two curve handles (DyXn on the segment's Gm7u, uyXU on its ym7J)
			/// and registers them with the owner, as uyOe does for the vertex itself.
			/// </summary>
			public cWv(VSR a) : base(a)
			{
				DyXn = new CWt(a, this, true);
				uyXU = new CWt(a, this, false);
				a.VyOv(DyXn);
				a.VyOv(uyXU);
			}

			internal int IyXY;

			/// <summary>
			/// Offset by pyve(), the same offset KCUW removes, so Location is in editor
			/// coordinates.
			/// </summary>
			public vxqL Location => pyXS.Mm7B + pyve();

		    internal bool HigherSegmentExists => pyXS.HigherSegmentExists;

		    private bool dyX6;

		    internal bool Selected
		    {
		    	get { return dyX6; }
		    	set
		        {
		        	// Update runs only on a real change, so setting the same value twice does no
		        	// extra work.
		        	if (dyX6 == value) return;
		        	dyX6 = value;
		        	Update();
		        }
		    }

		    internal vxqL
		    	NyXr;

		    [System.Runtime.CompilerServices.SpecialName]
		    internal bool ByX5()
		    {
		    	// A handle that is selected but hidden does not count.
		    	if (dyX6)
		    		return true;
		    	if (DyXn.Selected && DyXn.Visible)
		    		return true;
		    	if (uyXU.Selected)
		    		return uyXU.Visible;
		    	return false;
		    }

		    internal bool
		    	Hidden => pyXS.vm7v();

		    private bool LyXp;
		    private vxqL
		    	HyXX;

		    [System.Runtime.CompilerServices.SpecialName]
		    public override bool SCUa()
		    {
		        if (!base.SCUa())
		            return false;

		        if (!jSk.DiagramModeExtMethods.Pen(GetContext()))
		            return false;
		        return !Hidden;
		    }

		    protected override void pCUc() {
		        vxqL m = Location;
				// Uses an 8-unit square centred on the vertex, with size and centre fixed by
				// GetScalingMode.
				SetRectangle(m.SquareAt(8, Position.Center));
				DyXn.Update();
				uyXU.Update();
				// The neighbours returned by lyOj and syOX share curve geometry with this vertex,
				// so their facing handles are refreshed too.
				SyXi().lyOj(this).DyXn.Update();
				SyXi().syOX(this).uyXU.Update();
				if (pyXS.HigherSegmentExists)
				{
					HyXX = vxqL.NaN;
				}
			}

		    internal void kyXK()
		    {
		    	// Detaches the vertex by binding the Im74 segment with index -1.
		    	ayX1(CxA6.lxAZ.Im74, -1);
		    }

		    public void ayX1(CxA6.lxAZ a, int b)
		    {
		    	pyXS = a;
		    	IyXY = b;
		    	Update();
		    }

			internal void Delete()
		    {
		    	Selected = false;
		    	Visible = false;
		    	kyXK();
		    }

			internal void gyXQ()
			{
				bool outSelected = uyXU.Selected;
				bool inSelected = DyXn.Selected;
				if (!outSelected && !inSelected)
					return;

				// The edited copy is written back through ayX1, which also calls Update.
				CxA6.lxAZ segment = pyXS;
				if (outSelected)
				{
					// uyXU edits ym7J and DyXn edits Gm7u; NaN clears that curve control.
					segment.ym7J = vxqL.NaN;
					uyXU.Selected = false;
				}
				if (inSelected)
				{
					segment.Gm7u = vxqL.NaN;
					DyXn.Selected = false;
				}
				ayX1(segment, IyXY);
				// Listeners are told only when a handle was cleared, because of the early return
				// above.
				SyXi().Wyv3().RaiseHotZonesChanged();
			}

		    [System.Runtime.CompilerServices.SpecialName]
		    public override int GetPriority()
		    {
		        return 2;
		    }

		    [System.Runtime.CompilerServices.SpecialName]
		    public override bool WCUw()
		    {
		        return true;
		    }

		    [System.Runtime.CompilerServices.SpecialName]
		    protected override ScalingMode GetScalingMode()
		    {
		        return ScalingMode.FixedSize | ScalingMode.FixedCenter;
		    }

		    public VectorShapeEdit Edit => (VectorShapeEdit)Mode.edit;

		    public override global::MelsaVanLib.Edits.CommandEditBase fCUt()
			{
				return new VectorShapeEdit((YJv.oJ2)Shape);
			}

			internal void zyXG(vxqL a)
		    {
				// NyXr is the base position; without one the vertex is deselected instead of
				// moved.
				if (NyXr.HasNaN())
				{
					Selected = false;
					return;
				}
				// Moves to base plus offset: NyXr (10,5) with a (2,-1) gives (12,4).
				pyXS.PmDY(NyXr + a);
			}
		}
	}
}
