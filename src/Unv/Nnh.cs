/*
 * Supplies a text-box field: PFNq builds an nCs.HCP seeded with the empty annotation and wires its
 * change event to pjkl. EFNt and NFNG forward to the box. CFNz passes 2 to pq8x when the value is
 * blank and 1 otherwise, then applies the base label visibility.
 */
using Mnk;
namespace Unv {
	public class Nnh:SnA { 
	internal static Nnh s_current;
	public override bool EFNt()=>((nCs.HCP)Yjk3()).sqCw();
	public override void NFNG(bool value)=>((nCs.HCP)Yjk3()).KqCM(value);
	public Nnh(string name):base(name){
	}
	protected override Qw3.kwG PFNq(){
		nCs.HCP textBox =new nCs.HCP();
		textBox.dqCi(true);
		textBox.SqCy(true);
		textBox.AqCP(true);
		textBox.nqCh(Name);
		textBox.pq8x(2);
		textBox.cq8h(true);
		textBox.AttributedString=AnnotationModel.Annotation.EmptyValue;
		textBox.PYL2(new NrVy.prKz(14,0,14,0));
		textBox.Iq81(0.7);
		textBox.gq8I(Quaratia.Platform.ControlContext.AnnEditor);
		textBox.uq8N(pjkl);
		return textBox;
	}
	public override void CFNz(bool force=false){
		((nCs.HCP)Yjk3()).pq8x(aFR.InlineExtensions.IsBlank(Value)?2:1);
		base.CFNz(force);
	}
	internal static new bool HasNoCurrent()=>s_current==null;
	internal static new Nnh GetCurrent()=>s_current;
	}
}
