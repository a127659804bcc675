/*
 * Implements the geometry panel for several selected objects at once. GFNQ fills the X, Y, width
 * and height editors, showing a number only when all objects agree. Edits from those editors are
 * applied to each object through per-item bounds functions, unless HjdM is set. The flag read by
 * lFNf and set by GFN4 is the static Gei.deX.nEI, so all instances share it, and uFNW reads it as
 * well.
 */
using System;
namespace dnb {
	public class jnV:Jny.uxz
	{
		protected override bool lFNf()=>Gei.deX.nEI;
		protected override void GFN4(bool value)=>Gei.deX.nEI=value;
		protected override DrkD.irkI kFN2()=>Wrkl.irkj.mcw1();
	internal static jnV s_current;
	public jnV(iej.eew context,Quaratia.Client.ToolBoxes.Components.GeometryEditorMode mode,string caption="Each Selected Item",Qw3.kwG widget=null):base(context,mode,caption,widget){
	}
	public void Gjkj(Enc.WnL editor,kHp.VHP<FRF.sR1,double> getNumber){
		// Objects[0] must exist, so GFNQ only calls this when F2en(Objects) holds.
		double firstValue=getNumber(Objects[0]);
		// Compares every object after the first with firstValue using a 1E-05 tolerance. If all
		// match, the rounded value is shown; for example, 2.5 rounds away from zero to 3. If any
		// differ, QjUA is called instead.
		if(FHt.jHD.All(FHt.jHD.b2ev(Objects,1),new kHp.VHP<FRF.sR1,bool>(obj=>global::MathUtilities.MathExtensions.IsClose(firstValue,getNumber(obj),1E-05)))){
			editor.xjUk(global::MathUtilities.MathExtensions.Round(firstValue,0,MidpointRounding.AwayFromZero),false);
			return;
		}
		editor.QjUA();
	}
	protected override void GFNQ(){
		if(FHt.jHD.F2en(Objects)){
			Enc.WnL yEditor =Pjdq();
			// Positions are floored and sizes ceiled before comparison. For example, an X of 3.7
			// becomes 3, and a width of 3.2 becomes 4.
			Gjkj(yEditor,new kHp.VHP<FRF.sR1,double>(obj=>global::MathUtilities.MathExtensions.Floor(obj.Y)));
			Enc.WnL xEditor =ejdO();
			Gjkj(xEditor,new kHp.VHP<FRF.sR1,double>(obj=>global::MathUtilities.MathExtensions.Floor(obj.X)));
			Enc.WnL widthEditor =qjdc();
			Gjkj(widthEditor,new kHp.VHP<FRF.sR1,double>(obj=>global::MathUtilities.MathExtensions.Ceiling(obj.Width)));
			Enc.WnL heightEditor =Njde();
			Gjkj(heightEditor,new kHp.VHP<FRF.sR1,double>(obj=>global::MathUtilities.MathExtensions.Ceiling(obj.Height)));
			Ij44();
		}
		base.GFNQ();
	}
	protected override void fFNa(object sender,EventArgs e){
		if(HjdM)
			return;
		tj4k(GetBoundsForX);
	}
	protected override void DFNy(object sender,EventArgs e){
		if(HjdM)
			return;
		tj4k(GetBoundsForY);
	}
	protected override bool uFNW(){
		if(Gei.deX.nEI)
			return true;
		return B76.u7H.yqJD;
	}
	protected override void wFNX(object sender,EventArgs e){
		if(HjdM)
			return;
		Fj4A(GetBoundsForWidth,true,false);
	}
	protected override void QFNH(object sender,EventArgs e){
		if(HjdM)
			return;
		Fj4A(GetBoundsForHeight,false,true);
	}
	DrxM.prxs GetBoundsForX(FRF.sR1 item){
		// Takes X from the X editor and keeps the item's own Y and size. GetBoundsForY mirrors
		// this for Y.
		return new DrxM.prxs(new irxv.srxh(ejdO().Value,item.Location.Y),item.Size);
	}
	DrxM.prxs GetBoundsForY(FRF.sR1 item){
		irxv.srxh location =item.Location;
		return new DrxM.prxs(new irxv.srxh(location.X,Pjdq().Value),item.Size);
	}
	DrxM.prxs GetBoundsForWidth(FRF.sR1 item){
		// The flag passed to dj4s selects width when true and height when false.
		return dj4s(item,true);
	}
	DrxM.prxs GetBoundsForHeight(FRF.sR1 item){
		return dj4s(item,false);
	}
	internal static bool HasNoCurrent()=>s_current==null;
	internal static jnV GetCurrent()=>s_current;
	}
}
