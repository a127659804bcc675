/*
 * Connects a control to a DrkD.irkI model: each model change pushes echZ into VYLW, and JFvA sets
 * the model's Info.Value to true before the base handling runs.
 */
using System;
namespace Xng {
	public class jnS:sWC.MWO { 
		DrkD.irkI model;
		DrkD.irkI GetModel()=>model;
		void SetModel(DrkD.irkI value)=>model=value;
	internal static jnS s_current;
	public jnS(DrkD.irkI model){
		SetModel(model);
		// The subscription is made in the constructor, so updates start as soon as the object
		// exists.
		GetModel().qchH(OnModelChanged);
	}
	void OnModelChanged(object sender,EventArgs e){
		VYLW(GetModel().echZ());
	}
	protected override void JFvA(P57.H55 args){
		GetModel().Info.Value=true;
		base.JFvA(args);
	}
	internal static bool HasNoCurrent()=>s_current==null;
	internal static jnS GetCurrent()=>s_current;
	}
}
