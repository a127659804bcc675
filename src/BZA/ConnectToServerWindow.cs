/*
 * Carries the values of a dialog built on O4E: an exception given at construction, a service URL,
 * an email, a message and an include-notes flag. Every property except Error is a plain stored
 * value.
 */
using System;

namespace BZA
{
    public partial class ConnectToServerWindow : h49.O4E
    {
        #region Variables
        private Exception _error;
        private string _serviceUrl;
        private string _message;
        private bool _includeNotes = false;
        #endregion

        #region Constructors
        public ConnectToServerWindow()
        {
        }

        /// <summary>
        /// Error can only be assigned here because its setter is private, so an instance made with
        /// the parameterless constructor keeps a null Error.
        /// </summary>
        public ConnectToServerWindow(Exception error)
        {
            Error = error;
        }
        #endregion

        #region Properties
        public Exception Error
        {
            get { return _error; }
            private set
            {
                // Stores what sClv returns for the value rather than the value itself, so Error
                // may read back a different object from the one passed in.
                _error = AppRuntime.AppHost.Services.sClv(value);
                // Any exception from RTi4 is swallowed, so the constructor cannot fail because of
                // it, and _error is already assigned by then.
                try
                {
                    UVR.EV6.RTi4(_error);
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

        /// <summary>Whether the user's notes go with the report (the dialog's include-notes box).</summary>
        public bool IncludeNotes
        {
            get { return _includeNotes; }
            set { _includeNotes = value; }
        }

        #endregion
    }
}
