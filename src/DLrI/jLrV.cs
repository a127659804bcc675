using Type = Quaratia.StringFunctionsParser.Type;

namespace DLrI
{
    /// <summary>
    /// A function or member binding (readable twin: Quaratia.StringFunctionsParser.Tree.Oper); Type is
    /// the result type and HLry the type it applies to.
    /// </summary>
    public class jLrV : eLxi.mLxb
    {
        private readonly Type returnType;

        public jLrV(string name, Type type, string value, Type returnType = Type.Unknown) : base(name, type, value)
        {
            this.returnType = returnType;
        }

        public Type HLry()
        {
            return returnType;
        }
    }
}
