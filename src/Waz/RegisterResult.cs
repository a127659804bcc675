/*
 * Extends the login result with two flags that sort a failed reply's error type into groups. One
 * group covers email problems: invalid or already in use. The other covers password problems:
 * trailing space, empty, or too short in either variant.
 */
using Quaratia.International;

namespace Waz
{
    public class RegisterResult : LoginResult
    {
        private bool emailIsInvalid;
        private bool isPasswordErrorType;

        public RegisterResult(ValderoServer.ApiResponse apiRes) : base(apiRes)
        {
            // On success both flags stay false, because classification is skipped.
            if (Success)
            {
                return;
            }
            EmailIsInvalid = apiRes.ErrorType == ValderoErrorType.EmailIsInvalid ||
                             apiRes.ErrorType == ValderoErrorType.EmailAlreadyInUse;
            // An error type in neither group leaves both flags false, so only Error describes it.
            IsPasswordErrorType = apiRes.ErrorType == ValderoErrorType.TrailingSpaceInPassword ||
                                    apiRes.ErrorType == ValderoErrorType.EmptyPassword ||
                                    apiRes.ErrorType == ValderoErrorType.UserPasswordTooShort ||
                                    apiRes.ErrorType == ValderoErrorType.UserPasswordTooShortRP9;
        }

        public bool EmailIsInvalid
        {
            get
            {
                return emailIsInvalid;
            }

            private set
            {
                emailIsInvalid = value;
            }
        }

        public bool IsPasswordErrorType
        {
            get
            {
                return isPasswordErrorType;
            }

            private set
            {
                isPasswordErrorType = value;
            }
        }
    }
}
