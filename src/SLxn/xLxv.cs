using System.Globalization;
using Type = Quaratia.StringFunctionsParser.Type;

namespace SLxn
{
    /// <summary>
    /// A literal value node (readable twin: Quaratia.StringFunctionsParser.Tree.Literal).
    /// </summary>
    public class xLxv : eLxi.mLxb
    {
        private readonly object value;

        public xLxv(Type type, object value) : base(ValueToString(value), type, ValueToString(value))
        {
            this.value = value;
        }

        /// <summary>
        /// Doubles and bools use the invariant culture, so the text does not vary with the locale.
        /// </summary>
        private static string ValueToString(object value)
        {
            if (value is double)
            {
                return ((double)value).ToString(CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return ((bool)value).ToString(CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        /// <summary>
        /// Throws InvalidCastException unless the value is a double; check PLxa first.
        /// </summary>
        public double ELxX()
        {
            return (double)value;
        }

        public bool JLxS()
        {
            return (bool)value;
        }

        /// <summary>
        /// Current-culture text of the value.
        /// </summary>
        public string sLxK()
        {
            return value.ToString();
        }

        public bool PLxa()
        {
            return value is double;
        }

        public bool hLx7()
        {
            return value is bool;
        }
    }
}
