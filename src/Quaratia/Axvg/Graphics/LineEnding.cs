namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// The end marker of a line, converted one to one to the platform's arrow style.
    /// </summary>
    public enum LineEnding
    {
        None,
        ReverseCrow,
        FilledTriangle,
        SkinnyTriangle,
        Diamond,
        CrossBar,
        HalfReverseCrow,
        CurvedReverseCrow,
        DoubleReverseCrow,
        Crow,
        DoubleFilledTriangle,
        HollowTriangle,
        DoubleHollowTriangle,
        DoubleCrossBar,
        SlantedBar,
        TBar,
        HollowDiamond,
        FilledCircle,
        HollowCircle,
        FilledSquare,
        HollowSquare,
        CrowHollowCircle,
        CrossBarHollowCircle,
        CrowCrossBar,
        TBarReverseCrow,
        LargeHollowTriangle,
        LargeFilledTriangle,
        LargeHollowDiamond,
        LargeFilledDiamond
    }
}
