/*
 * Holds the title, message, placeholder and initial text for a text-input prompt as read-only
 * strings set once in the constructor.
 */
namespace Quaratia.Types
{
    internal class TextUserInputData
    {
        #region Member Variables

        private readonly string _title;
        private readonly string _message;
        private readonly string _placeholderText;
        private readonly string _initialText;

        #endregion

        #region Properties

        public string Title
        {
            get { return _title; }
        }

        public string Message
        {
            get { return _message; }
        }

        public string PlaceholderText
        {
            get { return _placeholderText; }
        }

        public string InitialText
        {
            get { return _initialText; }
        }

        #endregion

        /// <summary>
        /// Placeholder and initial text default to empty strings when omitted, while title and
        /// message are stored exactly as passed, null included.
        /// </summary>
        public TextUserInputData(string title, string message, string placeholderText = "", string initialText = "")
        {
            _title = title;
            _message = message;
            _placeholderText = placeholderText;
            _initialText = initialText;
        }
    }
}
