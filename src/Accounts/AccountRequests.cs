using AccountResults;
using Registration;

namespace Accounts {
    public abstract class AccountRequests {
        /// <summary>
        /// Asks the server about the account with the given e-mail address.
        /// </summary>
        /// <returns>The success flag and, on failure, an error message.</returns>
        public static hgN.age CheckAccount(object email, object serviceUrl) {
            // When D2qK reports the e-mail, no request is sent and AccountNotFound is returned.
            if (hUM.aUs.D2qK(email)) {
                return new hgN.age(false, global::Quaratia.International.MessageText.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.AccountNotFound, "", ""));
            }
            var args = new hdO.ydF<string, string>() {
                [fraD.xraI.qESJ(68730)] = (string)email
            };
            hdO.ydF<string, object> quaratiaResult = Dwz.fwl.hYWO((string)serviceUrl + fraD.xraI.qESJ(68744), args, null, null, null);
            // A null result from hYWO is reported as ServerNoResponse.
            if (quaratiaResult == null) {
                return new hgN.age(false, global::Quaratia.International.MessageText.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.ServerNoResponse, "", ""));
            }
            if ((bool)quaratiaResult[fraD.xraI.qESJ(68792)]) {
                return new hgN.age(true, rfc.RfL.Q2Jj);
            }
            string errorMessage = (string)quaratiaResult[fraD.xraI.qESJ(68810)];
            // The second message field is the fallback when the first one fails the same D2qK
            // check.
            if (hUM.aUs.D2qK(errorMessage)) {
                errorMessage = (string)quaratiaResult[fraD.xraI.qESJ(68828)];
            }
            object valderoErrorType = quaratiaResult[fraD.xraI.qESJ(68856)];
            // With an error type, the message is built through e2yK; without one, the raw message
            // is returned.
            if (valderoErrorType != null) {
                return new hgN.age(false, global::Quaratia.International.MessageText.GetValderoErrorMessage((Quaratia.International.ValderoErrorType)valderoErrorType, errorMessage, ""));
            } else {
                return new hgN.age(false, errorMessage);
            }
        }
        /// <summary>
        /// Registers a new account for the user and starts the session on success.
        /// </summary>
        /// <returns>The result of the registration.</returns>
        public static RegistrationResult Register(object quaratiaService, object email, object password, object savedCredential, bool rememberMe) {
            var args = new hdO.ydF<string, string>() {
                [fraD.xraI.qESJ(68730)] = (string)email,
                [fraD.xraI.qESJ(68878)] = (string)password,
                [fraD.xraI.qESJ(68898)] = fraD.xraI.qESJ(1678),
                [fraD.xraI.qESJ(68920)] = fraD.xraI.qESJ(1678),
                [fraD.xraI.qESJ(68940)] = DfF.nf1.b2JF
            };
            ((Quaratia.User)quaratiaService).Update(null, null, null, null, null, null, null, Dwz.fwl.PYWy());
            // Update runs with null account values before the request; markAsUserActive calls it
            // with the account values only after success.
            var resultFromGateway = Quaratia.User.ParseLoginResponse(Dwz.fwl.hYWO(((Quaratia.User)quaratiaService).Host + fraD.xraI.qESJ(68980), args, null, null, null));
            var result = new RegistrationResult(resultFromGateway);
            if (result.Success) {
                // Sign-up passes savedCredential and true for onlyIfRememberMe, while LogIn passes
                // the password and false.
                markAsUserActive(quaratiaService, email, savedCredential, resultFromGateway, rememberMe, true);
            }
            return result;
        }
        /// <summary>
        /// Logs the user into their account and starts the session on success.
        /// </summary>
        /// <returns>The result of the login.</returns>
        public static AccountResult LogIn(object quaratiaService, object email, object password, bool rememberMe) {
            ((Quaratia.User)quaratiaService).Update(null, null, null, null, null, null, null, Dwz.fwl.PYWy());
            // On failure the result returns before markAsUserActive, so no session values are
            // stored.
            var resultFromGateway = Quaratia.User.ParseLoginResponse(Quaratia.User.PostLogin(email, password, Dwz.fwl.PYWy(), false, string.Empty));
            AccountResult result = new AccountResult(resultFromGateway);
            if (!result.Success) {
                return result;
            }
            markAsUserActive(quaratiaService, email, password, resultFromGateway, rememberMe, false);
            return result;
        }
        /// <summary>
        /// Stores the session of the signed-in user.
        /// </summary>
        private static void markAsUserActive(object quaratiaService, object email, object credential, object logInResult, bool rememberMe, bool onlyIfRememberMe) {
            var gatewayResult = (Quaratia.User.LoginResult)logInResult;
            ((Quaratia.User)quaratiaService).Update((string)email, dUb.sUV.J2qq(credential), gatewayResult.Token, gatewayResult.UserId, false, string.Empty, null, null);
            // Runs after Update has stored the e-mail, token and user id from the gateway result.
            YOU.PingPayload.SendSignInPing(rememberMe, onlyIfRememberMe);
            arKb.wrKV.ynx5(true, false);
        }
    }
}
