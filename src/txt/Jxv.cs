/*
 * Translates a LineStyle into the RPLinePattern of the same name, with one case for each listed
 * style.
 */
using Quaratia.Document;
using Quaratia.Platform;

namespace txt
{
	internal abstract class Jxv
	{
		public static RPLinePattern ToLinePattern(LineStyle lineStyle)
		{
			switch (lineStyle)
			{
			case LineStyle.Solid:
				return RPLinePattern.Solid;
			case LineStyle.LongDash:
				return RPLinePattern.LongDash;
			case LineStyle.MediumDash:
				return RPLinePattern.MediumDash;
			case LineStyle.ShortDash:
				return RPLinePattern.ShortDash;
			case LineStyle.DashDot:
				return RPLinePattern.DashDot;
			case LineStyle.DashDotDot:
				return RPLinePattern.DashDotDot;
			case LineStyle.LongDashShortDash:
				return RPLinePattern.LongDashShortDash;
			case LineStyle.Dot:
				return RPLinePattern.Dot;
			// Any value without a case, including numbers not named in LineStyle, maps to None
			// instead of throwing.
			default:
				return RPLinePattern.None;
			}
		}
	}
}
