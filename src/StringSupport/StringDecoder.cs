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

        public static string Base64Decode(string value)
        {
            return System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(value));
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
