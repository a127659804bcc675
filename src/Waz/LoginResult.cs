/*
 * Records whether a server reply succeeded and, only on failure, its error message. Both values
 * are set once in the constructor and cannot be changed from outside.
 */
namespace Waz
{
    public class LoginResult
    {
        private bool success;
        private string error;

        public LoginResult(ValderoServer.ApiResponse a)
        {
            Success = a.Success;
            if (Success)
            {
                return;
            }
            // Reached only on failure, so Error stays null for a successful reply.
            Error = a.GetErrorMessage();
        }

        public bool Success
        {
            get
            {
                return success;
            }

            private set
            {
                success = value;
            }
        }

        public string Error
        {
            get
            {
                return error;
            }

            private set
            {
                error = value;
            }
        }
    }
}
