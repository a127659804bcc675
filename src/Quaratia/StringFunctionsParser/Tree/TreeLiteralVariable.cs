/*
 * Leaf nodes: Argument is a plain named node, and Variable keeps its source name as both Name and
 * Value with an Unknown declared Type, alongside a C# name and a global flag.
 */
namespace Quaratia.StringFunctionsParser.Tree
{
    public class Argument : Node
    {
        public Argument(string name_, Type type_, string value_) : base(name_, type_, value_) {}
    }

    public class Variable : Node
    {
        private readonly bool isGlobal;
        private readonly string csName;

        public Variable(string name_, string csName_, bool isGlobal_) : base(name_, Type.Unknown, name_)
        {
            isGlobal = isGlobal_;
            csName = csName_;
        }

        public bool IsGlobal => isGlobal;
        public string CsName => csName;
    }
}
