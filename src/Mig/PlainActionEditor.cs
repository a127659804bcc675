/*
 * Forwards host, action and context to its base, then passes a looked-up string to UMIZ.
 */
namespace Mig
{
  public class PlainActionEditor : YMd.CMx
  {
    public PlainActionEditor(pJE.tJh host, Quaratia.DocumentModel.Interaction.IxAction action, hdw.Xdn context) : base(context, host, action, null)
    {
      VxDz.txDm.oWct5B();
      UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(184408)));
    }
  }
}
