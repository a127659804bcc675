/*
 * Builds an elliptical outline inscribed in the unit square. The part between a start angle and an
 * end angle is replaced by two straight edges that meet at the centre, and the outline is then
 * turned into fill, border and outline paths. Init scales the unit-square points to the size,
 * makes corners from them, and splits those corners into an arc run and a wedge run; only the
 * first three wedge corners are used later. TFc3 then calls BuildPath at several insets. A zero
 * inset only transforms the raw points; any other inset goes through BuildInsetPath, which offsets
 * the wedge edges and the arc curves and joins them with CloseWedge. Init must run before TFc3,
 * because TFc3 reads the corner lists and the collapsed flag that Init fills.
 */
using System;using System.Collections.Generic;using Quaratia.Platform;using cAJU = global::PathGeometry.PathSegment;using hAJm;using pA5n = global::Geometry.Rect;using dAPE = global::Quaratia.Geometry.Vector2D;using zAia;namespace xMrV{
	internal class UMrc:CA2X.YA2W
	{
		/// <summary>
		/// quadrantPoints lists the circle points at 0, 90, 180 and 270 degrees and then repeats
		/// the first one, so quadrant q always runs from entry q-1 to entry q. borderCollapsed is
		/// written by Init and UpdateBorderCollapsed and read by aFcB.
		/// </summary>
		private IEnumerable<dAPE>shapePoints;private List<PathAdjuster>wedgeCorners;private List<PathAdjuster>arcCorners;private bool borderCollapsed;private static readonly dAPE[]quadrantPoints=new dAPE[]{new dAPE(1,0.5),new dAPE(0.5,1),new dAPE(0,0.5),new dAPE(0.5,0),new dAPE(1,0.5),};protected override void Init(SVST.kVS9<gAg0.QAge> fragment,Shape shape,pA5n size,double borderWidth,
			BoxModel boxModel,double borderRadius,bool ignoreInteraction,NMgO.IMgU state)
		{base.Init(fragment,shape,size,borderWidth,boxModel,borderRadius,ignoreInteraction,state);shapePoints=eMrM(XAzM());
			var corners=eVaz.mVap.lVD1(PathAdjuster.CreateForStartingList(eVaz.mVap.Select(shapePoints,ScaleToSize)));bool foundOuterPoint=false,foundInnerPoint=false,upward=false,downward=false;
			int index=0;wedgeCorners=new List<PathAdjuster>();arcCorners=new List<PathAdjuster>();
			// Walks the corners cyclically. The arc run starts at a corner whose End has NaN but
			// whose ConnectorStart does not, and ends at the reverse case. The wedge run uses the
			// opposite pair, so the two runs share their boundary corners. The loop ends only
			// after both runs are complete, so the corner list must contain both kinds of marked
			// corner.
			while(!foundInnerPoint||!downward)
			{
				var p=corners[index];bool inner=p.ConnectorStart.HasNaN,outer=p.End.HasNaN;
				bool hasFoundInnerPoint=!inner&&outer;var hasFoundOuterPoint=inner&&!outer;
				if(hasFoundInnerPoint&&!foundInnerPoint)foundOuterPoint=true;
				if(hasFoundOuterPoint&&!downward)upward=true;
				// A corner is added before the end test below, so the corners that open and close
				// each run are both kept.
				if(foundOuterPoint)arcCorners.Add(p);if(upward)wedgeCorners.Add(p);
				if(foundOuterPoint&&hasFoundOuterPoint)
				{foundOuterPoint=false;foundInnerPoint=true;}
				if(upward&&hasFoundInnerPoint)
				{upward=false;downward=true;}
				// Wrapping the index lets a run that starts near the end of the list continue from
				// its beginning.
				index++;if(index==corners.Count)index=0;
				if(global::Quaratia.Platform.PlatformEnumExtensions.y1RF(sAzW))
				{
					// The border collapses when twice eAzo exceeds either side of the size; for
					// example, eAzo 5 on an 8 by 20 size gives 10 > 8.
					double minInwardDisplacement=eAzo*2;
					borderCollapsed=minInwardDisplacement>yAzV().Height||minInwardDisplacement>yAzV().Width;
				}
			}
		}
		protected override bool aFcB()
		{
			if(borderCollapsed)return true;if(base.aFcB())return true;return false;
		}
		public override void TFc3()
		{
			var fillPaths=eVaz.mVap.yVDZ(eVaz.mVap.lVD1(BuildPath(EAzh)));
			// dApg is applied only when XAzv is set and AV7e accepts every segment check on the
			// first fill path.
			if(XAzv&&eVaz.mVap.AV7e(fillPaths[0],segment=>!segment.vAJI))dApg(fillPaths[0]);
			UpdateBorderCollapsed();
			// A collapsed border is built from the outer path plus the path inset by eAzo,
			// reversed; otherwise a single path at inset iAzm is used.
			if(aFcB())
			{var outerPaths=eVaz.mVap.yVDZ(eVaz.mVap.lVD1(BuildPath(0)));
			yAz3.AddRange(jA2R(outerPaths,this.BorderWidth));
			var innerPath=eVaz.mVap.lVD1(BuildPath(eAzo));
			if(eVaz.mVap.AV7e(innerPath,segment=>!segment.vAJI))
			{yAz3.AddRange(jA2R(eVaz.mVap.yVDZ(cAJU.ReverseAll(innerPath)),this.BorderWidth));}}
			else
			{var borderPaths=eVaz.mVap.yVDZ(eVaz.mVap.lVD1(BuildPath(iAzm)));
			yAz3.AddRange(jA2R(borderPaths,this.BorderWidth));}
			// aAzE always receives the uninset path, whichever border branch ran.
			aAzE.Add(eVaz.mVap.lVD1(BuildPath(0)));
		}
		private void UpdateBorderCollapsed()
		{
			// A border width within 0.00001 of zero leaves the flag from Init unchanged.
			if(global::Utilities.Numerics.NumericExtensions.IsZero(eAzo,0.00001))return;
			if(kAzX==LineStyle.Solid)
			{borderCollapsed=arcCorners.Count>3^eAzo>0&&IsWedgeTooNarrow(eAzo);}
		}
		private IEnumerable<iA8Z.nA8X>BuildPath(double inset=0)
		{if(global::Utilities.Numerics.NumericExtensions.IsZero(inset,0.00001))return pA27(eVaz.mVap.lVD1(PathAdjuster.CreateForStartingList(eVaz.mVap.Select(shapePoints,ApplyTransform))),false);return BuildInsetPath(inset);}
		private IEnumerable<iA8Z.nA8X>BuildInsetPath(double displacement)
		{var inwardDisplacement=displacement;var wedge=wedgeCorners;if(displacement>0&&IsWedgeTooNarrow(displacement))
			{if(arcCorners.Count<=3)return GetWedgeTriangle();}
			bool positive=inwardDisplacement>0;
			var vec1Lina=new hAJm.XAJd(wedge[0].Start,wedge[1].Start);
			var halfPlane1=vec1Lina.Offset(inwardDisplacement,true);
			var vec1Linb=new hAJm.XAJd(wedge[1].Start,wedge[2].Start);
			var halfPlane2=vec1Linb.Offset(inwardDisplacement,true);
			// Each arc corner is offset by the same displacement; curves that vAJI flags are
			// dropped before trimming.
			var curves=QMVN.oMVg.LMIA(eVaz.mVap.lVD1(eVaz.mVap.Select(arcCorners,p=>CA2X.YA2W.BApN(p,inwardDisplacement,yAzV()))));
			var intersected1=eVaz.mVap.lVD1(eVaz.mVap.CVkx(curves,curve=>!curve.vAJI));
			// The XOR of two integers is negative exactly when one of them is negative, so sameDir
			// is true when the two QAJe signs differ.
			bool sameDir=(vec1Lina.QAJe()^vec1Linb.QAJe())<0;
			if(positive)
			{
				// 2*mAJg - SAJr reflects SAJr through mAJg, and 1.5*SAJr - 0.5*mAJg goes half a
				// length past SAJr. The first offset edge is stretched one length backwards and
				// half a length forwards so that it can reach the offset arc; the second edge
				// mirrors this.
				var innerHalfPlane1=new CAed.aAet(halfPlane1.mAJg*2-halfPlane1.SAJr,halfPlane1.SAJr*1.5-halfPlane1.mAJg*0.5,0);
				var innerHalfPlane2=new CAed.aAet(halfPlane2.mAJg*1.5-halfPlane2.SAJr*0.5,halfPlane2.SAJr*2-halfPlane2.mAJg,0);
				var curve1=eVaz.mVap.Last(intersected1);
				var inscet1=innerHalfPlane1.qAeJ(curve1,false);
				// If the last curve misses the stretched edge, the next-to-last curve is tried
				// instead.
				if(!eVaz.mVap.yV7Q(inscet1))
				{
					intersected1.Remove(curve1);
					curve1=eVaz.mVap.Last(intersected1);
					inscet1=innerHalfPlane1.qAeJ(curve1,false);
				}
				var curve2=eVaz.mVap.First(intersected1);
				var inscet2=innerHalfPlane2.qAeJ(curve2,false);
				if(!eVaz.mVap.yV7Q(inscet2))
				{
					if(intersected1.Count<2)
						return GetWedgeTriangle();
					intersected1.Remove(curve2);
					curve2=eVaz.mVap.First(intersected1);
					inscet2=innerHalfPlane2.qAeJ(curve2,false);
				}
				// If a trim point is still missing, an empty path is returned.
				if(!eVaz.mVap.yV7Q(inscet1)||!eVaz.mVap.yV7Q(inscet2))return new List<iA8Z.nA8X>();
				var rv=new List<iA8Z.nA8X>(intersected1);
				var cutCurve1=curve2.bA0q(inscet2[0][1].Parameter,inscet2[0][1].Point,0.5);
				rv[0]=eVaz.mVap.Last(cutCurve1);
				// When one curve remains at both ends, the second trim must work on the piece
				// already cut, or the first cut would be lost.
				if(ReferenceEquals(curve1,curve2))curve1=(CAed.aAet)rv[0];
				var cutCurve2=curve1.bA0q(inscet1[0][1].Parameter,inscet1[0][1].Point,0.5);
				rv[rv.Count-1]=eVaz.mVap.First(cutCurve2);
				var pRem1=inscet1[0][1].Point;var pRem2=inscet2[0][1].Point;
				CloseWedge(inwardDisplacement,sameDir,halfPlane1,halfPlane2,rv,pRem1,pRem2);
				return rv;
			}
			else
			{
				// With a negative displacement the radii grow. The offset edges are mapped through
				// the inverse of trans into unit space, where arc0 is the half ellipse from
				// (0,0.5) to (1,0.5).
				var radii=yAzV()-inwardDisplacement;var trans=radii.VFcL();
				var trans2=trans.bVKh();
				var arc0=new oAJZ.dAJX(new dAPE(0,0.5),new dAPE(1,0.5),new dAPE(0.5,0.5),0.5,true);
				var vec1=new hAJm.XAJd(trans2*halfPlane1.mAJg,trans2*halfPlane1.SAJr);
				var vec2=new hAJm.XAJd(trans2*halfPlane2.mAJg,trans2*halfPlane2.SAJr);
				// For the first edge the hit with the smallest edge parameter is kept, and for the
				// second edge the largest. ch1[0] and ch2[0] are read directly, so each edge must
				// hit arc0.
				var ch1=arc0.Intersect(vec1,true,true,false);var mtop=ch1[0];foreach(var ipt in eVaz.mVap.qVCM(ch1,1))
				{if(ipt[1].Parameter<mtop[1].Parameter)mtop=ipt;}
				var ch2=arc0.Intersect(vec2,true,true,false);var mdwn=ch2[0];foreach(var ipt in eVaz.mVap.qVCM(ch2,1))
				{if(ipt[1].Parameter>mdwn[1].Parameter)mdwn=ipt;}
				var pRem1=trans*mtop[1].Point;var pRem2=trans*mdwn[1].Point;
				var rv=new List<iA8Z.nA8X>(intersected1);
				// Straight pieces link the ends of the curve run to the two mapped-back hit points
				// before the wedge is closed.
				rv.Add(new XAJd(eVaz.mVap.Last(rv).SAJr,pRem1));
				rv.Insert(0,new XAJd(pRem2,eVaz.mVap.First(rv).mAJg));
				CloseWedge(inwardDisplacement,sameDir,halfPlane1,halfPlane2,rv,pRem1,pRem2);
				return rv;
			}
		}
		private bool IsWedgeTooNarrow(double displacement)
		{
			dAPE l2_1=wedgeCorners[0].Start-wedgeCorners[2].Start;

			// Compares squared lengths to avoid a square root; for example, corners 6 apart with
			// displacement 4 give 36 < 64, which is too narrow.
			return l2_1.LengthSquared()<(displacement*displacement*4);
		}
		private IEnumerable<iA8Z.nA8X>GetWedgeTriangle()
		{
			var rv=new List<iA8Z.nA8X>();
			rv.Add(new XAJd(wedgeCorners[0].Start,wedgeCorners[1].Start));
			rv.Add(new XAJd(wedgeCorners[1].Start,wedgeCorners[2].Start));
			rv.Add(new XAJd(wedgeCorners[2].Start,wedgeCorners[0].Start));
			return rv;
		}
		private void CloseWedge(double displacement,bool sameDirection,cAJU firstEdge,cAJU secondEdge,List<iA8Z.nA8X>path,dAPE start,dAPE end)
		{var positive=displacement>0;if(!positive)displacement=-displacement;
			// When sameDirection equals positive, the corner is rounded with an arc of radius
			// |displacement| centred on the wedge apex.
			if(!(sameDirection^positive))
			{
				var cUt=new oAJZ.dAJX(firstEdge.SAJr,secondEdge.mAJg,wedgeCorners[1].Start,displacement,positive);
				path.Add(new XAJd(start,firstEdge.SAJr));path.Add(cUt);path.Add(new XAJd(secondEdge.mAJg,end));
			}
			else
			{
				// Otherwise the offset edges are joined at their crossing, if they have one.
				var lt=firstEdge.Intersect(secondEdge,false,false,false);
				if(eVaz.mVap.yV7Q(lt))
				{
					path.Add(new XAJd(start,lt[0][0].Point));
					path.Add(new XAJd(lt[0][1].Point,end));
					return;
				}
				// For an outward inset with no crossing, the two linking lines are removed and one
				// line joins the ends of the curve run.
				if(!positive)
				{
					path.RemoveAt(0);
					path.RemoveAt(path.Count-1);
					path.Add(new XAJd(eVaz.mVap.Last(path).SAJr,eVaz.mVap.First(path).mAJg));
					return;
				}
				// For an inward inset, the route through both edge ends is used only when
				// firstEdge's end is nearer to secondEdge's start than the reverse; otherwise
				// start and end are joined directly.
				var distToC=firstEdge.SAJr-secondEdge.mAJg;
				double a1=distToC.LengthSquared();
				distToC=secondEdge.SAJr-firstEdge.mAJg;
				double a2=distToC.LengthSquared();
				if(a1<a2)
				{
					path.Add(new XAJd(start,firstEdge.SAJr));
					path.Add(new XAJd(firstEdge.SAJr,secondEdge.mAJg));
					path.Add(new XAJd(secondEdge.mAJg,end));
					return;
				}
				path.Add(new XAJd(start,end));
				return;
			}
		}
		internal static IEnumerable<dAPE>eMrM(object style)
		{
			// With a JMgf style the angles come from yMgZ and UMgS; any other style gives 210 to
			// 240.
			double startAngle=210,endAngle=240;if(style is MMgv.JMgf pie){startAngle=pie.yMgZ;endAngle=pie.UMgS;}
			// Quadrants are numbered from 1; for example, 210 degrees gives floor(2.33) + 1 = 3.
			int startQuadrant=(int)Math.Floor(startAngle/90)+1,endQuadrant=(int)Math.Floor(endAngle/90)+1;
			dAPE startPoint=PointOnEllipse(startAngle),endPoint=PointOnEllipse(endAngle);
			dAPE[]startLine={startPoint,dAPE.NaN,dAPE.NaN},
			centerLine={new dAPE(0.5,0.5),dAPE.NaN,dAPE.NaN};
			// Each AddRange adds three points, so the list length stays a multiple of three.
			// skipping starts true when the range wraps past 0 degrees, so the arc is left out
			// until the end quadrant. For 210 to 240, the arc runs from 0 to 210, then to the
			// centre, then from 240 to 360.
			bool skipping=startAngle>endAngle;var points=new List<dAPE>();
			for(int quadrant=1;quadrant<=4;quadrant++)
			{
				var from=quadrantPoints[quadrant-1];var to=quadrantPoints[quadrant];bool startedHere=false;
				if(!skipping)
				{
					if(quadrant==startQuadrant)
					{
						points.AddRange(ArcPoints(from,startPoint));points.AddRange(startLine);skipping=true;startedHere=true;
					}
					else
					{
						points.AddRange(ArcPoints(from,to));
					}
				}
				if(skipping&&quadrant==endQuadrant)
				{
					points.AddRange(centerLine);
					// If the start angle is greater than the end angle and both fall in the same
					// quadrant, only the arc from endPoint to startPoint is emitted, followed by
					// the start markers.
					if(quadrant==startQuadrant&&!startedHere)
					{
						points.AddRange(ArcPoints(endPoint,startPoint));points.AddRange(startLine);
					}
					else
					{
						points.AddRange(ArcPoints(endPoint,to));skipping=false;
					}
				}
			}
			return points;
		}
		private static IEnumerable<dAPE>ArcPoints(dAPE from,dAPE to)
		{return EllipseArcPoints(from,to,new dAPE(0.5,0.5),0.5,0.5);}
		private static IEnumerable<dAPE>EllipseArcPoints(dAPE from,dAPE to,dAPE centerPoint,double width,double height)
		{
			var start=from;var end=to;var center=centerPoint;
			var radiusWidth=width;var radiusHeight=height;
			// Dividing by (width/height, 1) turns the ellipse into a circle of radius height; with
			// width and height both 0.5, the scale is (1,1).
			var scale=new global::Geometry.Size2D((radiusWidth)/radiusHeight,1);
			start=start/scale;end=end/scale;center=center/scale;
			var arc=new oAJZ.dAJX(start,end,center,radiusHeight,false);
			var bezier=arc.jA8C();foreach(var point in new[]{bezier.mAJg*scale,
					bezier.WA0E*scale,bezier.yA0G*scale}){yield return point;}
		}
		private static dAPE PointOnEllipse(double degrees)
		{double l,o;
			#region Calculate the Ellipse
			// 210 degrees gives cos/2 = -0.433 and sin/2 = -0.25, so the point is (0.067, 0.25) on
			// the circle inscribed in the unit square.
			double angle=degrees*Math.PI/180;o=Math.Sin(angle)/2;l=Math.Cos(angle)/2;
			return new dAPE(0.5+l,0.5+o);
			#endregion
		}
		private dAPE ScaleToSize(dAPE point)
		{
			pA5n l2_1=yAzV();

			return l2_1.VFcL()*point;
		}
		private dAPE ApplyTransform(dAPE point)
		{
			return wAzQ*point;
		}
	}}
