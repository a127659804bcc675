/*
 * Supplies a numeric field by keeping Nnh's behaviour while PFNq returns a NumericSpinBox that
 * accepts non-integers and hides its spinner. The inherited EFNt, NFNG and CFNz cast the editor to
 * nCs.HCP, so those calls succeed only if NumericSpinBox is one.
 */
using Unv;
namespace vnE {
	public class XnT:Nnh { 
	internal static new XnT s_current;
	public XnT(string name):base(name){
	}
	protected override Qw3.kwG PFNq(){
		Quaratia.NumericSpinBox textBox =new Quaratia.NumericSpinBox(true);
		textBox.SetIntegerOnly(false);
		textBox.Xq8y(Quaratia.Platform.ControlSize.Regular);
		textBox.AqCP(true);
		textBox.nqCh(Name);
		textBox.PYL2(new NrVy.prKz(14,0,14,0));
		textBox.Iq81(0.7);
		textBox.SetHideSpinner(true);
		textBox.gq8I(Quaratia.Platform.ControlContext.AnnEditor);
		textBox.uq8N(pjkl);
		return textBox;
	}
	internal static new bool HasNoCurrent()=>s_current==null;
	internal static new XnT GetCurrent()=>s_current;
	}
}
