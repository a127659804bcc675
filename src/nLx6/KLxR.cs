using Type = Quaratia.StringFunctionsParser.Type;

namespace nLx6
{
    /// <summary>
    /// A name bound to a variable of the current scopes.
    /// </summary>
    public class KLxR : eLxi.mLxb
    {
        public KLxR(string name, Type type, string value) : base(name, type, value)
        {
        }
    }
}
