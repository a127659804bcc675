/*
 * Builds and drives a fill editor panel. From top to bottom it holds a header (picker header
 * content, a three-way mode selector or a title, an optional close button), a colour picker with a
 * gradient stop editor inside it, and swatch sections for favourites, presets and recent shades.
 * The selector index 0, 1 or 2 sets the mode flags: 1 and 2 turn on the stop editor, and JpZ reads
 * back a solid colour, a linear gradient or a radial gradient to match. Picker edits, swatch
 * clicks and FpC all end in tpT or CommitFill, which raise the fill-changed event and invalidate
 * the panel. The favourite lists are backed by static collections on NxQk, so all instances edit
 * the same lists.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using VnM;
using Eff;
using Qf6;
using V0H;
using U7u;
using r7A;
using yHa;
using GnV;
using GxQJ;
using rVz;
using global::Events;
using SxQx = global::Quaratia.RectD;
using VxDz;
using wxDc;
using hVv;
using uvO;
using Tto;
using VnI;
using QxQ9;
using Wgh;
using nxAg;

namespace t78
{
	/// <summary>
	/// Rows are added through AddControl in the order header, separator, picker, separator,
	/// sections; jni is also used for the inner sections container.
	/// </summary>
	public class U7a : jni
	{
		private wfO closeButton;

		private QfZ modeSelector;

		private TextLabel titleLabel;

		private m7q colorPicker;

		/// <summary>
		/// Assigned in BuildLayout only after colorPicker exists; eph returns early while it is
		/// still null.
		/// </summary>
		private GradientEditing.GradientEditor stopEditor;

		/// <summary>
		/// Favourite lists for modes 0, 1 and 2; only one at a time is placed in swatchSection,
		/// chosen by OnModeChanged.
		/// </summary>
		private ColorSwatchGrid.ContextMenuSwatchGrid firstSwatchList;

		private ColorSwatchGrid.ContextMenuSwatchGrid secondSwatchList;

		private ColorSwatchGrid.ContextMenuSwatchGrid thirdSwatchList;

		/// <summary>
		/// Shade grid whose BaseColor follows the last committed colour, set by tpT and ApplyColor.
		/// </summary>
		private ColorSwatchGrid.ShadeGrid recentColors;

		private ColorSwatchGrid presetList;

		private oHu swatchSection;

		private JnP header;

		/// <summary>
		/// Set before BuildLayout runs; when true no close button is created, the header's fourth
		/// cell gets an empty JnP, and LCP1 returns an empty list.
		/// </summary>
		private readonly bool isEmbedded;

		/// <summary>
		/// OnModeChanged reads it to restore the picker colour when switching to mode 0; only tpa
		/// writes it, and tpT and CommitFill leave it unchanged.
		/// </summary>
		private NxQk currentFill;

		/// <summary>
		/// Selector labels, filled once by the static constructor in the order of selector indices
		/// 0, 1, 2.
		/// </summary>
		private static readonly string firstModeText;

		private static readonly string secondModeText;

		private static readonly string thirdModeText;

		private readonly qVm changedHandlers;

		/// <summary>
		/// Created on the first Cpr call, so Lpp, Close and OnCloseClicked use null-conditional
		/// calls and do nothing before any handler is added.
		/// </summary>
		private global::Events.WeakEvent<C20.a2t> closeHandlers;

		/// <summary>
		/// When false, JpZ forces solid colours to alpha 255.
		/// </summary>
		private bool alphaEnabled;

		public JnP yp4()
		{
			return header;
		}

		private void SetHeader(JnP value)
		{
			header = value;
		}

		internal NxQk qpx()
		{
			return currentFill;
		}

		internal void tpa(NxQk value)
		{
			currentFill = value;
		}

		public void hpU(EventHandler handler)
		{
			changedHandlers.Add(handler, true);
		}

		public void FpY(EventHandler handler)
		{
			changedHandlers.Remove(handler);
		}

		public void Cpr(EventHandler<C20.a2t> handler)
		{
			if (closeHandlers == null)
			{
				closeHandlers = new global::Events.WeakEvent<C20.a2t>();
			}
			closeHandlers.Add(handler, true);
		}

		public void Lpp(EventHandler<C20.a2t> handler)
		{
			closeHandlers?.Remove(handler);
		}

		/// <summary>
		/// Fields that BuildLayout reads must be set first: listPadding for the swatch list
		/// margins, mXo for the picker's DiagramEditor, and isEmbedded for the close button. For
		/// that reason the build call comes last.
		/// </summary>
		public U7a(IEnumerable<NxQk> presets, IEnumerable<hxuX.Dxup> firstSwatches, IEnumerable<Gx7D.LinearGradient> secondSwatches, IEnumerable<Jx7p.ThreePointGradient> thirdSwatches, PM6.RMZ diagramEditor, bool embedded = false)
			: base(true, 0.0, true, null)
		{
			txDm.oWct5B();
			changedHandlers = new qVm();
			listPadding = new SxQx(0.0, 5.0, 0.0, 5.0);
			fillChangedHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<NxQk>>();
			stopIndexChangedHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<int>>();
			modeChangedHandlers = new qVm();
			// Starts as an empty array rather than null.
			IX8 = new gxqi.Qxqy[0];
			mXo = diagramEditor;
			isEmbedded = embedded;
			BuildLayout(presets, firstSwatches, secondSwatches, thirdSwatches);
		}

		public bool Spg()
		{
			return !colorPicker.Vrb.SAY();
		}

		/// <summary>
		/// Changes reported by the picker's Vrb part are re-raised to changedHandlers with this
		/// panel as the sender.
		/// </summary>
		private void OnColorPickerChanged(object sender, EventArgs e)
		{
			RaiseChanged(e);
		}

		private void RaiseChanged(EventArgs e)
		{
			changedHandlers.Raise(this, e);
		}

		private void OnCloseClicked(object sender, C20.a2t e)
		{
			closeHandlers?.Raise(this, e);
		}

		public bool Vpk()
		{
			return alphaEnabled;
		}

		/// <summary>
		/// The flag is kept here for JpZ and is also passed on to the picker.
		/// </summary>
		public void Ep3(bool value)
		{
			alphaEnabled = value;
			colorPicker.brP(value);
		}

		public int wpK()
		{
			return colorPicker.Qr3();
		}

		private bool modeSelectorVisible;

		/// <summary>
		/// Suppression flag: while it is true, OnColorChanged and OnSwatchClicked return at once.
		/// FpC and ips write it through SetSuppressed and SetSuppressedForStops inside guard
		/// scopes.
		/// </summary>
		public bool WXK;

		private SxQx listPadding;

		private bool isRefreshing;

		private readonly global::Events.WeakEvent<S2p.ValueEventArgs<NxQk>> fillChangedHandlers;

		private readonly global::Events.WeakEvent<S2p.ValueEventArgs<int>> stopIndexChangedHandlers;

		public void BpQ(int value)
		{
			colorPicker.Vr1(value);
		}

		public bool mpE()
		{
			return modeSelectorVisible;
		}

		/// <summary>
		/// The header holds both the selector and the title in separate cells, and exactly one of
		/// their parents is visible. With the selector hidden, JpZ returns only solid colours.
		/// </summary>
		public void xpI(bool value)
		{
			modeSelectorVisible = value;
			modeSelector.Parent.Visible = value;
			titleLabel.Parent.Visible = !value;
		}

		/// <summary>
		/// Gradients are returned only while the selector is shown and mode 1 or 2 is active; every
		/// other case reads the picker colour. Example: with the selector shown, mode 2 gives
		/// stopEditor.RadialGradient; with it hidden in the same mode, the result is a solid
		/// colour, made opaque unless alpha is enabled.
		/// </summary>
		public NxQk JpZ()
		{
			if (mpE())
			{
				if (OpV())
				{
					return stopEditor.LinearGradient;
				}
				if (xp5())
				{
					return stopEditor.RadialGradient;
				}
			}
			NxAU color = colorPicker.WrQ();
			if (Vpk())
			{
				return color.Cm7N();
			}
			return color.WithAlpha(255).Cm7N();
		}

		/// <summary>
		/// Solid kinds (Dxup, ExQF) select mode 0 and set the picker, and gradients go through
		/// LoadGradient. Any fill, including other types, is then committed by tpT. The guard scope
		/// built from SetSuppressed wraps the load and is disposed in finally even if loading
		/// throws.
		/// </summary>
		public void FpC(NxQk fill)
		{
			Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(SetSuppressed, WXK);
			try
			{
				if (fill is hxuX.Dxup || fill is uxQY.ExQF)
				{
					modeSelector.Fsku(0);
					colorPicker.wrG(fill.Color);
				}
				else if (fill is LxQh.JxQc gradient)
				{
					LoadGradient(gradient);
				}
				tpT(fill);
			}
			finally
			{
				((IDisposable)scope)?.Dispose();
			}
		}

		public void qr5(nxqb.IPointQuad value)
		{
			stopEditor.TargetBounds = value;
		}

		public int opD()
		{
			return stopEditor.SelectedIndex;
		}

		public void tp7(int value)
		{
			stopEditor.SelectedIndex = value;
		}

		/// <summary>
		/// Three-point gradients select mode 2, hide the rotate button and replace the whole point
		/// array. Other gradients select mode 1, show the button and write only Points[0] and
		/// Points[1] into the existing array. Stops are replaced last, then eph(false) copies the
		/// selected stop colour to the picker without raising the stop-index event.
		/// </summary>
		private void LoadGradient(LxQh.JxQc gradient)
		{
			if (gradient is Jx7p.ThreePointGradient)
			{
				modeSelector.Fsku(2);
				stopEditor.SetRotateButtonHidden(true);
				stopEditor.Points = gradient.SmA3;
			}
			else
			{
				modeSelector.Fsku(1);
				stopEditor.SetRotateButtonHidden(false);
				stopEditor.Points[0] = gradient.Center;
				stopEditor.Points[1] = gradient.ImAi();
			}
			stopEditor.Stops = gradient.DmA4();
			eph(false);
		}

		private void BuildLayout(IEnumerable<NxQk> presets, IEnumerable<hxuX.Dxup> firstSwatches, IEnumerable<Gx7D.LinearGradient> secondSwatches, IEnumerable<Jx7p.ThreePointGradient> thirdSwatches)
		{
			// The panel width is fixed at 236. The header grid matches it with one proportional
			// row and four columns, three sized to content and the last taking the rest for the
			// end-aligned close button.
			base.Width = 236.0;
			global::MelsaVan.Models.Grid.GridTrackSizeList h05 = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			h05.Width = 236.0;
			h05.Height = 46.0;
			h05.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[1]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			h05.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[4]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			h05.eshP(8.0);
			h05.Margin = new SxQx(16.0, 6.0, 11.0, 0.0);
			h05.hs7F(BorderStyle.None);
			h05.BorderFillWidget = FxDB.bJku(32224);
			SetHeader(h05);
			// Embedded panels get no close button, so closeButton stays null and the fourth header
			// cell is filled with an empty JnP instead.
			if (!isEmbedded)
			{
				wfO button = (closeButton = new wfO());
				button.esGr(false);
				button.Image = Hv0.close;
				button.osDP(OnCloseClicked);
			}
			modeSelector = new QfZ();
			modeSelector.Width = 112.0;
			modeSelector.Fsku(0);
			// Label order must match the indices read by UpdateModeFlags: 0 is the solid mode, and
			// 1 and 2 are the gradient modes.
			modeSelector.Ms3A(new string[3]
			{
				firstModeText,
				secondModeText,
				thirdModeText
			});
			colorPicker = new m7q(this);
			colorPicker.Margin = new SxQx(16.0, 11.0, 16.0, 0.0);
			colorPicker.wrI(OnColorChanged);
			// The stop editor is inserted into the picker at child index 1 rather than added as
			// its own row, so showing or hiding it happens inside the picker.
			GradientEditing.GradientEditor editor = (stopEditor = new GradientEditing.GradientEditor(this));
			editor.Margin = new SxQx(0.0, 0.0, 0.0, 5.0);
			colorPicker.InsertControl(1, stopEditor, true);
			modeSelector.Bs1I(OnModeChanged);
			// Changes from the picker's Vrb part only reach changedHandlers; fill commits come
			// from OnColorChanged, registered above through wrI.
			colorPicker.Vrb.mAj(OnColorPickerChanged);
			colorPicker.Vrb.DiagramEditor = mXo;
			// Must run before the swatch section is built, because that section starts by showing
			// firstSwatchList, the mode 0 list.
			CreateSwatchLists(firstSwatches, secondSwatches, thirdSwatches);
			swatchSection = new oHu(VV2.DT1g(FxDB.bJku(34406)).ToUpper(), FxDB.bJku(34428), false, false);
			swatchSection.PEC(firstSwatchList);
			presetList = new ColorSwatchGrid.FillSwatchGrid(this, presets, 8, 2, false, false);
			presetList.Margin = listPadding;
			presetList.SelectedFillChanged += OnSwatchClicked;
			oHu presetSection = new oHu(VV2.DT1g(FxDB.bJku(34458)).ToUpper(), FxDB.bJku(34476), false, false);
			presetSection.PEC(presetList);
			recentColors = new ColorSwatchGrid.ShadeGrid(this, 8, 1);
			recentColors.Margin = new SxQx(0.0, 5.0, 0.0, 0.0);
			recentColors.SelectedFillChanged += OnSwatchClicked;
			oHu recentSection = new oHu(VV2.DT1g(FxDB.bJku(34502)).ToUpper(), FxDB.bJku(34524), false, false);
			recentSection.PEC(recentColors);
			// Inner container for the three swatch sections, added as the last row.
			jni sections = new jni(true, 0.0, true, null);
			sections.Margin = new SxQx(16.0, 5.0, 16.0, 27.0);
			titleLabel = new TextLabel(VV2.DT1g(FxDB.bJku(34556)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			titleLabel.Width = 112.0;
			// The header is added as the first row before its four cells are filled.
			AddControl(yp4(), true);
			JnP[] headerItems = new JnP[4];
			headerItems[0] = new JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Center, default(SxQx))
			{
				Content = colorPicker.Vrb.hjT
			};
			headerItems[1] = new JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Center, default(SxQx))
			{
				Content = modeSelector
			};
			headerItems[2] = new JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Center, default(SxQx))
			{
				Content = titleLabel
			};
			if (!isEmbedded)
			{
				headerItems[3] = new JnPProvider(LayoutAlignment.End, LayoutAlignment.Center, default(SxQx))
				{
					Content = closeButton
				};
			}
			else
			{
				headerItems[3] = new JnP();
			}
			yp4().AddControls(headerItems);
			AddControl(new zn1(), true);
			AddControl(colorPicker, true);
			AddControl(new zn1(), true);
			sections.AddControls(swatchSection, presetSection, recentSection);
			AddControl(sections, true);
			// The panel starts in mode 0 with the title shown: the selector cell and stop editor
			// are hidden, matching modeSelectorVisible and stopsActive defaulting to false.
			modeSelector.Parent.Visible = false;
			stopEditor.Visible = false;
			colorPicker.Visible = true;
		}

		private void CreateSwatchLists(IEnumerable<hxuX.Dxup> firstSwatches, IEnumerable<Gx7D.LinearGradient> secondSwatches, IEnumerable<Jx7p.ThreePointGradient> thirdSwatches)
		{
			// The lists' context menus are shown by the current client and offer its one command
			// that deletes a favourite fill (FillInvoked then removes it here).
			Ppf.opO client = hdw.Xdn.kxd();
			firstSwatchList = new ColorSwatchGrid.ContextMenuSwatchGrid(this, NxQk.zmAM, 8, client, client.DCA6().DeleteFavoriteFill);
			firstSwatchList.Margin = listPadding;
			firstSwatchList.Fills = NxQk.zmAM;
			firstSwatchList.Qs8T(true);
			firstSwatchList.AddClicked += AddToFirstSwatches;
			firstSwatchList.FillInvoked += RemoveFromFirstSwatches;
			firstSwatchList.SwatchMoved += MoveInFirstSwatches;
			secondSwatchList = new ColorSwatchGrid.ContextMenuSwatchGrid(this, NxQk.OmAy, 8, client, client.DCA6().DeleteFavoriteFill);
			secondSwatchList.Margin = listPadding;
			secondSwatchList.Fills = NxQk.OmAy;
			secondSwatchList.Qs8T(true);
			secondSwatchList.AddClicked += AddToSecondSwatches;
			secondSwatchList.FillInvoked += RemoveFromSecondSwatches;
			secondSwatchList.SwatchMoved += MoveInSecondSwatches;
			thirdSwatchList = new ColorSwatchGrid.ContextMenuSwatchGrid(this, NxQk.KmAT, 8, client, client.DCA6().DeleteFavoriteFill);
			thirdSwatchList.Margin = listPadding;
			thirdSwatchList.Fills = NxQk.KmAT;
			thirdSwatchList.Qs8T(true);
			thirdSwatchList.AddClicked += AddToThirdSwatches;
			thirdSwatchList.FillInvoked += RemoveFromThirdSwatches;
			thirdSwatchList.SwatchMoved += MoveInThirdSwatches;
		}

		/// <summary>
		/// Appends the current fill to the static mode 0 collection. The cast requires JpZ to
		/// return a Dxup; any other fill type throws InvalidCastException. The list then receives
		/// the result of zgc.dTqw on the collection.
		/// </summary>
		private void AddToFirstSwatches(object sender, EventArgs e)
		{
			ColorSwatchGrid.ContextMenuSwatchGrid list = (ColorSwatchGrid.ContextMenuSwatchGrid)sender;
			NxQk.zmAM.Add((hxuX.Dxup)JpZ());
			list.Fills = zgc.dTqw<NxQk>(NxQk.zmAM);
		}

		private void AddToSecondSwatches(object sender, EventArgs e)
		{
			ColorSwatchGrid.ContextMenuSwatchGrid list = (ColorSwatchGrid.ContextMenuSwatchGrid)sender;
			NxQk.OmAy.Add((Gx7D.LinearGradient)JpZ());
			list.Fills = zgc.dTqw<NxQk>(NxQk.OmAy);
		}

		private void AddToThirdSwatches(object sender, EventArgs e)
		{
			ColorSwatchGrid.ContextMenuSwatchGrid list = (ColorSwatchGrid.ContextMenuSwatchGrid)sender;
			NxQk.KmAT.Add((Jx7p.ThreePointGradient)JpZ());
			list.Fills = zgc.dTqw<NxQk>(NxQk.KmAT);
		}

		/// <summary>
		/// The removal cast follows the list's element type, and the list is then pointed at the
		/// static collection itself.
		/// </summary>
		private void RemoveFromThirdSwatches(object sender, S2p.ValueEventArgs<NxQk> e)
		{
			ColorSwatchGrid.ContextMenuSwatchGrid list = (ColorSwatchGrid.ContextMenuSwatchGrid)sender;
			NxQk.KmAT.Remove((Jx7p.ThreePointGradient)e.Value);
			list.Fills = NxQk.KmAT;
		}

		private void RemoveFromSecondSwatches(object sender, S2p.ValueEventArgs<NxQk> e)
		{
			ColorSwatchGrid.ContextMenuSwatchGrid list = (ColorSwatchGrid.ContextMenuSwatchGrid)sender;
			NxQk.OmAy.Remove((Gx7D.LinearGradient)e.Value);
			list.Fills = NxQk.OmAy;
		}

		private void RemoveFromFirstSwatches(object sender, S2p.ValueEventArgs<NxQk> e)
		{
			ColorSwatchGrid.ContextMenuSwatchGrid list = (ColorSwatchGrid.ContextMenuSwatchGrid)sender;
			NxQk.zmAM.Remove((hxuX.Dxup)e.Value);
			list.Fills = NxQk.zmAM;
		}

		/// <summary>
		/// Reorders the static collection with the two indices carried by the event, then refreshes
		/// the list the same way the add handlers do.
		/// </summary>
		private void MoveInFirstSwatches(object sender, u2I.d25<int> e)
		{
			ColorSwatchGrid.ContextMenuSwatchGrid list = (ColorSwatchGrid.ContextMenuSwatchGrid)sender;
			NxQk.zmAM.Move(e.YviA(), e.OviL());
			list.Fills = zgc.dTqw<NxQk>(NxQk.zmAM);
		}

		private void MoveInSecondSwatches(object sender, u2I.d25<int> e)
		{
			ColorSwatchGrid.ContextMenuSwatchGrid list = (ColorSwatchGrid.ContextMenuSwatchGrid)sender;
			NxQk.OmAy.Move(e.YviA(), e.OviL());
			list.Fills = zgc.dTqw<NxQk>(NxQk.OmAy);
		}

		private void MoveInThirdSwatches(object sender, u2I.d25<int> e)
		{
			ColorSwatchGrid.ContextMenuSwatchGrid list = (ColorSwatchGrid.ContextMenuSwatchGrid)sender;
			NxQk.KmAT.Move(e.YviA(), e.OviL());
			list.Fills = zgc.dTqw<NxQk>(NxQk.KmAT);
		}

		/// <summary>
		/// In gradient modes a picker change recolours the selected stop; in mode 0 it commits the
		/// picker colour as a solid fill. Both paths are skipped while WXK is true.
		/// </summary>
		private void OnColorChanged(object sender, EventArgs e)
		{
			if (WXK || isRefreshing)
			{
				return;
			}
			if (vpN())
			{
				ApplyColor(colorPicker.WrQ());
				return;
			}
			NxAU color = colorPicker.WrQ();
			tpT(color.Cm7N());
		}

		/// <summary>
		/// Called only when vpN() is true, and it passes the mode 2 flag through to the stop
		/// editor. When color.SmVc() is true, the shade grid receives an opaque copy of the colour.
		/// </summary>
		private void ApplyColor(NxAU color)
		{
			stopEditor.SetSelectedStopColor(color, xp5());
			CommitFill(GetStopFill());
			EpM();
			recentColors.BaseColor = (color.SmVc() ? color.WithAlpha(255) : color);
		}

		private void OnSwatchClicked(object sender, EventArgs e)
		{
			if (WXK || isRefreshing)
			{
				return;
			}
			SelectFill(((ColorSwatchGrid)sender).SelectedFill);
		}

		/// <summary>
		/// In gradient modes a solid swatch only recolours the selected stop and keeps the
		/// gradient. Gradient swatches, and any swatch in mode 0, replace the whole fill through
		/// FpC.
		/// </summary>
		private void SelectFill(NxQk fill)
		{
			if (vpN() && fill is hxuX.Dxup)
			{
				ApplyColor(fill.Color);
				return;
			}
			FpC(fill);
		}

		/// <summary>
		/// Every caller checks vpN() first; mode 1 gives the linear gradient and any other mode the
		/// radial one.
		/// </summary>
		private NxQk GetStopFill()
		{
			if (OpV())
			{
				return stopEditor.LinearGradient;
			}
			return stopEditor.RadialGradient;
		}

		/// <summary>
		/// With a selected stop, the picker takes its colour, and notify also raises the stop-index
		/// event. With no selected stop, nothing happens unless notify is true in mode 2, in which
		/// case the last stop's colour is shown.
		/// </summary>
		internal void eph(bool notify)
		{
			if (stopEditor == null)
			{
				return;
			}
			WxQE selectedStop = stopEditor.SelectedStop;
			if (selectedStop != null)
			{
				colorPicker.wrG(selectedStop.Color);
				if (notify)
				{
					EpM();
				}
				return;
			}
			if (!notify || !xp5())
			{
				return;
			}
			WxQE otherStop = stopEditor.GetLastStop();
			if (otherStop != null)
			{
				colorPicker.wrG(otherStop.Color);
			}
		}

		internal void EpM()
		{
			stopIndexChangedHandlers.Raise(this, new S2p.ValueEventArgs<int>(opD()));
		}

		/// <summary>
		/// Does nothing in mode 0. With commit true it commits the stop fill and raises the
		/// stop-index event. With false it goes through tpT, which also moves the recent-shade base
		/// to the selected stop colour before committing.
		/// </summary>
		internal void ipy(bool commit)
		{
			if (!vpN())
			{
				return;
			}
			if (commit)
			{
				CommitFill(GetStopFill());
				EpM();
			}
			else
			{
				tpT(GetStopFill());
			}
		}

		public void spA(EventHandler<S2p.ValueEventArgs<NxQk>> handler)
		{
			fillChangedHandlers.Add(handler, true);
		}

		public void apj(EventHandler<S2p.ValueEventArgs<NxQk>> handler)
		{
			fillChangedHandlers.Remove(handler);
		}

		public void Dpz(EventHandler<S2p.ValueEventArgs<int>> handler)
		{
			stopIndexChangedHandlers.Add(handler, true);
		}

		public void GXw(EventHandler<S2p.ValueEventArgs<int>> handler)
		{
			stopIndexChangedHandlers.Remove(handler);
		}

		/// <summary>
		/// Recent shades follow the fill colour, except in gradient modes with a selected stop,
		/// where that stop's colour is used instead. The fill is then committed; currentFill is not
		/// updated here.
		/// </summary>
		internal void tpT(NxQk fill)
		{
			NxAU color = fill.Color;
			if (vpN())
			{
				WxQE selectedStop = stopEditor?.SelectedStop;
				if (selectedStop != null)
				{
					color = selectedStop.Color;
				}
			}
			recentColors.BaseColor = color;
			CommitFill(fill);
		}

		/// <summary>
		/// Listeners are told first, then Invalidate(false, false) runs; the order matches ips, which
		/// also notifies before returning.
		/// </summary>
		private void CommitFill(NxQk fill)
		{
			Ppv(fill);
			Invalidate(false, false);
		}

		internal void Ppv(NxQk fill)
		{
			fillChangedHandlers.Raise(this, new S2p.ValueEventArgs<NxQk>(fill));
		}

		/// <summary>
		/// Replaces the stops from a gradient fill and raises the fill-changed event inside a
		/// suppression scope, without invalidating. A non-gradient fill throws InvalidCastException
		/// at the cast.
		/// </summary>
		internal void ips(NxQk fill)
		{
			Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(SetSuppressedForStops, WXK);
			try
			{
				stopEditor.Stops = ((LxQh.JxQc)fill).DmA4();
				Ppv(fill);
			}
			finally
			{
				((IDisposable)scope)?.Dispose();
			}
		}

		/// <summary>
		/// Mode flags derived from the selector index by UpdateModeFlags; stopsActive is true in
		/// modes 1 and 2.
		/// </summary>
		private bool firstModeActive;

		private bool secondModeActive;

		private bool thirdModeActive;

		private bool stopsActive;

		private readonly qVm modeChangedHandlers;

		public gxqi.Qxqy[] IX8;

		internal readonly PM6.RMZ mXo;

		public bool Np9()
		{
			return firstModeActive;
		}

		private void SetFirstModeActive(bool value)
		{
			firstModeActive = value;
		}

		public bool OpV()
		{
			return secondModeActive;
		}

		private void SetSecondModeActive(bool value)
		{
			secondModeActive = value;
		}

		public bool xp5()
		{
			return thirdModeActive;
		}

		private void SetThirdModeActive(bool value)
		{
			thirdModeActive = value;
		}

		public bool vpN()
		{
			return stopsActive;
		}

		private void SetStopsActive(bool value)
		{
			stopsActive = value;
		}

		/// <summary>
		/// Raises the close event with null arguments, whereas OnCloseClicked forwards the button's
		/// arguments.
		/// </summary>
		public void Close()
		{
			closeHandlers?.Raise(this, null);
		}

		/// <summary>
		/// Flags are updated before JpZ so the fill matches the new mode, and listeners receive
		/// that fill through modeChangedHandlers before tpT commits it. Layout changes are batched
		/// between BeginUpdate and EndUpdate.
		/// </summary>
		private void OnModeChanged(object sender, EventArgs e)
		{
			UpdateModeFlags();
			NxQk fill = JpZ();
			modeChangedHandlers.Raise(this, new S2p.ValueEventArgs<NxQk>(fill));
			tpT(fill);
			BeginUpdate(true);
			stopEditor.Visible = vpN();
			if (vpN())
			{
				stopEditor.SetRotateButtonHidden(xp5());
				eph(false);
			}
			else if (qpx() != null && !qpx().IsTransparent)
			{
				// Back in mode 0, the picker shows the stored currentFill colour unless that fill
				// is null or transparent.
				colorPicker.wrG(qpx().Color);
			}
			// If no flag is set, for example when the selector index is outside 0 to 2, the mode 2
			// list and title are used.
			ColorSwatchGrid.ContextMenuSwatchGrid list;
			if (Np9())
			{
				list = firstSwatchList;
			}
			else if (OpV())
			{
				list = secondSwatchList;
			}
			else
			{
				list = thirdSwatchList;
			}
			ShowSwatchList(list);
			int textKey;
			if (Np9())
			{
				// Same text key as the initial swatch section title in BuildLayout.
				textKey = 34406;
			}
			else if (OpV())
			{
				textKey = 34636;
			}
			else
			{
				textKey = 34582;
			}
			swatchSection.Text = VV2.DT1g(FxDB.bJku(textKey)).ToUpper();
			EndUpdate();
			Focus();
		}

		private void ShowSwatchList(ColorSwatchGrid list)
		{
			swatchSection.PEC(list);
		}

		public void RXh(EventHandler<S2p.ValueEventArgs<NxQk>> handler)
		{
			modeChangedHandlers.Add(handler, true);
		}

		public void OXM(EventHandler<S2p.ValueEventArgs<NxQk>> handler)
		{
			modeChangedHandlers.Remove(handler);
		}

		/// <summary>
		/// UpdateFocusPoint is called before the flags are rewritten, so it receives the previous
		/// mode's values.
		/// </summary>
		private void UpdateModeFlags()
		{
			stopEditor.UpdateFocusPoint(OpV(), xp5());
			SetFirstModeActive(modeSelector.sskJ() == 0);
			SetSecondModeActive(modeSelector.sskJ() == 1);
			SetThirdModeActive(modeSelector.sskJ() == 2);
			SetStopsActive(OpV() || xp5());
		}

		/// <summary>
		/// Removal is tried only while the stop editor is visible, which happens in gradient modes;
		/// returns whether a stop was removed.
		/// </summary>
		public bool DpJ()
		{
			if (stopEditor.Visible && stopEditor.RemoveSelectedStop())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns an empty list, not null, outside gradient modes, without mXo, or when embedded.
		/// Otherwise it returns the filtered Ofq items from mXo.rs7e() if zgc.PTqx accepts them, or
		/// else zgc.WTqS applied to mXo.
		/// </summary>
		public override IEnumerable<JnP> LCP1()
		{
			if (!vpN() || mXo == null || isEmbedded)
			{
				return new List<JnP>();
			}
			List<wfu.Ofq> list = zgc.ITqD<wfu.Ofq>(zgc.ATu5<wfu.Ofq>(mXo.rs7e()));
			if (zgc.PTqx<wfu.Ofq>(list))
			{
				return list;
			}
			return zgc.WTqS<PM6.RMZ>(mXo);
		}

		/// <summary>
		/// Runs once before any instance is created, so the labels exist when BuildLayout hands
		/// them to the selector.
		/// </summary>
		static U7a()
		{
			txDm.oWct5B();
			firstModeText = VV2.DT1g(FxDB.bJku(34690));
			secondModeText = VV2.DT1g(FxDB.bJku(34704));
			thirdModeText = VV2.DT1g(FxDB.bJku(34720));
		}

		/// <summary>
		/// Setter passed to the guard scope in FpC.
		/// </summary>
		private void SetSuppressed(bool value)
		{
			WXK = value;
		}

		/// <summary>
		/// Setter passed to the guard scope in ips; it writes the same WXK flag as SetSuppressed.
		/// </summary>
		private void SetSuppressedForStops(bool value)
		{
			WXK = value;
		}
	}
}
