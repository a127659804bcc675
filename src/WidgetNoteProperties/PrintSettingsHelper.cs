/*
 * Static helpers for print settings. ValidateScale rejects custom scale percentages outside 10 to
 * 800 and shows a message box. The two conversion methods turn a length into a display string in
 * the other unit, and both route through FormatLength.
 */
using System;
using Quaratia.Platform;
using Quaratia.DocumentModel;
using Quaratia.Localization;

namespace WidgetNoteProperties
{
    public abstract class PrintSettingsHelper
    {
        public static bool ValidateScale(object value)
        {
            var setting = (PrintScaling.ScalingConfig)value;
            // Scaling types other than Scale carry no percentage to check, so they always pass.
            if (setting.Type != ScaleType.Scale) return true;

            int scale = setting.Scale;
            // The bounds are inclusive: 10 and 800 are valid, while 9 or 801 show the message box
            // and return false.
            if (scale < 10 || scale > 800)
            {
                AppRuntime.AppHost.Services.dCth(Localizer.Translate(StringTable.Get(156434)), Localizer.Translate(StringTable.Get(156516)), AxMessageBoxButtons.OK, AxMessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// With reverse set, the call is redirected to the opposite conversion with reverse
        /// cleared, so the two methods never call each other more than once. Example: (2, true)
        /// gives MillimetersToInches(2, false), which formats 2 / 25.4.
        /// </summary>
        public static string InchesToMillimeters(double value, bool reverse = false)
        {
            if (reverse) return MillimetersToInches(value, false);
            // Example: 2 inches gives 50.8, which is rounded to "51".
            return FormatLength(value * 25.4, true);
        }

        public static string MillimetersToInches(double value, bool reverse = false)
        {
            if (reverse) return InchesToMillimeters(value, false);
            return FormatLength(value / 25.4, false);
        }

        public static string FormatLength(double value, bool millimeters)
        {
            if (millimeters)
            {
                // Millimeters are shown as whole numbers, with halves rounded away from zero (12.5
                // becomes 13). Inches use the string-table format pattern instead.
                double rounded = MathUtil.Round(value, 0, MidpointRounding.AwayFromZero);
                return rounded.ToString();
            }
            return string.Format(StringTable.Get(156550), value);
        }
    }
}
