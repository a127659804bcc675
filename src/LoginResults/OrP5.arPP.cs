/*
 * A login result that, on failure, sorts the server's error type into email problems (invalid or
 * already in use) and password problems (trailing space, empty, or either too-short type), exposed
 * through HasEmailError and HasPasswordError. A successful result returns early, so both flags
 * stay false.
 */
namespace LoginResults
{
    public class LoginResult : lr5A.Pr5O
    {
        private bool emailError;

        private bool passwordError;

        public LoginResult(Accounts.LoginAccount.LoginResult response) : base(response)
        {
            if (Success)
            {
                return;
            }

            // At most one flag can be set, because each error type appears in only one of the two
            // checks.
            SetEmailError(response.ErrorType == Quaratia.International.ValderoErrorType.EmailIsInvalid || response.ErrorType == Quaratia.International.ValderoErrorType.EmailAlreadyInUse);
            SetPasswordError(response.ErrorType == Quaratia.International.ValderoErrorType.TrailingSpaceInPassword || response.ErrorType == Quaratia.International.ValderoErrorType.EmptyPassword || response.ErrorType == Quaratia.International.ValderoErrorType.UserPasswordTooShort || response.ErrorType == Quaratia.International.ValderoErrorType.UserPasswordTooShortRP9);
        }

        public bool HasEmailError()
        {
            return emailError;
        }

        private void SetEmailError(bool value)
        {
            emailError = value;
        }

        public bool HasPasswordError()
        {
            return passwordError;
        }

        private void SetPasswordError(bool value)
        {
            passwordError = value;
        }
    }
}
