using System.Collections.Generic;
using System.Linq;
using lxqe;
using Quaratia.Platform;
using rxAc;
using Shared.Numerics;

namespace jxqo
{
	/// <summary>
	/// Draw half of yxqY: the fill, the image or inner-shadow layer (through its cache) and the
	/// strokes. Build C's twin of Effects.Draw. It waits on pWss (Effects.RenderFill), which
	/// build C's tree cannot hold yet: its image tiling (DrawImageFill) is not written and
	/// Ix7j.jx7C has no inner-shadow draw.
	/// </summary>
	public partial class yxqY
	{
		/// <summary>
		/// Holds at most 50 rendered layers. An evicted entry's image is disposed, so a cached
		/// image must not be used after eviction.
		/// </summary>
		private static readonly Rln.bl0<Lxuh.GridImageStyle, Axu4.UxuL> fillCache = new Rln.bl0<Lxuh.GridImageStyle, Axu4.UxuL>(50, new Hg3.agl<Lxuh.GridImageStyle, Axu4.UxuL>((key, entry) => entry.Image.Dispose()), false);

		/// <summary>
		/// Expects iCh4 to have run first, since the stroke lists are made there. Plain fills are
		/// painted straight onto the canvas; images and inner shadows go through a layer that
		/// can be cached.
		/// </summary>
		public void vWsv(IxqF.nxqJ context, global::Strokes.StrokePen strokeStyle, BmV.ImageAsset image, SxqS.SxqM clip = null, bool skipFill = false, bool useCache = false)
		{
			Ix7j.jx7C canvas = context.mWvT;
			if (YAzB.Any() && !skipFill)
			{
				PathData figure = new PathData(null, BoxModel.BorderBox);
				figure.BoxModel = kWms;
				figure.AddItems(YAzB, true);
				Uxqk.uxqN innerShadow = zWmJ.Placement;
				if (image.IsEmpty() && !innerShadow.On)
				{
					canvas.gCy3(zWmJ.Image.MCx1((nxqb.IPointQuad)UWsD(), true), figure);
				}
				else
				{
					gxqi.Qxqy? clipRect = context.MWvs;
					gxqi.Qxqy visible = clipRect.HasValue ? clipRect.GetValueOrDefault() : canvas.dCyR();
					double scale;
					gxqi.Qxqy target = QWsW(visible, UWsD(), context.iWvv, out scale);
					// The key copies the effect and adds the image hash, the offset of the rendered
					// part within the fill, and the zoom, so a cropped or zoomed render is never
					// served to another view.
					Lxuh.GridImageStyle cacheKey = new Lxuh.GridImageStyle(zWmJ);
					cacheKey.iWB6(image.GetHash());
					cacheKey.Alignment = target - UWsD().Location;
					cacheKey.Opacity = context.iWvv;
					if (target.Size.IsEmpty())
					{
						return;
					}
					// nWv0 bypasses a cache hit, but the fresh image still replaces the entry when
					// caching is on.
					Axu4.UxuL cached = useCache ? fillCache[cacheKey] : null;
					if (cached != null && !context.nWv0)
					{
						canvas.yCxI(cached.Image, target);
					}
					else
					{
						ox7b.IImage bitmap = pWss(canvas, image, context.pWvm, UWsD(), target, scale, new List<PathData> { figure }, cacheKey, innerShadow.On, InnerShadowPaths);
						if (useCache)
						{
							Axu4.UxuL entry = new Axu4.UxuL();
							entry.Image = bitmap;
							entry.FWBc(UWsD());
							fillCache[cacheKey] = entry;
						}
					}
				}
			}
			if (!gWsp.Any() && !lWsr.Any())
			{
				return;
			}
			if (strokeStyle.xmN9())
			{
				return;
			}
			// Borders whose width is not an even whole number (1, 3, 1.5) get a half-unit offset,
			// except on lines. The caller's offset is restored at the end.
			bool isLine = Type == Shape.HorizontalLine || Type == Shape.VerticalLine;
			bool halfPixel = !NumberExtensions.IsZero(BorderWidth % 2.0, 1E-05) && !isLine;
			double previousOffset = strokeStyle.DashOffset;
			if (halfPixel)
			{
				strokeStyle.DashOffset = 0.5;
			}
			List<PathData> openFigures = gWsp.Select(segments => PathData.FromItems(BorderWidth, false, segments)).ToList();
			List<PathData> closedFigures = lWsr.Select(segments => PathData.FromItems(BorderWidth, true, segments)).ToList();
			// In clipping mode the closed strokes describe border areas, such as an outer loop
			// plus a reversed inner loop, so they are filled with the stroke brush rather than
			// stroked.
			if (WCh6() || isLine)
			{
				if (closedFigures.Any())
				{
					canvas.tCyO(strokeStyle.Brush, closedFigures);
				}
			}
			else
			{
				// A very high miter limit keeps sharp corners mitred instead of bevelled.
				strokeStyle.MiterLimit = 10000.0;
				if (closedFigures.Any())
				{
					canvas.hCyh(strokeStyle, closedFigures);
				}
			}
			StrokeFigures(canvas, strokeStyle, clip, UWsD(), openFigures);
			if (halfPixel)
			{
				strokeStyle.DashOffset = previousOffset;
			}
		}

		/// <summary>
		/// The clip, when given, is pushed and left on the canvas.
		/// </summary>
		private static void StrokeFigures(Ix7j.jx7C canvas, global::Strokes.StrokePen strokeStyle, SxqS.SxqM clip, gxqi.Qxqy bounds, List<PathData> figures)
		{
			if (figures.Any())
			{
				if (clip != null)
				{
					canvas.YCxZ(clip, (nxqb.IPointQuad)bounds);
				}
				canvas.hCyh(strokeStyle, figures);
			}
		}

		/// <summary>
		/// Called after vWsv with the shape's inner shadow: build C's twin of Effects.PrepareInnerShadow
		/// (linestyler.RenderShadow, build B's copy). With the shadow on, fill segments and some
		/// outline, the twins close the outline loops in place and build the shadow paths of the
		/// closed and open runs clipped to the shadow bounds, then drop those paths and draw nothing
		/// on the canvas (the shadow itself is drawn by vWsv's layer through InnerShadowPaths), so
		/// only the closing of the outline loops (CWsX) is kept here.
		/// </summary>
		public void VApP(Ix7j.jx7C canvas, Uxqk.uxqN shadow)
		{
			if (!shadow.On || !YAzB.Any())
			{
				return;
			}
			if (!CWsX.Any() && !iWsA.Any())
			{
				return;
			}
			if (CWsX.Any())
			{
				qxug.jxuU.fWqH(ref CWsX);
			}
		}

		/// <summary>
		/// Reads shadowLoop, which BWvZ sets only when the inner shadow is on. The loop is closed
		/// and turned into one zero-width path.
		/// </summary>
		private List<PathData> InnerShadowPaths()
		{
			List<List<mxqK>> loops = new List<List<mxqK>> { shadowLoop };
			qxug.jxuU.fWqH(ref loops);
			List<mxqK> loop = loops.First();
			return new List<PathData> { PathData.FromItems(0.0, true, loop.Select(segment => segment.HCxc()).ToList()) };
		}
	}
}
