/*
 * A fixed-size button anchored to the lower left that starts an inline rename of a panel state.
 * When it is clicked while usable, it asks LcDX().fc7k() for the state label, has that label build
 * a ucCQ, and hands the editor to Editor.NcLx.
 */
namespace DcCq
{
    public class YcCM : jcDe.pcDn
    {
	public static readonly global::Geometry.Size2D LcCL;
	protected override Quaratia.Platform.ScalingMode gLav()
	{
	    return Quaratia.Platform.ScalingMode.FixedSize 
	    	| Quaratia.Platform.ScalingMode.FixedLowerLeft;
	}

	public YcCM(qcku.YckS owner) : base(owner)
	{
	    dLvA.DLvO.MTTr();
	    LclB(32);
	}

	public override void KLZy(xAkU.PAk1 canvas)
	{
	    global::Geometry.Rect bounds = CclF(canvas);
	    Quaratia.Platform.ButtonRenderState renderState = JcD0();
	    using (Editor.vcOf(canvas, false))
	    {
		// The glyph is centred in the bounds and then moved by minus one unit on the y axis, one
		// unit less than KcCU moves its glyph.
		gUig.yUir.Current.nUBl(canvas, eAZd.PAZt
			.Center(
			    LcCL
			    , bounds) 
				- new global::Quaratia.Geometry.Vector2D(0d, 1d)
			, global::Quaratia.Platform.PlatformEnumExtensions.MouseOver(renderState)
			, global::Quaratia.Geometry.Vector2D.Zero
			, global::Quaratia.Platform.PlatformEnumExtensions.Disabled(renderState)
			, true);
	    }
	}

	public override bool FLae(global::Quaratia.Geometry.Vector2D point)
	{
	    if (!ALkC())
	    {
		return base.FLae(point);
	    }
	    Editor.WcM4(false, false);
	    GcCf.ucCQ nameEditor = LcDX().fc7k().GcCj();
	    Editor.NcLx<xU7g.jU7r>(nameEditor);
	    return true;
	}

	static YcCM()
	{
	    dLvA.DLvO.MTTr();
	    LcCL = pU1q.HU1M.edit_state.Size;
	}
    }
}
