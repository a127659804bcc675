/*
 * Hosts an Rpl.vpj editor for a JhT.Ahv action; unlike the Qmx host, HFwl ignores the context and
 * only binds the editor to the cast result of gG6N().fZq().
 */
using Quaratia.DocumentModel.Interaction;
using hOX;
using P57;
using FormatPanels;
using DfF;
using fraD;

namespace npw
{
    public class QpW : GA0.zAm<JhT.Ahv>	
	{
	    private static QpW sentinel;
	  public QpW(mRL.NRt host, Quaratia.DocumentModel.Interaction.IxAction action, iej.eew context)
	    : base(host, action, context)
	    {
	     Lraj.eraw.uYtZJ6();
            this.TG68(DfF.nf1.i2JE(fraD.xraI.qESJ(181782)));
        }

		
        protected override xAo.HAa<JhT.Ahv> HFwl(iej.eew context)
        {
            Rpl.vpj editor = new Rpl.vpj();
            editor.YjNI((JhT.Ahv)this.gG6N().fZq());
            return editor;
        }
      
		internal static bool V4J()
	    {
	        return QpW.sentinel == null;
	    }
	    internal static QpW d46()
	    {
	        return QpW.sentinel;
	    }
				
	}
}
