/*
 * Plain model for a text prompt, holding the label and the current text that PromptTextDialog
 * reads and updates.
 */
using Quaratia.Platform;

namespace Quaratia.Compiler.Dialogs
{
    public class PromptTextField : BaseStatePane {

        private string _text;

        private string _label;

        public string Text
        {
            get => _text;
            set => _text = value;
        }

        public string Label
        {
            get => _label;
            set => _label = value;
        }
    }
}
