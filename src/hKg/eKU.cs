/*
 * Helpers that bring image files into diagram objects and then flip, crop and shrink those images
 * through editor commands. Files are chosen in a file dialog or passed as a path, copied into
 * memory and decoded. Vector files are checked by parsing them, and other files go through IyKk,
 * which normalizes the bitmap format and bit depth and may shrink large images. Flip, set-image
 * and optimize actions collect their property changes into one command and hand it to the editor's
 * mMUh, so each action is a single edit. The crop helpers map a rectangle or an edge offset in
 * diagram units onto image pixels, for each interaction state that has an image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Quaratia.Client.DiagramEditing.ObjectEditors;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.RichTextServices;
using TextUtil = global::MelsaVan.StringExtensions;
using PointD = global::Geometry.Vector2D;
using ImageData = BmV.ImageAsset;
using DiagramObject = YJv.oJ2;
using BitmapImage = ox7b.IImage;
using RectD = gxqi.Qxqy;
using SizeD = global::Quaratia.SizeD;
using CompoundCommand = gcD.wce;
using CommandEditBase = MelsaVanLib.Edits.CommandEditBase;
using SetPropertiesCommand = eh0.dht;
using L10N = hVv.VV2;
using PlatformServices = AppRuntime.AppHost;
using IMutationPerformer = PM6.RMZ;
using IEditorView = PM6.RMZ;
using EditorDlgs = g0X.r0p;
using BitmapCanvas = Ix7j.jx7C;
using ClipboardContent = I2Z.b24;
using ImageDataFactory = lvt.gvv;
using FileTypes = IVT.HVG;
using ObjectStyle = HxxX.lxxp;
using ObjectContainer = gzw.qzn;
using DoubleUtil = global::Quaratia.Platform.MathUtil;

namespace hKg
{
    public static partial class eKU
    {
        /// <summary>
        /// Returns null when the dialog is cancelled, the file is missing or any step throws.
        /// optimizeMode follows OptimizeIfLarge: 0 asks the user, 1 always shrinks large images, -1
        /// never does; storeOriginal is passed through to the ImageData that is built.
        /// </summary>
        public static ImageData? eyKR(object path, bool allowVector,
            // for not telling the user about failures
            bool silent = false,
            // whether to offer optimizing large images
            int optimizeMode = 0,
            bool storeOriginal = true)
        {
            // figure out where we can get a file
            if (TextUtil.IsNullOrEmpty(path)) path = JyKQ(allowVector);
            // An empty path here means the user cancelled the dialog.
            if (TextUtil.IsNullOrEmpty(path)) return null;
            // Every exception below, including a vector file that fails to parse, ends in the
            // catch block. There it shows a message unless silent is set, and then returns null.
            try
            {
                // get the format
                string extension = FileTypes.Extension(path);

                // don't optimize vector images
                if (FileTypes.yTxF(extension) & allowVector)
                {
                    // A vector file that does not exist gives null without a message, unlike a
                    // missing bitmap file.
                    if (File.Exists((string)path))
                    {
                        Stream stream0;
                        using (var stream = File.OpenRead((string)path))
                        {
                            // keep a copy of the file in memory
                            stream0 = CopyToMemoryStream(stream);
                            // The parsed result and the reader are discarded; loading only serves
                            // as a check, since a file that cannot be parsed throws and goes to
                            // the catch block.
                            XmlReader reader;
                            SvgImport.SvgImage.Load(stream0, out reader);
                            stream.Close();
                        }
                        // The in-memory copy outlives the using block, so the ImageData keeps its
                        // bytes after the file handle is released.
                        return new ImageData(stream0, extension, (string)null, storeOriginal);
                    }
                    else
                    {
                        return null;
                    }
                }

                // load in an image to the software
                return IyKk(ReadFileIntoImage(path, out extension), extension, optimizeMode, storeOriginal);
            }
            catch (Exception)
            {
                // The first localized string is formatted with the path and the second is used as
                // the caption.
                if (!silent)
                {
                    PlatformServices.ShowMessage(L10N.IT1i(StringTable.Get(197684), new object[] { path }), L10N.DT1g(StringTable.Get(197750)));
                }
                return null;
            }
        }

        /// <summary>
        /// Only 48 and 64 bits per pixel count as high depth; every other depth returns false.
        /// </summary>
        private static bool IsHighBitDepth(object bitmap)
        {
            long bitsPerPixel = ((BitmapImage)bitmap).GetBitsPerPixel();
            if (bitsPerPixel == 48L)
            {
                return true;
            }
            return bitsPerPixel == 64L;
        }

        /// <summary>
        /// Draws the bitmap at the origin onto a fresh bitmap of the same size made by iCx8. The
        /// canvas is disposed once drawing ends, and the new bitmap is returned.
        /// </summary>
        private static BitmapImage ConvertToStandardDepth(object bitmap)
        {
            BitmapCanvas canvas;
            BitmapImage result = PlatformServices.DebugConsole.iCx8(((BitmapImage)bitmap).Size, LineHeightOptions.Browser, out canvas, false, true);
            using (canvas)
            {
                canvas.yCxI((BitmapImage)bitmap, PointD.Zero);
            }
            return result;
        }

        /// <summary>
        /// Mirrors by scaling one axis by -1 and translating by minus the width or height on that
        /// axis, so the mirrored drawing lands back inside a canvas of the same size rather than at
        /// negative coordinates.
        /// </summary>
        private static BitmapImage FlipBitmap(object bitmap, bool horizontal)
        {
            BitmapImage source = (BitmapImage)bitmap;
            BitmapCanvas canvas;
            BitmapImage result = PlatformServices.DebugConsole.iCx8(source.Size, LineHeightOptions.Browser, out canvas, false, true);
            // For horizontal, x is mirrored and y is kept; for vertical it is the other way round.
            int scaleX = horizontal ? -1 : 1;
            int scaleY = horizontal ? 1 : -1;
            canvas.LCxJ(scaleX, scaleY);
            if (horizontal)
            {
                canvas.BCxN((double)(-source.Width), 0d);
            }
            else
            {
                canvas.BCxN(0d, (double)(-source.Height));
            }
            canvas.yCxI(source, PointD.Zero);
            canvas.Dispose();
            return result;
        }

        /// <summary>
        /// Flips the images of the selected image boxes
        /// </summary>
        /// <param name="editor">The current editor</param>
        /// <param name="horizontal">True to flip horizontally, false to flip vertically</param>
        public static void EyKg(object editor, bool horizontal = false)
        {
            // Only ImageBox objects in the selection are flipped. With none selected, an empty
            // compound command is still passed to mMUh.
            List<ImageBox> imageBoxes = ((IMutationPerformer)editor).Selection.OfType<ImageBox>().ToList();
            List<SetPropertiesCommand> commands = new List<SetPropertiesCommand>();
            foreach (ImageBox imageBox in imageBoxes)
            {
                ImageData image = imageBox.Image;
                // The flipped bitmap is a temporary. The finally block disposes it once LvCe has
                // built the new ImageData from it.
                BitmapImage flipped = FlipBitmap(image.GetImage(), horizontal);
                try
                {
                    image = imageBox.Image;
                    // The source extension is kept, and -1 is passed as the resolution, as IyKk
                    // does when it has no resolution to keep.
                    ImageData flippedImage = ImageDataFactory.LvCe(flipped, image.GetExtension(), -1d, true);
                    commands.Add(myKK<ImageBox>(imageBox, flippedImage));
                }
                finally
                {
                    if (flipped != null)
                    {
                        flipped.Dispose();
                    }
                }
            }
            ((IMutationPerformer)editor).mMUh(new CompoundCommand(commands), true);
        }

        /// <summary>
        /// Passing a null path makes eyKR open the file dialog. Failures show a message, and large
        /// images prompt the user.
        /// </summary>
        public static ImageData? OyKP(bool allowVector = false)
        {
            return eyKR(null, allowVector, false, 0, true);
        }

        /// <summary>
        /// Order of steps: fix the format, optionally shrink, then reduce the bit depth. The
        /// bit-depth step works on the shrunk bitmap when shrinking produced one.
        /// </summary>
        public static ImageData IyKk(object bitmap, string extension = "", int optimizeMode = 0, bool storeOriginal = true)
        {
            BitmapImage source = (BitmapImage)bitmap;
            // The scale factor is read before any conversion, so the final ImageData keeps the
            // source resolution on the high-bit-depth path.
            double resolution = source.GetScaleFactor();
            // Unknown and MemoryBmp formats are converted by tvCF. The original bitmap is disposed
            // and the extension is replaced by a fixed one.
            if (source.GetFormat() == AxImageFormat.Unknown || source.GetFormat() == AxImageFormat.MemoryBmp)
            {
                // in-memory bitmaps get a real format first
                BitmapImage converted = ImageDataFactory.tvCF(source);
                source.Dispose();
                source = converted;
                extension = StringTable.Get(2594);
            }
            ImageData optimized = ImageData.Empty;
            // With -1 no size check is made and optimized stays Empty. The method then returns a
            // fresh ImageData built from source.
            if (optimizeMode != -1)
            {
                optimized = OptimizeIfLarge(ImageDataFactory.LvCe(source, "", -1d, true), optimizeMode);
                // When shrinking succeeded, later steps continue from the optimized image's
                // bitmap.
                if (optimized.HasStream())
                {
                    source = optimized.GetImage();
                }
            }
            // A 48 or 64 bpp bitmap is redrawn at standard depth. The temporary is disposed after
            // LvCe, and this path returns with the caller's extension and storeOriginal.
            if (IsHighBitDepth(source))
            {
                BitmapImage standard = ConvertToStandardDepth(source);
                try
                {
                    return ImageDataFactory.LvCe(standard, extension, resolution, storeOriginal);
                }
                finally
                {
                    if (standard != null)
                    {
                        standard.Dispose();
                    }
                }
            }
            // Not shrunk: the ImageData is built with an empty extension and -1 resolution.
            // Shrunk: the optimized ImageData is returned as it is.
            if (!optimized.HasStream())
            {
                return ImageDataFactory.LvCe(source, "", -1d, true);
            }
            return optimized;
        }

        /// <summary>
        /// Lets the user choose an image and puts it on the selected shapes or image boxes
        /// </summary>
        /// <param name="editor">The current editor</param>
        /// <param name="shapes">True for the selected shapes, false for the selected image boxes</param>
        public static void yyK3(object editor, bool shapes)
        {
            // Vector files are allowed here. A null result, from a cancel or a failure, ends the
            // action without creating any command.
            ImageData? image = eyKR(null, true, false, 0, true);
            if (!image.HasValue)
            {
                return;
            }
            if (shapes)
            {
                ((IMutationPerformer)editor).mMUh(oyK1<VectorShape>(((IMutationPerformer)editor).Selection.OfType<VectorShape>(), image.Value, editor), true);
            }
            else
            {
                ((IMutationPerformer)editor).mMUh(oyK1<ImageBox>(((IMutationPerformer)editor).Selection.OfType<ImageBox>(), image.Value, editor), true);
            }
        }

        /// <summary>
        /// Builds one compound command that sets the same image on each object. It also warns once,
        /// near the first object, when the image carries an SVG warning.
        /// </summary>
        public static CommandEditBase oyK1<T>(IEnumerable<T> objects, ImageData image, object editor) where T : DiagramObject
        {
            // Materialized once, so Any, First and Select all see the same items and the source is
            // enumerated only once.
            objects = objects.ToList();
            if (objects.Any())
            {
                // tell the user about problems with the image
                Tuple<string, string> warning = image.GetSvgWarning();
                if ((object)warning != null)
                {
                    // The warning's two strings go to the dialog, placed at the screen point just
                    // right and below the first object's location.
                    EditorDlgs.VswQ(warning.Item1, warning.Item2, ((IEditorView)editor).PointToScreen(((DiagramObject)objects.First()).Location + PointD.One), true);
                }
            }
            return new CompoundCommand(objects.Select(obj => myKK<T>(obj, image)));
        }

        /// <summary>
        /// The command is created for the single object before its image property is changed.
        /// </summary>
        public static SetPropertiesCommand myKK<T>(T obj, ImageData image) where T : DiagramObject
        {
            SetPropertiesCommand command = new SetPropertiesCommand(new List<T> { obj }, false, null);
            DiagramObject target = (DiagramObject)obj;
            // An image with no stream is replaced by ImageData.Placeholder, so the property is
            // never set to an empty image.
            ImageData value = image.HasStream() ? image : ImageData.Placeholder;
            target.I0MJ(PName.IMAGE, (object)value, true, true);
            return command;
        }

        /// <summary>
        /// Shows an open-file dialog that starts in the last import folder, and returns the chosen
        /// path or null when the dialog does not return OK.
        /// </summary>
        public static string JyKQ(bool allowVector = false)
        {
            string path = null;
            DxCS.ixCM dialog = new DxCS.ixCM();
            dialog.InitialDirectory = ets.AppSettings.LastImportFolder;
            // The all-images filter pattern depends on whether vector files are allowed.
            string allImagesFilter = allowVector ? StringTable.Get(197880) : StringTable.Get(197792);
            // Entries come in pairs of a localized label and a pattern: seven pairs, fourteen
            // entries in all.
            List<string> filters = new List<string>();
            filters.Add(L10N.DT1g(StringTable.Get(197980)));
            filters.Add(allImagesFilter);
            filters.Add(L10N.DT1g(StringTable.Get(198014)));
            filters.Add(StringTable.Get(198042));
            filters.Add(L10N.DT1g(StringTable.Get(198082)));
            filters.Add(StringTable.Get(18626));
            filters.Add(L10N.DT1g(StringTable.Get(18688)));
            filters.Add(StringTable.Get(18704));
            filters.Add(L10N.DT1g(StringTable.Get(198134)));
            filters.Add(StringTable.Get(198144));
            filters.Add(L10N.DT1g(StringTable.Get(198158)));
            filters.Add(StringTable.Get(198168));
            filters.Add(L10N.DT1g(StringTable.Get(198182)));
            filters.Add(StringTable.Get(2584));
            // The vector pair goes in at index Count - 6, which is 14 - 6 = 8. It lands after the
            // fourth pair and before the last three.
            if (allowVector)
            {
                // offer vector images before the last filters
                filters.InsertRange(filters.Count - 6, new List<string> { L10N.DT1g(StringTable.Get(198204)), StringTable.Get(198256) });
            }
            dialog.xWXF(filters.ToArray());
            if (PlatformServices.Services.VCtd(dialog) == AxDialogResult.OK)
            {
                // The folder is remembered only on OK, so a cancelled dialog leaves the setting
                // unchanged.
                ets.AppSettings.LastImportFolder = Path.GetDirectoryName(dialog.FileName);
                path = dialog.FileName;
            }
            return path;
        }

        public static BitmapImage LoadBitmapFromFile(object path)
        {
            string extension;
            BitmapImage bitmap = ReadFileIntoImage(path, out extension);
            // The bitmap's name is set to the file path it was read from.
            bitmap.Name = (string)path;
            return bitmap;
        }

        /// <summary>
        /// Returns null and an empty extension when the file does not exist. Otherwise the
        /// extension is taken from the path.
        /// </summary>
        private static BitmapImage ReadFileIntoImage(object path, out string extension)
        {
            BitmapImage bitmap = null;
            extension = "";
            if (!File.Exists((string)path))
            {
                return bitmap;
            }
            // The file is copied into memory and closed before rCxk decodes it, so the decoded
            // bitmap reads from the memory copy, not the file.
            FileStream file = File.OpenRead((string)path);
            Stream stream = CopyToMemoryStream(file);
            file.Close();
            file.Dispose();
            extension = FileTypes.Extension(path);
            bitmap = PlatformServices.DebugConsole.rCxk(stream, false, true);
            return bitmap;
        }

        /// <summary>
        /// Reads the source in 4000-byte chunks until Read returns 0. For example, 10000 bytes take
        /// reads of 4000, 4000 and 2000, then a final read of 0. The source itself is not closed
        /// here.
        /// </summary>
        private static Stream CopyToMemoryStream(object source)
        {
            Stream result = PlatformServices.Services.WClT();
            byte[] buffer = new byte[4000];
            int read;
            while ((read = ((Stream)source).Read(buffer, 0, buffer.Length)) > 0)
            {
                result.Write(buffer, 0, read);
            }
            // Rewound so that callers start reading from the first byte.
            result.Seek(0L, SeekOrigin.Begin);
            return result;
        }

        /// <summary>
        /// Tries to shrink the images of every selected object in all five states. Only objects
        /// whose images changed go into the command.
        /// </summary>
        public static void OptimizeImageFromCommand(object editor)
        {
            string message = "";
            SetPropertiesCommand command = new SetPropertiesCommand(null, false, null);
            foreach (DiagramObject diagramObject in ((IMutationPerformer)editor).Selection)
            {
                // work on a copy of the image styles
                ObjectStyle style = new ObjectStyle((ObjectContainer)null, StringTable.Get(198270), false);
                // Only the IMAGE and IX_STYLES properties are copied into a detached style, so
                // work on the states does not touch the object until SetStyle.
                style.smWr(diagramObject.r00O().GetProps(new PName[] { PName.IMAGE, PName.IX_STYLES }), true, true);
                // The non-short-circuit | runs all five calls. With ||, the states after the first
                // success would be skipped.
                if (OptimizeStyleImage(style, IxStyleState.Normal, ref message)
                    | OptimizeStyleImage(style, IxStyleState.MouseOver, ref message)
                    | OptimizeStyleImage(style, IxStyleState.MouseDown, ref message)
                    | OptimizeStyleImage(style, IxStyleState.Selected, ref message)
                    | OptimizeStyleImage(style, IxStyleState.Disabled, ref message))
                {
                    // The object is added to the command before its style is changed.
                    command.Add(diagramObject);
                    diagramObject.SetStyle(style.Props.ToList(), false);
                }
            }
            ((IMutationPerformer)editor).mMUh(command, true);
            ShowOptimizationMessage(message);
        }

        /// <summary>
        /// Optimizes the image the style holds for the state (the normal state's is the style's
        /// own, the others sit in its state styles); true when it was replaced by a smaller one.
        /// </summary>
        private static bool OptimizeStyleImage(ObjectStyle style, IxStyleState state, ref string message)
        {
            // A state other than Normal may have no state style, in which case the lookup gives
            // null and false is returned.
            ObjectStyle stateStyle = state == IxStyleState.Normal ? style : Jxxn.nxxf.Am3m(style.FmuK(), state);
            if (stateStyle == null || stateStyle.ImageProperty().Value.IsEmpty())
            {
                return false;
            }
            string imageMessage;
            ImageData optimized = OptimizeImage(stateStyle.ImageProperty().Value, state.ToString(), out imageMessage);
            // Every attempted image adds a line to the shared message, whether it failed or
            // succeeded.
            message += imageMessage + Environment.NewLine;
            if (!optimized.HasStream())
            {
                return false;
            }
            stateStyle.ImageProperty().Value = optimized;
            return true;
        }

        /// <summary>
        /// Returns ImageData.Empty when the image is under every limit, the user declines, or mode
        /// is neither 0 nor 1.
        /// </summary>
        private static ImageData OptimizeIfLarge(ImageData image, int mode = 0)
        {
            // Large means more than 500000 bytes, more than 2000 wide, or more than 4000 high. For
            // example, a 2500 by 1000 image of 300000 bytes counts as large because of its width.
            if (image.Length > 500000L || image.Width > 2000d || image.Height > 4000d)
            {
                // Mode 0 asks: yes becomes 1, no becomes -1.
                if (mode == 0)
                {
                    // ask the user whether to optimize
                    mode = PlatformServices.AskYesQuestion(L10N.DT1g(StringTable.Get(198344)), null) ? 1 : -1;
                }
                if (mode == 1)
                {
                    string message;
                    ImageData optimized = OptimizeImage(image, L10N.DT1g(StringTable.Get(198548)), out message);
                    ShowOptimizationMessage(message);
                    return optimized;
                }
            }
            return ImageData.Empty;
        }

        /// <summary>
        /// Collects the shape back images and image box images in the diagram that exceed the size
        /// limits, keyed by their object.
        /// </summary>
        public static Dictionary<DiagramObject, ImageData> PyKC(object diagram)
        {
            Dictionary<DiagramObject, ImageData> result = new Dictionary<DiagramObject, ImageData>();
            foreach (DiagramObject diagramObject in ((pJE.tJh)diagram).DiagramObjects)
            {
                ImageData image = ImageData.Empty;
                // Objects that are neither a VectorShape nor an ImageBox keep an empty image and
                // are skipped.
                if (diagramObject is VectorShape shape)
                {
                    image = shape.r00O().BackImage;
                }
                else if (diagramObject is ImageBox imageBox)
                {
                    image = imageBox.Image;
                }
                if (!image.IsEmpty())
                {
                    if (image.Length > 500000L || image.Width > 2000d || image.Height > 4000d)
                    {
                        // The question is asked only before the first entry is added. A no returns
                        // the empty dictionary, and a yes keeps collecting without asking again.
                        if (result.Count == 0 && !PlatformServices.AskYesQuestion(L10N.DT1g(StringTable.Get(198562)), null))
                        {
                            return result;
                        }
                        result.Add(diagramObject, image);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same size filter and single question as PyKC to a given object-to-image map,
        /// instead of walking a diagram.
        /// </summary>
        public static Dictionary<DiagramObject, ImageData> fyKb(Dictionary<DiagramObject, ImageData> images)
        {
            Dictionary<DiagramObject, ImageData> result = new Dictionary<DiagramObject, ImageData>();
            foreach (KeyValuePair<DiagramObject, ImageData> entry in images)
            {
                ImageData image = entry.Value;
                // Entries under every limit are dropped from the result.
                if (image.Length > 500000L || image.Width > 2000d || image.Height > 4000d)
                {
                    if (result.Count == 0 && !PlatformServices.AskYesQuestion(L10N.DT1g(StringTable.Get(198562)), null))
                    {
                        return result;
                    }
                    result.Add(entry.Key, image);
                }
            }
            return result;
        }

        private static void ShowOptimizationMessage(object message)
        {
        }

        /// <summary>
        /// The message uses one localized text when the service gives back no stream, formatted
        /// with the name only. On success another text is formatted with the name, the original
        /// length and the new length.
        /// </summary>
        public static ImageData OptimizeImage(ImageData image, object imageName, out string message)
        {
            ImageData optimized = PlatformServices.Services.OptimizeImage(image);
            if (!optimized.HasStream())
            {
                message = L10N.IT1i(StringTable.Get(198906), new object[] { imageName });
            }
            else
            {
                message = L10N.IT1i(StringTable.Get(198802), new object[] { imageName, (object)image.Length, (object)optimized.Length });
            }
            return optimized;
        }

        /// <summary>
        /// Copies the objects as svg markup to the clipboard
        /// </summary>
        public static void YyK7(IEnumerable<DiagramObject> objects, object exportContext, bool exportOption)
        {
            // Any failure while rendering or setting the clipboard shows a message instead of
            // throwing.
            try
            {
                RectD bounds;
                string svg = ImageBox.RenderToSvgString(objects, exportContext, exportOption, IxStyleState.Normal, out bounds);
                ClipboardContent content = new ClipboardContent(false);
                // With no markup, a clipboard content without the SVG entry is still set.
                if (!string.IsNullOrEmpty(svg))
                {
                    content.gvR4(StringTable.Get(79806), svg);
                }
                PlatformServices.Services.qCt5().mCnH(content);
            }
            catch
            {
                PlatformServices.ShowMessage(L10N.DT1g(StringTable.Get(189700)), null);
            }
        }

        /// <summary>
        /// Crops each of the five state images with the same rectangle.
        /// </summary>
        public static void LyKo(object diagramObject, RectD bounds, RectD cropRect)
        {
            CropStateImage(diagramObject, bounds, cropRect, IxStyleState.Normal);
            CropStateImage(diagramObject, bounds, cropRect, IxStyleState.MouseOver);
            CropStateImage(diagramObject, bounds, cropRect, IxStyleState.MouseDown);
            CropStateImage(diagramObject, bounds, cropRect, IxStyleState.Selected);
            CropStateImage(diagramObject, bounds, cropRect, IxStyleState.Disabled);
        }

        /// <summary>
        /// Crops the state's own image to the part of bounds covered by cropRect. States for which
        /// V0Ml is false are left unchanged.
        /// </summary>
        public static void CropStateImage(object diagramObject, RectD bounds, RectD cropRect, IxStyleState state)
        {
            DiagramObject target = (DiagramObject)diagramObject;
            if (!target.V0Ml(state, null))
            {
                return;
            }
            ObjectStyle style = target.GetStyleForState(state, true);
            ImageData image = style.ImageProperty().Value;
            SizeD imageSize = image.GetImage().Size;
            // The crop rectangle is clipped to bounds first, so the mapped pixel rectangle stays
            // within the image.
            cropRect = cropRect.Intersection(bounds);
            // map the crop rectangle onto the image pixels
            double x = DoubleUtil.Round((cropRect.X - bounds.X) / bounds.Width * imageSize.Width, 0);
            double y = DoubleUtil.Round((cropRect.Y - bounds.Y) / bounds.Height * imageSize.Height, 0);
            // Offsets and sizes scale by image pixels per diagram unit and are rounded to whole
            // pixels, with a minimum size of one pixel. For example, bounds X 100, W 200, an image
            // 400 wide and a crop at X 150, W 100 give x = 50 / 200 × 400 = 100 and width = 200.
            double width = DoubleUtil.AtLeast(DoubleUtil.Round(cropRect.Width / bounds.Width * imageSize.Width, 0), 1d);
            double height = DoubleUtil.AtLeast(DoubleUtil.Round(cropRect.Height / bounds.Height * imageSize.Height, 0), 1d);
            RectD pixelRect = new RectD(x, y, width, height);
            BitmapImage cropped = PlatformServices.DebugConsole.Crop(image, pixelRect);
            try
            {
                yxda.Cxdq<ImageData> imageProperty = style.ImageProperty();
                // If Crop returns null, the state's image becomes Empty. Otherwise the cropped
                // bitmap is saved in the original image's format.
                imageProperty.Value = cropped != null ? ImageDataFactory.FromBitmapInFormat(cropped, image.GetFormat()) : ImageData.Empty;
            }
            finally
            {
                if (cropped != null)
                {
                    cropped.Dispose();
                }
            }
        }

        /// <summary>
        /// Normal is cropped last, after the four states whose images can fall back to the object's
        /// own image in CropStateImageFromEdge.
        /// </summary>
        public static void VyKd(object diagramObject, RectD bounds, double offset, CropDirection direction)
        {
            CropStateImageFromEdge(diagramObject, bounds, offset, direction, IxStyleState.Selected);
            CropStateImageFromEdge(diagramObject, bounds, offset, direction, IxStyleState.Disabled);
            CropStateImageFromEdge(diagramObject, bounds, offset, direction, IxStyleState.MouseDown);
            CropStateImageFromEdge(diagramObject, bounds, offset, direction, IxStyleState.MouseOver);
            CropStateImageFromEdge(diagramObject, bounds, offset, direction, IxStyleState.Normal);
        }

        /// <summary>
        /// Crops one state's image at one edge. When Om3t reports no image of the state's own, the
        /// object's image is read as a TextRectObject instead.
        /// </summary>
        public static void CropStateImageFromEdge(object diagramObject, RectD bounds, double offset, CropDirection direction, IxStyleState state)
        {
            DiagramObject target = (DiagramObject)diagramObject;
            if (!target.V0Ml(state, null))
            {
                return;
            }
            ObjectStyle style = target.GetStyleForState(state, true);
            // a state without its own image uses the object's image
            ImageData image = Jxxn.nxxf.Om3t(style.ImageProperty()) ? style.Image : ((TextRectObject)diagramObject).Image;
            BitmapImage cropped;
            switch (direction)
            {
                case CropDirection.Left:
                    cropped = CropLeft(image, bounds, offset);
                    break;
                case CropDirection.Top:
                    cropped = CropTop(image, bounds, offset);
                    break;
                case CropDirection.Right:
                    cropped = CropRight(image, bounds, offset);
                    break;
                // Every direction other than Left, Top and Right is treated as Bottom.
                default:
                    cropped = CropBottom(image, bounds, offset);
                    break;
            }
            // The cropped bitmap is saved in the source image's format and then disposed.
            style.Image = ImageDataFactory.FromBitmapInFormat(cropped, image.GetFormat());
            cropped.Dispose();
        }

        /// <summary>
        /// Keeps the right-hand part: width = (1 - offset / bounds.Width) × image width, at least 1
        /// pixel. For example, bounds 200 wide, offset 50 and an image 400 wide give width 300 at x
        /// = 100.
        /// </summary>
        private static BitmapImage CropRight(ImageData image, RectD bounds, double offset)
        {
            SizeD size = image.GetImage().Size;
            // AwayFromZero rounds halves up, so 2.5 pixels becomes 3.
            double width = Math.Max(1d, DoubleUtil.Round((1d - offset / bounds.Width) * size.Width, 0, MidpointRounding.AwayFromZero));
            RectD rect = new RectD(size.Width - width, 0d, width, size.Height);
            return PlatformServices.DebugConsole.Crop(image, rect);
        }

        /// <summary>
        /// Keeps the left-hand part, offset / bounds.Width of the image width. For example, offset
        /// 50 of 200 on a 400-pixel image keeps 100 pixels from x = 0.
        /// </summary>
        public static BitmapImage CropLeft(ImageData image, RectD bounds, double offset)
        {
            SizeD size = image.GetImage().Size;
            double width = DoubleUtil.Round(offset / bounds.Width * size.Width, 0, MidpointRounding.AwayFromZero);
            // A width that rounds to zero becomes one pixel.
            if (width == 0d)
            {
                width = 1d;
            }
            RectD rect = new RectD(0d, 0d, width, size.Height);
            return PlatformServices.DebugConsole.Crop(image, rect);
        }

        /// <summary>
        /// Keeps the top part, offset / bounds.Height of the image height, and never less than one
        /// pixel.
        /// </summary>
        public static BitmapImage CropTop(ImageData image, RectD bounds, double offset)
        {
            SizeD size = image.GetImage().Size;
            double height = DoubleUtil.Round(offset / bounds.Height * size.Height, 0, MidpointRounding.AwayFromZero);
            if (height == 0d)
            {
                height = 1d;
            }
            RectD rect = new RectD(0d, 0d, size.Width, height);
            return PlatformServices.DebugConsole.Crop(image, rect);
        }

        /// <summary>
        /// Keeps the bottom part, (1 - offset / bounds.Height) of the image height, starting at
        /// image height minus that height.
        /// </summary>
        public static BitmapImage CropBottom(ImageData image, RectD bounds, double offset)
        {
            SizeD size = image.GetImage().Size;
            // For example, bounds 100 high, offset 25 and an image 80 high give height 60,
            // starting at y = 20.
            double height = DoubleUtil.Round((1d - offset / bounds.Height) * size.Height, 0, MidpointRounding.AwayFromZero);
            if (height == 0d)
            {
                height = 1d;
            }
            RectD rect = new RectD(0d, size.Height - height, size.Width, height);
            return PlatformServices.DebugConsole.Crop(image, rect);
        }
    }
}
