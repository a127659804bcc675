/*
 * A fixed-size button anchored to the lower right. It is usable only when the editor reports more
 * than one panel state. Its glyph is centred in its bounds and shifted by two units, and a click
 * while usable calls Editor.WcM4 and then LcDX().yc7F().
 */
namespace DcCO
{
    public class KcCU : jcDe.pcDn
    {
	/// <summary>
	/// Filled once by the static constructor from the delete glyph's size and used to centre that
	/// glyph in the button's bounds.
	/// </summary>
	public static readonly global::Geometry.Size2D EcCA;
	protected override Quaratia.Platform.ScalingMode gLav()
	{
	    return Quaratia.Platform.ScalingMode.FixedSize 
	    	| Quaratia.Platform.ScalingMode.FixedLowerRight;
	}

	public KcCU(qcku.YckS owner) : base(owner)
	{
	    dLvA.DLvO.MTTr();
	    LclB(32);
	}

	public override bool ALkC()
	{
	    if (!base.ALkC())
	    {
		return false;
	    }

	    // Even when the base check passes, a panel state count of 0 or 1 leaves the button
	    // unusable.
	    return Editor.zcbQ().NumberOfPanelStates > 1;
	}

	public override void KLZy(xAkU.PAk1 canvas)
	{
	    global::Geometry.Rect bounds = CclF(canvas);
	    Quaratia.Platform.ButtonRenderState renderState = JcD0();
	    using (Editor.vcOf(canvas, false))
	    {
		gUig.yUir.Current.MUBk(canvas
		    , eAZd.PAZt
		    	.Center(
		    	    EcCA
		    	    , bounds) 
			- new global::Quaratia.Geometry.Vector2D(0d, 2d)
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
	    // A click reaches this point only while the button is usable, and returning true reports
	    // the click as handled.
	    Editor.WcM4(false, false);
	    LcDX().yc7F();
	    return true;
	}

	static KcCU()
	{
	    dLvA.DLvO.MTTr();
	    EcCA = pU1q.HU1M.delete.Size;
	}
    }
}
