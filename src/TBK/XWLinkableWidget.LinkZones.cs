/*
 * Base widget that keeps a scale, padding, extent, an optional zone group, a sequence of zones and
 * a list of row entries, and paints or queries them for subclasses. Zone queries read the zones
 * through the virtual YF8d(), keep only visible ones in a value range and sort them by position.
 * yF8N draws one zone's value as text, and lO5D fills the fOyu rectangle in a colour picked from
 * the editor's current object type. Setting the scale or adding a row calls WYUT(false, false)
 * each time. A right mouse click opens the host context menu before the base handler runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Core;
using Quaratia.CSharp;
using Quaratia.Drawing;
using Quaratia.DrawingInternals;
using Quaratia.Platform;

namespace TBK
{
    public class xBN : Ywq.Gwu
    {
        /// <summary>
        /// The font used to render zone text.
        /// </summary>
        public static readonly orKY.DrKi cOy1 = new orKY.DrKi("Segoe UI", 7d, DmfS.qmf7.cmfM, country: phwk.whwT.FhwV);

        /// <summary>
        /// Rectangle filled by lO5D; it starts as DrxM.prxs.Pc7C, and while its jc7M() is true
        /// nothing is filled.
        /// </summary>
        protected DrxM.prxs fOyu;

        /// <summary>
        /// The underlying editor instance.
        /// </summary>
        private sQP.HQ4 editor;

        private double scale;

        private xrnm.wrnp padding;

        private irxv.srxh extent;
        
        private readonly IEnumerable<kQu.YQ6.u8Q> zones;

        private kQu.YQ6 zoneGroup;
        
        private readonly List<r8j> rows;

        public Rendering.Stroke bO5p() => new Rendering.Stroke(hOX.TOf.Uqam().IconStrokeColor, 1d);

        /// <summary>
        /// Determines if the widget is a dynamic panel.
        /// </summary>
        protected bool VO5X() => Editor.nG8B() is Quaratia.DocumentModel.Objects.DynamicPanel;

        /// <summary>
        /// Determines if the widget is a repeater.
        /// </summary>
        protected bool OO5b() => Editor.nG8B() is Quaratia.DocumentModel.Objects.Repeater;

        public sQP.HQ4 Editor
        {
            get => editor;
            set => editor = value;
        }

        /// <summary>
        /// The client that can be used to manipulate host UI.
        /// </summary>
        private doC.coO Client => Editor.Client;

        protected xrnm.wrnp LO5t() => padding;

        private void SetPadding(xrnm.wrnp value)
        {
            padding = value;
        }

        protected irxv.srxh oOyj() => extent;

        private void SetExtent(irxv.srxh value)
        {
            extent = value;
        }

        protected virtual IEnumerable<kQu.YQ6.u8Q> YF8d() => zones;

        public kQu.YQ6 XOyO() => zoneGroup;

        public void COy2(kQu.YQ6 value)
        {
            zoneGroup = value;
        }

        /// <summary>
        /// Keeps visible zones whose wOv2() lies between minValue and maxValue, with the final
        /// IsBetween flag passed as true, and orders them by the X of fOSb().pcG6() ascending,
        /// breaking ties with JOSv().
        /// </summary>
        protected IEnumerable<kQu.YQ6.u8Q> jO5W(double minValue, double maxValue) =>
            from zone in YF8d()
            where zone.Visible && global::MathUtilities.MathExtensions.IsBetween(zone.wOv2(), minValue, maxValue, true)
            orderby zone.fOSb().pcG6().X ascending, zone.JOSv()
            select zone;

        /// <summary>
        /// Same filter as jO5W, but ordered by the Y position descending, so the zone with the
        /// largest Y comes first.
        /// </summary>
        protected IEnumerable<kQu.YQ6.u8Q> pO5w(double minValue, double maxValue) =>
            from zone in YF8d()
            where zone.Visible && global::MathUtilities.MathExtensions.IsBetween(zone.wOv2(), minValue, maxValue, true)
            orderby zone.fOSb().pcG6().Y descending, zone.JOSv()
            select zone;

        /// <summary>
        /// zoneGroup is not set by the constructor, so this throws a NullReferenceException until
        /// COy2 has assigned a group.
        /// </summary>
        public kQu.YQ6.u8Q eOyq() => XOyO().aOg2;

        /// <summary>
        /// rows is created before InitializeDefaults runs, and zones is assigned last, after
        /// zYQj(true).
        /// </summary>
        protected xBN()
        {
            Lraj.eraw.uYtZJ6();
            fOyu = DrxM.prxs.Pc7C;
            rows = new List<r8j>();
            InitializeDefaults();
            zYQj(true);
            zones = new List<kQu.YQ6.u8Q>();
        }

        private void InitializeDefaults()
        {
            iYUB(true);
            eOyc(1d);
            // Starts with a padding of 0.02 and 0.
            SetPadding(new xrnm.wrnp(0.02, 0d));
        }
        
        /// <summary>
        /// Measures the text with the shared font and a width limit of 65000, then draws it at (4,
        /// 1) in a box 4 units wider than the text. The text colour comes from the zone colour
        /// combined with the theme's IconStrokeColor through unQJ with 0.5.
        /// </summary>
        protected virtual void yF8N(lrbk.FrbA graphics, kQu.YQ6.u8Q zone)
        {
            string text;
            xrnm.wrnp textSize;
            DrxM.prxs bounds;
            XrKJ.WrKo textColor;
            XrKJ.WrKo zoneColor;

            text = hUM.aUs.f2Y2(zone.Value);
            textSize = graphics.YFQT(text, cOy1, 65000d, true);
            bounds = new DrxM.prxs(4d, 1d, textSize.Width + 4d, textSize.Height);
            zoneColor = zone.Color;
            textColor = zoneColor.unQJ(hOX.TOf.Uqam().IconStrokeColor, 0.5);
            
            graphics.FFQe(text, cOy1, textColor.mnQn(), bounds);
        }

        /// <summary>
        /// Snaps start down to a multiple of spacing and assumes spacing is positive. For start 7,
        /// end 20 and spacing 5, (int)(7/5) = 1 gives 5, and the method yields 5, 10, 15, 20, 25.
        /// For start -7, truncation gives -5, which is above -7, so it steps back to -10.
        /// </summary>
        protected static IEnumerable<double> iO5a(double start, double end, double spacing)
        {
            var value = spacing * (int)(start / spacing);
            if (value > start)
            {
                value -= spacing;
            }

            // The loop runs to end + spacing, so the last value is at or just past end.
            for (; value <= end + spacing; value += spacing)
            {
                yield return value;
            }
        }

        public virtual void NF8m(irxv.srxh size)
        {
            // Rounds the size with kcrv(0, AwayFromZero) before storing it as the extent.
            SetExtent(size.kcrv(0, MidpointRounding.AwayFromZero));
        }

        public double SOyn() => scale;

        public void eOyc(double value)
        {
            scale = value;
            WYUT(false, false);
        }

        protected List<r8j> FOyE() => rows;

        /// <summary>
        /// Appends the row without any duplicate check.
        /// </summary>
        public void RO5H(int index, double height)
        {
            FOyE().Add(new r8j(index, height));
            WYUT(false, false);
        }

        public void KO5V(int index, double height, string label)
        {
            FOyE().Add(new r8j(index, height, label));
            WYUT(false, false);
        }

        public override void bFrM(K7T.C7v e)
        {
            irxv.srxh location;

            // Only the right button opens the menu, at the location converted by HYUR; the base
            // handler runs for every button.
            if (e.CqSd() == Quaratia.Platform.AxMouseButtons.Right)
            {
                location = HYUR(e.Location);
                Client.ShowContextMenu(Client.KF3R().Icwr(), location);
            }

            base.bFrM(e);
        }

        protected void lO5D(lrbk.FrbA graphics)
        {
            XrKJ.WrKo color;

            if (fOyu.jc7M())
            {
                return;
            }

            // A dynamic panel takes precedence over a repeater; any other object uses jqAB().
            if (VO5X())
            {
                color = hOX.TOf.Uqam().DynamicPanelColor;
            }
            else if (OO5b())
            {
                color = hOX.TOf.Uqam().DataGridSelectedRowColor;
            }
            else
            {
                color = hOX.TOf.Uqam().jqAB();
            }

            graphics.FFQD(color.mnQn(), fOyu);
        }

        /// <summary>
        /// Row entry with an index, a height and a label that defaults to "".
        /// </summary>
        protected class r8j
        {
            private readonly int index;

            private readonly double height;

            private readonly string label;

            public int vOCQ() => index;

            public double Height => height;

            public string qOCo() => label;

            public r8j(int index, double height, string label = "")
            {
                Lraj.eraw.uYtZJ6();
                this.label = label;
                this.index = index;
                this.height = height;
            }

            public override bool Equals(object obj)
            {
                var other = obj as r8j;
                if (other == null)
                {
                    return false;
                }

                // Equality checks only height and index and ignores the label, so two rows that
                // differ only in label are equal; GetHashCode uses the same two fields.
                if (other.Height != Height)
                {
                    return false;
                }

                return other.vOCQ() == vOCQ();
            }

            public override int GetHashCode() => vOCQ().GetHashCode() ^ Height.GetHashCode();
        }
    }
}
