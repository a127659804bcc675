using Type = Quaratia.StringFunctionsParser.Type;

namespace eLxi
{
    /// <summary>
    /// Base expression node of build A (readable twin: Quaratia.StringFunctionsParser.Tree.Node).
    /// Type is fixed at construction; the actual type (aLx3) and Location are set after parsing.
    /// </summary>
    public abstract class mLxb
    {
        private readonly string name;
        private readonly Type type;
        private Type actualType;
        private readonly string value;

        protected mLxb(string name, Type type, string value)
        {
            dLvA.DLvO.MTTr();
            this.name = name;
            this.type = type;
            this.value = value;
        }

        public string Name
        {
            get { return name; }
        }

        public Type Type
        {
            get { return type; }
        }

        public string Value
        {
            get { return value; }
        }

        /// <summary>
        /// Character offset of the node in the source text.
        /// </summary>
        public int Location { get; set; }

        /// <summary>
        /// The type the node is used as (set when a member is called on it).
        /// </summary>
        public Type aLx3()
        {
            return actualType;
        }

        internal void SetActualType(Type a)
        {
            actualType = a;
        }

        /// <summary>
        /// Only Int and Float count as numeric (as Quaratia.StringFunctionsParser.TypeUtils has it).
        /// </summary>
        private static bool IsNumeric(Type a)
        {
            return a == Type.Int || a == Type.Float;
        }

        /// <summary>
        /// Wraps the value only when a numeric use meets a non-numeric own type.
        /// </summary>
        public override string ToString()
        {
            if (!IsNumeric(aLx3()) || IsNumeric(Type))
            {
                return Value;
            }
            return "new AxFunctions.ValueObject(\"" + Value + "\")";
        }
    }
}
