using Quaratia.Client.WindowlessControls;

namespace Quaratia
{
    /// <summary>
    /// A piece of a tree row's text with the style it is drawn in.
    /// </summary>
    public class TreeTextRun
    {
        public string Text { get; }

        public TreeTextRunStyle Style { get; }

        private TreeTextRun(string text, TreeTextRunStyle style)
        {
            Text = text;
            Style = style;
        }

        public static TreeTextRun Create(string text, TreeTextRunStyle style)
        {
            return new TreeTextRun(text, style);
        }
    }
}
