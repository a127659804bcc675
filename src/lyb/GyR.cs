/*
 * Builds an editor for the model returned by Itpl(). It has a rotation row (direction combo,
 * behavior combo, degrees field with an expression button), an animation row (easing and
 * duration), and X/Y offset fields with an anchor picker placed inside a caller-supplied
 * collapsible section. Each control handler writes its value back to the model, except that most
 * return early while btpb is true. jC6O copies the model into the controls, or clears them when
 * there is no model. The expression buttons open an editor through utpE, whose callback stores the
 * returned scope and text and writes both to the model.
 */
using lyb;
namespace lyb {
    public class GyR:jGp.oGD<TT9.QTE> {
        private readonly hdw.Xdn context;
        private readonly Qf6.QfZ behaviorComboBox;
        private readonly P0y.H0b degreesTextBox;
        /// <summary>
        /// Each scope field is not readonly because jC6O and the expression-edited callbacks
        /// replace it; it always travels to the model together with its text box's text.
        /// </summary>
        private lFX.aFp degreesScope;
        private readonly Qf6.QfZ directionComboBox;

        private readonly Editors.Positioning.PositionPicker anchorPicker;
        private readonly P0y.H0b offsetXTextBox;
        private lFX.aFp offsetXScope;
        private readonly P0y.H0b offsetYTextBox;
        private lFX.aFp offsetYScope;

        private readonly R0q.G07 durationInput;
        private readonly Qf6.QfZ easingComboBox;
        /// <summary>
        /// Location then Delta, given as the behavior combo's items.
        /// </summary>
        private static readonly Quaratia.DocumentModel.Expressions.MoveBehavior[] MoveBehaviors = new Quaratia.DocumentModel.Expressions.MoveBehavior[] { Quaratia.DocumentModel.Expressions.MoveBehavior.Location, Quaratia.DocumentModel.Expressions.MoveBehavior.Delta };
        public GyR ( hdw.Xdn context, global::Quaratia.Platform.CollapsibleHeaderPanel anchorSection ){
VxDz.txDm.oWct5B (  );

this.context=context;
VnM.jni content=new VnM.jni ( true,0 ,true,null );
content.zsCZ ( 14 );
Content=content;
global::MelsaVan.Models.Grid.GridTrackSizeList rotationGrid=new global::MelsaVan.Models.Grid.GridTrackSizeList (  );
rotationGrid.Oshq ( new global::MelsaVan.Models.Grid.GridTrackSize[]{ global::MelsaVan.Models.Grid.GridTrackSize.Fixed ( 120d,double.MinValue ),global::MelsaVan.Models.Grid.GridTrackSize.OneProportion } );
rotationGrid.nshJ ( new global::MelsaVan.Models.Grid.GridTrackSize[]{ global::MelsaVan.Models.Grid.GridTrackSize.Fit } );
rotationGrid.eshP ( 10 );
Qf6.QfZ s;
s=new Qf6.QfZ (  );
s.zskA ( false );
s.ys3i ( true );s.Cs1s ( true );
s.Ms3A ( cyO.ly0.AMdI ( MoveBehaviors ) );
s.Margin = new global::Quaratia.RectD ( 0 ,0 ,5 ,0 ) ;
behaviorComboBox=s;
behaviorComboBox.Bs1I ( new System.EventHandler<tvx.evs>( OnBehaviorChanged ) );
Qf6.QfZ m;
m=new Qf6.QfZ (  );
m.zskA ( false );
m.ys3i ( true );
m.Cs1s ( true );
// Item order matters: index 0 is read as clockwise in OnDirectionChanged and written for Clockwise
// in jC6O.
m.Ms3A ( new string []{
hVv.VV2.DT1g ( wxDc.FxDB.bJku ( 180686 ) ),
hVv.VV2.DT1g ( wxDc.FxDB.bJku ( 180708 ) )} );
directionComboBox=m;
directionComboBox.Bs1I ( new System.EventHandler<tvx.evs>( OnDirectionChanged ) );
global::MelsaVan.Models.Grid.GridTrackSizeList degreesGrid=new global::MelsaVan.Models.Grid.GridTrackSizeList ( new global::MelsaVan.Models.Grid.GridTrackSize[]{ global::MelsaVan.Models.Grid.GridTrackSize.Fit },new global::MelsaVan.Models.Grid.GridTrackSize[]{ global::MelsaVan.Models.Grid.GridTrackSize.Fixed ( 40d,double.MinValue ),global::MelsaVan.Models.Grid.GridTrackSize.OneProportion } );
degreesGrid.eshP ( 10 );
Kfp.bfW degreesButton;
// bMGB returns the degrees text box and its expression button through out parameters; the label
// passed is empty.
degreesGrid.AddControls ( new GnV.JnP[]{ behaviorComboBox,JbL.sbj.bMGB ( "",out degreesTextBox,out degreesButton,double.MaxValue ) } );
rotationGrid.AddControls ( new GnV.JnP[]{ directionComboBox,degreesGrid } );
degreesTextBox.Text=wxDc.FxDB.bJku ( 32346 );
degreesTextBox.evjA ( new V0H.TextLabel ( wxDc.FxDB.bJku ( 57552 ),null,Quaratia.Platform.AxStringAlignment.Near,Quaratia.Platform.AxStringAlignment.Center,Quaratia.Platform.ControlSize.Regular,true ) );
degreesButton.osDP ( new System.EventHandler<C20.a2t>( OnDegreesExpressionClicked ) );
degreesTextBox.qvzJ ( new System.EventHandler( OnDegreesTextChanged ) );
Content.AddControl ( JbL.sbj.IMGv ( hVv.VV2.DT1g ( wxDc.FxDB.bJku ( 91238 ) ),rotationGrid,true ),true );
VnM.jni animationRow=JbL.sbj.JMGO ( out easingComboBox,out durationInput,null,10 );
easingComboBox.Bs1I ( new System.EventHandler<tvx.evs>( OnEasingChanged ) );
easingComboBox.Ms3A ( Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings (  ) );
durationInput.qvzJ ( new System.EventHandler( OnDurationChanged ) );
Content.AddControl ( animationRow,true );
Kfp.bfW g;
global::MelsaVan.Models.Grid.GridTrackSizeList o=JbL.sbj.bMGB ( hVv.VV2.DT1g ( wxDc.FxDB.bJku ( 80828 ) ),out offsetXTextBox,out g,double.MaxValue );
offsetXTextBox.qvzJ ( new System.EventHandler( OnOffsetXTextChanged ) );
g.osDP ( new System.EventHandler<C20.a2t>( OnOffsetXExpressionClicked ) );
global::MelsaVan.Models.Grid.GridTrackSizeList i;
Kfp.bfW j;
i=JbL.sbj.bMGB ( hVv.VV2.DT1g ( wxDc.FxDB.bJku ( 80834 ) ),out offsetYTextBox,out j,double.MaxValue );
offsetYTextBox.qvzJ ( new System.EventHandler( OnOffsetYTextChanged ) );
j.osDP ( new System.EventHandler<C20.a2t>( OnOffsetYExpressionClicked ) );
global::MelsaVan.Models.Grid.GridTrackSizeList k=JbL.sbj.PMGG ( o,i,out anchorPicker );
anchorPicker.SelectionChanged += new System.EventHandler<System.EventArgs>( OnAnchorChanged );
// The offset fields and anchor picker go into the caller's section, which is then added as the
// last content child.
anchorSection.GEZ (  ).AddControl ( JbL.sbj.IMGv ( hVv.VV2.DT1g ( wxDc.FxDB.bJku ( 180744 ) ),k,true ),true );
Content.AddControl ( anchorSection,true );
}
private void OnAnchorChanged ( object sender,System.EventArgs e ){
// While btpb is true the picker change is not written back to the model.
if ( btpb ) return;
Itpl (  ).Anchor=anchorPicker.SelectedPosition;
}
private void OnEasingChanged ( object sender,System.EventArgs e ){
if ( btpb ) return;
Itpl (  ).ahBK ( easingComboBox.sskJ (  ) );
// Easing is applied first so that UpdateDurationEnabled reads the new value.
UpdateDurationEnabled (  );
}
private void UpdateDurationEnabled (  ){
// IhBo() is the value jC6O uses as the easing combo index; a result of 0 disables duration and any
// positive value enables it.
durationInput.SetActive ( Itpl (  ).IhBo (  )>0 );
}
private void OnDegreesExpressionClicked ( object sender,C20.a2t e ){
// Opens the expression editor with the current scope and text; the result arrives in
// OnDegreesExpressionEdited.
utpE ( context,degreesScope,degreesTextBox.Text,false,new System.Action<lFX.aFp,string>( OnDegreesExpressionEdited ) );
}
private void OnDurationChanged ( object sender,System.EventArgs e ){
if ( btpb ) return;
Itpl (  ).JhB3 ( durationInput.Value );
}
private void OnDegreesTextChanged ( object sender,System.EventArgs e ){
if ( btpb ) return;
Itpl (  ).mhBk ( degreesTextBox.Text,degreesScope );
}
private void OnBehaviorChanged ( object sender,System.EventArgs e ){
if ( btpb ) return;
Itpl (  ).hhB1 ( behaviorComboBox.bskG (  ) );
}
private void OnDirectionChanged ( object sender,tvx.evs e ){
if ( btpb ) return;
// Index 0 sets Clockwise to true; any other index, including no selection, sets it to false.
Itpl (  ).Clockwise=directionComboBox.sskJ (  )==0;
}
private void OnOffsetXExpressionClicked ( object sender,C20.a2t e ){
utpE ( context,offsetXScope,offsetXTextBox.Text,false,new System.Action<lFX.aFp,string>( OnOffsetXExpressionEdited ) );
}
private void OnOffsetXTextChanged ( object sender,System.EventArgs e ){
if ( btpb ) return;
Itpl (  ).FhBQ ( offsetXTextBox.Text,offsetXScope );
}
private void OnOffsetYExpressionClicked ( object sender,C20.a2t e ){
utpE ( context,offsetYScope,offsetYTextBox.Text,false,new System.Action<lFX.aFp,string>( OnOffsetYExpressionEdited ) );
}
private void OnOffsetYTextChanged ( object sender,System.EventArgs e ){
if ( btpb ) return;
Itpl (  ).FhBG ( offsetYTextBox.Text,offsetYScope );
}
protected override void jC6O ( ){
// With no model every field is cleared, but the anchor picker and the stored scopes keep their
// previous values.
if ( Itpl (  )==null ){
degreesTextBox.Text="";
behaviorComboBox.SskE ( "" );
durationInput.Text="";
directionComboBox.SskE ( "" );
easingComboBox.SskE ( "" );
offsetXTextBox.Text="";
offsetYTextBox.Text="";
return ;
}
degreesTextBox.Text=Itpl (  ).FhBE (  ).LiteralTextValue;
degreesScope=Itpl (  ).FhBE (  ).Scope;
offsetXTextBox.Text=Itpl (  ).OffsetX.LiteralTextValue;
offsetXScope=Itpl (  ).OffsetX.Scope;
offsetYTextBox.Text=Itpl (  ).OffsetY.LiteralTextValue;
offsetYScope=Itpl (  ).OffsetY.Scope;
// An empty model anchor is shown as a default position rather than an empty selection.
anchorPicker.SelectedPosition = global::MelsaVan.StringExtensions.IsEmpty ( Itpl (  ).Anchor )?wxDc.FxDB.bJku ( 180778 ):Itpl (  ).Anchor;
behaviorComboBox.SskE ( Itpl (  ).EhBD (  ) );
durationInput.Text=Itpl (  ).UhBl (  );
easingComboBox.Fsku ( Itpl (  ).IhBo (  ) );
// Called after the easing index is set so the duration enabled state matches the loaded model.
UpdateDurationEnabled (  );
// Mirrors OnDirectionChanged: Clockwise true selects index 0, false selects index 1.
if ( Itpl (  ).Clockwise ){
directionComboBox.Fsku ( 0 );
}
else{
directionComboBox.Fsku ( 1 );
}
}
private void OnDegreesExpressionEdited ( lFX.aFp scope,string text ){
// The scope is stored before the text is set, so anything that reacts to the text change already
// sees the new scope. mhBk then writes both with no btpb check, and Itpl() is assumed non-null.
degreesScope=scope;
degreesTextBox.Text=text;
Itpl (  ).mhBk ( degreesTextBox.Text,degreesScope );
}
private void OnOffsetXExpressionEdited ( lFX.aFp scope,string text ){
// Same order as the degrees callback: scope first, then text, then an unconditional write of both
// to the model.
offsetXScope=scope;
offsetXTextBox.Text=text;
Itpl (  ).FhBQ ( offsetXTextBox.Text,offsetXScope );
}
private void OnOffsetYExpressionEdited ( lFX.aFp scope,string text ){
// Same pattern for the Y offset, written through FhBG instead of FhBQ.
offsetYScope=scope;
offsetYTextBox.Text=text;
Itpl (  ).FhBG ( offsetYTextBox.Text,offsetYScope );
}
}
}
