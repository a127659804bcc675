/*
 * Base class of the tree nodes: holds a name, a declared Type, a separately set actual Type, the
 * text value, and a character Location that VariablesMgr uses when splicing names.
 */
namespace Quaratia.StringFunctionsParser.Tree
{
    public abstract class Node
    {
        private readonly string name;
        private readonly Type type;
        private Type typeAct;
        private readonly string value;
        private int location;

        protected Node(string name_, Type type_, string value_)
        {
            name = name_;
            type = type_;
            value = value_;
        }

        public string Name => name;
        public Type Type => type;
        public Type Type_
        {
            get => typeAct;
            set => typeAct = value;
        }
        public string Value => value;
        public int Location
        {
            get => location;
            set => location = value;
        }

        public override string ToString()
        {
            // A node is wrapped only when its actual Type is numeric and its declared Type is not.
            // For example, Value 7 with Type_ Int and Type Unknown yields new
            // AxFunctions.ValueObject("7").
            if (!Type_.IsNumeric() || Type.IsNumeric())
                return Value;

            return "new AxFunctions.ValueObject(\"" + Value + "\")";
        }
    }
}
