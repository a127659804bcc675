/*
 * Builds picker entries for font faces: the constructor takes a face record, labels the control
 * with the face name and renders it in a font made from that face's family, weight, style and
 * stretch. qm2o turns each face that the app options report for a source string into an entry, and
 * Nm2V does the same for one fixed source. CompareTo puts faces flagged by tmfb last and the face
 * with weight 400, normal style and stretch 5 first. It orders the rest by weight, then stretch,
 * then style.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using V0H;
using wxDc;
using xxAk;

namespace HxA3
{
    public partial class AxAV: TextLabel, IComparable
    {
        private readonly string name;

        /// <summary>
        /// Taken from face.tmfb() once at construction; it is the first sort key, with true sorting
        /// after false.
        /// </summary>
        private readonly bool sortsLast;

        /// <summary>
        /// Face record the label was built from; the sort keys Weight, Style and Stretch are read
        /// from it on each comparison.
        /// </summary>
        private readonly dxAN properties;

        /// <summary>
        /// One face of the picker, shown by its face name and drawn in its own face (build A's twin
        /// is gAm5.fAmP).
        /// </summary>
        public AxAV(dxAN face)
            : base("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
        {
            fnN.xn3.TsF3<double>(this, Qf6.QfZ.rs1N, 10.0);
            properties = face;
            name = face.Am5q;
            sortsLast = face.tmfb();
            Text = name;
            ToolTip = name;
            // Weight, style and stretch are copied onto the new font before it is assigned to
            // Font, so the label draws in the face it names.
            pxAF.gxAJ font = new pxAF.gxAJ(face.Family, AppRuntime.AppHost.Assets.evNt());
            font.Om5e().Weight = face.Weight;
            font.Om5e().Style = face.Style;
            font.Om5e().Stretch = face.Stretch;
            Font = font;
            // When the options report the family through WCnl, only the family is swapped for the
            // asset from Evcr; the weight, style and stretch set above stay on the font.
            if (AppRuntime.AppHost.Options.WCnl(face.Family))
            {
                Font.Family = AppRuntime.AppHost.Assets.Evcr();
            }
        }

        public dxAN lm28()
        {
            return this.properties;
        }

        private int Weight
        {
            get
            {
                return this.lm28().Weight;
            }
        }

        private AxFontStyle Style
        {
            get
            {
                return this.lm28().Style;
            }
        }

        private int Stretch
        {
            get
            {
                return this.lm28().Stretch;
            }
        }

        public override string ToString()
        {
            return this.name;
        }

        public static IEnumerable<AxAV> Nm2V()
        {
            return AxAV.qm2o(FxDB.bJku(80116));
        }

        public static IEnumerable<AxAV> qm2o(object source)
        {
            // A source that is not a string makes this cast throw.
            IEnumerable<dxAN> faces = AppRuntime.AppHost.Options.PCnY((string)source);
            return Wgh.zgc.OTqo<AxAV>(Wgh.zgc.KTqA<AxAV>(Wgh.zgc.Select<dxAN, AxAV>(faces, props => new AxAV(props))));
        }

        public int CompareTo(object obj)
        {
            AxAV other = obj as AxAV;
            if (other == null)
            {
                return -1;
            }

            // Example: a flagged face compared with an unflagged one returns 1, whatever their
            // weights.
            if (this.sortsLast != other.sortsLast)
            {
                if (this.sortsLast)
                {
                    return 1;
                }
                return -1;
            }

            int weight = this.Weight;
            int otherWeight = other.Weight;
            AxFontStyle style = this.Style;
            AxFontStyle otherStyle = other.Style;
            int stretch = this.Stretch;
            int otherStretch = other.Stretch;
            AxFontStyle normal = AxFontStyle.Normal;

            // This face is checked before the other, so when both match this test the result is -1
            // either way, not 0.
            if (weight == 400 && style == normal && stretch == 5)
            {
                return -1;
            }

            if (otherWeight == 400 && otherStyle == normal && otherStretch == 5)
            {
                return 1;
            }

            // Weight decides next, in ascending order: 300 against 700 gives -400 and so -1; only
            // the sign is returned.
            int difference = weight - otherWeight;
            if (difference != 0)
            {
                if (difference > 0)
                {
                    return 1;
                }
                return -1;
            }

            // Stretch 5 comes before any other stretch; other stretches sort ascending, so 3 comes
            // before 7.
            if (stretch != otherStretch)
            {
                if (stretch == 5)
                {
                    return -1;
                }
                if (otherStretch == 5)
                {
                    return 1;
                }
                if (stretch < otherStretch)
                {
                    return -1;
                }
                return 1;
            }

            if (style == otherStyle)
            {
                return 0;
            }
            // Style order is normal, then italic, then any other style; equal styles with equal
            // weight and stretch compare as 0.
            if (style == normal)
            {
                return -1;
            }
            if (otherStyle == normal)
            {
                return 1;
            }
            if (style == AxFontStyle.Italic)
            {
                return -1;
            }
            return 1;
        }
    }
}
