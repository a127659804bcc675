/*
 * Prints diagrams to PDF by tiling each diagram over as many pages as its scaled size needs. For
 * each diagram, margins and printable area are converted to 96-dpi units, an output scale is
 * picked from the iteration options, and the page grid follows from the scaled diagram size. The
 * same tiling math feeds two paths: RenderPreviewPages makes one image per page for the preview
 * dialog in InitialConfiguration, and DrawPagesAsCommandLists records each page as a Direct2D
 * command list for a PrintControl. Helpers also turn page sizes and margins into hundredths of an
 * inch for System.Drawing printing.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.InteropServices;
using Quaratia.Client;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Layers;
using Quaratia.Platform.Layout;
using Quaratia.Platform.RichTextServices;
using Quaratia.Platform.WpfControls;
using Quaratia.Platform.Windws;
using Quaratia.Platform.WinFormsControls;
using Quaratia.Projects;
using Quaratia.DocumentModel;
using Quaratia.ClientResources.Base;
using Quaratia.ClientResources.Core;
using Quaratia.ClientResources.Helpers;
using Quaratia.ClientResources.Platform.AxInterop;
using Rect = global::Geometry.Rect;
using AxImage = global::BrbP.Jrb4;

namespace Quaratia.Impl
{
    public partial class PdfPrintDelegate : IDiagramIterationDelegate
    {
        public void IterateDiagram(IHistory history, List<global::pJE.tJh> diagrams, PageIterationOptions options, IPrintOptions printOptions, IProgressIndicator indicator)
        {
            // PdfPrint runs inside the disposable scope from CreateOrderedDictionary, and the
            // indicator is marked completed only when PdfPrint returns true.
            using (DocumentObjectModel.CreateOrderedDictionary())
                if (PdfPrint(diagrams, options, printOptions))
                    indicator.MarkAsCompleted();
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool RequiresInitialConfiguration
        {
            get { return true; }
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool OverwriteExistingFiles
        {
            get { return true; }
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public bool DisplayPostOutputPrompt
        {
            get { return false; }
        }

        public void InitialConfiguration(IHistory history, List<global::pJE.tJh> diagrams, PageIterationOptions options, IPrintOptions printOptions, IProgressIndicator indicator)
        {
            // Preview pages are collected for every diagram in list order, so the dialog shows
            // them one diagram after another.
            var previewImages = new List<AxImage>();
            foreach (global::pJE.tJh diagram in diagrams)
            {
                previewImages.AddRange(RenderPreviewPages(diagram, printOptions, options));
            }

            var previewDialog = new PdfPreviewDialog(previewImages);
            CollectionHelper.ReleaseAll(previewImages);
            // Printing happens only when the dialog returns OK; any other result ends the method
            // without output.
            if (previewDialog.ShowDialog() == AxDialogResult.OK)
            {
                using (DocumentObjectModel.CreateOrderedDictionary())
                    PdfPrint(diagrams, options, printOptions);
            }
        }

        /// <summary>
        /// Lazily yields the paper sizes of a new PrinterSettings, which refers to the default
        /// printer; the collection is read only when enumeration starts.
        /// </summary>
        private static IEnumerable<PaperSize> GetPaperSizes()
        {
            var paperSizes = new PrinterSettings().PaperSizes;
            foreach (PaperSize paperSize in paperSizes)
            {
                yield return paperSize;
            }
        }

        /// <summary>
        /// Returns a PaperSize in hundredths of an inch, reusing a known printer paper size when
        /// the dimensions match exactly. For example, 210 x 297 mm becomes 8.27 x 11.69 inches,
        /// then 827 x 1169.
        /// </summary>
        static PaperSize GetCustomPaperSize(SizeValueType pageSize, bool pageSizeIsMetric, bool isPortrait)
        {
            if (pageSizeIsMetric)
            {
                // Rounding to two decimals before multiplying by 100 lets metric sizes compare
                // against the integer sizes that PaperSize reports.
                SizeValueType pageSizeInches = pageSize * 0.03937007874015748; //convert millimeters to inches
                pageSize = new SizeValueType(
                    MathUtil.Round(pageSizeInches.Width, 2, MidpointRounding.AwayFromZero),
                    MathUtil.Round(pageSizeInches.Height, 2, MidpointRounding.AwayFromZero));
            }
            pageSize = pageSize * 100d; //convert inches to hundredths of an inch

            //look for existing known paper size with these dimensions
            var paperSize = GetPaperSizes().FirstOrDefault(ps => ps.Width == pageSize.Width && ps.Height == pageSize.Height);

            // With no exact match, a custom size is built and the dimensions are truncated to int.
            if (paperSize == null)
                paperSize = new PaperSize(TIDS.PrintCustom, (int)pageSize.Width, (int)pageSize.Height);

            return paperSize;
        }

        /// <summary>
        /// Converts margins to hundredths of an inch, truncating each side. For example, 10 mm *
        /// 3.937 gives 39, and 0.5 inch * 100 gives 50.
        /// </summary>
        static Margins GetPrecisionMargins(RectValueType marginDifferences, bool marginDifferencesAreMetric)
        {
            double units = marginDifferencesAreMetric ? 3.937007874015748 : 100d;

            return new Margins(
                (int)(marginDifferences.Left * units),
                (int)(marginDifferences.Top * units),
                (int)(marginDifferences.Right * units),
                (int)(marginDifferences.Bottom * units));
        }

        /// <summary>
        /// Records one Direct2D command list per page and adds it to printControl. Pages are laid
        /// out as xi columns by yi rows, using the same geometry as RenderPreviewPages.
        /// </summary>
        static void DrawPagesAsCommandLists(global::pJE.tJh diagram, SharpDX.Direct2D1.DeviceContext context, IRenderCommands renderCommands, SharpDX.Direct2D1.PrintControl printControl, IPrintOptions printOptions, PageIterationOptions options, SizeValueType pageOuterSize)
        {
            SizeValueType scaledInnerSize;
            RectValueType printMargins;
            GetScaledPrintMarginsAndInnerSize(pageOuterSize, printOptions, out printMargins, out scaledInnerSize);
            double outputScale = GetPrintOutputScale(diagram, scaledInnerSize, options, printOptions.PrintResolution, printOptions.IsMetric);
            SizeValueType numPages = GetNumberOfPrintPages(diagram.Bounds.Size.ToPoint().ToSize(), scaledInnerSize, outputScale);

            //convert printer size back to 96 dpi
            SizeValueType pageSizeToConvert = pageOuterSize * 96d;
            if (printOptions.IsMetric)
                pageSizeToConvert = pageSizeToConvert * 0.03937007874015748;

            for (int xi = 0; xi < numPages.Height; xi++)
            {
                for (int yi = 0; yi < numPages.Width; yi++)
                {
                    // Each page gets a fresh command list set as the context target, so one page's
                    // drawing never lands on another page.
                    using (var printRender = new SharpDX.Direct2D1.CommandList(context))
                    {
                        context.Target = printRender;
                        using (D2DHelper.BeginPrinterDraw(context))
                        {
                            try
                            {
                                var renderContext = new DiagramRenderContext(renderCommands, false, false, null);
                                renderContext.SetForPrint(true);

                                // The transform and clip state is saved here and restored after
                                // drawing, because renderCommands is shared by every page in the
                                // loop.
                                var savedState = renderCommands.Save();
                                var innerOrigin = new PointValueType(scaledInnerSize.Width * xi, scaledInnerSize.Height * yi);
                                var printArea = new Rect(printMargins.Left, printMargins.Top, scaledInnerSize);
                                // drawArea is the tile in unscaled diagram coordinates, so only
                                // that region is drawn.
                                var drawArea = new Rect(innerOrigin, scaledInnerSize) / outputScale;
                                // Shifts the diagram so that this page's tile starts at the margin
                                // corner. For example, with inner width 720, xi = 1 and left
                                // margin 96, x = 96 - 720 = -624.
                                var drawOrigin = new PointValueType(printMargins.Left - scaledInnerSize.Width * xi, printMargins.Top - scaledInnerSize.Height * yi);

                                // Clipping is applied before translate and scale, so the clip
                                // rectangle stays in page coordinates and content from
                                // neighbouring tiles stays out of the margins.
                                renderCommands.Clip(printArea, Quaratia.Platform.Drawing.CombineMode.Intersect); //ensure clipping to margins
                                renderCommands.Translate(drawOrigin);
                                renderCommands.Scale(outputScale, outputScale);

                                diagram.Draw(renderCommands, drawArea, ClientSettings.ShowBackgroundStyles);
                                diagram.DrawInteractionUnit(renderContext, false);

                                //reset for next command list
                                renderCommands.Restore(savedState);
                            }
                            catch (Exception ex)
                            {
                                // The exception is logged and then rethrown, so the caller still
                                // sees it.
                                ExceptionLogger.Log(ex);
                                throw;
                            }
                        }
                        // A Direct2D command list must be closed before it can be handed to
                        // AddPage.
                        printRender.Close();

                        printControl.AddPage(printRender, D2DHelper.ToSize2F(pageSizeToConvert));
                    }
                }
            }
        }

        /// <summary>
        /// Returns resolution divided by printResolution, first converting to a per-millimetre
        /// value when isMetric is true.
        /// </summary>
        static double GetResolutionConvertedToIn(double resolution, double printResolution, bool isMetric)
        {
            if (isMetric)
                resolution = resolution * 0.03937007874015748;

            return resolution / printResolution;
        }

        static void GetScaledPrintMarginsAndInnerSize(SizeValueType sizeOnPrinter, IPrintOptions options, out RectValueType printMargins, out SizeValueType printArea)
        {
            RectValueType margins = options.PrintMargins;
            // printResolution cancels out, so scale is 96 for inches or 96 * 0.03937 (about 3.78)
            // for millimetres. This converts printer units to 96-dpi units.
            double scale = options.PrintResolution * GetResolutionConvertedToIn(96d, options.PrintResolution, options.IsMetric);

            //subtract margins to get size of printable area
            SizeValueType innerSize = sizeOnPrinter - new SizeValueType(margins.Width, margins.Height);

            printMargins = new RectValueType(margins.Left * scale, margins.Top * scale, margins.Right * scale, margins.Bottom * scale);
            printArea = innerSize * scale;
        }

        static double GetPrintOutputScale(global::pJE.tJh diagram, SizeValueType printArea, PageIterationOptions options, double printResolution, bool isMetric)
        {
            var diagramBounds = diagram.Bounds;
            SizeValueType diagramSize = diagramBounds.Size.ToPoint().ToSize();

            // This is the scale for printing at 100%, before any percentage or auto-fit is
            // applied; at 600 dpi it is 0.16.
            double screenToPrinterScale = 96d / printResolution; // screen to printer conversion
            if (isMetric)
                screenToPrinterScale = screenToPrinterScale * 0.03937007874015748;

            double printOutputScale;
            switch (options.Type)
            {
                case ScaleType.AutoScaleFit:
                    printOutputScale = GetScaleAuto(printArea, diagramSize, options.ScaleDownOnly, true);
                    break;
                case ScaleType.AutoScaleFill:
                    printOutputScale = GetScaleAuto(printArea, diagramSize, options.ScaleDownOnly, false);
                    break;
                case ScaleType.SetPercentScale:
                    // Percent and default scales return early, so the ScaleDownOnly cap below
                    // applies only to the two auto modes.
                    return options.Scale / 100d * screenToPrinterScale;
                default:
                    return screenToPrinterScale;
            }

            if (options.ScaleDownOnly)
                printOutputScale = Math.Min(printOutputScale, screenToPrinterScale);

            return printOutputScale;
        }

        /// <summary>
        /// Fit takes the smaller ratio so the whole diagram fits on one page; fill matches width
        /// only and can spill into extra rows. For example, area 720 x 960 and diagram 360 x 1920
        /// give ratios 2 and 0.5, so fit is 0.5 and fill is 2, or 1 with scaleDown.
        /// </summary>
        static double GetScaleAuto(SizeValueType printArea, SizeValueType diagramSize, bool scaleDown, bool fit)
        {
            SizeValueType ratio = printArea / diagramSize;
            double scale = fit ? Math.Min(ratio.Width, ratio.Height) : ratio.Width;

            if (scaleDown)
                scale = Math.Min(scale, 1d);

            return scale;
        }

        //width holds the number of page rows, height the number of page columns
        static SizeValueType GetNumberOfPrintPages(SizeValueType diagramSize, SizeValueType printArea, double printOutputScale)
        {
            // A partly filled page counts as a whole page. For example, a diagram of 2000 x 3000
            // at scale 1 on an area of 720 x 960 gives ceil(2.78) = 3 columns and ceil(3.125) = 4
            // rows, returned as (4, 3).
            SizeValueType scaledDiagramSize = diagramSize * printOutputScale;

            double columns = MathUtil.Ceiling(scaledDiagramSize.Width / printArea.Width);

            return new SizeValueType(MathUtil.Ceiling(scaledDiagramSize.Height / printArea.Height), columns);
        }

        /// <summary>
        /// Builds one preview image per page with the same tiling as DrawPagesAsCommandLists. Each
        /// page gets its own render commands sized to the page in 96-dpi units, so no save and
        /// restore is needed.
        /// </summary>
        static List<AxImage> RenderPreviewPages(global::pJE.tJh diagram, IPrintOptions printOptions, PageIterationOptions options)
        {
            var previewImages = new List<AxImage>();

            SizeValueType pageSizeOnPrinter;
            //exchange width/height if landscape - paper size is always portrait
            if (!printOptions.IsPrintPortrait)
                pageSizeOnPrinter = printOptions.PrintSize.Swapped();
            else
                pageSizeOnPrinter = printOptions.PrintSize;

            SizeValueType scaledInnerSize;
            RectValueType printMargins;
            GetScaledPrintMarginsAndInnerSize(pageSizeOnPrinter, printOptions, out printMargins, out scaledInnerSize);
            double outputScale = GetPrintOutputScale(diagram, scaledInnerSize, options, printOptions.PrintResolution, printOptions.IsMetric);
            SizeValueType numPages = GetNumberOfPrintPages(diagram.Bounds.Size.ToPoint().ToSize(), scaledInnerSize, outputScale);

            SizeValueType pageSize = pageSizeOnPrinter * 96d;
            if (printOptions.IsMetric)
                pageSize = pageSize * 0.03937007874015748;

            for (int xi = 0; xi < numPages.Height; xi++)
            {
                for (int yi = 0; yi < numPages.Width; yi++)
                {
                    // A new render target per page keeps tiles apart; it is closed before being
                    // turned into an image.
                    IRenderCommands renderCommands = RenderCommandsFactory.Create(DrawingPlatform.GetCurrent(), LineHeightOptions.Default, pageSize, false);
                    var renderContext = new DiagramRenderContext(renderCommands, false, false, null);
                    renderContext.SetForPrint(true);

                    var innerOrigin = new PointValueType(scaledInnerSize.Width * xi, scaledInnerSize.Height * yi);
                    var printArea = new Rect(printMargins.Left, printMargins.Top, scaledInnerSize);
                    var drawArea = new Rect(innerOrigin, scaledInnerSize) / outputScale;
                    var drawOrigin = new PointValueType(printMargins.Left - scaledInnerSize.Width * xi, printMargins.Top - scaledInnerSize.Height * yi);

                    renderCommands.Clip(printArea, Quaratia.Platform.Drawing.CombineMode.Intersect); //ensure clipping to margins
                    renderCommands.Translate(drawOrigin);
                    renderCommands.Scale(outputScale, outputScale);

                    diagram.Draw(renderCommands, drawArea, ClientSettings.ShowBackgroundStyles);
                    diagram.DrawInteractionUnit(renderContext, false);
                    // Closing ends recording, so CreateImage in the next step can turn the
                    // commands into an image.
                    renderCommands.Close();

                    AxImage previewImage = RenderCommandsFactory.CreateImage(DrawingPlatform.GetCurrent(), renderCommands);
                    previewImages.Add(previewImage);
                }
            }

            return previewImages;
        }

        public class PrintResult : FrameworkElement
        {
            public void Draw([MarshalAs(UnmanagedType.LPStruct)] ref RenderEventData data)
            {
            }
        }
    }
}
