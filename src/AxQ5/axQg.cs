/*
 * Represents one text span that belongs to an AxQW owner and carries its own text, offsets,
 * alignment, and optional font and color overrides; a font or color left unset falls back to the
 * owner's. The constructor reads an optional node through AxQW's shared static helpers DmXI and
 * MmXE. It writes into the owner's location only where that location is still NaN, then applies
 * padding and color. ImX2 normalizes line breaks, splits the text with a pattern from FxDB, and
 * turns each non-empty piece into a j27 run scaled by a magnification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.Platform;
using Hxap;
using nxAg;
using wxDc;
using x2q;
using Shared.Numerics;

namespace AxQ5
{
    public class axQg
    {
        /// <summary>
        /// Text that ImX2 splits into runs; the constructor never assigns it, so callers set it
        /// afterwards.
        /// </summary>
        public string dmXN;
        /// <summary>
        /// Assigned last in the constructor from the owner's OmXD; CreateRun makes the run's
        /// typeface oblique when it is true.
        /// </summary>
        public readonly bool dmXS;
        /// <summary>
        /// Stays null unless the node's color attribute parses, in which case Color uses it ahead
        /// of the owner's fill.
        /// </summary>
        private readonly WxaW colorFill;
        /// <summary>
        /// Null means no override, and the Font getter then returns the owner's ImXb.
        /// </summary>
        private pxAF.gxAJ font;

        public pxAF.gxAJ Font
        {
            get { return this.font ?? this.owner.ImXb; }
            set { this.font = value; }
        }
        /// <summary>
        /// Starts as the owner's PmX7 and is replaced only when the node gives an alignment value
        /// that MmXE recognizes.
        /// </summary>
        public readonly AxStringAlignment XmXY;  //alignment
        /// <summary>
        /// Resolves in order: this span's colorFill, then the owner's Fill if it is a WxaW,
        /// otherwise NxAU.Black.
        /// </summary>
        public NxAU Color { get { return this.colorFill == null ? this.owner.Fill is WxaW fill ? fill.DWiO : NxAU.Black : this.colorFill.DWiO; } }
        /// <summary>
        /// Horizontal offset, read from the node plus any padding; it stays 0 when there is no
        /// node.
        /// </summary>
        public double MmX6;
        /// <summary>
        /// Vertical offset, NaN when the node has no such attribute.
        /// </summary>
        public double GmXr;
        private readonly UxQp.AxQW owner;

        internal axQg(UxQp.AxQW owner, dxaQ.uxaA node = null)
        {
            this.owner = owner;
            if (node != null)
            {
                double x = 0;
                // y starts as NaN so a missing attribute can be told apart from 0, while x
                // defaults to 0.
                double y = Double.NaN;
                UxQp.AxQW.DmXI(node, FxDB.bJku(80828), ref x);
                UxQp.AxQW.DmXI(node, FxDB.bJku(80834), ref y);
                // The owner's X is filled only while it is still NaN, so the first span built with
                // a node sets it and later spans leave it alone; Y also requires the node to
                // supply a value.
                if (NumberExtensions.IsNaN(this.owner.Geometry.Location.X)) this.owner.Geometry.Location = new global::Geometry.Vector2D(x, this.owner.Geometry.Location.Y);
                if (!NumberExtensions.IsNaN(y) && NumberExtensions.IsNaN(this.owner.Geometry.Location.Y)) this.owner.Geometry.Location = new global::Geometry.Vector2D(this.owner.Geometry.Location.X, y);
                this.MmX6 = x;
                this.GmXr = y;
                pxAF.gxAJ parsedFont = null;
                AxStringAlignment alignment = this.owner.PmX7;
                double lineSpacing = 0d;
                // parsedFont is null here, so MmXE calls Generate, and the node's attributes then
                // change a fresh copy rather than the owner's ImXb.
                UxQp.AxQW.MmXE(node, Generate, ref parsedFont, ref this.dmXS, ref alignment, ref lineSpacing);
                this.XmXY = alignment;
                if (parsedFont != null)
                    this.Font = parsedFont;
                if (this.Font != null)
                {
                    var padding = node.aWak(FxDB.bJku(318352));
                    if (!string.IsNullOrWhiteSpace(padding))
                        this.MmX6 += uxaH.pxad.sWxp(padding, uxaH.pxad.Unit.pt, this.Font.nm5U());
                }
                string colorText;
                if ((colorText = node.aWak(FxDB.bJku(271158))) != null)
                {
                    NxAU color;
                    if (AxaR.nxa6.hWac(colorText, out color))
                        this.colorFill = new WxaW(color);
                }
            }
            // This runs after MmXE, so the oblique flag MmXE wrote into dmXS is replaced by the
            // owner's value.
            this.dmXS = owner.OmXD;
        }

        /// <summary>
        /// Builds a new gxAJ from the owner's family and nm5U, then copies its bold, underline and
        /// italic flags.
        /// </summary>
        private pxAF.gxAJ Generate()
        {
            var fs = new pxAF.gxAJ(this.owner.ImXb.Family, this.owner.ImXb.nm5U());
            fs.Bold = this.owner.ImXb.Bold;
            fs.Underline = this.owner.ImXb.Underline;
            fs.Italic = this.owner.ImXb.Italic;
            fs.Family = this.owner.ImXb.Family;
            return fs;
        }

        public IEnumerable<j27> ImX2(double magnification)
        {
            // The query is lazy, so each run takes Font and Color as they are when it is
            // enumerated; empty pieces produce no run.
            return from line in Regex.Split(global::MelsaVan.StringExtensions.NormalizeLineBreaks(this.dmXN), FxDB.bJku(442752)) where line.Length > 0 select this.CreateRun(magnification, line);
        }

        private j27 CreateRun(double magnification, string line)
        {
            var run = new j27(line, null)
            {
                Color = Color,
                Family = Font.Family,
                Size = this.Font.gm5r() * magnification,
                Typeface = this.Font.Om5e(),
                Underline = this.Font.Underline,
            };
            if (this.dmXS)
                run.Typeface.Style = AxFontStyle.Oblique;
            return run;
        }
    }
}
