namespace XxC6
{
    /// <summary>
    /// A command that shows a line of text in a toolbar (build A's twin WMP4.gMP5, build B's
    /// BrhE.prhT, the readable Quaratia.Platform.Component.Commands.StaticTextCommand, all made as
    /// ("", 175) with a border for the main window's text box). Its value is always a string.
    /// </summary>
    public class HxCZ : MelsaVan.Commands.Command
    {
        private bool showBorder;

        /// <summary>
        /// The width is not stored, as in the readable twin.
        /// </summary>
        public HxCZ(string text = "", int width = 150)
            : base(Quaratia.Platform.Component.Commands.CommandType.StaticText)
        {
            VxDz.txDm.oWct5B();
            Value = text;
        }

        public override object Value
        {
            set
            {
                // Only strings are accepted, so null throws; an empty string shows no text.
                if (!(value is string))
                {
                    throw new System.InvalidOperationException();
                }
                base.Value = value;
            }
        }

        /// <summary>
        /// Whether a border is drawn around the text.
        /// </summary>
        public bool ShowBorder
        {
            get { return showBorder; }
            set { showBorder = value; }
        }
    }
}
