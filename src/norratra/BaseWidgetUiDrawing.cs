/*
 * Provides static and instance drawing helpers for widget UI. JveF calls uCyb with a background
 * brush and then hands off to CveV, which issues two lines: one at a height taken from fWya and
 * one at an x taken from fWyR, both offset by the pen width. DrawItemIcon and GetIconForKey map
 * string keys obtained from wxDc.FxDB.bJku to images in uvO.Hv0. The first draws the image with
 * per-key placement, and the second only returns it. ove5 draws a small rounded glyph with three
 * horizontal lines and an optional plus sign from DrawPlusSign. Each static helper casts its
 * graphics object to Ix7j.jx7C.
 */
namespace norratra
{
    public abstract partial class HtN
    {
        public static void JveF(object graphics, gxqi.Qxqy bounds, nxAg.NxAU backgroundColor, nxAg.NxAU lineColor, double lineWidth, global::Quaratia.RectD inset)
        {
            // The brush call uCyb runs before CveV, so everything CveV passes to the device comes
            // after it.
            var brush = new bxAi.MxAy(backgroundColor);
            ((Ix7j.jx7C)graphics).uCyb(brush, bounds);
            // A new pen is built from lineColor and lineWidth, so CveV's width branch is chosen by
            // lineWidth alone.
            var pen = new global::Strokes.StrokePen(lineColor, lineWidth);
            CveV(graphics, bounds, pen, inset);
        }

        /// <summary>
        /// Expects graphics to be an Ix7j.jx7C and pen a global::Strokes.StrokePen; other types throw an
        /// InvalidCastException.
        /// </summary>
        public static void CveV(object graphics, gxqi.Qxqy bounds, object pen, global::Quaratia.RectD inset)
        {
            var device = (Ix7j.jx7C)graphics;
            var linePen = (global::Strokes.StrokePen)pen;
            double penWidth = linePen.Width;

            // Exact comparison: only a width of precisely 1.0 takes this branch. With width 1 the
            // horizontal line sits at fWya() - 0.5 and the vertical one at fWyR() - 0.5. The
            // insets shorten each line at its ends; for example, an inset Left of 2 starts the
            // horizontal line at bounds.Left + 2.
            if (linePen.Width == 1d)
            {
                device.oCyy(linePen, bounds.Left + inset.Left, bounds.fWya() - penWidth / 2d, bounds.Right - inset.Right, bounds.fWya() - penWidth / 2d);
                device.oCyy(linePen, bounds.fWyR() - penWidth / 2d, bounds.Top + inset.Top, bounds.fWyR() - penWidth / 2d, bounds.Bottom - inset.Bottom);
                return;
            }

            // Any other width adds 1 to the offset. Width 3 gives fWya() - 1.5 + 1 = fWya() - 0.5,
            // and width 2 gives fWya() exactly. The insets trim the ends the same way as in the
            // width-1 branch.
            device.oCyy(linePen, bounds.Left + inset.Left, bounds.fWya() - penWidth / 2d + 1d, bounds.Right - inset.Right, bounds.fWya() - penWidth / 2d + 1d);
            device.oCyy(linePen, bounds.fWyR() - penWidth / 2d + 1d, bounds.Top + inset.Top, bounds.fWyR() - penWidth / 2d + 1d, bounds.Bottom - inset.Bottom);
        }

        public void DrawItemIcon(Ix7j.jx7C graphics, gxqi.Qxqy bounds, string iconKey)
        {
            // The iconBounds value from lWMF(false) serves the keys that keep it; several branches
            // below recompute placement from the full bounds instead.
            gxqi.Qxqy iconBounds = bounds.lWMF(false);
            ox7b.IImage icon;

            // Keys are compared with ==, which is ordinal string equality, and a key matching no
            // branch draws nothing. The case and interaction icons are shifted down by 1 from
            // iconBounds and keep their own size.
            if (iconKey == wxDc.FxDB.bJku(93144))
            {
                icon = uvO.Hv0.case_12;
                Cveo(graphics, icon, new gxqi.Qxqy(iconBounds.X, iconBounds.Y + 1d, icon.Size), Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(93268))
            {
                icon = uvO.Hv0.interactions_12;
                Cveo(graphics, icon, new gxqi.Qxqy(iconBounds.X, iconBounds.Y + 1d, icon.Size), Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(67758))
            {
                // These keys draw into iconBounds as it is, so the image is given the whole
                // rectangle lWMF returned rather than a rectangle of its own size.
                icon = uvO.Hv0.widgets_right;
                Cveo(graphics, icon, iconBounds, Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(67786))
            {
                icon = uvO.Hv0.widgets_below;
                Cveo(graphics, icon, iconBounds, Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(92752))
            {
                icon = uvO.Hv0.ovHF();
                Cveo(graphics, icon, iconBounds, Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(67814) || iconKey == wxDc.FxDB.bJku(2338))
            {
                icon = uvO.Hv0.master_icon;
                iconBounds = exQj.dxQC.Center(new gxqi.Qxqy(bounds.Location, icon.Size), bounds);
                Cveo(graphics, icon, iconBounds, Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(392460))
            {
                icon = uvO.Hv0.master_breakaway;
                iconBounds = exQj.dxQC.Center(new gxqi.Qxqy(bounds.Location, icon.Size), bounds);
                Cveo(graphics, icon, iconBounds, Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(392424))
            {
                icon = uvO.Hv0.master_lock;
                // The lock icon is placed by xvc9 from its size and iconBounds, unlike the centred
                // master variants.
                Cveo(graphics, icon, xvc9(icon.Size, iconBounds), Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(64474) || iconKey == wxDc.FxDB.bJku(64502))
            {
                icon = uvO.Hv0.folder;
                iconBounds = exQj.dxQC.Center(new gxqi.Qxqy(bounds.Location, icon.Size), bounds);
                Cveo(graphics, icon, iconBounds, Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(207514) || iconKey == wxDc.FxDB.bJku(13500))
            {
                icon = uvO.Hv0.page;
                // Page placement uses Fvcd with the raw bounds, not iconBounds.
                Cveo(graphics, icon, Fvcd(icon.Size, bounds), Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(51588))
            {
                icon = uvO.Hv0.sitemap_flow_icon;
                gxqi.Qxqy flowBounds = Fvcd(icon.Size, bounds);
                // The flow icon starts from the same kind of Fvcd result as the page icon and then
                // applies MWMV(0) to it.
                Cveo(graphics, icon, flowBounds.MWMV(0), Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(18288))
            {
                icon = uvO.Hv0.dynamic_panel_state;
                iconBounds = exQj.dxQC.Center(new gxqi.Qxqy(bounds.Location, icon.Size), bounds);
                Cveo(graphics, icon, iconBounds, Quaratia.Platform.ButtonRenderState.Default);
            }
            else if (iconKey == wxDc.FxDB.bJku(16486))
            {
                icon = uvO.Hv0.dynamic_panel_icon;
                iconBounds = exQj.dxQC.Center(new gxqi.Qxqy(bounds.Location, icon.Size), bounds);
                Cveo(graphics, icon, iconBounds, Quaratia.Platform.ButtonRenderState.Default);
            }
        }

        /// <summary>
        /// Returns the image DrawItemIcon would draw for a key, without placement, or null when no
        /// check matches. A non-string key throws InvalidCastException at the cast. The keys for
        /// widgets_right and widgets_below are not tested here, so they return null. Every other
        /// key maps to the same image as in DrawItemIcon, although the checks run in a different
        /// order.
        /// </summary>
        public static ox7b.IImage GetIconForKey(object key)
        {
            string iconKey = (string)key;

            if (iconKey == wxDc.FxDB.bJku(13500) || iconKey == wxDc.FxDB.bJku(207514))
            {
                return uvO.Hv0.page;
            }

            if (iconKey == wxDc.FxDB.bJku(16486))
            {
                return uvO.Hv0.dynamic_panel_icon;
            }

            if (iconKey == wxDc.FxDB.bJku(18288))
            {
                return uvO.Hv0.dynamic_panel_state;
            }

            if (iconKey == wxDc.FxDB.bJku(392424))
            {
                return uvO.Hv0.master_lock;
            }

            if (iconKey == wxDc.FxDB.bJku(392460))
            {
                return uvO.Hv0.master_breakaway;
            }

            if (iconKey == wxDc.FxDB.bJku(67814) || iconKey == wxDc.FxDB.bJku(2338))
            {
                return uvO.Hv0.master_icon;
            }

            if (iconKey == wxDc.FxDB.bJku(64502) || iconKey == wxDc.FxDB.bJku(64474))
            {
                return uvO.Hv0.folder;
            }

            if (iconKey == wxDc.FxDB.bJku(51588))
            {
                return uvO.Hv0.sitemap_flow_icon;
            }

            if (iconKey == wxDc.FxDB.bJku(93268))
            {
                return uvO.Hv0.interactions_12;
            }

            if (iconKey == wxDc.FxDB.bJku(93144))
            {
                return uvO.Hv0.case_12;
            }

            if (iconKey == wxDc.FxDB.bJku(92752))
            {
                return uvO.Hv0.ovHF();
            }

            return null;
        }

        /// <summary>
        /// Only bounds.X and bounds.Y are used, so the glyph is anchored at that corner with a
        /// fixed size chosen by size. When highlighted or selected is true, the pen colour is
        /// QvET(); otherwise it is StrongContrastUiColor.
        /// </summary>
        private static void ove5(object graphics, gxqi.Qxqy bounds, Quaratia.Platform.ControlSize size, double lineWidth, bool highlighted, bool selected, bool showPlus)
        {
            global::Strokes.StrokePen pen;
            if (highlighted | selected)
            {
                pen = new global::Strokes.StrokePen(avcn().QvET(), lineWidth);
            }
            else
            {
                pen = new global::Strokes.StrokePen(avcn().StrongContrastUiColor, lineWidth);
            }

            global::Quaratia.SizeD glyphSize;
            // Small gives 9 by 11, and every other ControlSize gives 12 by 14.
            if (size == Quaratia.Platform.ControlSize.Small)
            {
                glyphSize = new global::Quaratia.SizeD(9d, 11d);
            }
            else
            {
                glyphSize = new global::Quaratia.SizeD(12d, 14d);
            }

            var glyphBounds = new gxqi.Qxqy(new global::Geometry.Vector2D(bounds.X, bounds.Y), glyphSize);

            double left = glyphBounds.X;
            double top = glyphBounds.Y;
            double lineSpacing = 2.5;
            double firstLineY;
            // For Small, the lines fall 3.5, 6 and 8.5 below top and run from left + 3 to left +
            // 6. For other sizes they fall 4, 6.5 and 9 below top and run from left + 3 to left +
            // 9, because lineLength is the width minus 6.
            if (size != Quaratia.Platform.ControlSize.Small)
            {
                firstLineY = top + 4d;
            }
            else
            {
                firstLineY = lineSpacing + top + 1d;
            }

            double lineStart = left + 3d;
            double lineLength = glyphSize.Width - 6d;
            double lineEnd = lineStart + lineLength;

            global::Quaratia.RectD? padding = null;
            // The outline path gets VmNu with a RectD of lineWidth before the rounded rectangle,
            // with radius 1.5 on all corners, is added and closed.
            var outline = new rxAc.PathData(padding, Quaratia.Platform.BoxModel.BorderBox);
            outline.VmNu(new global::Quaratia.RectD(lineWidth));
            outline.AddRoundedRectangle((nxqb.IPointQuad)glyphBounds, 1.5, Quaratia.Platform.Position.All);
            outline.ClosePath();

            var device = (Ix7j.jx7C)graphics;
            // The three lines go to the device before the outline, and all of them use the same
            // pen.
            device.oCyy(pen, lineStart, firstLineY, lineEnd, firstLineY);
            device.oCyy(pen, lineStart, firstLineY + lineSpacing, lineEnd, firstLineY + lineSpacing);
            device.oCyy(pen, lineStart, firstLineY + lineSpacing * 2d, lineEnd, firstLineY + lineSpacing * 2d);
            device.tCyd(pen, outline);

            if (showPlus)
            {
                // The plus sign is placed at the point QChL gives for the glyph rectangle, and it
                // uses its own pen rather than the one above.
                DrawPlusSign(graphics, glyphBounds.QChL());
            }
        }

        /// <summary>
        /// Uses the QvET() colour through lm7n(1) rather than a caller's pen. The arms are
        /// asymmetric: the vertical one spans y - 3 to y + 4 and the horizontal one spans x - 3 to
        /// x + 4, so each is 7 units long.
        /// </summary>
        private static void DrawPlusSign(object graphics, global::Geometry.Vector2D center)
        {
            nxAg.NxAU color = avcn().QvET();
            global::Strokes.StrokePen pen = color.lm7n(1d);
            double x = center.X;
            double y = center.Y;

            var device = (Ix7j.jx7C)graphics;
            device.oCyy(pen, x, y - 3d, x, y + 4d);
            device.oCyy(pen, x - 3d, y, x + 4d, y);
        }
    }
}
