namespace lr5A
{
    /// <summary>
    /// The outcome of a login or account request. Error is filled only on failure and stays null
    /// when Success is true.
    /// </summary>
    public class Pr5O
    {
        private bool success;

        private string error;

        public Pr5O(Accounts.LoginAccount.LoginResult response)
        {
            dLvA.DLvO.MTTr();
            Success = response.Success;
            if (Success)
            {
                return;
            }
            Error = response.Message;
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
