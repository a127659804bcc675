/*
 * Provides a form field whose editor is a double-height gOz.yOl; that type must implement wCT.FCv
 * for SnA's constructor cast to succeed.
 */
using Mnk;
namespace qnM {
	public class Xns:SnA { 
	internal static Xns s_current;
	public Xns(string name):base(name){
	}
	protected override Qw3.kwG PFNq(){
		gOz.yOl field =new gOz.yOl();
		field.GqXV(Quaratia.Platform.ControlSize.RegularDoubleTall);
		field.bqXv(true);
		field.uqXN(10);
		return field;
	}
	internal static new bool HasNoCurrent()=>s_current==null;
	internal static new Xns GetCurrent()=>s_current;
	}
}
