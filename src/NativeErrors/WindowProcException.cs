/*
 * Wraps an exception raised while a SubclassedWindow handles a message. It keeps the window the
 * exception came from and a Handled flag that event listeners set to stop further reporting. Both
 * shorter constructors chain into the three-argument one, so Handled always starts false, and
 * window and message default to null.
 */
using System;
using NativeWindows;

namespace NativeErrors
{
    public class WindowProcException : Exception
    {
        private bool handled;

        private SubclassedWindow window;

        public WindowProcException(Exception innerException)
            : this(innerException, null)
        {
        }

        public WindowProcException(Exception innerException, SubclassedWindow window)
            : this(innerException, window, null)
        {
        }

        public WindowProcException(Exception innerException, SubclassedWindow window, string message)
            : base(message, innerException)
        {
            Window = window;
            Handled = false;
        }

        public bool Handled
        {
            get
            {
                return handled;
            }
            set
            {
                handled = value;
            }
        }

        public SubclassedWindow Window
        {
            get
            {
                return window;
            }
            set
            {
                window = value;
            }
        }

        /// <summary>
        /// With no argument this marks the error handled; passing false clears the flag again.
        /// </summary>
        public void SetHandled(bool value = true)
        {
            Handled = value;
        }
    }
}
