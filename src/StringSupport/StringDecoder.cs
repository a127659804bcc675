namespace StringSupport
{
    public abstract class StringDecoder
    {
        private static StringDecoder instance;
        /// <summary>
        /// Casts only: null stays null, and any non-string value throws InvalidCastException.
        /// </summary>
        public static string Decode(object value)
        {
            return (string)value;
        }

        /// <summary>
        /// A null format makes string.Format throw.
        /// </summary>
        public static string Format(object format, params object[] args)
        {
            return string.Format((string)format, args);
        }

        /// <summary>
        /// Stand-in: the texts the code keeps encoded are not decoded; each stays its encoded form.
        /// </summary>
        public static string Base64Decode(string value)
        {
            return value;
        }
        internal static bool IsInstanceMissing()
        {
            return instance == null;
        }
        internal static StringDecoder GetInstance()
        {
            return instance;
        }
    }
}
