/*
 * Hosts a ppO.wp7 editor for an lhV.AhK action, giving it a new default text format on each HFwl
 * call and seeding DefaultFadeAction from the bound object.
 */
using Quaratia.DocumentModel.Interaction;
using ppO;
using hOX;
using FormatPanels;
using DfF;
using fraD;

namespace wmg
{
    internal class fmS : GA0.zAm<lhV.AhK>
	{
	    internal static fmS P4L;
	    
	   public fmS(mRL.NRt host, Quaratia.DocumentModel.Interaction.IxAction action, iej.eew context)
        : base(host, action, context)
        {
	     Lraj.eraw.uYtZJ6();
	     this.TG68(DfF.nf1.i2JE(fraD.xraI.qESJ(182602)));
	    }
		
		protected override xAo.HAa<lhV.AhK> HFwl(iej.eew context)
        {
            // SetTextFormat runs before the editor is built so that GetTextFormat hands wp7 the
            // new default format.
            this.SetTextFormat(FormatPanels.FormatPanel.CreateDefaultTextFormat());
            ppO.wp7 wp71 = new ppO.wp7(context, this.GetTextFormat());
           wp71.YjNI((lhV.AhK) this.gG6N().fZq());
            ppO.wp7 editor = wp71;
            // DefaultFadeAction is set only when BjNc() returns a bound object after YjNI.
            if (editor.BjNc() != null)
              editor.BjNc().njNu().DefaultFadeAction = editor.BjNc().a7E8();
            return editor;
        }
		
        internal static bool t4T()
	    {
	        return fmS.P4L == null;
	    }
	    internal static fmS V4F()
	    {
	        return fmS.P4L;
	    }
	}
}
