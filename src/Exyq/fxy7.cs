namespace Exyq
{
    using System.Runtime.CompilerServices;
    using YxyQ;
    using Quaratia.StringFunctionsParser;

    /// <summary>
    /// Literal token holding a number (a double), a flag or text; the twin of the readable
    /// Quaratia.StringFunctionsParser.Tree.Literal.
    /// </summary>
    public class fxy7 : Token
    {
        private readonly object value;

        public fxy7(Type type, object value) : base(ValueToString(value), type, ValueToString(value))
        {
            this.value = value;
        }

        /// <summary>
        /// Doubles and bools use the invariant culture, so the text does not vary with the machine
        /// locale.
        /// </summary>
        private static string ValueToString(object value)
        {
            if (value is double)
            {
                return ((double)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return ((bool)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        [SpecialName]
        public bool mBXl()
        {
            return value is double;
        }

        [SpecialName]
        public double oBX1()
        {
            return (double)value;
        }

        [SpecialName]
        public bool UBXC()
        {
            return value is bool;
        }

        [SpecialName]
        public bool cBXQ()
        {
            return (bool)value;
        }

        /// <summary>The current-culture text of the value, unlike Value for doubles.</summary>
        [SpecialName]
        public string JBXE()
        {
            return value.ToString();
        }
    }
}
