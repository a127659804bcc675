/*
 * Supplies a list field: PFNq builds a wWE.mWT named after the field and wires its change event to
 * pjkl. Gjkf hands a sequence of items to that list. Because the base constructor casts the editor
 * to wCT.FCv, the list must implement it.
 */
using Mnk;
namespace onP {
	public class Ln4:SnA { 
	static Ln4 s_current;
	public Ln4(string name):base(name){
	}
	protected override Qw3.kwG PFNq(){
		wWE.mWT list =new wWE.mWT();
		list.BY5F(Quaratia.Platform.ControlSize.Regular);
		list.zY5h(true);
		list.kY5V(true);
		list.PYL2(new NrVy.prKz(14,0,14,0));
		list.GYyb(Name);
		list.OYyv(true);
		list.xYSv(AnnotationModel.Annotation.DefaultStyle);
		list.SYSM(Quaratia.Platform.ControlContext.AnnEditor);
		list.TYJj(fraD.xraI.qESJ(52644));
		list.XYJg(pjkl);
		return list;
	}
	public void Gjkf(System.Collections.Generic.IEnumerable<string> items)=>((wWE.mWT)Yjk3()).bYyf(items);
	internal static new bool HasNoCurrent()=>s_current==null;
	internal static new Ln4 GetCurrent()=>s_current;
	}
}
