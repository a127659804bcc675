/*
 * Draws strokes, fills, images, text, glows and drop shadows onto a SharpDX Direct2D
 * DeviceContext, and keeps its clip, opacity and transform state. Clip and opacity changes form a
 * stack of QxZT layers; each one is pushed as a Direct2D layer and popped in reverse order, and
 * dCyR intersects their recorded bounds to report the current clip. OCxK starts a shadow by
 * pointing deviceContext at an offscreen bitmap target owned by ShadowState. fCxo then draws the
 * shadow and the content back onto the saved outer context and restores its transform. Save and
 * kCyG capture and restore the Direct2D state block, the shadow object and the layer count. Image
 * draws chain scale, crop and color-matrix effects, and these effects are created on the outer
 * context even while a shadow target is current.
 */
using System;
using System.Collections.Generic;
using BmV;
using ColorTransforms;
using bxAi;
using bxAt;
using UxuM = global::Quaratia.SizeD;
using exQj;
using gx4U;
using gxqi;
using Ix7j;
using kxj2;
using Lg5;
using lvt;
using nxAg;
using nxqb;
using ox7b;
using OxLM;
using PM6;
using pxAF;
using Qx74;
using pUt = global::Geometry.AffineTransform;
using SxQx = global::Quaratia.RectD;
using rxAc;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using SxqS;
using ttR;
using zxA9 = global::Strokes.StrokePen;
using txLv;
using txLz;
using Uxqk;
using vxqL = global::Geometry.Vector2D;
using VxDz;
using Wgh;
using wxDc;
using y2G;
using YgM;
using Yx4Q;
using yxAb;
using Shared.Numerics;
using AxCoordinateSpace = Quaratia.Platform.Drawing.AxCoordinateSpace;
using AxStringAlignment = Quaratia.Platform.AxStringAlignment;
using AxStringTrimming = Quaratia.Platform.AxStringTrimming;
using AxWordWrapping = Quaratia.Platform.AxWordWrapping;
using BoxModel = Quaratia.Platform.BoxModel;
using CombineMode = Quaratia.Platform.Drawing.CombineMode;
using DxEvent = Quaratia.Platform.Win32.Direct2d.DxEvent;
using LineHeightOptions = Quaratia.Platform.RichTextServices.LineHeightOptions;

namespace mxL9
{
	public class QxLE : jx7C, INativeWrapper, IDisposable
	{
		/// <summary>
		/// Returns the context that draws go to. While a shadow is running, this is the offscreen
		/// shadow context and not the one given to the constructor.
		/// </summary>
		public DeviceContext XBO9()
		{
			return this.deviceContext;
		}

		private void SetDeviceContext(DeviceContext a)
		{
			this.deviceContext = a;
		}

		public LineHeightOptions oBOV()
		{
			return this.lineHeightOptions;
		}

		public void xBO2(LineHeightOptions a)
		{
			this.lineHeightOptions = a;
		}

		private void SetLayerPushed(bool a)
		{
			this.layerPushed = a;
		}

		/// <summary>
		/// When true, Dispose ends drawing on the context and disposes it. When false, the context
		/// is left for its owner.
		/// </summary>
		public bool LBON()
		{
			return this.ownsDeviceContext;
		}

		private void SetOwnsDeviceContext(bool a)
		{
			this.ownsDeviceContext = a;
		}

		public float KBOU()
		{
			return this.currentOpacity;
		}

		private void SetCurrentOpacity(float a)
		{
			this.currentOpacity = a;
		}

		/// <summary>
		/// The base transform that MBOl(false) restores. sBOZ updates it when called with c true,
		/// and UCxu treats it as page space.
		/// </summary>
		public Matrix3x2 ABOr()
		{
			return this.baseTransform;
		}

		private void SetBaseTransform(Matrix3x2 a)
		{
			this.baseTransform = a;
		}

		/// <summary>
		/// c is passed through zgc.ITqD and stored as clipRegions; when c is null, FCyP falls back
		/// to dCyR. d becomes the clip override, e sets ownership of the context, and f makes
		/// pushed layers use limited content bounds.
		/// </summary>
		public QxLE(DeviceContext a, LineHeightOptions b, IEnumerable<Qxqy> c = null, Qxqy? d = null, bool e = true, bool f = false)
		{
			txDm.oWct5B();
			List<Qxqy> regions;
			if (c == null)
			{
				regions = null;
			}
			else
			{
				regions = zgc.ITqD<Qxqy>(c);
			}
			this.clipRegions = regions;
			this.LBOj(d);
			this.deviceContext = a;
			this.SetOwnsDeviceContext(e);
			// The shadow object starts inactive; it only becomes active through HCxV, which calls
			// Configure.
			this.shadow = new QxLE.ShadowState();
			this.limitContentBounds = f;
		}

		public Qxqy? WBOA()
		{
			return this.clipOverride;
		}

		public void LBOj(Qxqy? a)
		{
			this.clipOverride = a;
		}

		/// <summary>
		/// Starts from the override, or from JBRs, which spans 130000 units from -65000. It then
		/// intersects that rectangle with each layer's recorded bounds in push order. Each layer's
		/// bounds first go through FxL2.JBRN with the transform captured at push time. Opacity-only
		/// layers keep the default bounds cBRO, so they still limit the clip to -1000..65000 on
		/// each axis.
		/// </summary>
		public Qxqy dCyR()
		{
			Qxqy? baseClip = this.WBOA();
			Qxqy clip = baseClip ?? QxLE.JBRs;
			foreach (QxLE.QxZT layer in this.clipLayers)
			{
				Qxqy bounds = layer.yBDG();
				Matrix3x2 layerTransform = layer.IBDl();
				if (!layerTransform.IsIdentity)
				{
					bounds = FxL2.JBRN(layer.IBDl(), bounds);
				}
				clip = clip.Intersection(bounds);
			}
			// The layer bounds are in the transforms that were current when each layer was pushed.
			// Mapping through the inverse of the current transform gives the result in the
			// caller's present coordinates.
			return FxL2.JBRN(Matrix3x2.Invert((Matrix3x2)this.XBO9().Transform), clip);
		}

		/// <summary>
		/// The inverse transform is computed once, when FCyP is called. Later transform changes do
		/// not alter regions that are enumerated from the result.
		/// </summary>
		public IEnumerable<Qxqy> FCyP()
		{
			if (this.clipRegions == null)
			{
				return zgc.WTqS<Qxqy>(this.dCyR());
			}
			Matrix3x2 inverseTransform = Matrix3x2.Invert((Matrix3x2)this.XBO9().Transform);
			return zgc.Select<Qxqy, Qxqy>(this.clipRegions, new igb<Qxqy, Qxqy>(x => FxL2.JBRN(inverseTransform, x)));
		}

		public double YCyD()
		{
			return 72.0;
		}

		public double yCy6()
		{
			return 72.0;
		}

		/// <summary>
		/// Interpolation mode, the jCyn/qCyt pair and NativeObject all throw NotSupportedException
		/// on this context.
		/// </summary>
		public Quaratia.Platform.Drawing.InterpolationMode rCy4()
		{
			throw new NotSupportedException();
		}

		public void PCys(Quaratia.Platform.Drawing.InterpolationMode a)
		{
			throw new NotSupportedException();
		}

		public bool sCyU()
		{
			return this.optionEnabled;
		}

		public void rCyS(bool a)
		{
			this.optionEnabled = a;
		}

		public jx7C pCy5()
		{
			return this;
		}

		public bool oCyF()
		{
			return this.opacityLocked;
		}

		public void tCyc(bool a)
		{
			this.opacityLocked = a;
		}

		public bool iCya()
		{
			return this.shadowsDisabled;
		}

		public void qCyY(bool a)
		{
			this.shadowsDisabled = a;
		}

		public double qCyi()
		{
			return this.scaleFactor;
		}

		public void CCye(double a)
		{
			this.scaleFactor = a;
		}

		public bool jCyn()
		{
			throw new NotSupportedException();
		}

		public void qCyt(bool a)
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
		/// A zero-sized area (within 1e-5) is replaced by a 2000 by 2000 square at -1000, which is
		/// what HCxV relies on when it passes default. Nothing happens after that when shadows are
		/// disabled.
		/// </summary>
		public void OCxK(Qxqy a = default)
		{
			if (NumberExtensions.IsZero(a.Height, 1E-05) || NumberExtensions.IsZero(a.Width, 1E-05))
			{
				a = new Qxqy(new vxqL(-1000.0, -1000.0), 2000.0, 2000.0);
			}
			if (this.iCya())
			{
				return;
			}
			RawMatrix3x2 transform = this.deviceContext.Transform;
			// True when M11 or M12 is near zero, which holds for unrotated transforms and
			// quarter-turn rotations. Only in that case is the pixel snapping further down
			// applied.
			bool axisAligned = NumberExtensions.IsZero(transform.M11, 1E-05f) || NumberExtensions.IsZero(transform.M12, 1E-05f);
			double scale = this.GetScale(transform);
			double inverseScale = 1.0 / scale;
			// The drawable area is limited to the caller's area intersected with the clip, after
			// Inflate widens the clip by the shadow's blur and offset.
			Qxqy area = a.Intersection(this.shadow.Inflate(this.dCyR())) + 5.0;
			Qxqy bounds = area.lWMF(false);
			// The location stays in logical units but the size is multiplied by the device scale,
			// because the offscreen bitmap is rendered at device resolution.
			bounds = new Qxqy(bounds.Location, bounds.Size * scale);
			// Scales by 1/scale about the bounds' top-left corner, before the outer transform.
			// When the composite is drawn back, each bitmap pixel lands on one device pixel.
			// Example: at scale 2, a 100x50 area gives a 200x100 bitmap, and 1/2 times 2 gives a
			// net factor of 1.
			Matrix3x2 scaling = Matrix3x2.Translation(-(float)bounds.X, -(float)bounds.Y) * Matrix3x2.Scaling((float)inverseScale, (float)inverseScale) * Matrix3x2.Translation((float)bounds.X, (float)bounds.Y);
			RawMatrix3x2 previousTransform = this.XBO9().Transform;
			this.XBO9().Transform = (RawMatrix3x2)(scaling * (Matrix3x2)previousTransform);
			this.shadow.target = this.deviceContext;
			this.shadow.bounds = bounds;
			this.shadow.scale = scale;
			// The transform from before the rescale and the snapping is saved so that fCxo can
			// restore it exactly.
			this.shadow.savedTransform = (Matrix3x2)previousTransform;
			// From here on XBO9 returns the shadow context, so all later draws go into the
			// offscreen bitmap until fCxo runs.
			this.deviceContext = new DeviceContext(this.shadow.CreateRenderTarget().NativePointer);
			if (axisAligned)
			{
				RawMatrix3x2 targetTransform = this.GetTargetContext().Transform;
				// Moves the fractional part of the outer translation into the shadow context.
				// Example: M31 = 10.3 gives offsetX = 0.3, so the outer context gets 10.0 and the
				// shadow context gains +0.3. The bitmap then lands on whole pixels while the
				// content keeps its subpixel position.
				float offsetX = targetTransform.M31 - (float)Math.Round((double)targetTransform.M31);
				float offsetY = targetTransform.M32 - (float)Math.Round((double)targetTransform.M32);
				this.OffsetTransform(this.GetTargetContext(), offsetX, offsetY);
				this.OffsetTransform(this.XBO9(), -offsetX, -offsetY);
			}
			// The new render target is opened for drawing and cleared before any content reaches
			// it.
			this.XBO9().BeginDraw();
			this.XBO9().Clear(new RawColor4?(FxL2.wBR8(NxAU.Lmoe())));
		}

		/// <summary>
		/// Subtracts b and c from the translation part, so passing negated offsets adds them.
		/// </summary>
		private void OffsetTransform(DeviceContext a, float b, float c)
		{
			RawMatrix3x2 transform = a.Transform;
			transform.M31 -= b;
			transform.M32 -= c;
			a.Transform = transform;
		}

		/// <summary>
		/// Uses |M11| when there is no M21 term; otherwise uses the square root of |determinant|.
		/// Example: scale 2 rotated 90° gives M11=0, M12=2, M21=-2, M22=0, so the determinant is 4
		/// and the scale is 2.
		/// </summary>
		private double GetScale(RawMatrix3x2 a)
		{
			if (NumberExtensions.IsZero(a.M21, 1E-05f))
			{
				return (double)Math.Abs(a.M11);
			}
			return Math.Sqrt((double)Math.Abs(a.M11 * a.M22 - a.M21 * a.M12));
		}

		public void Clear(NxAU color)
		{
			this.XBO9().Clear(new RawColor4?(FxL2.wBR8(color)));
		}

		/// <summary>
		/// EndDraw comes before Dispose because drawing was opened on this context. The context
		/// reference is cleared so that later calls fail on null.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			if (!this.LBON())
			{
				return;
			}
			this.XBO9().EndDraw();
			this.XBO9().Dispose();
			this.SetDeviceContext(null);
		}

		/// <summary>
		/// A brush that FxL2.zBRH reports as needing a transform is rejected with
		/// ArgumentException. The using blocks still dispose the brush and the stroke style when
		/// that happens.
		/// </summary>
		public void BCyE(zxA9 a, Qxqy b)
		{
			pUt? transform;
			using (Brush brush = FxL2.zBRH(a.GmNH(), this.XBO9(), out transform))
			{
				using (StrokeStyle strokeStyle = FxL2.RBR6(a))
				{
					if (transform.HasValue)
					{
						throw new ArgumentException(FxDB.bJku(562266));
					}
					this.XBO9().DrawEllipse(FxL2.xBRn(b), brush, (float)a.Width, strokeStyle);
				}
			}
		}

		public ImageColorTransform bCyl()
		{
			return this.colorAdjustment;
		}

		public void bCy1(ImageColorTransform a)
		{
			this.colorAdjustment = a;
		}

		public void yCxI(IImage a, vxqL b)
		{
			this.yCxI(a, new Qxqy(b, a.Size), 1.0);
		}

		/// <summary>
		/// Transposes a: output row i takes column i-1 of a, so a needs at least 4 rows of 5
		/// values. The fifth column becomes the M51..M54 offset row, and a[3][3] becomes M44, the
		/// alpha-to-alpha factor.
		/// </summary>
		public RawMatrix5x4 oBOJ(double[][] a)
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
		/// With a shadow running, the whole bitmap is drawn at b's location and size through the
		/// shadow source, without a scale effect. Otherwise the image is scaled from oxLm.Size
		/// times oxLm.hBaH() to b.Size.
		/// </summary>
		public void yCxI(IImage a, Qxqy b, double[][] c)
		{
			OxLm oxLm = (OxLm)a;
			using (Effect effect = this.CreateColorMatrixEffect(c))
			{
				if (this.shadow != null && this.shadow.isActive)
				{
					Bitmap bitmap;
					using (this.AcquireBitmap(oxLm, null, out bitmap))
					{
						this.DrawShadowedBitmap(bitmap, FxL2.wBR2(b.Location), b.Size, effect);
					}
					return;
				}
				float scaleX;
				float scaleY;
				using (Effect scaleEffect = this.CreateScaleEffect(b.Size, oxLm.Size * oxLm.hBaH(), out scaleX, out scaleY))
				{
					this.DrawScaledImage(oxLm, new Qxqy(vxqL.Zero, a.Size), scaleX, scaleY, FxL2.wBR2(b.Location), scaleEffect, effect);
				}
			}
		}

		public void yCxI(IImage a, Qxqy b, double c)
		{
			// When gvv.bvCY returns true, nothing more is drawn here.
			if (gvv.bvCY(this, a, b, c, null))
			{
				return;
			}
			OxLm oxLm = (OxLm)a;
			// An active color adjustment sends the draw through the color-matrix path. Opacity c
			// is written into the alpha-to-alpha entry instead of being passed to DrawBitmap.
			if (this.bCyl() != null && !this.bCyl().Im6a())
			{
				double[][] array = this.bCyl().em6R();
				array[3][3] = c;
				this.yCxI(a, b, array);
				return;
			}
			Bitmap bitmap;
			using (this.AcquireBitmap(oxLm, new UxuM?(b.Size * oxLm.nBa5()), out bitmap))
			{
				this.XBO9().DrawBitmap(bitmap, FxL2.hBRZ(b), (float)c, BitmapInterpolationMode.Linear);
			}
		}

		/// <summary>
		/// The bitmap is requested from the outer target context. The returned disposable releases
		/// it only when gBai reported it as not cached, so callers must wrap the call in using and
		/// not dispose the bitmap themselves.
		/// </summary>
		private Disposables.DisposableAction AcquireBitmap(OxLm a, UxuM? b, out Bitmap c)
		{
			bool cached;
			Bitmap bitmap = a.gBai(this.GetTargetContext(), out cached, b);
			c = bitmap;
			return new Disposables.DisposableAction(new Ogg(() =>
			{
				if (!cached && bitmap != null)
				{
					bitmap.Dispose();
				}
			}), null);
		}

		public void yCxI(IImage a, Qxqy b)
		{
			this.yCxI(a, b, 1.0);
		}

		/// <summary>
		/// The source rectangle c is mapped by oxLm.TBaa. An active color adjustment replaces any
		/// matrix given in d.
		/// </summary>
		public void yCxI(IImage a, Qxqy b, Qxqy c, double[][] d = null)
		{
			OxLm oxLm = (OxLm)a;
			Qxqy value = oxLm.TBaa(c);
			if (this.bCyl() != null && !this.bCyl().Im6a())
			{
				d = this.bCyl().em6R();
			}
			if (d != null)
			{
				this.DrawWithColorMatrix(oxLm, b, c, d);
				return;
			}
			float num;
			float num2;
			using (Effect effect = this.CreateScaleEffect(b.Size, value.Size, out num2, out num))
			{
				RawVector2 pixelOffset = QxLE.GetPixelOffset(b, value, num2, num);
				this.DrawScaledImage(oxLm, value, num2, num, pixelOffset, effect, null);
			}
		}

		/// <summary>
		/// Rounds the destination corner minus the scaled source corner. Example: destination Left
		/// 100, source Left 20 and factor 2 give 100 - 40 = 60, so the cropped part that starts at
		/// 40 in scaled space lands at 100.
		/// </summary>
		private static RawVector2 GetPixelOffset(Qxqy a, Qxqy b, float c, float d)
		{
			return new RawVector2((float)Math.Round(a.Left - b.Left * (double)c), (float)Math.Round(a.Top - b.Top * (double)d));
		}

		/// <summary>
		/// Builds the scale effect and the offset first, so the shadow branch can also place the
		/// bitmap at pixelOffset.
		/// </summary>
		private void DrawWithColorMatrix(OxLm a, Qxqy b, Qxqy c, double[][] d)
		{
			Qxqy value = a.TBaa(c);
			float num;
			float num2;
			using (Effect scaleEffect = this.CreateScaleEffect(b.Size, value.Size, out num2, out num))
			{
				RawVector2 pixelOffset = QxLE.GetPixelOffset(b, value, num2, num);
				using (Effect effect = this.CreateColorMatrixEffect(d))
				{
					if (this.shadow != null && this.shadow.isActive)
					{
						Bitmap bitmap;
						using (this.AcquireBitmap(a, null, out bitmap))
						{
							this.DrawShadowedBitmap(bitmap, pixelOffset, b.Size, effect);
						}
						return;
					}
					this.DrawScaledImage(a, value, num2, num, pixelOffset, scaleEffect, effect);
				}
			}
		}

		/// <summary>
		/// The crop rectangle is the source rectangle in scaled pixel space, adjusted by
		/// lWMF(false). The bitmap is requested at the source size only when the source covers the
		/// whole image.
		/// </summary>
		private void DrawScaledImage(OxLm a, Qxqy b, float c, float d, RawVector2 e, Effect f, Effect g)
		{
			Qxqy qxqy = new Qxqy(b.X * (double)c, b.Y * (double)d, b.Width * (double)c, b.Height * (double)d);
			qxqy = qxqy.lWMF(false);
			using (Effect cropEffect = this.CreateCropEffect(qxqy))
			{
				UxuM? size;
				if (b.Size == a.Size)
				{
					size = new UxuM?(b.Size);
				}
				else
				{
					size = null;
				}
				Bitmap bitmap;
				using (this.AcquireBitmap(a, size, out bitmap))
				{
					// The chain order is scale, then crop, then the optional color matrix. The
					// crop therefore works on already-scaled pixels, and the color matrix sees
					// only the cropped part.
					if (g != null)
					{
						this.DrawEffectChain(bitmap, e, new Effect[]
						{
							f,
							cropEffect,
							g
						});
					}
					else
					{
						this.DrawEffectChain(bitmap, e, new Effect[]
						{
							f,
							cropEffect
						});
					}
				}
			}
		}

		/// <summary>
		/// The bitmap feeds the first effect, and each later effect takes the output of the one
		/// before it. Only the last effect is drawn at b. At least one effect must be given.
		/// </summary>
		private void DrawEffectChain(Bitmap a, RawVector2 b, params Effect[] effects)
		{
			effects[0].SetInput(0, a, false);
			int num = effects.Length - 1;
			for (int i = 0; i < num; i++)
			{
				effects[i + 1].SetInputEffect(0, effects[i], true);
			}
			this.XBO9().DrawImage(effects[num], b, InterpolationMode.Linear, CompositeMode.SourceOver);
		}

		/// <summary>
		/// The effect is placed as the shadow composite's top input, fed from the shadow bitmap.
		/// The content layer therefore gets the color matrix while the shadow is still built from
		/// the unfiltered bitmap.
		/// </summary>
		private void DrawShadowedBitmap(Bitmap a, RawVector2 b, UxuM c, Effect d)
		{
			this.shadow.SetShadowSource(d);
			RawRectangleF destinationRectangle = new RawRectangleF(b.X, b.Y, b.X + (float)c.Width, b.Y + (float)c.Height);
			this.XBO9().DrawBitmap(a, destinationRectangle, 1f, BitmapInterpolationMode.Linear);
		}

		public void yCxI(IImage a, double b, double c, double d, double e)
		{
			this.yCxI(a, new Qxqy(b, c, d, e), 1.0);
		}

		/// <summary>
		/// Returns the outer context while a shadow is running, so effects and bitmaps are created
		/// for the context that draws them in the end.
		/// </summary>
		private DeviceContext GetTargetContext()
		{
			QxLE.ShadowState state = this.shadow;
			DeviceContext target = (state == null) ? null : state.target;
			if (target == null)
			{
				return this.XBO9();
			}
			return target;
		}

		/// <summary>
		/// The factors are destination size over source size. Example: 200 over 100 gives 2. The
		/// division is in double, so a zero source width gives an infinite factor. Property 2 of
		/// the 2D affine transform effect is its matrix.
		/// </summary>
		private Effect CreateScaleEffect(UxuM a, UxuM b, out float c, out float d)
		{
			Effect effect = new Effect(this.GetTargetContext(), Effect.AffineTransform2D);
			c = (float)(a.Width / b.Width);
			d = (float)(a.Height / b.Height);
			RawMatrix3x2 value = new RawMatrix3x2(c, 0f, 0f, d, 0f, 0f);
			effect.SetValue(2, value);
			return effect;
		}

		private Effect CreateColorMatrixEffect(double[][] a)
		{
			Effect effect = new Effect(this.GetTargetContext(), Effect.ColorMatrix);
			effect.SetValue(0, this.oBOJ(a));
			return effect;
		}

		private Effect CreateCropEffect(Qxqy a)
		{
			Effect effect = new Effect(this.GetTargetContext(), Effect.Crop);
			effect.SetValue(0, FxL2.hBRZ(a));
			return effect;
		}

		/// <summary>
		/// Fills the paths with the glow color into an offscreen target of a's size, then dilates
		/// the result by 2c and blurs it. The output is drawn onto the current context at a's
		/// location. Example: c = 3 and BlurRadius = 8 give a dilation of 6 and a deviation of 2.
		/// </summary>
		public void nCx9(Qxqy a, List<PathData> b, double c, uxqN d)
		{
			MxAy mxAy = new MxAy(d.Color);
			QxLE.GlowRenderer glow = new QxLE.GlowRenderer();
			glow.SetSizes(c, d.BlurRadius);
			glow.target = this.XBO9();
			glow.bounds = a;
			DeviceContext deviceContext2 = new DeviceContext(glow.CreateRenderTarget().NativePointer);
			using (FxL2.iBxK(deviceContext2))
			{
				deviceContext2.Clear(new RawColor4?(FxL2.wBR8(NxAU.Lmoe())));
				using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(RxLi.TBJr().GetFactory()))
				{
					pUt? transform;
					using (Brush brush = FxL2.zBRH(mxAy, deviceContext2, out transform))
					{
						if (!transform.HasValue)
						{
							// The direct branch fills with FillMode.Alternate, so areas that
							// overlap an odd number of times are the only ones filled.
							FxL2.kBRp(pathGeometry, b, null, true, null, FillMode.Alternate);
							deviceContext2.FillGeometry(pathGeometry, brush);
						}
						else
						{
							this.FillTransformed(transform.Value, b, brush);
						}
					}
				}
				// The blurred output is drawn onto glow.target before the glow's resources are
				// disposed.
				glow.Draw();
			}
			glow.Dispose();
		}

		/// <summary>
		/// Brushes that need a transform are not supported for lines and raise
		/// NotSupportedException.
		/// </summary>
		public void oCyy(zxA9 a, vxqL b, vxqL c)
		{
			pUt? transform;
			using (Brush brush = FxL2.zBRH(a.GmNH(), this.XBO9(), out transform))
			{
				using (StrokeStyle strokeStyle = FxL2.RBR6(a))
				{
					if (transform.HasValue)
					{
						throw new NotSupportedException();
					}
					this.DrawLineCore(a, b, c, brush, strokeStyle);
				}
			}
		}

		private void DrawLineCore(zxA9 a, vxqL b, vxqL c, Brush d, StrokeStyle e)
		{
			vxqL a2;
			vxqL b2;
			// The end points are moved by PathData.GetLineFromBorderWidth according to the pen
			// width before drawing.
			PathData.GetLineFromBorderWidth(b, c, a.Width, out a2, out b2);
			this.XBO9().DrawLine(FxL2.wBR2(a2), FxL2.wBR2(b2), d, (float)a.Width, e);
		}

		public void oCyy(zxA9 a, double b, double c, double d, double e)
		{
			this.oCyy(a, new vxqL(b, c), new vxqL(d, e));
		}

		public void ICyx(zxA9 a, vxqL[] b)
		{
			// With fewer than two points no line can be formed, so nothing is drawn and no brush
			// is created.
			if (b.Length < 2)
			{
				return;
			}
			pUt? transform;
			using (Brush brush = FxL2.zBRH(a.GmNH(), this.XBO9(), out transform))
			{
				if (transform.HasValue)
				{
					throw new NotSupportedException();
				}
				IEnumerable<RawVector2> points = zgc.Select<vxqL, RawVector2>(b, new igb<vxqL, RawVector2>(point => FxL2.wBR2(point)));
				this.DrawPolyline(a, points, brush);
			}
		}

		public void gBOk(zxA9 a, NxAU b, List<PathData> c)
		{
		}

		/// <summary>
		/// The figure is hollow and left open, so the stroke does not return to the first point.
		/// </summary>
		private void DrawPolyline(zxA9 a, IEnumerable<RawVector2> b, Brush c)
		{
			List<RawVector2> list = zgc.ITqD<RawVector2>(b);
			using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(RxLi.TBJr().GetFactory()))
			{
				using (GeometrySink geometrySink = pathGeometry.Open())
				{
					using (StrokeStyle strokeStyle = FxL2.RBR6(a))
					{
						geometrySink.BeginFigure(list[0], FigureBegin.Hollow);
						geometrySink.AddLines(zgc.vTqL<RawVector2>(zgc.fTqz<RawVector2>(list, 1)));
						geometrySink.EndFigure(FigureEnd.Open);
						geometrySink.Close();
						geometrySink.Dispose();
						this.XBO9().DrawGeometry(pathGeometry, c, (float)a.Width, strokeStyle);
					}
				}
			}
		}

		/// <summary>
		/// Applies the brush transform to the context. The returned matrix must be restored
		/// afterwards. b carries the transform without translation, combined with the inverse of
		/// a.OffsetX/oTJ3 scaling, for geometry building.
		/// </summary>
		private RawMatrix3x2 PushTransform(pUt a, out pUt b)
		{
			// The returned transform is what hCyh and FillTransformed assign back after drawing.
			RawMatrix3x2 result = this.XBO9().Transform;
			// The brush transform is placed before the current one (row-vector order), so it acts
			// in the caller's local units.
			this.XBO9().Transform = (RawMatrix3x2)(FxL2.aBRU(a) * (Matrix3x2)this.XBO9().Transform);
			pUt withoutOffset = a;
			withoutOffset.SetOffsetX(0.0);
			withoutOffset.SetOffsetY(0.0);
			pUt scaling = pUt.Translation(a.OffsetX(), a.OffsetY());
			b = withoutOffset * scaling.Invert();
			return result;
		}

		/// <summary>
		/// Builds the geometry unfilled with the Winding rule. A transformed brush is handled by
		/// pushing its transform, building the geometry with the adjusted matrix and then restoring
		/// the context transform.
		/// </summary>
		public void hCyh(zxA9 a, List<PathData> b)
		{
			using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(RxLi.TBJr().GetFactory()))
			{
				pUt? transform;
				using (Brush brush = FxL2.zBRH(a.GmNH(), this.XBO9(), out transform))
				{
					using (StrokeStyle strokeStyle = FxL2.RBR6(a))
					{
						if (!transform.HasValue)
						{
							FxL2.kBRp(pathGeometry, b, null, false, null, FillMode.Winding);
							this.XBO9().DrawGeometry(pathGeometry, brush, (float)a.Width, strokeStyle);
						}
						else
						{
							pUt adjusted;
							RawMatrix3x2 saved = this.PushTransform(transform.Value, out adjusted);
							FxL2.kBRp(pathGeometry, b, null, false, new pUt?(adjusted), FillMode.Winding);
							this.XBO9().DrawGeometry(pathGeometry, brush, (float)a.Width, strokeStyle);
							this.XBO9().Transform = saved;
						}
					}
				}
			}
		}

		public void tCyd(zxA9 a, PathData b)
		{
			this.hCyh(a, zgc.WTqS<PathData>(b));
		}

		public void JCyH(zxA9 a, Qxqy b)
		{
			this.DrawRectangleOutline(a, FxL2.hBRZ(b));
		}

		/// <summary>
		/// Strokes through the path route and not DrawRectangle, so a pen whose brush needs a
		/// transform goes through hCyh's transformed branch.
		/// </summary>
		private void DrawRectangleOutline(zxA9 a, RawRectangleF b)
		{
			PathData fxAB = new PathData((SxQx?)null, BoxModel.BorderBox);
			fxAB.VmNu(new SxQx(a.Width));
			fxAB.AddRectangle((IPointQuad)FxL2.jBR7(b));
			fxAB.ClosePath();
			this.tCyd(a, fxAB);
		}

		/// <summary>
		/// x, y, width and height become left, top, right and bottom. Example: (10, 20, 30, 40)
		/// gives a rectangle from (10, 20) to (40, 60).
		/// </summary>
		public void JCyH(zxA9 a, double b, double c, double d, double e)
		{
			this.DrawRectangleOutline(a, new RawRectangleF((float)b, (float)c, (float)(b + d), (float)(c + e)));
		}

		public void JCyH(zxA9 a, int b, int c, int d, int e)
		{
			this.DrawRectangleOutline(a, new RawRectangleF((float)b, (float)c, (float)(b + d), (float)(c + e)));
		}

		public void fCxL(string a, gxAJ b, GxAR c, Qxqy d)
		{
			this.fCxL(a, b, c, d, VxAv.Default);
		}

		public void fCxL(string a, gxAJ b, GxAR c, Qxqy d, VxAv e)
		{
			// A non-positive width, or untrimmed text with near alignment, gets a width of 10000
			// so that the layout does not constrain the line.
			if (d.Width <= 0.0 || (e.Trimming == AxStringTrimming.None && e.HorizontalAlignment == AxStringAlignment.Near))
			{
				d.Width = 10000.0;
			}
			bool flag = e.Trimming != AxStringTrimming.None;
			int n;
			// The wrapping value is 1 when FxL2.VBxg accepts the trimming. Otherwise it is 2 or 0,
			// depending on Sxj9.hBsC.
			if (!FxL2.VBxg(e.Trimming))
			{
				if (Sxj9.hBsC)
				{
					n = 2;
				}
				else
				{
					n = 0;
				}
			}
			else
			{
				n = 1;
			}
			AxWordWrapping axWordWrapping = (AxWordWrapping)n;
			Cx4X layout = new Cx4X(new f28(a, b, c.Color, e.HorizontalAlignment, axWordWrapping, e.Trimming), this.oBOV());
			layout.TCSv(this, d, e.VerticalAlignment, flag, e.Trimming);
		}

		/// <summary>
		/// Pops only the layers that were pushed on the shadow context, stopping at the first layer
		/// from another context. These must be popped before EndDraw, because PopLayer runs on the
		/// context that pushed them.
		/// </summary>
		public void fCxo()
		{
			while (zgc.PTqx<QxLE.QxZT>(this.clipLayers))
			{
				if (zgc.QTqp<QxLE.QxZT>(this.clipLayers).GBD9 != this.deviceContext)
				{
					break;
				}
				this.PopClipLayer();
			}
			// The composite is drawn while the outer transform still has the 1/scale factor from
			// OCxK, and only afterwards is the saved transform restored.
			this.shadow.Draw();
			this.deviceContext.EndDraw();
			this.deviceContext = this.shadow.target;
			this.XBO9().Transform = (RawMatrix3x2)this.shadow.savedTransform;
			this.shadow.Dispose();
			this.shadow.isActive = false;
		}

		/// <summary>
		/// Brushes that need a transform are rejected with ArgumentException for ellipse fills.
		/// </summary>
		public void uCyb(GxAR a, Qxqy b)
		{
			pUt? transform;
			using (Brush brush = FxL2.zBRH(a, this.XBO9(), out transform))
			{
				if (transform.HasValue)
				{
					throw new ArgumentException(FxDB.bJku(562342));
				}
				this.XBO9().FillEllipse(FxL2.xBRn(b), brush);
			}
		}

		/// <summary>
		/// Fills with the Winding rule. A transformed brush is handled by FillTransformed, which
		/// pushes the brush transform and restores it afterwards.
		/// </summary>
		public void tCyO(GxAR a, List<PathData> b)
		{
			using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(RxLi.TBJr().GetFactory()))
			{
				pUt? transform;
				using (Brush brush = FxL2.zBRH(a, this.XBO9(), out transform))
				{
					if (!transform.HasValue)
					{
						FxL2.kBRp(pathGeometry, b, null, true, null, FillMode.Winding);
						this.XBO9().FillGeometry(pathGeometry, brush);
					}
					else
					{
						this.FillTransformed(transform.Value, b, brush);
					}
				}
			}
		}

		public void gCy3(GxAR a, PathData b)
		{
			this.tCyO(a, zgc.WTqS<PathData>(b));
		}

		public void tCym(GxAR a, Qxqy b)
		{
			pUt? transform;
			using (Brush brush = FxL2.zBRH(a, this.XBO9(), out transform))
			{
				// A transformed brush cannot use FillRectangle here, so the four corners become a
				// path that goes through FillTransformed.
				if (transform.HasValue)
				{
					PathData item = PathData.FromPoints(new vxqL[]
					{
						b.wChI(),
						b.dCh9(),
						b.QChL(),
						b.LChf()
					});
					this.FillTransformed(transform.Value, zgc.WTqS<PathData>(item), brush);
				}
				else
				{
					this.XBO9().FillRectangle(FxL2.hBRZ(b), brush);
				}
			}
		}

		/// <summary>
		/// Fills each rectangle separately with the same brush, so overlaps are painted once per
		/// rectangle.
		/// </summary>
		public void zCy8(GxAR a, params Qxqy[] rects)
		{
			for (int i = 0; i < rects.Length; i++)
			{
				this.tCym(a, rects[i]);
			}
		}

		private void FillTransformed(pUt a, IEnumerable<PathData> b, Brush c)
		{
			pUt adjusted;
			RawMatrix3x2 transform = this.PushTransform(a, out adjusted);
			using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(RxLi.TBJr().GetFactory()))
			{
				FxL2.kBRp(pathGeometry, b, null, true, new pUt?(adjusted), FillMode.Winding);
				this.XBO9().FillGeometry(pathGeometry, c);
			}
			this.XBO9().Transform = transform;
		}

		public void tCym(GxAR a, double b, double c, double d, double e)
		{
			this.tCym(a, new Qxqy(b, c, d, e));
		}

		public void tCym(GxAR a, int b, int c, int d, int e)
		{
			this.tCym(a, new Qxqy((double)b, (double)c, (double)d, (double)e));
		}

		/// <summary>
		/// An empty rectangle starts from default. Left and top move out by the blur radius and the
		/// size grows by three times that radius. A negative offset moves the origin by twice the
		/// offset. Example: (0,0,100,50) with blur 4 and offset (-3,2) gives X -10, width 115, Y -4
		/// and height 64.
		/// </summary>
		public Qxqy ACxj(Qxqy a, uxqN b)
		{
			Qxqy qxqy = a;
			if (qxqy.IsEmpty(false))
			{
				qxqy = default(Qxqy);
			}
			qxqy.X -= b.BlurRadius;
			qxqy.Y -= b.BlurRadius;
			qxqy.Width += 3.0 * b.BlurRadius;
			qxqy.Height += 3.0 * b.BlurRadius;
			if (b.OffsetX < 0.0)
			{
				qxqy.X += 2.0 * b.OffsetX;
				qxqy.Width -= b.OffsetX;
			}
			else
			{
				qxqy.Width += b.OffsetX;
			}
			if (b.OffsetY < 0.0)
			{
				qxqy.Y += 2.0 * b.OffsetY;
				qxqy.Height -= b.OffsetY;
			}
			else
			{
				qxqy.Height += b.OffsetY;
			}
			return qxqy;
		}

		/// <summary>
		/// Measures with a black, near-aligned, wrapping, untrimmed layout of maximum width c, and
		/// returns the size from ECSA.
		/// </summary>
		public UxuM XCxp(string a, gxAJ b, double c = 65000.0, bool d = true)
		{
			Cx4X layout = new Cx4X(new f28(a, b, NxAU.Black, AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None), this.oBOV());
			return layout.ECSA(c, true).Size;
		}

		/// <summary>
		/// Any running shadow is finished first, so its content reaches the outer context before
		/// the state block is restored.
		/// </summary>
		public void kCyG(Nx7L a)
		{
			if (this.shadow.isActive)
			{
				this.fCxo();
			}
			QxLE.SavedState state = (QxLE.SavedState)a;
			this.XBO9().RestoreDrawingState(state.stateBlock);
			this.shadow = state.shadow;
			// A restored shadow that is still marked active is started again with a new offscreen
			// target at its recorded bounds.
			if (this.shadow.isActive)
			{
				this.OCxK(this.shadow.bounds);
			}
			// The block is disposed here, so each saved state can be restored only once.
			state.stateBlock.Dispose();
			// Pops layers until the count matches the one recorded by Save. Layers pushed before
			// Save stay in place.
			while (this.clipLayers.Count > state.PBb8())
			{
				this.PopClipLayer();
			}
		}

		/// <summary>
		/// The state keeps a reference to the current ShadowState object, not a copy.
		/// </summary>
		public Nx7L Save()
		{
			DrawingStateBlock drawingStateBlock = new DrawingStateBlock(RxLi.TBJr().GetFactory());
			this.XBO9().SaveDrawingState(drawingStateBlock);
			QxLE.SavedState state = new QxLE.SavedState();
			state.stateBlock = drawingStateBlock;
			state.YBbd(this.clipLayers.Count);
			state.shadow = this.shadow;
			return state;
		}

		/// <summary>
		/// Fills a bitmap target of a's size with NxAU.rmdG(), using a 10000 square that covers any
		/// size up to that. The rectangle a is then filled with that bitmap as a brush.
		/// </summary>
		public void JBOG(Qxqy a, CombineMode b)
		{
			Size2F size = new Size2F((float)a.Size.Width, (float)a.Size.Height);
			using (BitmapRenderTarget bitmapRenderTarget = new BitmapRenderTarget(this.XBO9(), CompatibleRenderTargetOptions.None, size))
			{
				using (FxL2.iBxK(bitmapRenderTarget))
				{
					pUt? transform;
					using (Brush brush = FxL2.zBRH(new MxAy(NxAU.rmdG()), bitmapRenderTarget, out transform))
					{
						bitmapRenderTarget.FillRectangle(new RawRectangleF(0f, 0f, 10000f, 10000f), brush);
					}
				}
				using (BitmapBrush bitmapBrush = new BitmapBrush(this.XBO9(), bitmapRenderTarget.Bitmap))
				{
					PathData item = new PathData((IPointQuad)a);
					item.ClosePath();
					using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(RxLi.TBJr().GetFactory()))
					{
						FxL2.kBRp(pathGeometry, zgc.WTqS<PathData>(item), null, true, null, FillMode.Winding);
						this.XBO9().FillGeometry(pathGeometry, bitmapBrush);
					}
				}
			}
		}

		/// <summary>
		/// Starts a shadow on the default area and configures it with offset (3,4) and blur 5. It
		/// then draws a 3-unit outline of a.WWyQ() - 50 and finishes the shadow. HCxV gets e false,
		/// so it does not start a second shadow.
		/// </summary>
		public void nBOE(Qxqy a)
		{
			this.OCxK(default(Qxqy));
			this.HCxV(3.0, 4.0, 5.0, NxAU.omds(), false);
			Qxqy rect = a.WWyQ() - 50.0;
			zxA9 pen = new zxA9(new MxAy(NxAU.rmdG()));
			pUt? transform;
			using (Brush brush = FxL2.zBRH(pen.GmNH(), this.XBO9(), out transform))
			{
				using (StrokeStyle strokeStyle = FxL2.RBR6(pen))
				{
					this.XBO9().DrawRectangle(FxL2.hBRZ(rect), brush, 3f, strokeStyle);
				}
			}
			this.fCxo();
		}

		/// <summary>
		/// Locked opacity, or a value within 1e-5 of the current one, pushes nothing. Otherwise
		/// each call pushes an opacity layer that mCxC or kCyG must pop.
		/// </summary>
		public void SetOpacity(double a)
		{
			if (this.oCyF())
			{
				return;
			}
			if (NumberExtensions.IsNear(a, (double)this.KBOU(), 1E-05))
			{
				return;
			}
			QxLE.QxZT item = new QxLE.QxZT
			{
				Opacity = new float?((float)a)
			};
			this.PushClipLayer(item, true);
			this.SetCurrentOpacity((float)a);
		}

		/// <summary>
		/// A running shadow is finished before the new parameters apply, because the old shadow
		/// bitmap uses the old offset and blur.
		/// </summary>
		public void HCxV(double a, double b, double c, NxAU d, bool e = false)
		{
			if (this.iCya())
			{
				return;
			}
			if (this.shadow.isActive)
			{
				this.fCxo();
			}
			this.shadow.Configure(a, b, c, d);
			// The shadow is only started here when e is true; otherwise it starts at the caller's
			// own OCxK call.
			if (!(this.shadow.isActive && e))
			{
				return;
			}
			Qxqy clip = this.dCyR();
			if (!clip.LWyC() && clip.Height < 2000.0 && clip.Width < 2000.0)
			{
				// For a clip under 2000 on both sides, the area is the clip grown by a margin.
				// Example: offsets 3 and 4 with blur 5 give 100 + 4 + 10 = 114. Larger clips use
				// default, which OCxK turns into the 2000 square.
				double margin = 100.0 + Math.Max(a, b) + c * 2.0;
				this.OCxK(this.dCyR() + margin);
				return;
			}
			this.OCxK(default(Qxqy));
		}

		void jx7C.jCyk()
		{
			this.MBOl(false);
		}

		/// <summary>
		/// With a true the context gets the identity transform; otherwise it gets the base
		/// transform.
		/// </summary>
		public void MBOl(bool a = false)
		{
			this.XBO9().Transform = (RawMatrix3x2)(a ? Matrix3x2.Identity : this.ABOr());
		}

		/// <summary>
		/// Converts the points in place and leaves them unchanged when both spaces are equal. Page
		/// from default applies the base transform and then the inverse of the current one. Every
		/// other pair applies the current transform and then the inverse base.
		/// </summary>
		public void UCxu(AxCoordinateSpace a, AxCoordinateSpace b, vxqL[] c)
		{
			if (a == b)
			{
				return;
			}
			Matrix3x2 current = (Matrix3x2)this.XBO9().Transform;
			if (b == AxCoordinateSpace.Page && a == default(AxCoordinateSpace))
			{
				Matrix3x2 invert = Matrix3x2.Invert(current);
				for (int i = 0; i < c.Length; i++)
				{
					c[i] = FxL2.bBRS(invert, FxL2.bBRS(this.ABOr(), c[i]));
				}
				return;
			}
			Matrix3x2 inverseBase = Matrix3x2.Invert(this.ABOr());
			for (int j = 0; j < c.Length; j++)
			{
				c[j] = FxL2.bBRS(inverseBase, FxL2.bBRS(current, c[j]));
			}
		}

		/// <summary>
		/// The translation is placed before the current transform, so it moves in current local
		/// units. A zero translation on both axes is skipped.
		/// </summary>
		public void BCxN(double a, double b)
		{
			if (NumberExtensions.IsZero(a, 1E-05) && NumberExtensions.IsZero(b, 1E-05))
			{
				return;
			}
			this.XBO9().Transform = (RawMatrix3x2)(Matrix3x2.Translation((float)a, (float)b) * (Matrix3x2)this.XBO9().Transform);
		}

		public void BCxN(vxqL a)
		{
			this.BCxN(a.X, a.Y);
		}

		public void MCyz(double a)
		{
			// Converts degrees to radians and places the rotation before the current transform, so
			// it turns about the local origin.
			this.XBO9().Transform = (RawMatrix3x2)(Matrix3x2.Rotation((float)NumberExtensions.ToRadians(a)) * (Matrix3x2)this.XBO9().Transform);
		}

		void jx7C.LCxJ(double a, double b)
		{
			this.sBOZ(a, b, false);
		}

		/// <summary>
		/// A unit scale on both axes is skipped. With c true, the scaled transform also becomes the
		/// base, so MBOl(false) returns to it.
		/// </summary>
		public void sBOZ(double a, double b, bool c = false)
		{
			if (NumberExtensions.IsOne(a, 1E-05) && NumberExtensions.IsOne(b, 1E-05))
			{
				return;
			}
			Matrix3x2 scaling = Matrix3x2.Scaling((float)a, (float)b);
			if (!c)
			{
				this.XBO9().Transform = (RawMatrix3x2)(scaling * (Matrix3x2)this.XBO9().Transform);
				return;
			}
			DeviceContext deviceContext = this.XBO9();
			RawMatrix3x2 rawMatrix3x = (RawMatrix3x2)(scaling * (Matrix3x2)this.XBO9().Transform);
			RawMatrix3x2 source = rawMatrix3x;
			deviceContext.Transform = rawMatrix3x;
			this.SetBaseTransform((Matrix3x2)source);
		}

		public void YCxZ(IPointQuad a, IPointQuad b)
		{
			// The clip is pushed with c false, so it uses FillMode.Alternate. Areas covered by
			// both figures count twice and fall outside the mask.
			this.UCx7((IEnumerable<PathData>)PathData.FromTwoRectangles(a, b), CombineMode.Replace, false);
		}

		/// <summary>
		/// c chooses Winding when true and Alternate when false.
		/// </summary>
		public void UCx7(IEnumerable<PathData> a, CombineMode b, bool c)
		{
			QxLE qxLE = this;
			QxLE.QxZT qxZT = new QxLE.QxZT();
			qxZT.fBDR(zgc.vTqL<PathData>(a));
			qxZT.Combine = b;
			qxLE.PushClipLayer(qxZT, c);
		}

		public void ABOC(IEnumerable<Qxqy> a, CombineMode b)
		{
			QxLE qxLE = this;
			QxLE.QxZT qxZT = new QxLE.QxZT();
			qxZT.kBDi(zgc.vTqL<Qxqy>(a));
			qxZT.Combine = b;
			qxLE.PushClipLayer(qxZT, true);
		}

		public void UCx7(Qxqy a, CombineMode b)
		{
			QxLE qxLE = this;
			QxLE.QxZT item = new QxLE.QxZT();
			item.kBDi(new Qxqy[]
			{
				a
			});
			item.Combine = b;
			qxLE.PushClipLayer(item, true);
		}

		/// <summary>
		/// Each layer records the context it was pushed on, which lets fCxo pop only the layers
		/// that belong to the shadow context.
		/// </summary>
		private void PushClipLayer(QxLE.QxZT a, bool b = true)
		{
			zgc.bTq6<QxLE.QxZT>(this.clipLayers, a);
			a.GBD9 = this.XBO9();
			FillMode fillMode = b ? FillMode.Winding : FillMode.Alternate;
			using (Mx4A.hBiI(DxEvent.PushLayer, null))
			{
				// lBD4 returns null for layers without paths or rects, and a null GeometricMask
				// leaves the layer unmasked.
				using (SharpDX.Direct2D1.Geometry geometry = a.lBD4(this, fillMode))
				{
					float num = 1f;
					float? opacity = a.Opacity;
					if (opacity.HasValue)
					{
						opacity = a.Opacity;
						// Direct2D multiplies nested layer opacities, so the layer gets new over
						// current. Example: a current 0.5 and a target 0.25 give 0.5, and the
						// effective result is 0.25.
						num = opacity.Value / this.KBOU();
						opacity = a.Opacity;
						this.SetCurrentOpacity(opacity.Value);
					}
					RawRectangleF contentBounds;
					if (!this.limitContentBounds)
					{
						contentBounds = (RawRectangleF)SharpDX.RectangleF.Infinite;
					}
					else
					{
						contentBounds = FxL2.hBRZ(new Qxqy(RMZ.GMrN(), RMZ.iMrz()));
					}
					// The mask transform is identity because the geometry is in the caller's local
					// units and Direct2D applies the current transform to it.
					LayerParameters layerParameters = new LayerParameters
					{
						ContentBounds = contentBounds,
						GeometricMask = geometry,
						MaskTransform = (RawMatrix3x2)Matrix3x2.Identity,
						Opacity = num
					};
					this.XBO9().PushLayer(ref layerParameters, null);
				}
				this.SetLayerPushed(true);
			}
		}

		public void UCx7(PathData a, CombineMode b)
		{
			QxLE qxLE = this;
			QxLE.QxZT item = new QxLE.QxZT();
			item.fBDR(new PathData[]
			{
				a
			});
			item.Combine = b;
			qxLE.PushClipLayer(item, true);
		}

		public void mCxC()
		{
			this.PopClipLayer();
		}

		/// <summary>
		/// Each pop must match a push on the same context. Afterwards the current opacity is the
		/// top remaining layer's opacity when it has one, otherwise 1.
		/// </summary>
		private void PopClipLayer()
		{
			QxLE.QxZT qxZT = zgc.dTqr<QxLE.QxZT>(this.clipLayers);
			float num = 1f;
			if (zgc.PTqx<QxLE.QxZT>(this.clipLayers))
			{
				float? opacity = zgc.QTqp<QxLE.QxZT>(this.clipLayers).Opacity;
				if (opacity.HasValue)
				{
					num = opacity.Value;
				}
			}
			this.SetCurrentOpacity(num);
			this.XBO9().PopLayer();
			qxZT.Dispose();
		}

		public void bCxf(ImageAsset a, Qxqy b, bool c)
		{
			a.Draw(this, b, 1.0, c);
		}

		/// <summary>
		/// The bitmap is drawn at the local origin at its own size and disposed afterwards unless
		/// vBak reported it as cached.
		/// </summary>
		public void hBO7(IImage a, UxuM b)
		{
			bool cached;
			Bitmap bitmap = ((OxLm)a).vBak(this.XBO9(), b, out cached);
			this.XBO9().DrawBitmap(bitmap, 1f, BitmapInterpolationMode.Linear);
			if (!cached)
			{
				bitmap.Dispose();
			}
		}

		public void jBOo(IImage a, Qxqy b)
		{
			this.LBO8(a, b, new Qxqy(0.0, 0.0, b.Size));
		}

		/// <summary>
		/// The bitmap comes from bBag for region b and is stretched into c.
		/// </summary>
		public void LBO8(IImage a, Qxqy b, Qxqy c)
		{
			Bitmap bitmap = ((OxLm)a).bBag(this.XBO9(), b);
			this.XBO9().DrawBitmap(bitmap, FxL2.hBRZ(c), 1f, BitmapInterpolationMode.Linear);
		}

		/// <summary>
		/// The destination size is the bounding rectangle that SxqM.YWyU gives for the image
		/// rectangle and b, placed at the origin.
		/// </summary>
		public void KBOd(IImage a, double b)
		{
			Bitmap bitmap = ((OxLm)a).eBaP(this.XBO9(), b);
			Qxqy qxqy = SxqM.YWyU(new Qxqy(vxqL.Zero, a.Size), b).BoundingRect;
			this.XBO9().DrawBitmap(bitmap, FxL2.hBRZ(new Qxqy(0.0, 0.0, qxqy.Width, qxqy.Height)), 1f, BitmapInterpolationMode.Linear);
		}

		static QxLE()
		{
			txDm.oWct5B();
			QxLE.JBRs = (Qxqy)(-65000.0, -65000.0, 130000.0, 130000.0);
			QxLE.cBRO = new Qxqy(-1000.0, -1000.0, 66000.0, 66000.0);
		}

		private DeviceContext deviceContext;

		private LineHeightOptions lineHeightOptions;

		private bool layerPushed;

		private bool ownsDeviceContext;

		private float currentOpacity = 1f;

		/// <summary>
		/// Regions from the constructor, kept in device space. FCyP maps them back through the
		/// inverse of the current transform.
		/// </summary>
		private List<Qxqy> clipRegions;

		private Matrix3x2 baseTransform = Matrix3x2.Identity;

		/// <summary>
		/// The clip that dCyR starts from when no override is set.
		/// </summary>
		public static readonly Qxqy JBRs;

		private bool limitContentBounds;

		private Qxqy? clipOverride;

		private bool optionEnabled;

		private bool opacityLocked;

		private bool shadowsDisabled;

		private double scaleFactor = 1.0;

		private ImageColorTransform colorAdjustment;

		/// <summary>
		/// The bounds that each new QxZT starts with. Layers with geometry replace them when lBD4
		/// runs.
		/// </summary>
		public static Qxqy cBRO;

		private QxLE.ShadowState shadow;

		/// <summary>
		/// The layers in push order; the last entry is the top layer.
		/// </summary>
		private List<QxLE.QxZT> clipLayers = new List<QxLE.QxZT>();

		/// <summary>
		/// One pushed layer. It holds optional paths, rectangles and opacity, the context it was
		/// pushed on, and the bounds and transform recorded when its mask geometry was built.
		/// </summary>
		public class QxZT : IDisposable
		{
			public PathData[] GBDO()
			{
				return this.paths;
			}

			public void fBDR(PathData[] a)
			{
				this.paths = a;
			}

			public Qxqy[] KBDa()
			{
				return this.rects;
			}

			public void kBDi(Qxqy[] a)
			{
				this.rects = a;
			}

			public CombineMode Combine
			{
				get
				{
					return this.combine;
				}
				set
				{
					this.combine = value;
				}
			}

			public float? Opacity
			{
				get
				{
					return this.opacity;
				}
				set
				{
					this.opacity = value;
				}
			}

			public bool yBDK()
			{
				if (this.GBDO().Length != 0)
				{
					return true;
				}
				return this.KBDa().Length != 0;
			}

			public Qxqy yBDG()
			{
				return this.bounds;
			}

			private void SetBounds(Qxqy a)
			{
				this.bounds = a;
			}

			public Matrix3x2 IBDl()
			{
				return this.transform;
			}

			private void SetTransform(Matrix3x2 a)
			{
				this.transform = a;
			}

			/// <summary>
			/// Returns null when the layer has no shapes. Otherwise it builds one filled geometry
			/// from the paths and rectangles, and records its bounds and the context's current
			/// transform for dCyR.
			/// </summary>
			public SharpDX.Direct2D1.Geometry lBD4(QxLE a, FillMode b)
			{
				if (!this.yBDK())
				{
					return null;
				}
				using (SharpDX.Direct2D1.PathGeometry pathGeometry = new SharpDX.Direct2D1.PathGeometry(RxLi.TBJr().GetFactory()))
				{
					FxL2.kBRp(pathGeometry, this.GBDO(), this.KBDa(), true, null, b);
					TransformedGeometry result = new TransformedGeometry(RxLi.TBJr().GetFactory(), pathGeometry, (RawMatrix3x2)Matrix3x2.Identity);
					this.SetBounds(FxL2.jBR7(result.GetBounds()));
					this.SetTransform((Matrix3x2)a.XBO9().Transform);
					return result;
				}
			}

			public void Dispose()
			{
			}

			/// <summary>
			/// Starts with the shared empty arrays, so yBDK stays false until paths or rects are
			/// set.
			/// </summary>
			public QxZT()
			{
				txDm.oWct5B();
				this.paths = QxLE.QxZT.EmptyPaths;
				this.rects = QxLE.QxZT.EmptyRects;
				this.bounds = QxLE.cBRO;
				this.transform = Matrix3x2.Identity;
			}

			static QxZT()
			{
				txDm.oWct5B();
				QxLE.QxZT.EmptyPaths = new PathData[0];
				QxLE.QxZT.EmptyRects = new Qxqy[0];
			}

			private static readonly PathData[] EmptyPaths;

			private static readonly Qxqy[] EmptyRects;

			private PathData[] paths;

			private Qxqy[] rects;

			private CombineMode combine;

			private float? opacity;

			public DeviceContext GBD9;

			private Qxqy bounds;

			private Matrix3x2 transform;
		}

		/// <summary>
		/// Renders a filled shape offscreen, then dilates and blurs it into a glow. The resources
		/// are created by CreateRenderTarget and released by Dispose.
		/// </summary>
		private class GlowRenderer : IDisposable
		{
			internal void SetSizes(double a, double b)
			{
				// Dilation is twice a, and the blur deviation is the square root of half b.
				// Example: a = 2 and b = 18 give 4 and 3.
				this.dilateSize = a * 2.0;
				this.blurDeviation = Math.Sqrt(b * 0.5);
			}

			internal RenderTarget CreateRenderTarget()
			{
				this.dilateEffect = this.CreateDilateEffect();
				this.renderTarget = new BitmapRenderTarget(this.target, CompatibleRenderTargetOptions.None, FxL2.aBRG(this.bounds.Size));
				Bitmap output = this.renderTarget.Bitmap;
				try
				{
					// The dilate effect reads the render target's bitmap and the blur effect reads
					// the dilate output. Drawing into the target therefore changes what Draw
					// outputs.
					this.dilateEffect.SetInput(0, output, false);
					this.blurEffect = this.CreateBlurEffect();
					using (Image dilated = this.dilateEffect.Output)
					{
						this.blurEffect.SetInput(0, dilated, false);
					}
				}
				finally
				{
					if (output != null)
					{
						output.Dispose();
					}
				}
				// Shifts by -bounds, so shapes given in caller coordinates land in the bitmap
				// starting at its origin. Example: bounds X 50 puts a point at 60 on bitmap column
				// 10.
				this.renderTarget.Transform = (RawMatrix3x2)((Matrix3x2)this.renderTarget.Transform * Matrix3x2.Translation(-(float)this.bounds.X, -(float)this.bounds.Y));
				return this.renderTarget;
			}

			internal void Draw()
			{
				// Drawing at the bounds' location undoes the shift made in CreateRenderTarget.
				this.target.DrawImage(this.blurEffect, FxL2.wBR2(this.bounds.Location), InterpolationMode.Linear, CompositeMode.SourceOver);
			}

			public void Dispose()
			{
				this.dilateEffect.Dispose();
				this.dilateEffect = null;
				this.blurEffect.Dispose();
				this.blurEffect = null;
				this.renderTarget.Bitmap.Dispose();
				this.renderTarget.Dispose();
				this.renderTarget = null;
			}

			private Effect CreateDilateEffect()
			{
				Effect effect = new Effect(this.target, Effect.Morphology);
				// Properties 1 and 2 are the morphology width and height. The cast to uint
				// truncates, so 2.6 becomes 2.
				effect.SetValue(1, (uint)this.dilateSize);
				effect.SetValue(2, (uint)this.dilateSize);
				effect.SetEnumValue<MorphologyMode>(0, MorphologyMode.Dilate);
				return effect;
			}

			private Effect CreateBlurEffect()
			{
				Effect effect = new Effect(this.target, Effect.GaussianBlur);
				effect.SetValue(0, (float)this.blurDeviation);
				return effect;
			}

			private Effect dilateEffect;

			private Effect blurEffect;

			private BitmapRenderTarget renderTarget;

			internal DeviceContext target;

			internal Qxqy bounds;

			private double dilateSize;

			private double blurDeviation;
		}

		/// <summary>
		/// The object returned by Save. It holds the Direct2D state block, the layer count at save
		/// time and the shadow object.
		/// </summary>
		private class SavedState : Nx7L, INativeWrapper
		{
			public int PBb8()
			{
				return this.layerCount;
			}

			public void YBbd(int a)
			{
				this.layerCount = a;
			}

			public object NativeObject
			{
				get
				{
					return this.stateBlock;
				}
			}

			internal DrawingStateBlock stateBlock;

			private int layerCount;

			internal QxLE.ShadowState shadow;
		}

		/// <summary>
		/// Holds the shadow parameters and the offscreen graph. The shadow comes from the bitmap,
		/// is moved by the offset and is composited under the bitmap. Configure marks it active,
		/// OCxK builds the graph and fCxo draws and releases it.
		/// </summary>
		private class ShadowState : IDisposable
		{
			internal void Configure(double a, double b, double c, NxAU d)
			{
				this.offsetX = a;
				this.offsetY = b;
				this.blurRadius = c;
				this.color = d;
				this.isActive = true;
			}

			internal RenderTarget CreateRenderTarget()
			{
				this.shadowEffect = this.CreateShadowEffect();
				// bounds.Size is already multiplied by the device scale here. One pixel is added
				// so that rounding does not cut the last row or column.
				this.renderTarget = new BitmapRenderTarget(this.target, CompatibleRenderTargetOptions.None, new Size2F?(FxL2.aBRG(this.bounds.Size + 1.0)), null, new PixelFormat?(new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied)));
				if (!NumberExtensions.IsOne(this.scale, 1E-05))
				{
					this.renderTarget.Transform = (RawMatrix3x2)((Matrix3x2)this.renderTarget.Transform * Matrix3x2.Scaling((float)this.scale));
				}
				Bitmap bitmap = this.renderTarget.Bitmap;
				try
				{
					this.shadowEffect.SetInput(0, bitmap, false);
					this.offsetEffect = this.CreateOffsetEffect();
					// Composite input 0 is the offset shadow and input 1 is the content bitmap, so
					// the content is drawn over its own shadow.
					this.offsetEffect.SetInputEffect(0, this.shadowEffect, false);
					this.compositeEffect = new Effect(this.target, Effect.Composite);
					this.compositeEffect.SetInputEffect(0, this.offsetEffect, true);
					this.compositeEffect.SetInput(1, bitmap, false);
				}
				finally
				{
					if (bitmap != null)
					{
						bitmap.Dispose();
					}
				}
				// Maps a point p to (p - bounds) * scale, so the area's top-left corner becomes
				// bitmap pixel (0,0) at device resolution.
				this.renderTarget.Transform = (RawMatrix3x2)((Matrix3x2)this.renderTarget.Transform * Matrix3x2.Translation(-(float)(this.bounds.X * this.scale), -(float)(this.bounds.Y * this.scale)));
				return this.renderTarget;
			}

			internal void SetShadowSource(Effect a)
			{
				Bitmap bitmap = this.renderTarget.Bitmap;
				try
				{
					a.SetInput(0, bitmap, false);
					this.compositeEffect.SetInputEffect(1, a, false);
				}
				finally
				{
					if (bitmap != null)
					{
						bitmap.Dispose();
					}
				}
			}

			internal void Draw()
			{
				this.target.DrawImage(this.compositeEffect, FxL2.wBR2(this.bounds.Location), InterpolationMode.Linear, CompositeMode.SourceOver);
			}

			/// <summary>
			/// When inactive, rWyH is used. When active, a is grown by the blur radius and shifted
			/// against the offset. Both cases are combined with a through dxQC.Em6r.
			/// </summary>
			internal Qxqy Inflate(Qxqy a)
			{
				Qxqy qxqy;
				if (!this.isActive)
				{
					qxqy = Qxqy.rWyH;
				}
				else
				{
					qxqy = a + this.blurRadius + new vxqL(-this.offsetX, -this.offsetY);
				}
				return dxQC.Em6r(a, qxqy, true);
			}

			public void Dispose()
			{
				this.shadowEffect.Dispose();
				this.shadowEffect = null;
				this.offsetEffect.Dispose();
				this.offsetEffect = null;
				this.compositeEffect.Dispose();
				this.compositeEffect = null;
				this.renderTarget.Bitmap.Dispose();
				this.renderTarget.Dispose();
				this.renderTarget = null;
			}

			private Effect CreateShadowEffect()
			{
				Effect effect = new Effect(this.target, Effect.Shadow);
				effect.SetValue(1, FxL2.wBR8(this.color));
				// Property 0 is the blur standard deviation and property 1 the color. The
				// deviation is half the blur radius at device scale; example: blur 5 at scale 2
				// gives 5.
				effect.SetValue(0, (float)(this.blurRadius * this.scale) * 0.5f);
				return effect;
			}

			private Effect CreateOffsetEffect()
			{
				Effect effect = new Effect(this.target, Effect.AffineTransform2D);
				// The offset is multiplied by the scale because the bitmap is in device pixels.
				// Example: offset 3 at scale 2 moves the shadow 6 pixels.
				effect.SetValue(2, (RawMatrix3x2)Matrix3x2.Translation((float)(this.offsetX * this.scale), (float)(this.offsetY * this.scale)));
				return effect;
			}

			private Effect shadowEffect;

			private Effect offsetEffect;

			private Effect compositeEffect;

			private BitmapRenderTarget renderTarget;

			internal DeviceContext target;

			/// <summary>
			/// The location is in logical units and the size is in device pixels, as set by OCxK.
			/// </summary>
			internal Qxqy bounds;

			private double offsetX;

			private double offsetY;

			private double blurRadius;

			private NxAU color;

			internal bool isActive;

			internal double scale;

			/// <summary>
			/// The outer transform from before OCxK changed it; fCxo puts it back.
			/// </summary>
			internal Matrix3x2 savedTransform;
		}
	}
}
