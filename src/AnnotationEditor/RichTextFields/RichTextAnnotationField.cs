/*
 * Gives rich-text annotation fields a numeric text box as their editor. The box is not limited to
 * integers and has its spin buttons hidden. It is named after the field, and its change events are
 * sent to OnEditorChanged.
 */
using System;
using Quaratia.Platform;

namespace AnnotationEditor.RichTextFields
{
    public class RichTextAnnotationField : PlainTextFields.TextAnnotationField
    {
        public RichTextAnnotationField(string head) : base(head)
        {
        }

        protected override XOFN.YOFg CreateEditor()
        {
            // The box uses the same 14-unit left and right bounding box as the list field's combo
            // box.
            mUmu.NumericTextBox richTextBox = new mUmu.NumericTextBox(true);
            richTextBox.SetIntegersOnly(false);
            richTextBox.VUvY(ControlSize.Regular);
            richTextBox.wUfu(true);
            richTextBox.xUfe(this.Name);
            richTextBox.KO99(new BAW8.BoundingBox(14.0, 0.0, 14.0, 0.0));
            richTextBox.dUvF(0.7);
            richTextBox.SetSpinButtonsHidden(true);
            richTextBox.RUvM(ControlContext.AnnEditor);
            richTextBox.FUv8(new EventHandler(this.OnEditorChanged));
            return richTextBox;
        }
    }
}
