/*
 * Renders a spec page or widget to screenshots and emits them as image paragraphs with footnote
 * numbers drawn on, then emits separate sections for grouped repeater and panel content. oFZb
 * splits the rows into cell lists with p2Td and passes the plain cells to A2T5. When there are
 * several instances it does this once per output slot, re-reading the rows for each slot. A2T5
 * renders a bitmap, lets R2Ty draw numbers on it, sizes it with i2TJ and cuts it into PNG images.
 * The grouped lists then go to o2T6 and MFZi, which render one bitmap per group (E2Ts, W2Tm), mark
 * each cell with S2T9 and save it through A2Tx. K2TU separately emits a heading and annotation
 * content for one property name. Options, y2PO and a2Pe are shared state read throughout.
 */
using System.Collections.Generic;
using System;
using Quaratia.DocumentModel.SpecGen;
using Quaratia.Generators.FormattedDocument;
using Quaratia.Generators.FormattedDocument.Generators;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using System.IO;

namespace QY8
{
    public partial class kYa : DYZ.wYB
    {
        protected virtual void oFZb(og.mS pgsO, List<RYz> rowsL, List<string> tableFootnotes)
        {
            List<fYl> listCells, groupedListCells, groupedListCellsTableFootnotes;
            p2Td(rowsL, out listCells, out groupedListCells, out groupedListCellsTableFootnotes);
            // a2Pe, when set, takes precedence over the widget taken from the page.
            var repeaterWidgets = (a2Pe != null) ? a2Pe : pgsO.WV() as Vk.sA;

            // Output is split per instance only when there is more than one instance; otherwise
            // listCells is rendered once in the else branch.
            bool groupOutput = FHt.jHD.Count(repeaterWidgets.Sb()) > 1;
            if (groupOutput)
            {
                // The page's type decides which of the two tests below gives an instance its own
                // output slot.
                bool outputMasterContent = (pgsO is d0.XQ || pgsO is TZ.lB);

                // Each instance maps to an output slot. Instances that pass the test get new
                // consecutive slots, and the rest reuse the slot of an instance already mapped.
                // Example: A default, B passing, C failing and resolving to A gives A:0, B:1, C:0
                // and instIndex 2.
                Dictionary<Qn.zx, int> instanceIndexes = new Dictionary<Qn.zx, int>();
                int instIndex = 0;
                foreach (Qn.zx instance in repeaterWidgets.Sb())
                {
                    if (instance.Default || (!outputMasterContent && repeaterWidgets.J0(instance)) || (outputMasterContent && pgsO.@if(instance)))
                    {
                        instanceIndexes.Add(instance, instIndex);
                        instIndex++;
                    }
                    else
                    {
                        // The instance looked up must already be in the map, or the indexer throws
                        // KeyNotFoundException, so enumeration order matters; a repeated instance
                        // would make Add throw.
                        instanceIndexes.Add(instance, instanceIndexes[instance.zm() ?? repeaterWidgets.KC()]);
                    }
                }
                List<Guid> uniqueInstances = FHt.jHD.c2ed<Guid>(repeaterWidgets.DN());

                // Loops over each slot handed out above, building that slot's heading from the
                // unique instances mapped to it.
                for (var i = 0; i < instIndex; i++)
                {
                    var footnote = "";
                    Qn.zx firstInstainceWithFn = null;
                    foreach (var instance in instanceIndexes.Keys)
                    {
                        if (instanceIndexes[instance] == i && uniqueInstances.Contains(instance.Id))
                        {
                            // Names are joined with a separator string, and the first matching
                            // instance is kept to represent the slot.
                            footnote += (footnote.Length > 0 ? fraD.xraI.qESJ(13712) : "") + (!instance.Default ? instance.Name : instance.Gx());
                            if (firstInstainceWithFn == null)
                            {
                                firstInstainceWithFn = instance;
                            }
                        }
                    }

                    // A slot with no instance found in uniqueInstances produces no output at all.
                    if (!string.IsNullOrEmpty(footnote))
                    {
                        if (uniqueInstances.Count > 1)  // If only one instance, show without heading
                        {
                            F2Z1(LYm.sYp.P2fh(footnote, 4));
                        }
                        // This call comes before G2Z3 and A2T5, so whatever it sets on
                        // repeaterWidgets is in place when the rows are re-read and the page
                        // re-rendered.
                        repeaterWidgets.f8(firstInstainceWithFn);
                        List<fYl> listCellsI, groupedListCellsI, groupedListCellsTableFootnotesI;
                        // Only listCellsI is used; the grouped lists from this re-split are
                        // discarded, and the grouped sections below use the lists from the first
                        // split.
                        p2Td(G2Z3(pgsO, out _), out listCellsI, out groupedListCellsI, out groupedListCellsTableFootnotesI);

                        foreach (var p in A2T5(pgsO, listCellsI, tableFootnotes))
                        {
                            F2Z1(p);
                        }
                    }
                }
            }
            else
            {
                foreach (var p in A2T5(pgsO, listCells, tableFootnotes))
                {
                    F2Z1(p);
                }
            }

            // Grouped sections follow the main images: the repeater group first, then the panel
            // group, each only if it has cells.
            if (groupedListCellsTableFootnotes.Count > 0)
            {
                o2T6(groupedListCellsTableFootnotes, tableFootnotes);
            }

            if (groupedListCells.Count > 0)
            {
                MFZi(groupedListCells, tableFootnotes);
            }
        }

        /// <summary>
        /// Renders the page once and writes every resulting image paragraph, as the ungrouped
        /// branch of oFZb does.
        /// </summary>
        private void c2TS(og.mS widgetOrSpecPage, List<string> footnotes, List<fYl> listCells)
        {
            foreach (var p in A2T5(widgetOrSpecPage, listCells, footnotes))
            {
                F2Z1(p);
            }
        }

        /// <summary>
        /// Returns one image paragraph, or several strips when the image is split by height; the
        /// rendered bitmap is disposed in the finally block even if a step throws.
        /// </summary>
        private List<oYK.HYN> A2T5(og.mS widgetOrSpecPage, List<fYl> listCells, List<string> tableFootnotes)
        {
            List<oYK.HYN> output = new List<oYK.HYN>();
            w8.ma renderer = new w8.ma();
            renderer.Cjt(K2ZZ());
            BrbP.Jrb4 bitmap = renderer.Pjh(widgetOrSpecPage, Options);
            try
            {
                // Numbers are drawn on the full bitmap before it is cut, so each strip carries the
                // numbers that fall inside it.
                if (Options.WgsJ())
                {
                    R2Ty(listCells, bitmap, tableFootnotes);
                }

                double maxImageHeight;
                double scale = i2TJ(bitmap, out maxImageHeight);

                double y = 0;
                while (y < bitmap.Height)
                {
                    BrbP.Jrb4 clip;
                    BrbP.Jrb4 disposableClip = null;
                    // Takes the whole bitmap when y2PO is above 1 or splitting is off. Otherwise
                    // it takes a strip from y, with a height of the smaller of the remaining
                    // height and maxImageHeight/scale. Example: height 1800, scale 0.5,
                    // maxImageHeight 600 gives strips 0–1200 and 1200–1800.
                    if (y2PO > 1 || !Options.TgAA())
                    {
                        clip = bitmap;  // Include entire image
                    }
                    else // Part of image (not the full image) is included
                    {
                        clip = disposableClip = B7o.O78.oqyr().qFWu(U75.t7F.fq96(bitmap, "", -1d, true), new DrxM.prxs(0d, y, (double)bitmap.Width, Math.Min(bitmap.Height - y, maxImageHeight / scale)));
                    }

                    // A null clip stops the loop, and any strips already added are still returned.
                    if (clip == null)
                    {
                        break;
                    }

                    var f = I2Z6(fraD.xraI.qESJ(2594));

                    // Each image is written as a PNG file, with its name from I2Z6, in the
                    // directory returned by NiG.kiq.E2Lw().
                    var strFilePath = Path.Combine(NiG.kiq.E2Lw(), f);
                    U75.t7F.gq9A(clip, strFilePath, AxImageFormat.Png);

                    // The size is read before the strip is disposed because the image element
                    // needs it afterwards; the full bitmap is left alone here and disposed in
                    // finally.
                    var clipSize = clip.Size;
                    if (disposableClip != null)
                    {
                        disposableClip.Dispose();
                    }

                    var image = LYm.sYp.V2fV(clipSize, strFilePath);
                    // Scaling truncates to int, so for example a 1200-pixel strip at scale 0.5
                    // becomes 600.
                    image.Width = (int)((double)image.Width * scale);
                    image.Height = (int)((double)image.Height * scale);

                    if (Options.sgsk())
                    {
                        image.u2Kc().U2fy(StyleProperty.ImageBorder, true);
                    }

                    oYK.HYN p = new oYK.HYN
                    {
                        Type = ParagraphType.Image,
                    };
                    p.G2KP(image);
                    output.Add(p);

                    // Advances by the unscaled strip height, matching the clip height used above.
                    y += maxImageHeight / scale;

                    // With these two breaks the loop runs exactly once whenever the whole bitmap
                    // was taken.
                    if (y2PO > 1)
                        break;

                    if (!Options.TgAA())
                        break;
                }
            }
            finally
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }

            return output;
        }

        /// <summary>
        /// Draws footnote numbers for the given cells onto a layer over the bitmap, numbering each
        /// placed object's cells from a per-object count downward.
        /// </summary>
        private void R2Ty(List<fYl> cells, BrbP.Jrb4 bitmap, List<string> tableFootnotes)
        {
            afn context = new afn
            {
                hhc = this,
                tableFootnotes = tableFootnotes
            };
            var scale = this.i2TJ(bitmap, out _);
            // Create footnote layer to draw footnote numbers onto screenshot image
            using (var fnNumBitmapLayer = B7o.O78.oqyr().TFWc(bitmap, LineHeightOptions.MultipleOne, default(irxv.srxh), true, true))
            {
                JY0.SYQ notesNums = new JY0.SYQ(fnNumBitmapLayer, bitmap);

                // With ygsE the number scale is 1/scale, so after the image is shrunk the numbers
                // keep their size; at scale 0.5 the number scale is 2.
                if (Options.ygsE())
                {
                    notesNums.Scale = 1 / scale;
                }

                context.currObj = null;
                int incr = 0;
                int groupedFn = 0;
                foreach (var listCell in cells)
                {
                    // Empty footnotes get no number and do not advance the count.
                    if (hUM.aUs.D2qK(listCell.Footnote)) // Ignore empty footnotes
                    {
                        continue;
                    }

                    if (Options.pgsS() && !context.tableFootnotes.Contains(listCell.Footnote))
                    {
                        // This footnote is *not* in the table- skip it
                        continue;
                    }

                    iJ.ao f = listCell.N2p2().hgY();
                    if (f.Placed)
                    {
                        // When the cell belongs to a new object, groupedFn becomes the count of
                        // cells matching the context's predicate, which is created once and cached
                        // in context.hhd. The numbers then run groupedFn - incr: 3, 2, 1 for a
                        // count of 3.
                        if (!ReferenceEquals(context.currObj, listCell.N2p2().hgY()))
                        {
                            context.currObj = listCell.N2p2().hgY();
                            groupedFn = FHt.jHD.Count(FHt.jHD.G2Em(cells, context.hhd ?? (context.hhd = context.hhe)));
                            incr = 0;
                        }
                        // KrS objects get the number inside the corner at the cell's X plus the
                        // object's width; other objects get it at the corner, placed from OGj()
                        // plus the cell's offset from the object location.
                        if (f is Nrg.KrS)
                        {
                            notesNums.m2f0(listCell.X + f.Rectangle.Width, listCell.Y, listCell.Footnote, FootnotePlacement.InsideCorner, groupedFn - incr);
                        }
                        else
                        {
                            irxv.srxh position = f.OGj() + new irxv.srxh(listCell.X - f.Location.X, listCell.Y - f.Location.Y);
                            notesNums.m2f0(position.X, position.Y, listCell.Footnote, FootnotePlacement.AtCorner, groupedFn - incr);
                        }
                        // Only placed objects advance incr; unplaced ones are skipped without a
                        // number.
                        incr++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the smaller of the width and height scale factors and never more than 1, so
        /// images are only shrunk; scaledHeight receives the maximum height in pixels.
        /// </summary>
        private double i2TJ(BrbP.Jrb4 bitmap, out double scaledHeight)
        {
            const double pixelsPerPoint = 4.0 / 3.0;
            double scaleWidth = 1d;
            double scaleHeight = 1d;

            // Usable width and height are the page size minus the margins on both sides.
            int pageWidth = u2Zw().Width - u2Zw().u2w2() - u2Zw().M2w7();
            int pageHeight = u2Zw().Height - u2Zw().V2wY() - u2Zw().N2wI();

            // With y2PO above 1, width comes from l2T1: entry 0 if a Screenshot item comes before
            // any Notes item in igAx, otherwise entry 1.
            if (y2PO > 1)
            {
                List<int> margins = l2T1();
                bool screenshotFirst = false;
                foreach (var content in Options.igAx())
                {
                    if (content.First == ContentType.Screenshot)
                    {
                        screenshotFirst = true;
                        break;
                    }
                    if (content.First == ContentType.Notes)
                    {
                        break;
                    }
                }
                pageWidth = screenshotFirst ? margins[0] : margins[1];
            }

            // Values are divided by 20 and multiplied by 4/3 to compare with bitmap pixels;
            // example: 9000 × 1.0 / 20 × 4/3 = 600.
            double maxWidth = pixelsPerPoint * (pageWidth * Options.rgsK()) / 20d;
            scaledHeight = pixelsPerPoint * (pageHeight * Options.ygsL()) / 20d;

            if (bitmap.Width > maxWidth)
            {
                //Scale down the image size if it's too big
                scaleWidth = maxWidth / bitmap.Width;
            }
            // Height scaling is skipped when y2PO is 1 and splitting is on, because A2T5 then cuts
            // the image into strips instead.
            if (bitmap.Height > scaledHeight && (y2PO != 1 || !Options.TgAA()))
            {
                scaleHeight = scaledHeight / bitmap.Height;
            }

            return Math.Min(scaleWidth, scaleHeight);
        }

        /// <summary>
        /// Cells for which M2TA is true are dropped. Of the rest, footnotes gets those that H2Tk
        /// rejects, and hyperlinks gets those whose item is a Kl.ij, so a cell can land in both
        /// lists.
        /// </summary>
        private void z2T4(List<QYj> cellArray, out List<QYj> footnotes, out List<QYj> hyperlinks)
        {
            footnotes = new List<QYj>();
            hyperlinks = new List<QYj>();

            foreach (QYj cell in cellArray)
            {
                if (!M2TA(cell.J2DK()))
                {
                    if (!H2Tk(cell.J2DK()))
                    {
                        footnotes.Add(cell);
                    }

                    if (cell.J2DK() is Kl.ij)
                    {
                        hyperlinks.Add(cell);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts flattened row cells into three lists. The two group flags persist across cells
        /// until a record whose parent is og.mS resets them, so group membership follows cell
        /// order.
        /// </summary>
        private void p2Td(List<RYz> rows, out List<fYl> listCells, out List<fYl> groupedListCells, out List<fYl> groupedEntireCellWithNotes)
        {
            listCells = new List<fYl>();
            groupedListCells = new List<fYl>();
            groupedEntireCellWithNotes = new List<fYl>();

            bool inNoteGroup = false;
            bool inNoteHLnGroup = false;

            foreach (var cell in FHt.jHD.D2EN<RYz, fYl>(rows, afm.hgf ?? (afm.hgf = afm.hgd.hgr), false))
            {
                iJ.ao record = cell.N2p2().hgY();
                if (record == null)
                {
                    continue;
                }

                if (record.S7u() is og.mS)
                {
                    inNoteGroup = false;
                    inNoteHLnGroup = false;
                }
                // A Kl.ij record whose parent is an iJ.ao starts a note group. Every later cell
                // stays in it until the reset and never reaches listCells, even when Cgxy leaves
                // the group list empty.
                if (inNoteGroup || (record is Kl.ij && record.S7u() is iJ.ao))
                {
                    inNoteGroup = true;

                    if (Options.Cgxy())
                    {
                        groupedEntireCellWithNotes.Add(cell);
                    }
                } 
                else
                {
                    // A tr4 record starts a panel group; its cells go to groupedListCells only
                    // with Rgxd, but the flag is set either way.
                    if (inNoteHLnGroup || record is PrP.tr4)
                    {
                        inNoteHLnGroup = true;
                        if (Options.Rgxd())
                        {
                            groupedListCells.Add(cell);
                        }
                    }

                    // Cells in a panel group still go to listCells unless H2Tk is true for them.
                    if (!inNoteHLnGroup || !H2Tk(record))
                    {
                        listCells.Add(cell);
                    }
                }
            }
        }

        /// <summary>
        /// Starting at the parent, not the item itself, returns true if any ancestor tr4 has t27()
        /// false; the item must be an iJ.ao or the cast throws.
        /// </summary>
        private static bool H2Tk(object item)
        {
            iJ.ao parent = ((iJ.ao)item).S7u() as iJ.ao;
            while (parent != null)
            {
                var panel = parent as PrP.tr4;
                if (panel != null && !panel.t27())
                {
                    return true;
                }
                parent = parent.S7u() as iJ.ao;
            }

            return false;
        }

        /// <summary>
        /// Walking from the item itself up to the og.mS ancestor, returns true once a second Kl.ij
        /// is met, meaning a repeater nested in another.
        /// </summary>
        private bool M2TA(iJ.ao item)
        {
            mb.kV current = item;
            bool insideRepeater = false;
            while (!(current is og.mS))
            {
                if (current is Kl.ij)
                {
                    if (insideRepeater)
                    {
                        return true;
                    }
                    insideRepeater = true;
                }
                current = ((iJ.ao)current).S7u();
            }

            return false;
        }

        /// <summary>
        /// Collects one image per repeater into paragraph p. A new heading, and a push of the
        /// previous paragraph, happens whenever the top-level instance or the row's panel changes.
        /// </summary>
        protected void o2T6(List<fYl> groupedEntireCellWithNotes, List<string> tableFootnotes)
        {
            Kl.ij currInstance = null;
            BrbP.Jrb4 bitmap = null;

            Kl.ij currCondRPTer = null;
            iJ.ao currCondRPTRalt = null;
            RYz currPanel = null;
            int currItem = 0;

            var p = new oYK.HYN();
            foreach (var cell in groupedEntireCellWithNotes)
            {
                iJ.ao record = cell.N2p2().hgY();

                // currItem restarts at 0 for each new record and is passed as the footnote number,
                // giving 0, 1, 2 within a record.
                if (currCondRPTRalt != record)
                {
                    currItem = 0;
                }

                // On a new repeater the previous bitmap is saved into p, followed by a text
                // element, before its replacement is rendered.
                if (record is Kl.ij && currCondRPTer != record)
                {
                    if (bitmap != null)
                    {
                        p.G2KP(A2Tx(bitmap));
                        p.G2KP(new KYn.lYx(fraD.xraI.qESJ(90136)));
                    }

                    currCondRPTer = record as Kl.ij;

                    // Walks up to the topmost iJ.ao ancestor, which the cast below expects to be a
                    // Kl.ij.
                    iJ.ao loopInst = (iJ.ao)currCondRPTer.S7u();
                    while (loopInst.S7u() is iJ.ao)
                    {
                        loopInst = (iJ.ao)loopInst.S7u();
                    }

                    if (loopInst != currInstance || currPanel != cell.Info)
                    {
                        if (currInstance != null)
                        { // push current paragraph: this instance is from a different page
                            F2Z1(p);
                            p = new oYK.HYN();
                        }

                        currInstance = (Kl.ij)loopInst;

                        // The heading uses the instance name when Y2qf accepts it, and otherwise a
                        // resource-based text.
                        F2Z1(LYm.sYp.P2fh(hUM.aUs.Y2qf(loopInst.Name) ? loopInst.Name : DfF.nf1.i2JE(fraD.xraI.qESJ(269360)), 4));
                    }

                    if (bitmap != null)
                    {
                        bitmap.Dispose();  // Release current bitmap in order to render new one
                    }

                    bitmap = E2Ts(currCondRPTer);
                }

                // The parent repeater's YOR() value decides whether S2T9 offsets the number
                // horizontally or vertically.
                S2T9(bitmap, cell, currCondRPTer, ((Kl.ij)currCondRPTer.S7u()).YOR(), currItem++, tableFootnotes);

                currCondRPTRalt = record;
                currPanel = cell.Info;
            }

            // After the loop the last bitmap is flushed and the paragraph written; the bitmap is
            // disposed only after A2Tx has saved it.
            p.G2KP(A2Tx(bitmap));
            p.G2KP(new KYn.lYx(fraD.xraI.qESJ(90136)));
            F2Z1(p);

            if (bitmap != null)
            {
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Gathers the screenshot, the item selected from its widgets, the repeater, its first jrx
        /// item and that item's children. These pass through O2EL, are mapped with the cached
        /// selector and are rendered into one bitmap.
        /// </summary>
        private BrbP.Jrb4 E2Ts(Kl.ij widget)
        {
            Nrg.KrS screenshot = widget.POu();
            var firstItem = FHt.jHD.First<Arn.jrx>(FHt.jHD.S2Eh<Arn.jrx>(widget.Widgets));

            // Find all notes with footnotes and their locations
            var items = new List<iJ.ao>();
            items.Add(screenshot);
            items.Add(FHt.jHD.Q2eO<iJ.ao>(screenshot.Widgets));
            items.Add(widget);
            items.Add(firstItem);
            items.AddRange(firstItem.f7S()); // Add all children

            var stuff = FHt.jHD.O2EL<iJ.ao>(items);

            return NH.vU.CGY(new List<Wrd.Drq<iJ.ao, Rep.XeM>>(FHt.jHD.Select<iJ.ao, Wrd.Drq<iJ.ao, Rep.XeM>>(stuff, afm.hgg ?? (afm.hgg = afm.hgd.hgs))), Options.ngA5());
        }

        /// <summary>
        /// Saves the bitmap as a PNG in the same directory A2T5 uses and returns an image at the
        /// bitmap's own size, without scaling.
        /// </summary>
        private mi2.miC A2Tx(BrbP.Jrb4 bitmap)
        {
            var f = I2Z6(fraD.xraI.qESJ(2594));

            string strFilePath = Path.Combine(NiG.kiq.E2Lw(), f);
            U75.t7F.gq9A(bitmap, strFilePath, AxImageFormat.Png);

            return LYm.sYp.V2fV(bitmap.Size, strFilePath);
        }

        private void S2T9(BrbP.Jrb4 bitmap, fYl cell, iJ.ao instance, bool? instanceIsConditional, int item, List<string> tableFootnotes)
        {
            // Skips empty footnotes, and with pgsS also footnotes absent from tableFootnotes.
            if (hUM.aUs.D2qK(cell.Footnote) || (Options.pgsS() && !tableFootnotes.Contains(cell.Footnote)))    //   Ignore empty footnotes and footnotes not in the table
            {
                return;
            }

            irxv.srxh offset = irxv.srxh.BcjK;
            // With a value, the number shifts by the parent repeater's width (true) or height
            // (false). Example: width 200, j7g (10,30), object width 50 puts it at (260,30).
            if (instanceIsConditional.HasValue)
            {
                var cond = (Kl.ij)instance.S7u();
                bool horizontal = instanceIsConditional.Value;
                offset = new irxv.srxh(horizontal ? cond.Rectangle.Width : 0d, horizontal ? 0d : cond.Rectangle.Height);
            }
            // A fresh layer per call draws onto the shared bitmap, so marks from earlier cells
            // stay on it.
            using (var layer = B7o.O78.oqyr().TFWc(bitmap, LineHeightOptions.MultipleOne, default(irxv.srxh), true, true))
            {
                JY0.SYQ notesNums = new JY0.SYQ(layer, bitmap);
                var o = cell.N2p2().hgY();
                offset += o.j7g(instance);

                notesNums.m2f0(o.Rectangle.Width + offset.X, offset.Y, cell.Footnote, (o is Nrg.KrS) ? FootnotePlacement.InsideCorner : FootnotePlacement.AtCorner, item);
            }
        }

        /// <summary>
        /// Like o2T6 but for panels. A new section, heading and bitmap start at each tr4 whose
        /// parent is og.mS, and later cells are drawn on that panel's bitmap.
        /// </summary>
        protected virtual void MFZi(List<fYl> groupedListCells, List<string> tableFootnotes)
        { 
            BrbP.Jrb4 bitmap = null;

            iJ.ao currInstance = null;
            int item = 0;

            var html = new oYK.HYN();

            PrP.tr4 currRepeater = null;

            foreach (var cell in groupedListCells)
            {
                iJ.ao record = cell.N2p2().hgY();
                var recordPanelWidget = record as PrP.tr4;
                // item counts up while the same record repeats and resets to 0 when it changes.
                if (record != currInstance)
                {
                    item = 0;
                }
                else
                {
                    item++;
                }

                if (recordPanelWidget?.S7u() is og.mS)
                {
                    if (bitmap != null)
                    {
                        html.G2KP(A2Tx(bitmap));
                        html.G2KP(new KYn.lYx(fraD.xraI.qESJ(90136)));
                    }

                    currRepeater = recordPanelWidget;

                    F2Z1(LYm.sYp.P2fh(hUM.aUs.Y2qf(currRepeater.Name) ? currRepeater.Name : DfF.nf1.i2JE(fraD.xraI.qESJ(269386)), 4));

                    if (bitmap != null)
                    {
                        bitmap.Dispose();   // Release current bitmap in order to render new one
                    }

                    bitmap = W2Tm(currRepeater);
                }

                // A null conditional flag means S2T9 adds only the object's offset from the panel.
                S2T9(bitmap, cell, currRepeater, null, item, tableFootnotes);
                
                currInstance = record;
            }

            html.G2KP(A2Tx(bitmap));
            html.G2KP(new KYn.lYx(fraD.xraI.qESJ(90136)));
            F2Z1(html);

            if (bitmap != null)
            {
                bitmap.Dispose();
            }
        }

        private BrbP.Jrb4 W2Tm(PrP.tr4 p)
        {
            // iOz is called on the panel before its children are collected and rendered.
            p.iOz();

            // Find all notes with footnotes and their locations
            var items = new List<iJ.ao>();
            items.Add(p);
            items.AddRange(p.f7S()); // Add all children

            return NH.vU.CGY(
                new List<Wrd.Drq<iJ.ao, Rep.XeM>>(FHt.jHD.Select<iJ.ao, Wrd.Drq<iJ.ao, Rep.XeM>>(items, afm.hgh ?? (afm.hgh = afm.hgd.hgt))), Options.ngA5());
        }

        /// <summary>
        /// Emits annotation content for loader.Name, first from this repeater if fg7 is false, then
        /// optionally once per distinct page key.
        /// </summary>
        private void K2TU(DocumentDataNames.PropertyNameData loader, Vk.sA pageRepeaters, List<kw.KW> pages, int footnoteCount)
        {
            if (!pageRepeaters.Xjj().fg7(loader.Name))
            {
                //    Only print instance info if attribute is set
                if (Options.Ig6X())
                {
                    // Heading level is footnoteCount unless gg6N is set, in which case it is 4.
                    F2Z1(LYm.sYp.P2fh(loader.Name, !Options.gg6N() ? footnoteCount : 4));
                }

                object obj = pageRepeaters.Xjj().AgG(loader.Name);
                j2Zu(FHt.jHD.j2EX<UiD.HiI>(LYm.sYp.r2fX((P5x.t5b)obj, AnnotationModel.Annotation.DefaultStyle)));
            }

            // Runs only with xg6o and without kgAR; each HjA() key is handled once and recorded
            // even when its content is skipped.
            if (Options.xg6o() && !Options.kgAR())
            {
                BGc.IGt<Der.eey> passedPages = new BGc.IGt<Der.eey>();
                foreach (kw.KW item in pages)
                {
                    mP.E4 other = item.TO2();
                    if (!passedPages.Contains(other.HjA()))
                    {
                        var obj = other.Xjj().AgG(loader.Name);
                        if (!other.Xjj().fg7(loader.Name))	// if no data from this repeater, then skip
                        {
                            F2Z1(LYm.sYp.P2fh(other.sjs(), 4));
                            j2Zu(FHt.jHD.j2EX<UiD.HiI>(LYm.sYp.r2fX((P5x.t5b)obj, AnnotationModel.Annotation.DefaultStyle)));
                        }

                        passedPages.Add(item.TO2().HjA());
                    }
                }
            }
        }
    }
}
