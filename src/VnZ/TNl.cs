/*
 * Shows an ImageAsset's picture on a popup button, drawn through a rectangle clip at the button's
 * size, and falls back to the image given to the constructor when the asset has none. Setting the
 * asset through fLj redraws at once via NQ8. Rendered pictures are kept in a static LRU cache of
 * 50 entries that every instance shares, keyed by the asset's GetKey() and the draw size.
 */
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using BrbP;
using DrxM;
using irxv;
using lrbk;
using nWe;
using ShapeGeometry;
using xrnm;
using Yl3;

namespace vNz
{
	public class TNl : qNj.WNw
	{
		private readonly Jrb4 defaultImage;

		private static Caching.Lru.LruCache<CacheKey, Jrb4> imageCache;

		private ImageAsset source;

		[System.Runtime.CompilerServices.SpecialName]
		private Jrb4 GetDefaultImage()
		{
			return defaultImage;
		}

		public TNl(Jrb4 image, TWr popup, ControlSize controlSize = ControlSize.RegularWide, ControlContext controlContext = ControlContext.Panel, string toolTip = "", bool isPrePress = false)
			: base(image, popup, controlSize, controlContext, toolTip, isPrePress)
		{
			defaultImage = image;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public ImageAsset jLr()
		{
			return source;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void fLj(ImageAsset value)
		{
			source = value;
			NQ8();
		}

		/// <summary>
		/// Expects a source already set through fLj, since jLr() is read without a null check. The
		/// cache is consulted before the no-image branch, so a miss with no image still creates a
		/// bitmap, and the finally block disposes it after the default image is shown.
		/// </summary>
		public void NQ8()
		{
			ImageAsset current = jLr();
			bool hasImage = current.GetImage() != null;
			fYdw(hasImage ? ControlSize.Regular : ControlSize.Mini);
			ToolTip = ((!hasImage) ? DfF.nf1.i2JE(fraD.xraI.qESJ(31894)) : DfF.nf1.i2JE(fraD.xraI.qESJ(31916)));
			wrnp size = hasImage ? WYdq() : GetDefaultImage().Size;
			CacheKey key = default(CacheKey);
			key.Hash = jLr().GetKey();
			key.Size = size;
			Jrb4 image = imageCache[key];
			if (image == null)
			{
				FrbA graphics;
				Jrb4 bitmap = B7o.O78.oqyr().dFWL(size, LineHeightOptions.Default, out graphics, false, true);
				try
				{
					uYkm(false);
					if (!hasImage)
					{
						Size = GetDefaultImage().Size;
						Image = GetDefaultImage();
						graphics.Dispose();
						WYUT(false, false);
						return;
					}
					prxs bounds = new prxs(0.0, 0.0, size);
					ShapeGeometry.ShapePath clip = ShapeGeometry.ShapePath.Rectangle(bounds, 2.0, null, BoxModel.BorderBox, Position.All);
					using (lrVk.hrVA.vnvb(graphics, default(srxh), double.NaN, double.NaN))
					{
						graphics.gFQB(clip, CombineMode.Replace);
						wrnp imageSize = jLr().GetImage().Size;
						// The picture is scaled to cover the button bounds and centred, so the
						// overflow is cut evenly by the clip.
						prxs imageBounds = imageSize.ocI5(bounds, Position.Center);
						graphics.YFQM(jLr().GetImage(), imageBounds);
					}
					graphics.Dispose();
					// Graphics is disposed before the bitmap is turned into the cached image; the
					// bitmap itself is always disposed in finally, so only the Hq9J result is
					// kept.
					image = U75.t7F.Hq9J(bitmap);
					imageCache[key] = image;
				}
				finally
				{
					if (bitmap != null)
					{
						bitmap.Dispose();
					}
				}
			}
			Image = null;
			Image = image;
			WYUT(false, false);
		}

		static TNl()
		{
			imageCache = new Caching.Lru.LruCache<CacheKey, Jrb4>(50, null, false);
		}

		private struct CacheKey
		{
			private string hash;

			private wrnp size;

			public string Hash
			{
				get { return hash; }
				set { hash = value; }
			}

			public wrnp Size
			{
				get { return size; }
				set { size = value; }
			}
		}
	}
}
