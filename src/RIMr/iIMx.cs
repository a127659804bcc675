/*
 * iIMx is an abstract holder of static string helpers: nIMg casts an object to string, and OIMN
 * formats through string.Format.
 */
namespace RIMr
{
    public abstract class iIMx
    {
        static iIMx instance;
        public static string nIMg(object value)
        {
            // A direct cast, so a non-string argument throws InvalidCastException, while null
            // comes back as null.
            var text = (string)value;

            return text;
        }

        public static string OIMN(object format, params object[] args)
        {
            // A null format throws ArgumentNullException.
            var text = string.Format((string)format, args);

            return text;
        }

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static iIMx GetInstance()
        {
            return instance;
        }
    }
}
