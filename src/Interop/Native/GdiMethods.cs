/*
 * Declares static P/Invoke entry points into gdi32 for device contexts, bitmaps, regions,
 * clipping, drawing, text and fonts; each one is extern and forwards straight to the native
 * export. Handles come back as IntPtr, so the caller owns every object it creates: regions,
 * brushes, bitmaps and fonts are released through DeleteObject, and memory DCs through DeleteDC.
 * Most imports set ExactSpelling, so they bind the named export directly, while TextOut and
 * GetObject set CharSet.Unicode and resolve to their W exports.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using static Quaratia.Win32Wrapper.Gdi32;
using static Quaratia.Win32Wrapper.User32;
using JLdP;
using LLNE;
using PLdd;
using dLmz;
using gLh9;
using oLdS;

namespace Interop.Native
{
	public static class GdiMethods
	{
		/// <summary>
		/// Stock objects belong to the system, so they need no DeleteObject call.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetStockObject", ExactSpelling = true)]
		public static extern IntPtr GetStockObject(int i);

		/// <summary>
		/// Returns a COLORREF laid out as 0x00BBGGRR, so pure red reads 0x000000FF; a point outside
		/// the clip region yields 0xFFFFFFFF.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetPixel", ExactSpelling = true)]
		public static extern uint GetPixel(IntPtr hdc, int x, int y);

		/// <summary>
		/// The right and bottom edges are excluded, so CreateRectRgn(0, 0, 10, 10) covers pixels 0
		/// through 9 in each direction.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateRectRgn", ExactSpelling = true)]
		public static extern IntPtr CreateRectRgn(int x1, int y1, int x2, int y2);

		/// <summary>
		/// Releases a pen, brush, font, bitmap or region; the call fails and returns false while
		/// the object is still selected into a DC.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "DeleteObject", ExactSpelling = true)]
		public static extern bool DeleteObject(IntPtr hdc);

		[DllImport("gdi32", EntryPoint = "SetPixel", ExactSpelling = true)]
		public static extern uint SetPixel(IntPtr hdc, int x, int y, uint crColor);

		[DllImport("gdi32", EntryPoint = "GetPixelFormat", ExactSpelling = true)]
		public static extern int GetPixelFormat(IntPtr hdc);

		[DllImport("gdi32", EntryPoint = "SetBkMode", ExactSpelling = true)]
		public static extern int SetBkMode(IntPtr hdc, int mode);

		/// <summary>
		/// ppvBits receives a pointer to pixel memory that the new bitmap owns; it stays valid
		/// until DeleteObject releases the handle.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateDIBSection", ExactSpelling = true)]
		public static extern IntPtr CreateDIBSection(IntPtr hdc, IntPtr pbmi, DibBmiColorUsageFlag iUsage, out IntPtr ppvBits, IntPtr hSection, uint dwOffset);

		/// <summary>
		/// Passing IntPtr.Zero yields a memory DC for the screen, which starts with a 1x1
		/// monochrome bitmap selected, so a real bitmap must be selected before drawing.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateCompatibleDC", ExactSpelling = true)]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		/// <summary>
		/// With IntPtr.Zero as lpvBuffer, returns the byte count needed for the object's
		/// description; otherwise fills up to cbBuffer bytes.
		/// </summary>
		[SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "2")]
		[DllImport("gdi32", EntryPoint = "GetObject", CharSet = CharSet.Unicode)]
		public static extern int GetObject(IntPtr hGdiObj, int cbBuffer, [In][Out] IntPtr lpvBuffer);

		/// <summary>
		/// Pass the original DC, not a fresh memory DC, or the bitmap copies that DC's monochrome
		/// format.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateCompatibleBitmap", ExactSpelling = true)]
		public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height);

		/// <summary>
		/// Rows are padded to 16-bit boundaries; a 16x16 bitmap at 32 bits per pixel uses 64 bytes
		/// per row and 1024 bytes in all.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateBitmap", ExactSpelling = true)]
		public static extern IntPtr CreateBitmap(int width, int height, uint planes, uint bitsPerPel, IntPtr lpvBits);

		[DllImport("gdi32", EntryPoint = "CreateBitmapIndirect", ExactSpelling = true)]
		public static extern IntPtr CreateBitmapIndirect([In] ref hLd6 lpbm);

		/// <summary>
		/// GDI reads the bits in pjBits only when flInit asks for initialization.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateDIBitmap", ExactSpelling = true)]
		public static extern IntPtr CreateDIBitmap(IntPtr hdc, [In] ref OLdt pbmi, uint flInit, [In] byte[] pjBits, IntPtr pbmi2, DibBmiColorUsageFlag iUsage);

		/// <summary>
		/// Takes unmanaged bits, which must stay allocated for the duration of the call.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateDIBitmap", ExactSpelling = true)]
		public static extern IntPtr CreateDIBitmap(IntPtr hdc, [In] ref OLdt pbmi, uint flInit, [In] IntPtr pjBits, IntPtr pbmi2, DibBmiColorUsageFlag iUsage);

		/// <summary>
		/// Returns the number of scan lines set, starting at uStartScan and covering cScanLines
		/// rows, or 0 on failure.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "SetDIBitsToDevice", ExactSpelling = true)]
		public static extern int SetDIBitsToDevice(IntPtr hdc, int xDst, int yDst, uint dwWidth, uint dwHeight, int xSrc, int ySrc, uint uStartScan, uint cScanLines, byte[] lpvBits, IntPtr lpbmi, DibBmiColorUsageFlag uColorUse);

		[DllImport("gdi32", EntryPoint = "SetDIBitsToDevice", ExactSpelling = true)]
		public static extern int SetDIBitsToDevice(IntPtr hdc, int xDst, int yDst, uint dwWidth, uint dwHeight, int xSrc, int ySrc, uint uStartScan, uint cScanLines, IntPtr lpvBits, IntPtr lpbmi, DibBmiColorUsageFlag uColorUse);

		/// <summary>
		/// Meant for DCs made by create calls such as CreateCompatibleDC; DCs obtained from a
		/// window go back through ReleaseDC instead.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "DeleteDC", ExactSpelling = true)]
		public static extern bool DeleteDC(IntPtr hDC);

		/// <summary>
		/// cBytes follows the word-padded row size shown for CreateBitmap; returns the number of
		/// bytes set, or 0 on failure.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "SetBitmapBits", ExactSpelling = true)]
		public static extern int SetBitmapBits(IntPtr hbmp, uint cBytes, [In] byte[] lpBits);

		/// <summary>
		/// Copies up to cbBuffer bytes into lpvBits, which must hold at least that many.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetBitmapBits", ExactSpelling = true)]
		public static extern int GetBitmapBits(IntPtr hbmp, int cbBuffer, [Out] byte[] lpvBits);

		[DllImport("gdi32", EntryPoint = "SetBitmapBits", ExactSpelling = true)]
		public static extern int SetBitmapBits(IntPtr hbmp, uint cBytes, IntPtr lpBits);

		[DllImport("gdi32", EntryPoint = "GetBitmapBits", ExactSpelling = true)]
		public static extern int GetBitmapBits(IntPtr hbmp, int cbBuffer, IntPtr lpvBits);

		/// <summary>
		/// DIB rows are padded to 32-bit boundaries: 10 pixels at 24 bits take 30 bytes, rounded up
		/// to 32, so 5 rows need 160 bytes. The bitmap must not be selected into a DC during the
		/// call.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetDIBits", ExactSpelling = true)]
		public static extern int GetDIBits([In] IntPtr hdc, [In] IntPtr hbmp, uint uStartScan, uint cScanLines, [Out] byte[] lpvBits, ref sLdZ lpbmi, BitmapInfoColorFormat uUsage);

		[DllImport("gdi32", EntryPoint = "CreateRectRgnIndirect", ExactSpelling = true)]
		public static extern IntPtr CreateRectRgnIndirect([In] ref lLhs loc);

		/// <summary>
		/// Creates the ellipse inscribed in the given bounding box.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateEllipticRgn", ExactSpelling = true)]
		public static extern IntPtr CreateEllipticRgn(int x1, int y1, int x2, int y2);

		[DllImport("gdi32", EntryPoint = "CreateEllipticRgnIndirect", ExactSpelling = true)]
		public static extern IntPtr CreateEllipticRgnIndirect([In] ref lLhs loc);

		/// <summary>
		/// xEllipse and yEllipse set the width and height of the corner ellipses, so 0 gives square
		/// corners.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateRoundRectRgn", ExactSpelling = true)]
		public static extern IntPtr CreateRoundRectRgn(int x1, int y1, int x2, int y2, int xEllipse, int yEllipse);

		/// <summary>
		/// hrgnDest must already be a valid region, because GDI overwrites it rather than creating
		/// one; either source region may also be the destination.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CombineRgn", ExactSpelling = true)]
		public static extern int CombineRgn(IntPtr hrgnDest, IntPtr hrgnSrc1, IntPtr hrgnSrc2, RegionModeFlags combineMode);

		/// <summary>
		/// Adds x and y to the current origin, so an origin of (10, 5) offset by (3, -2) becomes
		/// (13, 3); point receives the old origin so it can be restored.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "OffsetViewportOrgEx", ExactSpelling = true)]
		public static extern bool OffsetViewportOrgEx(IntPtr hdc, int x, int y, out oLmp point);

		[DllImport("gdi32", EntryPoint = "SetViewportOrgEx", ExactSpelling = true)]
		public static extern bool SetViewportOrgEx(IntPtr hdc, int x, int y, out oLmp point);

		[DllImport("gdi32", EntryPoint = "SetMapMode", ExactSpelling = true)]
		public static extern int SetMapMode(IntPtr hdc, int fnMapMode);

		/// <summary>
		/// loc receives the tightest box around the visible drawing area in logical units; the
		/// return value tells whether that area is empty, simple, complex or in error.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetClipBox", ExactSpelling = true)]
		public static extern RegionType GetClipBox(IntPtr hdc, out lLhs loc);

		/// <summary>
		/// hrgn must be an existing region, which receives a copy of the clip region; returns 1
		/// when a clip region exists, 0 when the DC has none, and -1 on error.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetClipRgn", ExactSpelling = true)]
		public static extern int GetClipRgn(IntPtr hdc, IntPtr hrgn);

		/// <summary>
		/// GDI keeps its own copy of hrgn, so the caller still deletes its handle; IntPtr.Zero
		/// removes clipping.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "SelectClipRgn", ExactSpelling = true)]
		public static extern RegionType SelectClipRgn(IntPtr hdc, IntPtr hrgn);

		[DllImport("gdi32", EntryPoint = "ExtSelectClipRgn", ExactSpelling = true)]
		public static extern RegionType ExtSelectClipRgn(IntPtr hdc, IntPtr hrgn, RegionModeFlags fnMode);

		/// <summary>
		/// Both clip rectangle calls exclude the right and bottom edges, as CreateRectRgn does.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "IntersectClipRect", ExactSpelling = true)]
		public static extern RegionType IntersectClipRect(IntPtr hdc, int x1, int y1, int x2, int y2);

		[DllImport("gdi32", EntryPoint = "ExcludeClipRect", ExactSpelling = true)]
		public static extern RegionType ExcludeClipRect(IntPtr hdc, int x1, int y1, int x2, int y2);

		[DllImport("gdi32", EntryPoint = "OffsetClipRgn", ExactSpelling = true)]
		public static extern RegionType OffsetClipRgn(IntPtr hdc, int x, int y);

		/// <summary>
		/// hrgn must be an existing region, which receives the meta region that GDI intersects with
		/// the clip region when drawing.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetMetaRgn", ExactSpelling = true)]
		public static extern bool GetMetaRgn(IntPtr hdc, IntPtr hrgn);

		/// <summary>
		/// Merges the current clip region into the meta region, then resets the clip region to
		/// none.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "SetMetaRgn", ExactSpelling = true)]
		public static extern RegionType SetMetaRgn(IntPtr hdc);

		/// <summary>
		/// The ref form marshals a single point, so nCount must be 1; the point is converted in
		/// place.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "LPtoDP", ExactSpelling = true)]
		public static extern bool LPtoDP(IntPtr hdc, [In][Out] ref oLmp lpPoints, int nCount);

		[DllImport("gdi32", EntryPoint = "DPtoLP", ExactSpelling = true)]
		public static extern bool DPtoLP(IntPtr hdc, [In][Out] ref oLmp lpPoints, int nCount);

		/// <summary>
		/// Consumes the path closed by EndPath in the DC; the path is discarded afterwards.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "SelectClipPath", ExactSpelling = true)]
		public static extern bool SelectClipPath(IntPtr hdc, RegionModeFlags iMode);

		[DllImport("gdi32", EntryPoint = "FillRgn", ExactSpelling = true)]
		public static extern bool FillRgn(IntPtr hDC, IntPtr region, IntPtr hbr);

		/// <summary>
		/// Takes a color in the same 0x00BBGGRR layout that GetPixel returns.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateSolidBrush", ExactSpelling = true)]
		public static extern IntPtr CreateSolidBrush(uint clr);

		/// <summary>
		/// nWidth and nHeight give the thickness of the vertical and horizontal frame strokes, in
		/// logical units.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "FrameRgn", ExactSpelling = true)]
		public static extern bool FrameRgn(IntPtr hDC, IntPtr region, IntPtr hbr, int nWidth, int nHeight);

		/// <summary>
		/// Fills the region given as the second handle with the brush currently selected into the
		/// DC.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "PaintRgn", ExactSpelling = true)]
		public static extern bool PaintRgn(IntPtr hDC, IntPtr hbr);

		[DllImport("gdi32", EntryPoint = "InvertRgn", ExactSpelling = true)]
		public static extern bool InvertRgn(IntPtr hDC, IntPtr hbr);

		/// <summary>
		/// Draws from the current position up to, but not including, (x, y), then moves the current
		/// position there; after MoveToEx(0, 0), LineTo(5, 0) sets pixels 0 to 4.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "LineTo", ExactSpelling = true)]
		public static extern bool LineTo(IntPtr hdc, int x, int y);

		[DllImport("gdi32", EntryPoint = "MoveToEx", ExactSpelling = true)]
		public static extern bool MoveToEx(IntPtr hdc, int x, int y, out oLmp point);

		/// <summary>
		/// GDI reads the third and fourth arguments as the right and bottom corner coordinates.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "RoundRect", ExactSpelling = true)]
		public static extern bool RoundRect(IntPtr hdc, int x, int y, int width, int height, int ellipseWidth, int ellipseHeight);

		/// <summary>
		/// Returns the object of the same kind that was selected before; select it back before
		/// deleting the new object or the DC.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "SelectObject", ExactSpelling = true)]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		/// <summary>
		/// length counts UTF-16 characters, so text.Length draws the whole string.
		/// </summary>
		[SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", MessageId = "2")]
		[DllImport("gdi32", EntryPoint = "TextOut", CharSet = CharSet.Unicode)]
		public static extern bool TextOut(IntPtr hdc, int x, int y, string text, int length);

		[DllImport("gdi32", EntryPoint = "BitBlt", ExactSpelling = true)]
		public static extern bool BitBlt(IntPtr hdc, int x, int y, int cx, int cy, IntPtr hdcSrc, int x1, int y1, BitBltFlags rop);

		/// <summary>
		/// A 100x50 source drawn into a 200x100 destination doubles each pixel in both directions.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "StretchBlt", ExactSpelling = true)]
		public static extern bool StretchBlt(IntPtr hdc, int x, int y, int nWidth, int nHeight, IntPtr hdcSrc, int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc, BitBltFlags dwRop);

		/// <summary>
		/// Returns the saved level, or 0 on failure; RestoreDC accepts that level or -1 for the
		/// most recent save, and restoring a level also drops any saves made after it.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "SaveDC", ExactSpelling = true)]
		public static extern int SaveDC(IntPtr hdc);

		[DllImport("gdi32", EntryPoint = "RestoreDC", ExactSpelling = true)]
		public static extern bool RestoreDC(IntPtr hdc, int nSavedDC);

		/// <summary>
		/// Converts the closed path into a new region and discards the path.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "PathToRegion", ExactSpelling = true)]
		public static extern IntPtr PathToRegion(IntPtr hdc);

		[DllImport("gdi32", EntryPoint = "CreatePolygonRgn", ExactSpelling = true)]
		public static extern IntPtr CreatePolygonRgn(oLmp[] pptl, int cPoint, int iMode);

		/// <summary>
		/// pc lists the vertex count of each of the cPoly polygons, and pptl holds all vertices
		/// back to back, so two triangles need pc {3, 3} and six points.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreatePolyPolygonRgn", ExactSpelling = true)]
		public static extern IntPtr CreatePolyPolygonRgn(oLmp[] pptl, int[] pc, int cPoly, int iMode);

		[DllImport("gdi32", EntryPoint = "GetDeviceCaps", ExactSpelling = true)]
		public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

		/// <summary>
		/// A SourceConstantAlpha of 255 applies only per-pixel alpha, while 128 halves the source
		/// weight; source and destination sizes may differ, which stretches the image.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GdiAlphaBlend", ExactSpelling = true)]
		public static extern bool GdiAlphaBlend(IntPtr hdcDest, int nXOriginDest, int nYOriginDest, int nWidthDest, int nHeightDest, IntPtr hdcSrc, int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc, BlendFunction blendFunction);

		/// <summary>
		/// hrgn must be an existing region, which receives the result; returns 1 on success, 0 when
		/// there is no region, and -1 on error.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetRandomRgn", ExactSpelling = true)]
		public static extern int GetRandomRgn(IntPtr hdc, IntPtr hrgn, DcRegionType iNum);

		[DllImport("gdi32", EntryPoint = "OffsetRgn", ExactSpelling = true)]
		public static extern RegionType OffsetRgn(IntPtr hrgn, int nXOffset, int nYOffset);

		[DllImport("gdi32", EntryPoint = "GetRgnBox", ExactSpelling = true)]
		public static extern RegionType GetRgnBox(IntPtr hrgn, out lLhs loc);

		/// <summary>
		/// With no CharSet, the runtime binds the A export and marshals the path as ANSI;
		/// RemoveFontResourceEx needs the same fl flags. Returns the number of fonts added, or 0.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "AddFontResourceEx")]
		public static extern int AddFontResourceEx(string lpFont, uint fl, IntPtr pdv);

		[DllImport("gdi32", EntryPoint = "RemoveFontResourceEx")]
		public static extern int RemoveFontResourceEx(string lpFont, uint fl, IntPtr pdv);

		/// <summary>
		/// A negative h matches character height, so -12 requests 12-unit glyphs, while a positive
		/// h matches the full cell height.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "CreateFont")]
		public static extern IntPtr CreateFont(int h, int w, int esc, int oren, int weight, uint italic, uint underline, uint strikeout, uint charset, uint outPrec, uint clipPrec, uint quality, uint pitch, string font);

		/// <summary>
		/// size receives the width and height of the first len characters in the DC's selected
		/// font.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetTextExtentPoint32")]
		public static extern bool GetTextExtentPoint32(IntPtr hdc, string str, int len, out KLNG size);

		[DllImport("gdi32", EntryPoint = "SetTextColor")]
		public static extern uint SetTextColor(IntPtr hDC, int newColor);

		/// <summary>
		/// Calling with a size of 0 and IntPtr.Zero returns the bytes needed, and a second call
		/// with a buffer that large fills it.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetRegionData")]
		public static extern int GetRegionData(IntPtr hRgn, uint size, IntPtr regionData);
	}
}
