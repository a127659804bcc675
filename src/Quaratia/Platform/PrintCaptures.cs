/*
 * Works out how each selected capture is tiled across printed pages, then either draws every tile
 * into a Direct2D command list handed to a print control or draws each tile into a bitmap for a
 * preview dialog. Both paths run the same steps in the same order: margins and printable size in
 * DIPs from the PageData, then a scale picked by the ScaleType, then a ceiling-rounded tile count,
 * then per tile a clip, translate and scale before the capture is rendered. Execute passes work to
 * ExecutePrint inside an OperationsManager scope, and the preview path prints again the same way
 * only when the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Quaratia.Pub.Forms.Plugins;
using Quaratia.Platform;
using Quaratia.Pub.Forms.Properties;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Rendering;
using Quaratia.Platform.RichTextServices;
using Quaratia.DocumentModel;
using System.Drawing.Printing;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;

namespace Quaratia.Platform
{
    public partial class PrintCaptures : Operation
    {
        /// <summary>
        /// Yields the paper sizes of a new PrinterSettings, that is, of the default printer, one at
        /// a time as the caller enumerates.
        /// </summary>
        private static IEnumerable<PaperSize> GetDefaultPaperSizes()
        {
            PrinterSettings printerSettings = new PrinterSettings();
            foreach (PaperSize paperSize in printerSettings.PaperSizes)
                yield return paperSize;
        }

        /// <summary>
        /// Converts the size to hundredths of an inch and returns the first default-printer paper
        /// size with exactly that width and height. If none matches, it returns a custom size named
        /// Tr.OtherPaperSize. For example, metric 210 x 297 becomes 8.27 x 11.69 inches after
        /// rounding to two places, then 827 x 1169. A size of 8.5 x 11 with metric off becomes 850
        /// x 1100.
        /// </summary>
        private static PaperSize FindPaperSize(Size size, bool isMetricOn, bool isPortrait)
        {
            Size pageSize = size;
            if (isMetricOn)
            {
                // Rounding to two decimals before scaling by 100 is what lets a converted
                // millimetre size equal a whole-number printer size.
                Size sizeInInches = pageSize * 0.03937007874015748;
                pageSize = new Size(Math.Round(sizeInInches.Width, 2, MidpointRounding.AwayFromZero), Math.Round(sizeInInches.Height, 2, MidpointRounding.AwayFromZero));
            }

            pageSize = pageSize * 100d;
            Func<PaperSize, bool> areTheSame = (PaperSize paperSize) => paperSize.Width == pageSize.Width && paperSize.Height == pageSize.Height;
            return GetDefaultPaperSizes().FirstOrDefault(areTheSame) ?? new System.Drawing.Printing.PaperSize(Tr.OtherPaperSize, (int)pageSize.Width, (int)pageSize.Height);
        }

        /// <summary>
        /// Margins are cast to int, so fractions of a hundredth of an inch are dropped. Metric 10
        /// gives 39, and 0.5 inch gives 50.
        /// </summary>
        private static System.Drawing.Printing.Margins MakePrintMargins(Thickness thickness, bool isMetricOn)
        {
            // The 100 is because when these values get applied they get divided by 100.
            double mulitplyingFactor = 100;
            if (isMetricOn)
                mulitplyingFactor = 3.937007874015748;      // millimetres to hundreths of an inch

            return new System.Drawing.Printing.Margins(
                (int)(thickness.Left * mulitplyingFactor),
                (int)(thickness.Top * mulitplyingFactor),
                (int)(thickness.Right * mulitplyingFactor),
                (int)(thickness.Bottom * mulitplyingFactor));
        }

        /// <summary>
        /// Prints one capture: for each tile it points the target at a fresh command list, renders
        /// into it, closes it and adds it to printControl as a page of the full page size in DIPs.
        /// The command list is disposed in the finally block, even when rendering throws.
        /// </summary>
        private static void RenderPage(global::pJE.tJh diagram, SharpDX.Direct2D1.DeviceContext target, IGraphics graphics, SharpDX.Direct2D1.PrintControl printControl, PageData info, PrintScaleInfo scaleInfo, Size pageSize)
        {
            Thickness pageMargins;
            Size printableSize;
            GetMarginsAndScaledPageSizeInDips(pageSize, info, out pageMargins, out printableSize);
            double num = GetScaleToMakePagesWhenUnscaled(diagram, printableSize, scaleInfo, info.PrintResolution, info.IsMetric);
            Rect bounds = diagram.Bounds;
            // The returned Size carries the row count in Width and the column count in Height, so
            // the outer loop below steps i across columns and j down rows.
            Size size = GetPageCountInContentScale(bounds.Size.ToSize(), printableSize, num);
            // Inches times 96 gives DIPs. For metric, millimetres are first taken to inches, so
            // 210 becomes about 793.7.
            Size pageSizeInDips = pageSize * 96d;
            if (info.IsMetric)
                pageSizeInDips = pageSizeInDips * 0.03937007874015748;

            for (int i = 0; i < size.Height; ++i)
            {
                for (int j = 0; j < size.Width; ++j)
                {
                    var commandList = new SharpDX.Direct2D1.CommandList(target);
                    try
                    {
                        target.Target = commandList;
                        using (target.Scope())
                        {
                            try
                            {
                                var rendererCoordsTransform = new RendererCoordsTransform(graphics, false, false, null);
                                rendererCoordsTransform.UpdateRenderElementForPrinting = true;
                                // Save and Restore keep this tile's clip, translation and scale
                                // from carrying into the next page.
                                GraphicsState state = graphics.Save();
                                Vector vector2 = new Vector(printableSize.Width * i, printableSize.Height * j);
                                Rect printableArea = new Rect(pageMargins.Left, pageMargins.Top, printableSize);
                                // The tile's area in scaled units is divided by the scale to get
                                // the part of the capture, in content units, that falls on this
                                // page.
                                Rect rect = new Rect(vector2, printableSize) / num;
                                // Shifts the tile's top-left to the page's top-left margin. The
                                // clip to the printable area keeps neighbouring tiles out of the
                                // margins.
                                Vector vector3 = new Vector(pageMargins.Left - printableSize.Width * i, pageMargins.Top - printableSize.Height * j);
                                graphics.IntersectClip(printableArea, CombineMode.Intersect);
                                graphics.Translate(vector3);
                                graphics.Scale(num, num);
                                diagram.Render(graphics, rect, BackgroundSettings.ShowBackgroundStyles);
                                diagram.Render(rendererCoordsTransform, false);
                                graphics.Restore(state);
                            }
                            catch (Exception ex)
                            {
                                // Logged and then rethrown, so the finally below still disposes
                                // the command list and the error still reaches the caller.
                                ExceptionLogger.Log(ex);
                                throw;
                            }
                        }
                        commandList.Close();
                        printControl.AddPage(commandList, new SharpDX.Size2F((float)pageSizeInDips.Width, (float)pageSizeInDips.Height));
                    }
                    finally
                    {
                        if (commandList != null)
                            ((IDisposable)commandList).Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Gives device-independent pixels per resolution unit. With dpi 96 and resolution 96 in
        /// inches the result is 1. With metric on, the 96 is first multiplied by the
        /// millimetres-per-inch factor.
        /// </summary>
        private static double FromResolutionToScale(double dpi, double resolution, bool isMetric)
        {
            if (isMetric)
                dpi = dpi * 0.03937007874015748;

            return dpi / resolution;
        }

        private static void GetMarginsAndScaledPageSizeInDips(Size pagesize, PageData printControl, out Thickness pageMargins, out Size scaledPageSizeInDips)
        {
            // Multiplying by PrintResolution cancels the division inside FromResolutionToScale, so
            // the multiplier is 96 for inches or about 3.78 for millimetres. For example, an 8.5 x
            // 11 inch page with margin Width 1 and Height 1 gives a printable size of 720 x 960
            // DIPs.
            double resolutionToMeterMultiplier = printControl.PrintResolution * FromResolutionToScale(96.0, printControl.PrintResolution, printControl.IsMetric);
            Thickness printMargins = printControl.PrintMargins;
            Size printableSize = pagesize - new Size(printMargins.Width, printMargins.Height);
            pageMargins = new Thickness(printMargins.Left * resolutionToMeterMultiplier, printMargins.Top * resolutionToMeterMultiplier, printMargins.Right * resolutionToMeterMultiplier, printMargins.Bottom * resolutionToMeterMultiplier);
            scaledPageSizeInDips = printableSize * resolutionToMeterMultiplier;
        }

        /// <summary>
        /// ActualSize returns the percentage times the device scale; at Scale 100 and resolution 96
        /// that is 1. The fit modes use GetScaleForFit, and with ScaleDownOnly set they are also
        /// capped at the device scale. Any other type uses the device scale alone.
        /// </summary>
        private static double GetScaleToMakePagesWhenUnscaled(global::pJE.tJh renderContent, Size scaledPageSizeInDips, PrintScaleInfo printInfo, double printResolution, bool isMetricOn)
        {
            double num;
            Rect bounds = renderContent.Bounds;
            Size contentSize = bounds.Size.ToSize();
            double fullResolutionScale = 96.0 / printResolution;
            if (isMetricOn)
                fullResolutionScale = fullResolutionScale * 0.03937007874015748;

            switch (printInfo.Type)
            {
                case ScaleType.ActualSize:
                    return printInfo.Scale / 100d * fullResolutionScale;
                case ScaleType.FitWidth:
                    num = GetScaleForFit(contentSize, scaledPageSizeInDips, printInfo.ScaleDownOnly, false);
                    if (!printInfo.ScaleDownOnly)
                        break;
                    return Math.Min(num, fullResolutionScale);
                case ScaleType.FitToPage:
                    num = GetScaleForFit(contentSize, scaledPageSizeInDips, printInfo.ScaleDownOnly, true);
                    if (!printInfo.ScaleDownOnly)
                        break;
                    return Math.Min(num, fullResolutionScale);
                default:
                    return fullResolutionScale;
            }
            return num;
        }

        /// <summary>
        /// Takes the ratio of printable size to content size on each axis. FitToPage uses the
        /// smaller ratio and fit-width uses only the width ratio. With scaleDownOnly the result is
        /// capped at 1. For example, printable 720 x 960 and content 1440 x 960 give ratios 0.5 and
        /// 1, so fit-to-page yields 0.5.
        /// </summary>
        private static double GetScaleForFit(Size contentSize, Size printableAreaSize, bool scaleDownOnly, bool fitToPage)
        {
            double num = double.MaxValue;
            var size = (printableAreaSize / contentSize);
            if (fitToPage)
                num = Math.Min(size.Width, size.Height);
            else
                num = size.Width;

            if (!scaleDownOnly)
                return num;

            return Math.Min(num, 1.0);
        }

        /// <summary>
        /// Rounds up the scaled content size divided by the page size on each axis. Content 1440 x
        /// 960 at scale 1 on 720 x 960 pages gives 2 columns and 1 row, returned as Size(1, 2).
        /// Empty content gives zero pages.
        /// </summary>
        private static Size GetPageCountInContentScale(Size contentSize, Size pageSize, double scale)
        {
            Size pageCountInScaledContent = contentSize * scale;
            var width = Math.Ceiling(pageCountInScaledContent.Width / pageSize.Width);
            var height = Math.Ceiling(pageCountInScaledContent.Height / pageSize.Height);
            return new Size(height, width);
        }

        public void Execute(Project project, List<global::pJE.tJh> selectedCaptures, PrintScaleInfo scaling, PageData printControl, ProgressOperation currOp)
        {
            using (OperationsManager.Scope())
            {
                // currOp is completed only when ExecutePrint reports success.
                if (ExecutePrint(selectedCaptures, scaling, printControl))
                    currOp.Complete();
            }
        }

        public bool HandlesPreview
        {
            get { return true; }
        }

        public bool HandlesPrint
        {
            get { return true; }
        }

        public bool IsPageLevel
        {
            get { return false; }
        }

        /// <summary>
        /// Builds the preview bitmaps for all captures in selection order. When the dialog returns
        /// OK it prints by running ExecutePrint again; the bitmaps are not reused for that.
        /// </summary>
        public void ExecutePreview(Project project, List<global::pJE.tJh> selectedCaptures, PrintScaleInfo scaling, PageData printControl, ProgressOperation currOp)
        {
            var list = new List<IBitmap>();
            foreach (global::pJE.tJh diagram in selectedCaptures)
                list.AddRange(GetPageInfosForDiagram(diagram, printControl, scaling));

            var previewForm = new PrintPreviewForm(list);
            CollectionUtil.Freeze(list);
            if (previewForm.ShowDialog() == AxDialogResult.OK)
            {
                using (OperationsManager.Scope())
                    ExecutePrint(selectedCaptures, scaling, printControl);
            }
        }

        /// <summary>
        /// Mirrors RenderPage's tiling, but gives each tile its own graphics the size of a full
        /// page in DIPs and turns it into a bitmap. Non-portrait pages use the size from
        /// PrintSize.Swap().
        /// </summary>
        private static List<IBitmap> GetPageInfosForDiagram(global::pJE.tJh diagram, PageData printControl, PrintScaleInfo scaling)
        {
            var list = new List<IBitmap>();
            Thickness pageMargins;
            Size printableSize;
            Size pageSize = printControl.IsPrintPortrait ? printControl.PrintSize : printControl.PrintSize.Swap();

            GetMarginsAndScaledPageSizeInDips(pageSize, printControl, out pageMargins, out printableSize);
            double scale = GetScaleToMakePagesWhenUnscaled(diagram, printableSize, scaling, printControl.PrintResolution, printControl.IsMetric);
            Rect bounds = diagram.Bounds;
            Size pageCount = GetPageCountInContentScale(bounds.Size.ToSize(), printableSize, scale);
            Size pageSizeInDips = pageSize * 96d;
            if (printControl.IsMetric)
                pageSizeInDips = pageSizeInDips * 0.03937007874015748;

            for (int i = 0; i < pageCount.Height; ++i)
            {
                for (int j = 0; j < pageCount.Width; ++j)
                {
                    IGraphics graphics = BitmapFactory.CreateGraphics(PlatformFactory.GetDrawingContext(), LineHeightOptions.Default, pageSizeInDips, false);
                    var rendererCoordsTransform = new RendererCoordsTransform(graphics, false, false, null);
                    rendererCoordsTransform.UpdateRenderElementForPrinting = true;

                    Vector offset = new Vector(printableSize.Width * i, printableSize.Height * j);
                    Rect printableArea = new Rect(pageMargins.Left, pageMargins.Top, printableSize);
                    Rect contentArea = new Rect(offset, printableSize) / scale;
                    Vector translation = new Vector(pageMargins.Left - printableSize.Width * i, pageMargins.Top - printableSize.Height * j);
                    graphics.IntersectClip(printableArea, CombineMode.Intersect);
                    graphics.Translate(translation);
                    graphics.Scale(scale, scale);
                    diagram.Render(graphics, contentArea, BackgroundSettings.ShowBackgroundStyles);
                    diagram.Render(rendererCoordsTransform, false);
                    // Flushed before the bitmap is made from this graphics, so the drawing above
                    // has been issued.
                    graphics.Flush();

                    IBitmap page = BitmapFactory.CreateBitmap(PlatformFactory.GetDrawingContext(), graphics);
                    list.Add(page);
                }
            }
            return list;
        }

        /// <summary>
        /// Receives print document package status callbacks and ignores them; the status struct is
        /// marshalled by reference as LPStruct.
        /// </summary>
        public class PackageStatusHandler : IPrintDocumentPackageStatusEvent
        {
            public void PackageStatusUpdated([MarshalAs(UnmanagedType.LPStruct)] ref PrintDocumentPackageStatus status)
            {
            }
        }
    }
}
