/*
 * Creates, loads and transforms bitmap images. Each transform allocates a target bitmap through
 * QFND, gets a drawing object for it, draws the source into it with one operation, disposes the
 * drawing object in a finally block, and returns the bitmap. A zero or negative result size
 * returns null, except in YFN4, which returns the input image. LFNk loads a file either through a
 * format conversion or as a thumbnail.
 */
using System;
using System.IO;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using B12G;
using dLvA;
using aqHG = global::Quaratia.Platform.Win32.Direct2d.AxImage;
using EAkj;
using FA45;
using KABK;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using oM1j;
using pA5n = global::Geometry.Rect;
using qqFq;
using SharpDX.Direct2D1;
using SOWk;
using UAky;
using Wqyb;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace SqLT
{
	public class tqLH : SAkI
	{
		public static bool fqLi;
		private bool initialized;

		public tqLH()
		{
			DLvO.MTTr();
			initialized = true;
		}

		public xAkT HFN7(xAkT image, Size2D size, bool flag = true)
		{
			size = size.Ceiling();
			if (size.Width <= 0.0 || size.Height <= 0.0)
			{
				return null;
			}
			PAk1 graphics;
			// The bitmap is returned even when drawing fails partway. The finally block only
			// guarantees that the drawing object is released.
			xAkT target = QFND(size, LineHeightOptions.Default, out graphics, false, true);
			try
			{
				((CqFM)graphics).zqFW(image, size);
			}
			finally
			{
				graphics.Dispose();
			}
			return target;
		}

		public xAkT YqLj(xAkT image, Size2D size)
		{
			size = size.Ceiling();
			// The target is the image's own size, but this check still matters: it keeps the
			// ratios computed below from dividing by zero.
			if (size.Width <= 0.0 || size.Height <= 0.0)
			{
				return null;
			}
			PAk1 graphics;
			xAkT target = QFND(image.Size, LineHeightOptions.Default, out graphics, false, true);
			try
			{
				// The ratios are source size over requested size. For a 200x100 image with size
				// 100x50, both ratios are 2.
				graphics.DFg6(image.Width / size.Width, image.Height / size.Height);
				((CqFM)graphics).zqFW(image, size);
			}
			finally
			{
				graphics.Dispose();
			}
			return target;
		}

		public xAkT QFND(Size2D size, LineHeightOptions options, out PAk1 graphics, bool flagA = false, bool flagB = true)
		{
			aqHG bitmap = new aqHG(size, (DeviceContext)null);
			// The bitmap is created without a device context. The drawing object handed back
			// through graphics comes from the bitmap itself.
			graphics = bitmap.GetRenderedTextImage(options);
			return bitmap;
		}

		public xAkT zFNC(Stream stream, bool flagA = false, bool flagB = true)
		{
			return new aqHG(stream, flagA);
		}

		public PAk1 OFNR(xAkT image, LineHeightOptions options, dAPE adorner = default, bool flagA = false, bool flagB = true)
		{
			// The cast throws unless the image was created as an aqHG, for example by QFND or
			// zFNC.
			return ((aqHG)image).GetRenderedTextImage(options);
		}

		public PAk1 wFN6(LineHeightOptions options)
		{
			return new fM1T(options);
		}

		public void AFN3()
		{
		}

		public xAkT LFNk(string path, Size2D size)
		{
			if (FileHelpers.FileUtils.Extension(path).ToLower() == ELQe.ULf1(2606))
			{
				// The file is copied into memory and rewound to position 0, because CopyTo leaves
				// the stream at its end and the converter reads from the current position.
				MemoryStream buffer = new MemoryStream();
				using (FileStream file = File.OpenRead(path))
				{
					file.CopyTo(buffer);
				}
				buffer.Seek(0L, SeekOrigin.Begin);
				Stream converted = C123.O127().eL2h(buffer, AxImageFormat.Svg, size, AxImageFormat.Png);
				return C123.D1px().zFNC(converted, false, true);
			}
			// Width and height are truncated to int for the thumbnail request.
			return Wqyj.Jqy3(path, (int)size.Width, (int)size.Height, Quaratia.Platform.Win32.WinApi.ThumbnailOptions.None);
		}

		public xAkT uFNP(CacheableImageSource shape, pA5n bounds)
		{
			Size2D size = bounds.Size.Ceiling();
			if (size.Width <= 0.0 || size.Height <= 0.0)
			{
				return null;
			}
			PAk1 graphics;
			xAkT target = QFND(size, LineHeightOptions.Default, out graphics, false, true);
			try
			{
				((CqFM)graphics).vqFX(shape.GetImage(), bounds);
			}
			finally
			{
				graphics.Dispose();
			}
			return target;
		}

		public xAkT QFN5(CacheableImageSource shape, double angle)
		{
			Size2D size = shape.Size.Ceiling();
			if (size.Width <= 0.0 || size.Height <= 0.0)
			{
				return null;
			}
			// The target is sized to the bounding rectangle of the rotated source, so the corners
			// are not cut off.
			pA5n bounds = EA4P.JA8x(new pA5n(dAPE.Zero, size), angle).BoundingRect;
			PAk1 graphics;
			xAkT target = QFND(bounds.Size, LineHeightOptions.Default, out graphics, false, true);
			try
			{
				((CqFM)graphics).WqFS(shape.GetImage(), angle);
			}
			finally
			{
				graphics.Dispose();
			}
			return target;
		}

		public xAkT YFN4(xAkT image, pA5n region)
		{
			Size2D size = image.Size.GMcI();
			pA5n area = region.zA5k();
			Size2D areaSize = area.Size;
			if (areaSize.Width <= 0.0 || areaSize.Height <= 0.0)
			{
				return image;
			}
			PAk1 graphics;
			xAkT target = QFND(size, LineHeightOptions.Default, out graphics, false, true);
			try
			{
				// If the area covers the whole image, the new bitmap is returned without anything
				// drawn on it. Otherwise it is filled, and then four strips around the area are
				// copied from the image, so the area keeps the fill. For a 100x80 image with area
				// (20,10,50,40), the strips are left (0,0,20,80), top (20,0,50,10), right
				// (70,0,30,80) and bottom (20,50,50,30).
				if (size.Width > 0.0 && size.Height > 0.0 && (areaSize.Height != image.Height || areaSize.Width != image.Width))
				{
					CqFM canvas = (CqFM)graphics;
					pA5n left = new pA5n(0.0, 0.0, area.Left, image.Height);
					pA5n top = new pA5n(area.Left, 0.0, area.Width, area.Top);
					pA5n right = new pA5n(area.Right, 0.0, image.Width - area.Right, image.Height);
					pA5n bottom = new pA5n(area.Left, area.Bottom, area.Width, image.Height - area.Bottom);
					fABu fill = fABu.QAY8();
					canvas.aFg7(fill.pABp(), 0.0, 0.0, size.Width, size.Height);
					DrawRegion(canvas, image, left);
					DrawRegion(canvas, image, top);
					DrawRegion(canvas, image, right);
					DrawRegion(canvas, image, bottom);
				}
			}
			finally
			{
				graphics.Dispose();
			}
			return target;
		}

		private static void DrawRegion(CqFM canvas, xAkT image, pA5n rect)
		{
			// A strip is empty when the area touches that edge, and is then skipped.
			if (rect.Width <= 0.0 || rect.Height <= 0.0)
			{
				return;
			}
			canvas.lqFZ(image, rect, rect);
		}
	}
}
