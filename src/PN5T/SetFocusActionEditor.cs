/*
 * Edits a set-focus action with one checkbox that mirrors the action's SelectTextOnFocus flag and
 * writes each toggle straight back to the action. The checkbox is enabled only when the relevant
 * diagram object is a TextBox or TextArea. At construction that object is the node found from the
 * action's diagram object paths; on each UpdateEditors call it is the current selection.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using GN7z;
using HUwh;
using Jc8D;
using System;

namespace PN5T
{
  public class SetFocusActionEditor : hN7p
  {
    private readonly IUwm selectTextCheckBox;

    public SetFocusActionEditor(SIDp.xID2 owner, IxAction action, qsM.MsA context)
      : base(context, owner, action, null, false)
    {
      this.PNDs = true;
      this.QNDV(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184966)));
      IUwm checkBox = new IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      checkBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185014));
      checkBox.xUw7(true);
      // Set before the change handler is attached, so loading the initial value does not write
      // back to the action.
      checkBox.Selected = ((IxSetFocusOnWidgetAction) this.JNDL).SelectTextOnFocus;
      this.selectTextCheckBox = checkBox;
      this.selectTextCheckBox.uUtw(new EventHandler(this.OnSelectTextChanged));
      this.UpdateSelectTextEnabled(this.fNDg().FindNode(eVaz.mVap.WV7Y<iygO.AygU>(((IxDiagramObjectPathsAction) this.JNDL).DiagramObjectPaths)));
      this.NNDq.vOFS(this.selectTextCheckBox, true);
    }

    protected override void UpdateEditors()
    {
      // The as-cast turns a selection of any other type into null, and a null selection disables
      // the checkbox.
      this.UpdateSelectTextEnabled(this.fNDg().Sus() as kc87);
      base.UpdateEditors();
    }

    private void OnSelectTextChanged(object sender, EventArgs e)
    {
      ((IxSetFocusOnWidgetAction) this.JNDL).SelectTextOnFocus = this.selectTextCheckBox.Selected;
    }

    private void UpdateSelectTextEnabled(kc87 selection)
    {
      if (selection == null)
      {
        this.selectTextCheckBox.nO94(false);
      }
      else
      {
        if (selection.DiagramObject is TextBox || selection.DiagramObject is TextArea)
          this.selectTextCheckBox.nO94(true);
        else
          this.selectTextCheckBox.nO94(false);
      }
    }
  }
}
