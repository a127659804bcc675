/*
 * Extension helpers that turn a PanelScrollbars value into display text and vertical or horizontal
 * flags, and read a DynamicPanel's states as name and state pairs. ScrollBarNames builds its list
 * by calling DescriptionName, and Panels pairs states the same way as DynamicPanelStateInitData
 * but with KeyValuePair.
 */
using Quaratia.Document;
using Quaratia.Platform;
using System.Collections.Generic;
using System.Linq;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;

namespace Quaratia.DocumentModel.Objects
{
    public static class PanelFunctions
    {

        /// <summary>
        /// Lowercases only the first character of the enum's name, so BothAsNeeded becomes
        /// "bothAsNeeded".
        /// </summary>
        public static string BigName(this PanelScrollbars a)
        {
            char first = char.ToLower(a.ToString()[0]);

            string rest = a.ToString().Substring(1);

            return first + rest;
        }

        public static string DescriptionName(this PanelScrollbars a)
        {
            switch (a) {

                case PanelScrollbars.None: return "No Scrollbars : Current";
                case PanelScrollbars.BothAsNeeded: return "Both Scrollbars : as needed";
                case PanelScrollbars.VerticalAsNeeded: return "Vertical Scrollbar : as needed";
                case PanelScrollbars.HorizontalAsNeeded: return "Horizontal Scrollbar : as needed";
            }
            // Any value outside the four cases, such as an integer cast to the enum, gives an
            // empty string.
            return "";

        }

        public static IEnumerable<string> ScrollBarNames{

            get
            {
                // Yields the labels lazily, in the same order as the cases in DescriptionName,
                // with None first.
                yield return DescriptionName(PanelScrollbars.None);
                yield return DescriptionName(PanelScrollbars.BothAsNeeded);
                yield return DescriptionName(PanelScrollbars.VerticalAsNeeded);
                yield return DescriptionName(PanelScrollbars.HorizontalAsNeeded);
            }
        }


        public static bool Vertical(this PanelScrollbars scrollbars)
        {

            // BothAsNeeded turns on both bars, so it counts as vertical here and as horizontal
            // below.
            if (scrollbars == PanelScrollbars.BothAsNeeded)
            return true;

            return scrollbars == PanelScrollbars.VerticalAsNeeded;

        }

        public static bool Horizontal(this PanelScrollbars scrollbars)
        {
            if (scrollbars == PanelScrollbars.BothAsNeeded)
                return true;

            return scrollbars == PanelScrollbars.HorizontalAsNeeded;
        }

        public static bool None(this PanelScrollbars scrollbars)
            => scrollbars == PanelScrollbars.None;

        /// <summary>
        /// Extends every object, but throws InvalidCastException unless the object is a
        /// DynamicPanel.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, PanelState>> Panels(this object a)
            => ((DynamicPanel)a).PanelStates.Select(s => new KeyValuePair<string, PanelState>(s.Name, s));

        /// <summary>
        /// The panel's states as they are now, each paired with its own name, in panel order: the
        /// starting list that DynamicPanelStatesEdit callers edit. Throws InvalidCastException
        /// unless the object is a DynamicPanel.
        /// </summary>
        public static IEnumerable<ValueTypes.ValuePair<string, PanelState>> DynamicPanelStateInitData(object a)
            => ((DynamicPanel)a).PanelStates.Select(s => new ValueTypes.ValuePair<string, PanelState>(s.Name, s));

    }
}
