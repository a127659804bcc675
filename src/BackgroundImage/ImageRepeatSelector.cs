/*
 * Builds the controls for choosing how a background image repeats: a position-picker preview icon,
 * a seven-entry dropdown with a tooltip, and a two-way map between the dropdown's items and
 * ImageRepeat values. The map pairs the dropdown's items with a value array strictly by position,
 * so the label order and the value order must stay in step.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BackgroundImage
{
    public class ImageRepeatSelector
    {
        public readonly Qf6.QfZ RepeatDropdown;
        public readonly global::TwoWayCollections.TwoWayDictionary<GnV.JnP, Quaratia.Platform.ImageRepeat> RepeatValues;
        public readonly Editors.Positioning.PositionPicker PreviewIcon;

        public ImageRepeatSelector()
        {
            VxDz.txDm.oWct5B();

            // The preview icon is created with 2.95 and starts with its top-left cell, (0, 0),
            // selected.
            var icon = new Editors.Positioning.PositionPicker(2.95);
            icon.SelectedCell = new ValueTuple<int, int>(0, 0);

            PreviewIcon = icon;

            // These seven labels follow the same order as the seven ImageRepeat values passed to
            // MapItems below; reordering one list without the other maps labels to the wrong
            // value.
            var labels = new string[] {
                hVv.VV2.DT1g(wxDc.FxDB.bJku(139754)),
                hVv.VV2.DT1g(wxDc.FxDB.bJku(139776)),
                hVv.VV2.DT1g(wxDc.FxDB.bJku(139804)),
                hVv.VV2.DT1g(wxDc.FxDB.bJku(139842)),
                hVv.VV2.DT1g(wxDc.FxDB.bJku(139876)),
                hVv.VV2.DT1g(wxDc.FxDB.bJku(139912)),
                hVv.VV2.DT1g(wxDc.FxDB.bJku(139952))
            };
            RepeatDropdown = PropertyPanels.PropertiesEditor.CreateEditableCombo(labels, 140d, false);
            RepeatDropdown.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(140018));

            // Pairs items by index, so the first item maps to None, the second to Repeat and the
            // seventh to Stretch.
            RepeatValues = MapItems<Quaratia.Platform.ImageRepeat>(RepeatDropdown, new Quaratia.Platform.ImageRepeat[] {
                Quaratia.Platform.ImageRepeat.None,
                Quaratia.Platform.ImageRepeat.Repeat,
                Quaratia.Platform.ImageRepeat.RepeatX,
                Quaratia.Platform.ImageRepeat.RepeatY,
                Quaratia.Platform.ImageRepeat.StretchCover,
                Quaratia.Platform.ImageRepeat.StretchContain,
                Quaratia.Platform.ImageRepeat.Stretch
            });
        }

        private static global::TwoWayCollections.TwoWayDictionary<GnV.JnP, T> MapItems<T>(object dropdown, params T[] values)
        {
            return ZipItems<T>(dropdown, values);
        }

        /// <summary>
        /// Walks the dropdown's items and takes the value at the same index for each one, so values
        /// needs at least as many entries as the dropdown has items, and any extra values are
        /// ignored. The dropdown argument is cast to Qf6.QfZ, so an object of any other type throws
        /// InvalidCastException.
        /// </summary>
        private static global::TwoWayCollections.TwoWayDictionary<GnV.JnP, T> ZipItems<T>(object dropdown, IEnumerable<T> values)
        {
            var keys = Wgh.zgc.ITqD<GnV.JnP>(((Qf6.QfZ)dropdown).Items);
            var vals = Wgh.zgc.ITqD<T>(values);

            var dictionary = new global::TwoWayCollections.TwoWayDictionary<GnV.JnP, T>();
            for (int i = 0; i < keys.Count; ++i)
            {
                dictionary[keys[i]] = vals[i];
            }
            return dictionary;
        }
    }
}
