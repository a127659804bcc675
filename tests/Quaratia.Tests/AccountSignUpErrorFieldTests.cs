using Quaratia.International;
using Waz;
using Xunit;

namespace Quaratia.Tests
{
    // Sign in, create an account (BM8.mMa with Waz.Fam's registration): the server's refusal is shown under the email
    // field (malformed or already used), under the password field (empty, too short, trailing space) or in the general
    // label for anything else; an accepted registration carries no error.
    public class AccountSignUpErrorFieldTests
    {
        private static RegisterResult Reply(bool success, ValderoErrorType errorType)
        {
            var reply = new ValderoServer.ApiResponse { Success = success, ErrorType = errorType };
            reply.SetErrorMessage("refused");
            return new RegisterResult(reply);
        }

        [Fact]
        public void EmailAndPasswordRefusalsPointAtTheirFieldsAndOthersAtNeither()
        {
            foreach (var emailError in new[] { ValderoErrorType.EmailIsInvalid, ValderoErrorType.EmailAlreadyInUse })
            {
                var result = Reply(false, emailError);
                Assert.True(result.EmailIsInvalid);
                Assert.False(result.IsPasswordErrorType);
                Assert.Equal("refused", result.Error);
            }

            foreach (var passwordError in new[] { ValderoErrorType.EmptyPassword, ValderoErrorType.UserPasswordTooShort,
                ValderoErrorType.UserPasswordTooShortRP9, ValderoErrorType.TrailingSpaceInPassword })
            {
                var result = Reply(false, passwordError);
                Assert.False(result.EmailIsInvalid);
                Assert.True(result.IsPasswordErrorType);
            }

            var lockedOut = Reply(false, ValderoErrorType.LoginLockedOut);
            Assert.False(lockedOut.EmailIsInvalid);
            Assert.False(lockedOut.IsPasswordErrorType);
            Assert.Equal("refused", lockedOut.Error);

            var accepted = Reply(true, ValderoErrorType.EmailAlreadyInUse);
            Assert.True(accepted.Success);
            Assert.False(accepted.EmailIsInvalid);
            Assert.Null(accepted.Error);
        }
    }
}
