/*
 * Builds the controls for choosing how an image repeats: a fixed-width combo box of seven
 * localized options and a separate scale control. It also builds a two-way map from each combo box
 * item to an ImageRepeat value. The map pairs items and values by position, so the seven strings
 * and the seven ImageRepeat arguments must stay in the same order.
 */
using AIVB;
using Quaratia.Platform;
using bNgR;
using kcxB;
using lLQ0;
using System.Collections.Generic;
using TwoWayCollections;
using XOFN;
using EnumerableExtensions = eVaz.mVap;
namespace ANVB
{
    public class ImageRepeatOptions
    {
        public readonly Quaratia.Components.ComboBox RepeatComboBox;
        public readonly TwoWayDictionary<YOFg, ImageRepeat> RepeatValues;
        public readonly Rcxi ScaleControl;
        public ImageRepeatOptions()
        {
            ScaleControl = new Rcxi(2.95);
            ScaleControl.Hcxm((0, 0));
            string[] input_repeats = new[]
            {
                AIVB.sIVi.UIVh(ELQe.ULf1(138472)),
                AIVB.sIVi.UIVh(ELQe.ULf1(138494)),
                AIVB.sIVi.UIVh(ELQe.ULf1(138522)),
                AIVB.sIVi.UIVh(ELQe.ULf1(138560)),
                AIVB.sIVi.UIVh(ELQe.ULf1(138594)),
                AIVB.sIVi.UIVh(ELQe.ULf1(138630)),
                AIVB.sIVi.UIVh(ELQe.ULf1(138670))
            };
            RepeatComboBox = TNgC.rNN3(input_repeats, 140, false);
            RepeatComboBox.ToolTip = AIVB.sIVi.UIVh(ELQe.ULf1(138736));
            // Pairs by index, so the first string maps to None and the last to Stretch; reordering
            // either list alone silently swaps meanings.
            RepeatValues = BuildDictionaryFromComboBox(RepeatComboBox, ImageRepeat.None, ImageRepeat.Repeat, ImageRepeat.RepeatX, ImageRepeat.RepeatY, ImageRepeat.StretchCover, ImageRepeat.StretchContain, ImageRepeat.Stretch);
        }
        /// <summary>
        /// Forwards the params array to the enumerable overload so both forms share one pairing
        /// loop.
        /// </summary>
        private static TwoWayDictionary<YOFg, T> BuildDictionaryFromComboBox<T>(object cb, params T[] values) => BuildDictionaryFromComboBox(cb, (IEnumerable<T>)values);
        private static TwoWayDictionary<YOFg, TIn> BuildDictionaryFromComboBox<TIn>(object cb, IEnumerable<TIn> values)
        {
            // Casting the object argument means passing anything other than the combo box throws
            // InvalidCastException.
            var keys = EnumerableExtensions.lVD1<YOFg>(((Quaratia.Components.ComboBox)cb).Items);
            var values_list = EnumerableExtensions.lVD1<TIn>(values);

            var result = new TwoWayDictionary<YOFg, TIn>();
            // The loop runs over the item count, so values beyond the number of combo box items
            // are ignored.
            for (int i = 0; i < keys.Count; i++)
            {
                result[keys[i]] = values_list[i];
            }

            return result;
        }
    }
}
