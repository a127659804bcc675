namespace H29
{
    /// <summary>
    /// The plain list control: a ListWidget whose items are any element. Subclasses such as
    /// DVg.CheckItemList and UVM.SpecContentList override its remove and move methods.
    /// </summary>
    public class T2R : f21.ListWidget<Qw3.kwG>
    {
        public T2R(string selector = null) : base(selector)
        {
        }
    }
}
