using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using vxqL = global::Geometry.Vector2D;

namespace lMo
{
	public partial class IMY : cSr.DiagramMode
	{
		/// <summary>
		/// Keeps the handles of one connector: the two end handles, the middle handle and one
		/// handle per segment, in step with the connector's points (build B's twin is GQI.a86).
		/// </summary>
		public partial class MWI : fM3.UMV
		{
			internal readonly Connector connector;

			/// <summary>
			/// Segment handles are kept apart so they can be reused across updates. They are only
			/// ever added, never removed.
			/// </summary>
			private readonly List<IMY.TWP> segmentZones = new List<IMY.TWP>();

			public MWI(Connector connector, IMY owner) : base(connector, owner)
			{
				this.connector = connector;
				owner.AddHotZone(new IMY.xWl(this, true));
				owner.AddHotZone(new IMY.xWl(this, false));
				owner.AddHotZone(new IMY.XWV(this));
				// Clear unsubscribes, so Clear must run when this controller is discarded.
				connector.DataChanged += OnConnectorChanged;
				Update();
			}

			public void CP5J()
			{
				Update();
			}

			private void OnConnectorChanged(object sender, S2p.ValueEventArgs<object> e)
			{
				Update();
			}

			private void AddSegmentZone(IMY.TWP zone)
			{
				Wyv3().AddHotZone(zone);
				segmentZones.Add(zone);
			}

			public override void Clear()
			{
				base.Clear();
				connector.DataChanged -= OnConnectorChanged;
			}

			public override void pCUc()
			{
				// While an edit is pending every segment handle is hidden, and none is created or
				// updated (build B's a86).
				if (Jyvl())
				{
					foreach (IMY.TWP zone in segmentZones)
					{
						zone.Visible = false;
					}
					return;
				}
				// Segment handles are matched to segments by index. Missing handles are created,
				// and surplus handles get a null segment, for which SCUa keeps them hidden.
				List<IMY.TWP> zones = Wgh.zgc.ITqD<IMY.TWP>(segmentZones);
				List<ConnectorSegment> segments = Wgh.zgc.ITqD<ConnectorSegment>(connector.Segments);
				int count = global::Shared.Numerics.NumberExtensions.Max(zones.Count, segments.Count);
				for (int index = 0; index < count; index++)
				{
					IMY.TWP zone = Wgh.zgc.OT4l<IMY.TWP>(zones, index);
					if (zone == null)
					{
						zone = new IMY.TWP(this);
						AddSegmentZone(zone);
					}
					zone.Update(Wgh.zgc.OT4l<ConnectorSegment>(segments, index));
				}
			}
		}

		/// <summary>
		/// Base of the connector handles. Every handle edits the connector of its owning MWI and
		/// starts hidden until layout decides otherwise (build B's twin is GQI.b8u).
		/// </summary>
		public abstract class zWr : mMF.BMJ
		{
			protected readonly IMY.MWI owner;

			private readonly Connector connector;

			public Connector Jy6d()
			{
				return connector;
			}

			protected zWr(IMY.MWI owner) : base(owner)
			{
				VxDz.txDm.oWct5B();
				this.owner = owner;
				connector = owner.connector;
				SetActive(true);
				Visible = false;
			}

			/// <summary>Valid only during a drag, whose edit fCUt made.</summary>
			public ConnEdit Edit => (ConnEdit)Mode.edit;

			public override global::MelsaVanLib.Edits.CommandEditBase fCUt()
			{
				return new ConnEdit(Jy6d(), true);
			}

			internal override void ECUl(bool getFocus = true)
			{
				base.ECUl(getFocus);
				// Refreshing any handle refreshes the owning MWI too, so sibling handles follow.
				owner.Update();
			}
		}

		/// <summary>Handle for one end of a connector; isStart picks the start or the end.</summary>
		public class xWl : IMY.zWr
		{
			private readonly bool isStart;

			private ConnectorGrid grid;

			public xWl(IMY.MWI owner, bool isStart) : base(owner)
			{
				VxDz.txDm.oWct5B();
				SetMovementFreedom(MovementFreedom.All);
				this.isStart = isStart;
				SetStyle(OSi.xSy.tyxR());
			}

			private vxqL HandlePoint()
			{
				if (isStart)
				{
					return Jy6d().StartPoint;
				}
				return Jy6d().EndPoint;
			}

			public override bool WCUw() => true;

			protected override ScalingMode GetScalingMode() => ScalingMode.FixedSize | ScalingMode.FixedCenter;

			public override int GetPriority() => 3;

			protected override void pCUc()
			{
				SetRectangle(JyvH(HandlePoint(), 8));
			}

			public override void Scaled(double dx, double dy, vxqL position)
			{
				// The routing grid is built once, on the first drag event of an orthogonal
				// connector, and reused by every later step of the same drag.
				if (gyvd() && Jy6d().IsOrthogonal)
				{
					grid = new ConnectorGrid(Jy6d().M0TD(), default(vxqL));
				}

				// Starts from the end point saved in the edit plus the offset, not from the
				// connector's current, possibly already snapped, point.
				vxqL point = isStart ? Edit.StartPoint : Edit.EndPoint;
				point.X = point.X + dx;
				point.Y = point.Y + dy;
				Jy6d().D0ht();

				YJv.oJ2 target;
				Guid connectorName;
				// Looks for a connection point within 16 units. An empty Guid means nothing was
				// found, and the end is then left free at the raw point.
				Mode.Diagram.DiagramObjects.d0Wi(point, 16.0, out target, out connectorName);

				if (isStart)
				{
					if (connectorName != Guid.Empty)
					{
						Jy6d().StartPoint = target.ToAbsolute(target.ConnectorPoints[connectorName].UnitRelativeLocation);
						Jy6d().StartObj = target;
						Jy6d().StartConnectorName = connectorName;
					}
					else
					{
						Jy6d().StartObj = null;
						Jy6d().StartPoint = point;
					}
				}
				else
				{
					if (connectorName != Guid.Empty)
					{
						Jy6d().EndPoint = target.ToAbsolute(target.ConnectorPoints[connectorName].UnitRelativeLocation);
						Jy6d().EndObj = target;
						Jy6d().EndConnectorName = connectorName;
					}
					else
					{
						Jy6d().EndObj = null;
						Jy6d().EndPoint = point;
					}
				}

				if (Jy6d().IsOrthogonal)
				{
					// A full reflow on the drag-start grid runs only when the route cannot be kept.
					if (!Jy6d().TryWithoutReflow(false))
					{
						Jy6d().SingleReflow(grid);
					}
				}
				else if (Jy6d().ConnType == ConnectorType.SimpleCurve)
				{
					Jy6d().InitiateMiddlePoint();
				}

				base.Scaled(dx, dy, position);
			}

			public override void Moved(double dx, double dy)
			{
				ECUl(true);
				grid = null;
				base.Moved(dx, dy);
			}

			public override void Render(Ix7j.jx7C dc)
			{
				bool connected;
				// A locked connector always draws its ends as connected.
				if (Jy6d().IsLocked)
				{
					connected = true;
				}
				else
				{
					connected = isStart ? Jy6d().HasValidStartConnectorPoint : Jy6d().HasValidEndConnectorPoint;
				}
				exQj.dxQC.hmrG(dc, GetDeviceRect(dc), connected, false, false);
			}
		}

		public partial class TWP : IMY.zWr
		{
			private ConnectorSegment segment;

			/// <summary>The drag offset already applied; Zero between drags.</summary>
			private vxqL xy6U;

			public TWP(IMY.MWI owner) : base(owner)
			{
				VxDz.txDm.oWct5B();
				SetMovementFreedom(MovementFreedom.All);
				SetOrder(256);
			}

			public ConnectorSegment Gy6c()
			{
				return segment;
			}

			public void Update(ConnectorSegment segment)
			{
				this.segment = segment;
				Update();
			}

			/// <summary>
			/// Segment handles show only on right-angled connectors, for segments longer than 10,
			/// and not while an edit is pending.
			/// </summary>
			public override bool SCUa()
			{
				return base.SCUa() && Gy6c() != null && Jy6d().IsOrthogonal && Gy6c().Length > 10.0 && !Uyvf();
			}

			protected override void pCUc()
			{
				if (Gy6c() != null)
				{
					// The handle sits at the segment's midpoint, size 6 against 8 for end handles.
					SetRectangle(JyvH(exQj.dxQC.hmr4(Gy6c().FromPoint, Gy6c().ToPoint, 0.5), 6));
				}
			}

			public override int GetPriority() => 2;

			public override bool WCUw() => true;

			protected override ScalingMode GetScalingMode() => ScalingMode.FixedSize | ScalingMode.FixedCenter;

			public override bool jCSB()
			{
				if (Gy6c() != null)
				{
					// A horizontal segment can only be dragged vertically and a vertical one only
					// horizontally, so the cursor shows the crossing direction.
					if (G2e.a2K.Horizontal(Gy6c().Orientation))
					{
						SetStyle(bxT8.rxTa.DWb0());
					}
					else if (G2e.a2K.Vertical(Gy6c().Orientation))
					{
						SetStyle(bxT8.rxTa.gWbs());
					}
				}
				return base.jCSB();
			}
		}

		public partial class PW1 : tMk.YMN
		{
			public override void Scaled(double dx, double dy, vxqL location, Ix7j.jx7C context)
			{
				// The snapper lives for one drag: it is built on the first drag event and dropped
				// in Moved.
				if (gyvd())
				{
					myvj.snapper = new Resizing.ResizePrep(SyvF(), myvj.SelectedConnectorPointIds);
				}
				location = location - pyve();
				Quaratia.DocumentModel.Objects.VectorShape vectorShape = SyvF() as Quaratia.DocumentModel.Objects.VectorShape;
				double offsetX = 0.0;
				double offsetY = 0.0;
				bool snapped = false;
				vxqL target = vxqL.NaN;
				if (vectorShape != null)
				{
					target = vectorShape.ClosestPath(location, Editor.BMAA());
					if (!target.IsNaN())
					{
						target = target + vectorShape.Location;
						// The outline wins only within 5 units of the pointer; farther away the
						// snapper below takes over.
						if (exQj.dxQC.Im6z(location, target, 5.0))
						{
							offsetX = target.X - location.X;
							offsetY = target.Y - location.Y;
							snapped = true;
						}
					}
				}
				if (!snapped)
				{
					global::Quaratia.SizeD offset = myvj.snapper.GetSnapOffset(location, SyvF().Location, context, false);
					offsetX = offset.Width + dx;
					offsetY = offset.Height + dy;
					target = location + offset;
				}
				// Every selected point moves with this handle's point as the anchor.
				SyvF().MoveConnectorPoints(myvj.SelectedConnectorPointIds, target, Id);
				// Attached connectors follow the points at each drag step.
				Edit.ovy9();
				base.Scaled(offsetX, offsetY, location);
			}

			public override void Moved(double dx, double dy)
			{
				ECUl(true);
				myvj.snapper = null;
				base.Moved(dx, dy);
			}

			/// <summary>
			/// Arrow-key nudge of all selected points: one unit, or 10 when large is set.
			/// </summary>
			public void jy6x(Direction direction, bool large)
			{
				vxqL step = vxqL.DirectionVectors[direction];
				if (large)
				{
					step = step * 10.0;
				}
				using (Vyv9(true))
				{
					SyvF().OffsetConnectorPoints(myvj.SelectedConnectorPointIds, step);
				}
			}

			/// <summary>
			/// Removes the selected points in one undoable step, then reflows the shape.
			/// </summary>
			public void ay6a()
			{
				using (Vyv9(true))
				{
					SyvF().RemoveConnectorPoints(myvj.SelectedConnectorPointIds);
				}
				// Runs after the removal scope has closed, so it sees the shape without the points.
				SyvF().k0hw(false, null);
			}

			public override void Render(Ix7j.jx7C canvas)
			{
				gxqi.Qxqy bounds = GetDeviceRect(canvas);
				using (exQj.dxQC.fm6d(canvas, default(vxqL)))
				{
					// In point-editing mode the handle is a selectable box, without hover ring or
					// cross.
					if (jSk.DiagramModeExtMethods.EditConnectorPoints(GetContext()))
					{
						exQj.dxQC.hmrE(canvas, bounds, false, Selected);
						return;
					}
					// The hover ring is drawn 4 units inside the bounds and the cross 2 units
					// further in.
					gxqi.Qxqy rect = bounds - 4.0;
					if (vy6Z)
					{
						canvas.JCyH(new global::Strokes.StrokePen(norratra.HtN.avcn().PrimaryUiAccentColor, 2.0), rect + global::Quaratia.SizeD.One);
					}
					rect = rect - 2.0;
					var pen = new global::Strokes.StrokePen(norratra.HtN.avcn().SelectionBorderColor, 1.0);
					canvas.oCyy(pen, rect.wChI(), rect.dCh9());
					canvas.oCyy(pen, rect.LChf(), rect.QChL());
				}
			}
		}
	}
}
