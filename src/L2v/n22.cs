using System;

namespace L2v
{
    /// <summary>
    /// The arguments of the desktop client's window notification (build C): how the receivers handle
    /// it.
    /// </summary>
    public class n22 : EventArgs
    {
        public enum HandlingType
        {
            None,
            SkipControlledEditor
        }

        private readonly HandlingType handling;

        public n22(HandlingType handling)
        {
            this.handling = handling;
        }

        /// <summary>
        /// True unless the notification asks to skip the controlled editor, which then is refreshed
        /// only by receivers that do not skip it.
        /// </summary>
        public bool Jvg4()
        {
            return handling != HandlingType.SkipControlledEditor;
        }
    }
}
