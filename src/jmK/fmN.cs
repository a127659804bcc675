/*
 * Hosts the Qmx editor for an Ohp.dhM action: the constructor sets a localized title through TG68,
 * and HFwl builds a Qmx, binds it to gG6N().fZq() and passes 115.0 to uYL4.
 */
using Quaratia.DocumentModel.Interaction;
using hOX;
using Quaratia.DocumentModel.Expressions;
using irxv;
using FormatPanels;
using DfF;
using fraD;

namespace jmK
{
    public class fmN : GA0.zAm<Ohp.dhM>	
	{
	    private static fmN sentinel;
	    
	  public fmN(mRL.NRt host, Quaratia.DocumentModel.Interaction.IxAction action, iej.eew context)
	    : base(host, action, context)
	    {
	       Lraj.eraw.uYtZJ6();
	       this.TG68(DfF.nf1.i2JE(fraD.xraI.qESJ(182420)));
	    }
		
		
        protected override xAo.HAa<Ohp.dhM> HFwl(iej.eew context)
        {
            Tmn.Qmx editor = new Tmn.Qmx(context);
            // fZq() must return an Ohp.dhM or null; any other type makes the cast throw
            // InvalidCastException.
            editor.YjNI((Ohp.dhM)this.gG6N().fZq());
            editor.uYL4(115.0);
			
			return editor;
        }
      
       internal static bool X4G()
	   {
	       return fmN.sentinel == null;
	   }
	   internal static fmN Y44()
	   {
	       return fmN.sentinel;
	   }					
	}
}
