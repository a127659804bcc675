/*
 * Paints the view's background layers from two event handlers. lcUU clears to the color from ecUM,
 * shades the margins outside the adaptive view through TcUO, then tiles a cached dot image or a
 * cached grid image, and runs ocUv when jcBD holds; under YcbB() it stops after the shading. EcUq
 * instead dims the four strips around the content bounds. Both tile images are built on first use
 * from the viewport size and Zoom and kept in jcif and BciQ.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using B12G;
using COnD;
using EAkj;
using eAZd;
using eVaz;
using f1JK;
using gAlY;
using gUig;
using HyA8;
using KABK;
using Size2D = global::Geometry.Size2D;
using lyUF;
using pAZ3;
using Alignment;
using pA5n = global::Geometry.Rect;
using qyUr;
using Utilities.Numerics;
using uABq;
using VMcZ;
using VOPp;
using VUyP;
using WUWq;
using xAkA;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace Lc1K;

public partial class Mc1u : GridDefinition
{
	private bool ncF4()
	{
		// Dots are drawn only when TcbS() holds and Zoom is at least 0.45.
		return TcbS() && Zoom >= 0.45;
	}

	/// <summary>
	/// The dot pattern takes priority over the grid whenever ncF4() holds.
	/// </summary>
	private void lcUU(object sender, i1Ju e)
	{
		PAk1 graphics = e.a1Jl();
		graphics.Clear(ecUM());
		TcUO(graphics, true);
		if (YcbB())
		{
			return;
		}
		pcUx(graphics);
		if (ncF4())
		{
			IcUj(graphics);
		}
		else if (ShowGrid)
		{
			xcUH(graphics);
		}
		if (!jcBD)
		{
			return;
		}
		using (vcOf(graphics, setMatrix: true))
		{
			ocUv(graphics);
		}
	}

	/// <summary>
	/// With fullCanvas true the top strip is never filled, the left only when centered with no
	/// adaptive height, the right only with no height; with false the top is filled, the left when
	/// there is a height or the layout is not centered, the right only with a height.
	/// </summary>
	private void TcUO(PAk1 graphics, bool fullCanvas)
	{
		if (Diagram == null || !ShowAdaptiveGuides || Xcbt() || TcbS())
		{
			return;
		}
		using (vcOf(graphics, setMatrix: true))
		{
			Size2D viewSize = hcUA();
			double viewWidth = viewSize.Width;
			bool hasHeight = viewSize.Height > 0.0;
			fABu shade = ((!(VcUu() > 0.8)) ? fABu.wAB5(704643071) : fABu.wAB5(419430400));
			BrushBase brush = shade.pABp();
			pA5n visible = ycT3();
			tAkO state = null;
			// Under YcbB() the transform is rescaled by Dc31 / Zoom and shifted, so the visible
			// rectangle is recomputed in that space; the saved state is restored at the end.
			if (YcbB())
			{
				state = graphics.Save();
				graphics.DFg6(Dc31 / Zoom, Dc31 / Zoom);
				graphics.jFgP(-Nc3O / Dc31 + visible.Location * Zoom / Dc31);
				visible = new pA5n(Nc3O / Dc31, (visible * Zoom / Dc31).Size);
			}
			// The top strip's height is kept even when it is not filled, so the side strips start
			// below it; e.g. visible.Y = -50 with height 600 gives side strips from Y 0 with
			// height 550.
			double topHeight = 0.0;
			if (visible.Y < 0.0)
			{
				pA5n topArea = new pA5n(visible.X, visible.Y, visible.Width, 0.0 - visible.Y);
				topHeight = topArea.Height;
				if (!fullCanvas)
				{
					graphics.aFg7(brush, topArea);
				}
			}
			bool centered = Diagram.TLCn().AAyS().Value == LayoutAlignment.Center;
			bool shadeLeft = (fullCanvas ? (centered && !hasHeight) : (hasHeight || !centered));
			if (shadeLeft && visible.X < 0.0)
			{
				pA5n leftArea = new pA5n(visible.X, visible.Y + topHeight, 0.0 - visible.X, visible.Height - topHeight);
				graphics.aFg7(brush, leftArea);
			}
			bool shadeRight = (fullCanvas ? (!hasHeight) : hasHeight);
			if (shadeRight && viewWidth > 0.0 && visible.Right > viewWidth)
			{
				pA5n rightArea = new pA5n(viewWidth, visible.Y + topHeight, visible.Right - viewWidth, visible.Height - topHeight);
				graphics.aFg7(brush, rightArea);
			}
			if (YcbB() && state != null)
			{
				graphics.XFg0(state);
			}
		}
	}

	/// <summary>
	/// Returns Size2D.Zero unless the client's fLer() is an IyUx; otherwise the diagram's QyUL
	/// size, replaced by the current adaptive view's width and height when one exists and syAx()
	/// holds.
	/// </summary>
	public Size2D hcUA()
	{
		if (!(Client.fLer() is IyUx))
		{
			return Size2D.Zero;
		}
		Size2D size = ((Diagram != null) ? QyUL.jyU9(Diagram).Size : Size2D.Zero);
		eOn7 currentAdaptiveView = Client.hLn7().CurrentAdaptiveView;
		if (currentAdaptiveView != null && QyUL.jyU9(Diagram).syAx())
		{
			size.Width = currentAdaptiveView.Width;
			size.Height = currentAdaptiveView.Height;
		}
		return size;
	}

	/// <summary>
	/// Falls back to fABu.jAt1() when background styles are off, there is no diagram, or the
	/// background is transparent; a page reads its background through zyAp(), and under Rc92() the
	/// saturation is adjusted.
	/// </summary>
	private fABu ecUM()
	{
		if (TcbS())
		{
			return yUir.zUBD().aUcL();
		}
		if (!ShowBackgroundStyles || Diagram == null)
		{
			return fABu.jAt1();
		}
		lyA4 page = Diagram as lyA4;
		qAlB background = ((page != null) ? page.zyAp().pLCv() : Diagram.pLCv());
		if (background.IsTransparent)
		{
			return fABu.jAt1();
		}
		return Rc92() ? background.Color.tAYx(oOP2.ColorSaturation(Diagram.TIRU())) : background.Color;
	}

	private void EcUq(object sender, i1Ju e)
	{
		ucUL(e.a1Jl());
	}

	/// <summary>
	/// Under YcbB() the translation is applied before the scale, the reverse of the order in TcUO.
	/// </summary>
	private void ucUL(PAk1 graphics)
	{
		if (bcbK() || !zcja())
		{
			return;
		}
		tAkO state = null;
		if (YcbB())
		{
			state = graphics.Save();
			dAPE offset = -Nc3O;
			pA5n visible = ycT3();
			graphics.jFgP(offset + visible.Location * Zoom);
			graphics.DFg6(Dc31 / Zoom, Dc31 / Zoom);
		}
		pA5n contentBounds = hcUX(true);
		FcUF(graphics, contentBounds);
		if (YcbB() && state != null)
		{
			graphics.XFg0(state);
		}
	}

	/// <summary>
	/// nc9D() is read again for each strip so each starts from an unmodified rectangle; sizes are
	/// clamped at zero, so content reaching past an edge leaves that strip empty. Example: nc9D =
	/// (0,0,1000,800) and bounds (100,200,600,300) give top (0,0,1000,200), bottom
	/// (0,500,1000,300), left (0,200,100,300) and right (700,200,300,300).
	/// </summary>
	private void FcUF(PAk1 graphics, pA5n bounds)
	{
		pA5n topArea = nc9D();
		topArea.Height = Math.Max(0.0, bounds.Top - topArea.Top);
		pA5n bottomArea = nc9D();
		bottomArea.Y = Math.Min(bottomArea.Bottom, bounds.Bottom);
		pA5n fullArea = nc9D();
		bottomArea.Height = Math.Max(0.0, fullArea.Bottom - bounds.Bottom);
		pA5n leftArea = new pA5n(topArea.X, topArea.Bottom, Math.Max(0.0, bounds.X - topArea.X), bounds.Height);
		fullArea = nc9D();
		pA5n rightArea = new pA5n(bounds.Right, topArea.Bottom, Math.Max(0.0, fullArea.Right - bounds.Right), bounds.Height);
		fABu shade = ((!(VcUu() > 0.8)) ? fABu.xAd7() : fABu.LAda());
		BrushBase brush = shade.pABp();
		graphics.aFg7(brush, topArea);
		graphics.aFg7(brush, bottomArea);
		graphics.aFg7(brush, leftArea);
		graphics.aFg7(brush, rightArea);
	}

	public void AcUs()
	{
		WcU2();
	}

	/// <summary>
	/// Returns the same graphics unless Rc92() holds.
	/// </summary>
	private PAk1 ucU9(PAk1 graphics)
	{
		if (Rc92())
		{
			return XMcX.zMcS(graphics, Diagram.TIRU(), true);
		}
		return graphics;
	}

	/// <summary>
	/// BciQ is built on the first call even if the viewport then proves empty.
	/// </summary>
	private void xcUH(PAk1 graphics)
	{
		if (BciQ == null)
		{
			gcUB();
		}
		pA5n extents = Host.ViewportBounds;
		if (extents.IsEmpty(includeEmptyGroups: false) || !ShowGrid)
		{
			return;
		}
		Size2D gridSize = GridSize;
		if (!gridSize.IsEmpty())
		{
			ycUT(graphics, BciQ);
		}
	}

	private void ycUT(PAk1 graphics, xAkT image)
	{
		pA5n destination = graphics.dFgj();
		// The destination is divided by Zoom to get the tiled source, so the tiles stay the same
		// size in content units at any zoom.
		pA5n source = destination / Zoom;
		PAZY options = default(PAZY);
		options.qAZG = AlignmentPair.Default;
		options.UAZw = ImageRepeat.Repeat;
		PAZt.OASh(graphics, image, source, destination, options);
	}

	/// <summary>
	/// jcif is built once by zcUb and then reused.
	/// </summary>
	private void IcUj(PAk1 graphics)
	{
		if (jcif == null)
		{
			jcif = zcUb();
		}
		pA5n extents = Host.ViewportBounds;
		if (!extents.IsEmpty(includeEmptyGroups: false) && TcbS())
		{
			ycUT(graphics, jcif);
		}
	}

	/// <summary>
	/// The dot tile is square: half the viewport in content units, passed through Floor and Max
	/// against a 10 by 10 tile, then its shorter side raised to at least 700. Example: a 1920 by
	/// 1080 viewport at Zoom 1 gives 960 by 540, so side = max(540, 700) = 700.
	/// </summary>
	private xAkT zcUb()
	{
		int repeats = 10;
		int subdivision = 1;
		Size2D tile = new Size2D(repeats * subdivision, repeats * subdivision);
		pA5n extents = Host.ViewportBounds;
		Size2D size = extents.Size / (2.0 * Zoom);
		size = size.Floor(tile);
		Size2D snapped = size.Max(tile);
		double side = NumericExtensions.Max(NumericExtensions.Min(snapped.Width, snapped.Height), 700.0);
		Size2D imageSize = new Size2D(side, side);
		xAkT image = C123.D1px().QFND(imageSize * Zoom, LineHeightOptions.Browser, out PAk1 imageGraphics, false, true);
		using (image)
		{
			using (vcOf(imageGraphics, setMatrix: true))
			{
				IcUi(imageGraphics, new pA5n(0.0, 0.0, imageSize.Width, imageSize.Height), subdivision, repeats);
			}
			imageGraphics.Dispose();
			// NUy5 receives the image before the using block disposes it.
			return qUy6.NUy5(image);
		}
	}

	/// <summary>
	/// Columns run leftward from the right edge; each column's dots are repeats squares apart and
	/// start one square lower than the previous column, wrapping to the top after repeats columns,
	/// so the dots line up diagonally. Example with repeats 10 and width 700: x = 699 gets y 0, 10,
	/// 20; x = 698 gets 1, 11; x = 689 starts at 0 again.
	/// </summary>
	private void IcUi(PAk1 gfx, pA5n extents, int subdivision, int repeats)
	{
		si state = new si();
		state.gfx = gfx;
		state.squareWidth = subdivision;
		List<dAPE> points = new List<dAPE>();
		double rowStart = extents.Y;
		for (double x = extents.Width - state.squareWidth; x >= extents.X; x -= state.squareWidth)
		{
			for (double y = rowStart; y <= extents.Bottom; y += repeats * state.squareWidth)
			{
				points.Add(new dAPE(x, y));
			}
			rowStart += state.squareWidth;
			if (rowStart - extents.Y >= repeats * state.squareWidth)
			{
				rowStart = extents.Y;
			}
		}
		dAPE[] pointArray = points.ToArray();
		state.gfx.nFg4(AxCoordinateSpace.Page, AxCoordinateSpace.World, pointArray);
		using (vcOf(state.gfx, setMatrix: false))
		{
			// The brush is stored in state before OVRL runs state.fdi over the points.
			state.brush = fABu.OABP(4291809231u).pABp();
			mVap.OVRL(pointArray, state.fdi);
		}
	}

	/// <summary>
	/// Builds the grid tile like zcUb, but with GridSize as the unit and without making it square.
	/// Example: a 1000 by 600 viewport at Zoom 2 with a 50 grid gives 250 by 150, drawn into a 500
	/// by 300 image.
	/// </summary>
	private void gcUB()
	{
		pA5n extents = Host.ViewportBounds;
		Size2D size = extents.Size / (2.0 * Zoom);
		size = size.Floor(GridSize);
		Size2D tileSize = size.Max(GridSize);
		xAkT image = C123.D1px().QFND(tileSize * Zoom, LineHeightOptions.Browser, out PAk1 imageGraphics, false, true);
		using (image)
		{
			using (vcOf(imageGraphics, setMatrix: true))
			{
				NcUY(imageGraphics, new pA5n(0.0, 0.0, tileSize.Width, tileSize.Height));
			}
			imageGraphics.Dispose();
			BciQ = qUy6.NUy5(image);
		}
	}
}
