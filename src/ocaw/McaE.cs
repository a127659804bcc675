/*
 * Keeps layout state for a control tied to an Mc1u editor: a scale, a unit size, a rounded offset,
 * a zone source, a current zone set and a list of guides. Scale, offset and guide changes all end
 * in the same COF6(false, false) call, so they share one follow-up path. Zones come from the
 * virtual nLkZ, which Ycat and ecad filter by value range and sort for horizontal or vertical use.
 * The painting helpers choose a background colour from the editor's current object and selection,
 * and draw a zone's value as text.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using eVaz;
using EVXj;
using gUig;
using KABK;
using AxShape;
using Lc1K;
using Size2D = global::Geometry.Size2D;
using q1JU;
using FontServices;
using pA5n = global::Geometry.Rect;
using rVnT;
using Utilities.Numerics;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using YOL6;

namespace ocaw
{
    public class McaE : TOLR
    {
        /// <summary>
        /// Shared label font, set once by the static constructor.
        /// </summary>
        public static readonly FontSpec cckg;
        /// <summary>
        /// scav fills this area with a state-dependent colour; the constructor starts it as
        /// pA5n.Empty.
        /// </summary>
        protected pA5n lckN;
        private Mc1u editor;
        private double scale;
        /// <summary>
        /// Set to 0.02 by 0 in Initialize and only read back through Fcal.
        /// </summary>
        private Size2D unitSize;
        private dAPE offset;
        /// <summary>
        /// Assigned once, in the constructor, to an empty list, so nLkZ yields no zones unless a
        /// subclass overrides it.
        /// </summary>
        private readonly IEnumerable<JcwA.mcwO.RVTZ> zones;
        private JcwA.mcwO zoneSet;
        /// <summary>
        /// Guides in insertion order; entries are appended without checks, so ones that yVEP.Equals
        /// treats as equal can both be present.
        /// </summary>
        private readonly List<McaE.yVEP> guides;
        public AxLinePen Pcan()
        {
            return new AxLinePen(yUir.zUBD().CL8b(), 1d);
        }
        /// <summary>
        /// Editor must be set before calling, since it is dereferenced directly; vckx is the
        /// variant that returns false without an editor.
        /// </summary>
        protected bool Pca0()
        {
            return Editor.jcjX() is DynamicPanel || mVap.CV7d<DynamicPanel>(Editor.Selection);
        }
        protected bool ycaX()
        {
            return Editor.jcjX() is Repeater;
        }
        public Mc1u Editor
        {
            get
            {
                return editor;
            }
            set
            {
                editor = value;
            }
        }
        private aVnH Client
        {
            get
            {
                return Editor.Client;
            }
        }
        protected Size2D Fcal()
        {
            return unitSize;
        }
        private void SetUnitSize(
            Size2D value
        ) {
            unitSize = value;
        }
        protected dAPE sca7()
        {
            return offset;
        }
        private void SetOffset(
            dAPE value
        ) {
            offset = value;
        }
        /// <summary>
        /// Zone source for Ycat and ecad; overriding it changes what both filter and sort.
        /// </summary>
        protected virtual IEnumerable<JcwA.mcwO.RVTZ> nLkZ()
        {
            return zones;
        }
        public JcwA.mcwO YcaR()
        {
            return zoneSet;
        }
        public void Sca6(
            JcwA.mcwO value
        ) {
            zoneSet = value;
        }
        protected IEnumerable<JcwA.mcwO.RVTZ> Ycat(
            double minValue,
            double maxValue
        ) {
            // Keeps visible zones whose vVji() passes IsBetween against the range, then orders
            // them by ascending X of ccl3().UA8i(), with ties broken by ascending wcli().
            IEnumerable<JcwA.mcwO.RVTZ> visibleZones = mVap.CVkx<JcwA.mcwO.RVTZ>(
             this.nLkZ(),
             new LVaf.gVah<JcwA.mcwO.RVTZ, bool>(zone => zone.Visible && NumericExtensions.IsBetween(zone.vVji(), minValue, maxValue, true)));
            CommonTypes.IOrderedSequence<JcwA.mcwO.RVTZ> ordered = Quaratia.Linq.Query.OrderBy<JcwA.mcwO.RVTZ, double>(
             visibleZones,
             new LVaf.gVah<JcwA.mcwO.RVTZ, double>(zone => zone.ccl3().UA8i().X));
            return ordered.ThenBy<int>(
             new LVaf.gVah<JcwA.mcwO.RVTZ, int>(zone => zone.wcli()));
        }
        protected IEnumerable<JcwA.mcwO.RVTZ> ecad(
            double minValue,
            double maxValue
        ) {
            IEnumerable<JcwA.mcwO.RVTZ> visibleZones = mVap.CVkx<JcwA.mcwO.RVTZ>(
             this.nLkZ(),
             new LVaf.gVah<JcwA.mcwO.RVTZ, bool>(zone => zone.Visible && NumericExtensions.IsBetween(zone.vVji(), minValue, maxValue, true)));
            // Same filter as Ycat, but ordered by descending Y, so the largest Y comes first;
            // wcli() still breaks ties in ascending order.
            CommonTypes.IOrderedSequence<JcwA.mcwO.RVTZ> ordered = Quaratia.Linq.Query.OrderByDescending<JcwA.mcwO.RVTZ, double>(
             visibleZones,
             new LVaf.gVah<JcwA.mcwO.RVTZ, double>(zone => zone.ccl3().UA8i().Y));
            return ordered.ThenBy<int>(
             new LVaf.gVah<JcwA.mcwO.RVTZ, int>(zone => zone.wcli()));
        }
        public JcwA.mcwO.RVTZ Nca5()
        {
            // zoneSet has no value until Sca6 is called, so this needs Sca6 to have run first.
            return YcaR().LctF;
        }
        protected McaE()
            : base()
        {
            lckN = pA5n.Empty;
            guides = new List<McaE.yVEP>();
            // Initialize runs before zones is assigned, so anything reached from Initialize still
            // sees zones unset.
            Initialize();
            rOsq(true);
            zones = new List<JcwA.mcwO.RVTZ>();
        }
        private void Initialize()
        {
            zOsc(true);
            // Goes through WcaJ, so setting the initial scale of 1 also triggers COF6(false,
            // false).
            WcaJ(1d);
            SetUnitSize(
              new Size2D(0.02, 0d));
        }
        protected virtual void cLkS(
            PAk1 graphics,
            JcwA.mcwO.RVTZ zone
        ) {
            string text;
            Size2D textSize;
            pA5n textBounds;
            fABu zoneColor, textColor;
            text = StringExtensions.ToInvariantString(zone.Value);
            // The measured text size fixes the label box, which is placed at (4, 1) with the
            // measured width plus 4 and the measured height.
            textSize = graphics.dFNg(text, cckg, 65000d, true);
            textBounds = new pA5n(4d, 1d, textSize.Width + 4d, textSize.Height);
            zoneColor = zone.Color;
            // Text colour is derived from the zone colour via hAYq with the CL8b colour and a
            // factor of 0.5.
            textColor = zoneColor.hAYq(yUir.zUBD().CL8b(), 0.5);
            graphics.PFgp(text, cckg, textColor.pABp(), textBounds);
        }
        /// <summary>
        /// Yields grid values spaced by spacing, from the last multiple at or below start up to the
        /// first one past end. Example: start 2.5, end 5 and spacing 1 give 2, 3, 4, 5 and 6.
        /// </summary>
        protected static IEnumerable<double> Mcah(
            double start,
            double end,
            double spacing
        ) {
            int index = (int) (start / spacing);
            double value = spacing * index;
            // The int cast truncates toward zero, so a negative start can land above start. For
            // start -2.5 and spacing 1, index is -2 and value is -2, which is stepped back to -3.
            if (value > start)
                value = value - spacing;

            // A positive spacing is required for value to climb toward end.
            while (value <= end + spacing)
            {
                yield return value;
                value = value + spacing;
            }
        }
        public void Qcao(
            dAPE value
        ) {
            // The offset is snapped to whole numbers, with halves rounded away from zero, e.g. 2.5
            // becomes 3 and -1.5 becomes -2.
            value = value.Round(0, MidpointRounding.AwayFromZero);
            if (value != sca7())
            {
                // COF6 runs only when the rounded value differs, and before the new offset is
                // stored.
                COF6(false, false);
                SetOffset(value);
            }
        }
        public double Lca8()
        {
            return scale;
        }
        public void WcaJ(
            double value
        ) {
            scale = value;
            // Unlike Qcao there is no change check, so COF6 runs even when the scale is unchanged.
            COF6(false, false);
        }
        protected List<McaE.yVEP> mcap()
        {
            return guides;
        }
        public void GcaQ(
            int position,
            double height
        ) {
            // Adds a guide with an empty label; repeating the same position and height adds
            // another entry.
            mcap().Add(new McaE.yVEP(position, height, ""));
            COF6(false, false);
        }
        public void fcaf(
            int position,
            double height,
            string label
        ) {
            mcap().Add(new McaE.yVEP(position, height, label));
            COF6(false, false);
        }
        public override void zLWM(
            P1J1 e
        ) {
            dAPE menuLocation;
            // Only the right button opens the menu, and uOFt converts the event location first;
            // base.zLWM runs for every button, after the menu on a right click.
            if (e.J1JM() == AxMouseButtons.Right)
            {
                menuLocation = uOFt(e.Location);
                Client.ShowContextMenu(Client.qLnu().XMSl(), menuLocation);
            }

            base.zLWM(e);
        }
        protected void scav(
            PAk1 graphics
        ) {
            fABu fillColor;
            // Nothing is drawn when lckN.BA4o() is true.
            if (lckN.BA4o())
                return;

            // The dynamic-panel check comes first, so it takes priority over a Repeater as the
            // current object.
            if (Pca0())
                fillColor = OUrW.oUr0.GUNC();
            else if (ycaX())
                fillColor = yUir.zUBD().oL8Y();
            else
                fillColor = yUir.zUBD().NUc1();

            graphics.aFg7(fillColor.pABp(), lckN);
        }
        protected virtual pA5n RLkK()
        {
            return pA5n.Empty;
        }
        public virtual void NLku()
        {
        }
        /// <summary>
        /// Returns false without an editor and true for any current object; otherwise the result
        /// depends on whether mVap.CV7d finds a DynamicPanel in the selection.
        /// </summary>
        protected bool vckx()
        {
            if (Editor == null)
                return false;

            if (Editor.jcjX() != null)
                return true;

            return mVap.CV7d<DynamicPanel>(Editor.Selection);
        }
        static McaE()
        {
            cckg = B12G.C123.v128().HUYG();
        }
        /// <summary>
        /// Immutable guide record. Equals and GetHashCode use only position and height, so guides
        /// that differ only in label are equal and hash alike.
        /// </summary>
        protected class yVEP
        {
            private readonly int position;
            private readonly double height;
            private readonly string label;
            public int JVE5()
            {
                return position;
            }
            public double Height
            {
                get
                {
                    return height;
                }
            }
            public string yVEJ()
            {
                return label;
            }
            public yVEP(
                int position,
                double height,
                string label = ""
            ) {
                this.label = label;
                this.position = position;
                this.height = height;
            }
            public override bool Equals(
                object obj
            ) {
                McaE.yVEP other = obj as McaE.yVEP;
                if (other == null)
                    return false;

                if (other.Height != Height)
                    return false;

                return other.JVE5() == JVE5();
            }
            public override int GetHashCode()
            {
                return JVE5().GetHashCode() ^ Height.GetHashCode();
            }
        }

    }

}
