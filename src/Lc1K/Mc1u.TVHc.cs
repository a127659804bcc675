/*
 * Pastes clipboard content into the diagram being edited: format-painter style bytes, parsed
 * tables, single images, image files, plain or attributed text, and serialized widgets, plus a
 * validation pass that decides whether widgets may be pasted into a target diagram. Serialized
 * bytes are turned into a paste container by Client.QLna().kyhH against the current diagram. New
 * objects are placed inside or centered on the rectangle returned by sVHe(), or at an explicit
 * location, and are then handed to Editor methods. Text pasting shares state with the view
 * handlers: XVHl is set whenever the view scrolls or lays out and is cleared after each text
 * paste, while DVHK and pVHW carry the last text placement between calls. AttachViewHandlers and
 * DetachViewHandlers subscribe and unsubscribe as a pair.
 */
namespace Lc1K
{
    public partial class Mc1u
    {
        internal partial class TVHc
        {
            public void PasteStyle()
            {
                // Reads one clipboard format; anything that is not a byte array, including null,
                // ends the paste with no change.
                var stream = B12G.C123.O127().uL2e().wLKc().H1Cf(I1Cp.F1C2.Q1Cz);
                if (stream is not byte[] data)
                    return;

                var paste = (ayq1.iyqy)Client.QLna().kyhH(new System.IO.MemoryStream(data, false), Diagram.FORD(), false, Client.GLnl());
                // Only the deserialized style properties are used; a paste without them changes
                // nothing.
                if (paste.StyleProps is not null)
                {
                    var style = Client.QLna().DocumentSettings.FormatPainterStyle;
                    foreach (var prop in paste.StyleProps)
                        style.LO4h(prop, true, null);

                    //Reset various texty style properties to inherit the stuff that's project specific and not in the style prop list
                    ResetInheritedTextProps(style);
                    // The underline and strike Overridden flags are captured before the typeface
                    // is assigned and written back after it, so the assignment cannot leave them
                    // changed.
                    var underline = style.tO8u().Overridden;
                    var strike = style.YOJy().Overridden;
                    style.Typeface = style.TypefaceForRender;
                    style.tO8u().Overridden = underline;
                    style.YOJy().Overridden = strike;
                    // The saved strike flag is also written to kOJU() and AOJA(), so those two
                    // follow the strike override rather than keeping their own values.
                    style.kOJU().Overridden = strike;
                    style.AOJA().Overridden = strike;
                    // Builds a property wrapper over the style's properties with every capability
                    // enabled; when its typeface passes IAhy(false), Bold and Italic are set to
                    // IGNORE before the properties are passed to the controller.
                    var withTypefaceProperties = UO8i.zO8b.Create(style.DO46(), lLQ0.ELQe.ULf1(14948), null, Quaratia.Platform.Controls.Capabilities.All);
                    if (withTypefaceProperties.Typeface.IAhy(false))
                    {
                        withTypefaceProperties.Bold = Quaratia.Constants.BoolOverride.IGNORE;
                        withTypefaceProperties.Italic = Quaratia.Constants.BoolOverride.IGNORE;
                    }
                    Client.Controller.wMdh(withTypefaceProperties.Props);
                }
            }

            /// <summary>
            /// Clears Overridden on each property whose name is found in bVHu; properties not in
            /// that collection keep their pasted values.
            /// </summary>
            private static void ResetInheritedTextProps(CO4U.gO41 style)
            {
                foreach (var prop in style.Props)
                {
                    if (eVaz.mVap.IVRU<Quaratia.Constants.PName>(bVHu, prop.Name))
                        prop.Overridden = false;
                }
            }

            /// <summary>
            /// The separator regex is built only when useSeparatorPattern is true; otherwise the
            /// reader receives null for it. A trailing blank row produced by the reader is dropped
            /// before returning.
            /// </summary>
            private static JIZK.jIZS<string> ParseTable(object source, bool useSeparatorPattern = true)
            {
                var result = GISr.CsvReader.Read(source, useSeparatorPattern ? new System.Text.RegularExpressions.Regex(lLQ0.ELQe.ULf1(213468)) : null, null);
                RemoveEmptyLastRow(result);
                return result;
            }

            /// <summary>
            /// Only the final row is checked, and at most one row is removed: text ending in two
            /// blank lines leaves one blank row behind.
            /// </summary>
            private static void RemoveEmptyLastRow(JIZK.jIZS<string> table)
            {
                if (eVaz.mVap.All<string>(table.BIZD(table.Rows - 1), string.IsNullOrEmpty))
                    table.cIZR(table.Rows - 1);
            }

            /// <summary>
            /// A grid with zero rows or zero columns is ignored entirely. The table starts at 100
            /// by 20, is filled cell by cell, centered in the view, and rows are resized to fit
            /// their text.
            /// </summary>
            private void PasteTable(JIZK.jIZS<string> cells)
            {
                if (cells.Rows > 0 && cells.Columns > 0)
                {
                    var table = new Quaratia.DocumentModel.Objects.Table(Diagram.FORD());
                    table.jI6P(new global::Geometry.Size2D(100, 20), true, true);
                    // Rows and Columns must be set before InitializeTable so that every
                    // GetCell(row, col) in the loop below has a cell to return.
                    table.Rows = cells.Rows;
                    table.Columns = cells.Columns;
                    table.InitializeTable();
                    for (int row = 0; row < cells.Rows; row++)
                    {
                        for (int col = 0; col < cells.Columns; col++)
                            table.GetCell(row, col).Text = cells[row, col];
                    }

                    // Centering uses table.Size after the text is filled, and AutoResizeRows runs
                    // afterwards.
                    table.BI6D(eAZd.PAZt.Center(table.Size, sVHe()).Location, true, true);
                    table.AutoResizeRows();
                    // The ics0() paste target gets the table first; only when it returns false is
                    // the table handed to Editor.mcqA and Editor.HcM2.
                    if (!Editor.ics0().Paste(eVaz.mVap.yVDZ<eI6b.FI6j>(table)))
                    {
                        Editor.mcqA(table, true);
                        Editor.HcM2(table, false, true);
                    }
                }
            }

            public void PasteImage(EAkj.xAkT image, System.Nullable<global::Quaratia.Geometry.Vector2D> location = null, double scale = 1)
            {
                // The measured size is divided by scale: a 400 by 200 image pasted with scale 2
                // gets a 200 by 100 box.
                var originalSize = VUyP.qUy6.IU11(image) / scale;
                var fileName = GetImageFileName(image);
                var imageData = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PrepareImage(image, fileName, 0, true);
                var imageBox = new Quaratia.DocumentModel.Objects.ImageBox(Diagram.FORD());
                // With a location, the box's top-left is that point; without one, the box is
                // centered on the view rectangle.
                imageBox.xI6J(location.HasValue ? new global::Geometry.Rect(location.Value, originalSize) : eAZd.PAZt.Center(originalSize, sVHe()), true);
                var task = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.CreateImageCommand<Quaratia.DocumentModel.Objects.ImageBox>(imageBox, imageData);
                // The image command is committed and then nL5j is called on it before the box is
                // passed to the editor.
                task.Commit();
                task.nL5j();
                Editor.mcqA(imageBox, true);
                Editor.HcM2(imageBox, false, true);
            }

            /// <summary>
            /// Gif, Jpg and Tiff map to fixed names; every other format, including png, gets an
            /// empty string.
            /// </summary>
            private static string GetImageFileName(EAkj.xAkT image)
            {
                string fileName;
                switch (image.RFNy())
                {
                    case Quaratia.Platform.AxImageFormat.Gif:
                        fileName = lLQ0.ELQe.ULf1(71470);
                        break;

                    case Quaratia.Platform.AxImageFormat.Jpg:
                        fileName = lLQ0.ELQe.ULf1(71526);
                        break;

                    case Quaratia.Platform.AxImageFormat.Tiff:
                        fileName = lLQ0.ELQe.ULf1(213476);
                        break;

                    default:
                        fileName = "";
                        break;
                }
                return fileName;
            }

            /// <summary>
            /// Loads every file into an image box placed via fVHf, with placement.offset counting
            /// boxes already placed. Any file that LoadImage cannot read aborts the whole call with
            /// false before any box is added. A vector file that throws is skipped with a warning.
            /// Returns true even when every file was skipped.
            /// </summary>
            public bool PasteImageFiles(System.Collections.Generic.List<string> files, System.Nullable<global::Quaratia.Geometry.Vector2D> location = null, bool option = false)
            {
                // placement and size are passed by reference to fVHf, which derives each box's
                // bounds from the location and the current offset.
                var placement = new sa { location = location, eyd = this, offset = 0 };
                var images = new System.Collections.Generic.Dictionary<eI6b.FI6j, SOWk.CacheableImageSource>();
                System.Tuple<string, string, global::Quaratia.Geometry.Vector2D> locationWarning = null;
                foreach (var file in files)
                {
                    var info = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.LoadImage(file, true, option, -1, true);
                    if (!info.HasValue)
                        return false;

                    var source = info.Value.GetImage();
                    // A missing image source falls back to a 200 by 200 size so the box still gets
                    // bounds.
                    var size = new sb { size = source == null ? new global::Geometry.Size2D(200, 200) : VUyP.qUy6.IU11(source) };
                    // Bounds are computed before the vector branch so the catch block below can
                    // anchor its warning at them.
                    var bounds = fVHf(ref placement, ref size);
                    if (info.Value.IsVector())
                    {
                        try
                        {
                            // Vector images are re-measured with their own size and the bounds
                            // recomputed from it.
                            size.size = info.Value.GetSize();
                            bounds = fVHf(ref placement, ref size);
                            // Only the first conversion warning is kept; later ones are dropped.
                            if (locationWarning is null)
                            {
                                if (info.Value.GetConversionWarning() is { } warning)
                                    locationWarning = new(warning.Item1, warning.Item2, Editor.uOFt(bounds.Location + global::Quaratia.Geometry.Vector2D.Ten));
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // A failed vector file is skipped without incrementing the offset, so
                            // the next image takes its slot.
                            locationWarning = new(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(203660)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(203740) + ex.Message), Editor.uOFt(bounds.Location + global::Quaratia.Geometry.Vector2D.Ten));
                            continue;
                        }
                    }

                    var imageBox = new Quaratia.DocumentModel.Objects.ImageBox(Diagram.FORD());
                    imageBox.xI6J(bounds, true);
                    images.Add(imageBox, info.Value);
                    placement.offset++;
                }

                // The command only runs when FilterLargeImages returns at least one entry; its
                // rgXA result, when present, is shown as a message.
                var imported = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.FilterLargeImages(images);
                System.Collections.Generic.Dictionary<eI6b.FI6j, SOWk.CacheableImageSource> updated = null;
                if (eVaz.mVap.Count<System.Collections.Generic.KeyValuePair<eI6b.FI6j, SOWk.CacheableImageSource>>(imported) > 0)
                {
                    var cmd = new kgWp.XgW2(Client);
                    cmd.TgXI(imported);
                    cmd.cNUw();
                    if (cmd.rgXA() is not null)
                        KUeR.rUeC.RUe4(cmd.rgXA().Item1, cmd.rgXA().Item2, cmd.rgXA().Item3, false);

                    // AgX1 returns replacement sources; updated stays null when no command ran.
                    updated = cmd.AgX1();
                }

                if (eVaz.mVap.jV7v<System.Collections.Generic.KeyValuePair<eI6b.FI6j, SOWk.CacheableImageSource>>(updated))
                {
                    // Replacements overwrite the sources of the matching boxes, keeping the same
                    // keys.
                    foreach (var pair in updated)
                        images[pair.Key] = pair.Value;
                }

                AddImages(images);
                if (locationWarning is not null)
                    KUeR.rUeC.RUe4(locationWarning.Item1, locationWarning.Item2, locationWarning.Item3, false);

                return true;
            }

            /// <summary>
            /// Image commands are created only for ImageBox keys, but every key is passed to
            /// Editor.DcqM and Editor.ncMp afterwards.
            /// </summary>
            private void AddImages(System.Collections.Generic.Dictionary<eI6b.FI6j, SOWk.CacheableImageSource> images)
            {
                foreach (var pair in images)
                {
                    if (pair.Key is Quaratia.DocumentModel.Objects.ImageBox)
                    {
                        var task = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.CreateImageCommand<eI6b.FI6j>(pair.Key, pair.Value);
                        task.Commit();
                        task.nL5j();
                    }
                }

                Editor.DcqM(images.Keys, default(global::Quaratia.Geometry.Vector2D), null, null, null, default(int?), true);
                Editor.ncMp(images.Keys, false, true);
            }

            /// <summary>
            /// Tries three paths in order: the ics0() paste target, then Editor.lcq2 for a single
            /// selection, then a new paragraph shape. Each earlier path that reports success ends
            /// the method.
            /// </summary>
            private void PasteText(string text, c17M.P17A attributedText, System.Nullable<global::Quaratia.Geometry.Vector2D> location)
            {
                if (Editor.ics0().Paste(text, attributedText))
                    return;

                // The selection path needs exactly one selected object and nLad() returning true.
                if (Editor.Selection.Count == 1 && Editor.nLad())
                {
                    var target = Editor.Selection[0];
                    bool useTarget = false;
                    if (target is Quaratia.DocumentModel.Objects.VectorShape shape && shape.UI8W()?.Name == bOe7.NOek.fOeR(lLQ0.ELQe.ULf1(213488)))
                    {
                        // useTarget is true when the selected shape or link already holds the same
                        // text. lcq2 is then skipped and a new shape is created instead. A link is
                        // compared only when attributed text is present.
                        useTarget = attributedText != null ? attributedText.R17n(shape.AttributedString, true) : shape.Text == EVXj.StringExtensions.NormalizeNewLines(text);
                    }
                    else if (target is Quaratia.DocumentModel.Objects.InlineLink link && attributedText != null)
                    {
                        useTarget = attributedText.R17n(link.AttributedString, true);
                    }

                    if (!useTarget)
                    {
                        // When lcq2 returns false, control falls through to creating a new shape.
                        bool added = Editor.lcq2(text, attributedText);
                        if (added)
                            return;
                    }
                }

                var vector = new Quaratia.DocumentModel.Objects.VectorShape(Diagram.FORD(), Quaratia.Platform.Shape.Paragraph, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
                vector.AutoFitHeight = true;
                using (vector.rFrX().GOD3(true))
                {
                    // Attributed text replaces the plain string, so the sizing and hash below use
                    // its text.
                    if (attributedText != null)
                        text = attributedText.Text;

                    // When Count reports more than 25, or the normalized text contains the string
                    // at 2700, the shape gets a fixed 300 width with height left to AutoFitHeight.
                    // Otherwise it fits its width to the text.
                    if (eVaz.mVap.Count((object)text) > 25 || EVXj.StringExtensions.NormalizeNewLines(text).Contains(lLQ0.ELQe.ULf1(2700)))
                        vector.jI6P(new global::Geometry.Size2D(300, 10), true, true);
                    else
                        vector.AutoFitWidth = true;

                    if (attributedText != null)
                        vector.AttributedString = attributedText;
                    else
                        vector.Text = EVXj.StringExtensions.SanitizeText(text);

                    vector.tyJS();
                    // The text hash becomes the first field of a Guid whose other fields are
                    // fixed, so pasting the same text again yields the same id; null text hashes
                    // as -1.
                    int hash = vector.Text?.GetHashCode() ?? -1;
                    System.Guid originalId = new System.Guid(hash, 3902, 16971, 129, 9, 230, 33, 147, 188, 47, 110);
                    // An explicit location always wins. Otherwise DVHK is recomputed only when the
                    // id differs from pVHW or the view has moved. Example: pasting identical text
                    // twice without scrolling keeps DVHK unchanged.
                    if (location.HasValue)
                        DVHK = location.Value;
                    else if (pVHW != originalId || XVHl)
                        DVHK = eAZd.PAZt.Center(vector.Size, sVHe()).Location;

                    // When the same text is pasted after the view moved, pVHW is reset to empty.
                    if (pVHW == originalId && XVHl)
                        pVHW = System.Guid.Empty;

                    vector.BI6D(DVHK, true, true);
                    // bVHh receives the id only for pastes without an explicit location.
                    if (!location.HasValue)
                        bVHh(new vyxV.tyxc(vector), System.Guid.Empty, System.Guid.Empty, originalId);
                }

                Editor.mcqA(vector, true);
                Editor.HcM2(vector, true, true);
                // Clearing the flag means only view movement since the last text paste affects the
                // next one.
                XVHl = false;
            }

            /// <summary>
            /// Scrolled and Layout both feed OnViewMoved; DetachViewHandlers removes the same two
            /// handlers from Hcsj().
            /// </summary>
            private void AttachViewHandlers(object sender, System.EventArgs e)
            {
                if (Editor.Hcsj() != null)
                {
                    Editor.Hcsj().Scrolled += OnViewMoved;
                    Editor.Hcsj().Layout += OnViewMoved;
                }
            }

            private void DetachViewHandlers(object sender, System.EventArgs e)
            {
                if (Editor.Hcsj() != null)
                {
                    Editor.Hcsj().Scrolled -= OnViewMoved;
                    Editor.Hcsj().Layout -= OnViewMoved;
                }
            }

            /// <summary>
            /// Only raises the flag; PasteText reads and clears it.
            /// </summary>
            private void OnViewMoved(object sender, System.EventArgs e)
            {
                XVHl = true;
            }

            /// <summary>
            /// Inserts the widgets in the byte[] using the current view location
            /// </summary>
            /// <param name="dataArray">Data read from the clipboard</param>
            /// <param name="keepSameCoordinates">True to keep them at the same place they were copied from, set to false to use the view location</param>
            private void PasteWidgets(byte[] dataArray, System.Collections.ICollection destination, bool keepSameCoordinates, bool keepLocked, System.Nullable<global::Quaratia.Geometry.Vector2D> location)
            {
                // QVHt receives the destination before the bytes are deserialized.
                QVHt(destination);
                var paste = (ayq1.iyqy)Client.QLna().kyhH(new System.IO.MemoryStream(dataArray, false), Diagram.FORD(), false, Client.GLnl());
                // Locked objects are removed only when keepLocked is false and at least one object
                // matches eyb; background objects are kept even when locked.
                bool hasMatches = eVaz.mVap.AV7e<eI6b.FI6j>(paste.DiagramObjects, ry.exv.eyb);
                if (!keepLocked && hasMatches)
                {
                    foreach (var obj in eVaz.mVap.lVD1<eI6b.FI6j>(paste.DiagramObjects))
                    {
                        if (obj.IsLocked && !obj.IsBackground)
                            paste.pyqA(obj);
                    }
                }

                DVHd(paste.Iyq9());
                var bounds = global::eIpl.DiagramObjectExtensions.OutlineBounds(paste.DiagramObjects);
                // Without a location, objects already inside the view keep their coordinates.
                // Objects outside it are centered, and with keepSameCoordinates WVHX is added and
                // SVHo is called.
                if (!location.HasValue)
                {
                    var view = sVHe();
                    if (!view.HFcI(bounds))
                    {
                        view = eAZd.PAZt.Center(bounds, sVHe());
                        location = view.Location;
                        if (keepSameCoordinates)
                        {
                            location += WVHX;
                            SVHo();
                        }
                    }
                }
                // Example: bounds at (500, 300) and a location of (100, 80) give a delta of (-400,
                // -220); with no location the delta is zero.
                var pasteDelta = location.HasValue ? location.Value - bounds.Location : global::Quaratia.Geometry.Vector2D.Zero;
                // Same-coordinate mode reaches dVHG only when no location was supplied or derived.
                dVHG(paste, keepSameCoordinates && !location.HasValue, pasteDelta, true, false);

                // The temporary diagram built by the deserializer is disposed after its objects
                // have been handed to dVHG.
                paste.Diagram.Dispose();
            }

            /// <summary>
            /// Checks reference objects, screenshots and repeaters in that order. The first failing
            /// object produces a message placed 10 units right of its location plus offset, and the
            /// method returns false. Otherwise it collects the objects to paste and copies them
            /// into the target, recording the pairs in newMap.
            /// </summary>
            public bool PreparePaste(SIDp.xID2 absoluteParent, ayq1.iyqy paste, out vyxV.tyxc relevantDiagramObjects, out System.Collections.Generic.List<eI6b.FI6j> finalObjectsToPaste, out System.Collections.Generic.Dictionary<eI6b.FI6j, eI6b.FI6j> newMap, global::Quaratia.Geometry.Vector2D offset = default)
            {
                var data = new sc();
                data.intoDiagram = absoluteParent;

                // The out collections are created before any check, so callers receive empty
                // collections whenever false is returned.
                relevantDiagramObjects = new vyxV.tyxc();
                finalObjectsToPaste = new System.Collections.Generic.List<eI6b.FI6j>();
                newMap = new System.Collections.Generic.Dictionary<eI6b.FI6j, eI6b.FI6j>();

                data.badRdo = eVaz.mVap.vV7G<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(paste.Diagram.XICY<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(true, false, true), data.eye);
                if (data.badRdo != null)
                {
                    // A reference object with an inner repeater gets the repeater message;
                    // otherwise the message lists the ids of its circular chain.
                    if (data.badRdo.ContainsInnerRepeater)
                        KUeR.rUeC.RUe4(SIc5.eIcP.lIVN, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67292)), Editor.uOFt(data.badRdo.Location + offset + new global::Quaratia.Geometry.Vector2D(10, 0)), true);
                    else
                        KUeR.rUeC.RUe4(SIc5.eIcP.GIVr, SIc5.eIcP.AIc4(eVaz.mVap.Select<System.Guid, string>(data.badRdo.CircularChainIds, data.eyg), false), Editor.uOFt(data.badRdo.Location + offset + new global::Quaratia.Geometry.Vector2D(10, 0)), true);

                    return false;
                }

                data.badScreenshot = eVaz.mVap.vV7G<Quaratia.DocumentModel.Objects.Screenshot>(paste.Diagram.XICY<Quaratia.DocumentModel.Objects.Screenshot>(true, false, true), data.eyh);
                if (data.badScreenshot != null)
                {
                    KUeR.rUeC.RUe4(SIc5.eIcP.eIVg, SIc5.eIcP.AIc4(eVaz.mVap.Select<System.Guid, string>(data.badScreenshot.Qy8A, data.eyi), true), Editor.uOFt(data.badScreenshot.Location + offset + new global::Quaratia.Geometry.Vector2D(10, 0)), true);
                    return false;
                }

                // Unlike the two searches above, the repeater search passes false as its third
                // argument.
                var badRepeater = eVaz.mVap.vV7G<Quaratia.DocumentModel.Objects.Repeater>(paste.Diagram.XICY<Quaratia.DocumentModel.Objects.Repeater>(true, false, false), data.eyj);
                if (badRepeater != null)
                {
                    KUeR.rUeC.RUe4(SIc5.eIcP.lIVN, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67292)), Editor.uOFt(badRepeater.Location + offset + new global::Quaratia.Geometry.Vector2D(10, 0)), true);
                    return false;
                }

                foreach (var obj in paste.Diagram.DiagramObjects)
                {
                    if (obj is Quaratia.DocumentModel.Objects.ReferenceDiagramObject rdo)
                    {
                        // A background reference whose master already exists in the target is
                        // detached from its parent, if it has one, and left out of the paste.
                        if (rdo.IsBackground && data.intoDiagram.DiagramObjects.KyxE(rdo.ReferredMaster))
                        {
                            if (rdo.yI8y() != null)
                                rdo.yI8y().Remove(rdo);
                        }
                        else
                        {
                            relevantDiagramObjects.Add(rdo);
                        }
                    }
                    else
                    {
                        relevantDiagramObjects.Add(obj);
                    }
                }

                // Returns false when every top-level object was filtered out.
                if (relevantDiagramObjects.Count == 0)
                    return false;

                // Copies are made into the target's FORD() diagram, and newMap receives the pairs
                // that dyxi records.
                finalObjectsToPaste.AddRange(relevantDiagramObjects.dyxi(data.intoDiagram.FORD(), newMap, false));
                return true;
            }
        }
    }
}
