namespace B5z
{
    /// <summary>
    /// Non-generic form of M52.L5O for any control: carries the control and the cancel flag a
    /// handler can set (IqF5) and the raiser reads back (QqFS).
    /// </summary>
    public class g5l : M52.L5O<Qw3.kwG>
    {
        public g5l(Qw3.kwG node)
            : base(node)
        {
        }
    }
}
