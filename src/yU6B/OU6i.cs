namespace yU6B
{
    /// <summary>
    /// The plain list control: a list of any element (build B holds the same class as H29.T2R on
    /// f21.ListWidget). Subclasses such as hlJ.Xl8 and SpecGenUi.SpecContentOrderList override its
    /// remove and move methods.
    /// </summary>
    public class OU6i : CU60.GU6n<XOFN.YOFg>
    {
        public OU6i(string selector = null) : base(selector)
        {
        }
    }
}
