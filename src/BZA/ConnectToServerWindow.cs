/*
 * A dialog window that holds a connection error, a service URL, an email, a message and a close
 * flag. Setting the error stores whatever ProcessExceptionBeforeUI returns, then reports that
 * exception and ignores any failure from the reporter. When the frame stack sets the window up
 * after an OK result, it calls Submit first. If the result then reads Cancel, it pops a frame. The
 * base setup runs after that in every case.
 */
using Quaratia.Platform;
using G4m;
using h2J;
using h49;
using hVv;
using TdI;
using UVR;
using VxDz;
using VzJ;
using wxDc;
using X5SG;
using Y4O;
using ZWQB;
using System;
using System.Windows.Forms;

namespace BZA
{
    public partial class ConnectToServerWindow : AxFramelessDialogWindow
    {
        #region Variables
        private Exception _error;
        private string _serviceUrl;
        private string _message;
        private bool _closeWindow = false;
        #endregion

        #region Constructors
        public ConnectToServerWindow()
        {
        }

        public ConnectToServerWindow(Exception error)
        {
            // This goes through the private setter, so the error passed in is processed and
            // reported while the window is being constructed.
            Error = error;
        }
        #endregion

        #region Properties
        public Exception Error
        {
            get { return _error; }
            private set
            {
                // The stored exception is the processed value, which need not be the same object
                // that was passed in.
                _error = AxGlobals.UserInterface.ProcessExceptionBeforeUI(value);
                // Any exception from reporting is caught and dropped, so a failing reporter never
                // stops the property set or the constructor.
                try
                {
                    ErrorReporter.ReportError(_error);
                }
                catch (Exception)
                {
                }
            }
        }

        public string ServiceUrl
        {
            get { return _serviceUrl; }
            set { _serviceUrl = value; }
        }

        public string Email { get; set; }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
            }
        }

        public bool CloseWindow
        {
            get { return _closeWindow; }
            set { _closeWindow = value; }
        }

        #endregion

        #region Protected and Private members

        /// <summary>
        /// The result is read again after Submit, so only an OK result that Submit has turned into
        /// Cancel causes the frame to be popped.
        /// </summary>
        public override void SetUpIn(FrameStack stack)
        {
            if (DialogResult == AxDialogResult.OK)
            {
                Submit();
                if (DialogResult == AxDialogResult.Cancel)
                {
                    stack.PopFrame(true);
                }
            }
            // The base setup runs last, after any Submit or pop, whatever the result was.
            base.SetUpIn(stack);
        }
        #endregion
    }
}
