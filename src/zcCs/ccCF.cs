/*
 * Draws a dynamic panel state's name as a button on the diagram and redraws it whenever that state
 * raises its change event. It also sizes and creates the inline editor used to rename the state.
 * The button for the editor's current state gets its own text color, and its editor width reaches
 * toward the toolbar.
 */
namespace zcCs
{
    public class ccCF : jcDe.pcDn
        , iVn9.sVns
    {
	private SyMy.ByMI panelState;
	private static readonly global::Quaratia.Geometry.Vector2D nameOffset;
	private bool isLeftAligned;
	public override bool Visible {
	    get
	    {
		return base.Visible;
	    }
	    set
	    {
		base.Visible = value;
		// The element from LcDX().tc7B() is hidden and shown together with the button.
		LcDX().tc7B().Visible = value;
	    }
	}
	protected override Quaratia.Platform.ScalingMode gLav()
	{
	    if (isLeftAligned)
	    {
		return Quaratia.Platform.ScalingMode.FixedUpperLeft
		    | Quaratia.Platform.ScalingMode.FixedSize;
	    }
	    return Quaratia.Platform.ScalingMode.FixedUpperRight
		| Quaratia.Platform.ScalingMode.FixedSize;
	}

	internal static FontServices.FontSpec Font
	{
	    get
	    {
		return gUig.yUir.Current.zLpe();
	    }
	}
	public ccCF(qcku.YckS owner, SyMy.ByMI state) : base(owner)
	{
	    dLvA.DLvO.MTTr();
	    ucCB(state);
	    LclB(16);
	}

	public SyMy.ByMI mcCi()
	{
	    return panelState;
	}

	public void ucCB(SyMy.ByMI state)
	{
	    // The handler is removed from the previous state first, so a replaced state no longer
	    // triggers redraws of this button.
	    if (panelState != null)
	    {
		panelState.zIR8(new System.EventHandler(OnStateChanged));
	    }
	    panelState = state;
	    if (panelState != null)
	    {
		panelState.UIR4(new System.EventHandler(OnStateChanged));
	    }
	    else
	    {
		// When the state is null, the button is passed to Editor.ucAO instead of being subscribed.
		Editor.ucAO(this);
	    }
	}

	private bool IsCurrentState()
	{
	    return mcCi() == Editor.rcbX();
	}
	private string GetStateName()
	{
	    return mcCi().Name;
	}


	private void OnStateChanged(object sender
	    , System.EventArgs e)
	{
	    pcCH();
	}

	public override void KLZy(xAkU.PAk1 canvas)
	{
	    global::Geometry.Rect bounds = CclF(canvas);
	    KABK.fABu textColor;
	    // Color priority is the selected color when both NcDK() and ALkC() hold, then the
	    // current-state color, then the default text color.
	    if (NcDK() && ALkC())
	    {
		textColor = gUig.yUir.zUBD().IconSelectedColor;
	    }
	    else if (IsCurrentState())
	    {
		textColor = OUrW.oUr0.GUNC();
	    }
	    else
	    {
		textColor = gUig.yUir.zUBD().DefaultTextColor;
	    }
	    using (Editor.vcOf(canvas, false))
	    {
		canvas.PFgp(GetStateName(), Font
		        , textColor.pABp()
			, bounds
			, new EAnD.cAn7(
			    Quaratia.Platform.AxStringAlignment.Near
			    , Quaratia.Platform.AxStringAlignment.Near
			    , Quaratia.Platform
				.AxStringTrimming
				.EllipsisCharacter
			, Quaratia.Platform
			    .Drawing
			    .AxStringFormatFlags.None));
	    }
	}

	private double GetTrailingMargin()
	{
	    // Eight units divided by zoom, rounded away from zero: zoom 2 gives 4, zoom 0.5 gives 16,
	    // and zoom 3 gives 3.
	    return global::Utilities.Numerics.NumericExtensions.Round(8d * (1d / Editor.Zoom), 0
		, System.MidpointRounding.AwayFromZero);
	}

	internal global::Geometry.Size2D McCT()
	{
	    if (!IsCurrentState())
	    {
		return wclE().Size;
	    }
	    global::Geometry.Rect toolbarBounds = eAZd.PAZt
		.zAZk(
		    LcDX().Fc7b().wclE()
		    , LcDX().Tc7T().wclE()
		    , true);
	    global::Geometry.Rect bounds = wclE();
	    // For example, a toolbar-side Left of 300, a button Left of 100 and zoom 1 give a width of
	    // 300 - 100 - 8 = 192, with the button's own height.
	    return new global::Geometry.Size2D(toolbarBounds.Left - bounds.Left 
		    - GetTrailingMargin(), bounds.Height);
	}

	public GcCf.ucCQ GcCj()
	{
	    return new GcCf
	    		.ucCQ(Editor, this);
	}

	public override bool FLae(global::Quaratia.Geometry.Vector2D point)
	{
	    if (ALkC())
	    {
		Editor.RcLH(mcCi(), null);
	    }
	    // Always returns false, passing the state to Editor.RcLH only when ALkC() holds.
	    return false;
	}

	public void QLS6()
	{
	    pcCH();
	}

	static ccCF()
	{
	    dLvA.DLvO.MTTr();
	    nameOffset = new global::Quaratia.Geometry.Vector2D(0d, 20d);
	}
    }
}
