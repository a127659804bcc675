/*
 * Inline node carrying a Text string that starts empty; the value constructor goes through the
 * Text setter, which stores any value, including null, unchanged.
 */
namespace DocumentModel
{
    public class TextRun : InlineElement
    {
        private string text;
        
        public TextRun()
        {
            text = "";
        }
        
        public TextRun(string value)
        {
            text = "";
            Text = value;
        }
        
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
