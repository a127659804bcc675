/*
 * An interactive tool for drawing connectors between diagram objects: pressing the left mouse
 * button records a start point, each move while drawing rebuilds a dashed preview path, and
 * releasing the button creates the connector if the drag was long enough. The start, end and
 * target objects and their connector-point ids are set through the public setters, so the helper
 * can snap to objects while the mouse handlers read them. Activation attaches the helper to the
 * editor and deactivation detaches it. ResetState clears all of this between gestures.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using Quaratia;
using Quaratia.Platform;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace fcZD
{
	public class jcZ7 : BcuX.BcuW
	{
		private static readonly BMwZ.mMwX cursor;
		private static readonly BMwZ.mMwX alternateCursor;
		private readonly Yc1m.xc1d helper;
		/// <summary>
		/// True between a press (or LcZC) and the release; the preview and move routing only run
		/// while it is set.
		/// </summary>
		private bool isDrawing;
		/// <summary>
		/// Preview polyline in canvas coordinates. It holds two points for straight and p1Rb types,
		/// or the grid-routed points otherwise.
		/// </summary>
		private System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> previewPoints;
		private global::Quaratia.Geometry.Vector2D startPoint;
		private global::Quaratia.Geometry.Vector2D currentPoint;
		private global::Quaratia.Geometry.Vector2D endPoint;
		private Quaratia.DocumentModel.Objects.Connector connector;
		private System.Guid connectorId;
		private eI6b.FI6j startObject;
		private System.Guid startConnectorName;
		private eI6b.FI6j endObject;
		private System.Guid endConnectorName;
		/// <summary>
		/// Object under the pointer during a move. It sets the preview end, while endObject is what
		/// the release turns into the connector's end.
		/// </summary>
		private eI6b.FI6j targetObject;
		private System.Guid targetConnectorName;
		private static jcZ7 sharedInstance;
		internal jcZ7(Lc1K.Mc1u editor) : base(editor)
		{
			dLvA.DLvO.MTTr();
			// The helper gets a back reference to this tool so it can update the start, end and
			// target fields.
			helper = new Yc1m.xc1d(editor, this);
		}
		public static BMwZ.mMwX PcZP()
		{
			return cursor;
		}
		public static BMwZ.mMwX ycZ4()
		{
			return alternateCursor;
		}
		public override void FL0X(Lc1K.Mc1u editor)
		{
			// The order matters: the helper needs its editor before QLaw runs and before it is
			// registered with JcMc. mLa7 undoes these steps in reverse.
			helper.Editor = editor;
			helper.QLaw();
			editor.JcMc(helper);
			helper.Oc1v();
		}
		public override void mLa7(Lc1K.Mc1u editor, BcuX.BcuW nextTool)
		{
			helper.kc1Q();
			helper.ILat();
			helper.Editor = null;
			editor.dcMV(helper);
		}
		public override bool eLki(Lc1K.Mc1u editor)
		{
			// Only when mcHA returns zero does the tool handle the call itself through TcuS.
			// Otherwise the base class decides.
			if (editor.mcHA() != 0)
			{
				return base.eLki(editor);
			}
			TcuS();
			return true;
		}
		public override BMwZ.mMwX kLky()
		{
			return PcZP();
		}
		public override bool WLkB(Quaratia.Platform.AxMouseButtons button, bool option1 = false, bool option2 = false, bool option3 = false)
		{
			// Forwards to tcK7 but always passes false for the last flag, whatever the caller
			// gave.
			return Dcuz().tcK7.WLkB(button, option1, option2, false);
		}
		public override bool xLau()
		{
			return true;
		}
		/// <summary>
		/// Plain accessors for the gesture state, set by the helper and cleared by ResetState.
		/// </summary>
		public Quaratia.DocumentModel.Objects.Connector ycZJ()
		{
			return connector;
		}
		public void pcZ2(Quaratia.DocumentModel.Objects.Connector value)
		{
			connector = value;
		}
		public System.Guid vcZz()
		{
			return connectorId;
		}
		public void IcSx(System.Guid value)
		{
			connectorId = value;
		}
		public eI6b.FI6j wcSg()
		{
			return startObject;
		}
		public void ncSN(eI6b.FI6j value)
		{
			startObject = value;
		}
		public System.Guid VcSV()
		{
			return startConnectorName;
		}
		public void ccSI(System.Guid value)
		{
			startConnectorName = value;
		}
		public eI6b.FI6j xcS1()
		{
			return endObject;
		}
		public void qcSU(eI6b.FI6j value)
		{
			endObject = value;
		}
		public System.Guid fcSA()
		{
			return endConnectorName;
		}
		public void ccSM(System.Guid value)
		{
			endConnectorName = value;
		}
		public eI6b.FI6j BcSL()
		{
			return targetObject;
		}
		public void qcSF(eI6b.FI6j value)
		{
			targetObject = value;
		}
		public System.Guid mcS9()
		{
			return targetConnectorName;
		}
		public void FcSH(System.Guid value)
		{
			targetConnectorName = value;
		}
		/// <summary>
		/// Starts a drag from a given point without a mouse press. It clears only the end object
		/// and name and keeps any start object already set.
		/// </summary>
		public void LcZC(global::Quaratia.Geometry.Vector2D point)
		{
			startPoint = point;
			isDrawing = true;
			ccSM(System.Guid.Empty);
			qcSU(null);
		}
		public override bool OLam(Lc1K.Mc1u editor, q1JU.P1J1 mouseArgs, xAkU.PAk1 canvas)
		{
			if (!editor.Jc9d())
			{
				return false;
			}
			if (mouseArgs.J1JM() != Quaratia.Platform.AxMouseButtons.Left)
			{
				return false;
			}
			// Clears the state of any earlier gesture before the new start point is recorded.
			ResetState();
			startPoint = eAZd.PAZt.cASV(mouseArgs.Location, canvas);
			if (editor.OcqN())
			{
				// When OcqN is on, the point is shifted by the offset ocqc returns. The move and
				// release handlers do the same, so all three points are adjusted alike.
				startPoint = startPoint + editor.ocqc(startPoint, canvas);
			}
			if (ycZJ() == null)
			{
				isDrawing = true;
			}
			qcSF(null);
			FcSH(System.Guid.Empty);
			ccSM(System.Guid.Empty);
			qcSU(null);
			return true;
		}
		private global::Quaratia.Geometry.Vector2D GetConnectorLocation(eI6b.FI6j element, System.Guid connectorName)
		{
			// Looks the connector point up by id and maps its unit-relative location into the
			// element's space, then adds the helper's HLkw offset.
			Quaratia.DocumentModel.Objects.ConnectorPoint connectorPoint = element.ConnectorPoints[connectorName];
			return element.HI6n(connectorPoint.UnitRelativeLocation) + helper.HLkw();
		}
		public override bool eLao(Lc1K.Mc1u editor, q1JU.P1J1 mouseArgs, xAkU.PAk1 canvas)
		{
			if (!editor.Jc9d())
			{
				return false;
			}
			currentPoint = eAZd.PAZt.cASV(mouseArgs.Location, canvas);
			if (editor.OcqN())
			{
				currentPoint = currentPoint + editor.ocqc(currentPoint, canvas);
			}
			if (!isDrawing)
			{
				return base.eLao(editor, mouseArgs, canvas);
			}
			global::Quaratia.Geometry.Vector2D start = startPoint;
			Quaratia.Platform.Position startDirection = Quaratia.Platform.Position.None;
			if (wcSg() != null)
			{
				Quaratia.DocumentModel.Objects.ConnectorPoint startConnectorPoint = wcSg().ConnectorPoints[VcSV()];
				start = GetConnectorLocation(wcSg(), VcSV());
				startDirection = startConnectorPoint.lykJ(wcSg().SizingRect);
			}
			global::Quaratia.Geometry.Vector2D end = currentPoint;
			Quaratia.Platform.Position endDirection = Quaratia.Platform.Position.None;
			// The target only replaces the pointer as the end when it differs from the start,
			// either as another object or as another connector point on the same object. Otherwise
			// the preview follows the raw pointer.
			if (BcSL() != null && (wcSg() == null || BcSL() != wcSg() || mcS9() != VcSV()))
			{
				Quaratia.DocumentModel.Objects.ConnectorPoint endConnectorPoint = BcSL().ConnectorPoints[mcS9()];
				end = GetConnectorLocation(BcSL(), mcS9());
				endDirection = endConnectorPoint.lykJ(BcSL().SizingRect);
			}
			Quaratia.DocumentModel.Objects.ConnectorGrid.Query query = new Quaratia.DocumentModel.Objects.ConnectorGrid.Query();
			query.G1uB = start;
			query.y1uY = startDirection;
			query.h1u3 = end;
			query.Y1uG = endDirection;
			query.O1uE = System.Guid.Empty;
			query.I1uw = wcSg();
			query.n1ut = BcSL();
			// Straight and p1Rb connectors need only their two endpoints here. Other types are
			// routed through the editor's connector grid with both end directions.
			if (global::Quaratia.Platform.PlatformEnumExtensions.Line(Y1pD.T1p7.ConnectorType) || global::Quaratia.Platform.PlatformEnumExtensions.p1Rb(Y1pD.T1p7.ConnectorType))
			{
				previewPoints = new System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D>
				{
					start,
					end
				};
			}
			else
			{
				SIDp.xID2 grid = editor.Ccjf();
				previewPoints = eVaz.mVap.lVD1<global::Quaratia.Geometry.Vector2D>(Quaratia.DocumentModel.Objects.ConnectorGrid.Vyk1(grid, query, grid.CLCo()));
			}
			// WcU2 is called after each routed move so the new preview can be shown.
			editor.WcU2();
			return base.eLao(editor, mouseArgs, canvas);
		}
		public override bool DLah(Lc1K.Mc1u editor, q1JU.P1J1 mouseArgs, xAkU.PAk1 canvas)
		{
			if (!editor.Jc9d())
			{
				return false;
			}
			endPoint = eAZd.PAZt.cASV(mouseArgs.Location, canvas);
			if (editor.OcqN())
			{
				endPoint = endPoint + editor.ocqc(endPoint, canvas);
			}
			// Drags of 10.0 or less between press and release create nothing. A 6-by-8 drag gives
			// 10.0 and is ignored, while 6-by-9 creates a connector.
			if (isDrawing && eAZd.PAZt.CASy(startPoint, endPoint) > 10.0)
			{
				// A release on the very connector point the drag began from produces no connector.
				bool sameConnectionPoint = xcS1() != null && wcSg() != null && xcS1() == wcSg() && VcSV() == fcSA();
				if (!sameConnectionPoint)
				{
					Quaratia.DocumentModel.Objects.Connector newConnector = new Quaratia.DocumentModel.Objects.Connector(editor.Diagram.FORD());
					newConnector.StartConnectorName = VcSV();
					newConnector.StartObj = wcSg();
					newConnector.EndObj = xcS1();
					newConnector.EndConnectorName = fcSA();
					newConnector.EndPoint = endPoint;
					global::Quaratia.Geometry.Vector2D start;
					// With a start connector id set, the start is the value StartPoint already
					// yields for the new connector. Otherwise the raw press point is used, and it
					// also becomes the start pivot.
					if (VcSV() != System.Guid.Empty)
					{
						start = newConnector.StartPoint;
					}
					else
					{
						start = startPoint;
					}
					newConnector.StartPoint = start;
					newConnector.StartPivot = start;
					if (global::Quaratia.Platform.PlatformEnumExtensions.p1Rb(newConnector.ConnType))
					{
						newConnector.fylo();
					}
					editor.mcqA(newConnector, true);
					// State is cleared before HcM2 receives the new connector. isDrawing is then
					// set false below whether or not anything was created.
					ResetState();
					editor.HcM2(newConnector, false, true);
				}
			}
			isDrawing = false;
			return true;
		}
		private void ResetState()
		{
			pcZ2(null);
			IcSx(System.Guid.Empty);
			ccSI(System.Guid.Empty);
			ncSN(null);
			ccSM(System.Guid.Empty);
			qcSU(null);
			FcSH(System.Guid.Empty);
			qcSF(null);
			isDrawing = false;
			previewPoints = null;
		}
		public override void NLkb(Lc1K.Mc1u editor, xAkU.PAk1 canvas)
		{
			if (!isDrawing)
			{
				return;
			}
			if (previewPoints == null)
			{
				return;
			}
			vAUD.LAU7 styleSheet = editor.Diagram.rFrX().StyleSheet;
			// Builds the preview style from the sheet and puts ConnectorStyle first at index 0.
			gAg0.QAge style = styleSheet.KAUC(styleSheet.mAO1(lLQ0.ELQe.ULf1(16832), true));
			style.Insert(0, Y1pD.T1p7.ConnectorStyle);
			KABK.fABu color = style.BorderFill.Color;
			// Alpha 180 of 255 leaves the dashed preview about 70% opaque.
			color.A = 180;
			AxShape.AxLinePen pen = new AxShape.AxLinePen(color, 1.0);
			pen.qAnw(Quaratia.Platform.AxDashStyle.Dash);
			if (global::Quaratia.Platform.PlatformEnumExtensions.Line(Y1pD.T1p7.ConnectorType))
			{
				// Straight types draw one segment between the first two preview points.
				canvas.GFgX(pen, previewPoints[0], previewPoints[1]);
				return;
			}
			if (global::Quaratia.Platform.PlatformEnumExtensions.p1Rb(Y1pD.T1p7.ConnectorType))
			{
				// p1Rb types draw a cubic Bezier. Its pivot and two control points come from the
				// Connector helpers, using the start and target objects.
				global::Quaratia.Geometry.Vector2D pivot = Quaratia.DocumentModel.Objects.Connector.cylQ(previewPoints[0], previewPoints[1], wcSg(), BcSL());
				global::Quaratia.Geometry.Vector2D firstControlPoint;
				global::Quaratia.Geometry.Vector2D secondControlPoint;
				Quaratia.DocumentModel.Objects.Connector.kylh(previewPoints[0], previewPoints[1], pivot, out firstControlPoint, out secondControlPoint);
				AAfl.ShapePath path = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
				path.XAvW(new BAW8.BoundingBox(1.0));
				path.BoxModel = Quaratia.Platform.BoxModel.Pre7;
				path.AddBezier(new global::Quaratia.Geometry.Vector2D[] { previewPoints[0], firstControlPoint, secondControlPoint, previewPoints[1] }, true);
				canvas.nFgu(pen, path);
				return;
			}
			// Routed points are aligned with tolerance 1.0 and stored back before the polyline is
			// drawn.
			previewPoints = eVaz.mVap.lVD1<global::Quaratia.Geometry.Vector2D>(AAfl.ShapePath.GetAlignedPoints(previewPoints.ToArray(), 1.0));
			canvas.DFgZ(pen, eVaz.mVap.eVCO<global::Quaratia.Geometry.Vector2D>(eVaz.mVap.Select<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(previewPoints, point => point)));
		}
		internal static bool vFKc()
		{
			// True while no shared instance has been assigned.
			return sharedInstance == null;
		}
		internal static jcZ7 FFKV()
		{
			return sharedInstance;
		}
	}
}
