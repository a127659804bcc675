/*
 * Edits the options of a focus-on-widget action by adding a checkbox that reads and writes the
 * action's SelectTextOnFocus flag. The checkbox is enabled only when the targeted diagram object
 * is a TextBox or TextArea. The constructor works this out from the action's diagram object paths,
 * and UpdateEditors works it out again from the current selection.
 */
using PyS;
namespace PyS {
    public class XyM:ibo.GbY {
        private readonly Htz.utm selectTextCheckBox;
        public XyM ( pJE.tJh host, Quaratia.DocumentModel.Interaction.IxAction action, hdw.Xdn context ):base ( context,host,action,null,false ){
VxDz.txDm.oWct5B (  );
AMIV=true;
UMIZ ( hVv.VV2.DT1g ( wxDc.FxDB.bJku ( 180858 ) ) );
Htz.utm e;
e=new Htz.utm ( "" , Quaratia.Platform.ControlSize.Regular , true , false , false , true );
e.Text=hVv.VV2.DT1g ( wxDc.FxDB.bJku ( 180906 ) );
e.bvYI ( true );
// The cast through object throws InvalidCastException if PMIH does not implement
// IxSetFocusOnWidgetAction.
e.Selected = ((Quaratia.DocumentModel.Interaction.IxSetFocusOnWidgetAction)(object)PMIH).SelectTextOnFocus;
selectTextCheckBox=e;
selectTextCheckBox.Av6m ( new System.EventHandler( OnSelectTextCheckedChanged ) );
// Sets the initial enabled state before the checkbox is added to the layout.
UpdateSelectTextEnabled ( uMIE (  ).lyZx ( Wgh.zgc.RTqu < CF6.oFZ > ( ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)(object)PMIH).DiagramObjectPaths ) ) );
HMI9.AddControl ( selectTextCheckBox,true );
return ;
}
protected override void UpdateEditors ( ){
// The as cast yields null for any selected item that is not a Ceq, and that disables the checkbox.
UpdateSelectTextEnabled ( uMIE (  ).GetSelectedItem (  ) as oeu.Ceq );
base.UpdateEditors (  );
return ;
}
private void OnSelectTextCheckedChanged ( object sender,System.EventArgs e ){
((Quaratia.DocumentModel.Interaction.IxSetFocusOnWidgetAction)(object)PMIH).SelectTextOnFocus=selectTextCheckBox.Selected;
}
/// <summary>
/// A null target disables the checkbox; of non-null targets, only TextBox or TextArea diagram
/// objects enable it.
/// </summary>
private void UpdateSelectTextEnabled ( oeu.Ceq target ){
if ( target == null ){
selectTextCheckBox.SetActive ( false );
return ;
}
if ( target.DiagramObject is Quaratia.DocumentModel.Objects.TextBox || target.DiagramObject is Quaratia.DocumentModel.Objects.TextArea ){
selectTextCheckBox.SetActive ( true );
}
else{
selectTextCheckBox.SetActive ( false );
}
}
}
}
