/*
 * Editing handles for a connector: one for each end, one for each segment and one for the middle
 * point, all built on b8u. Each b8u reads the connector through its a86 owner, and committing a
 * handle edit calls owner.Update(), so a86.RFjx can rebuild its segment handles. a86.RFjx pairs
 * stored s8G handles with the connector's segments by index and creates handles as needed. During
 * a drag, each EFjY writes straight to the connector. The z8q end handles also snap to nearby
 * connector points and then route the line again.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace PQD
{
	public partial class GQI : E0G.Q0q
	{
		public partial class a86 : LQX.cQf
		{
			public override void RFjx()
			{
				// When tOga() is true, every existing segment handle is hidden and none are
				// created or updated.
				if (tOga())
				{
					foreach (s8G shape in sOX9)
					{
						shape.Visible = false;
					}
					return;
				}

				// Works on copies of the handle list and the segment list; WOXs below may register
				// new handles while the loop runs.
				List<s8G> shapes = FHt.jHD.c2ed<s8G>(sOX9);
				List<ConnectorSegment> segments = FHt.jHD.c2ed<ConnectorSegment>(AOXx.Segments);
				// The loop covers the longer list. Handles beyond the last segment are updated
				// with a null segment, which s8G accepts: RFjx then sets no bounds and CFjV
				// returns false.
				int count = global::MathUtilities.MathExtensions.Max(shapes.Count, segments.Count);
				for (int index = 0; index < count; index++)
				{
					s8G shape = FHt.jHD.R215<s8G>(shapes, index);
					// When no handle exists at this index, a new one is created and registered
					// with WOXs.
					if (shape == null)
					{
						shape = new s8G(this);
						WOXs(shape);
					}
					shape.Update(FHt.jHD.R215<ConnectorSegment>(segments, index));
				}
			}
		}

		public abstract class b8u : KQ9.qQR
		{
			protected readonly a86 owner;

			private readonly Connector connector;

			public Connector nOXm()
			{
				return connector;
			}

			protected b8u(a86 owner)
				: base(owner)
			{
				// The first constructor step; the s8G, z8q and K83 constructors also start with
				// this call.
				Lraj.eraw.uYtZJ6();
				this.owner = owner;
				connector = this.owner.AOXx;
				// Handles begin hidden; each subclass's RFjx and CFjV decide where they sit and
				// whether they act.
				COSD(true);
				Visible = false;
			}

			public ConnEdit Edit
			{
				get
				{
					// Casts the edit state to ConnEdit, which aFjX creates for this connector.
					return (ConnEdit)nOFO().aOFG;
				}
			}

			public override CL3.EditBase aFjX()
			{
				return new ConnEdit(nOXm(), true);
			}

			internal override void uFjy(bool update = true)
			{
				base.uFjy(update);
				// After the base commit, the owner is refreshed so the segment handles follow the
				// connector's new shape.
				owner.Update();
			}
		}

		public class z8q : b8u
		{
			private readonly bool isStart;

			private ConnectorGrid grid;

			public z8q(a86 owner, bool isStart)
				: base(owner)
			{
				Lraj.eraw.uYtZJ6();
				SF8B(MovementFreedom.All);
				this.isStart = isStart;
				qFj5(M0m.A0p.yORm());
			}

			private irxv.srxh GetHandlePoint()
			{
				if (isStart)
				{
					return nOXm().StartPoint;
				}
				return nOXm().EndPoint;
			}

			public override bool bFjK()
			{
				return true;
			}

			protected override ScalingMode qFj3()
			{
				return ScalingMode.FixedSize | ScalingMode.FixedCenter;
			}

			public override int qFjB()
			{
				return 3;
			}

			protected override void RFjx()
			{
				LOSZ(EOg0(GetHandlePoint(), 8.0));
			}

			public override void EFjY(double offsetX, double offsetY, irxv.srxh position)
			{
				// The grid is built only when VOgb() holds and the connector is orthogonal. It is
				// kept until Moved clears it, so one grid serves every step of the drag.
				if (VOgb() && nOXm().IsOrthogonal)
				{
					grid = new ConnectorGrid(nOXm().GetContainingDesign(), default(irxv.srxh));
				}

				// The point comes from the Edit snapshot plus the offset passed in, not from the
				// connector's current point.
				irxv.srxh point = isStart ? Edit.StartPoint : Edit.EndPoint;
				point.X = point.X + offsetX;
				point.Y = point.Y + offsetY;
				nOXm().vgrD(Array.Empty<DrxM.prxs>());

				FRF.sR1 target;
				Guid connectorName;
				// Searches within a radius of 16.0 around the point for a connector point on a
				// diagram object.
				Editor.BG8H().DiagramObjects.YgnY(point, 16.0, out target, out connectorName);

				if (isStart)
				{
					// An empty Guid means nothing was found. The end is then detached and set to
					// the raw point; otherwise it snaps to the target's connector point.
					if (connectorName != Guid.Empty)
					{
						nOXm().StartPoint = target.mgrt(target.ConnectorPoints[connectorName].UnitRelativeLocation);
						nOXm().StartObj = target;
						nOXm().StartConnectorName = connectorName;
					}
					else
					{
						nOXm().StartObj = null;
						nOXm().StartPoint = point;
					}
				}
				else
				{
					if (connectorName != Guid.Empty)
					{
						nOXm().EndPoint = target.mgrt(target.ConnectorPoints[connectorName].UnitRelativeLocation);
						nOXm().EndObj = target;
						nOXm().EndConnectorName = connectorName;
					}
					else
					{
						nOXm().EndObj = null;
						nOXm().EndPoint = point;
					}
				}

				if (nOXm().IsOrthogonal)
				{
					// Orthogonal connectors are rerouted with the grid only when
					// TryWithoutReflow(false) fails.
					if (!nOXm().TryWithoutReflow(false))
					{
						nOXm().SingleReflow(grid);
					}
				}
				else if (nOXm().ConnType == ConnectorType.SimpleCurve)
				{
					nOXm().InitiateMiddlePoint();
				}

				base.EFjY(offsetX, offsetY, position);
			}

			public override void Moved(double dx, double dy)
			{
				uFjy(true);
				grid = null;
				base.Moved(dx, dy);
			}

			public override void Render(lrbk.FrbA context)
			{
				bool connected;
				if (nOXm().IsLocked)
				{
					connected = true;
				}
				else
				{
					connected = isStart ? nOXm().HasValidStartConnectorPoint : nOXm().HasValidEndConnectorPoint;
				}
				lrVk.hrVA.qnXw(context, oOSw(context), connected, false, false);
			}
		}

		public class s8G : b8u
		{
			private ConnectorSegment segment;

			private irxv.srxh lastOffset;

			public ConnectorSegment vOXZ()
			{
				return segment;
			}

			private void SetSegment(ConnectorSegment value)
			{
				segment = value;
			}

			public s8G(a86 owner)
				: base(owner)
			{
				Lraj.eraw.uYtZJ6();
				SF8B(MovementFreedom.All);
				vOSX(256);
			}

			public override bool CFjV()
			{
				return base.CFjV()
					&& vOXZ() != null
					&& nOXm().IsOrthogonal
					&& vOXZ().Length > 10.0
					&& !rOgz();
			}

			public void Update(ConnectorSegment segment)
			{
				SetSegment(segment);
				Update();
			}

			protected override void RFjx()
			{
				if (vOXZ() != null)
				{
					LOSZ(EOg0(lrVk.hrVA.HnX9(vOXZ().FromPoint, vOXZ().ToPoint, 0.5), 6.0));
				}
			}

			public override int qFjB()
			{
				return 2;
			}

			public override bool bFjK()
			{
				return true;
			}

			protected override ScalingMode qFj3()
			{
				return ScalingMode.FixedSize | ScalingMode.FixedCenter;
			}

			public override bool fF8Y()
			{
				if (vOXZ() != null)
				{
					// Sets the handle's cursor from the segment's orientation.
					if (l50.i5Q.Horizontal(vOXZ().Orientation))
					{
						qFj5(srkn.frkx.hc9u());
					}
					else if (l50.i5Q.Vertical(vOXZ().Orientation))
					{
						qFj5(srkn.frkx.jc93());
					}
				}
				return base.fF8Y();
			}

			public override void EFjY(double offsetX, double offsetY, irxv.srxh position)
			{
				// When VOgb() holds, lastOffset is reset and automatic reflow is turned off for
				// this connector.
				if (VOgb())
				{
					lastOffset = irxv.srxh.BcjK;
					nOXm().AutoReflowInEditor = false;
				}
				irxv.srxh offset = new irxv.srxh(offsetX, offsetY);
				// Only the change since the last call is applied. If the previous call passed
				// (5,0) and this one passes (8,0), the segment moves by (3,0).
				nOXm().MoveSegment(vOXZ(), offset - lastOffset, false);
				lastOffset = offset;
				base.EFjY(offsetX, offsetY, position);
			}

			public override void Moved(double dx, double dy)
			{
				uFjy(true);
				lastOffset = irxv.srxh.BcjK;
				base.Moved(dx, dy);
			}

			public override void Render(lrbk.FrbA context)
			{
				lrVk.hrVA.qnXw(context, oOSw(context), false, nOXm().AutoReflowInEditor, false);
			}
		}

		private class K83 : b8u
		{
			public K83(a86 owner)
				: base(owner)
			{
				Lraj.eraw.uYtZJ6();
				COSD(true);
				SF8B(MovementFreedom.All);
				qFj5(M0m.A0p.yORm());
				vOSX(256);
			}

			public override int qFjB()
			{
				return 2;
			}

			public override bool bFjK()
			{
				return true;
			}

			protected override ScalingMode qFj3()
			{
				return ScalingMode.FixedSize | ScalingMode.FixedCenter;
			}

			public override bool CFjV()
			{
				// The middle point handle acts only for connector types that OqlA accepts.
				return base.CFjV() && l50.i5Q.OqlA(nOXm().ConnType);
			}

			protected override void RFjx()
			{
				LOSZ(EOg0(nOXm().MiddlePoint, 6.0));
			}

			public override void EFjY(double offsetX, double offsetY, irxv.srxh position)
			{
				if (VOgb())
				{
					nOXm().AutoReflowInEditor = false;
				}
				nOXm().vgrD(Array.Empty<DrxM.prxs>());
				// Unlike the other handles, this one sets the middle point to the absolute
				// position rather than adding an offset; Update then moves the handle's bounds to
				// it.
				nOXm().MiddlePoint = position;
				Update();
				base.EFjY(offsetX, offsetY, position);
			}

			public override void Moved(double dx, double dy)
			{
				uFjy(true);
				base.Moved(dx, dy);
			}

			public override void Render(lrbk.FrbA context)
			{
				lrVk.hrVA.qnXw(context, oOSw(context), false, nOXm().AutoReflowInEditor, false);
			}
		}
	}
}
