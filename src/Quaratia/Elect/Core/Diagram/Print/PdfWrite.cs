/*
 * Lays the diagrams out across one or more pages and draws each page either into a print control
 * or into preview page items. GetScaleAndMargins turns the page configuration into margins and a
 * printable area in 96-per-inch units. GetScaleByScaleType picks the drawing scale, and
 * GetPrintTileSize turns the scaled diagram extent into page counts along each axis. Each page is
 * then drawn with the same clip, translate and scale sequence. The public entry points wrap Write
 * in a font-caching scope, and the preview path shows the pages in a dialog before writing.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using Quaratia.DocumentModel;
using Quaratia.Elect.Core.Common;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using SharpDX.Direct2D1;
using PointD = global::Quaratia.Geometry.Vector2D;
using Bounds = global::gxqi.Qxqy;

namespace Quaratia.Elect.Core.Diagram.Print
{
    public partial class PdfWrite : DrawingHelper
    {
        /// <summary>
        /// Enumeration is lazy because of yield, so the PrinterSettings instance is created only
        /// when the caller starts iterating.
        /// </summary>
        private static IEnumerable<PaperSize> GetPaperSizes()
        {
            PrinterSettings printerSettings = new PrinterSettings();
            foreach (PaperSize paperSize in printerSettings.PaperSizes)
                yield return paperSize;
        }

        private static PaperSize FindStandardPaperSize(
            SizeD pageSize,
            bool isMetric,
            bool useInches)
        {
            // PaperSize dimensions are in hundredths of an inch, so metric sizes in millimetres
            // are first turned into inches rounded to two places. For example, 210×297 mm becomes
            // 8.27×11.69 in, and after the multiplication by 100 it becomes 827×1169.
            if (isMetric)
            {
                SizeD sizeD1 = pageSize * (1.0 / 25.4);
                pageSize = new SizeD(Math.Round(sizeD1.Width, 2, MidpointRounding.AwayFromZero), Math.Round(sizeD1.Height, 2, MidpointRounding.AwayFromZero));
            }
            pageSize = pageSize * 100.0;

            // Matching needs exact equality on both sides, so a size that differs by one hundredth
            // of an inch falls through to the custom size, which truncates the values to int.
            PaperSize paperSize1 = PdfWrite.GetPaperSizes().FirstSatisfied(paperSize => paperSize.Width == pageSize.Width &&
            paperSize.Height == pageSize.Height);
            if (paperSize1 == null)
                paperSize1 = new PaperSize(PaperKind.Custom.ToString(), (int)pageSize.Width, (int)pageSize.Height);
            return paperSize1;
        }

        private static Margins PsMarginsToGdiMargins(
            PaperMargins margins,
            bool isMetric)
        {
            // For metric margins the factor is 100/25.4, about 3.937 per millimetre, and the int
            // casts truncate, so a 10 mm margin becomes 39.
            double num = isMetric ? 100.0 / 25.4 : 100.0;
            return new Margins((int)(margins.Left * num), (int)(margins.Top * num), (int)(margins.Right * num),
                (int)(margins.Bottom * num));
        }

        /// <summary>
        /// Each tile becomes one output page. A fresh CommandList is made the device context
        /// target, the tile is recorded into it inside BeginDraw, and the list is closed and handed
        /// to printControl. The page size is given in 96-per-inch units, so a 210 mm width becomes
        /// about 793.7.
        /// </summary>
        private static void WritePages(
            global::pJE.tJh diagram,
            DeviceContext deviceContext,
            IDrawingContext drawingContext,
            PrintControl printControl,
            PageConfig pageConfig,
            DiagramOptions options,
            SizeD pageSize)
        {
            PaperMargins printMargins;
            SizeD printArea;
            GetScaleAndMargins(pageSize, pageConfig, out printMargins, out printArea);
            double printScale = GetScaleByScaleType(diagram, printArea, options, pageConfig.PrintResolution, pageConfig.IsMetric);
            Bounds bounds = diagram.Bounds;
            PointD extent = bounds.Size.ToPoint();
            SizeD tiles = GetPrintTileSize(extent.ToSizeD(), printArea, printScale);
            SizeD size = pageSize * 96.0;
            if (pageConfig.IsMetric)
                size = size * (1.0 / 25.4);
            for (int y = 0; y < tiles.Height; ++y)
            {
                for (int x = 0; x < tiles.Width; ++x)
                {
                    using (CommandList commandList = new CommandList(deviceContext))
                    {
                        // The target has to be switched before BeginDraw so that the drawing is
                        // recorded into this tile's command list and not into the previous one.
                        deviceContext.Target = commandList;
                        using (Direct2DHelper.BeginDraw(deviceContext))
                        {
                            try
                            {
                                PageOverlayRenderer overlay = new PageOverlayRenderer(drawingContext, false, false, null);
                                overlay.SetActive(true);
                                // Save and Restore bracket the clip and the transforms, so the
                                // next tile starts from an unmodified drawing state.
                                DrawingState state = drawingContext.Save();
                                // The tile origin in scaled space is the printable area multiplied
                                // by the loop indices. Tile (y=1, x=0) with a 700×1000 area starts
                                // at (700, 0).
                                PointD origin = new PointD(printArea.Width * y, printArea.Height * x);
                                Bounds clipBounds = new Bounds(printMargins.Left, printMargins.Top, printArea);
                                // Dividing by printScale maps the tile rectangle back into
                                // unscaled diagram coordinates, which is the region Draw is asked
                                // to render.
                                Bounds drawBounds = new Bounds(origin, printArea) / printScale;
                                // The translation moves the tile origin onto the top-left margin
                                // corner. The scale is applied after it, so diagram points are
                                // scaled first and then shifted.
                                PointD offset = new PointD(printMargins.Left - printArea.Width * y, printMargins.Top - printArea.Height * x);
                                drawingContext.SetClip(clipBounds, CombineMode.Intersect);
                                drawingContext.TranslateTransform(offset);
                                drawingContext.ScaleTransform(printScale, printScale);
                                diagram.Draw(drawingContext, drawBounds, DrawingOptions.ShowBackgroundStyles);
                                diagram.DrawOverlay(overlay, false);
                                drawingContext.Restore(state);
                            }
                            catch (Exception ex)
                            {
                                // The exception is logged and rethrown with its stack intact, and
                                // the using blocks still end the draw and dispose the command
                                // list.
                                ExceptionLogger.Log(ex);
                                throw;
                            }
                        }
                        // A Direct2D command list must be closed before it can be used as drawable
                        // content, so Close has to precede AddPage.
                        commandList.Close();
                        printControl.AddPage(commandList, Direct2DHelper.ToSize2F(size));
                    }
                }
            }
        }

        /// <summary>
        /// Converts a per-inch value to per-millimetre when the config is metric, then divides by
        /// the print resolution.
        /// </summary>
        private static double GetPageScaleFactor(double value, double printResolution, bool isMetric)
        {
            if (isMetric)
                value = value * (1.0 / 25.4);
            return value / printResolution;
        }

        private static void GetScaleAndMargins(
            SizeD pageSize,
            PageConfig pageConfig,
            out PaperMargins printMargins,
            out SizeD printArea)
        {
            PaperMargins margins = pageConfig.PrintMargins;
            // The resolution cancels out: num is 96 for inches or 96/25.4 (about 3.78) for
            // millimetres. A 10 mm margin therefore becomes about 37.8 units.
            double num = pageConfig.PrintResolution * GetPageScaleFactor(96.0, pageConfig.PrintResolution, pageConfig.IsMetric);
            // The printable area is the page size minus the margins' Width and Height, converted
            // with the same factor as the margins.
            SizeD availableSize = pageSize - new SizeD(margins.Width, margins.Height);
            printMargins = new PaperMargins(margins.Left * num, margins.Top * num, margins.Right * num, margins.Bottom * num);
            printArea = availableSize * num;
        }

        private static double GetScaleByScaleType(
            global::pJE.tJh diagram,
            SizeD printArea,
            DiagramOptions options,
            double printResolution,
            bool isMetric)
        {
            Bounds bounds = diagram.Bounds;
            PointD extent = bounds.Size.ToPoint();
            SizeD diagramSize = extent.ToSizeD();
            // The base factor maps page units to 96-per-inch units at the print resolution. At
            // resolution 96 in inches it is 1, so a Custom scale of 50 returns 0.5.
            double pageScaleFactor = 96.0 / printResolution;
            if (isMetric)
                pageScaleFactor = pageScaleFactor * (1.0 / 25.4);
            switch (options.Type)
            {
                case ScaleType.Custom:
                    return options.Scale / 100.0 * pageScaleFactor;
                case ScaleType.FitWidth:
                case ScaleType.Fit:
                    // Fit keeps the aspect ratio by using the smaller axis ratio, while FitWidth
                    // uses only the width ratio. When ScaleDownOnly is set, the result is also
                    // capped at the base factor.
                    double scale = options.Type == ScaleType.Fit ? CalcScaleByFactor(diagramSize, printArea, options.ScaleDownOnly, true) : CalcScaleByFactor(diagramSize, printArea, options.ScaleDownOnly, false);
                    if (options.ScaleDownOnly)
                        return Math.Min(scale, pageScaleFactor);
                    return scale;
                default:
                    return pageScaleFactor;
            }
        }

        private static double CalcScaleByFactor(
            SizeD diagramSize,
            SizeD printArea,
            bool scaleDownOnly,
            bool doUniformScaling)
        {
            // The ratios are per axis. A 700×1000 area with a 1400×1000 diagram gives 0.5 and 1.0,
            // so both Fit and FitWidth return 0.5 here. With scaleDownOnly, a ratio above 1 is
            // capped at 1.
            SizeD ratio = printArea / diagramSize;
            double a = doUniformScaling ? Math.Min(ratio.Width, ratio.Height) : ratio.Width;
            if (scaleDownOnly)
                a = Math.Min(a, 1.0);
            return a;
        }

        private static SizeD GetPrintTileSize(
            SizeD diagramSize,
            SizeD maxTileSize,
            double printScale)
        {
            SizeD sizeD = diagramSize * printScale;
            // The counts are rounded to the nearest integer, with midpoints going to even, and the
            // Width field receives the vertical count. A scaled size of 1500×900 on a 700×1000
            // tile gives Width 1 (0.9 rounded) and Height 2 (2.14 rounded). A count that rounds to
            // 0 makes the page loops run zero times.
            return new SizeD(Math.Round(sizeD.Height / maxTileSize.Height), Math.Round(sizeD.Width / maxTileSize.Width));
        }

        public void DrawDiagramsAndSaveAsPdf(
        IDialogOwner owner,
        List<global::pJE.tJh> diagrams,
        DiagramOptions options,
        PageConfig pageConfig,
        ConfigPdfPageNumber configPdfPageNumber)
        {
            // The font-caching scope is disposed in finally even if Write throws. The page-number
            // callback runs only when Write reports success.
            IDisposable disposable = DocumentUnit.BeginFontCaching();
            try
            {
                if (Write(diagrams, options, pageConfig))
                    configPdfPageNumber.AfterWriteIsSuccess();
            }
            finally
            {
                if (disposable != null)
                    disposable.Dispose();
            }
        }

        public bool SupportsPreview
        {
            get { return true; }
        }

        public bool SupportsDirectSave
        {
            get { return true; }
        }

        public bool RequiresPrinter
        {
            get { return false; }
        }

        /// <summary>
        /// Every diagram is rendered into preview page items first, and Write runs only if the
        /// dialog closes with OK. Unlike DrawDiagramsAndSaveAsPdf, this path ignores Write's result
        /// and makes no page-number callback.
        /// </summary>
        public void PreviewDiagramsAndSaveAsPdf(
        IDialogOwner owner,
        List<global::pJE.tJh> diagrams,
        DiagramOptions options,
        PageConfig pageConfig,
        ConfigPdfPageNumber configPdfPageNumber)
        {
            List<PageItemControl> tabPageItemList = new List<PageItemControl>();
            PageItemsDialog itemsDialog;
            foreach (global::pJE.tJh diagram in diagrams)
                tabPageItemList.AddRange(SaveAsPdfPageItem(diagram, pageConfig, options));
            itemsDialog = new PageItemsDialog(tabPageItemList);
            tabPageItemList.ReleaseAll();
            if (itemsDialog.ShowAsDialog() == AxDialogResult.OK)
            {
                IDisposable disposable = DocumentUnit.BeginFontCaching();
                try
                {
                    Write(diagrams, options, pageConfig);
                }
                finally
                {
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds one preview page item per tile. It uses the same margin, scale and tile
        /// arithmetic as WritePages, but each tile gets its own page drawing context sized in
        /// 96-per-inch units instead of a command list.
        /// </summary>
        private static List<PageItemControl> SaveAsPdfPageItem(
      global::pJE.tJh diagram,
      PageConfig pageConfig,
      DiagramOptions options)
        {
            List<PageItemControl> tabPageItemList = new List<PageItemControl>();
            PaperMargins margins;
            SizeD printArea;
            double num1;
            SizeD pageSize;
            // For landscape output the configured print size is rotated before the margins and
            // printable area are computed, so the tiles follow the rotated page.
            if (!pageConfig.IsPrintPortrait)
            {
                SizeD sizeD = pageConfig.PrintSize;
                pageSize = sizeD.Rotate();
            }
            else
            {
                pageSize = pageConfig.PrintSize;
            }

            GetScaleAndMargins(pageSize, pageConfig, out margins, out printArea);
            num1 = GetScaleByScaleType(diagram, printArea, options, pageConfig.PrintResolution, pageConfig.IsMetric);
            Bounds bounds = diagram.Bounds;
            PointD extent = bounds.Size.ToPoint();
            SizeD sizeD5 = GetPrintTileSize(extent.ToSizeD(), printArea, num1);
            SizeD size = pageSize * 96.0;
            if (pageConfig.IsMetric)
                size = size * (1.0 / 25.4);
            // The tile counts are cast to int here, while WritePages compares the loop indices
            // against the double values directly.
            for (int y = 0; y < (int)sizeD5.Height; ++y)
            {
                for (int x = 0; x < (int)sizeD5.Width; ++x)
                {
                    IDrawingContext drawingContext = DrawingContextFactory.CreatePageContext(GraphicsServices.GetFactory(), LineHeightOptions.Default, size, false);
                    PageOverlayRenderer overlay = new PageOverlayRenderer(drawingContext, false, false, null);
                    overlay.SetActive(true);
                    PointD origin = new PointD(printArea.Width * y, printArea.Height * x);
                    Bounds clipBounds = new Bounds(margins.Left, margins.Top, printArea);
                    Bounds drawBounds = new Bounds(origin, printArea) / num1;
                    PointD offset = new PointD(margins.Left - printArea.Width * y, margins.Top - printArea.Height * x);
                    drawingContext.SetClip(clipBounds, CombineMode.Intersect);
                    drawingContext.TranslateTransform(offset);
                    drawingContext.ScaleTransform(num1, num1);
                    diagram.Draw(drawingContext, drawBounds, DrawingOptions.ShowBackgroundStyles);
                    diagram.DrawOverlay(overlay, false);
                    // The context is flushed before it is wrapped, so the page item is built from
                    // the completed drawing of this tile.
                    drawingContext.Flush();
                    PageItemControl tabPageItem = DrawingContextFactory.CreatePageItem(GraphicsServices.GetFactory(), drawingContext);
                    tabPageItemList.Add(tabPageItem);
                }
            }
            return tabPageItemList;
        }

        public class PrintHandler : PrintHandlerBase
        {
            /// <summary>
            /// The settings are passed by reference and marshalled as a pointer to a structure, and
            /// this method leaves them unchanged.
            /// </summary>
            public void Configure([MarshalAs(UnmanagedType.LPStruct)] ref PrintDeviceSettings settings)
            {
            }
        }
    }
}
