/*
 * An immutable name/value pair of strings: both parts are set once in the constructor and can only
 * be read afterwards.
 */
namespace Ast.Properties
{
    public class ProtoNameValue
    {
        private readonly string _name;
        private readonly string _value;

        public ProtoNameValue(string name, string value)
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
