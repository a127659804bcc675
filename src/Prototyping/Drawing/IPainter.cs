/*
 * Disposable drawing surface contract for images, stroke geometries, path shapes, rectangles and
 * text, with clipping, translation, scaling, opacity and saved state. Clip, ResetClip and
 * ClearClip change the clip area, while ClipBounds and StackedClipBounds report it. Temporary
 * changes can be bracketed with Save and RestoreState. It also carries rendering settings such as
 * interpolation, antialiasing, device pixel ratio, text scale hint, page zoom and an artwork
 * colour transform.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform.Drawing;
using ttR;

using gxqi;
using ox7b;
using vxqL = global::Geometry.Vector2D;
using zxA9 = global::Strokes.StrokePen;
using pxAF;
using yxAb;
using bxAt;
using rxAc;
using nxAg;
using nxqb;
using UxuM = global::Quaratia.SizeD;
using Qx74;
using BmV;
using Uxqk;
using ColorTransforms;

namespace Prototyping.Drawing {
	public interface IPainter : INativeWrapper, IDisposable {
		Qxqy ClipBounds { get; }

		IEnumerable<Qxqy> StackedClipBounds { get; }

		double TextScaleHint { get; }

		double PageZoomLevel { get; }

		InterpolationMode InterpolationMode { get; set; }

		bool AntialiasingEnabled { get; set; }

		IPainter OffscreenPainter { get; }

		void Clear(NxAU color);

		/// <summary>
		/// The DrawImage overloads differ only in how the destination is given: a location, a
		/// rectangle alone or with opacity or a transform, a source and destination rectangle pair,
		/// or four coordinates.
		/// </summary>
		void DrawImage(IImage image, vxqL location);

		void DrawImage(IImage image, Qxqy destRect, double[][] transform);

		void DrawImage(IImage image, Qxqy destRect, double opacity);

		void DrawImage(IImage image, Qxqy destRect);

		void DrawImage(IImage image, Qxqy destRect, Qxqy srcRect, double[][] transform = null);

		void DrawImage(IImage image, double x, double y, double width, double height);

		void DrawSurface(ImageAsset image, Qxqy source, bool stretch);

		void DrawGeometry(zxA9 geometry, vxqL offset, vxqL scale);

		void DrawGeometry(zxA9 geometry, double offsetX, double offsetY, double scaleX, double scaleY);

		void DrawGeometryPoints(zxA9 geometry, vxqL[] points);

		void StrokeGeometry(zxA9 geometry, PathData shape);

		void StrokeGeometryParts(zxA9 geometry, List<PathData> shapes);

		void DrawGeometryInRect(zxA9 geometry, Qxqy rect);

		void DrawGeometryInRect(zxA9 geometry, double x, double y, double width, double height);

		void DrawGeometryInRect(zxA9 geometry, int x, int y, int width, int height);

		void DrawText(string text, gxAJ font, GxAR brush, Qxqy rect);

		void DrawText(string text, gxAJ font, GxAR brush, Qxqy rect, VxAv alignment);

		void DrawTiledImage(IPointQuad image, IPointQuad src);

		void DrawShape(GxAR pen, PathData shape);

		void DrawShapes(GxAR pen, List<PathData> shapes);

		void DrawRectangle(GxAR pen, Qxqy rect);

		/// <summary>
		/// params lets callers pass any number of rectangles, including none.
		/// </summary>
		void DrawRectangles(GxAR pen, params Qxqy[] rects);

		void DrawRectangle(GxAR pen, double x, double y, double width, double height);

		void DrawRectangle(GxAR pen, int x, int y, int width, int height);

		/// <summary>
		/// A call that passes only text and font supplies 65000.0 as maxWidth and true as wrap.
		/// </summary>
		UxuM MeasureText(string text, gxAJ font, double maxWidth = 65000.0, bool wrap = true);

		void CopyToImage();

		/// <summary>
		/// RestoreState takes the same Nx7L type that Save returns, so a value from Save is passed
		/// back to return to that state.
		/// </summary>
		void RestoreState(Nx7L state);

		Nx7L Save();

		void Translate(double x, double y);

		/// <summary>
		/// Each Clip overload takes a CombineMode with its area; the overload for several paths
		/// also takes an antialias flag.
		/// </summary>
		void Clip(Qxqy rect, CombineMode mode);

		void Clip(PathData geometry, CombineMode mode);

		void Clip(IEnumerable<PathData> geometries, CombineMode mode, bool antialias);

		void ResetClip();

		void Transform(AxCoordinateSpace fromSpace, AxCoordinateSpace toSpace, vxqL[] points);

		void Scale(double x, double y);

		void Scale(vxqL s);

		void SetTextScaleHint(double textScaleHint);

		void SetOpacity(double opacity);

		bool IsOnScreenPainter { get; }

		bool AccessibilityMode { set; }

		void FillGeometry(zxA9 geometry, Qxqy clipBounds);

		void FillRectangle(GxAR brush, Qxqy rect);

		bool CurrentlyActive { get; set; }

		void DrawSimpleTransparentBorder(double roundedBoxRadius, double strokeWidth, double whiteness, NxAU color, bool dashed = false);

		/// <summary>
		/// Omitting rect passes default(Qxqy).
		/// </summary>
		void ClearClip(Qxqy rect = default);

		void ExternalTextTest();

		Qxqy GetHandleBounds(Qxqy clipBounds, uxqN handle);

		void RepaintRectangles(Qxqy selectedRect, List<PathData> targetRects, double shrinkBy, uxqN excludedHandle);

		double DevicePixelRatio { get; set; }

		bool TextRenderingEnabled { get; set; }

		ImageColorTransform ArtworkMode { get; set; }
	}
}
