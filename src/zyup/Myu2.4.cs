/*
 * Renders a text-bearing shape into HTML output. OyKd writes styles for each style state and the
 * markup for the shape's element and its text. For a vector shape split into several paths with no
 * text of its own, it also writes one element and one text block per path. Disabled and BorderFill
 * on the shape are changed for the duration and put back before returning, and most style writes
 * happen inside RIPP scopes that select a style state and view. When no state styles are needed,
 * HyKh writes a text-box variant instead; lyKo, oyKQ and nyKv do the geometry for split paths, and
 * fyKf builds the inline size and position style.
 */
namespace zyup 
{ 
using System;
using System.Collections.Generic;
public static partial class Myu2 {
/// <summary>
/// Element markup opened with nySm stays open until aySh, so everything written in between becomes
/// its content. forceSelected makes the selected style state count even when the shape itself is
/// not selected.
/// </summary>
private static void OyKd(this object shapeObject, object renderContext, bool forceSelected=false) {
OutputGeneration.HtmlOutputGenerator context=(OutputGeneration.HtmlOutputGenerator)renderContext;
Quaratia.DocumentModel.Objects.ReferenceDiagramObject referenceObject;
Quaratia.DocumentModel.Objects.VectorShape vectorShape;
bool isSplitPath;
bool rotatePaths;
bool needsStateStyles;
Myu2.aqd closure=new Myu2.aqd();
closure.shape=(Quaratia.DocumentModel.Objects.TextRectObject)shapeObject;
referenceObject=context.CurrentReference;
closure.viewToRender=referenceObject?.CurrentView;
// A view flagged Default is treated as no view, so every RIPP scope below receives null for it.
if(closure.viewToRender!=null&&closure.viewToRender.Default)closure.viewToRender=null;
FyKn(closure.shape);
bool wasDisabled=closure.shape.Disabled;
// Disabled is cleared for the whole render so the styles read through the scopes are the enabled
// ones. The saved value still feeds the selected state and the disabled class, and it is written
// back at the very end.
closure.shape.Disabled=false;
vectorShape=(object)closure.shape as Quaratia.DocumentModel.Objects.VectorShape;
double rotation=closure.shape.Rotation;
global::Geometry.Matrix rotationMatrix=global::Geometry.Matrix.BVK6();
// Split-path mode needs a vector shape that passes rypD and has no text of its own; only then are
// per-path elements emitted.
isSplitPath=vectorShape!=null&&vectorShape.rypD(!context.VyZo())&&string.IsNullOrEmpty(vectorShape.Text);
needsStateStyles=isSplitPath||closure.shape.ULPs(!context.VyZo(),context);
// Paths are turned back only when J1Po holds for the shape kind and the rotation is not zero
// degrees.
rotatePaths=vectorShape!=null&&global::Quaratia.Platform.PlatformEnumExtensions.J1Po(vectorShape.Shape)&&!global::Utilities.Numerics.NumericExtensions.Is0Degrees(rotation);
string elementId=context.GetOrCreateWidgetId(closure.shape);
// The same suffix is appended to every text id, both for the whole shape and for each part.
string textSuffix=lLQ0.ELQe.ULf1(323768);
Quaratia.DocumentModel.Objects.TextRectObject scopeShape=closure.shape;
Quaratia.Platform.ObjectPersistanceContext.IxStyleState scopeState=default(Quaratia.Platform.ObjectPersistanceContext.IxStyleState);
COnD.eOn7 scopeView=closure.viewToRender;
System.Nullable<int> previewState=context.CurrentRepeaterItemId;
using(IDisposable stateScope=scopeShape.RIPP(scopeState,scopeView,!previewState.HasValue,true)){
using(Myu2.X1SK textColorScope=Myu2.X1SK.d1Sl(closure.shape,renderContext)){
global::Geometry.Rect bounds=closure.shape.xI4u();
// Inside a repeater item the bounds are read again under the Normal state, so every state style
// uses the same box.
if(context.CurrentRepeaterItemId.HasValue)using(IDisposable boundsScope=closure.shape.RIPP(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal,closure.viewToRender,true,true))bounds=closure.shape.xI4u();
string textId=(elementId+textSuffix);
string linkUrl="";
// Only a static link is used: its href comes from the first entry of wIJ2. A dynamic link leaves
// linkUrl empty.
if(context.IsInRepeater&&closure.shape.CL6H()){
Quaratia.DocumentModel.Interaction.IxLinkAction linkAction=closure.shape.fIJ8();
if(linkAction==null||!linkAction.IsDynamicLink){
string href=eVaz.mVap.First<mIKp.QIK2>(closure.shape.wIJ2()).GIlc("href");
if(!string.IsNullOrEmpty(href))linkUrl=fyuM.TextMarkup.Qyus(href,true);
}}
string[] partIds=null;
Dictionary<string,string> textAttributes=null;
List<FA45.EA4P> paths=vectorShape?.Q1xj;
if(needsStateStyles){
bool selected=forceSelected||closure.shape.Selected;
// selectedState picks which state's rendered text HTML ends up in the markup. The state loop
// replaces textHtml and partTextHtml when it reaches that state.
Quaratia.Platform.ObjectPersistanceContext.IxStyleState selectedState=SyKx(selected,closure.shape.Error,wasDisabled);
string textHtml=null;
List<string> partTextHtml=null;
global::Geometry.Rect textLocation=closure.shape.dIPB(context.OutputStates,true,false);
gAlY.qAlB borderFill=vectorShape?.BorderFill;
// lyKm may swap in an adjusted border fill and returns the opacity it took out. The fill saved on
// the line above is written back once the outer style is done.
double borderOpacity=isSplitPath?lyKm(vectorShape):1;
using(IDisposable textScope=closure.shape.RIPP(default(Quaratia.Platform.ObjectPersistanceContext.IxStyleState),closure.viewToRender,!context.CurrentRepeaterItemId.HasValue,false)){
// The text block sits at textLocation, unrotated and at full opacity. A TextColor override is
// added only when d1Sl returned a scope.
context.StyleWriter.ey0M(textId,textLocation+closure.shape.Rect.Size,0,1,null,(textColorScope!=null)?new Dictionary<string,string>(){{"TextColor",lLQ0.ELQe.ULf1(277840)}}:null,null,false,default(Quaratia.DocumentModel.Objects.FrameScrollBars),false,false);
textHtml=DyKp(closure.shape,renderContext,elementId,Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal);
}if(isSplitPath){
// These entries are merged into the outer element's attributes at nySm, e.g. height "40" and width
// "100" for a 100×40 box.
textAttributes=new Dictionary<string,string>(){{"height",EVXj.StringExtensions.ToInvariantString(bounds.Height)},{"width",EVXj.StringExtensions.ToInvariantString(bounds.Width)},{"vertical-align","middle"}};
int partIndex=0;
List<global::Geometry.Rect> partTextBounds;
using(IDisposable partScope=closure.shape.RIPP(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal,closure.viewToRender,true,false))partTextHtml=cyK2(vectorShape,renderContext,elementId,Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal,out partTextBounds);
// There is one id per path, e.g. id_ps_0, id_ps_1. The state loop and the part markup reuse this
// array, so its order follows Q1xj.
partIds=new string[vectorShape.Q1xj.Count];
// With rotation active, lyKo replaces paths with a new list turned back about the bounds center,
// and oyKQ moves each part's text bounds with its path. Q1xj itself is left unchanged.
if(rotatePaths){
lyKo(rotation,bounds,ref rotationMatrix,ref paths);
partTextBounds=oyKQ(vectorShape.Q1xj,paths,partTextBounds);
}
foreach(FA45.EA4P path in paths){
partIds[partIndex]=(elementId+string.Format("_ps_{0}",partIndex));
FA45.EA4P textPath=new FA45.EA4P(partTextBounds[partIndex],path.Rotation);
// textOffset is the text corner's offset from the part corner, turned back by the part rotation so
// it matches the unrotated part box.
global::Quaratia.Geometry.Vector2D textOffset=eAZd.PAZt.Rotate(textPath.rFN8()-path.rFN8(),-path.Rotation);
Dictionary<string,string> partStyles=((textColorScope!=null)?new Dictionary<string,string>(){{"TextColor",lLQ0.ELQe.ULf1(277840)}}:null);
// Part boxes are written relative to the shape location. For example, a path box at (120,80) on a
// shape at (100,50) gives (20,30).
context.StyleWriter.ey0M(partIds[partIndex],path.UA8i()-vectorShape.Location,path.Rotation,1,null,partStyles,null,false,default(Quaratia.DocumentModel.Objects.FrameScrollBars),false,false);
context.StyleWriter.ey0M(partIds[partIndex]+textSuffix,textPath.UA8i().YA50(textOffset),0,1,null,partStyles,null,false,default(Quaratia.DocumentModel.Objects.FrameScrollBars),false,false);
partIndex++;
}
if(!global::Quaratia.Platform.PlatformEnumExtensions.J1Po(vectorShape.Shape))context.StyleWriter.Cy01(elementId+"_clip",new Dictionary<string,string>(){{"overflow",lLQ0.ELQe.ULf1(323812)},{"background-color",lLQ0.ELQe.ULf1(323812)}});
// The outer element gets the shape opacity times the opacity lyKm took from the border fill, e.g.
// 0.8 × 0.5 = 0.4.
context.StyleWriter.ey0M(elementId,bounds,rotation,closure.shape.Opacity*borderOpacity,closure.shape,null,null,false,default(Quaratia.DocumentModel.Objects.FrameScrollBars),false,true);
vectorShape.BorderFill=borderFill;
}else context.StyleWriter.ey0M(elementId,bounds,rotation,closure.shape.Opacity,closure.shape,null,null,false,default(Quaratia.DocumentModel.Objects.FrameScrollBars),false,true);
bool shapeFlag=JylU(closure.shape);
using(IDisposable normalScope=closure.shape.RIPP(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal,closure.viewToRender,true,false)){
// shapeFlag stays true only if JylU holds both in the current state and under Normal.
if(shapeFlag)shapeFlag=JylU(closure.shape);
context.RepeaterContext.nySm(elementId,(isSplitPath?lLQ0.ELQe.ULf1(330010):"")+context.HtmlStyle(closure.shape,wasDisabled,closure.shape.Selected,closure.shape.Error),closure.shape.Name,closure.shape.ToolTip,shapeFlag,TyKt(renderContext,closure.shape.SelectedStyleGroup),false,fyKf(bounds,context.StyleWriter.Fy0p(),true,textAttributes));
}foreach(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state in eVaz.mVap.CVkx<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(vyls,(closure.jen??=new LVaf.gVah<Quaratia.Platform.ObjectPersistanceContext.IxStyleState,bool>(closure.jeo))))using(IDisposable styleScope=closure.shape.RIPP(state,closure.viewToRender,true,false))using(eI6b.FI6j.k1nl rotationScope=closure.shape.tI62(0)){
gAlY.qAlB stateBorderFill=vectorShape?.BorderFill;
double stateBorderOpacity=isSplitPath?lyKm(vectorShape):1;
string stateTextHtml=DyKp(closure.shape,renderContext,elementId,state);
if(selectedState==state)textHtml=stateTextHtml;
context.StyleWriter.Cy0y(textId,closure.shape.dIPB(context.OutputStates,true,false)+closure.shape.Rect.Size,0,1,"",state,null);
if(isSplitPath){
List<global::Geometry.Rect> statePartBounds;
List<string> statePartHtml=cyK2((Quaratia.DocumentModel.Objects.VectorShape)(object)closure.shape,renderContext,elementId,state,out statePartBounds);
if(selectedState==state)partTextHtml=statePartHtml;
// The already adjusted paths and the partIds from the split branch are reused here, so both sets
// of style ids and positions line up.
if(rotatePaths)statePartBounds=oyKQ(vectorShape.Q1xj,paths,statePartBounds);
int statePartIndex=0;
foreach(FA45.EA4P statePath in paths){
FA45.EA4P stateTextPath=new FA45.EA4P(statePartBounds[statePartIndex],statePath.Rotation);
global::Quaratia.Geometry.Vector2D stateTextOffset=eAZd.PAZt.Rotate(stateTextPath.rFN8()-statePath.rFN8(),-statePath.Rotation);
context.StyleWriter.Cy0y(partIds[statePartIndex],statePath.UA8i()-vectorShape.Location,statePath.Rotation,1,"",state,null);
context.StyleWriter.Cy0y(partIds[statePartIndex]+textSuffix,stateTextPath.UA8i().YA50(stateTextOffset),0,1,"",state,null);
statePartIndex++;
}
context.StyleWriter.Cy0y(elementId,bounds,closure.shape.Rotation,closure.shape.Opacity*stateBorderOpacity,"",state,null);
// Puts back the fill that lyKm may have replaced for this state.
vectorShape.BorderFill=stateBorderFill;
}else context.StyleWriter.Cy0y(elementId,bounds,closure.shape.Rotation,closure.shape.Opacity,"",state,null);
}
if(isSplitPath){
// The whole-shape text is written even in split mode, followed by each part's own element and
// text.
context.RepeaterContext.BySW(textId,textHtml,linkUrl,lLQ0.ELQe.ULf1(330032)+(context.StyleWriter.EyWr()?textId:""));
Quaratia.DocumentModel.Objects.VectorShape splitShape=(Quaratia.DocumentModel.Objects.VectorShape)(object)closure.shape;
int partNumber=0;
foreach(FA45.EA4P part in splitShape.Q1xj){
Dictionary<string,string> cornerAttributes=new Dictionary<string,string>();
global::Geometry.Size2D partSize=part.Size;
if(!partSize.IsEmpty()){
// Each corner of SizingRect is stored as a fraction of the part size, measured from the part
// center in the part's own frame. Parts with an empty size get no corner attributes, which also
// keeps nyKv from dividing by zero.
global::Quaratia.Geometry.Vector2D leftTop=nyKv(splitShape.SizingRect.rFN8(),part);
global::Quaratia.Geometry.Vector2D rightTop=nyKv(splitShape.SizingRect.lFNJ(),part);
global::Quaratia.Geometry.Vector2D leftBottom=nyKv(splitShape.SizingRect.SFN2(),part);
global::Quaratia.Geometry.Vector2D rightBottom=nyKv(splitShape.SizingRect.WFNp(),part);
cornerAttributes["data-left-Top-x"]=EVXj.StringExtensions.ToInvariantString(leftTop.X);
cornerAttributes["data-left-Top-y"]=EVXj.StringExtensions.ToInvariantString(leftTop.Y);
cornerAttributes["data-right-Top-x"]=EVXj.StringExtensions.ToInvariantString(rightTop.X);
cornerAttributes["data-right-Top-y"]=EVXj.StringExtensions.ToInvariantString(rightTop.Y);
cornerAttributes["data-left-Bottom-x"]=EVXj.StringExtensions.ToInvariantString(leftBottom.X);
cornerAttributes["data-left-Bottom-y"]=EVXj.StringExtensions.ToInvariantString(leftBottom.Y);
cornerAttributes["data-right-Bottom-x"]=EVXj.StringExtensions.ToInvariantString(rightBottom.X);
cornerAttributes["data-right-Bottom-y"]=EVXj.StringExtensions.ToInvariantString(rightBottom.Y);}
context.RepeaterContext.nySm(partIds[partNumber],lLQ0.ELQe.ULf1(330352)+(context.StyleWriter.EyWr()?" "+partIds[partNumber]:""),closure.shape.Name,closure.shape.ToolTip,true,TyKt(renderContext,closure.shape.SelectedStyleGroup),false,cornerAttributes);
context.RepeaterContext.BySW(partIds[partNumber]+textSuffix,partTextHtml[partNumber],linkUrl,lLQ0.ELQe.ULf1(329844)+(context.StyleWriter.EyWr()?partIds[partNumber]+textSuffix:""));
// Closes the part element opened just above, so the parts are siblings inside the shape element.
context.RepeaterContext.aySh();
partNumber++;
}}else context.RepeaterContext.BySW(textId,textHtml,linkUrl,lLQ0.ELQe.ULf1(329844)+(context.StyleWriter.EyWr()?textId:""));
}else{
HyKh(closure.shape,renderContext,bounds,elementId,rotation,wasDisabled,closure.viewToRender);
}KyKe(closure.shape,renderContext,true);
context.RepeaterContext.aySh();
}}closure.shape.Disabled=wasDisabled;}private static double lyKm(object shapeObject){
gAlY.qAlB adjustedFill;
double opacity=((eI6b.FI6j)shapeObject).BorderFill.aFNZ(out adjustedFill);
if(!global::Utilities.Numerics.NumericExtensions.IsOne(opacity,0.00001))((eI6b.FI6j)shapeObject).BorderFill=adjustedFill;
// Used when no per-state styles are needed. It styles a text box whose id ends in "_tb", together
// with the outer element, under Normal and every filtered state. It leaves the outer element open
// for the caller to close.
return opacity;}private static void HyKh(object shapeObject,object renderContext,global::Geometry.Rect bounds,object elementId,double rotation,bool disabled,object viewToRender){
OutputGeneration.HtmlOutputGenerator context=(OutputGeneration.HtmlOutputGenerator)renderContext;
Myu2.aqe closure=new Myu2.aqe();
closure.shape=(eI6b.FI6j)shapeObject;
closure.viewToRender=(COnD.eOn7)viewToRender;
string textBoxId=((string)elementId+"_tb");
bool shapeFlag=JylU(closure.shape);
using(IDisposable normalScope=closure.shape.RIPP(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal,closure.viewToRender,true,false)){
// Same double check as in OyKd: the flag needs JylU to hold in both the current state and Normal.
if(shapeFlag)shapeFlag=JylU(closure.shape);
context.StyleWriter.Ay0s(textBoxId,bounds,closure.shape,Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal,"");
context.StyleWriter.ey0M((string)elementId,bounds,rotation,closure.shape.Opacity,closure.shape,null,null,false,default(Quaratia.DocumentModel.Objects.FrameScrollBars),false,true);
context.RepeaterContext.nySm((string)elementId,context.HtmlStyle(closure.shape,disabled,closure.shape.Selected,closure.shape.Error),closure.shape.Name,closure.shape.ToolTip,shapeFlag,TyKt(renderContext,closure.shape.SelectedStyleGroup),false,fyKf(bounds,context.StyleWriter.Fy0p(),true,null));
foreach(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state in eVaz.mVap.CVkx<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(vyls,(closure.jep??=new LVaf.gVah<Quaratia.Platform.ObjectPersistanceContext.IxStyleState,bool>(closure.jeq))))using(IDisposable styleScope=closure.shape.RIPP(state,closure.viewToRender,true,false)){
context.StyleWriter.Ay0s(textBoxId,bounds,closure.shape,state,"");
context.StyleWriter.Cy0y((string)elementId,bounds,closure.shape.Rotation,closure.shape.Opacity,"",state,null);
}}List<string> classNames=new List<string>();
// The text box classes are its own id when EyWr is true, then disabled, selected and error, in
// that order.
if(context.StyleWriter.EyWr())classNames.Add(textBoxId);
if(disabled)classNames.Add("disabled");
if(closure.shape.Selected)classNames.Add("selected");
if(closure.shape.Error)classNames.Add("error");
// fyKf gets includePosition false here, so the text box carries only width and height inline. lyKo
// builds a rotation about the bounds center from -sin and cos of the angle and maps each path
// center through it. Each path keeps its box, moves by its center shift and has the shape angle
// subtracted, e.g. shape 30 and path 45 give 15.
context.RepeaterContext.nySm(textBoxId,string.Join(" ",classNames),null,null,true,null,true,fyKf(bounds,context.StyleWriter.Fy0p(),false,null));}private static void lyKo(double rotation,global::Geometry.Rect bounds,ref global::Geometry.Matrix matrix,ref List<FA45.EA4P> paths){
double radians=global::Utilities.Numerics.NumericExtensions.ToRadians(rotation);
matrix=global::Quaratia.Geometry.Vector2D.CreateRotation(bounds.Center,-Math.Sin(radians),Math.Cos(radians));
List<FA45.EA4P> originalPaths=paths;
paths=new List<FA45.EA4P>();
foreach(FA45.EA4P path in originalPaths){
global::Quaratia.Geometry.Vector2D rotatedCenter=matrix*path.Center;
paths.Add(new FA45.EA4P(path.mFcV()+(rotatedCenter-path.Center),path.Rotation-rotation));
}}private static List<global::Geometry.Rect> oyKQ(List<FA45.EA4P> originalPaths,List<FA45.EA4P> movedPaths,List<global::Geometry.Rect> textBounds){
List<global::Geometry.Rect> result=new List<global::Geometry.Rect>();
// Each text box moves by its path's center shift; a center going from (10,10) to (12,7) shifts the
// box by (2,-3). textBounds needs at least as many entries as movedPaths.
for(int index=0;index<movedPaths.Count;index++)result.Add(textBounds[index]+(movedPaths[index].Center-originalPaths[index].Center));
return result;}private static Dictionary<string,string> fyKf(global::Geometry.Rect bounds,bool includeSize,bool includePosition,Dictionary<string,string> attributes=null){
// A null dictionary becomes a new empty one. With includeSize false it comes back without a style
// entry.
if(attributes==null)attributes=new Dictionary<string,string>();
if(includeSize){
// Any existing style entry is overwritten. A 100×40 box at (5,8) with position gives "width:
// 100px; height:40px;left: 5px; top: 8px;".
string style=$"width: {bounds.Width}px; height:{bounds.Height}px;";
if(includePosition)style+=$"left: {bounds.Left}px; top: {bounds.Top}px;";
attributes["style"]=style;}return attributes;}private static global::Quaratia.Geometry.Vector2D nyKv(global::Quaratia.Geometry.Vector2D point,object pathObject){
global::Quaratia.Geometry.Vector2D offset,rotated;
global::Geometry.Matrix matrix=new global::Geometry.Matrix();
// The matrix is built from DFcU and jFcO, with jFcO used twice and DFcU negated once.
matrix.OVK0(((FA45.EA4P)pathObject).DFcU());
matrix.XVKK(((FA45.EA4P)pathObject).jFcO());
matrix.lVKv(((FA45.EA4P)pathObject).jFcO());
matrix.jVKZ(-((FA45.EA4P)pathObject).DFcU());
// The offset is taken from the path center, so a point at the center maps to (0,0).
offset=point-((FA45.EA4P)pathObject).Center;
rotated=matrix*offset;
// Dividing by the part size makes the result relative; a transformed offset of (25,-10) on a 50×20
// part yields (0.5,-0.5).
double relativeX=rotated.X/((FA45.EA4P)pathObject).Size.Width;
double relativeY=rotated.Y/((FA45.EA4P)pathObject).Size.Height;
return new global::Quaratia.Geometry.Vector2D(relativeX,relativeY);}}}
