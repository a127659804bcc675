namespace Quaratia.Platform
{
    /// <summary>
    /// Listed out of order: Fill is 3 while Near, Center and Far are 0 to 2.
    /// </summary>
    public enum LayoutAlignment
    {
        Fill = 3,
        Near = 0,
        Center = 1,
        Far = 2,
        Fit = 4,
        FitCenter = 5,
        /// <summary>
        /// Other names the readable code uses for the values above: the start edge (left or top)
        /// is Near, the end edge (right or bottom) is Far, stretching is Fill and sizing to the
        /// content is Fit.
        /// </summary>
        Stretch = Fill,
        Start = Near,
        Leading = Near,
        Left = Near,
        Top = Near,
        Middle = Center,
        End = Far,
        Right = Far,
        Bottom = Far,
        Auto = Fit
    }
}
