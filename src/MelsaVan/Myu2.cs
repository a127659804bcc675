/*
 * Renders document elements to image resource files for HTML output and returns the path each
 * image is written under. DyKp and tyKz choose the bounds and a style name. Aylr gets an iyuh.Dyum
 * from Kylg and writes it through OylV and QylI, and the resulting path goes to the writer's style
 * methods. Two writer dictionaries are shared across calls: ItemIds maps an element cache key to
 * an image hash, and ResourcePaths maps an image's pyuo to its written file name, so repeated
 * images are saved once. X1SK brackets repeater output with text appended on creation and on
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MelsaVan
{
    public static partial class Myu2
    {
        #region Element Rendering
        /// <summary>
        /// Uses the element's own Rect as the bounds and otherwise behaves exactly like tyKz.
        /// </summary>
        private static string DyKp(this eI6b.FI6j element, OutputGeneration.HtmlOutputGenerator writer, string baseName,
            global::Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)
        {
            return element.tyKz(writer, baseName, state, element.Rect);
        }

        /// <summary>
        /// When BA4o reports the bounds or the element is not placed, nothing is rendered and the
        /// path is fylL. XAddStyleProperty still runs with that fallback, so a style entry is
        /// written in every case.
        /// </summary>
        private static string tyKz(this eI6b.FI6j element, OutputGeneration.HtmlOutputGenerator writer, string baseName,
            global::Quaratia.Platform.ObjectPersistanceContext.IxStyleState state, global::Geometry.Rect bounds)
        {
            string path;
            if (bounds.BA4o() || !element.Placed)
                path = fylL;
            else
                using (element.tI62(0d))
                {
                    // The bounds are combined with dIPB for the writer's OutputStates before
                    // rendering. The tI62(0d) scope stays open across both rendering and
                    // ApplyEventStyleProperty and is disposed after both.
                    path = element.Aylr(writer, bounds + element.dIPB(writer.OutputStates, true, false), aylx(writer, baseName, state), double.NaN);
                    writer.ApplyEventStyleProperty(element, state, path);
                }

            // baseName is passed on only when writer.CurrentReference is set; otherwise null goes in its
            // place.
            writer.XAddStyleProperty(element, path, state, null, writer.CurrentReference == null ? null : baseName);
            return path;
        }

        /// <summary>
        /// Both suffixes use the same ULf1(67674) separator. For a Normal state where fOvT accepts
        /// the current adaptive view, the result is baseName unchanged. For another state with a
        /// rejected view, the order is baseName, then separator and StateSetId, then separator and
        /// the state text.
        /// </summary>
        private static string aylx(OutputGeneration.HtmlOutputGenerator writer, string baseName, global::Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)
        {
            string viewSuffix = cOvH.nOv9.fOvT(writer.CurrentAdaptiveView)
                ? ""
                : lLQ0.ELQe.ULf1(67674) + writer.StateSetId;
            string stateSuffix = state != global::Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal
                ? lLQ0.ELQe.ULf1(67674) + yIS3.XISY.fISP(state)
                : "";
            return baseName + viewSuffix + stateSuffix;
        }

        /// <summary>
        /// Only ArgumentException is caught; it is logged and the path falls back to fylL. Any
        /// other exception from Kylg or OylV reaches the caller.
        /// </summary>
        private static string Aylr(this eI6b.FI6j element, OutputGeneration.HtmlOutputGenerator writer, global::Geometry.Rect bounds, string name,
            double adjustment = double.NaN)
        {
            string path;
            try
            {
                path = element.OylV(writer, element.Kylg(writer, bounds, name, adjustment), name);
            }
            catch (ArgumentException ex)
            {
                global::Logging.Logger.cVzH(ex);
                path = fylL;
            }
            return path;
        }

        /// <summary>
        /// The image is resolved in a fixed order: the image box's own image, then an ItemIds hit,
        /// then rendering by element type. useOwnImage needs all four conditions at once: no
        /// HyCs(true), no active outer shadow, no active image filter, and a page without states. A
        /// null cacheKey turns off both the lookup and the store.
        /// </summary>
        private static iyuh.Dyum Kylg(this eI6b.FI6j element, OutputGeneration.HtmlOutputGenerator writer, global::Geometry.Rect bounds, string name,
            double adjustment = double.NaN)
        {
            var imageBox = element as global::Quaratia.DocumentModel.Objects.ImageBox;
            var overrides = writer.GetMasterOverrides(element.bORZ());
            var useOwnImage = false;
            if (imageBox != null)
            {
                useOwnImage = !imageBox.HyCs(true)
                    && (imageBox.OuterShadow == null || !imageBox.OuterShadow.On)
                    && !imageBox.ImageFilter.On
                    && !writer.PageHasStates;
                // This early return hands back the image box's own image. It skips the cache
                // lookup and is never stored in ItemIds.
                if (useOwnImage && imageBox.ImageFilter.JAZ1() && !imageBox.IsBaseImageVector && !overrides.HasImage)
                    return new iyuh.Dyum(imageBox.Image);
            }

            // The key covers the element, the output states and the master overrides, so the same
            // element under different overrides gets its own entry.
            var cacheKey = Lyuv.Ayuf.Syun(element, writer.OutputStates, overrides);
            if (cacheKey != null && writer.ItemIds.ContainsKey(cacheKey))
                return new iyuh.Dyum(writer.ItemIds[cacheKey]);

            SOWk.CacheableImageSource image;
            if (imageBox != null)
            {
                // A vector base image with a non-null SOXM() stream is reused as it is; every
                // other image box is re-rendered through gIPY at the given bounds.
                if (useOwnImage && imageBox.IsBaseImageVector && imageBox.Image.SOXM() != null)
                    image = imageBox.Image;
                else
                    image = imageBox.gIPY((NA5v.GA5f)bounds, writer, false);
            }
            else if (element is global::Quaratia.DocumentModel.Objects.VectorShape || element is global::Quaratia.DocumentModel.Objects.PlainTextObject || element is global::Quaratia.DocumentModel.Objects.SelectionButton || eylT && element is global::Quaratia.DocumentModel.Objects.Screenshot)
                image = element.gIPY((NA5v.GA5f)bounds, writer, false);
            else if (element is global::Quaratia.DocumentModel.Objects.Connector connector)
                image = connector.gIPY(FA45.EA4P.JA8x(bounds, adjustment), writer, false);
            else
            {
                // Element types not matched above are drawn with NIPi and converted by YUyJ, while
                // the kLp9 scope at GCLevel.Normal is held for the whole drawing.
                using (B12G.C123.O127().kLp9(global::Quaratia.GarbageCollection.GCLevel.Normal))
                using (var drawing = element.NIPi(bounds, writer.OutputStates, default(global::Geometry.Rect), adjustment, default(global::Geometry.Size2D), false))
                {
                    image = VUyP.qUy6.YUyJ(drawing);
                }
            }

            // Only the hash is stored. A later hit builds Dyum from that hash rather than from the
            // image object.
            if (cacheKey != null)
                writer.ItemIds[cacheKey] = image.GetHash();
            return new iyuh.Dyum(image);
        }

        /// <summary>
        /// Flips eylT, which decides whether Kylg renders Screenshot elements through gIPY or
        /// through the drawing path. Calling it twice restores the previous behaviour.
        /// </summary>
        public static void GylN() => eylT = !eylT;

        /// <summary>
        /// Both arguments are typed object and cast directly, so a writer that is not an
        /// HtmlOutputGenerator, or a non-string file name, throws InvalidCastException.
        /// </summary>
        public static string Sylc(this SOWk.CacheableImageSource source, object fileName, object htmlWriter)
        {
            var writer = (OutputGeneration.HtmlOutputGenerator)htmlWriter;
            var name = (string)fileName;
            // Without GyZr the source is written as an ordinary image. Otherwise it is rendered as
            // text, and results are reused by the key from GetVariant.
            if (!writer.PageHasStates)
                return QylI(new iyuh.Dyum(source), name, writer);

            // The key comes from GetVariant on the source hash. Once a source is rendered, later
            // calls return the stored path without drawing again.
            var key = writer.GetVariant(source.GetHash());
            if (writer.ResourcePaths.ContainsKey(key))
                return writer.ResourcePaths[key];

            xAkU.PAk1 context;
            // The surface matches the source size. It is filled edge to edge with a ColorBrush
            // before the image is drawn at the origin, so transparent areas of the source take
            // that colour.
            using (EAkj.xAkT text = B12G.C123.D1px().QFND(source.GetSize(), global::Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out context, false, true))
            {
                context.aFg7((uABq.BrushBase)new oABs.ColorBrush(KABK.fABu.QAY8()), 0d, 0d, text.Width, text.Height);
                using (var renderer = VMcZ.XMcX.zMcS(context, writer.OutputStates, true))
                {
                    renderer.bFg8(source.GetRenderedImage(), global::Quaratia.Geometry.Vector2D.Zero);
                }
                // The context is disposed here, inside the text scope, so drawing is finished
                // before the surface is converted by YUyJ.
                context.Dispose();

                var image = new iyuh.Dyum(VUyP.qUy6.YUyJ(text));
                name = QylI(image, name, writer);
                // The rendered image is recorded under the source's nOXB() so the next call with
                // the same source hits ResourcePaths.
                writer.SetVariant(source.GetHash(), image.pyuo);
                return name;
            }
        }

        /// <summary>
        /// The element's Name is combined with the style name through PrependText before QylI picks
        /// the final file name.
        /// </summary>
        private static string OylV(this eI6b.FI6j element, OutputGeneration.HtmlOutputGenerator writer, iyuh.Dyum image, string name)
        {
            return QylI(image, writer.PrependText(name, element.Name), writer);
        }

        /// <summary>
        /// A ResourcePaths hit returns the earlier name even when a different fileName is passed.
        /// The first name given for an image wins.
        /// </summary>
        private static string QylI(iyuh.Dyum image, string fileName, OutputGeneration.HtmlOutputGenerator writer)
        {
            if (writer.ResourcePaths.ContainsKey(image.pyuo))
                return writer.ResourcePaths[image.pyuo];

            var source = image.IyuQ;
            // A null or oOXu source yields fylL and is not recorded in ResourcePaths.
            if (source == SOWk.CacheableImageSource.Empty || source == default(SOWk.CacheableImageSource))
                return fylL;

            // The final name is the writer's resource id plus the extension from WOX9, and
            // FullPath turns it into the target file location.
            var extension = source.WOX9();
            fileName = writer.MakeResourceId(fileName, source) + extension;
            var resolvePath = new LVaf.gVah<string, string>(writer.FullPath);
            if (source.qOXN())
            {
                // FileMode.Create overwrites any existing file with that name. The stream is
                // rewound first so the copy starts at its beginning whatever was read before.
                using (var stream = new FileStream(resolvePath(fileName), FileMode.Create))
                {
                    source.SOXM().Position = 0L;
                    source.SOXM().CopyTo(stream);
                }
            }
            else
            {
                try
                {
                    source.BOW5(resolvePath(fileName), source.GetFormat());
                }
                catch (Exception ex)
                {
                    global::Logging.Logger.zVzF(string.Format(lLQ0.ELQe.ULf1(331736), extension, fileName, ex));
                    // After a failed save, a PNG retry happens only when MatchesRegex9 rejects the
                    // extension and the extension is not empty. The retry renames the file before
                    // saving.
                    if (!FileHelpers.FileUtils.MatchesRegex9(extension))
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(extension))
                            {
                                fileName = EVXj.StringExtensions.ReplaceLast(fileName, extension, lLQ0.ELQe.ULf1(2594));
                                source.BOW5(resolvePath(fileName), global::Quaratia.Platform.AxImageFormat.Png);
                            }
                        }
                        catch (Exception retryEx)
                        {
                            global::Logging.Logger.zVzF(string.Format(lLQ0.ELQe.ULf1(331816), extension, fileName, retryEx));
                        }
                    }
                }
            }

            // The name is recorded even when the save and the retry both failed, and after a retry
            // it carries the replacement extension. Later calls for this image return it without
            // writing again.
            writer.ResourcePaths[image.pyuo] = fileName;
            return fileName;
        }

        /// <summary>
        /// Acts only for a VectorShape with ReferencePagePackageInfo or a Screenshot with a
        /// non-empty ReferredPackageId. The extra attribute is added when the element fails YI49 or
        /// is not placed.
        /// </summary>
        private static void nyly(this eI6b.FI6j element, OutputGeneration.HtmlOutputGenerator writer)
        {
            bool referencesPackage;
            if (element is global::Quaratia.DocumentModel.Objects.VectorShape shape && shape.ReferencePagePackageInfo != null)
                referencesPackage = true;
            else
                referencesPackage = element is global::Quaratia.DocumentModel.Objects.Screenshot screenshot && screenshot.ReferredPackageId != Guid.Empty;
            if (!referencesPackage)
                return;

            var id = writer.GetOrCreateWidgetId(element) + lLQ0.ELQe.ULf1(331910);
            writer.RepeaterContext.YyS8(element, lLQ0.ELQe.ULf1(331922));
            var attributes = new Dictionary<string, string>();
            if (!element.YI49() || !element.Placed)
                attributes[lLQ0.ELQe.ULf1(272372)] = lLQ0.ELQe.ULf1(331954);
            writer.RepeaterContext.nySm(id, lLQ0.ELQe.ULf1(332026), null, null, true, null, true, attributes);
            // The widget gets a 1 by 1 rect offset from WFNp() of the sizing rect by 8 and 10. If
            // WFNp() gives (100, 50), the rect starts at (92, 40).
            writer.StyleWriter.ey0M(id, new global::Geometry.Rect(element.SizingRect.WFNp() - new global::Geometry.Size2D(8d, 10d), new global::Geometry.Size2D(1d, 1d)), 0d, 1d, null, null, null, false, default(global::Quaratia.DocumentModel.Objects.FrameScrollBars), false, false);
        }

        /// <summary>
        /// YyS8 registers the element with the repeater before its widget id is created.
        /// </summary>
        private static void ryl1(this eI6b.FI6j element, OutputGeneration.HtmlOutputGenerator writer, string cssClass = null)
        {
            writer.RepeaterContext.YyS8(element, cssClass);
            writer.CreateWidgetId(element);
        }

        /// <summary>
        /// Holds exactly when nyly would not add its extra attribute.
        /// </summary>
        private static bool JylU(this eI6b.FI6j element)
        {
            return element.YI49() && element.Placed;
        }
        #endregion

        /// <summary>
        /// Created only through d1Sl, which returns null outside a repeater, when CL69 is false, or
        /// when the link is missing or dynamic. A using statement on that null skips Dispose, so no
        /// closing text is written.
        /// </summary>
        private class X1SK : IDisposable
        {
            private readonly OutputGeneration.HtmlOutputGenerator writer;

            internal static X1SK d1Sl(eI6b.FI6j element, OutputGeneration.HtmlOutputGenerator writer)
            {
                if (!writer.IsInRepeater || !element.CL69())
                    return null;
                var link = element.fIJ8();
                if (link == null || link.IsDynamicLink)
                    return null;
                return new X1SK(element, writer, link);
            }

            /// <summary>
            /// A title attribute is emitted only when the notes give non-empty text, after that
            /// text goes through Qyus; otherwise the format gets an empty string.
            /// </summary>
            private X1SK(eI6b.FI6j element, OutputGeneration.HtmlOutputGenerator writer, global::Quaratia.DocumentModel.Interaction.IxLinkAction link)
            {
                this.writer = writer;
                string tooltip = "";
                var notes = eVaz.mVap.WV7Y<mIKp.QIK2>(element.wIJ2());
                if (notes != null)
                {
                    var text = notes.GIlc(lLQ0.ELQe.ULf1(372752));
                    if (!string.IsNullOrEmpty(text))
                        tooltip = fyuM.TextMarkup.Qyus(text, true);
                }

                var output = this.writer.RepeaterContext.fyuI();
                // The link target is resolved with S1qu against the writer's Ids and becomes the
                // first format argument.
                var target = link.Target.S1qu(this.writer.Ids, false, false);
                var titleAttribute = tooltip == ""
                    ? ""
                    : lLQ0.ELQe.ULf1(372944) + tooltip + lLQ0.ELQe.ULf1(37130);
                output.AppendFormat(lLQ0.ELQe.ULf1(372772), target, titleAttribute);
            }

            /// <summary>
            /// Appends the closing string to the same fyuI() output the constructor wrote to, so
            /// disposal has to follow the output written inside the scope.
            /// </summary>
            public void Dispose()
            {
                writer.RepeaterContext.fyuI().AppendFormat(lLQ0.ELQe.ULf1(372960));
            }
        }
    }
}
