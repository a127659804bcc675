using Type = Quaratia.StringFunctionsParser.Type;

namespace fLx5
{
    /// <summary>
    /// An item variable (readable twin: Quaratia.StringFunctionsParser.Tree.Variable). Its value is its
    /// name and its type starts as Unknown; gLxJ is the member part, cLx4 marks the target item.
    /// </summary>
    public class zLxP : eLxi.mLxb
    {
        private readonly string member;
        private readonly bool isTarget;

        public zLxP(string name, string member, bool isTarget) : base(name, Type.Unknown, name)
        {
            this.member = member;
            this.isTarget = isTarget;
        }

        public string gLxJ()
        {
            return member;
        }

        public bool cLx4()
        {
            return isTarget;
        }
    }
}
