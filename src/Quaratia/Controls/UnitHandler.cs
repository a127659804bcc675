/*
 * Validates a print scale setting and formats lengths by multiplying or dividing by 25.4, then
 * either rounding to a whole number or applying the shared length format string.
 */
using System;
using Quaratia.DocumentModel;
using Quaratia;
using Quaratia.Platform;

namespace Quaratia.Controls
{
	public abstract class UnitHandler
	{

		/// <summary>
		/// Only the Scale type is range-checked: 10 to 800 inclusive passes, so 800 returns true
		/// while 9 passes the invalid-zoom message to dCth and returns false. Any other type
		/// returns true, and an argument that is not a ScalingConfig makes the cast throw.
		/// </summary>
		public static bool ValidateScale(object scale)
		{
			PrintScaling.ScalingConfig s = (PrintScaling.ScalingConfig)scale;
			if (s.Type == ScaleType.Scale)
			{
                int val = s.Scale;

			    if (val < 10 || val > 800) {
			        AppRuntime.AppHost.Services.dCth(Strings.InvalidZoomPercentageErrorMessage + Environment.NewLine +
			                          Strings.ValidRangeErrorMessage, Strings.InvalidZoomPercentageErrorMessageTitle,
			                          AxMessageBoxButtons.OK, AxMessageBoxIcon.Exclamation);
			        return false;
			    }
			}
			return true;
		}

		public static string ConvertPx2In(double val, bool showFraction = false)
		{
			if (showFraction)
			{
				return ConvertPx2Cm(val);
			}
			else
			{
				return FormatLength(val / 25.4, false);
			}
		}

		public static string ConvertPx2Cm(double val, bool showFraction = false)
		{
			if (showFraction)
			{
				return ConvertPx2In(val);
			}
			else
			{
				return FormatLength(val * 25.4, true);
			}
		}

		public static string FormatLength(double val, bool round)
		{
			if (round)
			{
				// Midpoints round away from zero, so 2.5 gives "3" and -2.5 gives "-3".
				double rounded = Math.Round(val, 0, MidpointRounding.AwayFromZero);
				return rounded.ToString();
			}
			return String.Format(Strings.LengthFormat, val);
		}

	}
}
