/*
 * Builds a one-row grid that combines a two-axis position selector, a pair of toggle buttons that
 * fix width and height, and a reset button, and keeps them consistent. A change from the selector
 * or a toggle goes to OnPositionChanged or OnFixButtonChanged. These set up a guard around the
 * shared isUpdating flag, reconcile the controls in UpdateStates and then raise the weakly held
 * change event. While isUpdating is true, every public setter ignores its input. Subscribers join
 * through njnF and leave through gjnS.
 */
using System;
using Quaratia.Platform;

namespace ubl
{
	public class Cbj : GridDefinitions.GridDefinition
	{
		private readonly Kxy.nbz positionSelector;
		private readonly sWC.MWO fixWidthButton;
		private readonly sWC.MWO fixHeightButton;
		private readonly sWC.MWO resetButton;
		private bool isUpdating;
		private EventHelpers.WeakEvent changedHandlers;

		public Cbj()
		{
			// The single row is fixed at 68. The columns are the 68-wide selector, then two fitted
			// columns for the fix panel and the reset button, matching the order passed to LYU6 at
			// the end.
			qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(68d, double.MinValue) });
			CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(68d, double.MinValue), GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
			tYj7(17d);

			positionSelector = new Kxy.nbz();
			positionSelector.Gjna(new EventHandler(OnPositionChanged));

			fixWidthButton = new sWC.MWO(t7O.c77.fix_width, new xrnm.wrnp(0d, 0d), false, false, (Func<PrKP.xrK4, PrKP.xrK4>)null);
			fixWidthButton.Toggle = true;
			fixWidthButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(51414));
			fixWidthButton.gYAi(new EventHandler(OnFixButtonChanged));

			fixHeightButton = new sWC.MWO(t7O.c77.fix_height, new xrnm.wrnp(0d, 0d), false, false, (Func<PrKP.xrK4, PrKP.xrK4>)null);
			fixHeightButton.Toggle = true;
			fixHeightButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(51492));
			fixHeightButton.gYAi(new EventHandler(OnFixButtonChanged));

			// Nested two-by-two grid that pairs each fix toggle with its label.
			GridDefinitions.GridDefinition fixPanel = new GridDefinitions.GridDefinition();
			fixPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
			fixPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
			fixPanel.vYrz(4d);
			fixPanel.tYj7(8d);

			eCr.MCy fixWidthLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(51572)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
			// The label reuses its button's tooltip text, so hovering either one shows the same
			// hint.
			fixWidthLabel.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(51414));

			eCr.MCy fixHeightLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(51594)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
			fixHeightLabel.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(51492));

			fixPanel.LYU6(new Qw3.kwG[] { fixWidthButton, fixWidthLabel, fixHeightButton, fixHeightLabel });

			sO9.UIBase fixHost = new sO9.UIBase(LayoutAlignment.FitCenter, LayoutAlignment.Fill, default(NrVy.prKz));
			fixHost.Padding = new NrVy.prKz(0d, 5d, 0d, 6d);
			fixHost.HorizontalAlignment = LayoutAlignment.FitCenter;
			fixHost.VerticalAlignment = LayoutAlignment.Fill;
			fixHost.Content = fixPanel;

			resetButton = new sWC.MWO(t7O.c77.reset, new xrnm.wrnp(0d, 0d), false, false, (Func<PrKP.xrK4, PrKP.xrK4>)null);
			// Starts with VYLW(false). UpdateStates later passes true once any control leaves its
			// default.
			resetButton.VYLW(false);
			resetButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(51618));
			resetButton.eYmH(new EventHandler<P57.H55>(OnResetClicked));

			sO9.UIBase resetHost = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Far, default(NrVy.prKz));
			resetHost.VerticalAlignment = LayoutAlignment.Far;
			resetHost.HorizontalAlignment = LayoutAlignment.Fit;
			resetHost.Content = resetButton;
			resetHost.Padding = new NrVy.prKz(14d, 0d, 0d, 0d);

			LYU6(new Qw3.kwG[] { positionSelector, fixHost, resetHost });
		}

		public global::System.Boolean ajnY()
		{
			return fixHeightButton.EYkM();
		}

		/// <summary>
		/// Ignored while a change is being reconciled, so outside writes cannot interleave with
		/// UpdateStates.
		/// </summary>
		public void Xjnn(global::System.Boolean value)
		{
			if (isUpdating)
				return;
			fixHeightButton.lYka(value);
		}

		public global::System.Boolean BjnI()
		{
			return fixWidthButton.EYkM();
		}

		public void EjnE(global::System.Boolean value)
		{
			if (isUpdating)
				return;
			fixWidthButton.lYka(value);
		}

		public global::Quaratia.Platform.Position rjn1()
		{
			return positionSelector.gjnT();
		}

		/// <summary>
		/// UpdateStates pairs this axis with Position.Left and the fix-width toggle.
		/// </summary>
		public void qjnu(global::Quaratia.Platform.Position value)
		{
			if (isUpdating)
				return;
			positionSelector.cjnZ(value);
		}

		public global::Quaratia.Platform.Position JjnR()
		{
			return positionSelector.YjnW();
		}

		/// <summary>
		/// UpdateStates pairs this axis with Position.Top and the fix-height toggle.
		/// </summary>
		public void qjni(global::Quaratia.Platform.Position value)
		{
			if (isUpdating)
				return;
			positionSelector.Vjnw(value);
		}

		private void OnPositionChanged(global::System.Object sender, global::System.EventArgs e)
        {
            if (isUpdating)
				return;
				
			// The guard is built from the InEvent callback and the current flag. It is disposed in
			// the finally block even if UpdateStates or a handler throws.
			Disposal.DisposableAction loadingGuard = Disposal.DisposableAction.Set(new sHu.JHH<bool>(InEvent), isUpdating);
			try
			{
				// True tells UpdateStates that the selector moved, so a conflicting fix toggle
				// gives way.
				UpdateStates(true);
				if (changedHandlers != null) changedHandlers.Raise(this, EventArgs.Empty);
			}
			finally
			{
			    if (null != loadingGuard)
    				((IDisposable)loadingGuard).Dispose();
			}
		}

		private void OnFixButtonChanged(global::System.Object sender, global::System.EventArgs e)
        {
            if (isUpdating)
				return;
				
			Disposal.DisposableAction loadingGuard = Disposal.DisposableAction.Set(new sHu.JHH<bool>(ButtonInEvent), isUpdating);
			try
			{
				// False tells UpdateStates that a toggle moved, so the conflicting position is
				// moved instead.
				UpdateStates(false);
				if (changedHandlers != null) changedHandlers.Raise(this, EventArgs.Empty);
			}
			finally
			{
			    if (null != loadingGuard)
    				((IDisposable)loadingGuard).Dispose();
			}
        }

        /// <summary>
        /// Example: the first position passes hqRf and fix width is on. After a selector change,
        /// EjnE(false) is called. After a toggle change, the first position is set to Left instead.
        /// The second axis follows the same rule with fqRT, fix height and Top.
        /// </summary>
        private void UpdateStates(bool selectorChanged)
        {
            if (l50.i5Q.hqRf(rjn1()) && BjnI())
            {
                if (selectorChanged)
                    EjnE(false);
                else
                    positionSelector.cjnZ(Position.Left);
            }

            if (l50.i5Q.fqRT(JjnR()) && ajnY())
            {
                if (selectorChanged)
                    Xjnn(false);
                else
                    positionSelector.Vjnw(Position.Top);
            }

            // OjnL receives the inverse of the fix-width state, and wjnK the inverse of the
            // fix-height state.
            positionSelector.OjnL(!BjnI());
            positionSelector.wjnK(!ajnY());

            // Passes true when either toggle is on or either position differs from
            // default(Position), and false otherwise.
            resetButton.VYLW(ajnY() || BjnI()
                || positionSelector.gjnT() != default(Position)
                || positionSelector.YjnW() != default(Position));
        }

        private void OnResetClicked(object sender, P57.H55 e)
        {
            // Resets the selector, then clears both toggles through lYka.
            positionSelector.Reset();
            fixWidthButton.lYka(false);
            fixHeightButton.lYka(false);
        }

		public void njnF(global::System.EventHandler value)
		{
			// The weak event list is created lazily on the first subscription. Add is passed true.
			if (changedHandlers == null)
				changedHandlers = new global::EventHelpers.WeakEvent();
			changedHandlers.Add(value, true);
		}

		public void gjnS(global::System.EventHandler value)
		{
			// Unsubscribing before anyone has subscribed does nothing.
			if (changedHandlers == null)
				return;
			changedHandlers.Remove(value);
		}

		/// <summary>
		/// InEvent and ButtonInEvent both write the same shared isUpdating flag.
		/// </summary>
		private void InEvent(bool flag)
		{
			isUpdating = flag;
		}

		private void ButtonInEvent(bool flag)
		{
			isUpdating = flag;
		}
	}
}
