using System;
using System.IO;
using System.Linq;
using Quaratia.Platform;
using global::Shared.Numerics;

namespace lvt
{
	/// <summary>
	/// Image helpers of build C: image assets made from images, conversions through an encoded
	/// stream, saving to a file, logical and physical sizes by resolution, and drawing recorded
	/// images. Build A's twin is <c>VUyP.qUy6</c>.
	/// </summary>
	public static class gvv
	{
		/// <summary>
		/// Set inside a bvC6 scope.
		/// </summary>
		public static bool uvCj;

		private static readonly double[] StandardDpis = new double[9]
		{
			96.0,
			120.0,
			144.0,
			168.0,
			192.0,
			216.0,
			240.0,
			288.0,
			336.0
		};

		/// <summary>
		/// The image re-read from its PNG encoding, as a new image that does not share the source.
		/// </summary>
		public static ox7b.IImage tvCF(object image)
		{
			return ConvertImage(image, AxImageFormat.Png);
		}

		/// <summary>
		/// The image re-read from its BMP encoding.
		/// </summary>
		public static ox7b.IImage MvCV(object image)
		{
			return ConvertImage(image, AxImageFormat.Bmp);
		}

		private static ox7b.IImage ConvertImage(object image, AxImageFormat format)
		{
			ox7b.IImage converted = null;
			Stream stream = ((ox7b.IImage)image).GetStream(format, false);
			try
			{
				converted = AppRuntime.AppHost.DebugConsole.rCxk(stream, false, true);
			}
			finally
			{
				stream?.Dispose();
			}
			return converted;
		}

		/// <summary>
		/// An image asset holding the image's PNG encoding.
		/// </summary>
		public static BmV.ImageAsset CvCf(object image)
		{
			return new BmV.ImageAsset(((ox7b.IImage)image).GetStream(AxImageFormat.Png, false), wxDc.FxDB.bJku(2594), null, true);
		}

		/// <summary>
		/// Writes the image to a new file at the path (an existing file is replaced).
		/// </summary>
		public static void MvC5(object image, object path, AxImageFormat format)
		{
			using (FileStream fileStream = new FileStream((string)path, FileMode.Create))
			{
				((ox7b.IImage)image).Save(fileStream, format, false);
				fileStream.Flush();
				fileStream.Close();
			}
		}

		/// <summary>
		/// An image asset holding the image encoded in the format (build A's uUyz); an image that
		/// can't be written in it is held as PNG. As in LvCe, only PNG and AxGfx get a name here.
		/// </summary>
		public static BmV.ImageAsset FromBitmapInFormat(object image, AxImageFormat format)
		{
			if (image == null)
			{
				return BmV.ImageAsset.Empty;
			}
			ox7b.IImage source = (ox7b.IImage)image;
			string name = "";
			if (format == AxImageFormat.Png || format == AxImageFormat.Tiff)
			{
				name = wxDc.FxDB.bJku(2594);
			}
			else if (format == AxImageFormat.AxGfx)
			{
				name = wxDc.FxDB.bJku(2618);
			}
			Stream stream;
			try
			{
				stream = source.GetStream(format, false);
			}
			catch (Exception)
			{
				stream = source.GetStream(AxImageFormat.Png, false);
				name = wxDc.FxDB.bJku(2594);
			}
			BmV.ImageAsset result = new BmV.ImageAsset(stream, name, null, true);
			result.SetResolution(source.GetScaleFactor());
			return result;
		}

		/// <summary>
		/// An image asset holding the image's own encoding; memory bitmaps (and images that can't
		/// give their own format) are held as PNG. A dpi of -1 takes the image's own resolution.
		/// </summary>
		public static BmV.ImageAsset LvCe(object image, string name = "", double dpi = -1.0, bool flag = true)
		{
			if (image == null)
			{
				return BmV.ImageAsset.Empty;
			}
			ox7b.IImage source = (ox7b.IImage)image;
			Stream stream;
			if (source.GetFormat() == AxImageFormat.MemoryBmp)
			{
				stream = source.GetStream(AxImageFormat.Png, false);
				name = wxDc.FxDB.bJku(2594);
			}
			else
			{
				try
				{
					stream = source.GetStream(source.GetFormat(), false);
					if (source.GetFormat() == AxImageFormat.AxGfx)
					{
						name = wxDc.FxDB.bJku(2618);
					}
				}
				catch (Exception)
				{
					stream = source.GetStream(AxImageFormat.Png, false);
					name = wxDc.FxDB.bJku(2594);
				}
			}
			BmV.ImageAsset result = new BmV.ImageAsset(stream, name, null, flag);
			result.SetResolution(dpi != -1.0 ? dpi : source.GetScaleFactor());
			return result;
		}

		/// <summary>
		/// Draws a recorded image at the bounds (scaled to their size) with the opacity; false for
		/// any other image, which the caller then draws itself.
		/// </summary>
		public static bool bvCY(object graphics, object content, gxqi.Qxqy bounds, double opacity = 1.0, nxAg.NxAU? color = null)
		{
			PxAo.FxAY recording = content as PxAo.FxAY;
			if (recording == null)
			{
				return false;
			}
			Ix7j.jx7C target = (Ix7j.jx7C)graphics;
			var state = target.Save();
			try
			{
				if (bounds.Location != default(global::Geometry.Vector2D))
				{
					target.BCxN(bounds.Location);
				}
				if (!double.IsNaN(opacity))
				{
					target.SetOpacity(opacity);
				}
				recording.FmeY(target, bounds.Size);
			}
			finally
			{
				target.kCyG(state);
			}
			return true;
		}

		/// <summary>
		/// Sets uvCj for the scope; the old value comes back when it is disposed.
		/// </summary>
		public static Disposables.DisposableAction bvC6()
		{
			return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(value => uvCj = value), uvCj);
		}

		/// <summary>
		/// True when the resolution lies within 0.1 of a standard screen resolution.
		/// </summary>
		public static bool MvCp(double dpi)
		{
			return StandardDpis.Any(standardDpi => NumberExtensions.IsNear(dpi, standardDpi, 0.1));
		}

		private static bool HasStandardDpi(ox7b.IImage image)
		{
			return MvCp(image.GetScaleFactor());
		}

		/// <summary>
		/// The size the image is shown at: a standard-resolution image is divided by its scale
		/// (dpi / 96, at least 1), so a 400 x 200 image at 192 dpi gives 200 x 100.
		/// </summary>
		public static global::Quaratia.SizeD kvCX(object image)
		{
			ox7b.IImage source = (ox7b.IImage)image;
			if (AppRuntime.AppHost.IsMac)
			{
				return NumberExtensions.IsNear(source.GetScaleFactor(), 144.0, 0.1) ? source.Size / 2.0 : source.Size;
			}
			return HasStandardDpi(source) ? source.Size / Math.Max(1.0, NumberExtensions.Round(source.GetScaleFactor() / 96.0, 2, MidpointRounding.AwayFromZero)) : source.Size;
		}

		/// <summary>
		/// The inverse of kvCX: a standard-resolution image is multiplied by the same scale.
		/// </summary>
		public static global::Quaratia.SizeD cvCA(object image)
		{
			ox7b.IImage source = (ox7b.IImage)image;
			if (AppRuntime.AppHost.IsMac)
			{
				return NumberExtensions.IsNear(source.GetScaleFactor(), 144.0, 0.1) ? source.Size * 2.0 : source.Size;
			}
			return HasStandardDpi(source) ? source.Size * Math.Max(1.0, NumberExtensions.Round(source.GetScaleFactor() / 96.0, 2, MidpointRounding.AwayFromZero)) : source.Size;
		}
	}
}
