/*
 * Base for parsed tokens. The name, declared type and source text value are fixed at construction,
 * while the resolved type and location stay mutable so later passes can fill them in. ToString
 * prints the value, prefixed with "Unknown " only when the declared type isn't numeric but the
 * resolved one is.
 */
namespace YxyQ
{
    using System.Runtime.CompilerServices;
    using Quaratia.StringFunctionsParser;

    public abstract class Token
    {
        private readonly string name;
		private readonly Type type;
        /// <summary>
        /// Keeps its default until SetResolvedType is called; ToString reads it only when the
        /// declared type is not numeric.
        /// </summary>
        private Type resolvedType;
        private readonly string value;
        private int location;
        protected Token(string name, Type type, string value) {
            this.name = name;
            this.type = type;
            this.value = value;
        }

        public string Name {
            get { return name; }
        }

        public Type Type {
            get { return type; }
        }

        [SpecialName]
        public Type GetResolvedType() {
            return resolvedType;
        }
		
        [SpecialName]
        public void SetResolvedType(Type resolved) {
            resolvedType = resolved;
        }

        public string Value {
            get { return value; }
        }

        public int Location
        {
            get { return location; }
            set { location = value; }
        }

        public override string ToString() {
            if (TypeUtils.IsNumeric(Type))
                return Value;
            if (TypeUtils.IsNumeric(GetResolvedType()))
                return "Unknown " + Value + "";
            return Value;
        }
    }
}
