/*
 * Lets the user edit one point of a vector path and the two handles on either side of it. The
 * point's data lives in dV3G, a PathAdjuster whose Start is the anchor, End the incoming handle
 * and ConnectorStart the outgoing handle, with its index in xV3t. A drag starts in VLan, which
 * records each point's starting position in zV3m. Each later call moves all points in DcWD from
 * that start, and Moved resets the recorded starts to NaN. Clicks change the selection, and JLke
 * either clears the handles or rebuilds them from the neighbouring points through SmoothHandles
 * and ComputeHandles.
 */
using System;using System.Collections;using System.Collections.Generic;using System.IO;using System.Linq;using System.Globalization;using System.Collections.Concurrent;using System.Text;using System.Text.RegularExpressions;using System.Threading;using System.Threading.Tasks;using Newtonsoft.Json;using ICSharpCode.SharpZipLib.Zip;using ICSharpCode.SharpZipLib.Core;using Quaratia;using Quaratia.CrossPlatformCore.Linq;using Quaratia.CrossPlatformCore.Json;using Quaratia.DocumentModel;using Quaratia.DocumentModel.Diagnostics;using Quaratia.DocumentModel.Ipc;using Quaratia.DocumentModel.Objects;using Quaratia.DocumentModel.Ipc.Client;using Quaratia.DocumentModel.Html;using SharpDX.Direct2D1;using Quaratia.DocumentModel.Html.Types;using SharpDX.DirectWrite;using System.Drawing;using System.Windows.Forms;using Quaratia.Platform;using Quaratia.DocumentModel.Editor;using Quaratia.DocumentModel.Class;using sc0H;using dctP;using Size2D = global::Geometry.Size2D;using xAkU;using dG6w;using rc02;using vcX9;using o3xc;using eVaz;using nGFF;using IPgv;using YVS5;using R1w1;using eI6b;
namespace sc0H{public partial class Yc09:uct6{public partial class PV3x:VVYP{
public void SetPoint(zAia.PathAdjuster point,int index){
// ClearPoint stores PathAdjuster.Empty with index -1, and Delete hides and deselects the point
// before doing so.
dV3G=point;xV3t=index;Update();}internal void ClearPoint(){SetPoint(zAia.PathAdjuster.Empty,-1);}internal void Delete(){Selected=false;Visible=false;ClearPoint();}
/// <summary>
/// A cleared handle is stored as NaN; the edited value is written back through SetPoint on the next
/// line so that Update runs.
/// </summary>
internal void ClearSelectedHandles(){var inSelected=jV3w.Selected;var outSelected=xV3E.Selected;if(!inSelected&&!outSelected){return;}var point=dV3G;if(inSelected){point.End=global::Quaratia.Geometry.Vector2D.NaN;jV3w.Selected=false;}if(outSelected){point.ConnectorStart=global::Quaratia.Geometry.Vector2D.NaN;xV3E.Selected=false;}
// MoveFromStart only works while zV3m holds a recorded start; a NaN start, as left by Moved,
// deselects the point instead of moving it.
SetPoint(point,xV3t);FVY4().Fct4().ycdZ();}public override int tLaQ(){return 2;}public override bool wLaf(){return true;}protected override ScalingMode gLav(){return ScalingMode.FixedSize|ScalingMode.FixedCenter;}public VectorShapeEdit Edit{get{return(VectorShapeEdit)ycus().Dcuq;}}public override D1wy ALkN(){return new VectorShapeEdit((FI6j)Shape);}internal void MoveFromStart(global::Quaratia.Geometry.Vector2D offset){if(!zV3m.HasNaN){dV3G.AccumulateManipulationRelative(zV3m+offset);}else{Selected=false;}}
/// <summary>
/// wcdA is always called because `|` does not short-circuit. Setting JV3h marks a drag so that sLkx
/// ignores the release that follows.
/// </summary>
public override void VLan(double x,double y,global::Quaratia.Geometry.Vector2D delta,PAk1 context){var began=FVY4().pc0t();if(wcdA()|began){SelectOnPress();FVY4().lc0m(context);foreach(var p in FVY4().DcWD()){p.zV3m=p.dV3G.zABy;}JV3h=true;}
// Every point in DcWD gets the same location plus snap, so the points move together, each from its
// own recorded start.
var location=new global::Quaratia.Geometry.Vector2D(x,y);var snap=FVY4().Vc0v(context,location);foreach(var p in FVY4().DcWD()){p.MoveFromStart(location+snap);p.Update();}
using(Edit.a1oB(HcdF(),true)){FVY4().CcWt(false);}qcdU();base.VLan(x,y,delta);}
/// <summary>
/// An unselected point is passed to GcWs with false; a selected one is passed with true only when
/// M1pI holds, and otherwise nothing changes.
/// </summary>
private void SelectOnPress(){if(Selected){if(B12G.C123.M1pI()){FVY4().GcWs(this,true);}return;}FVY4().GcWs(this,false);}
public override void Moved(double dx,double dy){FVY4().JcXg.Reset();foreach(var p in FVY4().DcWD()) p.zV3m=global::Quaratia.Geometry.Vector2D.NaN;kLkc(true);base.Moved(dx,dy);}
/// <summary>
/// A right button, a hidden point, or a release that ends a drag clears JV3h and reports the click
/// as not handled.
/// </summary>
public override bool oLaZ(){return true;}public override bool sLkx(AxMouseButtons button=AxMouseButtons.Left){if(global::Quaratia.Platform.PlatformEnumExtensions.Right(button)||!Visible||JV3h){JV3h=false;return false;}ToggleSelection();if(Selected){FVY4().pc0u();}return true;}
public override bool ILa0(global::Quaratia.Geometry.Vector2D location){FVY4().NcXL=this;FVY4().xcWp.qLaz(pcXs.OcX3());return base.ILa0(location);}
/// <summary>
/// Reverse swaps the handles: the old outgoing handle becomes End and the old incoming one becomes
/// ConnectorStart. ToggleSelection passes false to GcWs when M1pI is off, and toggles the selection
/// when it is on.
/// </summary>
internal void Reverse(bool higherSegmentExists){SetPoint(new zAia.PathAdjuster(dV3G.Start,dV3G.ConnectorStart,dV3G.End,higherSegmentExists),xV3t);}private void ToggleSelection(){if(!B12G.C123.M1pI()){FVY4().GcWs(this,false);return;}if(Selected){Selected=false;FVY4().Fct4().ycdZ();}else{FVY4().GcWs(this,true);}}
/// <summary>
/// When MABV holds, both handles are cleared; otherwise they are rebuilt with mode 3.
/// </summary>
public override bool JLke(){FVY4().pc0t();{using(acdM(true)){if(dV3G.MABV()){ClearHandles();}else{SmoothHandles(3);}{using(Edit.a1oB(HcdF(),true)){FVY4().CcWt(false);}}}}Update();return true;}
internal bool ClearHandles(){SetHandles(global::Quaratia.Geometry.Vector2D.NaN,global::Quaratia.Geometry.Vector2D.NaN);return true;}
/// <summary>
/// More than two points take the neighbour-based rule; exactly two fall back to VectorShape.AddHandlesTwoPoints
/// and keep this point's HigherSegmentExists; fewer leave the handles as they are.
/// </summary>
internal bool SmoothHandles(int mode){var changed=false;var segment=zAia.PathAdjuster.Empty;var previous=FVY4().GcWU(this).dV3G;if(eVaz.mVap.Count(FVY4().kcWl())>2){var next=FVY4().dcWy(this).LV3s();segment=ComputeHandles(dV3G,previous.zABy,next,mode,out changed);}else if(eVaz.mVap.Count(FVY4().kcWl())==2){segment=VectorShape.AddHandlesTwoPoints(dV3G,previous);segment.HigherSegmentExists=HigherSegmentExists;changed=segment!=dV3G;}if(changed){SetHandles(segment.End,segment.ConnectorStart);}return changed;}
/// <summary>
/// If one handle is missing, it is mirrored from the other through Start: Start (10,0) and
/// ConnectorStart (14,3) give End (6,-3). Mode 1 picks its turn from the sign of the `^` product of
/// the two neighbour offsets. Mode 3 uses the directions from nA0y unchanged. Other modes give both
/// handles the length √((a²+b²)/2): lengths 3 and 5 both become √17 ≈ 4.12.
/// </summary>
private static zAia.PathAdjuster ComputeHandles(zAia.PathAdjuster segment,global::Quaratia.Geometry.Vector2D previous,global::Quaratia.Geometry.Vector2D next,int mode,out bool changed){var inEmpty=segment.End.HasNaN;var outEmpty=segment.ConnectorStart.HasNaN;if(inEmpty&&!outEmpty){segment.End=segment.Start*2d-segment.ConnectorStart;changed=true;return segment;}if(!inEmpty&outEmpty){segment.ConnectorStart=segment.Start*2d-segment.End;changed=true;return segment;}global::Quaratia.Geometry.Vector2D inHandle;global::Quaratia.Geometry.Vector2D outHandle;if(mode==1){var clockwise=(previous-segment.Start^next-segment.Start)<0d;outHandle=ComputeHandle(segment,next,clockwise);inHandle=ComputeHandle(segment,previous,!clockwise);}else{global::Quaratia.Geometry.Vector2D inDirection;global::Quaratia.Geometry.Vector2D outDirection;CAed.aAet.nA0y(segment.Start,previous,next,out inDirection,out outDirection);if(mode==3){inHandle=segment.Start+inDirection;outHandle=segment.Start+outDirection;}else{var inLength=inDirection.LengthSquared();var outLength=outDirection.LengthSquared();var average=0.5*(inLength+outLength);var inScale=Math.Sqrt(average/inLength);var outScale=Math.Sqrt(average/outLength);inHandle=segment.Start+inDirection*inScale;outHandle=segment.Start+outDirection*outScale;}}changed=segment.End!=inHandle||segment.ConnectorStart!=outHandle;return new zAia.PathAdjuster(segment.Start,inHandle,outHandle,segment.HigherSegmentExists);}
/// <summary>
/// The target is the chord's midpoint plus the half-chord turned perpendicular, passed to jAS1 with
/// 0.56. In DragHandle, a drag within Manhattan distance 10 of the anchor clears both handles:
/// (0,0) to (4,5) is 9.
/// </summary>
private static global::Quaratia.Geometry.Vector2D ComputeHandle(zAia.PathAdjuster segment,global::Quaratia.Geometry.Vector2D neighbour,bool clockwise){var middle=(segment.Start+neighbour)*0.5;var offset=neighbour-middle;var target=offset.Perpendicular(!clockwise)+middle;return eAZd.PAZt.jAS1(segment.Start,target,0.56);}internal void DragHandle(global::Quaratia.Geometry.Vector2D location,bool mirror){var offset=location-LV3s();if(!(offset.ManhattanLength()>10d)){ClearHandles();return;}if(mirror){SetInHandle(LV3s()-offset);}SetOutHandle(location);BV3o=location;}
internal void SetHandles(global::Quaratia.Geometry.Vector2D inHandle,global::Quaratia.Geometry.Vector2D outHandle){SetInHandle(inHandle);SetOutHandle(outHandle);}
/// <summary>
/// The handle object is updated only when the stored value actually changes.
/// </summary>
internal void SetInHandle(global::Quaratia.Geometry.Vector2D handle){if(handle!=dV3G.End){dV3G.End=handle;jV3w.Update();}}internal void SetOutHandle(global::Quaratia.Geometry.Vector2D handle){if(handle!=dV3G.ConnectorStart){dV3G.ConnectorStart=handle;xV3E.Update();}}
/// <summary>
/// The line to the dragged handle is drawn only while BV3o is set; after that the point itself is
/// drawn with its selection state.
/// </summary>
public override void KLZy(PAk1 context){if(!BV3o.HasNaN){hV3Q.JV3v(context,eAZd.PAZt.RASI(Location,context),eAZd.PAZt.RASI(BV3o+Ncdj(),context));}eAZd.PAZt.hASi(context,CclF(context),false,Selected);}
}internal partial class hV3Q:VVYP{private readonly PV3x owner;private readonly bool isFirst;private bool active;private bool marked;private zAia.PathAdjuster GetSegment(){return owner.dV3G;}
}
}}
