/*
 * Edits a set-panel-state interaction action for a dynamic panel. Initialisation records each
 * panel state's id by its position, and agEo, wgEf and EgEv use that order to offer one flat list
 * of choices: every state name, then Next, Previous, Current and Value. Selecting from the list
 * stores either a state id or a state type. All the other members read or write a single setting
 * through Ggca(), passing OcJ9() first and casting between int and the document's enum types. wgEf
 * and EgEv read stateIdsByIndex, so hLKd must already have run on a DynamicPanel.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Interaction = Quaratia.DocumentModel.Interaction;
using Objects = Quaratia.DocumentModel.Objects;
using Expressions = Quaratia.DocumentModel.Expressions;
namespace wgEd
{
	public class agEt: Rgcl.lgcu<Interaction.IxSetPanelStateAction>
	{
	/// <summary>
	/// Maps positions in PanelDiagrams to the id each diagram returns from EmsJ. It stays null
	/// unless DiagramObject is a DynamicPanel.
	/// </summary>
	private VVJB.cVJj<int, Guid> stateIdsByIndex;

	protected override void hLKd ()
	{
	// With no action, neither the map nor the base initialisation is set up.
	if (Action == null) {
		return;
	}
	if (DiagramObject is Objects.DynamicPanel) {
		// The map is rebuilt on every call, so its indexes follow the current PanelDiagrams order.
		this.stateIdsByIndex = new VVJB.cVJj<int, Guid> ();
		var index = 0;
		foreach (var panelDiagram in (DiagramObject as Objects.DynamicPanel).PanelDiagrams) {
			stateIdsByIndex.Add (index, panelDiagram.EmsJ ());
			index += 1;
		}
	}
	base.hLKd ();
	}

	/// <summary>
	/// The order here must match EgEv and wgEf: state names come first, then the four state types.
	/// The unchecked cast needs DiagramObject to be a DynamicPanel.
	/// </summary>
	public IEnumerable<string> agEo ()
	{
	foreach (var panelDiagram in (DiagramObject as Objects.DynamicPanel).PanelDiagrams) {
		yield return panelDiagram.Name;
	}
	yield return Interaction.SetStateTypeFunctions.z1Al (Interaction.SetStateType.Next);
	yield return Interaction.SetStateTypeFunctions.z1Al (Interaction.SetStateType.Previous);
	yield return Interaction.SetStateTypeFunctions.z1Al (Interaction.SetStateType.Current);
	yield return Interaction.SetStateTypeFunctions.z1Al (Interaction.SetStateType.Value);
	}

	/// <summary>
	/// This reverses EgEv. With 3 states, Next gives 3 and Value gives 6. Any other state type
	/// returns whatever t1A7 reports.
	/// </summary>
	public int wgEf ()
	{
	var count = stateIdsByIndex.Count;
	var stateType = Ggca ().W1Ak (OcJ9 ());
	switch (stateType) {
	case Interaction.SetStateType.Next:
		return count + 0;
	case Interaction.SetStateType.Previous:
		return count + 1;
	case Interaction.SetStateType.Current:
		return count + 2;
	case Interaction.SetStateType.Value:
		return count + 3;
	default:
		return Ggca ().t1A7 (OcJ9 ());
	}
	}

	/// <summary>
	/// With 3 states, indexes 0–2 store that state's id, 3 stores Next, 4 Previous, 5 Current and 6
	/// Value. A negative index or one above 6 changes nothing.
	/// </summary>
	public void EgEv (int index)
	{
	int stateCount = stateIdsByIndex.Count;
	if (index >= 0 && index <= stateCount - 1) {
		Ggca ().R1MA (OcJ9 (), this.stateIdsByIndex [index]);
	} else if (index == stateCount) {
		Ggca ().a1MM (OcJ9 (), Interaction.SetStateType.Next);
	} else if (index == stateCount + 1) {
		Ggca ().a1MM (OcJ9 (), Interaction.SetStateType.Previous);
	} else if (index == stateCount + 2) {
		Ggca ().a1MM (OcJ9 (), Interaction.SetStateType.Current);
	} else if (index == stateCount + 3) {
		Ggca ().a1MM (OcJ9 (), Interaction.SetStateType.Value);
	}
	}

	public string igEe ()
	{
	return Ggca ().F1A6 (OcJ9 ());
	}

	public lyIT.IyIH lgEW ()
	{
	return Ggca ().I1AP (OcJ9 ());
	}

	public void DgEm (string text, lyIT.IyIH style)
	{
	Ggca ().N1Mq (OcJ9 (), text, style);
	}

	public int lgEZ ()
	{
	return (int)Ggca ().t1A4 (OcJ9 ());
	}

	public void IgES (int value)
	{
	// The int is cast to FadeEasingType as it is, so callers must pass values of that enum's
	// members, as lgEZ returns them.
	Ggca ().Q1MF (OcJ9 (), (Expressions.FadeEasingType)value);
	}

	public int PgEK ()
	{
	return (int)Ggca ().t1A8 (OcJ9 ());
	}

	public void GgEl (int value)
	{
	// Same as IgES, but the value is cast to AnimationEasing; PgEK returns it in that form.
	Ggca ().G1Ms (OcJ9 (), (Expressions.AnimationEasing)value);
	}

	public double IgEk ()
	{
	return Ggca ().i1A5 (OcJ9 ());
	}

	public void ygE7 (double value)
	{
	Ggca ().i1ML (OcJ9 (), value);
	}

	public int agEC ()
	{
	return (int)Ggca ().a1A2 (OcJ9 ());
	}

	public void ggER (int value)
	{
	Ggca ().S1MH (OcJ9 (), (Expressions.FadeEasingType)value);
	}

	public int zgEP ()
	{
	return (int)Ggca ().b1Ap (OcJ9 ());
	}

	public void AgE5 (int value)
	{
	Ggca ().I1MT (OcJ9 (), (Expressions.AnimationEasing)value);
	}

	public double jgE8 ()
	{
	return Ggca ().q1AJ (OcJ9 ());
	}

	public void mgEJ (double value)
	{
	Ggca ().A1M9 (OcJ9 (), value);
	}

	public bool rgEp ()
	{
	return Ggca ().j1Az (OcJ9 ());
	}

	public void cgEz (bool value)
	{
	Ggca ().G1Mj (OcJ9 (), value);
	}

	public bool Repeat {
	get {
		return Ggca ().x1Mx (OcJ9 ());
	}
	set {
		Ggca ().B1Mb (OcJ9 (), value);
	}
	}

	public double QgwN ()
	{
	return Ggca ().j1Mr (OcJ9 ());
	}

	public void ugwc (double value)
	{
	Ggca ().P1Mi (OcJ9 (), value);
	}

	public bool sgwI ()
	{
	return Ggca ().x1Mg (OcJ9 ());
	}

	public void Egwy (bool value)
	{
	Ggca ().N1MB (OcJ9 (), value);
	}

	public bool SgwU ()
	{
	return Ggca ().o1MN (OcJ9 ());
	}

	public void XgwO (bool value)
	{
	Ggca ().A1MY (OcJ9 (), value);
	}

	public bool ugwM ()
	{
	return Ggca ().S1Mc (OcJ9 ());
	}

	public void ygwq (bool value)
	{
	Ggca ().f1M3 (OcJ9 (), value);
	}

	public int MgwF ()
	{
	return (int)Ggca ().i1MV (OcJ9 ());
	}

	public void zgws (int value)
	{
	// The value is cast to AnimationEasing here too, matching what MgwF returns.
	Ggca ().i1MG (OcJ9 (), (Expressions.AnimationEasing)value);
	}

	public double AgwH ()
	{
	return Ggca ().o1MI (OcJ9 ());
	}

	public void kgwT (double value)
	{
	Ggca ().R1ME (OcJ9 (), value);
	}

	public bool Vertical {
	get {
		return Ggca ().b1My (OcJ9 ());
	}
	set {
		Ggca ().Y1Mw (OcJ9 (), value);
	}
	}

	public Interaction.CompressDistance fgwB ()
	{
	return Ggca ().U1M1 (OcJ9 ());
	}

	public void EgwY (Interaction.CompressDistance value)
	{
	Ggca ().d1Mt (OcJ9 (), value);
	}

	public void kgEh (string text, lyIT.IyIH style)
	{
	Ggca ().O1Md (OcJ9 (), text, style);
	}

	public lyIT.IyIH hgwG ()
	{
	return Ggca ().J1MU (OcJ9 ());
	}

	public string ogww ()
	{
	return Ggca ().j1MO (OcJ9 ());
	}

	public agEt ()
	{
	dLvA.DLvO.MTTr ();
	}

	}

}
