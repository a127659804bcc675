/*
 * Moves and resizes the editable points of a vector shape, and hosts two on-canvas handles. Move
 * takes the presenters from DcWD and turns a direction into an offset. It lazily opens a
 * VectorShapeEdit in ycXF, then pushes the offset through ResizeHandling and OnChanged, and
 * OnChanged regroups path adjusters via RefreshPointGroups. EndMoving hands ycXF to Editor.ycM1
 * and clears it, so a run of Move calls is closed by EndMoving. VectorShape_MoveHandle draws a
 * small ellipse that opens a popup when clicked, and SmartPointHandle places and drags the shape's
 * smart points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace Quaratia.Editing.VectorShape
{
    public partial class VectorShapeEditor : dctP.uct6
    {
		/// <summary>
		/// Nudges every presenter from DcWD one step in direction d; with large set, the step comes
		/// from Editor.ocqI using the combined bounds of the presenters instead of the unit
		/// direction vector.
		/// </summary>
		public void Move(Direction d, bool large)
		{
			List<PV3x> presenters = eVaz.mVap.lVD1<PV3x>(DcWD());
			// Returns early, before any edit object is created, when yV7Q rejects the presenter
			// list.
			if (!eVaz.mVap.yV7Q<PV3x>(presenters))
				return;

			global::Quaratia.Geometry.Vector2D offset = global::Quaratia.Geometry.Vector2D.DirectionVectors[d];
			if (large)
			{
				// Builds one rectangle around every presenter's LV3s position, so the large step
				// is derived from the selection as a whole.
				global::Geometry.Rect bounds = eAZd.PAZt.lAZC(eVaz.mVap.lVD1<global::Quaratia.Geometry.Vector2D>(eVaz.mVap.Select<PV3x, global::Quaratia.Geometry.Vector2D>(presenters, new LVaf.gVah<PV3x, global::Quaratia.Geometry.Vector2D>(presenter => presenter.LV3s()))));
				offset = Editor.ocqI(bounds, d, out _);
			}

			// The edit object is created only on the first Move after EndMoving; later moves reuse
			// it until EndMoving clears ycXF.
			if (ycXF == null)
			{
				// Point groups are refreshed with attach false before the edit object is taken and
				// with attach true after it, bracketing the switch.
				RefreshPointGroups(false);
				ycXF = (Quaratia.DocumentModel.Objects.VectorShapeEdit)eVaz.mVap.First<PV3x>(presenters).ALkN();
				RefreshPointGroups(true);
			}

			// The same offset goes to every presenter, and s is passed as 0 because this lambda
			// ignores it.
			ResizeHandling(0d, presenters, (s, item) => offset, true);
			// When CcWS holds, the per-presenter Update and MLkv calls are skipped.
			if (CcWS())
				return;

			foreach (PV3x item in presenters)
			{
				item.Update();
				item.MLkv();
			}
		}

		/// <summary>
		/// Applies resizeProcess(s, presenter) to each presenter's dV3G through XAiD, then calls
		/// OnChanged once for the whole batch.
		/// </summary>
		void ResizeHandling(double s, List<PV3x> presenters, Func<double, PV3x, global::Quaratia.Geometry.Vector2D> resizeProcess, bool autoFix)
		{
			foreach(PV3x presenter in presenters)
			{
				presenter.dV3G.XAiD(resizeProcess(s, presenter));
			}
			
			OnChanged(autoFix);
		}

		/// <summary>
		/// Returns the horizontal shift that puts the presenter's X at s; for example, s = 100 with
		/// X = 80 gives (20, 0).
		/// </summary>
		private static global::Quaratia.Geometry.Vector2D HorizontalOffset(double s, object o)
		{
			return new global::Quaratia.Geometry.Vector2D(s - ((PV3x)o).LV3s().X, 0);
		}
		/// <summary>
		/// Vertical counterpart of HorizontalOffset: s = 50 with Y = 70 gives (0, -20).
		/// </summary>
		private static global::Quaratia.Geometry.Vector2D VerticalOffset(double s, object o)
		{
			return new global::Quaratia.Geometry.Vector2D(0, s - ((PV3x)o).LV3s().Y);
		}

		/// <summary>
		/// Steps from the current presenter to the one given by DcWI when down is true, or by ncWV
		/// otherwise, and passes that one to GcWs.
		/// </summary>
		internal void Mouse(bool down)
		{
			PV3x current = eVaz.mVap.WV7Y<PV3x>(DcWD());
			if (current == null)
				return;
			PV3x presenter = down ? DcWI(current) : ncWV(current);
			GcWs(presenter, false);
		}
		
		/// <summary>
		/// Passes the edit object opened by Move to Editor.ycM1 and clears it, so the next Move
		/// opens a new one.
		/// </summary>
		internal void EndMoving()
		{
			if (ycXF != null)
			{
				Editor.ycM1(ycXF, true);
				
				ycXF = null;
			}
			
		}

		/// <summary>
		/// Regroups the points, then calls mct5, Fct4().ycdZ and Update in this order.
		/// </summary>
		internal void OnChanged(bool isVisual = false)
		{
			RefreshPointGroups(true);
			mct5();
			Fct4().ycdZ();
			this.Update();
        }

		internal void ResizePresenter(PV3x presenter, global::Quaratia.Geometry.Vector2D delta, bool constrain, bool horizontal, bool vertical)
		{
			// Asks VectorShape.KyzU for an adjuster built from delta, the constrain and axis
			// flags, and the presenter's dV3G, then applies its End and ConnectorStart to the
			// presenter.
			zAia.PathAdjuster boundingElement = Quaratia.DocumentModel.Objects.VectorShape.KyzU(delta, constrain, horizontal, vertical, presenter.dV3G);
			presenter.KV3q(boundingElement.End, boundingElement.ConnectorStart);
		}

		/// <summary>
		/// Buckets the dV3G adjuster of each presenter from kcWl by its xV3t key. It then either
		/// adds CcWv to the FcW4 group (attach) or reorders that group with
		/// MoveLastWithHigherExistingAsFirst, and passes all groups to QcWJ.Vyps.
		/// </summary>
		private void RefreshPointGroups(bool attach)
		{
			// lcXO is reset whenever CcWS holds, before any grouping is done.
			if (CcWS())
				lcXO = false;
			var dictionary = new Dictionary<int, List<zAia.PathAdjuster>>();
			foreach (PV3x item in kcWl())
			{
				int key = item.xV3t;
				if (!dictionary.ContainsKey(key))
				{
					dictionary[key] = new List<zAia.PathAdjuster>();
				}
				dictionary[key].Add(item.dV3G);
			}
			
			// Nothing is attached, reordered or passed on when yV7Q rejects the grouped result.
			if (!eVaz.mVap.yV7Q<KeyValuePair<int, List<zAia.PathAdjuster>>>(dictionary))
				return;
			
			if (attach)
			{
				// CcWv is added to the FcW4 group only when ec07 holds.
				if (ec07())
					dictionary[FcW4()].Add(CcWv());
			}
			else
			{
				zAia.PathAdjuster.MoveLastWithHigherExistingAsFirst(dictionary[FcW4()]);
			}
			
			QcWJ.Vyps(eVaz.mVap.lVD1<List<zAia.PathAdjuster>>(dictionary.Values), false);
		}

		public class VectorShape_MoveHandle : wcdI.zcdV
		{
			private readonly JU8a.Popup owner;
			private bool hovered;

			/// <summary>
			/// Keeps a constant size and a fixed centre on screen.
			/// </summary>
			protected override Quaratia.Platform.ScalingMode gLav()
			{
				return Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedCenter;
			}

			public override bool kLap()
			{
				// Hidden unless the base check passes, Editor.Jc9d holds and Editor.mcAj does not;
				// it is also hidden when Bcum.mcud.mcuo accepts Pcl9.
				if (!base.kLap() || !Editor.Jc9d() || Editor.mcAj())
					return false;
				return !Bcum.mcud.mcuo(Pcl9());
			}

			protected override void oLa2()
			{
				global::Quaratia.Geometry.Vector2D corner = Ucdi().lFNJ();
				// Places an 8-unit square at the bottom-right of the corner point returned by
				// lFNJ, keeping the rotation of HcdF.
				global::Geometry.Rect bounds = corner.SquareAtOffset(8d, wcdI.zcdV.rcdd, Quaratia.Platform.Position.BottomRight);
				xclA(new FA45.EA4P(bounds, Ucdi().Center, HcdF().Rotation));
			}

			public override bool FLae(global::Quaratia.Geometry.Vector2D position)
			{
				return true;
			}
			public override bool ELk0()
			{
				hovered = true;
				MLkv();
				return base.ELk0();
			}
			public override bool VLkW()
			{
				hovered = false;
				MLkv();
				return base.VLkW();
			}

			public override bool sLkx(Quaratia.Platform.AxMouseButtons mouseButton = Quaratia.Platform.AxMouseButtons.Left)
			{
				// Opens the owner popup at the point from SFN2, shifted 3 units down.
				Editor.JcLY(owner, ccl3().BoundingRect.SFN2() + new global::Quaratia.Geometry.Vector2D(0.0, 3.0));
				return true;
			}

			public override void KLZy(xAkU.PAk1 g)
			{
				FA45.EA4P transform = ccl3();
				global::Geometry.Rect bounds = transform.UA8i();
				// Fits an ellipse to the handle's bounds, recentred on the transformed PFcc point.
				AAfl.ShapePath globalArea = AAfl.ShapePath.CreateEllipse(new global::Geometry.Rect(new FA45.EA4P(bounds, transform.PFcc(), transform.Rotation).Center - bounds.Size / 2d, bounds.Size), 1d, Quaratia.Platform.BoxModel.BorderBox);
				// Uses the primary background colour while the pointer is over the handle, and the
				// soft contrast colour otherwise.
				KABK.fABu color = hovered ? gUig.yUir.zUBD().PrimaryBackgroundColor : gUig.yUir.zUBD().SoftContrastUiColor;
				g.QFgk(color.pABp(), globalArea);
				// A width of 1 / Zoom keeps the outline about one screen unit wide; at zoom 2 it
				// is 0.5 document units.
				AxShape.AxLinePen stroke = new AxShape.AxLinePen(KABK.fABu.Black, 1d / Editor.Zoom);
				g.nFgu(stroke, globalArea);
			}
		}

		public partial class SmartPointHandle : wcdI.zcdV
		{
			private readonly Quaratia.DocumentModel.Objects.VectorShape shape;
			public Quaratia.Platform.Drawing.SmartPoint Id;
			private global::Geometry.Rect startBounds;
			private Quaratia.Platform.Direction direction;
			private global::Quaratia.Geometry.Vector2D anchor1Offset;
			private global::Quaratia.Geometry.Vector2D anchor2Offset;
			NMgO.IMgU Info { get { return shape.A1xd; } }
			
			protected override Quaratia.Platform.ScalingMode gLav()
			{
				return Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedCenter;
			}

			public override bool kLap()
			{
				if (!base.kLap() || !Bcum.mcud.Select(Editor.McTM()) || Info == null)
					return false;
				// Shown only when the shape's point table has an entry for Id.
				return Info.hMgY.ContainsKey(Id);
			}

			protected override void oLa2()
			{
				global::Quaratia.Geometry.Vector2D point = Info.hMgY[Id];
				// Maps the stored smart point through ucdG to find where the 8 by 8 handle is
				// placed.
				global::Quaratia.Geometry.Vector2D location = eAZd.PAZt.HAZ8(ucdG(), point);
				double gap = Id == Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint ? 3d : 0d;
				global::Geometry.Rect bounds = new global::Geometry.Rect(location.X, location.Y, 8d, 8d);
				switch (iVYl())
				{
					case Quaratia.Platform.Direction.None:
						// Turns the point's angle plus the shape rotation into radians. At 0
						// degrees, X moves back by 4 and Y stays, so the box straddles the point
						// horizontally.
						double angle = (MMgv.JMgf.lMgW(((MMgv.JMgf)Info).VMge(Id, false)) + shape.Rotation) * Math.PI / 180d;
						bounds.X -= (1d + Math.Sin(angle)) * 0.5 * 8d;
						bounds.Y -= (1d - Math.Cos(angle)) * 0.5 * 8d;
						break;
					case Quaratia.Platform.Direction.Left:
						bounds.Y -= 4d;
						bounds.X += gap;
						break;
					case Quaratia.Platform.Direction.Up:
						bounds.X -= 4d;
						bounds.Y += gap;
						break;
					case Quaratia.Platform.Direction.Right:
						bounds.Y -= 4d;
						bounds.X -= 4d + gap;
						break;
					case Quaratia.Platform.Direction.Down:
						bounds.X -= 4d;
						bounds.Y -= 4d + gap;
						break;
				}
				xclA(new FA45.EA4P(bounds, shape.Rotation));
			}

			/// <summary>
			/// Picks one of two cursor kinds by point id; for speech anchors the choice follows
			/// whether CMgh reports a vertical side.
			/// </summary>
			public override BMwZ.mMwX VLaW()
			{
				switch (Id)
				{
					case Quaratia.Platform.Drawing.SmartPoint.RightArrow:
					case Quaratia.Platform.Drawing.SmartPoint.LeftArrow:
					case Quaratia.Platform.Drawing.SmartPoint.LeftDoubleArrow:
					case Quaratia.Platform.Drawing.SmartPoint.RightDoubleArrow:
						return BMwZ.mMwX.JMtc();
					case Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1:
					case Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2:
						if (global::Quaratia.Platform.PlatformEnumExtensions.Vertical(((kMgE.bMgG)Info).CMgh(Id == Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1)))
							return BMwZ.mMwX.JMtc();
						return BMwZ.mMwX.tMtg();
					case Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint:
					case Quaratia.Platform.Drawing.SmartPoint.Angle1:
					case Quaratia.Platform.Drawing.SmartPoint.Angle2:
						return BMwZ.mMwX.JMtc();
					default:
						return BMwZ.mMwX.tMtg();
				}
			}
			public override R1w1.D1wy ALkN()
			{
				return new Quaratia.DocumentModel.Objects.VectorShapeEdit(shape);
			}
			
			public override void VLan(double dx, double dy, global::Quaratia.Geometry.Vector2D moveSocket)
			{
				// At the start of a drag, the notch point stores both speech anchors in SizingRect
				// space. Other points instead capture their starting bounds, and speech anchors
				// also their direction.
				if (wcdA())
				{
					if (Id == Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint)
					{
						global::Geometry.Matrix transform = shape.SizingRect.VFcL();
						anchor1Offset = transform * Info.hMgY[Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1];
						anchor2Offset = transform * Info.hMgY[Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2];
					}
					else
					{
						if (Id == Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1 || Id == Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2)
							direction = ((kMgE.bMgG)Info).vMgo();
						startBounds = Info.tMgj(Id, direction, shape.Rect, shape.CornerRadius);
					}
				}

				if (Id == Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint)
				{
					// On each notch move, the anchors are mapped back through the inverse of the
					// current SizingRect transform, so they keep the positions captured at the
					// start of the drag.
					startBounds = Info.tMgj(Id, direction, shape.Rect, shape.CornerRadius);
					global::Geometry.Matrix inverse = shape.SizingRect.VFcL().bVKh();
					Info.hMgY[Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1] = inverse * anchor1Offset;
					Info.hMgY[Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2] = inverse * anchor2Offset;
				}

				shape.fyzf(Id, eVYS(moveSocket - ncdY()), null);
				qcdU();
				base.VLan(dx, dy, moveSocket);
			}
			
			public override void Moved(double dx, double dy)
			{
				// Passes Id to Ryzv, then calls kLkc(true) before the base handling.
				shape.Ryzv(Id);
				kLkc(true);
				base.Moved(dx, dy);
			}
		}
	}
}
