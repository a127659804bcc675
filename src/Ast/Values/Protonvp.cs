
/*
 * Name-value pair of two strings, each set once in the constructor and only read back through its
 * property afterwards.
 */
namespace Ast.Values
{
    public class ProtoNvp
    {
        private readonly string _name;
        private readonly string _value;

        public ProtoNvp(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Value
        {
            get { return _value; }
        }
    }
}
