namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Contains text bullet points.
    /// </summary>
    public class TextListInfo
    {
        /// <summary>
        /// How far to indent the text.
        /// </summary>
        private int _IndentLevel;

        /// <summary>
        /// The character that defines the list bullet point.
        /// </summary>
        private string _ListChar;

        /// <summary>
        /// List type number or bullet.
        /// </summary>
        private TextListType _ListType;

        /// <summary>
        /// Gets or sets how far to indent the text.
        /// </summary>
        public int IndentLevel
        {
            // The indent level is not checked, so a negative level is accepted and stored.
            get { return _IndentLevel; }
            set { _IndentLevel = value; }
        }

        /// <summary>
        /// Gets or sets the character that defines the list bullet point.
        /// </summary>
        public string ListChar
        {
            // The bullet is stored as a string, so it may be empty or hold more than one
            // character.
            get { return _ListChar; }
            set { _ListChar = value; }
        }

        /// <summary>
        /// Gets or sets the list type number or bullet.
        /// </summary>
        public TextListType ListType
        {
            // ListType defaults to the first member of TextListType until it is set.
            get { return _ListType; }
            set { _ListType = value; }
        }
    }
}
