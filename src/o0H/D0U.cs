/*
 * Implements an editor tool that draws a new connector by dragging. Pressing the left button
 * records a start point, snapped when the editor has snapping turned on. Each move during a drag
 * builds a preview route from the start point, or the start object's connector point, to the
 * cursor, or to a target connector point, and hF8u draws that route dashed. Releasing the button
 * creates a Connector, adds it to the editor and clears all state, but only when the drag is long
 * enough and does not end on its own start connector point. The snap overlay is attached to the
 * editor only between iFvk and pFjZ.
 */
using System;
using System.Collections.Generic;

namespace o0H
{
	public class D0U : P09.T0R
	{
		public static srkn.frkx iOiM()
		{
			return D0U.toolDescriptor;
		}

		public static srkn.frkx jOiH()
		{
			return D0U.alternateDescriptor;
		}

		internal D0U(sQP.HQ4 editor) : base(editor)
		{
			// The overlay is built once per tool and reused; iFvk and pFjZ only rebind its editor
			// and add or remove it.
			this.snapOverlay = new GQE.AQT(editor, this);
		}

		public override void iFvk(sQP.HQ4 editor)
		{
			this.snapOverlay.Editor = editor;
			this.snapOverlay.SFjO();
			editor.pGpJ(this.snapOverlay);
			this.snapOverlay.mGH7();
		}

		public override void pFjZ(sQP.HQ4 editor, P09.T0R nextTool)
		{
			// Steps run in reverse of iFvk, and the editor reference is nulled before the overlay
			// is removed from the editor.
			this.snapOverlay.MGHr();
			this.snapOverlay.bFj0();
			this.snapOverlay.Editor = null;
			editor.UGp4(this.snapOverlay);
		}

		public override bool PF8C(sQP.HQ4 editor)
		{
			if (editor.dG0k() == 0)
			{
				this.POF4();
				return true;
			}
			return base.PF8C(editor);
		}

		public override srkn.frkx NFj4()
		{
			return D0U.iOiM();
		}

		public override bool AF8g(Quaratia.Platform.AxMouseButtons button, bool shift = false, bool control = false, bool alt = false)
		{
			// Forwards the button and the shift and control flags, but always passes false for
			// alt.
			return this.dOFT().aOSy.AF8g(button, shift, control, false);
		}

		public override bool dFjw()
		{
			return true;
		}

		public Quaratia.DocumentModel.Objects.Connector xOiD()
		{
			return this.connector;
		}

		public void oOip(Quaratia.DocumentModel.Objects.Connector value)
		{
			this.connector = value;
		}

		public Guid BOiX()
		{
			return this.pendingConnectorName;
		}

		public void iOiB(Guid value)
		{
			this.pendingConnectorName = value;
		}

		public FRF.sR1 IOiN()
		{
			return this.startObject;
		}

		public void IOi0(FRF.sR1 value)
		{
			this.startObject = value;
		}

		public Guid yOi8()
		{
			return this.startConnectorName;
		}

		public void TOit(Guid value)
		{
			this.startConnectorName = value;
		}

		public FRF.sR1 wO3r()
		{
			return this.endObject;
		}

		public void uO3j(FRF.sR1 value)
		{
			this.endObject = value;
		}

		public Guid sO3G()
		{
			return this.endConnectorName;
		}

		public void xO3O(Guid value)
		{
			this.endConnectorName = value;
		}

		public FRF.sR1 OO3g()
		{
			return this.targetObject;
		}

		public void LO3q(FRF.sR1 value)
		{
			this.targetObject = value;
		}

		public Guid vO3n()
		{
			return this.targetConnectorName;
		}

		public void yO3c(Guid value)
		{
			this.targetConnectorName = value;
		}

		public void FOiP(irxv.srxh point)
		{
			// Starts a drag from a given point without the mouse-down checks, and clears any end
			// object so an earlier release target is not reused.
			this.startPoint = point;
			this.isDragging = true;
			this.xO3O(Guid.Empty);
			this.uO3j(null);
		}

		public override bool eFjT(sQP.HQ4 editor, K7T.C7v args, lrbk.FrbA view)
		{
			if (!editor.SGNW())
			{
				return false;
			}
			if (args.CqSd() != Quaratia.Platform.AxMouseButtons.Left)
			{
				return false;
			}
			// Clears start, end and target data and any earlier preview before a new gesture
			// begins.
			this.ResetState();
			this.startPoint = lrVk.hrVA.MnX6(args.Location, view);
			if (editor.OGv4())
			{
				this.startPoint = this.startPoint + editor.oGvd(this.startPoint, view);
			}
			// A drag starts only when no connector is held; otherwise the press is accepted but
			// the later moves and the release do nothing.
			if (this.xOiD() == null)
			{
				this.isDragging = true;
			}
			this.LO3q(null);
			this.yO3c(Guid.Empty);
			this.xO3O(Guid.Empty);
			this.uO3j(null);
			return true;
		}

		private irxv.srxh GetConnectorPointLocation(FRF.sR1 owner, Guid connectorName)
		{
			Quaratia.DocumentModel.Objects.ConnectorPoint connectorPoint = owner.ConnectorPoints[connectorName];
			// The location is the owner's mapping of the point's unit-relative position, shifted
			// by the overlay's nO3P offset.
			return owner.mgrt(connectorPoint.UnitRelativeLocation) + this.snapOverlay.nO3P();
		}

		public override bool LFjJ(sQP.HQ4 editor, K7T.C7v args, lrbk.FrbA view)
		{
			if (!editor.SGNW())
			{
				return false;
			}
			this.currentPoint = lrVk.hrVA.MnX6(args.Location, view);
			if (editor.OGv4())
			{
				this.currentPoint = this.currentPoint + editor.oGvd(this.currentPoint, view);
			}
			if (!this.isDragging)
			{
				// When no drag is active, the point is still updated, but no preview is built.
				return base.LFjJ(editor, args, view);
			}
			irxv.srxh pointFrom = this.startPoint;
			Quaratia.Platform.Position dirFrom = Quaratia.Platform.Position.None;
			if (this.IOiN() != null)
			{
				Quaratia.DocumentModel.Objects.ConnectorPoint startConnectorPoint = this.IOiN().ConnectorPoints[this.yOi8()];
				pointFrom = this.GetConnectorPointLocation(this.IOiN(), this.yOi8());
				dirFrom = startConnectorPoint.Direction(this.IOiN().SizingRect);
			}
			irxv.srxh pointTo = this.currentPoint;
			Quaratia.Platform.Position dirTo = Quaratia.Platform.Position.None;
			// The target is ignored when it is the very start connector point; for example, start
			// A/G1 and target A/G1 keep the preview ending at the cursor, while A/G2 routes to G2.
			if (this.OO3g() != null && (this.IOiN() == null || this.OO3g() != this.IOiN() || this.vO3n() != this.yOi8()))
			{
				Quaratia.DocumentModel.Objects.ConnectorPoint targetConnectorPoint = this.OO3g().ConnectorPoints[this.vO3n()];
				pointTo = this.GetConnectorPointLocation(this.OO3g(), this.vO3n());
				dirTo = targetConnectorPoint.Direction(this.OO3g().SizingRect);
			}
			Quaratia.DocumentModel.Objects.ConnectorGrid.Query query = new Quaratia.DocumentModel.Objects.ConnectorGrid.Query();
			query.PointFrom = pointFrom;
			query.DirFrom = dirFrom;
			query.PointTo = pointTo;
			query.DirTo = dirTo;
			query.ConnId = Guid.Empty;
			query.ObjFrom = this.IOiN();
			query.ObjTo = this.OO3g();
			// Line and OqlA connector types preview with just the two endpoints; other types ask
			// the editor's connector grid for a routed path.
			if (l50.i5Q.Line(B76.u7H.ConnectorType) || l50.i5Q.OqlA(B76.u7H.ConnectorType))
			{
				this.previewPoints = new List<irxv.srxh>
				{
					pointFrom,
					pointTo
				};
			}
			else
			{
				mRL.NRt grid = editor.BG8H();
				this.previewPoints = FHt.jHD.c2ed<irxv.srxh>(Quaratia.DocumentModel.Objects.ConnectorGrid.GetConnectorPoints(grid, query, grid.LFbL()));
			}
			editor.qGVy();
			return base.LFjJ(editor, args, view);
		}

		public override bool KFjn(sQP.HQ4 editor, K7T.C7v args, lrbk.FrbA view)
		{
			if (!editor.SGNW())
			{
				return false;
			}
			this.endPoint = lrVk.hrVA.MnX6(args.Location, view);
			if (editor.OGv4())
			{
				this.endPoint = this.endPoint + editor.oGvd(this.endPoint, view);
			}
			// The snXx result for the start and end must exceed 10.0, so a value of exactly 10.0
			// creates nothing. A release on the same object and connector name as the start is
			// also rejected. If either object is null, that check passes.
			if (this.isDragging
				&& lrVk.hrVA.snXx(this.startPoint, this.endPoint) > 10.0
				&& (this.wO3r() == null || this.IOiN() == null || this.wO3r() != this.IOiN() || this.yOi8() != this.sO3G()))
			{
				Quaratia.DocumentModel.Objects.Connector connector = new Quaratia.DocumentModel.Objects.Connector(editor.Diagram.TngZ());
				connector.StartConnectorName = this.yOi8();
				connector.StartObj = this.IOiN();
				connector.EndObj = this.wO3r();
				connector.EndConnectorName = this.sO3G();
				connector.EndPoint = this.endPoint;
				irxv.srxh startLocation;
				// With a start connector name, the connector's own StartPoint is kept; otherwise
				// the raw pressed point becomes both start point and pivot.
				if (!this.yOi8().Equals(Guid.Empty))
				{
					startLocation = connector.StartPoint;
				}
				else
				{
					startLocation = this.startPoint;
				}
				connector.StartPoint = startLocation;
				connector.StartPivot = startLocation;
				// Curved connectors need a middle point set up before they are added.
				if (l50.i5Q.OqlA(connector.ConnType))
				{
					connector.InitiateMiddlePoint();
				}
				editor.fGvm(connector);
				// State is cleared after the connector is added and before PGv3 receives it.
				this.ResetState();
				editor.PGv3(connector, false, true);
			}
			// Dragging ends on every release, whether or not a connector was made.
			this.isDragging = false;
			return true;
		}

		/// <summary>
		/// Returns every per-gesture field to empty so the next press starts clean.
		/// </summary>
		private void ResetState()
		{
			this.oOip(null);
			this.iOiB(Guid.Empty);
			this.TOit(Guid.Empty);
			this.IOi0(null);
			this.xO3O(Guid.Empty);
			this.uO3j(null);
			this.yO3c(Guid.Empty);
			this.LO3q(null);
			this.isDragging = false;
			this.previewPoints = null;
		}

		public override void hF8u(sQP.HQ4 editor, lrbk.FrbA canvas)
		{
			// Nothing is drawn outside a drag, or before the first move has built a preview.
			if (!this.isDragging || this.previewPoints == null)
			{
				return;
			}
			Xre0.zreQ styleSheet = editor.Diagram.pFVH().StyleSheet;
			Quaratia.Model.Style.ObjectStyle styles = styleSheet.wny5(styleSheet.enyT(fraD.xraI.qESJ(17778), true));
			// The connector style is put at the front of the looked-up style list before its
			// border fill colour is read.
			styles.Insert(0, B76.u7H.ConnectorStyle);
			XrKJ.WrKo color = styles.BorderFill.Color;
			// With 180 out of 255, the preview is drawn partly transparent.
			color.A = 180;
			Rendering.Stroke pen = new Rendering.Stroke(color, 1.0);
			pen.jnH1(Quaratia.Platform.AxDashStyle.Dash);
			if (l50.i5Q.Line(B76.u7H.ConnectorType))
			{
				// Relies on the move handler having stored exactly two points for Line types.
				canvas.dF52(pen, this.previewPoints[0], this.previewPoints[1]);
				return;
			}
			if (l50.i5Q.OqlA(B76.u7H.ConnectorType))
			{
				// The middle point comes from both endpoints and the start and target objects, and
				// is then turned into the two handles of one cubic Bezier.
				irxv.srxh middlePoint = Quaratia.DocumentModel.Objects.Connector.AutoreflowSimpleCurveMiddlePoint(this.previewPoints[0], this.previewPoints[1], this.IOiN(), this.OO3g());
				irxv.srxh firstHandle;
				irxv.srxh secondHandle;
				Quaratia.DocumentModel.Objects.Connector.GetCubicBezierHandlesFromMiddleControlPoint(this.previewPoints[0], this.previewPoints[1], middlePoint, out firstHandle, out secondHandle);
				ShapeGeometry.ShapePath path = new ShapeGeometry.ShapePath((NrVy.prKz?)null, Quaratia.Platform.BoxModel.BorderBox);
				path.Snas(new NrVy.prKz(1.0));
				path.BoxModel = Quaratia.Platform.BoxModel.Pre7;
				path.Bezier(new irxv.srxh[] { this.previewPoints[0], firstHandle, secondHandle, this.previewPoints[1] }, true);
				canvas.yF5q(pen, path);
				return;
			}
			// Routed previews are replaced in place by the AdaptedPoints result for 1.0, and then
			// drawn as a polyline through those points.
			this.previewPoints = FHt.jHD.c2ed<irxv.srxh>(ShapeGeometry.ShapePath.AdaptedPoints(this.previewPoints.ToArray(), 1.0));
			canvas.qF5t(pen, FHt.jHD.T2ep<irxv.srxh>(FHt.jHD.Select<irxv.srxh, irxv.srxh>(this.previewPoints, point => point)));
		}

		private static readonly srkn.frkx toolDescriptor;

		private static readonly srkn.frkx alternateDescriptor;

		/// <summary>
		/// Owned by this tool for its whole lifetime; only its editor binding changes.
		/// </summary>
		private readonly GQE.AQT snapOverlay;

		private bool isDragging;

		/// <summary>
		/// Null until the first move of a drag, and reset to null by ResetState.
		/// </summary>
		private List<irxv.srxh> previewPoints;

		private irxv.srxh startPoint;

		private irxv.srxh currentPoint;

		private irxv.srxh endPoint;

		private Quaratia.DocumentModel.Objects.Connector connector;

		private Guid pendingConnectorName;

		private FRF.sR1 startObject;

		private Guid startConnectorName;

		private FRF.sR1 endObject;

		/// <summary>
		/// Guid.Empty means no end connector point.
		/// </summary>
		private Guid endConnectorName;

		private FRF.sR1 targetObject;

		/// <summary>
		/// Together with targetObject, names the connector point the preview routes to.
		/// </summary>
		private Guid targetConnectorName;
	}
}
