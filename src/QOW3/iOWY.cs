/*
 * Keeps an ordered list of variable objects and looks them up by exact name. Names from the
 * built-in list or the reserved list that match no stored variable produce a temporary variable
 * that is never added. GOWG passes notifications to every variable, gated by a nesting counter.
 * TLCO writes the list into the store as object references under one key, and sLCA reads them back
 * in the same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Runtime;
using System.Xml.Serialization;
using Newtonsoft.Json;


namespace QOW3 {
	public class iOWY: wORE.RORG, wqp6.OqpR {
		public static readonly List<string> jOWu
			= new List<string>() {                         
				"$VariableValue",
				"$QueryStringValue",
				"$DateTime",
				"$SystemVariable",
				"$DynamicPanelState",
				"$FocusedWidgetPath",
				"$WidgetRowData",
				"$WidgetColData",
				"$ItemRowData",
				"$ItemColData",
				"$RepeaterData",
				"$RepeaterRowIndex",
				"$RepeaterDataSetName",
				"$RepeaterItemIndex",
				"$RepeaterColumns",
				"$RepeaterRows",
			};
		private static readonly List<string> reservedNames
			= new List<string>() {
				lLQ0.ELQe.ULf1(416194),
				lLQ0.ELQe.ULf1(336170),
				lLQ0.ELQe.ULf1(416204),
				lLQ0.ELQe.ULf1(416226),
				lLQ0.ELQe.ULf1(416248),
				lLQ0.ELQe.ULf1(336184),
				lLQ0.ELQe.ULf1(416260),
				lLQ0.ELQe.ULf1(416274),
				lLQ0.ELQe.ULf1(416292),
				lLQ0.ELQe.ULf1(416310),
				lLQ0.ELQe.ULf1(416326),
				lLQ0.ELQe.ULf1(416346),
				lLQ0.ELQe.ULf1(416374),
				lLQ0.ELQe.ULf1(416402),
				lLQ0.ELQe.ULf1(416420),
				lLQ0.ELQe.ULf1(416438),
				lLQ0.ELQe.ULf1(416458),
				lLQ0.ELQe.ULf1(416482),
			};
		/// <summary>
		/// Counts Enable or Override notifications not yet matched by a Disable; notifications
		/// reach the variables only while this is zero, unless they carry Reset.
		/// </summary>
		private int disableDepth=0;
		private List<NOWU.GOW1> variables;
		/// <summary>
		/// Union drops any name that appears in both lists.
		/// </summary>
		public static IEnumerable<string> BOWv(){ return jOWu.Union(reservedNames); }
		public iOWY(uODH.DOD9 
				owner):base(owner){
			variables=new List<NOWU.GOW1>();
		}
		public iOWY(cOam.GOad 
				owner,System.Guid id):base(owner,id){
			variables=new List<NOWU.GOW1>();
		}
		public IEnumerable<NOWU.GOW1> mOWe(){ return variables; }
		/// <summary>
		/// Copies the items into a new list, so later changes to the source sequence don't affect
		/// this list.
		/// </summary>
		public void zOW0(IEnumerable<NOWU.GOW1> 
				items){ variables=items.ToList(); }
		public IEnumerable<string> COWX(){
			var names=new string[variables.Count];
			for(Int32 index=0;index<names.Length;
				index++)names[index]=variables[index].Name;
			return names;
		}
		/// <summary>
		/// Disable is applied before the check and Enable/Override after it. For example, starting
		/// at depth 0, an Enable is delivered and raises the depth to 1, a plain notification is
		/// then skipped, and a Disable drops the depth back to 0 and is delivered.
		/// </summary>
		public void GOWG(KVZ4.bVZ5 notification) {
			if(notification.Disable==true){
				disableDepth=Math.Max(disableDepth-1,0);
			}
			if(disableDepth==0||notification.Reset==true){
				foreach(var variable in mOWe())
					variable.NOWA(notification);
			}
			if(true==notification.Override||true==notification.Enable) disableDepth++;}
		/// <summary>
		/// Two nulls are equal, and one null is unequal. Otherwise both are cast to GOW1 and
		/// compared by Name and yOW9().
		/// </summary>
		public static new Boolean zOWE(
				Object first,Object second) {
			if(first==null)if(second==null) return true; else return false;
			if(first!=null)if(second==null) return false; 
			return ((NOWU.GOW1)first).Name
				==((NOWU.GOW1)second).Name
				&&((NOWU.GOW1)first).yOW9()
				==((NOWU.GOW1)second).yOW9();
		}
		public UqpC.AqpD 
			GetVarByName(String name){ return GOWw(name); }
		/// <summary>
		/// A stored variable wins by exact ordinal name. Failing that, unless existingOnly is set,
		/// a case-insensitive match on a built-in or reserved name such as "$datetime" returns a
		/// new unowned variable that is not stored.
		/// </summary>
		public NOWU.GOW1 GOWw(
				string name,Boolean existingOnly=false) {
			foreach(var match in variables.Where(variable => variable.Name.Equals(name,
				StringComparison.Ordinal))){
				return match;
			}
			if(false==existingOnly){
				if(eVaz.mVap.AV7e(BOWv(),variable => variable.Equals(name,
					StringComparison.OrdinalIgnoreCase))==true){
					return	new NOWU.GOW1(null,name,"");
				}//New Variable Made
			}
			return null;
		}
		public NOWU.GOW1 sOWt(System.Guid id){
			return variables.FirstOrDefault
				(variable=>variable.bLCT().Equals(id));
		}
		public NOWU.GOW1 VOWd(
				string name,string value=""){
			// Built-in names come back as the temporary instance, so they are never added here.
			var variable=GOWw(name);
			if(variable==null){//Add to project
				variable=new NOWU.GOW1(FORD(),name,value);
				variables.Add(variable);
			}
			return variable;
		}
		public void AOWm(NOWU.GOW1 variable){
			variables.Remove(variable);
		}
		/// <summary>
		/// Does nothing when the target index falls outside the list or the offset is zero. For
		/// example, in a list of three, the item at index 2 with offset 1 stays put, and the item
		/// at index 1 with offset -1 moves to index 0.
		/// </summary>
		public void qOWh(NOWU.GOW1 variable,Int32 offset){
			var index=variables.IndexOf(variable);
			if(offset<0){if(index+offset<0) return;
			}else{if(offset==0||index+offset>=variables.Count) return;}
			variables.Remove(variable);
			variables.Insert(index+offset,variable);
		}
		public override string TypeName { get { return lLQ0.ELQe.ULf1(304926); } }
		public IEnumerable<string> jOWo(
				IEnumerable<string> names)
		{ return names.Where(IsUndefined); }
		private Boolean IsUndefined(string name){
			return null==GOWw(name);
		}
		public void kOWQ(
				IEnumerable<string> names,
				iOWY source){
			foreach(var name in names){
				var original=source.GOWw(name);	
				// Missing variables are created with the source's value, and the value is then set
				// on existing and new ones alike.
				VOWd(name,original.yOW9()).kOWH(original.yOW9());
			}
		}
		public override void TLCO() {
			var store=qOR6();
			var list=new ValueModel.ValueList();
			store.COZ3(lLQ0.ELQe.ULf1(416122),list);
			// The list is attached to the store before it is filled, and appending keeps the list
			// order.
			foreach(var variable in variables) list.Append(new QOuy.InternalObjectReference(variable));
		}
		public override void sLCA() {
			foreach(zOuB.ObjectReference item in
				(ValueModel.ValueList)qOR6().rOZE(lLQ0.ELQe.ULf1(416122))){
				// Appends to the current variables without clearing them first.
				variables.Add((NOWU.GOW1)item.GetBlob());
			}
		}
	}
}
