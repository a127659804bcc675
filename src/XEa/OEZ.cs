/*
 * Builds an image-repeat picker: a combo box of seven localized names with a tooltip, and a
 * two-way dictionary that ties each combo item to an ImageRepeat value by position. It also
 * creates a section layout object with 2.95 and a tGT7 of (0, 0).
 */
using System.Collections.Generic;
using System.Linq;

namespace XEa
{
    public class OEZ
    {
        public readonly wWE.mWT h7vk;
        public readonly TwoWayCollections.TwoWayDictionary<Qw3.kwG, Quaratia.Platform.ImageRepeat> P7vA;
        public readonly Qmb.PmV B7v6;

        public OEZ()
        {
            Qmb.PmV localdefaultSectionLayout = new Qmb.PmV(((double)2.95))
            {
                tGT7 = (0, 0)
            };
            B7v6 = localdefaultSectionLayout;

            string[] imageRepeatDisplayNames = new[]
            {
                DfF.nf1.i2JE(fraD.xraI.qESJ(139404)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(139426)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(139454)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(139492)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(139526)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(139562)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(139602))
            };

            h7vk = hEV.TEK.L7Dh(imageRepeatDisplayNames, ((double)140), false);
            h7vk.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(139668));

            // Values must be listed in the same order as the display names above, because the
            // third name is paired with RepeatX purely by position.
            P7vA = CreateValueMap(h7vk,
                Quaratia.Platform.ImageRepeat.None,
                Quaratia.Platform.ImageRepeat.Repeat,
                Quaratia.Platform.ImageRepeat.RepeatX,
                Quaratia.Platform.ImageRepeat.RepeatY,
                Quaratia.Platform.ImageRepeat.StretchCover,
                Quaratia.Platform.ImageRepeat.StretchContain,
                Quaratia.Platform.ImageRepeat.Stretch);
        }

        private static TwoWayCollections.TwoWayDictionary<Qw3.kwG, TValue> CreateValueMap<TValue>(object comboBox, params TValue[] values)
        {
            return BuildValueMap(comboBox, values);
        }

        private static TwoWayCollections.TwoWayDictionary<Qw3.kwG, TValue> BuildValueMap<TValue>(object comboBox, IEnumerable<TValue> values)
        {
            // The object argument must be a wWE.mWT, or the cast throws. Items are paired with
            // values by index: items beyond the value count make the indexer throw, and extra
            // values are never used.
            List<Qw3.kwG> items = FHt.jHD.c2ed<Qw3.kwG>(((wWE.mWT)comboBox).Items);
            var valueItems = values.ToList();

            var data = new TwoWayCollections.TwoWayDictionary<Qw3.kwG, TValue>();
            for (int i = 0; i < items.Count; i++)
                data[items[i]] = valueItems[i];

            return data;
        }
    }
}
