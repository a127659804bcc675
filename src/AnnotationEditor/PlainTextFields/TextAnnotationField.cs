/*
 * Provides a plain-text annotation field built on a KUQl.PUQK text box. The box's uUfl and AUfa
 * serve as the editor option, and pUvh is adjusted each time header visibility is recalculated.
 */
using System;
using Quaratia.Platform;

namespace AnnotationEditor.PlainTextFields
{
    public class TextAnnotationField : Fields.AnnotationField
    {
        public TextAnnotationField(string head) : base(head)
        {
        }
        protected override XOFN.YOFg CreateEditor()
        {
            KUQl.PUQK textBox = new KUQl.PUQK();
            textBox.UUfT(true);
            textBox.iUfY(true);
            textBox.wUfu(true);
            textBox.xUfe(this.Name);
            textBox.pUvh(2);
            textBox.RUve(true);
            // Starts from the same default text that the Value setter uses for null.
            textBox.AttributedString = mIKp.QIK2.sIlQ;
            textBox.KO99(new BAW8.BoundingBox(14.0, 0.0, 14.0, 0.0));
            textBox.dUvF(0.7);
            textBox.RUvM(ControlContext.AnnEditor);
            textBox.FUv8(new EventHandler(this.OnEditorChanged));
            return textBox;
        }


        public override bool GetEditorOption()
        {
            return ((KUQl.PUQK)this.GetEditor()).uUfl();
        }
        public override void SetEditorOption(bool value)
        {
            ((KUQl.PUQK)this.GetEditor()).AUfa(value);
        }

        public override void UpdateHeaderVisibility(bool forceShow = false)
        {
            ((KUQl.PUQK)this.GetEditor()).pUvh(X1aG.H1a3.t1aE(this.Value) ? 2 : 1);
            base.UpdateHeaderVisibility(forceShow);
        }
    }
}
