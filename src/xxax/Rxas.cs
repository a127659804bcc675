/*
 * Keeps an ordered list of steps in lWxJ, and hWxW replays it once to find the clip paths in
 * effect at the end. It folds the transform steps into one accumulated transform and lets each
 * clip step replace, extend or intersect the current shapes. Copy makes a new list that holds the
 * same step objects.
 */
using System.Collections.Generic;

namespace xxax
{
	internal class Rxas : Qx74.Nx7L, ttR.INativeWrapper
	{
		public Rxas()
		{
		}
		internal static bool pd6i()
		{
			return ed6t == null;
		}

		internal static Rxas id6L()
		{
			return ed6t;
		}

		internal List<Uxu0.Cxut> lWxJ;
		private static Rxas ed6t;
        public object NativeObject
        {
            get
            {
                return this;
            }
        }

        internal Rxas Copy()
        {
            Rxas copy = new Rxas();
            copy.lWxJ = new List<Uxu0.Cxut>(this.lWxJ);
            return copy;
        }

		internal IEnumerable<vxQD.Path> hWxW()
		{
			// If the Wgh.zgc check over the Yxum steps fails, an empty list is returned before any
			// step runs.
			if (!Wgh.zgc.PTqx<exuz.Yxum>(Wgh.zgc.ATu5<exuz.Yxum>(this.lWxJ)))
			{
				return new List<vxQD.Path>();
			}
			Kxaq.nxa7 transform = null;
			List<vxQD.Path> shapes = new List<vxQD.Path>();
			foreach (Uxu0.Cxut step in this.lWxJ)
			{
				Rxuf.WxuO transformStep = step as Rxuf.WxuO;
				if (transformStep != null)
				{
					// The first transform step's wWxy is kept as is; for each later one, CWal runs
					// on a clone of its wWxy with the accumulated transform, and that clone
					// replaces the accumulated transform.
					if (transform == null)
					{
						transform = transformStep.wWxy;
					}
					else
					{
						Kxaq.nxa7 combined = transformStep.wWxy.Clone();
						combined.CWal(transform);
						transform = combined;
					}
				}
				else
				{
					exuz.Yxum clip = step as exuz.Yxum;
					if (clip != null)
					{
						// A KWxm clip discards all earlier shapes and leaves only a copy of its
						// own path, carrying the current transform.
						if (clip.KWxm)
						{
							vxQD.Path clipShape = clip.AWxs.Copy();
							clipShape.Transform = transform;
							List<vxQD.Path> replaced = new List<vxQD.Path>();
							replaced.Add(clipShape);
							shapes = replaced;
						}
						else if (clip.VWxv == Quaratia.Platform.Drawing.CombineMode.Replace || !Wgh.zgc.PTqx<vxQD.Path>(shapes))
						{
							shapes.Clear();
							// Resetting transform before sWxB gives the new shape a null
							// transform, and later transform steps start accumulating afresh.
							transform = null;
							Rxas.sWxB(clip, transform, shapes);
						}
						else if (clip.VWxv == Quaratia.Platform.Drawing.CombineMode.Union)
						{
							Rxas.sWxB(clip, transform, shapes);
						}
						else
						{
							// Otherwise the clip and the existing shapes are outlined, each
							// intersection piece becomes a PathData region, and the regions merge
							// into one path; if there are no pieces, shapes ends up empty.
							vxQD.Path clipShape2 = clip.AWxs.Copy();
							clipShape2.Transform = transform;
							clipShape2.UpdateCurves();
							clipShape2.Stroke(true);
							List<rxAc.PathData> regions = new List<rxAc.PathData>();
							foreach (vxQD.Path existing in shapes)
							{
								if (existing.Outlines == null)
								{
									existing.UpdateCurves();
									existing.Stroke(true);
								}
								foreach (List<CxA6.lxAZ> intersection in rx7U.Jx7X.Intersection(clipShape2.Outlines, existing.Outlines))
								{
									List<rxAc.PathData.PathDataItem> points = jxqo.yxqY.qWvG(intersection);
									rxAc.PathData region = new rxAc.PathData(default(global::Quaratia.RectD?), Quaratia.Platform.BoxModel.BorderBox);
									region.AddItems(points, true);
									regions.Add(region);
								}
							}
							vxQD.Path merged = new vxQD.Path(double.NaN, null, null, null, Quaratia.Platform.Drawing.FillRuleSvg.Unspecified);
							if (Wgh.zgc.PTqx<rxAc.PathData>(regions))
							{
								merged.AddFillPaths(regions, global::Geometry.AffineTransform.Identity());
								shapes = Wgh.zgc.WTqS<vxQD.Path>(merged);
							}
							else
							{
								shapes.Clear();
							}
						}
					}
				}
			}
			// The results are mapped back by the inverse of the final transform's QWa7() matrix;
			// this is skipped when the transform is null or its TWa8 is the identity.
			if (transform != null && !transform.TWa8.IsIdentity())
			{
				global::Geometry.AffineTransform matrix = transform.QWa7();
				global::Geometry.AffineTransform inverse = matrix.Invert();
				foreach (vxQD.Path shape in shapes)
				{
					shape.ApplyTransform(new Txaa.Txau(inverse, null));
				}
			}
			return shapes;
		}

		private static void sWxB(object clip, object transform, List<vxQD.Path> shapes)
		{
			vxQD.Path shape = ((exuz.Yxum)clip).AWxs.Copy();
			shape.Transform = (Kxaq.nxa7)transform;
			shapes.Add(shape);
		}
	}
}
