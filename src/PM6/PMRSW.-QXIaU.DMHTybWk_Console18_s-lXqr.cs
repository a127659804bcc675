using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quaratia.Constants;
namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        internal partial class WW6 : RMZ.VWR
        {
            // Where the last text paste was placed, and whether the canvas has scrolled since.
            private global::Geometry.Vector2D PynN;
            private bool UynS;

            /// <summary>
            /// Provides the user-interface for pasting table shapes
            /// </summary>
            public void PasteAsTable()
            {
                // get the text data in the clipboard
                // (possibly including any markup information)
                var data = AppRuntime.AppHost.Services.qCt5().fC6y();
                // Text is tried before UnicodeText; whichever is found first is used.
                var txt = data.BvRB(DataFormats.Text) as string ?? data.BvRB(DataFormats.UnicodeText) as string;

                // attempt to convert the text into a table shape
                if (!string.IsNullOrEmpty(txt))
                    PasteTable(ParseTable(txt, true));
            }

            /// <summary>
            /// A wrapper function around paste as text/rich text.
            /// </summary>
            /// <param name="location">The location at which the paste will take place.</param>
            public void PasteAsPlainText(global::Geometry.Vector2D? location)
            {
                // If the user is Paste As Text in the middle of editing, commit changes first.
                if (Editor.cMjt() is OSi.xSy editor)
                    editor.qyxs(false);

                var data = AppRuntime.AppHost.Services.qCt5().fC6y();

                // Try plain text first
                var txt = data.BvRB(DataFormats.Text) as string 
                    ?? data.BvRB(DataFormats.UnicodeText) as string;

                // Next try rich text
                var richTxt = DalvoBex.LxHj.ImGG(data, Diagram.Vmsi());

                // Rich text wins over plain text, but only its Text is passed on with a null rich
                // value, so its formatting is not kept.
                if (richTxt != null)
                    PasteText(richTxt.Text, null, location);
                else if (txt != null)
                    PasteText(txt, null, location);
            }

            /// <summary>
            /// A wrapper function around paste as Image
            /// </summary>
            /// <param name="location">The location at which the paste will take place.</param>
            public void PasteAsImage(global::Geometry.Vector2D? location)
            {
                var image = AppRuntime.AppHost.Services.qCt5().fC6y().cvRW(typeof(ox7b.IImage)) as ox7b.IImage;
                if (image != null)
                {
                    // The image is disposed once Vyng returns, so Vyng must not keep a reference
                    // to it.
                    using (image)
                    {
                        Vyng(image, location, ImageScale);
                    }
                }
            }

            /// <summary>
            /// Paste including locked items
            /// </summary>
            public void PasteIncludingLocked(global::Geometry.Vector2D? location)
            {
                var data = AppRuntime.AppHost.Services.qCt5().fC6y();
                // Get xml for diagram objects
                var xml = data.BvRB(R2i.w2y.XvRI) as byte[];
                if (xml != null)
                {
                    var objParentGuids = data.BvRB(wxDc.FxDB.bJku(208286)) as Guid[];
                    PasteObjects(xml, objParentGuids, true, true, location);
                }
            }

            /// <summary>
            /// Pastes the annotations on the clipboard onto the selected objects
            /// </summary>
            public void PasteAsAnnotation()
            {
                var data = AppRuntime.AppHost.Services.qCt5().fC6y();
                // Get xml for diagram objects
                var xml = data.BvRB(R2i.w2y.XvRI) as byte[];
                if (xml != null)
                {
                    // Objects are available
                    // Make a memory stream out of it
                    var memoryStream = new MemoryStream(xml, false);

                    // Retrieve diagram objects from xml
                    var fileFrag = (gYu.LYq)Client.PCAU().e0dd(memoryStream, Diagram.Vmsi(), true /*initialize*/, Client.aCAs());

                    var objects = Selection.Where(sc.ezh.ezn).ToList();
                    // Annotations are loaded only when at least one annotatable object is selected and
                    // the fragment carries annotations.
                    if (objects.Any() && fileFrag.AnnTreeFrag.vTXh())
                    {
                        var am = lcK.ScS.ForInnerLink(Editor.Diagram, fileFrag.AnnTreeFrag, objects);

                        // Have annotation manager load the notes
                        Editor.mMUh(am, true);
                    }
                }
            }

            /// <summary>
            /// Applies the style properties of the objects on the clipboard to the format painter style
            /// </summary>
            public void PasteStyle()
            {
                var data = AppRuntime.AppHost.Services.qCt5().fC6y();

                // Get xml for diagram objects
                var xml = data.BvRB(R2i.w2y.XvRI) as byte[];

                if (xml == null) return;

                // Objects are available
                // Make a memory stream out of it
                var memoryStream = new MemoryStream(xml, false);

                // Retrieve diagram objects from xml
                var fileFrag = (gYu.LYq)Client.PCAU().e0dd(memoryStream, Diagram.Vmsi(), false, Client.aCAs());

                // A fragment without style properties leaves the format painter untouched.
                if (fileFrag.StyleProps == null) return;

                var formatSettings = Client.PCAU().DocumentSettings.FormatPainterStyle;

                foreach (var objProp in fileFrag.StyleProps)
                    formatSettings.OmWp(objProp, true, null);

                // This runs after all clipboard properties are applied, so line and fill never
                // count as overridden even if the clipboard set them.
                ResetLineAndFillOverrides(formatSettings);

                // Assigning Typeface below can change these overridden flags, so the originals are
                // saved first and restored afterwards.
                var origFontNameOverridden = formatSettings.imBj().Overridden;
                var origOverridden = formatSettings.nmJP().Overridden;

                formatSettings.Typeface = formatSettings.TypefaceForRender;

                formatSettings.imBj().Overridden = origFontNameOverridden;
                formatSettings.nmJP().Overridden = origOverridden;
                // These two properties take the flag saved from nmJP, not their own earlier
                // values.
                formatSettings.SmJ3().Overridden = origOverridden;
                formatSettings.jmJK().Overridden = origOverridden;

                var newTypeface = formatSettings.SmBq();

                var overrideOptions = HxxX.lxxp.Create(
                                        newTypeface,
                                        Strings.Format("{0} Properties", Strings.StylePropertyType),
                                        null,
                                        Quaratia.Platform.Controls.Capabilities.All);

                // When the typeface check passes, bold and italic are set to IGNORE so the format
                // painter leaves them unchanged.
                if (overrideOptions.Typeface.xm2c(false))
                {
                    overrideOptions.Bold = BoolOverride.IGNORE;
                    overrideOptions.Italic = BoolOverride.IGNORE;
                }

                Client.Controller.xWD3(overrideOptions.Props);
            }

            /// <summary>
            /// Clears the overridden flag of the line and fill properties.
            /// </summary>
            private static void ResetLineAndFillOverrides(object a)
            {
                // The argument must be a jxx6, or the cast throws.
                var je = (XxxR.jxx6)a;
                foreach (var prop in je.Props)
                    if (CopiedProperties.Contains(prop.Name))
                        prop.Overridden = false;
            }

            private static YJa.Grid<string> ParseTable(object a, bool b = true) //object a = data, bool b = allowMarkup
            {
                var fileToText = a;
                // The pattern is greedy. In "<|a|> x <|b|>" it matches the whole span from the
                // first "<|" to the last "|>" as one markup item.
                var regex = b ? new Regex("\\<\\|.*\\|\\>") : null; // find markup of the format <|stuff|>
                var ret = HJC.CsvHelper.ParseMatrix(fileToText, regex);

                // If the last row is empty, remove it.
                RemoveTrailingEmptyRow(ret);

                return ret;
            }

            private static void RemoveTrailingEmptyRow(YJa.Grid<string> r)
            {
                // If the last row is empty, remove it.
                if (r.GetRow(r.Rows - 1).All(string.IsNullOrEmpty))
                    r.RemoveRow(r.Rows - 1);
            }

            /// <summary>
            /// Creates a new table shape with the given 2D array data.
            /// Assumes that all strings in the array are non-null
            /// </summary>
            /// <param name="strings"></param>
            private void PasteTable(YJa.Grid<string> strings)
            {
                // An empty table, with zero rows or zero columns, produces no shape.
                if (strings.Rows <= 0 || strings.Columns <= 0) return;

                // Create the table shape
                var table = new Quaratia.DocumentModel.Objects.Table(Diagram.Vmsi());
                // The size is set before rows and columns, so Initialize lays the cells out within
                // it.
                table.G0hG(new global::Quaratia.SizeD(100.0, 20.0), true, true);
                // Assign content
                table.Rows = strings.Rows;
                table.Columns = strings.Columns;
                // Initialize must run after Rows and Columns are set and before any cell is
                // accessed.
                table.InitializeTable();
                for (var row = 0; row < strings.Rows; row++)
                    for (var col = 0; col < strings.Columns; col++)
                        table.GetCell(row, col).Text = strings[row, col];
                // Position the shape
                table.q0h3(exQj.dxQC.Center(table.Size, VisibleArea).Location, true, true);

                // Autosize row heights
                table.UpdateRowHeightsToMinimum();

                // Give the editor a chance to paste the table first
                if (Editor.pMp3().Paste(Wgh.zgc.WTqS<YJv.oJ2>(table)))
                    return;
                // This is reached only if the editor did not take the table itself.
                Editor.qMYv(table);
                Editor.SelectOnlyObject(table, false, true);
            }

            /// <summary>
            /// Pastes the given image as an image shape, centered in the view unless a location is given.
            /// </summary>
            public void Vyng(ox7b.IImage image, global::Geometry.Vector2D? location = null, double resolution = 1d)
            {
                // The pixel size is divided by the resolution. For example, a 200×100 image at
                // resolution 2 becomes a 100×50 shape.
                var size = lvt.gvv.kvCX(image) / resolution;
                var extension = GetImageExtension(image);
                var imageData = hKg.eKU.IyKk(image, extension, 0, true);
                var imageBox = new Quaratia.DocumentModel.Objects.ImageBox(Diagram.Vmsi());
                var bounds = location.HasValue
                    ? new gxqi.Qxqy(location.Value, size)
                    : exQj.dxQC.Center(size, VisibleArea);
                imageBox.j0hZ(bounds, true);
                var update = hKg.eKU.myKK(imageBox, imageData);
                update.Commit();
                update.HCYg();
                Editor.qMYv(imageBox);
                Editor.SelectOnlyObject(imageBox, false, true);
            }

            /// <summary>
            /// Gets the file type text for the format of the given image
            /// </summary>
            private static string GetImageExtension(object a)
            {
                var fileToText = "";
                switch (((ox7b.IImage)a).GetFormat())
                {
                    case Quaratia.Platform.AxImageFormat.Jpg:
                        fileToText = ".jpg"; break;
                    case Quaratia.Platform.AxImageFormat.Gif:
                        fileToText = "GIF"; break;
                    case Quaratia.Platform.AxImageFormat.Tiff:
                        fileToText = ".tif"; break;
                }
                return fileToText;
            }

            // Pastes a bunch of files into the diagram as images at the current location.
            // Returns false if one of the files could not be read as an image.
            public bool aynk(List<string> filenames, global::Geometry.Vector2D? location = null, bool a_CtrlKey = false)
            {
                var imgShapePairs = new Dictionary<YJv.oJ2, BmV.ImageAsset>();
                var totalObjects = 0;
                Tuple<string, string, global::Geometry.Vector2D> ppgTopZOrderWarning = null;
                foreach (var fileName in filenames)
                {
                    // this method returns null if it wasn't able to resolve the file into
                    // a vector/bitmap image
                    var imageGenHint = hKg.eKU.eyKR(fileName, true, a_CtrlKey, -1, true);
                    // The first unresolvable file ends the whole paste with false. Shapes built
                    // for earlier files are never committed.
                    if (imageGenHint == null)
                        return false;

                    BmV.ImageAsset imageData = imageGenHint.Value;

                    // get the size of the image
                    var img = imageData.GetImage();
                    // When no bitmap is available, 200×200 is used as a placeholder size.
                    var imageSize = img != null ? lvt.gvv.kvCX(img) : new global::Quaratia.SizeD(200, 200);

                    // get the location of the image
                    var placement = new RMZ.WW6.se { location = location, ezr = this, offset = totalObjects };
                    var sizing = new RMZ.WW6.sf { size = imageSize };
                    var normalSize = kynd(ref placement, ref sizing);

                    if (imageData.IsSvg())
                        try
                        {
                            sizing.size = imageData.GetSize();
                            normalSize = kynd(ref placement, ref sizing);
                            // Only the first image warning is kept. A parse failure below
                            // overwrites it, so the last failure is the one shown.
                            if (ppgTopZOrderWarning == null)
                            {
                                var myWarning = imageData.GetSvgWarning();
                                if (myWarning != null)
                                    ppgTopZOrderWarning = new Tuple<string, string, global::Geometry.Vector2D>(myWarning.Item1, myWarning.Item2, Editor.PointToScreen(normalSize.Location + global::Geometry.Vector2D.Ten));
                            }
                        }
                        catch (Exception ex)
                        {
                            ppgTopZOrderWarning = new Tuple<string, string, global::Geometry.Vector2D>(hVv.VV2.DT1g(MessageStrings.InvalidImageTitle), hVv.VV2.DT1g(MessageStrings.InvalidImageMessage + ex.Message), Editor.PointToScreen(normalSize.Location + global::Geometry.Vector2D.Ten));
                            // A file whose image data throws is skipped, and its shape is never
                            // created or committed.
                            continue; //skip image if throws exception (image parse failed).
                        }

                    // Bitmap image
                    var imgObj = new Quaratia.DocumentModel.Objects.ImageBox(Diagram.Vmsi());
                    imgObj.j0hZ(normalSize, true);
                    imgShapePairs.Add((YJv.oJ2)imgObj, imageData);
                    totalObjects++;
                }

                // Vector images go through the converter. Its results replace the data for the
                // same shapes before commit.
                var vectorImages = hKg.eKU.fyKb(imgShapePairs);
                Dictionary<YJv.oJ2, BmV.ImageAsset> converted = null;
                if (vectorImages.Count > 0)
                {
                    var converter = new gjp.ImageOptimizationDialog(Client);
                    converter.SourceImages = vectorImages;
                    converter.Khp2();
                    if (converter.FailedDocument != null)
                        g0X.r0p.VswQ(converter.FailedDocument.Item1, converter.FailedDocument.Item2, converter.FailedDocument.Item3);
                    converted = converter.OptimizedImages;
                }
                if (Wgh.zgc.tTqa(converted))
                    foreach (var i in converted)
                        imgShapePairs[i.Key] = i.Value;
                CommitImages(imgShapePairs);
                // The warning is shown only after all images are committed.
                if (ppgTopZOrderWarning != null)
                    g0X.r0p.VswQ(ppgTopZOrderWarning.Item1, ppgTopZOrderWarning.Item2, ppgTopZOrderWarning.Item3);

                return true;
            }

            private void CommitImages(Dictionary<YJv.oJ2, BmV.ImageAsset> a)
            {
                // Only ImageBox keys get their image data committed, but every key is placed and
                // selected below.
                foreach (var i in a)
                    if (i.Key is Quaratia.DocumentModel.Objects.ImageBox)
                    {
                        var ydsl = hKg.eKU.myKK(i.Key, i.Value);
                        ydsl.Commit();
                        ydsl.HCYg();
                    }
                Editor.DMYs(a.Keys, default(global::Geometry.Vector2D), null, null, null, null, false);
                Editor.SelectOnly(a.Keys);
            }

            private void PasteText(string data, Y2a.I2u richText, global::Geometry.Vector2D? location)
            {
                if (Editor.pMp3().Paste(data, richText))
                    return;

                // If a single text object is selected, let the editor paste the text into it,
                // unless it already holds the same text
                if (Editor.Selection.Count == 1 && Editor.OCUj())
                {
                    var item = Editor.Selection[0];
                    var rtPasteMatch = false;

                    // A match means the selected label already holds this exact text. In that case
                    // a new label is created instead of pasting into it again.
                    if (item is Quaratia.DocumentModel.Objects.VectorShape vs && vs.O000()?.Name == hmT.NmG.XsAJ(PName.TextLabel))
                    {
                        rtPasteMatch = richText != null
                            ? richText.Fv4P(vs.AttributedString)
                            : vs.Text == global::MelsaVan.StringExtensions.NormalizeLineBreaks(data);
                    }
                    else if (item is Quaratia.DocumentModel.Objects.InlineLink il && richText != null)
                    {
                        rtPasteMatch = richText.Fv4P(il.AttributedString);
                    }

                    if (!rtPasteMatch && Editor.eMYn(data, richText))
                        return;
                }

                // Create a vector label shape
                var vectorLabel = new Quaratia.DocumentModel.Objects.VectorShape(Diagram.Vmsi(), Quaratia.Platform.Shape.Paragraph, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true)
                {
                    AutoFitHeight = true
                };
                // Label properties are set inside this scope so they are applied as one update.
                using (vectorLabel.uCEn().ImTj())
                {
                    // If richText is not null, use it.
                    if (richText != null)
                        data = richText.Text;

                    // Longer text gets a fixed width of 300px, shorter text fits its width.
                    if (Wgh.zgc.Count(data) > 25 || global::MelsaVan.StringExtensions.NormalizeLineBreaks(data).Contains("{{"))
                        vectorLabel.G0hG(new global::Quaratia.SizeD(300, 10), true, true);
                    else
                        vectorLabel.AutoFitWidth = true;

                    if (richText != null)
                    {
                        vectorLabel.AttributedString = richText;
                    }
                    else
                    {
                        // Plain text is converted through CleanText before assignment. The match
                        // check above compares against NormalizeLineBreaks of the same data.
                        vectorLabel.Text = global::MelsaVan.StringExtensions.CleanText(data);
                    }
                    vectorLabel.SyncAttrStringToStyle();

                    // This Guid identifies the pasted text, so repeated pastes of the same text can be placed at the same point
                    var labelText = vectorLabel.Text;
                    // The first Guid field is the hash of the label text, so pasting the same text
                    // again yields the same Guid, and null text always maps to -1.
                    // String.GetHashCode can differ between process runs on .NET 5, so the match
                    // only holds within one session.
                    var guid = new Guid(labelText != null ? labelText.GetHashCode() : -1, 3902, 16971, 129, 9, 230, 33, 147, 188, 47, 110);
                    // An explicit location always wins. Without one, the label is re-centred only
                    // when the text differs from the last paste or the canvas has scrolled since;
                    // otherwise it reuses PynN.
                    if (location != null)
                    {
                        PynN = location.Value;
                    }
                    else if (myn2 != guid || UynS)
                    {
                        PynN = exQj.dxQC.Center(vectorLabel.Size, VisibleArea).Location;
                    }

                    // After a scroll, the remembered Guid is cleared so the next paste of the same
                    // text is not tied to the old point.
                    if (myn2 == guid && UynS)
                        myn2 = Guid.Empty;

                    vectorLabel.q0h3(PynN, true, true);

                    // Only pastes without a location are recorded with their Guid, so positioned
                    // pastes do not affect where the next repeat lands.
                    if (location == null)
                        CascadePastedObjects(new nF8.qFa((YJv.oJ2)vectorLabel), Guid.Empty, Guid.Empty, guid);
                }

                Editor.qMYv(vectorLabel);
                Editor.SelectOnlyObject(vectorLabel, true, true);
                // The scroll flag resets after every text paste, so it only reflects scrolling
                // since this paste.
                UynS = false;
            }

            // Starts listening for the canvas to be scrolled
            private void OnCanvasMouseEnter(object a, EventArgs b)
            {
                if (Editor.OMpT() != null)
                {
                    // The Scrolled event and the Is2d registration are paired, and the mouse-leave
                    // handler removes both. Add or remove them together.
                    Editor.OMpT().Scrolled += OnCanvasScrolled;
                    Editor.OMpT().Is2d(OnCanvasScrolled);
                }
            }

            // Stops listening for the canvas to be scrolled
            private void OnCanvasMouseLeave(object a, EventArgs b)
            {
                if (Editor.OMpT() == null)
                    return;

                Editor.OMpT().Scrolled -= OnCanvasScrolled;
                Editor.OMpT().xs29(OnCanvasScrolled);
            }

            // Remembers that the canvas was scrolled since the last text paste
            private void OnCanvasScrolled(object a, EventArgs b) => UynS = true;

            private void PasteObjects(byte[] xml, System.Collections.ICollection parentGuids, bool select, bool includeLocked, global::Geometry.Vector2D? location)
            {
                // Parent Guids are passed to ReloadMissingPackages before the fragment is parsed.
                ReloadMissingPackages(parentGuids);

                // Create a default frag, and determine if any items are locked

                var fileFrag = (gYu.LYq)Client.PCAU().e0dd(new MemoryStream(xml, false), Diagram.Vmsi(), false, Client.aCAs());
                var hasLocked = Wgh.zgc.WTqi<YJv.oJ2>(fileFrag.DiagramObjects, o => o.IsLocked);

                if (!includeLocked && hasLocked)
                {
                    // Locked objects are dropped unless includeLocked is set. Locked background
                    // objects are always kept.
                    foreach (var obj in Wgh.zgc.ITqD<YJv.oJ2>(fileFrag.DiagramObjects))
                        if (obj.IsLocked && !obj.IsBackground)
                            fileFrag.T0Ph(obj);
                }

                ImportPackages(fileFrag.p0Ps());

                // determine the size of our contents
                var contentsRect = fileFrag.DiagramObjects.g0W5();

                if (!location.HasValue)
                {
                    // Keep the contents' own location if it is still within the viewport
                    var viewport = VisibleArea;
                    // Contents still fully inside the viewport keep their own position. Otherwise
                    // they are centred in it.
                    if (!viewport.MChw(contentsRect))
                    {
                        // Calculate new paste location
                        viewport = exQj.dxQC.Center(contentsRect, VisibleArea);
                        location = viewport.Location;
                        if (select)
                        {
                            // When selecting, the centred location is shifted by zynf.
                            location += zynf;
                            AdvanceCascadeOffset();
                        }
                    }
                }

                // create the necessary translation vector
                var translate = location.HasValue ? location.Value - contentsRect.Location : global::Geometry.Vector2D.Zero;

                // perform the paste
                select = location == null && select;
                PasteData(fileFrag, select, translate);

                // The temporary diagram behind the fragment is disposed once its objects have been
                // pasted.
                fileFrag.Diagram.Dispose();
            }
        }
    }
}
