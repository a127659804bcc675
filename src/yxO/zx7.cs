namespace yxO
{
	/// <summary>
	/// Build B's base of the property panels (build A: yrEC.nrED). Only the members that build B's
	/// callers use are here.
	/// </summary>
	public abstract partial class zx7 : cwp.AwM
	{
		/// <summary>
		/// The control above its caption, centred. If the caption is wider than the control, the
		/// control is centred in a box of the caption's width, so the column widths line up
		/// (build A: nrED.rrtb).
		/// </summary>
		public static cwp.AwM oj58(object control, object label)
		{
			Qw3.kwG content = (Qw3.kwG)control;
			double contentWidth = content.Width;
			double labelWidth = Qw3.kwG.cYUn(label, hOX.TOf.Current.EqHg(), 10000d, true).Width;
			if (labelWidth > contentWidth)
			{
				sO9.UIBase centered = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Stretch, default(NrVy.prKz));
				centered.Size = new xrnm.wrnp(labelWidth, content.Height);
				centered.Content = content;
				content = centered;
			}
			cwp.AwM panel = new cwp.AwM(true, 3d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
			eCr.MCy caption = new eCr.MCy((string)label, null, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Micro, true);
			panel.LYU6(new Qw3.kwG[] { content, caption });
			panel.Width = System.Math.Max(labelWidth, contentWidth);
			return panel;
		}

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
