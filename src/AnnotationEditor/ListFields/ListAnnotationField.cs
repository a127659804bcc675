/*
 * Makes an annotation field whose editor is a combo box. CreateEditor builds and sets up the box,
 * names it after the field and sends its change events to OnEditorChanged. SetItems then fills the
 * box with choices.
 */
using System;
using System.Collections.Generic;

namespace AnnotationEditor.ListFields
{
    public class ListAnnotationField : Fields.AnnotationField
    {
        public ListAnnotationField(string head) : base(head)
        {
        }
        
        protected override XOFN.YOFg CreateEditor()
        {
            Quaratia.Components.ComboBox valueBox = new Quaratia.Components.ComboBox();
            valueBox.DOr8(Quaratia.Platform.ControlSize.Regular);
            valueBox.BOgM(true);
            valueBox.DOgY(true);
            valueBox.KO99(new BAW8.BoundingBox(14.0, 0.0, 14.0, 0.0));
            valueBox.kONd(this.Name);
            valueBox.AutoSizeDropDownWidth = true;
            valueBox.nOrE(mIKp.QIK2.gIlv);
            valueBox.OOrb(Quaratia.Platform.ControlContext.AnnEditor);
            valueBox.GONe(lLQ0.ELQe.ULf1(51864));
            // Edits in the box reach the field through the base class's OnEditorChanged handler.
            valueBox.cONS(new EventHandler(this.OnEditorChanged));
            return valueBox;
        }

        /// <summary>
        /// Assumes GetEditor returns the combo box built by CreateEditor; any other editor type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public void SetItems(IEnumerable<string> items)
        {
            ((Quaratia.Components.ComboBox) this.GetEditor()).PONF(items);
        }
    }
}
