/*
 * Inline run of text; the parameterless constructor starts with an empty string, and the Text
 * setter stores values as given.
 */
namespace Quaratia.Generators.FormattedDocument
{
    public class TextRun : Inline
    {
        private string text;

        public TextRun()
        {
            text = "";
        }

        public TextRun(string text)
        {
            this.text = "";
            Text = text;
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
