/*
 * Inspector text box that keeps a widget's info value and a visual input element in step both
 * ways. Value changes push the text into the element along with the widget's format. Typed text is
 * written back only when it is one of the element's allowed values or parses as a number once a
 * string-table entry is stripped. Any other text reverts to the stored value. Committing or
 * pressing Enter releases focus and hands it to the canvas through the client's controller.
 */
using System;
using Quaratia.Constants;

namespace Quaratia
{
    public class WidgetStyleInspectorTextBoxWithUpdateMarker : InspectorControl
    {
        private EditorClient client;
        private readonly IWidget widget;
        private readonly VisualInputElement visualElement;

        private EditorClient Client
        {
            get => this.client;
            set => this.client = value;
        }

        private IWidget Widget => this.widget;

        private VisualInputElement VisualElement => this.visualElement;

        private void WidgetEnabledChanged(object sender, EventArgs args)
        {
            SetEnabled(((IWidget)sender).IsEnabled());
        }

        private void InfoValueChanged(object sender, EventArgs args)
        {
            // A null value is shown as an empty string.
            string text = this.Widget.Info.Value?.ToString() ?? string.Empty;
            // Equal text leaves the element alone, so neither its format nor its text is reset.
            if (text.Equals(this.VisualElement.Text))
            {
                return;
            }

            var styles = (IWidgetStyles)this.Widget.Info;
            this.VisualElement.SetFormat(styles.GetFormat());
            this.VisualElement.Text = text;
        }

        private void VisualElementCommitted(object sender, CommitEventArgs args)
        {
            ((VisualInputElement)sender).ReleaseFocus();
            this.Client.Controller.FocusCanvas();
            args.SetHandled(true);
        }

        private void VisualElementKeyDown(object sender, InputKeyEventArgs args)
        {
            // Only Enter is handled; every other key passes through unhandled.
            if (args.GetKey() != AxKeys.Enter)
            {
                return;
            }

            ((VisualInputElement)sender).ReleaseFocus();
            this.Client.Controller.FocusCanvas();
            args.SetHandled(true);
        }

        private void TextChanged(object sender, EventArgs args)
        {
            // The raw text is stored, not the parsed double, so "12" is saved as the string "12".
            if (CollectionUtil.Contains<string>(this.VisualElement.GetAllowedValues(), this.VisualElement.Text)
                || double.TryParse(this.VisualElement.Text.Replace(StringTable.Get(19288), ""), out _))
            {
                this.Widget.Info.Value = this.VisualElement.Text;
                return;
            }

            // Rejected text is replaced by the current stored value.
            this.VisualElement.Text = this.Widget.Info.Value?.ToString() ?? string.Empty;
        }

        public override void Dispose()
        {
            base.Dispose();
            this.Client = null;
        }
    }
}
