/*
 * Base for shapes whose outline paths come from a subclass's BuildPaths; GetPaths can first grow
 * HnBR by QnBK per stroke alignment, then passes the paths through NnBY().icRa when NnBY() is set.
 */
namespace Shapes
{
	public abstract class OutlinedShape : irVs.crVP
	{
		protected abstract System.Collections.Generic.IEnumerable<prKE.frKT> BuildPaths(DrxM.prxs p0);
		protected OutlinedShape(DrxM.prxs a, double b, MrSQ.brSm c, double[] d, MrSQ.brSm e, Quaratia.Platform.Drawing.FillRuleSvg f) : base(b, c, d, e, f)
		{
		    HnBR = a;
		}
		
		public System.Collections.Generic.IEnumerable<prKE.frKT> GetPaths(bool a = true)
		{
		    DrxM.prxs d = HnBR;
		    // When a is true, Centered adds half of QnBK and Outwards all of it, so QnBK 4 grows
		    // HnBR by 2 or 4; other alignments leave HnBR as is.
		    if (a)
		    {
			switch (BnBH)
			{
			    case Quaratia.Platform.StrokeAlignment.Centered:
				d = HnBR + this.QnBK * 0.5;
				break;
			    case Quaratia.Platform.StrokeAlignment.Outwards:
				d = HnBR + this.QnBK;
				break;
			}
		    }
		    
		    var c = BuildPaths(d);
		    if (NnBY() != null)
		    {
			    var e = NnBY().icRa(c);
			    return e;
		    }
		    return c;
		}
	}
}
