namespace erpN
{
    /// <summary>
    /// Base of every node the string-functions parser builds: a fixed name, declared type and
    /// text value, plus a resolved type (iIby) and the node's character offset in the source
    /// text (Location), both set after parsing. Build C's twin is YxyQ.Token.
    /// </summary>
    public abstract class orpe
    {
        private readonly string name;

        private readonly Quaratia.StringFunctionsParser.Type type;

        private Quaratia.StringFunctionsParser.Type resolvedType;

        private readonly string value;

        private int location;

        protected orpe(string name, Quaratia.StringFunctionsParser.Type type, string value)
        {
            Lraj.eraw.uYtZJ6();
            this.name = name;
            this.type = type;
            this.value = value;
        }

        public string Name
        {
            get { return name; }
        }

        public Quaratia.StringFunctionsParser.Type Type
        {
            get { return type; }
        }

        /// <summary>
        /// The type the node resolves to; unset until iIby is called.
        /// </summary>
        public Quaratia.StringFunctionsParser.Type zIb5()
        {
            return resolvedType;
        }

        public void iIby(Quaratia.StringFunctionsParser.Type value)
        {
            resolvedType = value;
        }

        public string Value
        {
            get { return value; }
        }

        public int Location
        {
            get { return location; }
            set { location = value; }
        }
    }
}
