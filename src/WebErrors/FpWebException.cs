/*
 * Serializable exception for web-layer failures; constructors forward their arguments to
 * System.Exception, then each calls Lraj.eraw.uYtZJ6.
 */
namespace WebErrors
{
    [System.Serializable()]
    public class FpWebException : System.Exception
    {
        public FpWebException()
        {
            Lraj.eraw.uYtZJ6();
        }
        public FpWebException(string message, System.Exception innerException) : base(message, innerException)
        {
            Lraj.eraw.uYtZJ6();
        }
        public FpWebException(string message) : base(message)
        {
            Lraj.eraw.uYtZJ6();
        }
    }
}
