namespace Quaratia.Platform
{
	/// <summary>
	/// Specifies the different types of arrow styles.
	/// </summary>
	public enum ArrowStyle
	{
		/// <summary>
		/// Default - use if needed to verify default arrow style
		/// </summary>
		Indeterminate = int.MinValue,
		/// <summary>
		/// No      - no prototype originated arrows
		/// </summary>
		None                                  = 1,
		/// <summary>
		/// Crow    - Default - original prototype arrow style
		/// </summary>
		ReverseCrow,
		/// <summary>
		/// FilledTriangle
		/// </summary>
		FilledTriangle,
		/// <summary>
		/// SkinnyTriangle
		/// </summary>
		SkinnyTriangle,
		/// <summary>
		/// Diamond
		/// </summary>
		Diamond,
		/// <summary>
		/// CrossBar
		/// </summary>
		CrossBar,
		/// <summary>
		/// HalfReverseCrow
		/// </summary>
		HalfReverseCrow,
		/// <summary>
		/// CurvedReverseCrow
		/// </summary>
		CurvedReverseCrow,
		/// <summary>
		/// DoubleReverseCrow
		/// </summary>
		DoubleReverseCrow,
		/// <summary>
		/// Crow
		/// </summary>
		Crow,
		/// <summary>
		/// DoubleFilledTriangle
		/// </summary>
		DoubleFilledTriangle,
		/// <summary>
		/// HollowTriangle
		/// </summary>
		HollowTriangle,
		/// <summary>
		/// DoubleHollowTriangle
		/// </summary>
		DoubleHollowTriangle,
		/// <summary>
		/// DoublCrossBar
		/// </summary>
		DoubleCrossBar,
		/// <summary>
		/// SlantedBar
		/// </summary>
		SlantedBar,
		/// <summary>
		/// TBar
		/// </summary>
		TBar,
		/// <summary>
		/// HollowDiamond
		/// </summary>
		HollowDiamond,
		/// <summary>
		/// FilledCircle
		/// </summary>
		FilledCircle,
		/// <summary>
		/// HollowCircle
		/// </summary>           
		HollowCircle,
		/// <summary>
		/// FilledSquare
		/// </summary>
		FilledSquare,
		/// <summary>
		/// HollowSquare
		/// </summary>
		HollowSquare,
		/// <summary>
		/// Crow/HollowCircle
		/// </summary>
		CrowHollowCircle,
		/// <summary>
		/// CrossBar/HollowCircle
		/// </summary>
		CrossBarHollowCircle,
		/// <summary>
		/// Crow/CrossBar
		/// </summary>
		CrowCrossBar,
		/// <summary>
		/// TBar/ReverseCrow
		/// </summary>
		TBarReverseCrow,
		/// <summary>
		/// LargeHollowTriangle
		/// </summary>
		LargeHollowTriangle,
		/// <summary>
		/// LargeFilledTriangle
		/// </summary>
		LargeFilledTriangle,
		/// <summary>
		/// LargeHollowDiamond
		/// </summary>
		LargeHollowDiamond,
		/// <summary>
		/// LargeFilledDiamond
		/// </summary>
		LargeFilledDiamond,
		/// <summary>
		/// Arrow
		/// </summary>
		Arrow,
		/// <summary>
		/// Circle
		/// </summary>
		Circle,
		/// <summary>
		/// OpenArrow
		/// </summary>
		OpenArrow,
		/// <summary>
		/// Stealth
		/// </summary>
		Stealth,
		/// <summary>
		/// Bar
		/// </summary>
		Bar,
	}
}
