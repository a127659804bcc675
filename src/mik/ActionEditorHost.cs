/*
 * Hosts the editor for a SetItemsPerPageActionModel; MC6H builds a PiF.CiJ for the context and
 * hands it the item selected in uMIE.
 */
namespace mik
{
  public class ActionEditorHost : hGS.LGi<Models.Interactions.Repeaters.SetItemsPerPageActionModel>
  {
    public ActionEditorHost(pJE.tJh host, Quaratia.DocumentModel.Interaction.IxAction action, hdw.Xdn context) : base(host, action, context)
    {
      VxDz.txDm.oWct5B();
      UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(184646)));
    }
    
    protected override jGp.oGD<Models.Interactions.Repeaters.SetItemsPerPageActionModel> MC6H(hdw.Xdn context)
    {
      PiF.CiJ editor = new PiF.CiJ(context);
      
      // The cast through object throws InvalidCastException if the selected item is of another
      // type.
      editor.KtpZ((Models.Interactions.Repeaters.SetItemsPerPageActionModel)(object)uMIE().GetSelectedItem());
      return editor;
    }
  }
}
