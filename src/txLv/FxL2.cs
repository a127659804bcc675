using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SharpDX;

namespace txLv
{
	/// <summary>
	/// Extensions for DirectX.
	/// </summary>
	public static partial class FxL2
	{
		/// <summary>
		/// Converts the size to an integer size.
		/// </summary>
		/// <param name="size">The size.</param>
		/// <returns>The integer size.</returns>
		public static QxD5.Size2 BBRa(this global::Quaratia.SizeD size)
		{
			// Return.
			return new QxD5.Size2((int)size.Width, (int)size.Height);
		}

		/// <summary>
		/// Converts the point to an integer point.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns>The integer point.</returns>
		public static cxDy.rxDb bBRi(this global::Geometry.Vector2D point)
		{
			// Return.
			return new cxDy.rxDb((int)point.X, (int)point.Y);
		}

		/// <summary>
		/// Converts the integer rectangle to a double rectangle.
		/// </summary>
		/// <param name="rect">The rectangle.</param>
		/// <returns>The double rectangle.</returns>
		public static gxqi.Qxqy ABRg(this NxDD.OxDe rect)
		{
			// Return.
			return new gxqi.Qxqy(rect.VJgy, rect.sJgT, rect.Width, rect.Height);
		}

		/// <summary>
		/// Converts the double rectangle to an integer rectangle.
		/// </summary>
		/// <param name="rect">The rectangle.</param>
		/// <returns>The integer rectangle.</returns>
		public static NxDD.OxDe BBRP(this gxqi.Qxqy rect)
		{
			// Return.
			return new NxDD.OxDe((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
		}

		/// <summary>
		/// Gets the <see cref="System.Drawing.Rectangle"/> of the rectangle.
		/// </summary>
		/// <param name="rect">The rectangle.</param>
		/// <returns>The <see cref="System.Drawing.Rectangle"/> of the rectangle.</returns>
		public static System.Drawing.Rectangle FBRk(this gxqi.Qxqy rect)
		{
			// Return.
			return new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Mathematics.Interop.RawBool"/> of the <see cref="System.Boolean"/>.
		/// </summary>
		/// <param name="bool">The bool.</param>
		/// <returns>The <see cref="SharpDX.Mathematics.Interop.RawBool"/> of the <see cref="System.Boolean"/>.</returns>
		public static SharpDX.Mathematics.Interop.RawBool cBR3(this bool @bool)
		{
			// Return.
			return new SharpDX.Mathematics.Interop.RawBool(@bool);
		}

		/// <summary>
		/// Converts the integer size to a double size.
		/// </summary>
		/// <param name="size">The size.</param>
		/// <returns>The double size.</returns>
		public static global::Quaratia.SizeD LBR1(this QxD5.Size2 size)
		{
			// Return.
			return new global::Quaratia.SizeD(size.Width, size.Height);
		}

		/// <summary>
		/// Converts the <see cref="SharpDX.Size2F"/> to a double size.
		/// </summary>
		/// <param name="size">The size.</param>
		/// <returns>The double size.</returns>
		public static global::Quaratia.SizeD IBRK(this SharpDX.Size2F size)
		{
			// Return.
			return new global::Quaratia.SizeD(size.Width, size.Height);
		}

		/// <summary>
		/// Converts the <see cref="SharpDX.Size2"/> to a double size.
		/// </summary>
		/// <param name="size">The size.</param>
		/// <returns>The double size.</returns>
		public static global::Quaratia.SizeD PBRQ(this SharpDX.Size2 size)
		{
			// Return.
			return new global::Quaratia.SizeD(size.Width, size.Height);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Size2F"/> of the double size.
		/// </summary>
		/// <param name="size">The size.</param>
		/// <returns>The <see cref="SharpDX.Size2F"/> of the double size.</returns>
		public static SharpDX.Size2F aBRG(this global::Quaratia.SizeD size)
		{
			// Return.
			return new SharpDX.Size2F((float)size.Width, (float)size.Height);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Size2"/> of the double size.
		/// </summary>
		/// <param name="size">The size.</param>
		/// <returns>The <see cref="SharpDX.Size2"/> of the double size.</returns>
		public static SharpDX.Size2 WBRE(this global::Quaratia.SizeD size)
		{
			// Return.
			return new SharpDX.Size2((int)size.Width, (int)size.Height);
		}

		/// <summary>
		/// Converts the integer point to a double point.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns>The double point.</returns>
		public static global::Geometry.Vector2D TBRI(this cxDy.rxDb point)
		{
			// Return.
			return new global::Geometry.Vector2D(point.SJib, point.XJiD);
		}

		/// <summary>
		/// Converts the <see cref="SharpDX.Vector2"/> to a double point.
		/// </summary>
		/// <param name="vector2">The vector 2.</param>
		/// <returns>The double point.</returns>
		public static global::Geometry.Vector2D RBRl(this SharpDX.Vector2 vector2)
		{
			// Return.
			return new global::Geometry.Vector2D(vector2.X, vector2.Y);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Mathematics.Interop.RawRectangleF"/> of the rectangle.
		/// </summary>
		/// <param name="rect">The rectangle.</param>
		/// <returns>The <see cref="SharpDX.Mathematics.Interop.RawRectangleF"/> of the rectangle.</returns>
		public static SharpDX.Mathematics.Interop.RawRectangleF hBRZ(this gxqi.Qxqy rect)
		{
			// Return.
			return new SharpDX.Mathematics.Interop.RawRectangleF((float)rect.X, (float)rect.Y, (float)rect.Right, (float)rect.Bottom);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Mathematics.Interop.RawPoint"/> of the point.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns>The <see cref="SharpDX.Mathematics.Interop.RawPoint"/> of the point.</returns>
		public static SharpDX.Mathematics.Interop.RawPoint aBRC(this global::Geometry.Vector2D point)
		{
			// Return.
			return new SharpDX.Mathematics.Interop.RawPoint((int)point.X, (int)point.Y);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Mathematics.Interop.RawRectangle"/> of the rectangle.
		/// </summary>
		/// <param name="rect">The rectangle.</param>
		/// <returns>The <see cref="SharpDX.Mathematics.Interop.RawRectangle"/> of the rectangle.</returns>
		public static SharpDX.Mathematics.Interop.RawRectangle XBRb(this gxqi.Qxqy rect)
		{
			// Return.
			return new SharpDX.Mathematics.Interop.RawRectangle((int)rect.X, (int)rect.Y, (int)rect.Right, (int)rect.Bottom);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Mathematics.Interop.RawBox"/> of the rectangle.
		/// </summary>
		/// <param name="rect">The rectangle.</param>
		/// <returns>The <see cref="SharpDX.Mathematics.Interop.RawBox"/> of the rectangle.</returns>
		public static SharpDX.Mathematics.Interop.RawBox wBRD(this gxqi.Qxqy rect)
		{
			// Return.
			return new SharpDX.Mathematics.Interop.RawBox((int)rect.X, (int)rect.Y, (int)rect.Right, (int)rect.Bottom);
		}

		/// <summary>
		/// Gets the rectangle from <see cref="SharpDX.Mathematics.Interop.RawRectangleF"/>.
		/// </summary>
		/// <param name="rect">The rectangle.</param>
		/// <returns>The rectangle from <see cref="SharpDX.Mathematics.Interop.RawRectangleF"/>.</returns>
		public static gxqi.Qxqy jBR7(this SharpDX.Mathematics.Interop.RawRectangleF rect)
		{
			// Return.
			return new gxqi.Qxqy(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
		}

		/// <summary>
		/// Gets the rectangle from <see cref="SharpDX.DirectWrite.HitTestMetrics"/>.
		/// </summary>
		/// <param name="metrics">The metrics.</param>
		/// <returns>The rectangle from <see cref="SharpDX.DirectWrite.HitTestMetrics"/>.</returns>
		public static gxqi.Qxqy UBRo(this SharpDX.DirectWrite.HitTestMetrics metrics)
		{
			// Return.
			return new gxqi.Qxqy(metrics.Left, metrics.Top, metrics.Width, metrics.Height);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Mathematics.Interop.RawColor4"/> of the color.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <returns>The <see cref="SharpDX.Mathematics.Interop.RawColor4"/> of the color.</returns>
		public static SharpDX.Mathematics.Interop.RawColor4 wBR8(this nxAg.NxAU color)
		{
			(float alpha, float red, float green, float blue) = color.Jm7c();
			// RawColor4 takes red, green, blue, alpha in that order, so the alpha-first tuple from
			// the color is reordered here.
			return new SharpDX.Mathematics.Interop.RawColor4(red, green, blue, alpha);
		}

		/// <summary>
		/// Gets the native value of the color.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <returns>The native value.</returns>
		public static System.IntPtr KBRd(this nxAg.NxAU color)
		{
			// The packed color value is reinterpreted as unsigned before handing it on, so a
			// negative packed int keeps its bit pattern instead of failing.
			return xxef.OxeO.WJxL((uint)color.rm7e());
		}

		/// <summary>
		/// Gets a solid color brush of the color.
		/// </summary>
		/// <param name="brush">The color.</param>
		/// <param name="renderTarget">The render target.</param>
		/// <returns>The solid color brush.</returns>
		public static SharpDX.Direct2D1.Brush NBR9(this nxAg.NxAU brush, object renderTarget)
		{
			// Return.
			return new SharpDX.Direct2D1.SolidColorBrush((SharpDX.Direct2D1.RenderTarget)renderTarget, brush.wBR8());
		}

		/// <summary>
		/// Gets the brush of the specified brush.
		/// </summary>
		/// <param name="brush">The brush.</param>
		/// <param name="renderTarget">The render target.</param>
		/// <param name="radialGradientBrushTransform">The radial gradient brush transform.</param>
		/// <returns>The brush of the specified brush.</returns>
		/// <exception cref="System.ArgumentException">Unable to create brush for ", brush.GetType().Name</exception>
		public static SharpDX.Direct2D1.Brush zBRH(this object brush, object renderTarget, out global::Geometry.AffineTransform? radialGradientBrushTransform)
		{
			// The out value stays null for every non-radial brush, so callers can tell whether an
			// extra transform must be applied.
			radialGradientBrushTransform = null;
			// If we're dealing with a radial gradient, then change the transform.
			if (brush is FxAX.TxAp radialGradientBrush)
			{
				// All gradient geometry is made relative to the center, which lets the brush
				// itself be built at the origin and moved later by the returned transform.
				global::Geometry.Vector2D center = radialGradientBrush.Center();
				global::Geometry.Vector2D difference = radialGradientBrush.mm7P() - center;
				global::Geometry.Vector2D outerRadiusPoint = radialGradientBrush.vm7b() - center;
				// The two vectors from the center are turned into a radii vector and an offset
				// vector; the length of the first becomes the X radius and the length of the
				// second the Y radius.
				FxAX.TxAp.jm7C(difference, outerRadiusPoint, out global::Geometry.Vector2D radii, out global::Geometry.Vector2D offset);
				float rx = (float)radii.Length();
				float ry = (float)offset.Length();
				// Dividing the radii vector by its own length gives the cosine and sine of its
				// angle; for radii (3, 4) the length is 5, so cos is 0.6 and sin is 0.8. A
				// zero-length radii vector makes both values NaN.
				double cosAng = radii.X / rx;
				double sinAng = radii.Y / rx;
				// The rotation matrix is filled as cos, -sin, sin, cos, the standard
				// two-dimensional rotation by the radii angle.
				global::Geometry.AffineTransform rotation = default;
				rotation.SetM11(cosAng);
				rotation.SetM21(-sinAng);
				rotation.SetM12(sinAng);
				rotation.SetM22(cosAng);
				global::Geometry.AffineTransform translation = global::Geometry.AffineTransform.Translation(center.X, center.Y);
				// Translation is multiplied before rotation, so the combined transform both
				// rotates the ellipse and moves it back to the gradient center.
				radialGradientBrushTransform = translation * rotation;

				// Center and origin offset are both zero because the placement is carried by the
				// returned transform, not by the brush properties.
				var properties = new SharpDX.Direct2D1.RadialGradientBrushProperties
				{
					Center = RBR5(0d, 0d),
					GradientOriginOffset = RBR5(0d, 0d),
					RadiusX = rx,
					RadiusY = ry
				};
				using SharpDX.Direct2D1.GradientStopCollection stopCollection = CreateGradientStops(renderTarget, radialGradientBrush.cm7K());
				// The brush's own transform rotates about the stored center by the converted
				// rotation angle, separate from the transform handed back to the caller.
				var brushProperties = new SharpDX.Direct2D1.BrushProperties
				{
					Transform = SharpDX.Matrix3x2.Rotation((float)global::Shared.Numerics.NumberExtensions.ToRadians(radialGradientBrush.km7k().Rotation), (SharpDX.Vector2)wBR2(radialGradientBrush.km7k().Center)),
					Opacity = 1f
				};
				// The stop collection is disposed when this method returns; the brush is expected
				// to hold its own reference to it.
				return new SharpDX.Direct2D1.RadialGradientBrush((SharpDX.Direct2D1.RenderTarget)renderTarget, properties, brushProperties, stopCollection);
			}
			else
			{
				// Success.
				return brush.IBRF(renderTarget);
			}
		}

		/// <summary>
		/// Gets the brush of the specified brush.
		/// </summary>
		/// <param name="brush">The brush.</param>
		/// <param name="renderTarget">The render target.</param>
		/// <returns>The brush of the specified brush.</returns>
		/// <exception cref="System.ArgumentException">Unable to create brush for ", brush.GetType().Name</exception>
		public static SharpDX.Direct2D1.Brush IBRF(this object brush, object renderTarget)
		{
			// Create the brush.
			if (brush is bxAi.MxAy solidColorBrush)
			{
				// Solid brushes only need their color converted; no stop collection or transform
				// is involved.
				return new SharpDX.Direct2D1.SolidColorBrush((SharpDX.Direct2D1.RenderTarget)renderTarget, solidColorBrush.Color.wBR8());
			}
			else if (brush is gxAW.VxAD linearGradientBrush)
			{
				// The gradient runs from the brush center to the second point, both passed through
				// unchanged in brush space.
				SharpDX.Direct2D1.LinearGradientBrushProperties lgbp = new SharpDX.Direct2D1.LinearGradientBrushProperties
				{
					StartPoint = linearGradientBrush.Center().wBR2(),
					EndPoint = linearGradientBrush.mm7P().wBR2()
				};
				using SharpDX.Direct2D1.GradientStopCollection stopCollection = CreateGradientStops(renderTarget, linearGradientBrush.cm7K());
				// As with the radial brush, the local stop collection is released on return while
				// the new brush keeps using it.
				return new SharpDX.Direct2D1.LinearGradientBrush((SharpDX.Direct2D1.RenderTarget)renderTarget, lgbp, stopCollection);
			}
			else
			{
				// Throw.
				throw new System.ArgumentException("Unable to create brush for " + brush.GetType().Name);
			}
		}

		/// <summary>
		/// Builds one Direct2D stop per input stop, in the given order, with positions narrowed to
		/// float; an empty sequence gives an empty collection.
		/// </summary>
		private static SharpDX.Direct2D1.GradientStopCollection CreateGradientStops(object renderTarget, IEnumerable<QxQ9.WxQE> gradientStops)
		{
			// Positions are cast straight to float with no clamping, so values outside zero to one
			// reach Direct2D unchanged.
			SharpDX.Direct2D1.GradientStop[] collection = gradientStops.Select(stop => new SharpDX.Direct2D1.GradientStop { Color = stop.Color.wBR8(), Position = (float)stop.umAQ() }).ToArray();
			return new SharpDX.Direct2D1.GradientStopCollection((SharpDX.Direct2D1.RenderTarget)renderTarget, collection);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Mathematics.Interop.RawVector2"/> of the point.
		/// </summary>
		/// <param name="vector2">The point.</param>
		/// <returns>The <see cref="SharpDX.Mathematics.Interop.RawVector2"/> of the point.</returns>
		public static SharpDX.Mathematics.Interop.RawVector2 wBR2(this global::Geometry.Vector2D vector2)
		{
			// Return.
			return new SharpDX.Mathematics.Interop.RawVector2((float)vector2.X, (float)vector2.Y);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Mathematics.Interop.RawVector2"/> of the transformed point.
		/// </summary>
		/// <param name="vector2">The point.</param>
		/// <param name="doubleMatrix">The double matrix.</param>
		/// <returns>The <see cref="SharpDX.Mathematics.Interop.RawVector2"/> of the transformed point.</returns>
		public static SharpDX.Mathematics.Interop.RawVector2 zBRf(this global::Geometry.Vector2D vector2, global::Geometry.AffineTransform doubleMatrix)
		{
			// The double matrix is applied at full precision and only the result is narrowed to
			// float.
			global::Geometry.Vector2D result = doubleMatrix * vector2;
			return new SharpDX.Mathematics.Interop.RawVector2((float)result.X, (float)result.Y);
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Mathematics.Interop.RawVector2"/> of the specified doubles.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns>The <see cref="SharpDX.Mathematics.Interop.RawVector2"/> of the doubles.</returns>
		public static SharpDX.Mathematics.Interop.RawVector2 RBR5(double x, double y)
		{
			// Narrowing to float loses precision for large or very precise coordinates.
			return new SharpDX.Mathematics.Interop.RawVector2((float)x, (float)y);
		}

		/// <summary>
		/// Transform Has Shear.
		/// </summary>
		/// <param name="this">The transform.</param>
		/// <returns><c>true</c> if the transform has a shear; otherwise, <c>false</c>.</returns>
		public static bool KBRe(this SharpDX.Matrix3x2 @this)
		{
			// Only the off-diagonal terms are checked, each within 1e-5 of zero; a matrix with any
			// rotation other than a multiple of 180 degrees counts as sheared here.
			return !(global::Shared.Numerics.NumberExtensions.IsNear(@this.M12, 0f, 1e-5f) && global::Shared.Numerics.NumberExtensions.IsNear(@this.M21, 0f, 1e-5f));
		}

		/// <summary>
		/// Transforms any point with a given <see cref="Matrix3x2"/>.
		/// </summary>
		/// <param name="vec">The vec.</param>
		/// <param name="transform">The transform.</param>
		/// <returns>Converted value.</returns>
		public static Vector2 DBRc(this Vector2 vec, Matrix3x2 transform)
		{
			// Row-vector convention: X uses M11, M21 and M31, Y uses M12, M22 and M32, so the
			// translation lives in the third row.
			Vector2 result = new Vector2(vec.X * transform.M11 + vec.Y * transform.M21 + transform.M31, vec.X * transform.M12 + vec.Y * transform.M22 + transform.M32);
			return result;
		}

		/// <summary>
		/// Transforms a rectangle with a given <see cref="Matrix3x2"/> and returns its bounding box.
		/// </summary>
		/// <param name="this">The transform.</param>
		/// <param name="rect">The rectangle.</param>
		/// <returns>The bounding box of the transformed rectangle.</returns>
		public static gxqi.Qxqy JBRN(this Matrix3x2 @this, gxqi.Qxqy rect)
		{
			// Copied to a local because the transform is used by value in the lambda below.
			Matrix3x2 transform = @this;
			// Without shear or rotation, axis-aligned corners stay axis-aligned, so two opposite
			// corners are enough for the bounds.
			if (!transform.KBRe())
			{
				// Min and Abs below cover negative scales that would flip the two corners.
				Vector2 p = new Vector2((float)rect.X, (float)rect.Y).DBRc(transform);
				Vector2 q = new Vector2((float)rect.Right, (float)rect.Bottom).DBRc(transform);
				// For a scale of -2 on X, a rectangle spanning 1 to 3 maps to -2 and -6, giving
				// left -6 and width 4.
				return new gxqi.Qxqy(Math.Min(p.X, q.X), Math.Min(p.Y, q.Y), Math.Abs(q.X - p.X), Math.Abs(q.Y - p.Y));
			}
			// With shear or rotation, all four corners must be transformed and the min and max
			// taken to get the enclosing box.
			List<Vector2> points = new global::Geometry.Vector2D[] { rect.wChI(), rect.dCh9(), rect.LChf(), rect.QChL() }
				.Select(point => new Vector2((float)point.X, (float)point.Y).DBRc(transform)).ToList();
			float x1 = points.Min(point => point.X);
			float x2 = points.Max(point => point.X);
			float y1 = points.Min(point => point.Y);
			float y2 = points.Max(point => point.Y);
			return new gxqi.Qxqy(x1, y1, x2 - x1, y2 - y1);
		}

		/// <summary>
		/// Transforms any point with a given <see cref="Matrix3x2"/>.
		/// </summary>
		/// <param name="transform">The transform.</param>
		/// <param name="point">The point.</param>
		/// <returns>Converted value.</returns>
		public static global::Geometry.Vector2D bBRS(this SharpDX.Matrix3x2 transform, global::Geometry.Vector2D point)
		{
			// The point goes through float for the transform, so double precision is lost on the
			// way.
			return new SharpDX.Vector2((float)point.X, (float)point.Y).DBRc(transform).RBRl();
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Direct2D1.Ellipse"/> of the rectangle.
		/// </summary>
		/// <param name="rect">The rectangle.</param>
		/// <returns>The <see cref="SharpDX.Direct2D1.Ellipse"/> of the rectangle.</returns>
		public static SharpDX.Direct2D1.Ellipse xBRn(this gxqi.Qxqy rect)
		{
			// Half the width and height become the ellipse radii around the rectangle center.
			return new SharpDX.Direct2D1.Ellipse(rect.Center.wBR2(), (float)rect.Width * 0.5f, (float)rect.Height * 0.5f);
		}

		/// <summary>
		/// Converts the double matrix to a <see cref="Matrix3x2"/>.
		/// </summary>
		/// <param name="doubleMatrix">The double matrix.</param>
		/// <returns>Converted value.</returns>
		public static SharpDX.Matrix3x2 aBRU(this global::Geometry.AffineTransform doubleMatrix)
		{
			// The six getters are passed in Matrix3x2 constructor order: M11, M12, M21, M22, M31,
			// M32.
			return new SharpDX.Matrix3x2((float)doubleMatrix.M11(), (float)doubleMatrix.M12(), (float)doubleMatrix.M21(), (float)doubleMatrix.M22(), (float)doubleMatrix.OffsetX(), (float)doubleMatrix.OffsetY());
		}

		/// <summary>
		/// Gets the <see cref="System.String"/> of the <see cref="SharpDX.Mathematics.Interop.RawMatrix3x2"/>.
		/// </summary>
		/// <param name="m">The m.</param>
		/// <returns>The <see cref="System.String"/> of the <see cref="SharpDX.Mathematics.Interop.RawMatrix3x2"/>.</returns>
		public static string Print(this SharpDX.Mathematics.Interop.RawMatrix3x2 m)
		{
			// Return.
			return $"{m.M11}, {m.M12}, {m.M31}\n{m.M21}, {m.M22}, {m.M32}";
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Direct2D1.CombineMode"/> of the <see cref="Quaratia.Platform.Drawing.CombineMode"/>.
		/// </summary>
		/// <param name="combineMode">The combine mode.</param>
		/// <returns>The <see cref="SharpDX.Direct2D1.CombineMode"/> of the <see cref="Quaratia.Platform.Drawing.CombineMode"/>.</returns>
		/// <exception cref="System.ArgumentException">CombineMode;Unkown CombineMode</exception>
		public static SharpDX.Direct2D1.CombineMode QBRY(this Quaratia.Platform.Drawing.CombineMode combineMode)
		{
			// Switch on combine mode.
			switch (combineMode)
			{
				// Replace has no Direct2D counterpart and is mapped to Union as well.
				case Quaratia.Platform.Drawing.CombineMode.Union:
					return SharpDX.Direct2D1.CombineMode.Union;
				case Quaratia.Platform.Drawing.CombineMode.Intersect:
					return SharpDX.Direct2D1.CombineMode.Intersect;
				case Quaratia.Platform.Drawing.CombineMode.Replace:
					return SharpDX.Direct2D1.CombineMode.Union;
				default:
					break;
			}

			// Throw.
			throw new System.ArgumentException(nameof(combineMode), "Unkown CombineMode");
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Direct2D1.StrokeStyle"/> of the specified stroke.
		/// </summary>
		/// <param name="stroke">The stroke.</param>
		/// <returns>The <see cref="SharpDX.Direct2D1.StrokeStyle"/> of the specified stroke.</returns>
		internal static SharpDX.Direct2D1.StrokeStyle RBR6(this object stroke)
		{
			// Define.
			var source = (global::Strokes.StrokePen)stroke;
			// Dash lengths are always computed, even for a solid line, where they are then
			// ignored.
			float[] dashes = source.VmSh().Select(length => (float)length).ToArray();
			bool solid = source.LmNA() == Quaratia.Platform.AxDashStyle.Solid;
			// If the value checked on the miter limit holds, the join is forced to MiterOrBevel no
			// matter what join the stroke asks for.
			SharpDX.Direct2D1.LineJoin lineJoin = global::Shared.Numerics.NumberExtensions.IsNaN(source.lmSm) ? SharpDX.Direct2D1.LineJoin.MiterOrBevel : NBRr(source.PmST());
			SharpDX.Direct2D1.StrokeStyleProperties strokeStyleProperties = new SharpDX.Direct2D1.StrokeStyleProperties()
			{
				StartCap = SharpDX.Direct2D1.CapStyle.Flat,
				EndCap = SharpDX.Direct2D1.CapStyle.Flat,
				DashCap = SharpDX.Direct2D1.CapStyle.Flat,
				LineJoin = lineJoin,
				MiterLimit = (float)source.lmSm,
				DashStyle = solid ? SharpDX.Direct2D1.DashStyle.Solid : SharpDX.Direct2D1.DashStyle.Custom,
				DashOffset = (float)source.GmSR
			};
			// Direct2D accepts a dash array only with the Custom dash style, so solid strokes use
			// the constructor without one.
			if (!solid)
			{
				return new SharpDX.Direct2D1.StrokeStyle(OxLM.RxLi.TBJr().GetFactory(), strokeStyleProperties, dashes);
			}
			else
			{
				return new SharpDX.Direct2D1.StrokeStyle(OxLM.RxLi.TBJr().GetFactory(), strokeStyleProperties);
			}
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.Direct2D1.LineJoin"/> from <see cref="Quaratia.Platform.Drawing.LineJoin"/>.
		/// </summary>
		/// <param name="lineJoin">The line join.</param>
		/// <returns>The <see cref="SharpDX.Direct2D1.LineJoin"/> from <see cref="Quaratia.Platform.Drawing.LineJoin"/>.</returns>
		internal static SharpDX.Direct2D1.LineJoin NBRr(Quaratia.Platform.Drawing.LineJoin lineJoin)
		{
			// Switch on line join.
			switch (lineJoin)
			{
				// MiterClipped has no direct equivalent and is drawn as a plain miter.
				case Quaratia.Platform.Drawing.LineJoin.Miter:
				case Quaratia.Platform.Drawing.LineJoin.MiterClipped:
					return SharpDX.Direct2D1.LineJoin.Miter;
				case Quaratia.Platform.Drawing.LineJoin.Bevel:
					return SharpDX.Direct2D1.LineJoin.Bevel;
				case Quaratia.Platform.Drawing.LineJoin.Round:
					return SharpDX.Direct2D1.LineJoin.Round;
				// Any unlisted join falls back to MiterOrBevel instead of throwing.
				default:
					break;
			}

			// Return.
			return SharpDX.Direct2D1.LineJoin.MiterOrBevel;
		}

		/// <summary>
		/// Adds the geometry to a path geometry.
		/// </summary>
		/// <param name="pathGeometry">The path geometry.</param>
		/// <param name="geometries">The geometries.</param>
		/// <param name="rectangles">The rectangles.</param>
		/// <param name="filled">if set to <c>true</c> [filled].</param>
		/// <param name="transform">The transform.</param>
		/// <param name="fillMode">The fill mode.</param>
		public static void kBRp(this object pathGeometry, IEnumerable<rxAc.PathData> geometries, IEnumerable<gxqi.Qxqy> rectangles = null, bool filled = true, global::Geometry.AffineTransform? transform = default, SharpDX.Direct2D1.FillMode fillMode = SharpDX.Direct2D1.FillMode.Winding)
		{
			// Hollow figures are outlined only and are left out of fills.
			var figure = (!filled) ? SharpDX.Direct2D1.FigureBegin.Hollow : SharpDX.Direct2D1.FigureBegin.Filled;
			bool hasTransform = transform.HasValue;
			// Starts from the matrix returned by oTJQ and is replaced only when a transform is
			// given.
			global::Geometry.AffineTransform matrix = global::Geometry.AffineTransform.Identity();
			if (hasTransform)
			{
				matrix = transform.Value;
				// The transform is dropped when either of these two checks on it holds, and the
				// untransformed path is used instead.
				hasTransform &= !matrix.IsIdentity() && !matrix.HasInvalidComponent();
			}
			// Create the geometry sink.
			SharpDX.Direct2D1.GeometrySink sink = ((SharpDX.Direct2D1.PathGeometry)pathGeometry).Open();
			// Fill mode must be set before the first figure is begun.
			sink.SetFillMode(fillMode);
			if (geometries != null)
			{
				// Add all shapes.
				foreach (var geometry in geometries)
				{
					// Get the start point.
					if (geometry.qmNR().Any())
					{
						// The first entry supplies the figure's start point; a geometry that
						// begins with a close entry is skipped entirely.
						rxAc.PathData.PathDataItem pd = geometry.qmNR().First();
						if (pd.PathType != Quaratia.Platform.Drawing.PathDataType.Close)
						{
							// A value indicating whether this instance has close.
							bool hasClose = false;
							if (hasTransform)
							{
								// The start point is transformed the same way as the segments, so
								// the figure stays consistent.
								sink.BeginFigure((matrix * pd.BCdZ()).wBR2(), figure);
								foreach (var data in geometry.qmNR())
								{
									AddTransformedPathData(data, sink, ref hasClose, matrix);
								}
							}
							else
							{
								sink.BeginFigure(pd.BCdZ().wBR2(), figure);
								foreach (var data in geometry.qmNR())
								{
									AddPathData(data, sink, ref hasClose);
								}
							}
							// A figure that never hit a close entry is still ended, as open,
							// because every BeginFigure needs a matching EndFigure before Close.
							if (!hasClose)
							{
								sink.EndFigure(SharpDX.Direct2D1.FigureEnd.Open);
							}
						}
					}
				}
			}
			// Rectangles are always added untransformed and closed, after all geometries.
			if (rectangles != null)
			{
				// Add all rectangles.
				foreach (gxqi.Qxqy rectangle in rectangles)
				{
					// Add rectangle.
					sink.BeginFigure(rectangle.Location.wBR2(), figure);
					// The corners are walked in the order given and back to the location, so the
					// outline returns to its start before the figure is closed.
					sink.AddLines(new[]
					{
						rectangle.dCh9().wBR2(),
						rectangle.QChL().wBR2(),
						rectangle.LChf().wBR2(),
						rectangle.Location.wBR2()
					});
					sink.EndFigure(SharpDX.Direct2D1.FigureEnd.Closed);
				}
			}
			// End.
			sink.Close();
			// The sink is closed before it is released; an exception while building skips both.
			sink.Dispose();
		}

		/// <summary>
		/// Adds the path data to the sink.
		/// </summary>
		/// <param name="pathData">The path data.</param>
		/// <param name="sink">The sink.</param>
		/// <param name="hasClose">A value indicating whether this instance has a closed path.</param>
		private static void AddPathData(object pathData, SharpDX.Direct2D1.GeometrySink sink, ref bool hasClose)
		{
			// Entries that match none of these types are ignored silently here, unlike the
			// transformed path, which throws.
			switch (pathData)
			{
				// If arc.
				case rxAc.PathData.ArcData data:
					AddArc(data, sink);
					break;
				// If closed arc.
				case rxAc.PathData.EllipseData data:
					AddClosedArc(data, sink);
					break;
				// If elliptical arc.
				case rxAc.PathData.TrueArcData data:
					AddEllipticalArc(data, sink);
					break;
				// If we're dealing with a line.
				case rxAc.PathData.LineData data:
					AddLine(data, sink);
					break;
				// If we're dealing with a bezier.
				case rxAc.PathData.BezierData data:
					AddBezier(data, sink);
					break;
				// If we're dealing with a poly bezier.
				case rxAc.PathData.PolyBezierData data:
					AddPolyBezier(data, sink);
					break;
				// If closed.
				case rxAc.PathData.CloseData _:
					// A close entry ends the current figure; any entries after it in the same
					// geometry go to a figure that was never begun.
					sink.EndFigure(SharpDX.Direct2D1.FigureEnd.Closed);
					hasClose = true;
					break;
			}
		}

		/// <summary>
		/// Adds the transformed path data to the sink.
		/// </summary>
		/// <param name="pathData">The path data.</param>
		/// <param name="sink">The sink.</param>
		/// <param name="hasClose">A value indicating whether this instance has a closed path.</param>
		/// <param name="transform">The transform matrix.</param>
		/// <exception cref="System.ArgumentException">Unknown geometry type</exception>
		private static void AddTransformedPathData(object pathData, SharpDX.Direct2D1.GeometrySink sink, ref bool hasClose, global::Geometry.AffineTransform transform)
		{
			// The cast throws for an object that is not a path entry; a type tag that does not
			// match the real type makes the as cast give null.
			switch (((rxAc.PathData.PathDataItem)pathData).PathType)
			{
				// Arcs are turned into beziers before transforming, because an arc segment cannot
				// carry a general transform.
				case Quaratia.Platform.Drawing.PathDataType.Arc:
					AddTransformedArc(pathData as rxAc.PathData.ArcData, sink, transform);
					break;
				case Quaratia.Platform.Drawing.PathDataType.Close:
					sink.EndFigure(SharpDX.Direct2D1.FigureEnd.Closed);
					hasClose = true;
					break;
				case Quaratia.Platform.Drawing.PathDataType.Line:
					AddTransformedLine(pathData as rxAc.PathData.LineData, sink, transform);
					break;
				case Quaratia.Platform.Drawing.PathDataType.Bezier:
					AddTransformedBezier(pathData as rxAc.PathData.BezierData, sink, transform);
					break;
				case Quaratia.Platform.Drawing.PathDataType.TrueArc:
					AddTransformedEllipticalArc(pathData as rxAc.PathData.TrueArcData, sink, transform);
					break;
				case Quaratia.Platform.Drawing.PathDataType.PolyBezier:
					AddTransformedPolyBezier(pathData as rxAc.PathData.PolyBezierData, sink, transform);
					break;
				default:
					throw new System.ArgumentException("Unknown geometry type", nameof(pathData));
			}
		}

		/// <summary>
		/// Half the absolute width and height are the arc radii; the sign of the sweep picks the
		/// direction and a sweep above 180 picks the large arc.
		/// </summary>
		private static void AddArc(rxAc.PathData.ArcData pathData, SharpDX.Direct2D1.GeometrySink sink)
		{
			// Create the arc segment.
			sink.AddArc(new SharpDX.Direct2D1.ArcSegment
			{
				Point = pathData.fByQ().wBR2(),
				Size = new SharpDX.Size2F((float)System.Math.Abs(pathData.Width) / 2f, (float)System.Math.Abs(pathData.Height) / 2f),
				RotationAngle = 0f,
				SweepDirection = pathData.hByD() > 0d ? SharpDX.Direct2D1.SweepDirection.Clockwise : SharpDX.Direct2D1.SweepDirection.CounterClockwise,
				ArcSize = System.Math.Abs(pathData.hByD()) > 180.0d ? SharpDX.Direct2D1.ArcSize.Large : SharpDX.Direct2D1.ArcSize.Small
			});
		}

		/// <summary>
		/// The arc center is the middle of its bounding rectangle, and a negative sweep marks the
		/// opposite direction in the bezier conversion.
		/// </summary>
		private static void AddTransformedArc(rxAc.PathData.ArcData pathData, SharpDX.Direct2D1.GeometrySink sink, global::Geometry.AffineTransform transform)
		{
			var bezier = new rxAc.PathData.BezierData();
			bezier.ControlPoints = rxAc.PathData.GetArcControlPoints(pathData.BCdZ(), pathData.fByQ(), pathData.X + (pathData.Width * 0.5), pathData.Y + (pathData.Height * 0.5), pathData.hByD() < 0d);
			AddTransformedBezier(bezier, sink, transform);
		}

		/// <summary>
		/// A closed arc is always drawn clockwise as the large arc, so it covers more than half the
		/// ellipse.
		/// </summary>
		private static void AddClosedArc(rxAc.PathData.EllipseData pathData, SharpDX.Direct2D1.GeometrySink sink)
		{
			sink.AddArc(new SharpDX.Direct2D1.ArcSegment
			{
				Point = pathData.BCdZ().wBR2(),
				Size = new SharpDX.Size2F((float)pathData.Width / 2f, (float)pathData.Height / 2f),
				RotationAngle = 0f,
				SweepDirection = SharpDX.Direct2D1.SweepDirection.Clockwise,
				ArcSize = SharpDX.Direct2D1.ArcSize.Large
			});
		}

		/// <summary>
		/// The sweep is taken as the difference of the two converted angles and then wrapped to
		/// match the drawing direction.
		/// </summary>
		private static void AddEllipticalArc(rxAc.PathData.TrueArcData pathData, SharpDX.Direct2D1.GeometrySink sink)
		{
			double startAngle = Kxq3.kxqV.eW0E(pathData.GByA());

			double sweepAngle = Kxq3.kxqV.eW0E(pathData.qByz()) - startAngle;

			// For a counter-clockwise arc the sweep must be zero or negative, so a positive
			// difference is wrapped down by a full turn.
			if (pathData.EByr())
			{
				if (sweepAngle > 0.0d)
				{
					sweepAngle -= 2.0d * Math.PI;
				}
			}
			else if (sweepAngle < 0.0d)
			{
				// For a clockwise arc a negative difference is wrapped up; for 350 to 10 degrees
				// this gives 20 degrees, a small arc.
				sweepAngle += 2.0d * Math.PI;
			}

			// Create the arc segment.
			sink.AddArc(new SharpDX.Direct2D1.ArcSegment
			{
				Point = new SharpDX.Mathematics.Interop.RawVector2((float)pathData.yByN(), (float)pathData.LByn()),
				Size = new SharpDX.Size2F((float)pathData.Width / 2f, (float)pathData.Height / 2f),
				RotationAngle = (float)pathData.Rotation,
				SweepDirection = pathData.EByr() ? SharpDX.Direct2D1.SweepDirection.CounterClockwise : SharpDX.Direct2D1.SweepDirection.Clockwise,
				ArcSize = Math.Abs(sweepAngle) > Math.PI ? SharpDX.Direct2D1.ArcSize.Large : SharpDX.Direct2D1.ArcSize.Small
			});
		}

		/// <summary>
		/// The arc is rebuilt from its start and end points as a bezier so it can be transformed
		/// point by point.
		/// </summary>
		private static void AddTransformedEllipticalArc(rxAc.PathData.TrueArcData pathData, SharpDX.Direct2D1.GeometrySink sink, global::Geometry.AffineTransform transform)
		{
			global::Geometry.Vector2D s = new global::Geometry.Vector2D(pathData.WByf(), pathData.XBye());
			global::Geometry.Vector2D e = new global::Geometry.Vector2D(pathData.yByN(), pathData.LByn());
			var seg = new rxAc.PathData.BezierData();
			seg.ControlPoints = rxAc.PathData.GetArcControlPoints(s, e, pathData.SBTh(), pathData.kBTT(), pathData.EByr());
			AddTransformedBezier(seg, sink, transform);
		}

		/// <summary>
		/// Only the end point is needed; the start is the current point of the figure.
		/// </summary>
		private static void AddLine(rxAc.PathData.LineData pathData, SharpDX.Direct2D1.GeometrySink sink)
		{
			sink.AddLine(pathData.End.wBR2());
		}

		private static void AddTransformedLine(rxAc.PathData.LineData pathData, SharpDX.Direct2D1.GeometrySink sink, global::Geometry.AffineTransform transform)
		{
			sink.AddLine(pathData.End.zBRf(transform));
		}

		/// <summary>
		/// Control point 0 is the current point and is skipped; points 1 to 3 form the segment.
		/// </summary>
		private static void AddBezier(rxAc.PathData.BezierData pathData, SharpDX.Direct2D1.GeometrySink sink)
		{
			sink.AddBezier(new SharpDX.Direct2D1.BezierSegment
			{
				Point1 = pathData.ControlPoints[1].wBR2(),
				Point2 = pathData.ControlPoints[2].wBR2(),
				Point3 = pathData.ControlPoints[3].wBR2()
			});
		}

		private static void AddTransformedBezier(rxAc.PathData.BezierData pathData, SharpDX.Direct2D1.GeometrySink sink, global::Geometry.AffineTransform transform)
		{
			sink.AddBezier(new SharpDX.Direct2D1.BezierSegment
			{
				Point1 = pathData.ControlPoints[1].zBRf(transform),
				Point2 = pathData.ControlPoints[2].zBRf(transform),
				Point3 = pathData.ControlPoints[3].zBRf(transform)
			});
		}

		/// <summary>
		/// Points are taken in groups of three; any leftover points after the last full group are
		/// dropped.
		/// </summary>
		private static void AddPolyBezier(rxAc.PathData.PolyBezierData pathData, SharpDX.Direct2D1.GeometrySink sink)
		{
			// Values.
			int curves = pathData.ControlPoints.Length / 3;
			var beziers = new SharpDX.Direct2D1.BezierSegment[curves];
			for (int i = 0; i < curves; ++i)
			{
				int idx = i * 3;
				beziers[i] = new SharpDX.Direct2D1.BezierSegment
				{
					Point1 = pathData.ControlPoints[idx].wBR2(),
					Point2 = pathData.ControlPoints[idx + 1].wBR2(),
					Point3 = pathData.ControlPoints[idx + 2].wBR2()
				};
			}
			sink.AddBeziers(beziers);
		}

		/// <summary>
		/// Same grouping as the untransformed version, with each point transformed first.
		/// </summary>
		private static void AddTransformedPolyBezier(rxAc.PathData.PolyBezierData pathData, SharpDX.Direct2D1.GeometrySink sink, global::Geometry.AffineTransform transform)
		{
			// Values.
			int curves = pathData.ControlPoints.Length / 3;
			var beziers = new SharpDX.Direct2D1.BezierSegment[curves];
			for (int i = 0; i < curves; ++i)
			{
				int idx = i * 3;
				beziers[i] = new SharpDX.Direct2D1.BezierSegment
				{
					Point1 = pathData.ControlPoints[idx].zBRf(transform),
					Point2 = pathData.ControlPoints[idx + 1].zBRf(transform),
					Point3 = pathData.ControlPoints[idx + 2].zBRf(transform)
				};
			}
			sink.AddBeziers(beziers);
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <param name="vals">The vals.</param>
		/// <returns>The name.</returns>
		public static string Name(this object vals)
		{
			// The cast throws if the object is not a DirectWrite localized string set.
			var strings = (SharpDX.DirectWrite.LocalizedStrings)vals;

			// Get the current culture.
			CultureInfo currentCulture = CultureInfo.CurrentUICulture;

			// If we have the culture, then grab the name.
			if (strings.FindLocaleName(currentCulture.Name, out int index))
			{
				// An exact match on the UI culture name wins straight away.
				return strings.GetString(index);
			}

			// Otherwise take the name of the best matching culture.
			int score = -1;
			// If no entry scores above -1 the name stays empty, which happens only when the set
			// has no strings.
			string name = string.Empty;
			index = 0;
			// Loop.
			while (index < strings.Count)
			{
				// The first entry with the highest score wins; later entries with an equal score
				// do not replace it.
				int testScore = GetCultureScore(new CultureInfo(strings.GetLocaleName(index)), currentCulture);
				if (testScore > score)
				{
					score = testScore;
					name = strings.GetString(index);
				}

				// Increment.
				index++;
			}

			// Return.
			return name;
		}

		/// <summary>
		/// Returns how well a culture matches the current culture.
		/// </summary>
		/// <param name="testCulture">The test culture.</param>
		/// <param name="currentCulture">The current culture.</param>
		/// <returns>2 for a close match, 1 for a related culture, otherwise 0.</returns>
		private static int GetCultureScore(CultureInfo testCulture, CultureInfo currentCulture)
		{
			// Culture names that cannot be built or compared score zero instead of stopping the
			// search.
			try
			{
				// Compare with the neutral culture.
				if (!currentCulture.IsNeutralCulture)
				{
					// A specific culture is compared through its parent, so "de-AT" is matched as
					// "de".
					currentCulture = currentCulture.Parent;
				}

				string testName = testCulture.Name;
				string currentName = currentCulture.Name;
				if (IsParentName(testName, currentName) || currentCulture.Equals(testCulture))
				{
					// A score of 2 means the candidate is that neutral culture or one of its
					// children.
					return 2;
				}
				if (IsParentName(GetNeutralName(currentName), testName) || currentCulture.Equals(testCulture.Parent))
				{
					// A score of 1 means a looser link through the neutral name or the candidate's
					// parent.
					return 1;
				}
			}
			catch (System.ArgumentException)
			{
			}
			return 0;
		}

		/// <summary>
		/// Gets the neutral name.
		/// </summary>
		/// <param name="cultureName">Name of the culture.</param>
		/// <returns>The neutral name.</returns>
		private static string GetNeutralName(string cultureName)
		{
			// Get the index of the hyphen breaker.
			int index = cultureName.LastIndexOf('-');

			// If we have an index.
			if (index > 0)
			{
				// Only the text before the last hyphen is kept, so "zh-Hant-TW" gives "zh-Hant".
				return cultureName.Substring(0, index);
			}

			// Return.
			return cultureName;
		}

		/// <summary>
		/// Determines whether the name is the parent part of the culture name.
		/// </summary>
		/// <param name="parentName">Name of the parent.</param>
		/// <param name="cultureName">Name of the culture.</param>
		/// <returns><c>true</c> if the culture name starts with the parent name and a hyphen.</returns>
		private static bool IsParentName(string parentName, string cultureName)
		{
			// If we're too long.
			if (parentName.Length >= cultureName.Length)
			{
				// A parent name must be shorter than the culture name, so equal names do not
				// count.
				return false;
			}

			// Return false if we don't have the suffix breaker.
			if (cultureName[parentName.Length] != '-')
			{
				// Requiring a hyphen right after the prefix stops "en" from matching "eng".
				return false;
			}

			// Return if the name part is the parent name.
			return string.CompareOrdinal(parentName, 0, cultureName, 0, parentName.Length) == 0;
		}

		/// <summary>
		/// Creates a <see cref="SharpDX.DirectWrite.Font"/> from the font.
		/// </summary>
		/// <param name="font">The font.</param>
		/// <returns>A <see cref="SharpDX.DirectWrite.Font"/> from the font.</returns>
		public static SharpDX.DirectWrite.Font SBxB(this object font)
		{
			// The cast throws if the object is not the tool's font type.
			var source = (xxAk.dxAN)font;

			// Check the weight.
			if (source.Weight >= 1 && source.Weight <= 999)
			{
				// Weights outside 1 to 999 are rejected because DirectWrite font weights lie in
				// that range.
				return OxLM.RxLi.FBJz().FindFont(source.Family, source.Style, source.Weight, source.Stretch, source.Am5q);
			}
			throw new System.Exception(string.Format("Bad weight with Font.Family: {0}, Font.FamilySecondary: {1}, Font.FallbackFamilyName: {2}, Font.FontNames: {3}", font, source.nmfu(), global::MelsaVan.StringExtensions.ToText(source.emfO()), global::MelsaVan.StringExtensions.ToText(!source.rmfa())));
		}

		/// <summary>
		/// Creates a font from the <see cref="SharpDX.DirectWrite.Font"/>.
		/// </summary>
		/// <param name="font">The font.</param>
		/// <returns>A font from the <see cref="SharpDX.DirectWrite.Font"/>.</returns>
		public static xxAk.dxAN bBxJ(this object font)
		{
			// The cast throws if the object is not a DirectWrite font.
			var source = (SharpDX.DirectWrite.Font)font;
			SharpDX.DirectWrite.FontSimulations sim = source.Simulations;
			// The size passed in is always zero, because a DirectWrite font carries no size.
			xxAk.dxAN ff = new xxAk.dxAN(source.FontFamily.FamilyNames.Name(), (int)source.Weight, source.Style.fBxO(), (int)source.Stretch, 0.0d);
			ff.Am5q = source.FaceNames.Name();
			// Any simulated bold or oblique sets the same single flag.
			ff.RmfD(sim.Bold() || sim.Oblique());
			ff.cm2j(PtU.PopupHandlerBackend.CleanText(AppRuntime.AppHost.Options.zCne(ff)), string.Empty);
			return ff;
		}

		/// <summary>
		/// Converts the key info.
		/// </summary>
		/// <param name="keyInfo">The key information.</param>
		/// <returns>The converted items</returns>
		public static Cvq.gv7 aBxu(this object keyInfo)
		{
			// Create.
			var result = new Cvq.gv7(DNa.wNu.UTD1(((LxiQ.yxiA)keyInfo).EBLk), null);

			// Set modifiers.
			Quaratia.Constants.AxKeys modifiers = lBxU();
			// Modifier keys come from the live keyboard state, not from the key info itself.
			result.WvPE(DNa.wNu.eTDt(modifiers));
			result.OvPZ(DNa.wNu.aTbz(modifiers));
			result.LvPK(DNa.wNu.HTDM(modifiers));
			return result;
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		/// <param name="gfxDevice">The GFX device.</param>
		public static void wBxq(this object gfxDevice)
		{

		}

		/// <summary>
		/// Gets the <see cref="SharpDX.DirectWrite.FontStyle"/> of the specified style.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <returns>The <see cref="SharpDX.DirectWrite.FontStyle"/> of the specified style.</returns>
		/// <exception cref="System.ArgumentException">Font;Bad AxFontStyle value</exception>
		public static SharpDX.DirectWrite.FontStyle RBx4(this Quaratia.Platform.AxFontStyle style)
		{
			// Switch on style.
			switch (style)
			{
				// None is read as Normal instead of being rejected.
				case Quaratia.Platform.AxFontStyle.None:
				case Quaratia.Platform.AxFontStyle.Normal:
					return SharpDX.DirectWrite.FontStyle.Normal;
				case Quaratia.Platform.AxFontStyle.Italic:
					return SharpDX.DirectWrite.FontStyle.Italic;
				case Quaratia.Platform.AxFontStyle.Oblique:
					return SharpDX.DirectWrite.FontStyle.Oblique;
				default:
					break;
			}

			// Throw.
			throw new System.ArgumentException("style", "Bad AxFontStyle value");
		}

		/// <summary>
		/// Gets the <see cref="Quaratia.Platform.AxFontStyle"/> from the <see cref="SharpDX.DirectWrite.FontStyle"/>.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <returns>The <see cref="Quaratia.Platform.AxFontStyle"/> from the <see cref="SharpDX.DirectWrite.FontStyle"/>.</returns>
		/// <exception cref="System.ArgumentException">Font;Bad DWFontStyle value</exception>
		public static Quaratia.Platform.AxFontStyle fBxO(this SharpDX.DirectWrite.FontStyle style)
		{
			// Switch on style.
			switch (style)
			{
				// The mapping back never yields None, so a None style does not round-trip.
				case SharpDX.DirectWrite.FontStyle.Normal:
					return Quaratia.Platform.AxFontStyle.Normal;
				case SharpDX.DirectWrite.FontStyle.Italic:
					return Quaratia.Platform.AxFontStyle.Italic;
				case SharpDX.DirectWrite.FontStyle.Oblique:
					return Quaratia.Platform.AxFontStyle.Oblique;
				default:
					break;
			}

			// Throw.
			throw new System.ArgumentException("style", "Bad DWFontStyle value");
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.DirectWrite.TextAlignment"/> from the <see cref="Quaratia.Platform.AxStringAlignment"/>.
		/// </summary>
		/// <param name="alignment">The alignment.</param>
		/// <returns>The <see cref="SharpDX.DirectWrite.TextAlignment"/> from the <see cref="Quaratia.Platform.AxStringAlignment"/>.</returns>
		/// <exception cref="System.ArgumentException">alignment;Bad AxStringAlignment value</exception>
		public static SharpDX.DirectWrite.TextAlignment gBxR(this Quaratia.Platform.AxStringAlignment alignment)
		{
			// Switch on alignment.
			switch (alignment)
			{
				// None is treated the same as Near.
				case Quaratia.Platform.AxStringAlignment.Near:
				case Quaratia.Platform.AxStringAlignment.None:
					return SharpDX.DirectWrite.TextAlignment.Leading;
				case Quaratia.Platform.AxStringAlignment.Center:
					return SharpDX.DirectWrite.TextAlignment.Center;
				case Quaratia.Platform.AxStringAlignment.Far:
					return SharpDX.DirectWrite.TextAlignment.Trailing;
				case Quaratia.Platform.AxStringAlignment.Justify:
					return SharpDX.DirectWrite.TextAlignment.Justified;
				default:
					break;
			}

			// Throw.
			throw new System.ArgumentException("alignment", "Bad AxStringAlignment value");
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.DirectWrite.TextAlignment"/> from the <see cref="Quaratia.Platform.AxStringAlignment"/>.
		/// </summary>
		/// <param name="alignment">The alignment.</param>
		/// <returns>The <see cref="SharpDX.DirectWrite.TextAlignment"/> from the <see cref="Quaratia.Platform.AxStringAlignment"/>.</returns>
		/// <exception cref="System.ArgumentException">alignment;Bad AxStringAlignment value</exception>
		public static SharpDX.DirectWrite.TextAlignment? DBxx(this Quaratia.Platform.AxStringAlignment? alignment)
		{
			// If we have a value.
			if (alignment.HasValue)
			{
				// Return.
				return alignment.Value.gBxR();
			}
			// Return.
			return new SharpDX.DirectWrite.TextAlignment?();
		}

		/// <summary>
		/// Gets the <see cref="Quaratia.Platform.AxStringAlignment"/> from the <see cref="SharpDX.DirectWrite.TextAlignment"/>.
		/// </summary>
		/// <param name="alignment">The alignment.</param>
		/// <returns>The <see cref="Quaratia.Platform.AxStringAlignment"/> from the <see cref="SharpDX.DirectWrite.TextAlignment"/>.</returns>
		/// <exception cref="System.ArgumentException">alignment;Bad DWTextAlignment value</exception>
		public static Quaratia.Platform.AxStringAlignment cBxa(this SharpDX.DirectWrite.TextAlignment alignment)
		{
			// Switch on alignment.
			switch (alignment)
			{
				// Leading maps back to Near, so None does not round-trip.
				case SharpDX.DirectWrite.TextAlignment.Leading:
					return Quaratia.Platform.AxStringAlignment.Near;
				case SharpDX.DirectWrite.TextAlignment.Center:
					return Quaratia.Platform.AxStringAlignment.Center;
				case SharpDX.DirectWrite.TextAlignment.Trailing:
					return Quaratia.Platform.AxStringAlignment.Far;
				case SharpDX.DirectWrite.TextAlignment.Justified:
					return Quaratia.Platform.AxStringAlignment.Justify;
				default:
					break;
			}

			// Throw.
			throw new System.ArgumentException("alignment", "Bad DWTextAlignment value");
		}

		/// <summary>
		/// Gets the <see cref="Quaratia.Platform.AxStringAlignment"/> from the <see cref="SharpDX.DirectWrite.TextAlignment"/>.
		/// </summary>
		/// <param name="alignment">The alignment.</param>
		/// <returns>The <see cref="Quaratia.Platform.AxStringAlignment"/> from the <see cref="SharpDX.DirectWrite.TextAlignment"/>.</returns>
		/// <exception cref="System.ArgumentException">alignment;Bad DWTextAlignment value</exception>
		public static Quaratia.Platform.AxStringAlignment? xBxi(this SharpDX.DirectWrite.TextAlignment? alignment)
		{
			// If we have a value.
			if (alignment.HasValue)
			{
				// Return.
				return alignment.Value.cBxa();
			}
			// Return.
			return new Quaratia.Platform.AxStringAlignment?();
		}

		/// <summary>
		/// Gets a value indicating whether this instance is ellipsis character.
		/// </summary>
		/// <param name="trimming">The trimming.</param>
		/// <returns>A value indicating whether this instance is ellipsis character.</returns>
		public static bool VBxg(this Quaratia.Platform.AxStringTrimming trimming)
		{
			// Return.
			return trimming == Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.DirectWrite.TrimmingGranularity"/> from the <see cref="Quaratia.Platform.AxStringTrimming"/>.
		/// </summary>
		/// <param name="trimming">The trimming.</param>
		/// <returns>The <see cref="SharpDX.DirectWrite.TrimmingGranularity"/> from the <see cref="Quaratia.Platform.AxStringTrimming"/>.</returns>
		/// <exception cref="System.ArgumentException">trimming;Bad AxStringTrimming value</exception>
		public static SharpDX.DirectWrite.TrimmingGranularity ABxP(this Quaratia.Platform.AxStringTrimming trimming)
		{
			// Switch on trimming.
			switch (trimming)
			{
				case Quaratia.Platform.AxStringTrimming.None:
					return SharpDX.DirectWrite.TrimmingGranularity.None;
				// Ellipsis trimming maps to character granularity; the ellipsis sign itself is a
				// separate setting.
				case Quaratia.Platform.AxStringTrimming.EllipsisCharacter:
					return SharpDX.DirectWrite.TrimmingGranularity.Character;
				case Quaratia.Platform.AxStringTrimming.Word:
					return SharpDX.DirectWrite.TrimmingGranularity.Word;
				default:
					break;
			}

			// Throw.
			throw new System.ArgumentException("trimming", "Bad AxStringTrimming value");
		}

		/// <summary>
		/// Determines what if any text wrapping is performed.
		/// </summary>
		/// <param name="wordWrapping">The word wrapping.</param>
		/// <returns>The <see cref="SharpDX.DirectWrite.WordWrapping"/> of the word wrapping.</returns>
		public static SharpDX.DirectWrite.WordWrapping BBxk(this Quaratia.Platform.AxWordWrapping wordWrapping)
		{
			SharpDX.DirectWrite.WordWrapping result;
			switch (wordWrapping)
			{
				case Quaratia.Platform.AxWordWrapping.Wrap:
					result = SharpDX.DirectWrite.WordWrapping.Wrap;
					break;
				case Quaratia.Platform.AxWordWrapping.NoWrap:
					result = SharpDX.DirectWrite.WordWrapping.NoWrap;
					break;
				case Quaratia.Platform.AxWordWrapping.EmergencyBreak:
					result = SharpDX.DirectWrite.WordWrapping.EmergencyBreak;
					break;
				case Quaratia.Platform.AxWordWrapping.WholeWord:
					result = SharpDX.DirectWrite.WordWrapping.WholeWord;
					break;
				case Quaratia.Platform.AxWordWrapping.Character:
					result = SharpDX.DirectWrite.WordWrapping.Character;
					break;
				default:
					throw new System.ArgumentOutOfRangeException(nameof(wordWrapping));
			}

			return result;
		}

		/// <summary>
		/// Gets the <see cref="SharpDX.DirectWrite.Trimming"/> from the <see cref="Quaratia.Platform.AxStringTrimming"/>.
		/// </summary>
		/// <param name="trimming">The trimming.</param>
		/// <returns>The <see cref="SharpDX.DirectWrite.Trimming"/> from the <see cref="Quaratia.Platform.AxStringTrimming"/>.</returns>
		/// <exception cref="System.ArgumentException">trimming;Bad AxStringTrimming value</exception>
		public static SharpDX.DirectWrite.Trimming IBx3(this Quaratia.Platform.AxStringTrimming trimming)
		{
			// Return.
			return new SharpDX.DirectWrite.Trimming { Granularity = trimming.ABxP() };
		}

		/// <summary>
		/// Determines whether the FontSimulations value contains a flag indicating bold.
		/// </summary>
		/// <param name="sims">The sims.</param>
		/// <returns>A value indicating whether this instance has bold.</returns>
		public static bool Bold(this SharpDX.DirectWrite.FontSimulations sims)
		{
			// Return.
			return (sims & SharpDX.DirectWrite.FontSimulations.Bold) == SharpDX.DirectWrite.FontSimulations.Bold;
		}

		/// <summary>
		/// Determines whether the FontSimulations value contains a flag indicating oblique.
		/// </summary>
		/// <param name="sims">The sims.</param>
		/// <returns>A value indicating whether this instance has oblique.</returns>
		public static bool Oblique(this SharpDX.DirectWrite.FontSimulations sims)
		{
			// Return.
			return (sims & SharpDX.DirectWrite.FontSimulations.Oblique) == SharpDX.DirectWrite.FontSimulations.Oblique;
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="SharpDX.DirectWrite.FontSimulations"/> is none.
		/// </summary>
		/// <param name="sims">The sims.</param>
		/// <returns>A value indicating whether this instance has none.</returns>
		public static bool None(this SharpDX.DirectWrite.FontSimulations sims)
		{
			// Return.
			return sims == SharpDX.DirectWrite.FontSimulations.None;
		}

		/// <summary>
		/// Gets the container format <see cref="Guid"/> of the image format.
		/// </summary>
		/// <param name="imageFormat">The image format.</param>
		/// <param name="unconverted">if set to <c>true</c>, formats without a container throw; otherwise an empty guid is returned.</param>
		/// <returns>The container format <see cref="Guid"/> of the image format.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">imageFormat</exception>
		public static System.Guid kBx1(this Quaratia.Platform.AxImageFormat imageFormat, bool unconverted = true)
		{
			switch (imageFormat)
			{
				case Quaratia.Platform.AxImageFormat.Bmp:
				// The in-memory bitmap format is saved with the BMP container.
				case Quaratia.Platform.AxImageFormat.MemoryBmp:
					return SharpDX.WIC.ContainerFormatGuids.Bmp;
				case Quaratia.Platform.AxImageFormat.Gif:
					return SharpDX.WIC.ContainerFormatGuids.Gif;
				case Quaratia.Platform.AxImageFormat.Jpg:
					return SharpDX.WIC.ContainerFormatGuids.Jpeg;
				case Quaratia.Platform.AxImageFormat.Png:
					return SharpDX.WIC.ContainerFormatGuids.Png;
				case Quaratia.Platform.AxImageFormat.Tiff:
					return SharpDX.WIC.ContainerFormatGuids.Tiff;
				default:
					// When the flag is false, an unknown format gives the empty guid instead of
					// throwing, and callers must check for it.
					if (unconverted)
						throw new System.ArgumentOutOfRangeException(nameof(imageFormat));
					else
						return System.Guid.Empty;
			}
		}

		/// <summary>
		/// Locks the factory.
		/// </summary>
		/// <param name="factory">The factory.</param>
		/// <returns>The object that unlocks the factory when disposed.</returns>
		public static IDisposable Lock(this object factory)
		{
			// The multithread interface is released only in the unlock action, so the caller must
			// dispose the result to leave the lock.
			var multithread = ((SharpDX.ComObject)factory).QueryInterface<SharpDX.Direct2D1.Multithread>();
			multithread.Enter();
			// Disposing the returned object leaves the lock and then releases the interface, in
			// that order.
			return new Disposables.DisposableAction(new Lg5.Ogg(() =>
			{
				multithread.Leave();
				multithread.Dispose();
			}), null);
		}

		/// <summary>
		/// Begins the draw.
		/// </summary>
		/// <param name="renderTarget">The render target.</param>
		/// <returns>The object that ends the draw when disposed.</returns>
		public static System.IDisposable iBxK(this object renderTarget)
		{
			// The cast throws if the object is not a Direct2D render target.
			var target = (SharpDX.Direct2D1.RenderTarget)renderTarget;

			// Begin the draw.
			target.BeginDraw();

			// Return.
			return new Disposables.DisposableAction(new Lg5.Ogg(target.EndDraw), null);
		}

		/// <summary>
		/// Saves the drawing state.
		/// </summary>
		/// <param name="renderTarget">The render target.</param>
		/// <returns>The object that restores the drawing state when disposed.</returns>
		public static System.IDisposable lBxQ(this object renderTarget)
		{
			SharpDX.Direct2D1.RenderTarget target = (SharpDX.Direct2D1.RenderTarget)renderTarget;
			// The state block is created from the shared factory and is disposed only after the
			// state is restored.
			SharpDX.Direct2D1.DrawingStateBlock block = new SharpDX.Direct2D1.DrawingStateBlock(OxLM.RxLi.TBJr().GetFactory());
			target.SaveDrawingState(block);
			// Return.
			return new Disposables.DisposableAction(new Lg5.Ogg(() =>
			{
				// Disposing restores the state saved at the start, undoing any transform or clip
				// changes made in between.
				target.RestoreDrawingState(block);
				block.Dispose();
			}), null);
		}

		/// <summary>
		/// Gets <see cref="SharpDX.DirectWrite.TextRange"/> from the text range.
		/// </summary>
		/// <param name="textRange">The text range.</param>
		/// <returns>A <see cref="SharpDX.DirectWrite.TextRange"/> from the text range.</returns>
		public static SharpDX.DirectWrite.TextRange XBxG(this VNQ.sNA textRange)
		{
			return new SharpDX.DirectWrite.TextRange(textRange.OTbM, textRange.gTby);
		}

		/// <summary>
		/// Gets a <see cref="Quaratia.Platform.AxMouseButtons"/> from a <see cref="Quaratia.Win32Wrapper.Windows.MouseButton"/>.
		/// </summary>
		/// <param name="button">The button</param>
		/// <returns>A <see cref="Quaratia.Platform.AxMouseButtons"/> from a <see cref="Quaratia.Win32Wrapper.Windows.MouseButton"/>.</returns>
		/// <exception cref="System.ArgumentException">button;Bad button value</exception>
		public static Quaratia.Platform.AxMouseButtons aBxE(this Quaratia.Win32Wrapper.Windows.MouseButton button)
		{
			switch (button)
			{
				case Quaratia.Win32Wrapper.Windows.MouseButton.Left:
					return Quaratia.Platform.AxMouseButtons.Left;
				case Quaratia.Win32Wrapper.Windows.MouseButton.Middle:
					return Quaratia.Platform.AxMouseButtons.Middle;
				case Quaratia.Win32Wrapper.Windows.MouseButton.XButton1:
					return Quaratia.Platform.AxMouseButtons.XButton1;
				case Quaratia.Win32Wrapper.Windows.MouseButton.XButton2:
					return Quaratia.Platform.AxMouseButtons.XButton2;
				case Quaratia.Win32Wrapper.Windows.MouseButton.Right:
					return Quaratia.Platform.AxMouseButtons.Right;
				// Other maps to no button instead of throwing.
				case Quaratia.Win32Wrapper.Windows.MouseButton.Other:
					return Quaratia.Platform.AxMouseButtons.None;
				default:
					break;
			}

			// Only values outside the listed buttons reach this throw.
			throw new System.ArgumentException(nameof(button), "Bad button value");
		}

		/// <summary>
		/// Converts the mouse button flags to a mouse button, taking the first pressed one in the order left, right, middle, extra 1, extra 2.
		/// </summary>
		/// <param name="user32MouseKeyFlags">The <see cref="Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags"/>.</param>
		/// <returns>The first pressed <see cref="Quaratia.Platform.AxMouseButtons"/>, or none.</returns>
		public static Quaratia.Platform.AxMouseButtons xBxI(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags user32MouseKeyFlags)
		{
			// Left wins over right, right over middle, and so on, when several buttons are down.
			if (user32MouseKeyFlags.lBxl())
				return Quaratia.Platform.AxMouseButtons.Left;
			if (user32MouseKeyFlags.IBxZ())
				return Quaratia.Platform.AxMouseButtons.Right;
			if (user32MouseKeyFlags.eBxD())
				return Quaratia.Platform.AxMouseButtons.Middle;
			if (user32MouseKeyFlags.aBx7())
				return Quaratia.Platform.AxMouseButtons.XButton1;
			if (user32MouseKeyFlags.cBxo())
				return Quaratia.Platform.AxMouseButtons.XButton2;

			return Quaratia.Platform.AxMouseButtons.None;
		}

		/// <summary>
		/// Determines whether the this User 32 button has the LButton flag set.
		/// </summary>
		/// <param name="user32Key">The <see cref="Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags"/>.</param>
		/// <returns>
		/// 	<c>true</c> if has the LButton flag set; otherwise, <c>false</c>.
		/// </returns>
		public static bool lBxl(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags user32Key)
		{
			return user32Key.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_LBUTTON);
		}

		/// <summary>
		/// Determines whether the this User 32 button has the RButton flag set.
		/// </summary>
		/// <param name="user32Key">The <see cref="Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags"/>.</param>
		/// <returns>
		/// 	<c>true</c> if has the RButton flag set; otherwise, <c>false</c>.
		/// </returns>
		public static bool IBxZ(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags user32Key)
		{
			return user32Key.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_RBUTTON);
		}

		/// <summary>
		/// Determines whether the this User 32 button has the Shift flag set.
		/// </summary>
		/// <param name="user32Key">The user32 key.</param>
		/// <returns>
		/// 	<c>true</c> if has the MK_SHIFT flag set; otherwise, <c>false</c>.
		/// </returns>
		public static bool MBxC(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags user32Key)
		{
			return user32Key.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_SHIFT);
		}

		/// <summary>
		/// Determines whether the this user32 key has the Control flag set.
		/// </summary>
		/// <param name="user32Key">The user32 key.</param>
		/// <returns>
		/// 	<c>true</c> if has the MK_CONTROL flag set; otherwise, <c>false</c>.
		/// </returns>
		public static bool IBxb(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags user32Key)
		{
			return user32Key.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_CONTROL);
		}

		/// <summary>
		/// Determines whether the this User 32 button has the MButton flag set.
		/// </summary>
		/// <param name="user32Key">The <see cref="Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags"/>.</param>
		/// <returns>
		/// 	<c>true</c> if has the MButton flag set; otherwise, <c>false</c>.
		/// </returns>
		public static bool eBxD(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags user32Key)
		{
			return user32Key.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_MBUTTON);
		}

		/// <summary>
		/// Determines whether the this User 32 button has the ExtraButton1 flag set.
		/// </summary>
		/// <param name="user32Key">The <see cref="Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags"/>.</param>
		/// <returns>
		/// 	<c>true</c> if has the ExtraButton1 flag set; otherwise, <c>false</c>.
		/// </returns>
		public static bool aBx7(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags user32Key)
		{
			return user32Key.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_XBUTTON1);
		}

		/// <summary>
		/// Determines whether the this User 32 button has the ExtraButton2 flag set.
		/// </summary>
		/// <param name="user32Key">The <see cref="Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags"/>.</param>
		/// <returns>
		/// 	<c>true</c> if has the ExtraButton2 flag set; otherwise, <c>false</c>.
		/// </returns>
		public static bool cBxo(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags user32Key)
		{
			return user32Key.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_XBUTTON2);
		}

		/// <summary>
		/// Creates mouse event data from the specified mouse message.
		/// </summary>
		/// <param name="mouse">The mouse.</param>
		/// <param name="scale">If not scaling slides the value should be 1.0f.</param>
		/// <param name="offset">The offset.</param>
		/// <returns>The mouse event data created from the specified mouse message.</returns>
		public static QvZ.Sv4 jBx8(this CxMS.gxMM mouse, float scale = 1.0f, global::Geometry.Vector2D offset = default)
		{
			// The fixed 2 here, 1 in the next overload and 0 or 1 in the third are passed in the
			// same position and stay apart by message type.
			return new QvZ.Sv4(mouse.dJhj().aBxE(), 2,
				(mouse.Point.TBRI() + offset) / (double)scale,
				0.0d, 0.0d, oxKq.CxK7.sJJC(), 0.0d, false);
		}

		/// <summary>
		/// Creates mouse event data from the specified mouse message.
		/// </summary>
		/// <param name="mouse">The mouse.</param>
		/// <param name="scale">If not scaling slides the value should be 1.0f.</param>
		/// <param name="offset">The offset.</param>
		/// <returns>The mouse event data created from the specified mouse message.</returns>
		public static QvZ.Sv4 HBxd(this pxMi.cxMy mouse, float scale = 1.0f, global::Geometry.Vector2D offset = default)
		{
			return new QvZ.Sv4(mouse.NJh8().aBxE(), 1,
				(mouse.Point.TBRI() + offset) / (double)scale,
				0.0d, 0.0d, oxKq.CxK7.sJJC(), 0.0d, false);
		}

		/// <summary>
		/// Creates mouse event data from the specified mouse message.
		/// </summary>
		/// <param name="mouse">The mouse.</param>
		/// <param name="scale">If not scaling slides the value should be 1.0f.</param>
		/// <param name="offset">The offset.</param>
		/// <returns>The mouse event data created from the specified mouse message.</returns>
		public static QvZ.Sv4 BBx9(this wxMb.gxMR mouse, float scale = 1.0f, global::Geometry.Vector2D offset = default)
		{
			// The button comes from the key-state flags, so a move with several buttons held
			// reports only the first by the order above.
			return new QvZ.Sv4(mouse.PJh3().xBxI(), mouse.OJhQ() ? 1 : 0,
				(mouse.Point.TBRI() + offset) / (double)scale,
				0.0d, 0.0d, oxKq.CxK7.sJJC(), 0.0d, false);
		}

		/// <summary>
		/// Creates mouse event data from the specified mouse wheel message.
		/// </summary>
		/// <param name="wheel">The mouse wheel.</param>
		/// <param name="point">The point.</param>
		/// <param name="scale">If not scaling slides the value should be 1.0f.</param>
		/// <returns>The mouse event data created from the specified mouse wheel message.</returns>
		public static QvZ.Sv4 fBxH(this JxMe.lxMK wheel, global::Geometry.Vector2D point, float scale = 1.0f)
		{
			float x;
			int y;
			// For one case of the wheel check the scaled delta becomes the vertical value;
			// otherwise it is negated into the horizontal value.
			if (wheel.MJMa())
			{
				// The vertical value is truncated to an int after scaling, so small scaled deltas
				// can become zero.
				y = (int)(wheel.TJMO() * scale);
				x = 0.0f;
			}
			else
			{
				x = -wheel.TJMO() * scale;
				y = 0;
			}
			return new QvZ.Sv4(Quaratia.Platform.AxMouseButtons.None, 0, point, x, y, oxKq.CxK7.sJJC(), 0.0d, false);
		}

		/// <summary>
		/// Creates mouse event data from the specified gesture message.
		/// </summary>
		/// <param name="wheel">The message.</param>
		/// <param name="point">The point.</param>
		/// <param name="scale">The scale.</param>
		/// <param name="isLineWheel">if set to <c>true</c> [is line wheel].</param>
		/// <returns>The mouse event data created from the specified message.</returns>
		public static QvZ.Sv4 CBxF(this IxKf.lxKO wheel, global::Geometry.Vector2D point, double scale, bool isLineWheel = false)
		{
			// The wheel deltas are zero and the scale is passed through for gestures.
			return new QvZ.Sv4(Quaratia.Platform.AxMouseButtons.None, 0, point, 0d, 0d, oxKq.CxK7.sJJC(), scale, isLineWheel);
		}

		/// <summary>
		/// Reads the live Shift, Control and Alt state at the moment of the call, not the state
		/// stored in the message.
		/// </summary>
		private static void SetModifierKeys(Cvq.gv7 keyData)
		{
			keyData.OvPZ(oxKq.CxK7.zJBJ(Quaratia.Win32Wrapper.User32.VirtualKey.SHIFT).UJmK());
			keyData.WvPE(oxKq.CxK7.zJBJ(Quaratia.Win32Wrapper.User32.VirtualKey.CONTROL).UJmK());
			keyData.LvPK(oxKq.CxK7.zJBJ(Quaratia.Win32Wrapper.User32.VirtualKey.MENU).UJmK());
		}

		/// <summary>
		/// Gets the keys.
		/// </summary>
		/// <returns>The keys.</returns>
		public static Quaratia.Constants.AxKeys lBxU()
		{
			Quaratia.Constants.AxKeys result = Quaratia.Constants.AxKeys.None;
			// The variable is reused for Shift, Control and Alt in turn.
			hxKH.uxKd ctrl = oxKq.CxK7.zJBJ(Quaratia.Win32Wrapper.User32.VirtualKey.SHIFT);
			if (ctrl.UJmK())
			{
				result |= Quaratia.Constants.AxKeys.Shift;
			}
			ctrl = oxKq.CxK7.zJBJ(Quaratia.Win32Wrapper.User32.VirtualKey.CONTROL);
			if (ctrl.UJmK())
			{
				result |= Quaratia.Constants.AxKeys.Control;
			}
			ctrl = oxKq.CxK7.zJBJ(Quaratia.Win32Wrapper.User32.VirtualKey.MENU);
			if (ctrl.UJmK())
			{
				result |= Quaratia.Constants.AxKeys.Alt;
			}
			return result;
		}

		/// <summary>
		/// Creates key data from the specified key message.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="down">If the key is down.</param>
		/// <returns>The key data.</returns>
		public static Cvq.gv7 DBx2(this uxM6.UxMZ key, bool down)
		{
			// When the key is down, the alternate key in the message replaces the main key if it
			// has a value.
			Quaratia.Win32Wrapper.User32.VirtualKey k = down && key.nJhR.HasValue ? key.nJhR.Value : key.Key;
			Quaratia.Constants.AxKeys keys = DNa.wNu.UTD1((int)k);
			var keyParam = new Cvq.gv7(keys, null);
			SetModifierKeys(keyParam);
			return keyParam;
		}

		/// <summary>
		/// Converts WindowKeyMessage into key data.
		/// </summary>
		/// <param name="keyEvent">The key event.</param>
		/// <returns>The key data.</returns>
		public static Cvq.gv7 fBxf(this SxM4.ixML keyEvent)
		{
			// The key value is cast straight to the tool's key type, so the two enums must share
			// numeric values.
			var keyParam = new Cvq.gv7((Quaratia.Constants.AxKeys)keyEvent.Key, keyEvent.Key);
			SetModifierKeys(keyParam);
			return keyParam;
		}

		/// <summary>
		/// Converts WindowKeyMessage into a character.
		/// </summary>
		/// <param name="keyEvent">The key event.</param>
		/// <returns>The character, or <c>null</c> when control or alt is down.</returns>
		public static UvM.vvi rBx5(this SxM4.ixML keyEvent)
		{
			hxKH.uxKd ctrl = oxKq.CxK7.zJBJ(Quaratia.Win32Wrapper.User32.VirtualKey.CONTROL);
			bool control = ctrl.UJmK();
			hxKH.uxKd alt = oxKq.CxK7.zJBJ(Quaratia.Win32Wrapper.User32.VirtualKey.MENU);
			bool menu = alt.UJmK();
			// The conversion runs before the modifier check and throws for a code point that is
			// not a valid Unicode scalar, even if the result is then dropped.
			var key = char.ConvertFromUtf32(keyEvent.oJtS());
			if (control || menu)
			{
				// Characters typed with Control or Alt held are left for shortcut handling and
				// give no text.
				return null;
			}
			return new UvM.vvi(key);
		}

		/// <summary>
		/// Creates a data object from the specified clipboard object.
		/// </summary>
		/// <param name="clipboardObject">The clipboard object.</param>
		/// <returns>The data object.</returns>
		public static I2Z.b24 tBxe(this object clipboardObject)
		{
			return new I2Z.b24(new Quaratia.Platform.WF.WinFormsImageData((System.Windows.Forms.IDataObject)clipboardObject));
		}

		/// <summary>
		/// Creates a data object from the specified clipboard object.
		/// </summary>
		/// <param name="clipboardObject">The clipboard object.</param>
		/// <returns>The data object.</returns>
		public static I2Z.b24 sBxc(this object clipboardObject)
		{
			return new I2Z.b24(new Quaratia.Platform.WF.WinFormsImageData((System.Windows.Forms.IDataObject)clipboardObject));
		}

		/// <summary>
		/// Creates a data object holding the data.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>The data object.</returns>
		public static I2Z.b24 ABxN(this object data)
		{
			return new I2Z.b24(new Quaratia.Platform.WF.WinFormsImageData(new System.Windows.Forms.DataObject(data)));
		}

		/// <summary>
		/// Gets the native COM data object.
		/// </summary>
		/// <param name="dataObject">The data object.</param>
		/// <returns>Native object.</returns>
		public static System.Runtime.InteropServices.ComTypes.IDataObject tBxS(this object dataObject)
		{
			// Throws if the object is not a tool data object or its native object is not a COM
			// data object.
			return (System.Runtime.InteropServices.ComTypes.IDataObject)((I2Z.b24)dataObject).HvR3().NativeObject;
		}

		/// <summary>
		/// Converts Packet to float.
		/// </summary>
		/// <param name="packet">The packet.</param>
		/// <returns>Packet scale.</returns>
		public static float Scale(this cxMO.KxM0 packet)
		{
			// Dividing by 96 turns a DPI value into a scale factor; 144 DPI gives 1.5.
			return packet.YJ0w() / 96f;
		}
	}
}
