/*
 * Talks to a cloud account service through form posts, both to check whether an email is available
 * and to log in with either a password or a hashed key. Each login method first updates the
 * account with CloudServiceHttp.Server. It then posts the credentials, parses the reply into a
 * LoginAccount.LoginResult and wraps that in a result object. Only a successful result leads to
 * SaveLogin, which stores the email, the transformed password, the token and the user id on the
 * account.
 */
namespace Accounts
{
    public abstract class AccountService
    {
        public static Results.OperationResult CheckEmail(object email, object host)
        {
            VVJB.cVJj<string, string> parameters;

            object code;
            string message;
            // A null or empty email fails at once with the AccountNotFound message, and no request
            // is sent.
            if (EVXj.StringExtensions.IsNullOrEmpty(email))
            {
                return new Results.OperationResult(false, SIc5.eIcP.AIc8(Quaratia.International.ValderoErrorType.AccountNotFound, "", ""));
            }
            parameters = new VVJB.cVJj<string, string>();
            parameters["email"] = (string)email;
            var response = Sitemap.CloudServices.CloudServiceHttp.PostForm((string)host + "/accounts/check-email-available", parameters, null, null, null) as VVJB.cVJj<string, object>;
            // A reply that is missing, or that is not a string-to-object map, counts as no
            // response from the server.
            if (response == null)
            {
                return new Results.OperationResult(false, SIc5.eIcP.AIc8(Quaratia.International.ValderoErrorType.ServerNoResponse, "", ""));
            }

            if ((bool)response["success"])
            {
                return new Results.OperationResult(true, SIc5.eIcP.AIVT);
            }

            // On failure the message is read from one key first and falls back to the "message"
            // entry when that is empty.
            message = (string)response[lLQ0.ELQe.ULf1(68114)];
            if (EVXj.StringExtensions.IsNullOrEmpty(message))
            {
                message = (string)response["message"];
            }
            code = response["code"];
            bool success = false;
            string resultMessage;

            // When the reply carries a code, it is cast to the error type and the server message
            // is passed along to build the text; otherwise the server message is used as is. The
            // result is a failure in both cases.
            if (code != null)
            {
                resultMessage = SIc5.eIcP.AIc8((Quaratia.International.ValderoErrorType)code, message, "");
            }
            else
            {
                resultMessage = message;
            }
            return new Results.OperationResult(success, resultMessage);
        }

        public static LoginResults.LoginResult LogInWithHashedKey(object account, object email, object hashedKey, object password, bool remember)
        {
            VVJB.cVJj<string, string> parameters = null;
            Accounts.LoginAccount.LoginResult response = null;

            ((Accounts.LoginAccount)account).Update(null, null, null, null, null, null, null, Sitemap.CloudServices.CloudServiceHttp.Server);

            // These are built after the account update above, so Host is read from the updated
            // account when the login address is formed.
            parameters = new VVJB.cVJj<string, string>();
            parameters["email"] = (string)email;
            parameters["hashed_user_key"] = (string)hashedKey;
            parameters["grant_type"] = "password";
            parameters["client_id"] = "password";
            parameters["application"] = AIVB.sIVi.IIVW;

            response = Accounts.LoginAccount.ParseLoginResult(Sitemap.CloudServices.CloudServiceHttp.PostForm(((Accounts.LoginAccount)account).Host + "/authentication/login", parameters, null, null, null));
            LoginResults.LoginResult result = new LoginResults.LoginResult(response);

            // Only a successful login is saved, and the true flag records that the hashed key was
            // used.
            if (result.Success)
            {
                SaveLogin(account, email, password, response, remember, true);
            }

            return result;

        }

        public static lr5A.Pr5O LogIn(object account, object email, object password, bool remember)
        {
            ((Accounts.LoginAccount)account).Update(null, null, null, null, null, null, null, Sitemap.CloudServices.CloudServiceHttp.Server);

            // Unlike the hashed-key path, the request goes through PostTokenRequest to
            // CloudServiceHttp.Server directly. The reply is wrapped in the base result type,
            // which has no email or password error flags.
            Accounts.LoginAccount.LoginResult response = Accounts.LoginAccount.ParseLoginResult(Accounts.LoginAccount.PostTokenRequest(email, password, Sitemap.CloudServices.CloudServiceHttp.Server, false, string.Empty));

            lr5A.Pr5O result = new lr5A.Pr5O(response);

            if (result.Success)
            {
                SaveLogin(account, email, password, response, remember, false);
            }

            return result;
        }

        private static void SaveLogin(object account, object email, object password, object response, bool remember, bool usedHashedKey)
        {
            // AATQ.QATo.MATS runs before the account is updated, and the password is passed
            // through HVW7.qVWk.yVWC before it is stored. The usedHashedKey flag is handed to
            // yUjb.JUjj.UUjE only after the update.
            AATQ.QATo.MATS(true, false);
            ((Accounts.LoginAccount)account).Update((string)email, HVW7.qVWk.yVWC(password), ((Accounts.LoginAccount.LoginResult)response).Token, ((Accounts.LoginAccount.LoginResult)response).UserId, false, string.Empty, null, null);

            yUjb.JUjj.UUjE(usedHashedKey);
        }
    }
}
