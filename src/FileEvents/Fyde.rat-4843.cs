/*
 * Passes a file name to event handlers and lets them return a cancel flag and a message.
 */
namespace FileEvents {
    public class FileEventArgs : System.EventArgs {
        /// <summary>
        /// Fixed by the constructor, because Filename has no setter.
        /// </summary>
        private readonly string filename;
        private bool cancel;
        private string message;

        public FileEventArgs(string filename) {
            dLvA.DLvO.MTTr();
            // Message starts as an empty string, so it is null only if a handler assigns null.
            this.Message = "";
            this.filename = filename;
        }

        public string Filename {
            get {
                return this.filename;
            }
        }

        public bool Cancel {
            get {
                return this.cancel;
            }

            set {
                this.cancel = value;
            }
        }

        public string Message {
            get {
                return this.message;
            }

            set {
                this.message = value;
            }
        }
    }
}
