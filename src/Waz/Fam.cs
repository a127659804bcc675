/*
 * Sends sign-up and login requests to a remote server and turns the replies into result objects.
 * ApiPostRegister posts an email to Host and maps the reply's success flag, message or error code
 * into an OperationResult. ApiRegisterOrUpdateTeamProject and ApiRegister first call evKP on the
 * server object with only the request token, then send their request. When the request succeeds,
 * both go through OnApiRegisterSuccess, which stores the credentials on the server object and then
 * sends a sign-in ping.
 */
using System;
using Quaratia.International;
using StringUtil = global::MelsaVan.StringExtensions;

namespace Waz
{
    public abstract class Fam
    {
        public static Results.OperationResult ApiPostRegister(object Email, object Host)
        {
            sPO.LPv<string, string> parameters;
            sPO.LPv<string, object> Res;
            string Msg;
            object ErrorCode;
            // An empty email fails at once with AccountNotFound, and no request is sent.
            if (StringUtil.IsNullOrEmpty(Email))
            {
                return new Results.OperationResult(false, Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(ValderoErrorType.AccountNotFound, "", ""));
            }

            parameters = new sPO.LPv<string, string>();
            parameters[StringTable.Get(69118)] = (string)Email;
            Res = Ewx.Rws.PostForm(string.Concat((string)Host, StringTable.Get(69132)), parameters, null, null, null);
            // A null reply from PostForm is reported as ServerNoResponse rather than as a parse
            // failure.
            if (Res == null)
            {
                return new Results.OperationResult(false, Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(ValderoErrorType.ServerNoResponse, "", ""));
            }
            // The success entry is cast straight to bool, so every reply that gets this far must
            // carry it.
            if ((bool)Res[StringTable.Get(69180)])
            {
                return new Results.OperationResult(true, APIResourceManager.EmptyMessage);
            }

            Msg = (string)Res[StringTable.Get(69198)];
            // When the first message key holds nothing, a second key is read as the fallback text.
            if (StringUtil.IsNullOrEmpty(Msg))
            {
                Msg = (string)Res[StringTable.Get(69216)];
            }
            ErrorCode = Res[StringTable.Get(69244)];
            // A present error code is cast to ValderoErrorType and formatted together with Msg,
            // while a null code leaves Msg as the only failure text.
            return new Results.OperationResult(false, ErrorCode != null ? Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage((ValderoErrorType)ErrorCode, Msg, "") : Msg);
        }

        public static RegisterResult ApiRegisterOrUpdateTeamProject(object Server, object Email, object Password, object StoredPassword, bool IsForgotPassword)
        {
            sPO.LPv<string, string> parameters;
            ValderoServer.ApiResponse Res;
            RegisterResult result;

            parameters = new sPO.LPv<string, string>();
            parameters[StringTable.Get(69118)] = (string)Email;
            parameters[StringTable.Get(69266)] = (string)Password;
            parameters[StringTable.Get(69286)] = StringTable.Get(1678);
            parameters[StringTable.Get(69308)] = StringTable.Get(1678);
            parameters[StringTable.Get(69328)] = hVv.VV2.iT1E;

            ((Hvl.kvr)Server).evKP(null, null, null, new Guid?(), new bool?(), null, null, Ewx.Rws.RpToken);
            Res = ValderoServer.ParseResponse(Ewx.Rws.PostForm(string.Concat(((Hvl.kvr)Server).Host, StringTable.Get(69368)), parameters, null, null, null));

            result = new RegisterResult(Res);
            if (result.Success)
            {
                // StoredPassword, not the Password that was sent, is what gets saved, and
                // IsRegistration is passed as true.
                OnApiRegisterSuccess(Server, Email, StoredPassword, Res, IsForgotPassword, true);
            }
            return result;
        }

        #region ApiRegister

        public static LoginResult ApiRegister(object Server, object Email, object Password, bool IsForgotPassword)
        {
            ValderoServer.ApiResponse value;
            LoginResult result;

            ((Hvl.kvr)Server).evKP(null, null, null, new Guid?(), new bool?(), null, null, Ewx.Rws.RpToken);
            value = ValderoServer.ParseResponse(ValderoServer.LoginRequest(Email, Password, Ewx.Rws.RpToken, false, string.Empty));

            result = new LoginResult(value);
            if (result.Success)
            {
                // Here the same password used for login is saved, and IsRegistration is false.
                OnApiRegisterSuccess(Server, Email, Password, value, IsForgotPassword, false);
            }
            return result;
        }

        #endregion ApiRegister

        #region RegisterTeamProject

        /// <summary>
        /// Response must be a ValderoServer.ApiResponse because it is cast to one, and its Token
        /// and UserId are saved through evKP together with the email and the encrypted password.
        /// </summary>
        private static void OnApiRegisterSuccess(object Server, object Email, object Password, object Response, bool IsForgotPassword, bool IsRegistration)
        {
            ((Hvl.kvr)Server).evKP((string)Email, global::MelsaVan.Crypto.StringEncryption.Encrypt(Password), ((ValderoServer.ApiResponse)Response).Token, new Guid?(((ValderoServer.ApiResponse)Response).UserId), new bool?(false), string.Empty, null, null);
            // The ping runs only after the credentials have been stored on the server object.
            ft5.PingInfo.SendSignInPing(IsForgotPassword, IsRegistration);
            dxAu.IxAq.JmCt(true, false);
        }

        #endregion RegisterTeamProject
    }
}
