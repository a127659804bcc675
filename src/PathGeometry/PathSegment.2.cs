/*
 * Base for path pieces that may be Bézier, line or ellipse segments. It holds the endpoints, a
 * doubly linked chain of neighbours and an Index, and defines overridable geometry queries. The
 * queries default to NaN or null here. Intersect, SplitAt and ToBezier check GetPathType and cast
 * this instance to the matching subtype. ComputeWinding walks closed loops of segments and sums
 * TxaE windings around a point on one segment, giving separate lower and upper totals.
 */
namespace PathGeometry{using System.Linq;

public abstract class PathSegment
{
/// <summary>
/// ResetCache sets this back to BWy2, which is also the starting value, so moving an endpoint
/// clears any cached kind.
/// </summary>
protected gxqi.Qxqy cachedKind=gxqi.Qxqy.BWy2;

public virtual rxAc.PathData.PathDataItem GetArcData()=>null;
public global::Geometry.Vector2D End,Start;

PathSegment previous;

public abstract PathSegment Clone();

public PathSegment Previous{get=>previous;private set=>previous=value;}

public PathSegment Next{get=>next;private set=>next=value;}

PathSegment next;

public abstract PathSegment Transform(System.Func<global::Geometry.Vector2D,global::Geometry.Vector2D>transform);

/// <summary>
/// ComputeWinding matches segments by Index alone, in the split case and in crossing lookups, so
/// segments sharing an Index are treated as the same curve.
/// </summary>
public int Index;

public virtual bool IsDegenerate(double tolerance)=>exQj.dxQC.Im6z(Start,End,tolerance);
public bool Marked;
internal bool Visited;
internal XxAm.OffsetCurve Owner;

internal virtual Bxqr.AxqI[]FindIntersection(PathSegment other,double tolerance,ref bool found)=>null;

/// <summary>
/// Any type other than Bezier is cast to Oxq5.Axqg, so a subtype reporting another path type must
/// derive from it or the cast throws.
/// </summary>
public System.Collections.Generic.List<Bxqr.AxqI[]>Intersect(PathSegment other,bool optionA,bool optionB,bool optionC=false)=>
GetPathType()!=Quaratia.Platform.Drawing.PathDataType.Bezier
?
((Oxq5.Axqg)(object)this).zChR((Oxq5.Axqg)(object)other,optionA,optionB,optionC)
:
((LxAn.xxAf)(object)this).Dmng((LxAn.xxAf)(object)other,optionA)
;

/// <summary>
/// The count starts at the number of true flags, from 0 to 4. Example: all four flags true and hits
/// only at (0,1) and (0,1) again gives 4 - 1 = 3.
/// </summary>
protected static int CountOpenEnds(bool first,bool second,bool third,bool fourth,System.Collections.Generic.IEnumerable<Bxqr.AxqI[]>intersections)
{
int count=0;
if(first)
count++;
if(second)
count++;
if(third)
count++;
if(fourth)
count++;

// Each flag records an endpoint pairing of hit[0] and hit[1] at 0 or 1 within 1e-5. It is set at
// most once, so repeated hits at the same pairing subtract only once.
bool lowHigh=false,highHigh=false,lowLow=false,highLow=false;
using(var enumerator=intersections.GetEnumerator())
{
while(enumerator.MoveNext())
{
var hit=enumerator.Current;
if(global::Shared.Numerics.NumberExtensions.IsZero(hit[0].BW00,1e-5)){
if(global::Shared.Numerics.NumberExtensions.IsZero(hit[1].BW00,1e-5))
lowLow=true;
if(global::Shared.Numerics.NumberExtensions.IsOne(hit[1].BW00,1e-5))
lowHigh=true;
}
if(global::Shared.Numerics.NumberExtensions.IsOne(hit[0].BW00,1e-5)){
if(global::Shared.Numerics.NumberExtensions.IsZero(hit[1].BW00,1e-5))
highLow=true;
if(global::Shared.Numerics.NumberExtensions.IsOne(hit[1].BW00,1e-5))
highHigh=true;
}
}
}
if(lowHigh)
count--;
if(highHigh)
count--;
if(lowLow)
count--;
if(highLow)
count--;
return count;
}

/// <summary>
/// Needs at least two intersections, or the indexing below throws. Reassigning the parameter leaves
/// the caller's list unchanged.
/// </summary>
protected static void GetOuterIntersections(System.Collections.Generic.List<Bxqr.AxqI[]>intersections,out Bxqr.AxqI firstLow,out Bxqr.AxqI firstHigh,out Bxqr.AxqI secondLow,out Bxqr.AxqI secondHigh,out bool firstInOrder,out bool secondInOrder)
{
if(intersections.Count>2){
double minFirst=intersections.Min(x=>x[0].BW00),maxFirst=intersections.Max(x=>x[0].BW00),minSecond=intersections.Min(x=>x[1].BW00),maxSecond=intersections.Max(x=>x[1].BW00);
// With more than two hits, they are sorted along whichever side has the wider spread, with ties
// going to side 0, and only the extremes are kept. Example: side 0 values 0.1, 0.5, 0.9 against
// side 1 values 0.3, 0.35, 0.4 sorts by side 0 and keeps 0.1 and 0.9.
int paramToSort=maxSecond-minSecond>maxFirst-minFirst?1:0;

var sorted=intersections.OrderBy(x=>x[paramToSort].BW00);
intersections=new System.Collections.Generic.List<Bxqr.AxqI[]>
{
sorted.First(),
sorted.Last()
};
}
// When the two values are equal, the InOrder flag is false and intersections[1] becomes the low
// one.
firstInOrder=intersections[0][0].BW00<intersections[1][0].BW00;
if(firstInOrder){
firstLow=intersections[0][0];
firstHigh=intersections[1][0];
}else{
firstLow=intersections[1][0];
firstHigh=intersections[0][0];
}

secondInOrder=intersections[0][1].BW00<intersections[1][1].BW00;
if(secondInOrder){
secondLow=intersections[0][1];
secondHigh=intersections[1][1];
}else{
secondLow=intersections[1][1];
secondHigh=intersections[0][1];
}
}

internal virtual global::Geometry.Vector2D TangentAt(double parameter)=>global::Geometry.Vector2D.NaN;

internal virtual double Length()=>double.NaN;

protected virtual void ResetCache()=>cachedKind=gxqi.Qxqy.BWy2;

internal virtual global::Geometry.Vector2D NormalAt(double parameter)=>global::Geometry.Vector2D.NaN;

public virtual gxqi.Qxqy GetKind()=>gxqi.Qxqy.BWy2;

internal virtual Gxa9.TxaE GetWinding(global::Geometry.Vector2D point)=>null;

/// <summary>
/// The base versions only reset the cache and leave Start and End untouched, so subtypes must move
/// the points themselves.
/// </summary>
internal virtual void MoveStart(global::Geometry.Vector2D point)=>ResetCache();

internal virtual void MoveEnd(global::Geometry.Vector2D point)=>ResetCache();

public virtual Quaratia.Platform.Drawing.PathDataType GetPathType()=>Quaratia.Platform.Drawing.PathDataType.Bezier;

/// <summary>
/// Both halves come from the same vectors from the point to Start and to End and differ only in the
/// last constructor flag.
/// </summary>
internal virtual void GetSplitWinding(global::Geometry.Vector2D point,double parameter,out Gxa9.TxaE lower,out Gxa9.TxaE upper)
{
global::Geometry.Vector2D toStart,toEnd;

toStart=Start-point;

toEnd=End-point;

lower=new Gxa9.TxaE(toStart,toEnd,false,false);

upper=new Gxa9.TxaE(toStart,toEnd,false,true);
}

internal virtual global::Geometry.Vector2D PointAt(double parameter)=>global::Geometry.Vector2D.NaN;

/// <summary>
/// Tolerance decides which loop segment the walk starts at. The crossings add a split winding at
/// every other segment that meets this one at the point.
/// </summary>
internal static void ComputeWinding<TSegment,TBase>(System.Collections.Generic.IEnumerable<System.Collections.Generic.List<TBase>>loops,TSegment segment,double parameter,out int lowerCount,out int upperCount,System.Collections.Generic.IEnumerable<Bxqr.AxqI[]>intersections=null,double tolerance=.5)where TSegment:TBase where TBase:PathSegment
{
global::Geometry.Vector2D point=segment.PointAt(parameter);

lowerCount=upperCount=0;

System.Collections.Generic.List<ValueTypes.ValuePair<int,double>>crossings=new System.Collections.Generic.List<ValueTypes.ValuePair<int,double>>();
if(intersections!=null)
using(var enumerator=intersections.GetEnumerator())
while(enumerator.MoveNext())
{
var hit=enumerator.Current;
// This hit covers the query when its hit[0] side belongs to this segment and parameter lies within
// [hit[0], hit[1]] with 1e-5 slack. The matching parameter on the other curve is then interpolated
// linearly.
if(
hit[0].aW0T.Index==segment.Index
&&(hit[0].BW00<parameter||global::Shared.Numerics.NumberExtensions.IsNear(hit[0].BW00,parameter,1e-5))
&&(hit[1].BW00>parameter||global::Shared.Numerics.NumberExtensions.IsNear(hit[1].BW00,parameter,1e-5)))
{
// Qmrw picks forward or reversed mapping onto [hit[2], hit[3]]. Example: hit 0.2 to 0.6, other
// side 0.0 to 0.8, parameter 0.3 gives fraction 0.25, so 0.2 forward or 0.6 reversed.
double otherParameter=
exQj.dxQC.Qmrw(hit[0].cW0v-hit[2].cW0v,hit[1].cW0v-hit[2].cW0v)?
hit[2].BW00+(hit[3].BW00-hit[2].BW00)*(parameter-hit[0].BW00)/(hit[1].BW00-hit[0].BW00):
hit[3].BW00-(hit[3].BW00-hit[2].BW00)*(parameter-hit[0].BW00)/(hit[1].BW00-hit[0].BW00);
crossings.Add(new ValueTypes.ValuePair<int,double>(hit[2].aW0T.Index,otherParameter));
continue;
}
// This is the mirror case, with the segment on the hit[2] side, mapped back onto the hit[0] and
// hit[1] range.
if(
hit[2].aW0T.Index==segment.Index
&&(hit[2].BW00<parameter||global::Shared.Numerics.NumberExtensions.IsNear(hit[2].BW00,parameter,1e-5))
&&(hit[3].BW00>parameter||global::Shared.Numerics.NumberExtensions.IsNear(hit[3].BW00,parameter,1e-5)))
{
double otherParameter=
exQj.dxQC.Qmrw(hit[0].cW0v-hit[2].cW0v,hit[1].cW0v-hit[2].cW0v)?
hit[0].BW00+(hit[1].BW00-hit[0].BW00)*(parameter-hit[2].BW00)/(hit[3].BW00-hit[2].BW00):
hit[1].BW00-(hit[1].BW00-hit[0].BW00)*(parameter-hit[2].BW00)/(hit[3].BW00-hit[2].BW00);
crossings.Add(new ValueTypes.ValuePair<int,double>(hit[0].aW0T.Index,otherParameter));
}
}

using(var loopEnumerator=loops.GetEnumerator())
while(loopEnumerator.MoveNext()){
var loop=loopEnumerator.Current;
{
Gxa9.TxaE lower=null;
Gxa9.TxaE upper=null;
int count=loop.Count;
// The walk starts at the first segment whose Start fails Im6z against the point. If every Start
// passes, or the loop is empty, the loop adds nothing.
int first=0;
for(;first<count&&exQj.dxQC.Im6z(point,loop[first].Start,tolerance);first++){
}
if(first!=count){

int current=0,step=0;
for(;step<loop.Count;step++){
current=first+step;
if(current>=count)
current-=count;

var curve=loop[current];

// The query is lazy and is re-evaluated for each curve of the walk.
var matches=crossings.Where(pair=>pair.First==curve.Index);

if(curve.Index==segment.Index){
Gxa9.TxaE low,high;
segment.GetSplitWinding(point,parameter,out low,out high);
if(lower==null){
lower=low;
upper=high;
}else{
lower=lower.Add(low);
upper=upper.Add(high);
}
}else if(matches.Any()){
// A crossed curve is split where it meets the point. For a Bézier, the first interpolated crossing
// parameter and 0.5 are passed to smnq along with the point.
double curveParameter;

if(curve.GetPathType()==Quaratia.Platform.Drawing.PathDataType.Bezier){
LxAn.xxAf bezier=(LxAn.xxAf)(object)curve;
global::Geometry.Vector2D target=point;
var match=matches.First();
curveParameter=bezier.smnq(target,match.Second,.5);
}else{
curveParameter=((Oxq5.Axqg)(object)curve).KChD(point);
}
{
Gxa9.TxaE low,high;
curve.GetSplitWinding(point,curveParameter,out low,out high);
if(lower==null){
lower=low;
upper=high;
}else{
lower=lower.Add(low);
upper=upper.Add(high);
}
}
}else{
// An uncrossed curve adds the same whole winding to both totals.
Gxa9.TxaE winding=curve.GetWinding(point);
if(lower==null){
lower=winding;
upper=winding;
}else{
lower=lower.Add(winding);
upper=upper.Add(winding);
}
}
}

// After the walk, current is the last segment visited. An exact gap between its End and the first
// Start is closed with a txql segment so the winding covers a closed loop.
if(loop.Any()&&loop[current].End!=loop[first].Start)
{
Gxa9.TxaE closing=new NxqP.txql(loop[current].End,loop[first].Start).GetWinding(point);
lower=lower.Add(closing);
upper=upper.Add(closing);
}
// Each total is checked with gWgT on its own, and when that fails it is combined with qWg0 of
// itself.
if(!lower.gWgT())
lower=lower.Add(lower.qWg0(lower));
if(!upper.gWgT())
upper=upper.Add(upper.qWg0(upper));

lowerCount+=lower.tWgm;
upperCount+=upper.tWgm;
}
}
}
}

/// <summary>
/// For a Bezier, MmUw is cleared on this same instance and that instance is returned. Lines and
/// ellipses yield new curves, and any other type yields null.
/// </summary>
public LxAn.xxAf ToBezier()
{
switch(GetPathType()){
case Quaratia.Platform.Drawing.PathDataType.Bezier:
((LxAn.xxAf)(object)this).MmUw=false;
return(LxAn.xxAf)(object)this;
case Quaratia.Platform.Drawing.PathDataType.Line:
LxAn.xxAf line=new LxAn.xxAf(Start,End,-1);
line.MmUw=false;
return line;
case Quaratia.Platform.Drawing.PathDataType.Move:
case Quaratia.Platform.Drawing.PathDataType.None:
default:
return null;
case Quaratia.Platform.Drawing.PathDataType.Ellipse:
Kxq3.kxqV ellipse=(Kxq3.kxqV)(object)this;
var controlPoints=rxAc.PathData.GetArcControlPoints(Start,End,ellipse.IW07.X,ellipse.IW07.Y,ellipse.yW09);
return new LxAn.xxAf(controlPoints[0],controlPoints[1],controlPoints[2],controlPoints[3],-1){MmUw=false};
}
}

/// <summary>
/// Only the Bezier path uses parameters and tolerance. The line path recurses on points alone.
/// </summary>
internal System.Collections.Generic.IEnumerable<PathSegment>SplitAt(System.Collections.Generic.List<global::Geometry.Vector2D>points,System.Collections.Generic.List<double>parameters=null,double tolerance=.5)
{
if(GetPathType()==Quaratia.Platform.Drawing.PathDataType.Bezier)
return((LxAn.xxAf)(object)this).BmnD(points,parameters,tolerance);
var line=(Oxq5.Axqg)(object)this;
var count=points.Count;
if(count==1)
return line.bWTp(points.First());
if(count==0)
return new PathSegment[]{this};
// Example: with 5 points, middle is 3, the split is at points[2], points 0 and 1 go to the first
// half and points 3 and 4 to the second.
int middle=(int)System.Math.Ceiling(count/2D);

var before=points.GetRange(0,middle-1);
var after=points.GetRange(middle,count-middle);

var splitPoint=points[middle-1];

var halves=line.bWTp(splitPoint).ToArray();

var left=halves[0].SplitAt(before);
var right=halves[1].SplitAt(after);

// Union drops items already yielded, so duplicate pieces are not returned twice.
return left.Union(right);
}

/// <summary>
/// This sets only the two links between this and other. Earlier neighbours keep their old links to
/// them.
/// </summary>
public void Link(PathSegment other)
{
Next=other;
other.Previous=this;
}

public bool IsLinkedTo(PathSegment other){
return Previous==other||Next==other;}

/// <summary>
/// Each loop becomes a new list of translated copies. The cast back to TSegment throws if a
/// Transform override returns a different type.
/// </summary>
public static System.Collections.Generic.List<System.Collections.Generic.List<TSegment>>Offset<TSegment>(System.Collections.Generic.IEnumerable<System.Collections.Generic.List<TSegment>>loops,global::Geometry.Vector2D displacement)where TSegment:PathSegment=>
loops.Select(loop=>
loop.Select(segment=>
(TSegment)((PathSegment)segment)
.Transform(point=>
point+
displacement
)).ToList()).ToList()
;
}
}
