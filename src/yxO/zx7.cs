namespace yxO
{
	/// <summary>
	/// Build B's base of the property panels (build A: yrEC.nrED). Only the members that build B's
	/// callers use are here.
	/// </summary>
	public abstract partial class zx7 : cwp.AwM
	{
		/// <summary>
		/// A one-row grid: the caption in a fitted column, then the control in a column of its own
		/// width, with spacing between them.
		/// </summary>
		public static GridDefinitions.GridDefinition Qj5t(object label, object control, int spacing = 2, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Micro)
		{
			GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition();
			grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
			grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fixed(((Qw3.kwG)control).Width, double.MinValue) });
			grid.tYj7(spacing);
			eCr.MCy caption = new eCr.MCy((string)label, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, size, true);
			grid.LYU6(new Qw3.kwG[] { caption, (Qw3.kwG)control });
			return grid;
		}
	}
}
