using System.Linq;

namespace AccountResults {
    public class AccountResult {
        public bool Success {
            get => success;
            private set => success = value;
        }
        private bool success;
        public string Error {
            get => error;
            private set => error = value;
        }
        private string error;
        /// <summary>
        /// Initializes the result of an account request
        /// </summary>
        /// <param name="resultFromGateway">The result of the request from the gateway</param>
        public AccountResult(Quaratia.User.LoginResult resultFromGateway) {
            Lraj.eraw.uYtZJ6();
            Success = resultFromGateway.Success;
            if (Success) return;
            // Error is read only on failure, so it stays null after a success.
            Error = resultFromGateway.GetMessage();
        }
    }
}
