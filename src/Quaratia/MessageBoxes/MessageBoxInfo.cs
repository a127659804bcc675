/*
 * Holds the title, message and OK/cancel button texts of a message box as read-only strings set
 * once in the constructor. A static Instance slot sits beside them, with helpers to read it or
 * test it for null.
 */
namespace Quaratia.MessageBoxes
{
    internal class MessageBoxInfo
    {
        private readonly string title;
        private readonly string message;
        private readonly string cancelButton;
        private readonly string okButton;

        /// <summary>
        /// Static and writable within the assembly, and independent of any object built through the
        /// constructor.
        /// </summary>
        internal static MessageBoxInfo Instance;

        public string Title {
            get {
                return title;
            }
        }

        public string Message {
            get {
                return message;
            }
        }

        public string CancelButton {
            get {
                return cancelButton;
            }
        }

        public string OkButton {
            get {
                return okButton;
            }
        }

        /// <summary>
        /// The OK and cancel texts default to empty strings when omitted, and VxDz.txDm.oWct5B()
        /// runs before any field is set. The constructor does not store the new object in Instance.
        /// </summary>
        public MessageBoxInfo(string Title, string Message, string OkButton = "", string CancelButton = "")
        {
            VxDz.txDm.oWct5B();
            this.title = Title;
            this.message = Message;
            this.okButton = OkButton;
            this.cancelButton = CancelButton;
        }

        internal static bool IsInstanceMissing() {
            return MessageBoxInfo.Instance == null;
        }

        internal static MessageBoxInfo GetInstance() {
            return MessageBoxInfo.Instance;
        }
    }
}
