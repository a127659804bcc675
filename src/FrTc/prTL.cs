/*
 * Provides a drawing surface on a Direct2D device context: it draws lines, shapes, text and
 * images, handles transforms, clip and opacity layers, saved states and drop shadows. Clip and
 * opacity requests push Tr4g layers onto the context and onto the layers stack. gF5Z later
 * combines the bounds and transforms recorded in those layers into the current clip. A shadow
 * starts with CFQO, which swaps deviceContext for an offscreen bitmap target so later drawing
 * lands there. nFQ0 then composites that bitmap, with its shadow, onto the saved target and
 * restores the context. Images go through Direct2D effect chains (scale, crop, optional colour
 * matrix) built against the outer target context.
 */
using System;
using System.Collections.Generic;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;

namespace FrTc
{
	/// <summary>
	/// Every drawing call reaches the device through JI1p(), so whichever context is current (the
	/// real one or a shadow's offscreen target) receives the output.
	/// </summary>
	public class prTL : lrbk.FrbA, ttR.INativeWrapper, IDisposable
	{
		/// <summary>
		/// Current drawing target. CFQO replaces it with a context over the shadow's bitmap render
		/// target, and nFQ0 sets it back to the shadow's TargetContext.
		/// </summary>
		private DeviceContext deviceContext;

		private Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOptions;

		private bool layerPushed;

		/// <summary>
		/// When true, Dispose ends drawing on the context and disposes it; otherwise the caller
		/// keeps that responsibility.
		/// </summary>
		private bool ownsContext;

		/// <summary>
		/// Absolute opacity of the innermost opacity layer, starting at 1. PushLayer divides a new
		/// layer's opacity by it to get the relative factor Direct2D expects.
		/// </summary>
		private float currentOpacity;

		/// <summary>
		/// Optional rectangles from the constructor; when present, GF5b reports them instead of the
		/// computed clip.
		/// </summary>
		private List<DrxM.prxs> clipRegions;

		/// <summary>
		/// Transform that eI1Z restores. It also defines Page space in MFQg, and only VI1P with
		/// updateBase changes it.
		/// </summary>
		private Matrix3x2 baseTransform;

		/// <summary>
		/// Fallback device-space clip used by gF5Z when clipBounds is null; it spans -65000 to
		/// 65000 on both axes.
		/// </summary>
		public static readonly DrxM.prxs BIu3 = (DrxM.prxs)(-65000.0, -65000.0, 130000.0, 130000.0);

		/// <summary>
		/// When true, PushLayer gives each layer the finite content bounds from sQP.HQ4 instead of
		/// an infinite rectangle.
		/// </summary>
		private bool limitLayerBounds;

		/// <summary>
		/// Outer clip in device space; null means BIu3.
		/// </summary>
		private DrxM.prxs? clipBounds;

		private bool optionEnabled;

		/// <summary>
		/// When true, SetOpacity ignores every request, so no opacity layers are pushed.
		/// </summary>
		private bool opacityDisabled;

		/// <summary>
		/// When true, CFQO and gFQJ return at once and no shadow is set up.
		/// </summary>
		private bool shadowsDisabled;

		private double scaleFactor;

		/// <summary>
		/// Image filter: when set and knvL() is false, image draws take its colour matrix from
		/// WnvU() instead of drawing the bitmap directly.
		/// </summary>
		private OrVn.SrVx imageFilter;

		/// <summary>
		/// Starting bounds of every Tr4g. A layer whose geometry is never built still takes part in
		/// gF5Z's intersection with this rectangle.
		/// </summary>
		public static DrxM.prxs iIuk = new DrxM.prxs(-1000.0, -1000.0, 66000.0, 66000.0);

		/// <summary>
		/// Shadow state object. Save stores the reference and MF5f puts a saved one back, so states
		/// share it rather than copy it.
		/// </summary>
		private ShadowLayer shadowLayer;

		/// <summary>
		/// Stack of pushed layers, innermost last. Each layer records the context it was pushed on,
		/// which lets nFQ0 pop only the layers belonging to the offscreen context.
		/// </summary>
		private List<Tr4g> layers;

		public DeviceContext JI1p()
		{
			return deviceContext;
		}

		private void SetDeviceContext(DeviceContext context)
		{
			deviceContext = context;
		}

		public Quaratia.Platform.RichTextServices.LineHeightOptions sI1B()
		{
			return lineHeightOptions;
		}

		public void jI1b(Quaratia.Platform.RichTextServices.LineHeightOptions options)
		{
			lineHeightOptions = options;
		}

		private bool IsLayerPushed()
		{
			return layerPushed;
		}

		private void SetLayerPushed(bool value)
		{
			layerPushed = value;
		}

		public bool EI1t()
		{
			return ownsContext;
		}

		private void SetOwnsContext(bool value)
		{
			ownsContext = value;
		}

		public float rIuj()
		{
			return currentOpacity;
		}

		private void SetCurrentOpacity(float value)
		{
			currentOpacity = value;
		}

		public Matrix3x2 WIuO()
		{
			return baseTransform;
		}

		private void SetBaseTransform(Matrix3x2 value)
		{
			baseTransform = value;
		}

		/// <summary>
		/// Opacity starts at 1 and the base transform at identity. A null regions argument leaves
		/// clipRegions null, so GF5b falls back to gF5Z.
		/// </summary>
		public prTL(DeviceContext context, Quaratia.Platform.RichTextServices.LineHeightOptions options, IEnumerable<DrxM.prxs> regions = null, DrxM.prxs? bounds = null, bool ownsContext = true, bool limitLayerBounds = false)
		{
			currentOpacity = 1f;
			baseTransform = Matrix3x2.Identity;
			scaleFactor = 1.0;
			layers = new List<Tr4g>();
			List<DrxM.prxs> list;
			if (regions == null)
			{
				list = null;
			}
			else
			{
				list = FHt.jHD.c2ed<DrxM.prxs>(regions);
			}
			clipRegions = list;
			dIuY(bounds);
			deviceContext = context;
			SetOwnsContext(ownsContext);
			shadowLayer = new ShadowLayer();
			this.limitLayerBounds = limitLayerBounds;
		}

		public DrxM.prxs? QIuq()
		{
			return clipBounds;
		}

		public void dIuY(DrxM.prxs? bounds)
		{
			clipBounds = bounds;
		}

		/// <summary>
		/// Computes the visible area in current user coordinates. It starts from clipBounds (or
		/// BIu3) in device space and intersects it with each layer's bounds, mapped through the
		/// transform captured when that layer was pushed. It then maps the result back through the
		/// inverse of the current transform. Example: clip (0,0,100,100) and a layer (10,10,20,20)
		/// pushed under a 2x scale give (20,20,40,40) in device space; with a 2x current transform
		/// the result is (10,10,20,20).
		/// </summary>
		public DrxM.prxs gF5Z()
		{
			DrxM.prxs? bounds = QIuq();
			DrxM.prxs prxs = bounds.HasValue ? bounds.GetValueOrDefault() : BIu3;
			foreach (Tr4g current in layers)
			{
				DrxM.prxs prxs2 = current.eImK();
				Matrix3x2 matrix3x = current.yImZ();
				// Identity transforms skip the mapping, since it would leave the bounds unchanged.
				if (!matrix3x.IsIdentity)
				{
					prxs2 = DirectXInterop.PlatformExtensions.TransformBounds(current.yImZ(), prxs2);
				}
				prxs = prxs.Intersection(prxs2);
			}
			// The inverse is taken from the context current at call time, which during a shadow is
			// the offscreen context.
			return DirectXInterop.PlatformExtensions.TransformBounds(Matrix3x2.Invert((Matrix3x2)JI1p().Transform), prxs);
		}

		/// <summary>
		/// Returns clip rectangles in current user space: the stored regions mapped by the inverse
		/// transform, or a single-item sequence holding gF5Z().
		/// </summary>
		public IEnumerable<DrxM.prxs> GF5b()
		{
			if (clipRegions == null)
			{
				return FHt.jHD.B2eT<DrxM.prxs>(gF5Z());
			}
			// Computed once here and captured by the lambda, so the mapping uses the transform in
			// effect when GF5b was called.
			Matrix3x2 ctm_inv = Matrix3x2.Invert((Matrix3x2)JI1p().Transform);
			return FHt.jHD.Select<DrxM.prxs, DrxM.prxs>((IEnumerable<DrxM.prxs>)clipRegions, (DrxM.prxs x) => DirectXInterop.PlatformExtensions.TransformBounds(ctm_inv, x));
		}

		/// <summary>
		/// Fixed at 72 for both axes; nothing here reads the device context's DPI.
		/// </summary>
		public double AF5i()
		{
			return 72.0;
		}

		public double eF5s()
		{
			return 72.0;
		}

		/// <summary>
		/// The interpolation-mode getter and setter both throw NotSupportedException, so callers
		/// must not use them on this surface.
		/// </summary>
		public Quaratia.Platform.Drawing.InterpolationMode YF5k()
		{
			throw new NotSupportedException();
		}

		public void nF5U(Quaratia.Platform.Drawing.InterpolationMode mode)
		{
			throw new NotSupportedException();
		}

		public bool nF5A()
		{
			return optionEnabled;
		}

		public void cF5R(bool value)
		{
			optionEnabled = value;
		}

		public lrbk.FrbA pF57()
		{
			return this;
		}

		public bool EF5S()
		{
			return opacityDisabled;
		}

		public void bF5x(bool value)
		{
			opacityDisabled = value;
		}

		public bool fF5V()
		{
			return shadowsDisabled;
		}

		public void fF55(bool value)
		{
			shadowsDisabled = value;
		}

		public double gF5Q()
		{
			return scaleFactor;
		}

		public void qF5W(double value)
		{
			scaleFactor = value;
		}

		public bool FF5H()
		{
			throw new NotSupportedException();
		}

		public void AF5X(bool value)
		{
			throw new NotSupportedException();
		}

		public object NativeObject
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Starts shadow capture: all later drawing goes into an offscreen bitmap sized in device
		/// pixels, which nFQ0 later composites with its shadow. The area is intersected with the
		/// shadow-extended clip, then the bitmap is scaled up by the current transform's scale so
		/// the content stays sharp.
		/// </summary>
		public void CFQO(DrxM.prxs area = default(DrxM.prxs))
		{
			// A zero-height or zero-width area, including the default argument, becomes a 2000 by
			// 2000 square centred on the origin.
			if (global::MathUtilities.MathExtensions.IsZero(area.Height, 1E-05) || global::MathUtilities.MathExtensions.IsZero(area.Width, 1E-05))
			{
				area = new DrxM.prxs(new irxv.srxh(-1000.0, -1000.0), 2000.0, 2000.0);
			}
			if (fF5V())
			{
				return;
			}
			RawMatrix3x2 rawMatrix3x = deviceContext.Transform;
			// When M11 or M12 of the current transform is near zero, the composite position is
			// later snapped to whole device pixels.
			bool axisAligned = global::MathUtilities.MathExtensions.IsZero(rawMatrix3x.M11, 1E-05f) || global::MathUtilities.MathExtensions.IsZero(rawMatrix3x.M12, 1E-05f);
			// The bitmap size is multiplied by this scale. Example: a 100 by 50 area under a 2x
			// transform gives a 200 by 100 pixel bitmap.
			double num = GetScale(rawMatrix3x);
			double num2 = 1.0 / num;
			DrxM.prxs prxs = area.Intersection(shadowLayer.GetShadowBounds(gF5Z())) + 5.0;
			DrxM.prxs prxs2 = prxs.wcj8(false);
			prxs2 = new DrxM.prxs(prxs2.Location, prxs2.Size * num);
			// Scales by 1/num around the area's top-left, so the enlarged bitmap, drawn at
			// prxs2.Location through the scaled target transform, covers exactly the original
			// area.
			Matrix3x2 matrix3x = Matrix3x2.Translation(-(float)prxs2.X, -(float)prxs2.Y) * Matrix3x2.Scaling((float)num2, (float)num2) * Matrix3x2.Translation((float)prxs2.X, (float)prxs2.Y);
			// The target, bounds, scale and previous transform are kept on the shadow layer
			// because nFQ0 needs them to draw the composite and restore the context.
			RawMatrix3x2 previous = JI1p().Transform;
			JI1p().Transform = (RawMatrix3x2)(matrix3x * (Matrix3x2)previous);
			shadowLayer.TargetContext = deviceContext;
			shadowLayer.Bounds = prxs2;
			shadowLayer.Scale = num;
			shadowLayer.SavedTransform = (Matrix3x2)previous;
			// From here on JI1p() returns the offscreen context until nFQ0 switches it back.
			deviceContext = new DeviceContext(shadowLayer.CreateRenderTarget().NativePointer);
			if (axisAligned)
			{
				RawMatrix3x2 targetTransform = GetTargetContext().Transform;
				// Fractional part of the target's translation. Example: M31 = 10.4 gives dx = 0.4;
				// the target moves to 10.0 and the offscreen content shifts by +0.4, so the final
				// image stays in place while the bitmap sits on whole pixels.
				float dx = targetTransform.M31 - (float)Math.Round((double)targetTransform.M31);
				float dy = targetTransform.M32 - (float)Math.Round((double)targetTransform.M32);
				OffsetTransform(GetTargetContext(), dx, dy);
				OffsetTransform(JI1p(), -dx, -dy);
			}
			// The offscreen target is opened for drawing and cleared to XrKJ.WrKo.znLg() before
			// anything is drawn.
			JI1p().BeginDraw();
			JI1p().Clear(DirectXInterop.PlatformExtensions.ToRawColor4(XrKJ.WrKo.znLg()));
		}

		private void OffsetTransform(DeviceContext context, float dx, float dy)
		{
			RawMatrix3x2 rawMatrix3x = context.Transform;
			rawMatrix3x.M31 -= dx;
			rawMatrix3x.M32 -= dy;
			context.Transform = rawMatrix3x;
		}

		/// <summary>
		/// Returns |M11| when M21 is near zero, otherwise the square root of the absolute
		/// determinant. Examples: a plain 3x scale gives 3; a 90° rotation with 2x scale (M11=0,
		/// M12=2, M21=-2, M22=0) has determinant 4 and gives 2.
		/// </summary>
		private double GetScale(RawMatrix3x2 matrix)
		{
			if (global::MathUtilities.MathExtensions.IsZero(matrix.M21, 1E-05f))
			{
				return Math.Abs(matrix.M11);
			}
			return Math.Sqrt((double)Math.Abs(matrix.M11 * matrix.M22 - matrix.M21 * matrix.M12));
		}

		public void Clear(XrKJ.WrKo color)
		{
			JI1p().Clear(DirectXInterop.PlatformExtensions.ToRawColor4(color));
		}

		/// <summary>
		/// Only an owned context is ended and released; a borrowed one is left untouched.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			if (EI1t())
			{
				JI1p().EndDraw();
				JI1p().Dispose();
				SetDeviceContext(null);
			}
		}

		/// <summary>
		/// Strokes an ellipse inscribed in bounds. A brush that needs its own transform is rejected
		/// with ArgumentException before anything is drawn.
		/// </summary>
		public void uF54(Rendering.Stroke pen, DrxM.prxs bounds)
		{
			using (Brush brush = DirectXInterop.PlatformExtensions.CreateBrush(pen.SnaC(), JI1p(), out NU7.LU5? brushTransform))
			{
				using (StrokeStyle strokeStyle = DirectXInterop.PlatformExtensions.CreateStrokeStyle(pen))
				{
					if (brushTransform.HasValue)
					{
						throw new ArgumentException(fraD.xraI.qESJ(562188));
					}
					JI1p().DrawEllipse(DirectXInterop.PlatformExtensions.ToEllipse(bounds), brush, (float)pen.Width, strokeStyle);
				}
			}
		}

		public OrVn.SrVx kF5y()
		{
			return imageFilter;
		}

		public void NF5a(OrVn.SrVx filter)
		{
			imageFilter = filter;
		}

		/// <summary>
		/// Draws the image at its natural size with its top-left at p, at full opacity.
		/// </summary>
		public void YFQM(BrbP.Jrb4 image, irxv.srxh p)
		{
			YFQM(image, new DrxM.prxs(p, image.Size), 1.0);
		}

		/// <summary>
		/// Builds Direct2D's 5x4 colour matrix from a jagged array with one row per output channel
		/// (R, G, B, A), each row holding five coefficients (R, G, B, A, offset). Element a[r][c]
		/// becomes M(c+1)(r+1), so a[3][4] becomes M54. The array must have at least four rows of
		/// at least five values.
		/// </summary>
		public RawMatrix5x4 AI1y(double[][] a)
		{
			RawMatrix5x4 result = default(RawMatrix5x4);
			result.M11 = (float)a[0][0];
			result.M12 = (float)a[1][0];
			result.M13 = (float)a[2][0];
			result.M14 = (float)a[3][0];
			result.M21 = (float)a[0][1];
			result.M22 = (float)a[1][1];
			result.M23 = (float)a[2][1];
			result.M24 = (float)a[3][1];
			result.M31 = (float)a[0][2];
			result.M32 = (float)a[1][2];
			result.M33 = (float)a[2][2];
			result.M34 = (float)a[3][2];
			result.M41 = (float)a[0][3];
			result.M42 = (float)a[1][3];
			result.M43 = (float)a[2][3];
			result.M44 = (float)a[3][3];
			result.M51 = (float)a[0][4];
			result.M52 = (float)a[1][4];
			result.M53 = (float)a[2][4];
			result.M54 = (float)a[3][4];
			return result;
		}

		/// <summary>
		/// Draws the whole image into p through a colour-matrix effect. While a shadow is active,
		/// the effect is attached to the shadow composite and the bitmap is drawn plainly.
		/// </summary>
		public void YFQM(BrbP.Jrb4 image, DrxM.prxs p, double[][] cm)
		{
			HrTj.VrTw source = (HrTj.VrTw)(object)image;
			using (Effect cmmEffect = CreateColorMatrixEffect(cm))
			{
				if (shadowLayer != null && shadowLayer.IsActive)
				{
					using (GetBitmap(source, null, out Bitmap bitmap))
					{
						DrawBitmapAt(bitmap, DirectXInterop.PlatformExtensions.ToRawVector2(p.Location), p.Size, cmmEffect);
					}
					return;
				}
				// Scales from the image size times oIRv() to p.Size, then draws the whole image
				// through scale, crop and colour matrix.
				using (Effect scaleEffect = CreateScaleEffect(p.Size, source.Size * source.oIRv(), out float num, out float num2))
				{
					DrawScaledImage(source, new DrxM.prxs(irxv.srxh.BcjK, image.Size), num, num2, DirectXInterop.PlatformExtensions.ToRawVector2(p.Location), scaleEffect, cmmEffect);
				}
			}
		}

		/// <summary>
		/// Lets U75.t7F.vq9Q handle the draw first; a true result ends the call.
		/// </summary>
		public void YFQM(BrbP.Jrb4 image, DrxM.prxs p, double opacity)
		{
			if (U75.t7F.vq9Q(this, image, p, opacity, default(XrKJ.WrKo?)))
			{
				return;
			}
			HrTj.VrTw source = (HrTj.VrTw)(object)image;
			// With an active filter, the filter's matrix has its alpha-to-alpha entry set to the
			// requested opacity and the colour-matrix overload draws instead.
			if (kF5y() != null && !kF5y().knvL())
			{
				double[][] matrix = kF5y().WnvU();
				matrix[3][3] = opacity;
				YFQM(image, p, matrix);
				return;
			}
			// The bitmap is requested at p.Size times NIR0() and stretched into p with linear
			// interpolation.
			using (GetBitmap(source, p.Size * source.NIR0(), out Bitmap bitmap))
			{
				JI1p().DrawBitmap(bitmap, DirectXInterop.PlatformExtensions.ToRawRectangleF(p), (float)opacity, BitmapInterpolationMode.Linear);
			}
		}

		/// <summary>
		/// Gets the image's bitmap for the target context and returns a disposable that releases
		/// the bitmap only when rIRx reports it was not cached. Callers wrap it in using so cached
		/// bitmaps stay with the image.
		/// </summary>
		private Disposal.DisposableAction GetBitmap(HrTj.VrTw image, xrnm.wrnp? size, out Bitmap bitmap)
		{
			Bitmap result = image.rIRx(GetTargetContext(), out bool cached, size);
			bitmap = result;
			return new Disposal.DisposableAction(new gHU.FHJ(delegate
			{
				if (!cached)
				{
					result?.Dispose();
				}
			}), null);
		}

		public void YFQM(BrbP.Jrb4 image, DrxM.prxs p)
		{
			YFQM(image, p, 1.0);
		}

		/// <summary>
		/// Draws the part s of the image into p. An active filter overrides cm, and any colour
		/// matrix sends the draw through DrawImageWithColorMatrix.
		/// </summary>
		public void YFQM(BrbP.Jrb4 image, DrxM.prxs p, DrxM.prxs s, double[][] cm = null)
		{
			HrTj.VrTw source = (HrTj.VrTw)(object)image;
			DrxM.prxs sourceRect = source.pIRs(s);
			if (kF5y() != null && !kF5y().knvL())
			{
				cm = kF5y().WnvU();
			}
			if (cm != null)
			{
				DrawImageWithColorMatrix(source, p, s, cm);
				return;
			}
			using (Effect scaleEffect = CreateScaleEffect(p.Size, sourceRect.Size, out float num, out float num2))
			{
				RawVector2 dest = GetDrawOffset(p, sourceRect, num, num2);
				DrawScaledImage(source, sourceRect, num, num2, dest, scaleEffect, null);
			}
		}

		/// <summary>
		/// Computes where the effect chain's output must be placed so that the cropped source
		/// region, which starts at (tr.Left*scaleX, tr.Top*scaleY) in the scaled image, lands at
		/// r's top-left. Example: r.Left 100, tr.Left 20, scaleX 2 gives 100 - 40 = 60, and 60 + 40
		/// = 100. The result is rounded to whole units.
		/// </summary>
		private static RawVector2 GetDrawOffset(DrxM.prxs r, DrxM.prxs tr, float scaleX, float scaleY)
		{
			return new RawVector2((float)Math.Round(r.Left - tr.Left * scaleX), (float)Math.Round(r.Top - tr.Top * scaleY));
		}

		private void DrawImageWithColorMatrix(HrTj.VrTw image, DrxM.prxs dest, DrxM.prxs source, double[][] cm)
		{
			DrxM.prxs prxs = image.pIRs(source);
			using (Effect scaleEffect = CreateScaleEffect(dest.Size, prxs.Size, out float scaleX, out float scaleY))
			{
				RawVector2 point = GetDrawOffset(dest, prxs, scaleX, scaleY);
				using (Effect effect = CreateColorMatrixEffect(cm))
				{
					// While a shadow is active, the colour effect is attached to the shadow
					// composite and the whole bitmap is drawn at the computed point at dest's
					// size, without scale or crop.
					if (shadowLayer != null && shadowLayer.IsActive)
					{
						using (GetBitmap(image, null, out Bitmap bitmap))
						{
							DrawBitmapAt(bitmap, point, dest.Size, effect);
						}
						return;
					}
					DrawScaledImage(image, prxs, scaleX, scaleY, point, scaleEffect, effect);
				}
			}
		}

		/// <summary>
		/// The crop rectangle is the source rectangle in scaled coordinates, because the scale
		/// effect runs before the crop in the chain.
		/// </summary>
		private void DrawScaledImage(HrTj.VrTw image, DrxM.prxs source, float scaleX, float scaleY, RawVector2 dest, Effect scaleEffect, Effect cmmEffect)
		{
			DrxM.prxs prxs = new DrxM.prxs(source.X * scaleX, source.Y * scaleY, source.Width * scaleX, source.Height * scaleY);
			using (Effect cropEffect = CreateCropEffect(prxs.wcj8(false)))
			{
				// The bitmap is requested at source.Size only when the source covers the image's
				// full size; otherwise no size is passed to rIRx.
				using (GetBitmap(image, (source.Size == image.Size) ? new xrnm.wrnp?(source.Size) : null, out Bitmap bitmap))
				{
					if (cmmEffect == null)
					{
						DrawEffectChain(bitmap, dest, scaleEffect, cropEffect);
					}
					else
					{
						DrawEffectChain(bitmap, dest, scaleEffect, cropEffect, cmmEffect);
					}
				}
			}
		}

		/// <summary>
		/// Links the effects in order: the first takes the bitmap, each later one takes the
		/// previous effect, and the last is drawn at point. At least one effect is required.
		/// </summary>
		private void DrawEffectChain(Bitmap bitmap, RawVector2 point, params Effect[] effects)
		{
			effects[0].SetInput(0, bitmap, false);
			int last = effects.Length - 1;
			for (int i = 0; i < last; i++)
			{
				effects[i + 1].SetInputEffect(0, effects[i], true);
			}
			JI1p().DrawImage(effects[last], point, InterpolationMode.Linear, CompositeMode.SourceOver);
		}

		/// <summary>
		/// Sets the colour effect as the shadow composite's foreground input, so it applies at
		/// composite time to the whole offscreen bitmap, not only this image.
		/// </summary>
		private void DrawBitmapAt(Bitmap bitmap, RawVector2 dest, xrnm.wrnp size, Effect cmmEffect)
		{
			shadowLayer.SetColorEffect(cmmEffect);
			RawRectangleF rawRectangleF = new RawRectangleF(dest.X, dest.Y, dest.X + (float)size.Width, dest.Y + (float)size.Height);
			JI1p().DrawBitmap(bitmap, rawRectangleF, 1f, BitmapInterpolationMode.Linear);
		}

		public void YFQM(BrbP.Jrb4 image, double x, double y, double width, double height)
		{
			YFQM(image, new DrxM.prxs(x, y, width, height), 1.0);
		}

		/// <summary>
		/// Returns the shadow's TargetContext whenever one is set, otherwise the current context.
		/// Effects and bitmaps are created against this context.
		/// </summary>
		private DeviceContext GetTargetContext()
		{
			DeviceContext context = shadowLayer?.TargetContext;
			if (context != null)
			{
				return context;
			}
			return JI1p();
		}

		/// <summary>
		/// Effect property 2 of AffineTransform2D is its transform matrix. Example: target 200x100
		/// and source 100x100 give scaleX 2 and scaleY 1. A zero source size gives an infinite or
		/// NaN factor from the double division.
		/// </summary>
		private Effect CreateScaleEffect(xrnm.wrnp target, xrnm.wrnp source, out float scaleX, out float scaleY)
		{
			Effect effect = new Effect(GetTargetContext(), Effect.AffineTransform2D);
			scaleX = (float)(target.Width / source.Width);
			scaleY = (float)(target.Height / source.Height);
			RawMatrix3x2 value = new RawMatrix3x2(scaleX, 0f, 0f, scaleY, 0f, 0f);
			((Properties)effect).SetValue(2, value);
			return effect;
		}

		private Effect CreateColorMatrixEffect(double[][] matrix)
		{
			Effect effect = new Effect(GetTargetContext(), Effect.ColorMatrix);
			((Properties)effect).SetValue(0, AI1y(matrix));
			return effect;
		}

		private Effect CreateCropEffect(DrxM.prxs r)
		{
			Effect effect = new Effect(GetTargetContext(), Effect.Crop);
			((Properties)effect).SetValue(0, DirectXInterop.PlatformExtensions.ToRawRectangleF(r));
			return effect;
		}

		/// <summary>
		/// Draws an outline shadow: shapes are filled in the shadow colour into an offscreen target
		/// covering bounds, dilated by the spread, blurred, and drawn onto the current context at
		/// bounds' location.
		/// </summary>
		public void KFQF(DrxM.prxs bounds, List<ShapeGeometry.ShapePath> shapes, double spread, VrxX.brxf shadow)
		{
			FrKM.ErKs fill = new FrKM.ErKs(shadow.Color);
			OutlineShadow outlineShadow = new OutlineShadow();
			outlineShadow.Configure(spread, shadow.BlurRadius);
			outlineShadow.TargetContext = JI1p();
			outlineShadow.Bounds = bounds;
			DeviceContext context = new DeviceContext(outlineShadow.CreateRenderTarget().NativePointer);
			using (DirectXInterop.PlatformExtensions.BeginDrawScope(context))
			{
				context.Clear(DirectXInterop.PlatformExtensions.ToRawColor4(XrKJ.WrKo.znLg()));
				using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(urTp.SrTM.tIIO().vIIS()))
				{
					using (Brush brush = DirectXInterop.PlatformExtensions.CreateBrush(fill, context, out NU7.LU5? brushTransform))
					{
						// Without a brush transform the shapes are filled with Alternate fill
						// mode; the transformed branch goes through FillTransformed, which uses
						// Winding.
						if (!brushTransform.HasValue)
						{
							DirectXInterop.PlatformExtensions.AddPaths(pathGeometry, shapes, null, true, null, FillMode.Alternate);
							context.FillGeometry(pathGeometry, brush);
						}
						else
						{
							FillTransformed(brushTransform.Value, shapes, brush);
						}
					}
				}
				outlineShadow.Draw();
			}
			// Releases the effects and the offscreen target after its image has been drawn.
			outlineShadow.Dispose();
		}

		/// <summary>
		/// Draws a single line. A brush with its own transform is not supported.
		/// </summary>
		public void dF52(Rendering.Stroke prs, irxv.srxh from, irxv.srxh to)
		{
			using (Brush brush = DirectXInterop.PlatformExtensions.CreateBrush(prs.SnaC(), JI1p(), out NU7.LU5? brushTransform))
			{
				using (StrokeStyle style = DirectXInterop.PlatformExtensions.CreateStrokeStyle(prs))
				{
					if (brushTransform.HasValue)
					{
						throw new NotSupportedException();
					}
					DrawLineSegment(prs, from, to, brush, style);
				}
			}
		}

		private void DrawLineSegment(Rendering.Stroke pen, irxv.srxh from, irxv.srxh to, Brush brush, StrokeStyle style)
		{
			// The endpoints are first adjusted by AdaptLinePoints using the pen width, and the
			// adjusted pair is drawn.
			ShapeGeometry.ShapePath.AdaptLinePoints(from, to, pen.Width, out irxv.srxh start, out irxv.srxh end);
			JI1p().DrawLine(DirectXInterop.PlatformExtensions.ToRawVector2(start), DirectXInterop.PlatformExtensions.ToRawVector2(end), brush, (float)pen.Width, style);
		}

		public void dF52(Rendering.Stroke prs, double X1, double Y1, double X2, double Y2)
		{
			dF52(prs, new irxv.srxh(X1, Y1), new irxv.srxh(X2, Y2));
		}

		/// <summary>
		/// Draws a polyline; fewer than two points draws nothing.
		/// </summary>
		public void qF5t(Rendering.Stroke prs, irxv.srxh[] points)
		{
			if (points.Length < 2)
			{
				return;
			}
			using (Brush brush = DirectXInterop.PlatformExtensions.CreateBrush(prs.SnaC(), JI1p(), out NU7.LU5? brushTransform))
			{
				if (brushTransform.HasValue)
				{
					throw new NotSupportedException();
				}
				DrawPolyline(prs, FHt.jHD.Select<irxv.srxh, RawVector2>((IEnumerable<irxv.srxh>)points, (irxv.srxh point) => DirectXInterop.PlatformExtensions.ToRawVector2(point)), brush);
			}
		}

		public void GI1U(Rendering.Stroke p, XrKJ.WrKo d, List<ShapeGeometry.ShapePath> shapes)
		{
		}

		private void DrawPolyline(Rendering.Stroke pen, IEnumerable<RawVector2> points, Brush brush)
		{
			List<RawVector2> list = FHt.jHD.c2ed<RawVector2>(points);
			using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(urTp.SrTM.tIIO().vIIS()))
			{
				using (GeometrySink geometrySink = pathGeometry.Open())
				{
					using (StrokeStyle style = DirectXInterop.PlatformExtensions.CreateStrokeStyle(pen))
					{
						// The figure is hollow and left open, so the polyline is stroked but
						// neither filled nor closed back to its first point.
						geometrySink.BeginFigure(list[0], FigureBegin.Hollow);
						geometrySink.AddLines(FHt.jHD.T2ep<RawVector2>(FHt.jHD.b2ev<RawVector2>(list, 1)));
						geometrySink.EndFigure(FigureEnd.Open);
						geometrySink.Close();
						geometrySink.Dispose();
						JI1p().DrawGeometry(pathGeometry, brush, (float)pen.Width, style);
					}
				}
			}
		}

		/// <summary>
		/// Prepends the brush transform to the context transform so the brush is applied in that
		/// space, and derives shapeTransform from the brush transform's components for adding the
		/// paths. Returns the previous transform, which the caller must put back after drawing.
		/// </summary>
		private RawMatrix3x2 ApplyBrushTransform(NU7.LU5 brushTransform, out NU7.LU5 shapeTransform)
		{
			RawMatrix3x2 result = JI1p().Transform;
			JI1p().Transform = (RawMatrix3x2)(DirectXInterop.PlatformExtensions.ToMatrix3x2(brushTransform) * (Matrix3x2)JI1p().Transform);
			NU7.LU5 linear = brushTransform;
			linear.A2Ie(0.0);
			linear.q2Il(0.0);
			NU7.LU5 translation = NU7.LU5.b2c0(brushTransform.a2IE(), brushTransform.F2Iu());
			shapeTransform = linear * translation.D2c8();
			return result;
		}

		/// <summary>
		/// Strokes the shapes with Winding fill mode; a transformed brush draws under
		/// ApplyBrushTransform and then restores the context transform.
		/// </summary>
		public void aF5G(Rendering.Stroke pen, List<ShapeGeometry.ShapePath> shapes)
		{
			using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(urTp.SrTM.tIIO().vIIS()))
			{
				using (Brush brush = DirectXInterop.PlatformExtensions.CreateBrush(pen.SnaC(), JI1p(), out NU7.LU5? brushTransform))
				{
					using (StrokeStyle style = DirectXInterop.PlatformExtensions.CreateStrokeStyle(pen))
					{
						if (!brushTransform.HasValue)
						{
							DirectXInterop.PlatformExtensions.AddPaths(pathGeometry, shapes, null, false, null, FillMode.Winding);
							JI1p().DrawGeometry(pathGeometry, brush, (float)pen.Width, style);
						}
						else
						{
							RawMatrix3x2 result = ApplyBrushTransform(brushTransform.Value, out NU7.LU5 shapeTransform);
							DirectXInterop.PlatformExtensions.AddPaths(pathGeometry, shapes, null, false, shapeTransform, FillMode.Winding);
							JI1p().DrawGeometry(pathGeometry, brush, (float)pen.Width, style);
							JI1p().Transform = result;
						}
					}
				}
			}
		}

		public void yF5q(Rendering.Stroke pen, ShapeGeometry.ShapePath shape)
		{
			aF5G(pen, FHt.jHD.B2eT<ShapeGeometry.ShapePath>(shape));
		}

		public void rF5z(Rendering.Stroke pen, DrxM.prxs p)
		{
			DrawRectangleOutline(pen, DirectXInterop.PlatformExtensions.ToRawRectangleF(p));
		}

		/// <summary>
		/// Builds a closed rectangle path with the pen width and strokes it through yF5q, so
		/// rectangle outlines use the same path as shape outlines, including transformed brushes.
		/// </summary>
		private void DrawRectangleOutline(Rendering.Stroke pen, RawRectangleF rect)
		{
			NrVy.prKz? a = null;
			ShapeGeometry.ShapePath shape = new ShapeGeometry.ShapePath(a, Quaratia.Platform.BoxModel.BorderBox);
			shape.Snas(new NrVy.prKz(pen.Width));
			shape.PlainRectangle((zrxP.Erx4)DirectXInterop.PlatformExtensions.ToAxRect(rect));
			shape.ClosePath();
			yF5q(pen, shape);
		}

		public void rF5z(Rendering.Stroke pen, double X, double Y, double Width, double Height)
		{
			DrawRectangleOutline(pen, new RawRectangleF((float)X, (float)Y, (float)(X + Width), (float)(Y + Height)));
		}

		public void rF5z(Rendering.Stroke pen, int X, int Y, int Width, int Height)
		{
			// RawRectangleF takes right and bottom edges, hence X + Width and Y + Height.
			DrawRectangleOutline(pen, new RawRectangleF(X, Y, X + Width, Y + Height));
		}

		public void FFQe(string t, orKY.DrKi font, PrKP.xrK4 c, DrxM.prxs p)
		{
			FFQe(t, font, c, p, TextFormatting.TextFormat.Default);
		}

		/// <summary>
		/// Lays out and draws text in p through orEo.RrE8.eF8E using the line height options.
		/// </summary>
		public void FFQe(string t, orKY.DrKi font, PrKP.xrK4 c, DrxM.prxs p, TextFormatting.TextFormat stringFormat)
		{
			// A non-positive width, or no trimming with near alignment, widens the box to 10000 so
			// the text is not cut or wrapped at the given width.
			if (p.Width <= 0.0 || (stringFormat.Trimming == Quaratia.Platform.AxStringTrimming.None && stringFormat.HorizontalAlignment == Quaratia.Platform.AxStringAlignment.Near))
			{
				p.Width = 10000.0;
			}
			bool word_wrap = stringFormat.Trimming != Quaratia.Platform.AxStringTrimming.None;
			Quaratia.Platform.AxWordWrapping aWordWrapping;
			// Ellipsis trimming forces NoWrap; otherwise the global nrv1.Rrvc.JIgM flag selects
			// EmergencyBreak over Wrap.
			if (DirectXInterop.PlatformExtensions.UsesEllipsis(stringFormat.Trimming))
			{
				aWordWrapping = Quaratia.Platform.AxWordWrapping.NoWrap;
			}
			else if (nrv1.Rrvc.JIgM)
			{
				aWordWrapping = Quaratia.Platform.AxWordWrapping.EmergencyBreak;
			}
			else
			{
				aWordWrapping = Quaratia.Platform.AxWordWrapping.Wrap;
			}
			new orEo.RrE8(new t5S.a5n(t, font, c.Color, stringFormat.HorizontalAlignment, aWordWrapping, stringFormat.Trimming), sI1B()).eF8E(this, p, stringFormat.VerticalAlignment, word_wrap, stringFormat.Trimming);
		}

		/// <summary>
		/// Ends shadow capture and composites the offscreen bitmap, with its shadow, onto the saved
		/// target.
		/// </summary>
		public void nFQ0()
		{
			// Layers pushed on the offscreen context are popped first, because they belong to the
			// context that is about to end drawing.
			while (FHt.jHD.F2en<Tr4g>(layers) && (object)FHt.jHD.D2ea<Tr4g>(layers).CImp == (object)deviceContext)
			{
				PopLayer();
			}
			shadowLayer.Draw();
			deviceContext.EndDraw();
			deviceContext = shadowLayer.TargetContext;
			// Restores the transform saved by CFQO, which also undoes the 1/num scaling and any
			// pixel snapping applied to the target.
			JI1p().Transform = (RawMatrix3x2)shadowLayer.SavedTransform;
			shadowLayer.Dispose();
			shadowLayer.IsActive = false;
		}

		/// <summary>
		/// Fills an ellipse inscribed in p. A brush with its own transform raises
		/// ArgumentException.
		/// </summary>
		public void YFQo(PrKP.xrK4 fill, DrxM.prxs p)
		{
			using (Brush brush = DirectXInterop.PlatformExtensions.CreateBrush(fill, JI1p(), out NU7.LU5? brushTransform))
			{
				if (brushTransform.HasValue)
				{
					throw new ArgumentException(fraD.xraI.qESJ(562264));
				}
				JI1p().FillEllipse(DirectXInterop.PlatformExtensions.ToEllipse(p), brush);
			}
		}

		/// <summary>
		/// Fills the shapes with Winding fill mode; a transformed brush routes through
		/// FillTransformed.
		/// </summary>
		public void GFQl(PrKP.xrK4 fill, List<ShapeGeometry.ShapePath> shapes)
		{
			using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(urTp.SrTM.tIIO().vIIS()))
			{
				using (Brush brush = DirectXInterop.PlatformExtensions.CreateBrush(fill, JI1p(), out NU7.LU5? brushTransform))
				{
					if (!brushTransform.HasValue)
					{
						DirectXInterop.PlatformExtensions.AddPaths(pathGeometry, shapes, null, true, null, FillMode.Winding);
						JI1p().FillGeometry(pathGeometry, brush);
					}
					else
					{
						FillTransformed(brushTransform.Value, shapes, brush);
					}
				}
			}
		}

		public void kFQ9(PrKP.xrK4 fill, ShapeGeometry.ShapePath shape)
		{
			GFQl(fill, FHt.jHD.B2eT<ShapeGeometry.ShapePath>(shape));
		}

		public void FFQD(PrKP.xrK4 fill, DrxM.prxs rect)
		{
			using (Brush brush = DirectXInterop.PlatformExtensions.CreateBrush(fill, JI1p(), out NU7.LU5? brushTransform))
			{
				// With a transformed brush, the rectangle becomes a four-point polygon from its
				// corner points so it can be filled in the transformed space.
				if (brushTransform.HasValue)
				{
					ShapeGeometry.ShapePath shape = ShapeGeometry.ShapePath.Polygon(new irxv.srxh[4] { rect.OFWM(), rect.lFWF(), rect.YFWe(), rect.GFWh() });
					FillTransformed(brushTransform.Value, FHt.jHD.B2eT<ShapeGeometry.ShapePath>(shape), brush);
				}
				else
				{
					JI1p().FillRectangle(DirectXInterop.PlatformExtensions.ToRawRectangleF(rect), brush);
				}
			}
		}

		/// <summary>
		/// Each rectangle is filled by its own call, so overlapping rectangles are painted more
		/// than once.
		/// </summary>
		public void cFQL(PrKP.xrK4 fill, params DrxM.prxs[] rects)
		{
			DrxM.prxs[] array = rects;
			for (int i = 0; i < array.Length; i++)
			{
				DrxM.prxs rect = array[i];
				FFQD(fill, rect);
			}
		}

		/// <summary>
		/// Fills the shapes under the brush-adjusted transform, then puts the previous transform
		/// back.
		/// </summary>
		private void FillTransformed(NU7.LU5 brushTransform, IEnumerable<ShapeGeometry.ShapePath> shapes, Brush brush)
		{
			RawMatrix3x2 result = ApplyBrushTransform(brushTransform, out NU7.LU5 shapeTransform);
			using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(urTp.SrTM.tIIO().vIIS()))
			{
				DirectXInterop.PlatformExtensions.AddPaths(pathGeometry, shapes, null, true, shapeTransform, FillMode.Winding);
				JI1p().FillGeometry(pathGeometry, brush);
			}
			JI1p().Transform = result;
		}

		public void FFQD(PrKP.xrK4 fill, double X, double Y, double W, double H)
		{
			FFQD(fill, new DrxM.prxs(X, Y, W, H));
		}

		public void FFQD(PrKP.xrK4 fill, int x, int y, int w, int h)
		{
			FFQD(fill, new DrxM.prxs(x, y, w, h));
		}

		/// <summary>
		/// Returns the area a shadow of r can cover. An empty r is treated as the default
		/// rectangle, the rectangle is extended by the blur, and a negative offset moves the origin
		/// as well as widening. Example: r (10,10,100,50), blur 4, offset (-3, 2) gives X = 10-4-6
		/// = 0, Y = 6, width 100+12+3 = 115, height 50+12+2 = 64.
		/// </summary>
		public DrxM.prxs AFQP(DrxM.prxs r, VrxX.brxf s)
		{
			DrxM.prxs result = r;
			if (result.IsEmpty(false))
			{
				result = default(DrxM.prxs);
			}
			result.X -= s.BlurRadius;
			result.Y -= s.BlurRadius;
			result.Width += 3.0 * s.BlurRadius;
			result.Height += 3.0 * s.BlurRadius;
			if (s.OffsetX < 0.0)
			{
				result.X += 2.0 * s.OffsetX;
				result.Width -= s.OffsetX;
			}
			else
			{
				result.Width += s.OffsetX;
			}
			if (s.OffsetY < 0.0)
			{
				result.Y += 2.0 * s.OffsetY;
				result.Height -= s.OffsetY;
			}
			else
			{
				result.Height += s.OffsetY;
			}
			return result;
		}

		/// <summary>
		/// Measures text as laid out in black, near-aligned, wrapped and untrimmed within maxwidth,
		/// returning the layout size.
		/// </summary>
		public xrnm.wrnp YFQT(string t, orKY.DrKi font, double maxwidth = 65000.0, bool windows_bug = true)
		{
			return new orEo.RrE8(new t5S.a5n(t, font, XrKJ.WrKo.Black, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxWordWrapping.Wrap, Quaratia.Platform.AxStringTrimming.None), sI1B()).xF8j(maxwidth, true).Size;
		}

		/// <summary>
		/// Restores a state from Save. Any running shadow is composited first, then the drawing
		/// state and saved shadow object are put back; if that shadow was active, a new offscreen
		/// target is started at its bounds.
		/// </summary>
		public void MF5f(Brbv.Jrbh g)
		{
			if (shadowLayer.IsActive)
			{
				nFQ0();
			}
			SavedState state = (SavedState)(object)g;
			JI1p().RestoreDrawingState(state.StateBlock);
			shadowLayer = state.Shadow;
			if (shadowLayer.IsActive)
			{
				CFQO(shadowLayer.Bounds);
			}
			// The state block is disposed here, so a saved state is used up by its restore.
			state.StateBlock.Dispose();
			// Pops layers until the stack is back at the depth recorded by Save.
			while (layers.Count > state.StackDepth())
			{
				PopLayer();
			}
		}

		/// <summary>
		/// Captures the Direct2D drawing state, the current layer depth and the shadow object
		/// reference into a SavedState for MF5f.
		/// </summary>
		public Brbv.Jrbh Save()
		{
			DrawingStateBlock stateBlock = new DrawingStateBlock(urTp.SrTM.tIIO().vIIS());
			JI1p().SaveDrawingState(stateBlock);
			SavedState state = new SavedState();
			state.StateBlock = stateBlock;
			state.SetStackDepth(layers.Count);
			state.Shadow = shadowLayer;
			return state;
		}

		/// <summary>
		/// Renders a 10000-unit square in colour XrKJ.WrKo.InhV() into a compatible bitmap of k's
		/// size, then fills the rectangle k on the current context with a bitmap brush of it.
		/// </summary>
		public void bI1K(DrxM.prxs k, Quaratia.Platform.Drawing.CombineMode l)
		{
			Size2F size = new Size2F((float)k.Size.Width, (float)k.Size.Height);
			using (BitmapRenderTarget bitmapRenderTarget = new BitmapRenderTarget(JI1p(), CompatibleRenderTargetOptions.None, size))
			{
				using (DirectXInterop.PlatformExtensions.BeginDrawScope(bitmapRenderTarget))
				{
					using (Brush brush = DirectXInterop.PlatformExtensions.CreateBrush(new FrKM.ErKs(XrKJ.WrKo.InhV()), bitmapRenderTarget, out NU7.LU5? brushTransform))
					{
						bitmapRenderTarget.FillRectangle(new RawRectangleF(0f, 0f, 10000f, 10000f), brush);
					}
				}
				using (BitmapBrush bitmapBrush = new BitmapBrush(JI1p(), bitmapRenderTarget.Bitmap))
				{
					ShapeGeometry.ShapePath item = new ShapeGeometry.ShapePath((zrxP.Erx4)k);
					item.ClosePath();
					using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(urTp.SrTM.tIIO().vIIS()))
					{
						DirectXInterop.PlatformExtensions.AddPaths(pathGeometry, FHt.jHD.B2eT<ShapeGeometry.ShapePath>(item), null, true, null, FillMode.Winding);
						JI1p().FillGeometry(pathGeometry, bitmapBrush);
					}
				}
			}
		}

		/// <summary>
		/// Draws a rectangle outline with a shadow: it starts offscreen capture, configures shadow
		/// offset (3,4) and blur 5, strokes x modified by Jc7W() and - 50 with width 3, then
		/// composites through nFQ0.
		/// </summary>
		public void qI1f(DrxM.prxs x)
		{
			CFQO(default(DrxM.prxs));
			gFQJ(3.0, 4.0, 5.0, XrKJ.WrKo.lnh6(), false);
			DrxM.prxs object_rect = x.Jc7W() - 50.0;
			Rendering.Stroke p2 = new Rendering.Stroke((PrKP.xrK4)new FrKM.ErKs(XrKJ.WrKo.InhV()));
			using (Brush brush = DirectXInterop.PlatformExtensions.CreateBrush(p2.SnaC(), JI1p(), out NU7.LU5? brushTransform))
			{
				using (StrokeStyle strokeStyle = DirectXInterop.PlatformExtensions.CreateStrokeStyle(p2))
				{
					JI1p().DrawRectangle(DirectXInterop.PlatformExtensions.ToRawRectangleF(object_rect), brush, 3f, strokeStyle);
				}
			}
			nFQ0();
		}

		/// <summary>
		/// Requests an absolute opacity by pushing an opacity layer, unless opacity is disabled or
		/// the value is within 1e-5 of the current one. Each pushed layer must later be popped by
		/// qFQn or a restore. Example: current 0.5, request 0.25 pushes a layer at relative 0.5.
		/// </summary>
		public void SetOpacity(double a)
		{
			if (EF5S())
			{
				return;
			}
			if (global::MathUtilities.MathExtensions.IsClose(a, rIuj(), 1E-05))
			{
				return;
			}
			Tr4g layer = new Tr4g();
			layer.Opacity = (float)a;
			PushLayer(layer, true);
			SetCurrentOpacity((float)a);
		}

		/// <summary>
		/// Sets up a drop shadow. Any running shadow is composited first, then the new parameters
		/// are stored. With backdrop false nothing more happens here, because Configure always sets
		/// IsActive and leaves backdrop to decide.
		/// </summary>
		public void gFQJ(double offsetX, double offsetY, double blurRadius, XrKJ.WrKo color, bool backdrop = false)
		{
			if (fF5V())
			{
				return;
			}
			if (shadowLayer.IsActive)
			{
				nFQ0();
			}
			shadowLayer.Configure(offsetX, offsetY, blurRadius, color);
			if (!(shadowLayer.IsActive & backdrop))
			{
				return;
			}
			DrxM.prxs clip = gF5Z();
			// A clip for which Sc7D() holds, or one 2000 units or more in height or width, uses
			// CFQO's default 2000-unit square instead of the clip.
			if (clip.Sc7D())
			{
				CFQO(default(DrxM.prxs));
				return;
			}
			clip = gF5Z();
			if (!(clip.Height < 2000.0))
			{
				CFQO(default(DrxM.prxs));
				return;
			}
			clip = gF5Z();
			if (!(clip.Width < 2000.0))
			{
				CFQO(default(DrxM.prxs));
				return;
			}
			// Example: offsets (3,4) and blur 5 give a margin of 100 + 4 + 10 = 114.
			double margin = 100.0 + Math.Max(offsetX, offsetY) + blurRadius * 2.0;
			CFQO(gF5Z() + margin);
		}

		void lrbk.FrbA.MFQ1()
		{
			eI1Z(false);
		}

		/// <summary>
		/// Resets the transform to identity when a is true, otherwise to the base transform.
		/// </summary>
		public void eI1Z(bool a = false)
		{
			JI1p().Transform = (RawMatrix3x2)(a ? Matrix3x2.Identity : WIuO());
		}

		/// <summary>
		/// Converts points in place between spaces. Page to World maps through the base transform
		/// and then the inverse of the current one; any other differing pair maps the reverse way.
		/// Example: identity base and current translation (10,0) turn page (15,5) into world (5,5).
		/// </summary>
		public void MFQg(Quaratia.Platform.Drawing.AxCoordinateSpace destSpace, Quaratia.Platform.Drawing.AxCoordinateSpace srcSpace, irxv.srxh[] points)
		{
			if (destSpace == srcSpace)
			{
				return;
			}
			Matrix3x2 current = (Matrix3x2)JI1p().Transform;
			if (srcSpace == Quaratia.Platform.Drawing.AxCoordinateSpace.Page && destSpace == Quaratia.Platform.Drawing.AxCoordinateSpace.World)
			{
				Matrix3x2 inverse = Matrix3x2.Invert(current);
				for (int i = 0; i < points.Length; i++)
				{
					points[i] = DirectXInterop.PlatformExtensions.Transform(inverse, DirectXInterop.PlatformExtensions.Transform(WIuO(), points[i]));
				}
				return;
			}
			Matrix3x2 inverseBase = Matrix3x2.Invert(WIuO());
			for (int j = 0; j < points.Length; j++)
			{
				points[j] = DirectXInterop.PlatformExtensions.Transform(inverseBase, DirectXInterop.PlatformExtensions.Transform(current, points[j]));
			}
		}

		/// <summary>
		/// The translation is prepended, so it moves in current user units; under a 2x transform,
		/// jFQu(5,0) shifts output by 10 device units. Near-zero offsets leave the transform
		/// untouched.
		/// </summary>
		public void jFQu(double dx, double dy)
		{
			if (!global::MathUtilities.MathExtensions.IsZero(dx, 1E-05) || !global::MathUtilities.MathExtensions.IsZero(dy, 1E-05))
			{
				Matrix3x2 matrix3x = Matrix3x2.Translation((float)dx, (float)dy) * (Matrix3x2)JI1p().Transform;
				JI1p().Transform = (RawMatrix3x2)matrix3x;
			}
		}

		public void jFQu(irxv.srxh ptS)
		{
			jFQu(ptS.X, ptS.Y);
		}

		/// <summary>
		/// A is in degrees; it is converted to radians and the rotation is prepended to the current
		/// transform.
		/// </summary>
		public void vFQc(double A)
		{
			Matrix3x2 matrix3x = Matrix3x2.Rotation((float)global::MathUtilities.MathExtensions.ToRadians(A)) * (Matrix3x2)JI1p().Transform;
			JI1p().Transform = (RawMatrix3x2)matrix3x;
		}

		void lrbk.FrbA.NFQp(double x, double y)
		{
			VI1P(x, y, false);
		}

		/// <summary>
		/// Prepends a scale, skipping values within 1e-5 of (1,1). With updateBase the result also
		/// becomes the base transform used by eI1Z and MFQg.
		/// </summary>
		public void VI1P(double x, double y, bool updateBase = false)
		{
			if (global::MathUtilities.MathExtensions.IsOne(x, 1E-05) && global::MathUtilities.MathExtensions.IsOne(y, 1E-05))
			{
				return;
			}
			Matrix3x2 matrix3x = Matrix3x2.Scaling((float)x, (float)y);
			if (updateBase)
			{
				DeviceContext same = JI1p();
				RawMatrix3x2 rawMatrix3x = (RawMatrix3x2)(matrix3x * (Matrix3x2)JI1p().Transform);
				same.Transform = rawMatrix3x;
				SetBaseTransform((Matrix3x2)rawMatrix3x);
			}
			else
			{
				JI1p().Transform = (RawMatrix3x2)(matrix3x * (Matrix3x2)JI1p().Transform);
			}
		}

		public void WFQC(zrxP.Erx4 path, zrxP.Erx4 eraseMask)
		{
			// The false argument reaches PushLayer's winding parameter, so this clip uses
			// Alternate fill mode.
			gFQB((IEnumerable<ShapeGeometry.ShapePath>)ShapeGeometry.ShapePath.Connectors(path, eraseMask), Quaratia.Platform.Drawing.CombineMode.Replace, false);
		}

		/// <summary>
		/// Pushes a clip layer from the shapes; the antialias flag is passed on as PushLayer's
		/// winding choice.
		/// </summary>
		public void gFQB(IEnumerable<ShapeGeometry.ShapePath> path, Quaratia.Platform.Drawing.CombineMode combineMode, bool antialias)
		{
			Tr4g b = new Tr4g();
			b.QImA(FHt.jHD.T2ep<ShapeGeometry.ShapePath>(path));
			b.Combine = combineMode;
			PushLayer(b, antialias);
		}

		public void EI1W(IEnumerable<DrxM.prxs> mask, Quaratia.Platform.Drawing.CombineMode combineMode)
		{
			Tr4g b = new Tr4g();
			b.hImx(FHt.jHD.T2ep<DrxM.prxs>(mask));
			b.Combine = combineMode;
			PushLayer(b, true);
		}

		public void gFQB(DrxM.prxs region, Quaratia.Platform.Drawing.CombineMode combineMode)
		{
			Tr4g b = new Tr4g();
			b.hImx(new DrxM.prxs[1] { region });
			b.Combine = combineMode;
			PushLayer(b, true);
		}

		/// <summary>
		/// The layer goes onto the stack and records its context before its geometry is built; FImd
		/// also records the bounds and transform that gF5Z uses.
		/// </summary>
		private void PushLayer(Tr4g layer, bool winding = true)
		{
			FHt.jHD.N2ew<Tr4g>(layers, layer);
			layer.CImp = JI1p();
			FillMode fillMode = (winding ? FillMode.Winding : FillMode.Alternate);
			using (irEN.MrEe.AIiT(Quaratia.Platform.Win32.Direct2d.DxEvent.PushLayer, null))
			{
				// FImd returns null for a layer with no shapes or rectangles, which pushes the
				// layer with no geometric mask.
				using (SharpDX.Direct2D1.Geometry geo = layer.FImd(this, fillMode))
				{
					float num = 1f;
					if (layer.Opacity.HasValue)
					{
						// Direct2D multiplies layer opacities, so the absolute request is divided
						// by the current value. Example: current 0.8, request 0.4 gives 0.5.
						num = layer.Opacity.Value / rIuj();
						SetCurrentOpacity(layer.Opacity.Value);
					}
					RawRectangleF value = (limitLayerBounds ? DirectXInterop.PlatformExtensions.ToRawRectangleF(new DrxM.prxs(sQP.HQ4.sGb1(), sQP.HQ4.cGbd())) : ((RawRectangleF)SharpDX.RectangleF.Infinite));
					LayerParameters layerParameters2 = default(LayerParameters);
					layerParameters2.ContentBounds = value;
					layerParameters2.GeometricMask = geo;
					layerParameters2.MaskTransform = (RawMatrix3x2)Matrix3x2.Identity;
					layerParameters2.Opacity = num;
					LayerParameters layerParameters = layerParameters2;
					JI1p().PushLayer(ref layerParameters, null);
				}
				SetLayerPushed(true);
			}
		}

		public void gFQB(ShapeGeometry.ShapePath region, Quaratia.Platform.Drawing.CombineMode combineMode)
		{
			Tr4g b = new Tr4g();
			b.QImA(new ShapeGeometry.ShapePath[1] { region });
			b.Combine = combineMode;
			PushLayer(b, true);
		}

		public void qFQn()
		{
			PopLayer();
		}

		/// <summary>
		/// Takes a layer from the stack via y2eM, resets currentOpacity to the new top layer's
		/// opacity (or 1 when it has none or the stack is empty), then pops the Direct2D layer.
		/// </summary>
		private void PopLayer()
		{
			Tr4g layer = FHt.jHD.y2eM<Tr4g>(layers);
			float val = 1f;
			if (FHt.jHD.F2en<Tr4g>(layers))
			{
				float? opacity = FHt.jHD.D2ea<Tr4g>(layers).Opacity;
				if (opacity.HasValue)
				{
					val = opacity.Value;
				}
			}
			SetCurrentOpacity(val);
			JI1p().PopLayer();
			layer.Dispose();
		}

		public void VFQh(Yl3.ImageAsset shape, DrxM.prxs outline_bounds, bool filled)
		{
			shape.Draw(this, outline_bounds, 1.0, filled);
		}

		public void qI1a(BrbP.Jrb4 image, xrnm.wrnp scale)
		{
			Bitmap material = ((HrTj.VrTw)(object)image).eIRU(JI1p(), scale);
			JI1p().DrawBitmap(material, 1f, BitmapInterpolationMode.Linear);
		}

		public void lI1H(BrbP.Jrb4 image, DrxM.prxs p)
		{
			nI1V(image, p, new DrxM.prxs(0.0, 0.0, p.Size));
		}

		/// <summary>
		/// The bitmap is built by zIR9 for dest and drawn into the rectangle given as source.
		/// </summary>
		public void nI1V(BrbP.Jrb4 image, DrxM.prxs dest, DrxM.prxs source)
		{
			Bitmap bitmap = ((HrTj.VrTw)(object)image).zIR9(JI1p(), dest);
			JI1p().DrawBitmap(bitmap, DirectXInterop.PlatformExtensions.ToRawRectangleF(source), 1f, BitmapInterpolationMode.Linear);
		}

		/// <summary>
		/// The bitmap from vIRm is drawn at the origin, sized to the BoundingRect that
		/// qrxm.Irxp.fcGq returns for the image rectangle and r.
		/// </summary>
		public void eI1D(BrbP.Jrb4 image, double r)
		{
			Bitmap bitmap = ((HrTj.VrTw)(object)image).vIRm(JI1p(), r);
			DrxM.prxs objectBounds = qrxm.Irxp.fcGq(new DrxM.prxs(irxv.srxh.BcjK, image.Size), r).BoundingRect;
			JI1p().DrawBitmap(bitmap, DirectXInterop.PlatformExtensions.ToRawRectangleF(new DrxM.prxs(0.0, 0.0, objectBounds.Width, objectBounds.Height)), 1f, BitmapInterpolationMode.Linear);
		}

		/// <summary>
		/// Snapshot returned by Save; its NativeObject is the Direct2D state block.
		/// </summary>
		private class SavedState : Brbv.Jrbh, ttR.INativeWrapper
		{
			internal DrawingStateBlock StateBlock;

			internal double Scale;

			private int stackDepth;

			internal ShadowLayer Shadow;

			public int StackDepth()
			{
				return stackDepth;
			}

			public void SetStackDepth(int value)
			{
				stackDepth = value;
			}

			public object NativeObject
			{
				get
				{
					return StateBlock;
				}
			}
		}

		/// <summary>
		/// Offscreen capture for drop shadows. The content bitmap feeds a shadow effect, then an
		/// offset effect, and a composite effect draws the content over its shadow.
		/// </summary>
		private class ShadowLayer : IDisposable
		{
			private Effect shadowEffect;

			private Effect offsetEffect;

			private Effect compositeEffect;

			private BitmapRenderTarget renderTarget;

			internal DeviceContext TargetContext;

			internal DrxM.prxs Bounds;

			private double offsetX;

			private double offsetY;

			private double blurRadius;

			private XrKJ.WrKo color;

			internal bool IsActive;

			internal double Scale;

			internal Matrix3x2 SavedTransform;

			/// <summary>
			/// Stores the shadow parameters and marks the shadow active; the offscreen target is
			/// created separately by CreateRenderTarget.
			/// </summary>
			internal void Configure(double offsetX, double offsetY, double blurRadius, XrKJ.WrKo color)
			{
				this.offsetX = offsetX;
				this.offsetY = offsetY;
				this.blurRadius = blurRadius;
				this.color = color;
				IsActive = true;
			}

			internal RenderTarget CreateRenderTarget()
			{
				shadowEffect = CreateShadowEffect();
				// The bitmap is one unit larger than Bounds in each dimension and uses
				// premultiplied BGRA.
				renderTarget = new BitmapRenderTarget(TargetContext, CompatibleRenderTargetOptions.None, DirectXInterop.PlatformExtensions.ToSize2F(Bounds.Size + 1.0), null, new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied));
				if (!global::MathUtilities.MathExtensions.IsOne(Scale, 1E-05))
				{
					renderTarget.Transform = (RawMatrix3x2)((Matrix3x2)renderTarget.Transform * Matrix3x2.Scaling((float)Scale));
				}
				using (Bitmap bitmap = renderTarget.Bitmap)
				{
					shadowEffect.SetInput(0, bitmap, false);
					offsetEffect = CreateOffsetEffect();
					offsetEffect.SetInputEffect(0, shadowEffect, false);
					compositeEffect = new Effect(TargetContext, Effect.Composite);
					compositeEffect.SetInputEffect(0, offsetEffect, true);
					// Composite input 0 is the offset shadow and input 1 the content bitmap, so
					// the content is drawn on top of its shadow.
					compositeEffect.SetInput(1, bitmap, false);
				}
				// Maps Bounds' top-left to pixel (0,0) at the current scale, so drawing in world
				// units lands inside the bitmap.
				renderTarget.Transform = (RawMatrix3x2)((Matrix3x2)renderTarget.Transform * Matrix3x2.Translation(-(float)(Bounds.X * Scale), -(float)(Bounds.Y * Scale)));
				return renderTarget;
			}

			/// <summary>
			/// Replaces the composite's foreground with the effect applied to the content bitmap;
			/// the shadow input is unchanged.
			/// </summary>
			internal void SetColorEffect(Effect effect)
			{
				using (Bitmap bitmap = renderTarget.Bitmap)
				{
					effect.SetInput(0, bitmap, false);
					compositeEffect.SetInputEffect(1, effect, false);
				}
			}

			internal void Draw()
			{
				TargetContext.DrawImage(compositeEffect, DirectXInterop.PlatformExtensions.ToRawVector2(Bounds.Location), InterpolationMode.Linear, CompositeMode.SourceOver);
			}

			/// <summary>
			/// When active, extends bounds by the blur and the reversed offset before combining
			/// with YnXc; inactive layers combine with DrxM.prxs.Pc7C instead.
			/// </summary>
			internal DrxM.prxs GetShadowBounds(DrxM.prxs bounds)
			{
				DrxM.prxs shadowBounds;
				if (IsActive)
				{
					shadowBounds = bounds + blurRadius + new irxv.srxh(-offsetX, -offsetY);
				}
				else
				{
					shadowBounds = DrxM.prxs.Pc7C;
				}
				return lrVk.hrVA.YnXc(bounds, shadowBounds, true);
			}

			/// <summary>
			/// Must only run after CreateRenderTarget, which creates every field it releases.
			/// </summary>
			public void Dispose()
			{
				shadowEffect.Dispose();
				shadowEffect = null;
				offsetEffect.Dispose();
				offsetEffect = null;
				compositeEffect.Dispose();
				compositeEffect = null;
				renderTarget.Bitmap.Dispose();
				renderTarget.Dispose();
				renderTarget = null;
			}

			/// <summary>
			/// Shadow property 0 is the blur standard deviation and 1 the colour. Example: blur
			/// radius 10 at scale 2 gives a deviation of 10 pixels.
			/// </summary>
			private Effect CreateShadowEffect()
			{
				Effect effect = new Effect(TargetContext, Effect.Shadow);
				((Properties)effect).SetValue(1, DirectXInterop.PlatformExtensions.ToRawColor4(color));
				((Properties)effect).SetValue(0, (float)(blurRadius * Scale) * 0.5f);
				return effect;
			}

			/// <summary>
			/// The offset is scaled so it stays in world units on a bitmap of device-pixel
			/// resolution.
			/// </summary>
			private Effect CreateOffsetEffect()
			{
				Effect effect = new Effect(TargetContext, Effect.AffineTransform2D);
				((Properties)effect).SetValue(2, (RawMatrix3x2)Matrix3x2.Translation((float)(offsetX * Scale), (float)(offsetY * Scale)));
				return effect;
			}
		}

		/// <summary>
		/// Offscreen target whose content is dilated by a morphology effect, then Gaussian-blurred
		/// and drawn at its bounds.
		/// </summary>
		private class OutlineShadow : IDisposable
		{
			private Effect dilateEffect;

			private Effect blurEffect;

			private BitmapRenderTarget renderTarget;

			internal DeviceContext TargetContext;

			internal DrxM.prxs Bounds;

			private double dilateSize;

			private double blurDeviation;

			/// <summary>
			/// Example: spread 3 and blur 8 give a dilation size of 6 and a deviation of 2.
			/// </summary>
			internal void Configure(double spread, double blurRadius)
			{
				dilateSize = spread * 2.0;
				blurDeviation = Math.Sqrt(blurRadius * 0.5);
			}

			internal RenderTarget CreateRenderTarget()
			{
				dilateEffect = CreateMorphologyEffect();
				renderTarget = new BitmapRenderTarget(TargetContext, CompatibleRenderTargetOptions.None, DirectXInterop.PlatformExtensions.ToSize2F(Bounds.Size));
				using (Bitmap bitmap = renderTarget.Bitmap)
				{
					dilateEffect.SetInput(0, bitmap, false);
					blurEffect = CreateBlurEffect();
					using (Image output = dilateEffect.Output)
					{
						blurEffect.SetInput(0, output, false);
					}
				}
				// Maps Bounds' top-left to pixel (0,0); unlike ShadowLayer there is no scaling.
				renderTarget.Transform = (RawMatrix3x2)((Matrix3x2)renderTarget.Transform * Matrix3x2.Translation(-(float)Bounds.X, -(float)Bounds.Y));
				return renderTarget;
			}

			internal void Draw()
			{
				TargetContext.DrawImage(blurEffect, DirectXInterop.PlatformExtensions.ToRawVector2(Bounds.Location), InterpolationMode.Linear, CompositeMode.SourceOver);
			}

			public void Dispose()
			{
				dilateEffect.Dispose();
				dilateEffect = null;
				blurEffect.Dispose();
				blurEffect = null;
				renderTarget.Bitmap.Dispose();
				renderTarget.Dispose();
				renderTarget = null;
			}

			/// <summary>
			/// Morphology properties are 0 mode, 1 width and 2 height; the uint cast drops
			/// fractions, so a spread of 1.3 dilates by 2.
			/// </summary>
			private Effect CreateMorphologyEffect()
			{
				Effect effect = new Effect(TargetContext, Effect.Morphology);
				((Properties)effect).SetValue(1, (uint)dilateSize);
				((Properties)effect).SetValue(2, (uint)dilateSize);
				((Properties)effect).SetEnumValue<MorphologyMode>(0, MorphologyMode.Dilate);
				return effect;
			}

			private Effect CreateBlurEffect()
			{
				Effect effect = new Effect(TargetContext, Effect.GaussianBlur);
				((Properties)effect).SetValue(0, (float)blurDeviation);
				return effect;
			}
		}

		/// <summary>
		/// Record of one pushed layer: its clip shapes and rectangles, combine mode, optional
		/// absolute opacity, the context it was pushed on, and the bounds and transform captured
		/// when its geometry was built.
		/// </summary>
		public class Tr4g : IDisposable
		{
			private static readonly ShapeGeometry.ShapePath[] NoShapes = new ShapeGeometry.ShapePath[0];

			private static readonly DrxM.prxs[] NoRects = new DrxM.prxs[0];

			private ShapeGeometry.ShapePath[] shapes;

			private DrxM.prxs[] rects;

			private Quaratia.Platform.Drawing.CombineMode combine;

			private float? opacity;

			public DeviceContext CImp;

			private DrxM.prxs bounds;

			private Matrix3x2 transform;

			public ShapeGeometry.ShapePath[] nImk()
			{
				return shapes;
			}

			public void QImA(ShapeGeometry.ShapePath[] value)
			{
				shapes = value;
			}

			public DrxM.prxs[] DIms()
			{
				return rects;
			}

			public void hImx(DrxM.prxs[] value)
			{
				rects = value;
			}

			public Quaratia.Platform.Drawing.CombineMode Combine
			{
				get
				{
					return combine;
				}
				set
				{
					combine = value;
				}
			}

			public float? Opacity
			{
				get
				{
					return opacity;
				}
				set
				{
					opacity = value;
				}
			}

			/// <summary>
			/// True when the layer has any clip shapes or rectangles; FImd builds no mask
			/// otherwise.
			/// </summary>
			public bool iImh()
			{
				if (nImk().Length != 0)
				{
					return true;
				}
				return DIms().Length != 0;
			}

			public DrxM.prxs eImK()
			{
				return bounds;
			}

			private void SetBounds(DrxM.prxs value)
			{
				bounds = value;
			}

			public Matrix3x2 yImZ()
			{
				return transform;
			}

			private void SetTransform(Matrix3x2 value)
			{
				transform = value;
			}

			/// <summary>
			/// Builds the mask geometry from all shapes and rectangles and records its bounds and
			/// the target's current transform. gF5Z uses both to map the layer back to device
			/// space.
			/// </summary>
			public SharpDX.Direct2D1.Geometry FImd(prTL target, FillMode fillMode)
			{
				if (!iImh())
				{
					return null;
				}
				SharpDX.Direct2D1.Geometry result;
				using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(urTp.SrTM.tIIO().vIIS()))
				{
					DirectXInterop.PlatformExtensions.AddPaths(pathGeometry, nImk(), DIms(), true, null, fillMode);
					TransformedGeometry transformedGeometry = new TransformedGeometry(urTp.SrTM.tIIO().vIIS(), pathGeometry, (RawMatrix3x2)Matrix3x2.Identity);
					SetBounds(DirectXInterop.PlatformExtensions.ToAxRect(transformedGeometry.GetBounds()));
					SetTransform((Matrix3x2)target.JI1p().Transform);
					result = transformedGeometry;
				}
				return result;
			}

			public void Dispose()
			{
			}

			/// <summary>
			/// Empty arrays keep iImh free of null checks, and bounds start at iIuk until FImd
			/// runs.
			/// </summary>
			public Tr4g()
			{
				shapes = NoShapes;
				rects = NoRects;
				bounds = prTL.iIuk;
				transform = Matrix3x2.Identity;
			}
		}
	}
}
