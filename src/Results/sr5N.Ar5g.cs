/*
 * Holds an operation's outcome as a success flag and a message, both set once by the constructor
 * and read-only afterwards because the setters are private.
 */
namespace Results
{
    public class OperationResult
    {
        public OperationResult(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        private bool succeeded;

        private string messageText;


        public bool Success
        {
            get
            {
                return succeeded;
            }

            private set
            {
                succeeded = value;
            }
        }

        public string Message
        {
            get
            {
                return messageText;
            }

            private set
            {
                messageText = value;
            }
        }
    }
}
