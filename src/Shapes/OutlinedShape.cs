namespace Shapes
{
	public abstract class OutlinedShape : Quaratia.View.Core.VectorShape
	{
		protected abstract System.Collections.Generic.IEnumerable<prKE.frKT> BuildPaths(DrxM.prxs p0);
		protected OutlinedShape(DrxM.prxs a, double b, MrSQ.brSm c, double[] d, MrSQ.brSm e, Quaratia.Platform.Drawing.FillRuleSvg f) : base(b, c, d, e, f)
		{
		    Geometry = a;
		}
		
		/// <summary>
		/// With a set, the bounds grow to cover the stroke: by half of ScaledStrokeWidth when centred, by all of
		/// it when outwards, unchanged otherwise.
		/// </summary>
		public System.Collections.Generic.IEnumerable<prKE.frKT> GetPaths(bool a = true)
		{
		    DrxM.prxs d = Geometry;
		    if (a)
		    {
			switch (Alignment)
			{
			    case Quaratia.Platform.StrokeAlignment.Centered:
				d = Geometry + this.ScaledStrokeWidth * 0.5;
				break;
			    case Quaratia.Platform.StrokeAlignment.Outwards:
				d = Geometry + this.ScaledStrokeWidth;
				break;
			}
		    }
		    
		    var c = BuildPaths(d);
		    // When the transform (Effects) is non-null, the paths pass through its whole chain
		    // before being returned, as in build A's twin xAlO.lAlU.
		    if (Effects != null)
		    {
			    var e = Effects.ApplyToAll(c);
			    return e;
		    }
		    return c;
		}
	}
}
