/*
 * Holds the details of an error report: an exception, free-text details, an email, a message and a
 * handled flag. The exception constructor passes the exception through C123.O127().zLp3, keeps
 * that result and logs it with Logger.cVzH. On the CLle override, an OK result triggers Submit.
 * The result is then read again, and if it has become Cancel, e.d158(true) is called before the
 * base handler runs.
 */
using System;
using Quaratia.Platform;
using B12G;
using O155;
using Logging;
using TNOc;

namespace BNME
{
    public partial class ErrorReportDialog : DialogControl
    {
        private Exception error;
        private string details;
        private string email;
        private string message;
        private bool handled;

        public ErrorReportDialog()
        {
        }

        public ErrorReportDialog(Exception exception)
        {
            this.SetError(exception);
        }

        public Exception GetError()
        {
            return this.error;
        }

        private void SetError(Exception exception)
        {
            // GetError returns this transformed value, which need not be the exception passed in.
            this.error = C123.O127().zLp3(exception);
            // Any exception thrown by the logger is caught and dropped, so a logging failure
            // cannot stop the dialog from being constructed.
            try
            {
                global::Logging.Logger.cVzH(this.error);
            }
            catch (Exception)
            {
            }
        }

        public string GetDetails()
        {
            return this.details;
        }

        public void SetDetails(string value)
        {
            this.details = value;
        }

        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                this.email = value;
            }
        }

        public string Message
        {
            get
            {
                return this.message;
            }
            set
            {
                this.message = value;
            }
        }

        public bool IsHandled()
        {
            return this.handled;
        }

        public void SetHandled(bool value)
        {
            this.handled = value;
        }

        public override void CLle(J15P e)
        {
            if (this.GetDialogResult() == AxDialogResult.OK)
            {
                this.Submit();
                // Submit can change the dialog result, so it is read a second time; only a Cancel
                // set during Submit reaches d158(true).
                if (this.GetDialogResult() == AxDialogResult.Cancel)
                {
                    e.d158(true);
                }
            }
            // Runs for every result, after any submit handling.
            base.CLle(e);
        }
    }
}
