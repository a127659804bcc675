/*
 * Paints the element by stroking two one-unit lines between points of Bounds, then drawing
 * canvas_zero centred within Bounds with the default button render state, before the base paint
 * runs.
 */
namespace cK7
{
	public class pKQ : Gnl.Unr
	{
		public override void OnPaint(rvy.pvb args)
		{
			Ix7j.jx7C g = args.uvkq();
			g.oCyy(norratra.HtN.avcn().PCer().lm7n(1.0), Bounds.mWyu(), Bounds.rWy4() + new global::Geometry.Vector2D(1.0, 0.0));
			g.oCyy(norratra.HtN.avcn().PCer().lm7n(1.0), Bounds.bWyB(), Bounds.rWy4());
			global::Quaratia.SizeD a = uvO.Hv0.canvas_zero.Size;
			gxqi.Qxqy clip = exQj.dxQC.Center(a.ToRect(), Bounds).mWMf();
			norratra.HtN.Cveo(g, uvO.Hv0.canvas_zero, clip, Quaratia.Platform.ButtonRenderState.Default);
			base.OnPaint(args);
		}
	}
}
