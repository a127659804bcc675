using System;

namespace Quaratia.Platform
{
    /// <summary>
    /// Specifies the style information applied to text.
    /// </summary>
	[Flags]
    public enum AxFontStyle
	{
		/// <summary>
		/// None is -1, which has every bit set, so a HasFlag test on it matches any style.
		/// </summary>
		None = -1,
		Normal = 0,
		Italic = 1,
		Oblique = 2
	}
}
