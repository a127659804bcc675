using Type = Quaratia.StringFunctionsParser.Type;

namespace CLrB
{
    /// <summary>
    /// Member access on a target (readable twin: Quaratia.StringFunctionsParser.Tree.Property).
    /// </summary>
    public class RLri : eLxi.mLxb
    {
        private readonly eLxi.mLxb target;
        private readonly DLrI.jLrV oper;

        public RLri(string name, Type type, string value, eLxi.mLxb target, DLrI.jLrV oper) : base(name, type, value)
        {
            this.target = target;
            this.oper = oper;
        }

        public eLxi.mLxb CLrY()
        {
            return target;
        }

        public DLrI.jLrV FLrG()
        {
            return oper;
        }

        public override string ToString()
        {
            return target + "." + oper.Value;
        }
    }
}
