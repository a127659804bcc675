/*
 * Turns a gateway registration result into an outcome: the base constructor copies the success
 * flag and message, then failures are sorted into e-mail or password errors.
 */
using System.Linq;
using Quaratia.International;

namespace Registration {
    public class RegistrationResult : AccountResults.AccountResult {
        public bool HasEmailError {
            get => hasEmailError;
            private set => hasEmailError = value;
        }
        private bool hasEmailError;
        public bool HasPasswordError {
            get => hasPasswordError;
            private set => hasPasswordError = value;
        }
        private bool hasPasswordError;
        /// <summary>Initializes the result of a registration request</summary>
        /// <param name="resultFromGateway">The result of the registration request from the gateway</param>
        public RegistrationResult(Quaratia.User.LoginResult resultFromGateway) : base(resultFromGateway) {
            Lraj.eraw.uYtZJ6();
            // Success was set by the base constructor, so on success both flags keep their default
            // false.
            if (Success) return;
            HasEmailError = resultFromGateway.ErrorType == ValderoErrorType.EmailIsInvalid || resultFromGateway.ErrorType == ValderoErrorType.EmailAlreadyInUse;
            // Four error types count as password errors; any other type leaves both flags false,
            // with only Error describing it.
            HasPasswordError = resultFromGateway.ErrorType == ValderoErrorType.TrailingSpaceInPassword || resultFromGateway.ErrorType == ValderoErrorType.EmptyPassword || resultFromGateway.ErrorType == ValderoErrorType.UserPasswordTooShort || resultFromGateway.ErrorType == ValderoErrorType.UserPasswordTooShortRP9;
        }
    }
}
