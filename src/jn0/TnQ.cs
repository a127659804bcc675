/*
 * Paints a framed box whose text is held by an inner label; AttributedString reads and writes that
 * label's value. Select and Replace meet the wCT.FCv contract but do nothing.
 */
namespace jn0 {
	public class TnQ:GridDefinitions.GridDefinition,wCT.FCv { 
	public P5x.t5b AttributedString{get=>label.AttributedString;set=>label.AttributedString=value;}
		readonly bool flag;
		readonly kWb.uWV owner;
		readonly eCr.MCy label;
	internal static TnQ s_current;
		public override void OnPaint(N7s.v7P e){
			lrbk.FrbA graphics =e.OqSN();
			DrxM.prxs bounds =xYLk().Jc7W();
			// The path built here serves both as the clip region and as the outline stroked at the
			// end.
			ShapeGeometry.ShapePath outline =ShapeGeometry.ShapePath.Rectangle(bounds,5,new NrVy.prKz(1),Quaratia.Platform.BoxModel.BorderBox,Quaratia.Platform.Position.All);
			graphics.gFQB(outline,Quaratia.Platform.Drawing.CombineMode.Intersect);
			XrKJ.WrKo themeColor =hOX.TOf.Uqam().AnnotationHeaderColor;
			// Fills a strip 13 units wide at the left edge with the header colour, the full height
			// of the bounds.
			graphics.FFQD(themeColor.mnQn(),new DrxM.prxs(bounds.Location,new xrnm.wrnp(13,bounds.Height)));
			themeColor =hOX.TOf.Uqam().SelectListBorderColor;
			// Draws a vertical line at x=13, separating the strip from the content.
			graphics.dF52(themeColor.cnQc(1),13,0,13,bounds.Height);
			themeColor =hOX.TOf.Uqam().SelectListBorderColor;
			graphics.yF5q(themeColor.cnQc(1),outline);
			// The base paints last, so children draw over the strip and border.
			base.OnPaint(e);
		}
		public void Select(long start,long length=0){
		}
		public void Replace(long start,long length,string text){
		}
		internal static bool HasNoCurrent()=>s_current==null;
		internal static TnQ GetCurrent()=>s_current;
	}
}
