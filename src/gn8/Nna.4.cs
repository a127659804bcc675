/*
 * Builds the property-panel sections for shape styling: border (fill, thickness, an overflow popup
 * with line pattern, line ends and visibility), corner radius with its toggle, opacity and
 * bullets. nj6z stores the pattern chooser, visibility control and popup in the fields rjxK, Djxo
 * and Fjxh. The overflow handlers later read those fields through ShowBorderOptions, so nj6z must
 * run before the overflow button is used. Two nested controls follow. bZD is a colour swatch row
 * that reports edits through a weakly held Changed event. iZt is a pan and zoom panel that mirrors
 * a Screenshot's pan once LOo0 has subscribed it.
 */
using System;
using System.Collections.Generic;

namespace gn8
{
	public partial class Nna : yxO.zx7
	{
		/// <summary>
		/// Lays out one Fit row with three columns: the fill control in the Star column, then the
		/// icon-plus-thickness pair, then the trailing control. The whole grid is 230 wide. fill,
		/// thickness and trailing are typed object but are cast to Qw3.kwG, so any other type
		/// throws InvalidCastException when the method runs.
		/// </summary>
		public static Qw3.kwG kj6t(object fill, object thickness, object trailing, Qw3.kwG spare1 = null, Qw3.kwG spare2 = null)
		{
			var section = new Quaratia.Controls.SectionHeading(DfF.nf1.i2JE(fraD.xraI.qESJ(63606)), fraD.xraI.qESJ(36966), false, false, -1d, false);
			var outerGrid = new GridDefinitions.GridDefinition();
			outerGrid.Width = 230d;
			outerGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
			outerGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
			outerGrid.PYL2(new NrVy.prKz(15d, 0d, 15d, 17d));
			var thicknessGrid = new GridDefinitions.GridDefinition();
			thicknessGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
			// Fixed columns of 9 and 30 size the thickness icon and the thickness spin box.
			thicknessGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(9d, double.MinValue), GridSizing.GridSize.Fixed(30d, double.MinValue) });
			thicknessGrid.tYj7(3d);
			var thicknessIcon = new sWC.MWO(t7O.c77.border_thickness, xrnm.wrnp.ncIT, false, false, (Func<PrKP.xrK4, PrKP.xrK4>)null);
			thicknessIcon.uYkm(false);
			thicknessIcon.NYkL(false);
			thicknessIcon.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(36842));
			thicknessGrid.LYU6(new Qw3.kwG[] { thicknessIcon, (Qw3.kwG)thickness });
			((Qw3.kwG)trailing).PYL2(new NrVy.prKz(24d, 0d, 0d, 0d));
			var fillHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz));
			fillHost.Content = (Qw3.kwG)fill;
			outerGrid.LYU6(new Qw3.kwG[] { fillHost, thicknessGrid, (Qw3.kwG)trailing });
			var gridHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz));
			gridHost.Content = outerGrid;
			section.Content = gridHost;
			return section;
		}

		private Qw3.kwG nj6z()
		{
			// The thickness box is created with 0L, 10000L and 32d; njsO passes the same values
			// for the corner radius.
			Quaratia.NumericSpinBox thickness = bj5S(0L, 10000L, 32d, Quaratia.Constants.PName.BORDER_WIDTH, null, Quaratia.Platform.ControlSize.Regular, false, null);
			var patternLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(63622)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Micro, true);
			// Kept in rjxK so ShowBorderOptions can reselect the current pattern each time the
			// popup opens. The array pairs each LineStyle with its preview image, eight entries in
			// order from Solid to Dot.
			rjxK = Sj5c((object)Quaratia.Platform.LineStyle.None, Quaratia.Constants.PName.LINE_PATTERN, 0, new Qw3.kwG[]
			{
				Xj5e((object)Quaratia.Platform.LineStyle.Solid, t7O.c77.linePattern_0),
				Xj5e((object)Quaratia.Platform.LineStyle.LongDash, t7O.c77.linePattern_1),
				Xj5e((object)Quaratia.Platform.LineStyle.MediumDash, t7O.c77.linePattern_2),
				Xj5e((object)Quaratia.Platform.LineStyle.ShortDash, t7O.c77.linePattern_3),
				Xj5e((object)Quaratia.Platform.LineStyle.DashDot, t7O.c77.linePattern_4),
				Xj5e((object)Quaratia.Platform.LineStyle.DashDotDot, t7O.c77.linePattern_5),
				Xj5e((object)Quaratia.Platform.LineStyle.LongDashShortDash, t7O.c77.linePattern_6),
				Xj5e((object)Quaratia.Platform.LineStyle.Dot, t7O.c77.linePattern_7)
			}, null);
			rjxK.PYL2(new NrVy.prKz(0d, 0d, 0d, 19d));
			rjxK.eYL5(118d);
			sWC.MWO fill = OjSN(t7O.c77.pencil_with_knockout, hOX.TOf.Uqam().PrimaryBorderColor, Quaratia.Constants.PName.BORDER_FILL, Quaratia.Platform.ControlSize.RegularWide, Quaratia.Platform.ControlContext.Panel, "");
			Djxo = rjSf(Quaratia.Constants.PName.BORDER_VISIBILITY, "");
			sWC.MWO ends = gjSZ(null, Quaratia.Constants.PName.LINE_ENDS, Quaratia.Platform.ControlSize.Micro, Quaratia.Platform.ControlContext.Panel, "", DfF.nf1.i2JE(fraD.xraI.qESJ(63640)), true);
			ends.eYL5(100d);
			var arrowsImage = new uC2.ImagePanel(t7O.c77.arrows);
			var arrowsLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(63668)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Micro, true);
			var arrowsRow = new cwp.AwM(false, 8d, true, (IEnumerable<Qw3.kwG>)null);
			arrowsRow.LYU6(new Qw3.kwG[] { arrowsImage, arrowsLabel });
			var overflow = new sWC.MWO(t7O.c77.overflow_icon, xrnm.wrnp.ncIT, false, false, (Func<PrKP.xrK4, PrKP.xrK4>)null);
			overflow.uYkm(false);
			// A single 20x20 size is handed to LYL7 and also given to the overflow button.
			var iconSize = new xrnm.wrnp(20d, 20d);
			LYL7(iconSize);
			overflow.Size = iconSize;
			overflow.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(63684));
			// Both press and click lead to ShowBorderOptions; only the press path is gated by
			// yYLP().
			overflow.eYmH(new EventHandler<P57.H55>(OnOverflowPressed));
			overflow.UYAu(new EventHandler<K7T.C7v>(OnOverflowClicked));
			var popupContent = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Far, Quaratia.Platform.LayoutAlignment.Far, default(NrVy.prKz));
			popupContent.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			popupContent.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			var grid = new GridDefinitions.GridDefinition();
			grid.Width = 255d;
			grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
			grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
			grid.PYL2(new NrVy.prKz(16d, 12d, 20d, 22d));
			grid.vYrz(16d);
			// The popup title is upper-cased and uses the colour from hOX.TOf.Current.IqHu().
			var title = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(63726)).ToUpper(), hOX.TOf.Current.IqHu(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			var patternColumn = new cwp.AwM(true, 4d, true, (IEnumerable<Qw3.kwG>)null);
			patternColumn.PYL2(new NrVy.prKz(0d, 0d, 20d, 0d));
			var endsHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz));
			endsHost.Content = ends;
			patternColumn.LYU6(new Qw3.kwG[] { patternLabel, rjxK, arrowsRow, endsHost });
			var visibilityColumn = new cwp.AwM(true, 10d, true, (IEnumerable<Qw3.kwG>)null);
			var visibilityLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(63758)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Micro, true);
			visibilityColumn.LYU6(new Qw3.kwG[] { visibilityLabel, Djxo });
			// Two Fit columns and four children: the blank Qw3.kwG takes the cell beside the
			// title, so the title stands alone in its row while the pattern and visibility columns
			// share the next one.
			grid.LYU6(new Qw3.kwG[] { title, new Qw3.kwG(), patternColumn, visibilityColumn });
			popupContent.lYUx(grid, true);
			var popup = new nWe.TWr(true);
			popup.WYRZ(true);
			popup.cYRs(overflow);
			// The offset of (0, overflow.Height) places the popup's origin one button-height below
			// its anchor, the overflow button.
			popup.RYRn(new irxv.srxh(0d, overflow.Height));
			popup.LYRm(popupContent);
			// Stored for ShowBorderOptions; until this assignment Fjxh has not been set by this
			// code.
			Fjxh = popup;
			// The overflow button is passed as the trailing control, so it gets the 24-unit margin
			// applied in kj6t.
			return kj6t(fill, thickness, overflow, null, null);
		}

		private void OnOverflowPressed(object sender, EventArgs e)
		{
			// When yYLP() is false the press is ignored; a click still reaches ShowBorderOptions
			// through OnOverflowClicked.
			if (!yYLP())
			{
				return;
			}
			ShowBorderOptions();
		}

		private void ShowBorderOptions()
		{
			// Nothing is refreshed or shown when Fjxh.jYlD() returns false.
			if (!Fjxh.jYlD())
			{
				return;
			}
			// The value read through Controller for the entry RjyT holds for rjxK is mapped back
			// to a key with Kjya.GetKeyFromValue. The chooser therefore reflects the current style
			// rather than the last pick.
			rjxK.DYSt(Kjya.GetKeyFromValue(Controller.icmT(RjyT[rjxK]).uF5J()));
			// Both controls are synced before Host.vYTY shows the popup, so it never opens with
			// stale values.
			Djxo.sFr9(Controller.Style[Djxo.NFvG()]);
			Host.vYTY(Fjxh);
		}

		protected void OnOverflowClicked(object sender, EventArgs e)
		{
			ShowBorderOptions();
		}

		/// <summary>
		/// Static, so other panels can reuse it: the editor is wrapped with a label into a
		/// horizontal row placed in the section header. If toggle is non-null it is added after the
		/// editor with a 24-unit left gap and the same label text nj6z uses for visibility. A null
		/// toggle yields a header holding only the editor.
		/// </summary>
		public static Quaratia.Controls.SectionHeading AjsG(object editor, Qw3.kwG toggle = null)
		{
			var section = new Quaratia.Controls.SectionHeading(DfF.nf1.i2JE(fraD.xraI.qESJ(63782)), fraD.xraI.qESJ(63798), false, false, -1d, false);
			cwp.AwM editorRow = yxO.zx7.oj58(editor, DfF.nf1.i2JE(fraD.xraI.qESJ(63828)));
			var row = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			row.Vertical = false;
			row.PYL2(VjsL());
			row.lYUx(editorRow, true);
			if (toggle != null)
			{
				cwp.AwM toggleRow = yxO.zx7.oj58(toggle, DfF.nf1.i2JE(fraD.xraI.qESJ(63758)));
				toggleRow.PYL2(new NrVy.prKz(24d, 0d, 0d, 0d));
				row.lYUx(toggleRow, true);
			}
			var column = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			column.NYxC(17d);
			column.Width = Ajso();
			column.lYUx(row, true);
			section.HeaderControl = column;
			return section;
		}

		/// <summary>
		/// Pairs a corner radius spin box with a corner visibility toggle via AjsG.
		/// </summary>
		private Quaratia.Controls.SectionHeading njsO()
		{
			return AjsG(bj5S(0L, 10000L, 32d, Quaratia.Constants.PName.CORNER_RADIUS, null, Quaratia.Platform.ControlSize.Regular, false, null), gjSZ(t7O.c77.corner_toggle, Quaratia.Constants.PName.CORNER_VISIBILITY, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Panel, "", "", true));
		}

		/// <summary>
		/// A 230-wide column holding one opacity control, built from Yj5y with 0, 100 and 10,
		/// centred inside the section content.
		/// </summary>
		private Quaratia.Controls.SectionHeading djs2()
		{
			var section = new Quaratia.Controls.SectionHeading(DfF.nf1.i2JE(fraD.xraI.qESJ(63844)), fraD.xraI.qESJ(56222), false, false, -1d, false);
			var column = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			column.Vertical = true;
			column.NYxC(17d);
			column.Width = 230d;
			column.PYL2(new NrVy.prKz(0d, 0d, 15d, 12d));
			wKd.sK3 opacity = Yj5y("", 0d, 100d, 10d, Quaratia.Constants.PName.OPACITY);
			column.lYUx(opacity, true);
			var columnHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz));
			columnHost.Content = column;
			section.Content = columnHost;
			return section;
		}

		/// <summary>
		/// Only a header control is set; the section gets no content.
		/// </summary>
		private Quaratia.Controls.SectionHeading Qjsg()
		{
			var section = new Quaratia.Controls.SectionHeading(DfF.nf1.i2JE(fraD.xraI.qESJ(63862)), null, false, false, -1d, false);
			section.HeaderControl = Fj5i(Quaratia.Constants.PName.BULLETS, t7O.c77.bullets, true, true, default(irxv.srxh), DfF.nf1.i2JE(fraD.xraI.qESJ(36522)));
			return section;
		}

		/// <summary>
		/// A horizontal row holding a colour swatch and a pick button taken from one YCl.NCj
		/// picker; edits to the swatch are re-raised as Changed.
		/// </summary>
		private class bZD : cwp.AwM
		{
			/// <summary>
			/// Listeners are held through WeakEvents.WeakEvent, so subscribing does not go through
			/// an ordinary multicast delegate field.
			/// </summary>
			private readonly WeakEvents.WeakEvent<EventArgs> changedHandlers;
			private readonly pCw.ECW swatch;

			public event EventHandler<EventArgs> Changed
			{
				add { changedHandlers.Add(value, true); }
				remove { changedHandlers.Remove(value); }
			}

			protected virtual void OnChanged(EventArgs e)
			{
				changedHandlers.Raise(this, e);
			}

			public pCw.ECW Swatch => swatch;

			public bZD(Nna owner, xrnm.wrnp swatchSize) : base(true, 0d, true, (IEnumerable<Qw3.kwG>)null)
			{
				changedHandlers = new WeakEvents.WeakEvent<EventArgs>();
				Vertical = false;
				NYxC(5d);
				var picker = new YCl.NCj(false);
				// The swatch is the picker's own gYYm instance; its clear request and the picker's
				// xYYU button are wired below.
				swatch = picker.gYYm;
				Swatch.VYqC(swatchSize);
				var buttonsHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Far, Quaratia.Platform.LayoutAlignment.Far, default(NrVy.prKz));
				buttonsHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
				buttonsHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
				Swatch.KYYn(new EventHandler(OnSwatchChanged));
				var buttons = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
				buttons.Vertical = false;
				buttons.NYxC(5d);
				picker.xYYU.vYdR(Quaratia.Platform.ControlContext.ImageControl);
				picker.xYYU.eYmH(new EventHandler<P57.H55>(OnPickPressed));
				picker.gYYm.nYYE(new EventHandler(OnClearRequested));
				buttons.lYUx(picker.xYYU, true);
				buttonsHost.lYUx(buttons, true);
				LYU6(new Qw3.kwG[] { Swatch, buttonsHost });
			}

			private void OnSwatchChanged(object sender, EventArgs e)
			{
				// The swatch's own event args are discarded; subscribers always receive
				// EventArgs.Empty.
				OnChanged(EventArgs.Empty);
			}

			private void OnPickPressed(object sender, EventArgs e)
			{
				// A null result from IO4d means nothing was chosen, and the swatch is left
				// unchanged.
				Yl3.ImageAsset? color = uBJ.YBo.IO4d(true);
				if (!color.HasValue)
				{
					return;
				}
				Swatch.dYYG(color.Value);
			}

			private void OnClearRequested(object sender, EventArgs e)
			{
				// Clearing assigns Yl3.ImageAsset.Default rather than null.
				Swatch.dYYG(Yl3.ImageAsset.Default);
			}
		}

		private partial class iZt : cwp.AwM
		{
			private readonly cwp.AwM dOKE;
			private readonly LOj.XOw UOKe;
			private readonly Quaratia.NumericSpinBox XOK1;
			private readonly Quaratia.NumericSpinBox nOKu;
			private readonly Quaratia.NumericSpinBox LOKl;
			/// <summary>
			/// The owning Nna is kept but not read in the code here.
			/// </summary>
			private Nna oOKR;

			internal cwp.AwM Coordinates => dOKE;

			internal LOj.XOw Header => UOKe;

			/// <summary>
			/// PanX, PanY and Zoom are write-only; they only set the matching spin box's Value.
			/// </summary>
			internal double PanX
			{
				set { XOK1.Value = value; }
			}

			internal double PanY
			{
				set { nOKu.Value = value; }
			}

			internal double Zoom
			{
				set { LOKl.Value = value; }
			}

			public iZt(Nna owner) : base(true, 0d, true, (IEnumerable<Qw3.kwG>)null)
			{
				oOKR = owner;
				NYxC(17d);
				Width = 230d;
				var header = new LOj.XOw(DfF.nf1.i2JE(fraD.xraI.qESJ(191070)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
				header.Aqvp(Quaratia.Platform.ControlSize.Small);
				UOKe = header;
				Header.eqvX(new EventHandler(qOot));
				var coordinates = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
				coordinates.Vertical = false;
				coordinates.NYxC(11d);
				dOKE = coordinates;
				var panX = new Quaratia.NumericSpinBox(true);
				panX.Xq8y(Quaratia.Platform.ControlSize.Regular);
				panX.SetIntegerOnly(true);
				panX.Width = 29d;
				panX.oqCu(false);
				XOK1 = panX;
				XOK1.SYKr(new EventHandler(COoz));
				XOK1.Dq88(new EventHandler<f5i.F5X>(COoz));
				var panY = new Quaratia.NumericSpinBox(true);
				panY.Xq8y(Quaratia.Platform.ControlSize.Regular);
				panY.SetIntegerOnly(true);
				panY.Width = 29d;
				panY.oqCu(false);
				nOKu = panY;
				nOKu.SYKr(new EventHandler(BOKj));
				nOKu.Dq88(new EventHandler<f5i.F5X>(BOKj));
				var zoom = new Quaratia.NumericSpinBox(true);
				zoom.Xq8y(Quaratia.Platform.ControlSize.Regular);
				zoom.SetIntegerOnly(true);
				// Zoom is wider than the pan boxes, 40 against 29.
				zoom.Width = 40d;
				zoom.oqCu(false);
				zoom.PqCC(fraD.xraI.qESJ(19288));
				LOKl = zoom;
				LOKl.SYKr(new EventHandler(DOKG));
				LOKl.Dq88(new EventHandler<f5i.F5X>(DOKG));
				Coordinates.LYU6(new Qw3.kwG[]
				{
					yxO.zx7.Qj5t(DfF.nf1.i2JE(fraD.xraI.qESJ(31700)), XOK1, 2, Quaratia.Platform.ControlSize.Micro),
					yxO.zx7.Qj5t(DfF.nf1.i2JE(fraD.xraI.qESJ(31706)), nOKu, 2, Quaratia.Platform.ControlSize.Micro),
					yxO.zx7.Qj5t(DfF.nf1.i2JE(fraD.xraI.qESJ(158858)), LOKl, 2, Quaratia.Platform.ControlSize.Micro)
				});
				LYU6(new Qw3.kwG[] { Header, Coordinates });
			}

			/// <summary>
			/// Unsubscribes what LOo0 added. A new delegate is removable because delegate equality
			/// compares target and method, so calls should be paired to avoid duplicate or leftover
			/// handlers.
			/// </summary>
			public void COoN(Quaratia.DocumentModel.Objects.Screenshot screenshot)
			{
				screenshot.PanChanged -= new EventHandler(OnPanChanged);
				screenshot.ZoomChanged -= new EventHandler(ROo8);
			}

			public void LOo0(Quaratia.DocumentModel.Objects.Screenshot screenshot)
			{
				screenshot.PanChanged += new EventHandler(OnPanChanged);
				screenshot.ZoomChanged += new EventHandler(ROo8);
			}

			private void OnPanChanged(object sender, EventArgs e)
			{
				// Assumes the sender is a Screenshot; any other sender throws
				// InvalidCastException.
				var screenshot = (Quaratia.DocumentModel.Objects.Screenshot)sender;
				// Both axes are copied on each pan change, even if only one of them moved.
				XOK1.Value = screenshot.PanX;
				nOKu.Value = screenshot.PanY;
			}
		}
	}
}
