/*
 * Declares a shape contract that offers anchor points, size, rectangles and rotation through
 * getters only, plus hit tests and operations such as Translate, Resize and WithRotation that each
 * return an IGeometry.
 */
using Quaratia.Platform;
using Newtonsoft.Json;

namespace RpView.Common.Geometry
{
    public interface IGeometry
    {
		irxv.srxh TopLeft { get; }

		irxv.srxh TopCenter { get; }

		irxv.srxh TopRight { get; }

		irxv.srxh MiddleLeft { get; }

		irxv.srxh MiddleRight { get; }

		irxv.srxh BottomLeft { get; }

		irxv.srxh BottomCenter { get; }

		irxv.srxh BottomRight { get; }

		irxv.srxh Center { get; }

		irxv.srxh Pivot { get; }

		irxv.srxh Location { get; }

		xrnm.wrnp Size { get; }

		double Width { get; }

		double Height { get; }

		DrxM.prxs BoundingRect { get; }

		DrxM.prxs LocalRect { get; }

		double Rotation { get; }

		double RotationRadians { get; }

		double NormalizedRotation { get; }

		bool IsRotated { get; }

		/// <summary>
		/// Selects a point by a Position value rather than through one of the named properties.
		/// </summary>
		irxv.srxh this[Position position] { get; }

		bool Intersects(DrxM.prxs rect);

		bool Contains(irxv.srxh point);

		IGeometry Translate(irxv.srxh offset);

		IGeometry Resize(xrnm.wrnp newSize, Position anchor);

		irxv.srxh Rotate(irxv.srxh point);

		/// <summary>
		/// Callers that omit anchorRotation pass 0d.
		/// </summary>
		qrxm.Irxp Polygon(double anchorRotation = 0d);

		NU7.LU5 Transform { get; }

		NU7.LU5 InverseTransform { get; }

		/// <summary>
		/// Takes two points, one named anchor, and returns the same rectangle type as BoundingRect
		/// and LocalRect.
		/// </summary>
		DrxM.prxs Bounds(irxv.srxh point, irxv.srxh anchor);

		IGeometry Unrotated { get; }

		IGeometry Plus(double delta);

		IGeometry WithRotation(double rotation);
    }
}
