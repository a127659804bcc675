/*
 * Exception type for processing failures; its constructors mirror the standard Exception ones, and
 * each then calls Lraj.eraw.uYtZJ6.
 */
namespace Errors
{
    [System.Serializable()]
    public class ProcessingException : System.Exception
    {
        public ProcessingException()
        {
            Lraj.eraw.uYtZJ6();
        }
        public ProcessingException(string message, System.Exception innerException) : base(message, innerException)
        {
            Lraj.eraw.uYtZJ6();
        }
        public ProcessingException(string message) : base(message)
        {
            Lraj.eraw.uYtZJ6();
        }
    }
}
