/*
 * Holds a message box's title, message and two button captions. They are set once in the
 * constructor and exposed through read-only properties.
 */
namespace Culture {
	internal class MessageBoxParameters {
		private readonly string _title;
		private readonly string _message;
		private readonly string _okButton;
		private readonly string _cancelButton;
		public string Title { get { return _title; } }
		public string Message { get { return _message; } }
		public string OkButton { get { return _okButton; } }
		public string CancelButton { get { return _cancelButton; } }
		/// <summary>
		/// Both button captions default to empty strings, so callers may pass only a title and a
		/// message.
		/// </summary>
		public MessageBoxParameters(string title, string message, string okButton = "", string cancelButton = "") {
			_title = title;
			_message = message;
			_okButton = okButton;
			_cancelButton = cancelButton;
		}
	}
}
