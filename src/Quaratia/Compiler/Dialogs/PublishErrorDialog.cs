/*
 * Shows a fixed error message as a single label inside a stack, placed in a one-cell grid. There
 * is no input, state or event handling, and the label text comes from Strings when InitUI runs.
 */
using Quaratia.Platform;
using DialogBase = global::Quaratia.Platform.UI.Controls.DialogContent;
using LabelControl = global::Quaratia.Platform.UI.Controls.Label;
using FlowPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Compiler.Dialogs
{
    public class PublishErrorDialog : DialogBase
    {
        private LabelControl _labelErrorMessage;
        private GridPanel _mainStack;

        public string Message => Strings.PublishingFailedDialogMessage;

        private void InitUI()
        {
            // A single Fill row and column lets the stack stretch across the whole dialog.
            _mainStack = new GridPanel
            {
                Rows = new[] { GridSizing.GridSize.Fill },
                Columns = new[] { GridSizing.GridSize.Fill }
            };

            var stack = new FlowPanel(true, 0, true, null);

            // The label text is fixed when the label is built, and nothing here changes it
            // afterwards.
            _labelErrorMessage = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {Text = Strings.BindSuiteFailDialogMessage};
            _labelErrorMessage.Alignment(ControlSize.Small);
            stack.AddChild(_labelErrorMessage, true);

            _mainStack.AddChild(stack, true);
            Content = _mainStack;
        }
    }
}
