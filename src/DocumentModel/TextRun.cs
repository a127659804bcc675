/*
 * Inline carrying a text string that starts out empty.
 */
namespace DocumentModel
{
    public class TextRun : Inline
    {
        public TextRun()
        {
            text = "";
        }
        public TextRun(string value)
        {
            text = "";
            // Text is assigned as given, so null is stored unchanged.
            Text = value;
        }
        private string text;
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
    }
}
