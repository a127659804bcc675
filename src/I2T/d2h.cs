/*
 * A panel for editing one fill value: a color editor, a gradient editor that is shown only in the
 * linear and radial modes, and three swatch sections, all driven by a three-entry mode combo box
 * (indices 0, 1 and 2). User edits arrive in OnColorEditorChanged, OnSwatchPicked and
 * OnFillModeChanged. In gradient mode they are written into the gradient; otherwise they go
 * through b2u, which records a recent swatch and then CommitValue, which raises the value-changed
 * event. Values set from code through WpO or j2a run inside a suspension built from the QzN
 * setter, and the two user-edit handlers return early while QzN is true. The mode flags change
 * only in UpdateModeFlags, and hpU, GetGradientValue, Y2X and b2u all branch on them.
 */
using System;
using System.Collections.Generic;

namespace I2T
{
	/// <summary>
	/// The panel itself; the header, color editor and swatch panel are stacked into it by vOFS in
	/// BuildLayout.
	/// </summary>
	public class D2H : hOM0.wOMe
	{
		private oOIL.zOIq closeButton;
		private Quaratia.Components.ComboBox fillModeSelector;
		private nUd5.yUdP fillModeLabel;
		private uJX.MJW colorEditor;
		private Jz9.azs gradientEditor;
		private a87.y8k.NVrK solidSwatches, linearSwatches, radialSwatches;
		private a87.y8k.SVrp recentSwatches;
		private a87.y8k documentSwatches;
		private Bdb.Bdj savedSection;
		private XOFN.YOFg header;
		/// <summary>
		/// When true, no close button is built, the header's last cell is left empty, and aLSr
		/// returns an empty list.
		/// </summary>
		private readonly bool isEmbedded;
		/// <summary>
		/// Set only through y2J; OnFillModeChanged reads it to reload the color editor when leaving
		/// gradient mode.
		/// </summary>
		private gAlY.qAlB currentValue;
		private static readonly string solidLabel;
		private static readonly string linearLabel;
		private static readonly string radialLabel;
		private readonly pIyO.SimpleWeakEvent editorChangedHandlers;
		private lIy9.WeakEvent<b14t.c14w> closeHandlers;
		private bool isSelected, allowGradients;
		/// <summary>
		/// Written by both SetUpdating and SetUpdatingStops, so the user-edit handlers are silenced
		/// while either WpO or j2a runs.
		/// </summary>
		public bool QzN;
		private BAW8.BoundingBox swatchPadding;
		private bool suppressUpdates;
		private gAlY.qAlB lastValue;
		private readonly lIy9.WeakEvent<V15o.N15m<gAlY.qAlB>> valueChangedHandlers;
		private readonly lIy9.WeakEvent<V15o.N15m<int>> selectedStopHandlers;
		/// <summary>
		/// All four are recomputed together from the combo index in UpdateModeFlags; isGradient is
		/// true in the linear and radial modes.
		/// </summary>
		private bool isSolid, isLinear, isRadial, isGradient;
		private readonly pIyO.SimpleWeakEvent fillModeChangedHandlers;
		internal readonly Lc1K.Mc1u NzL;
		public global::Geometry.Rect[] EzF;
		internal static D2H TFHo;

		public XOFN.YOFg H2P()
		{
			return header;
		}

		private void SetHeader(XOFN.YOFg value)
		{
			header = value;
		}

		internal gAlY.qAlB W28()
		{
			return currentValue;
		}

		internal void y2J(gAlY.qAlB value)
		{
			currentValue = value;
		}

		public void Npt(EventHandler handler)
		{
			editorChangedHandlers.Add(handler, true);
		}

		public void Npd(EventHandler handler)
		{
			editorChangedHandlers.Remove(handler);
		}

		/// <summary>
		/// The close event is created on first subscription, so lpo, OnCloseClicked and Close have
		/// to tolerate null and do nothing before then.
		/// </summary>
		public void cph(EventHandler<b14t.c14w> handler)
		{
			if (closeHandlers == null)
				closeHandlers = new lIy9.WeakEvent<b14t.c14w>();
			closeHandlers.Add(handler, true);
		}

		public void lpo(EventHandler<b14t.c14w> handler)
		{
			var handlers = closeHandlers;
			if (handlers == null) return;
			handlers.Remove(handler);
		}

		/// <summary>
		/// The three labels become the combo items in this order, which fixes the mapping of
		/// indices 0, 1 and 2 used everywhere else.
		/// </summary>
		static D2H()
		{
			dLvA.DLvO.MTTr();
			solidLabel = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33598));
			linearLabel = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33184));
			radialLabel = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33168));
		}

		/// <summary>
		/// NzL and swatchPadding must be assigned before BuildLayout, which hands NzL to the color
		/// editor and applies swatchPadding to every swatch list.
		/// </summary>
		public D2H(IEnumerable<gAlY.qAlB> documentColors, IEnumerable<global::QuaratiaRP.QMc4> solidFills, IEnumerable<qAkw.xAkE> linearFills, IEnumerable<iAkX.lAkW> radialFills, Lc1K.Mc1u diagramEditor, bool embedded = false) : base(true, 0, true, (IEnumerable<XOFN.YOFg>)null)
		{
			dLvA.DLvO.MTTr();
			editorChangedHandlers = new pIyO.SimpleWeakEvent();
			swatchPadding = new BAW8.BoundingBox(0, 5, 0, 5);
			valueChangedHandlers = new lIy9.WeakEvent<V15o.N15m<gAlY.qAlB>>();
			selectedStopHandlers = new lIy9.WeakEvent<V15o.N15m<int>>();
			fillModeChangedHandlers = new pIyO.SimpleWeakEvent();
			EzF = new global::Geometry.Rect[0];
			NzL = diagramEditor;
			isEmbedded = embedded;
			BuildLayout(documentColors, solidFills, linearFills, radialFills);
		}

		/// <summary>
		/// True when the color editor's inner d2U reports false from grxo.
		/// </summary>
		public bool P2p()
		{
			return !colorEditor.d2U.grxo();
		}

		private void OnEditorChanged(object sender, EventArgs e)
		{
			RaiseEditorChanged(e);
		}

		private void RaiseEditorChanged(EventArgs e)
		{
			editorChangedHandlers.Raise(this, e);
		}

		private void OnCloseClicked(object sender, b14t.c14w e)
		{
			var handlers = closeHandlers;
			if (handlers == null) return;
			handlers.Raise(this, e);
		}

		public bool qpx()
		{
			return isSelected;
		}

		/// <summary>
		/// The stored flag also decides in hpU whether the picked color keeps its alpha.
		/// </summary>
		public void cpr(bool value)
		{
			isSelected = value;
			colorEditor.nJ2(value);
		}

		public int HpN()
		{
			return colorEditor.fJz();
		}

		public void kpc(int value)
		{
			colorEditor.f2x(value);
		}

		public bool epI()
		{
			return allowGradients;
		}

		/// <summary>
		/// Exactly one of the combo and the fixed label is shown: the combo when gradients are
		/// allowed, the label otherwise.
		/// </summary>
		public void Hpy(bool value)
		{
			allowGradients = value;
			fillModeSelector.vO9I().Visible = value;
			fillModeLabel.vO9I().Visible = !value;
		}

		/// <summary>
		/// Gradients come from the gradient editor only when gradients are allowed and the mode is
		/// linear or radial. Everything else falls through to the color editor. Unless qpx is true
		/// the alpha is forced to 255, so a color with alpha 128 comes back fully opaque.
		/// </summary>
		public gAlY.qAlB hpU()
		{
			if (epI())
			{
				if (Mpj()) return gradientEditor.hz6();
				if (cpB()) return gradientEditor.uz5();
			}
			var color = colorEditor.V2g();
			if (qpx()) return color.PAB2();
			return color.WithAlpha(255).PAB2();
		}

		/// <summary>
		/// The suspension is disposed in finally so QzN is restored even if applying the value
		/// throws. The two solid types select index 0 and load their color. Gradients go to
		/// ApplyGradient. Any other type only reaches b2u, which records it as recent and commits
		/// it.
		/// </summary>
		public void WpO(gAlY.qAlB value)
		{
			YVS5.dVSP suspension = YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetUpdating), QzN);
			try
			{
				if (value is global::QuaratiaRP.QMc4 || value is vAlm.FAld)
				{
					fillModeSelector.MOrh(0);
					colorEditor.H2N(value.Color);
				}
				else
				{
					var gradient = value as mAlW.zAl0;
					if (gradient != null) ApplyGradient(gradient);
				}
				b2u(value);
			}
			finally
			{
				if (suspension != null)
				{
					((IDisposable)suspension).Dispose();
				}
			}
		}

		public void C2B(NA5v.GA5f value)
		{
			gradientEditor.Hrxc = value;
		}

		public int lpM()
		{
			return gradientEditor.gzK();
		}

		public void Apq(int value)
		{
			gradientEditor.pzl(value);
		}

		/// <summary>
		/// A radial value selects index 2 and passes its oAlP to jzS. Any other gradient selects
		/// index 1 and writes Center and FAlD() into the two lzZ slots. Both then load the stops
		/// and sync the color editor without raising the stop event.
		/// </summary>
		private void ApplyGradient(mAlW.zAl0 gradient)
		{
			if (gradient is iAkX.lAkW)
			{
				fillModeSelector.MOrh(2);
				gradientEditor.pzB(true);
				gradientEditor.jzS(gradient.oAlP);
			}
			else
			{
				fillModeSelector.MOrh(1);
				gradientEditor.pzB(false);
				gradientEditor.lzZ()[0] = gradient.Center;
				gradientEditor.lzZ()[1] = gradient.FAlD();
			}
			gradientEditor.MzW(gradient.lAlK());
			Y2X(false);
		}

		/// <summary>
		/// The header grid is 236 by 46 with one row and four columns. When embedded, the fourth
		/// column gets a plain YOFg so the column count stays at four. The body holds an rOLe, the
		/// color editor, which hosts the gradient editor as child 1, another rOLe and the swatch
		/// panel. The combo and gradient editor start hidden until Hpy and OnFillModeChanged reveal
		/// them.
		/// </summary>
		private void BuildLayout(IEnumerable<gAlY.qAlB> documentColors, IEnumerable<global::QuaratiaRP.QMc4> solidFills, IEnumerable<qAkw.xAkE> linearFills, IEnumerable<iAkX.lAkW> radialFills)
		{
			Width = 236;
			var headerPanel = new WUWq.GridDefinition();
			headerPanel.Width = 236;
			headerPanel.Height = 46;
			headerPanel.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
			headerPanel.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			headerPanel.pUWp(8);
			headerPanel.KO99(new BAW8.BoundingBox(16, 6, 11, 0));
			headerPanel.eOsH(Quaratia.Platform.BorderStyle.None);
			headerPanel.gLp4(lLQ0.ELQe.ULf1(30990));
			SetHeader(headerPanel);
			if (!isEmbedded)
			{
				closeButton = new oOIL.zOIq();
				closeButton.JOyk(false);
				closeButton.Image = pU1q.HU1M.close;
				closeButton.GOLJ(new EventHandler<b14t.c14w>(OnCloseClicked));
			}

			fillModeSelector = new Quaratia.Components.ComboBox();
			fillModeSelector.Width = 112;
			fillModeSelector.MOrh(0);
			fillModeSelector.PONF(new string[] { solidLabel, linearLabel, radialLabel });

			colorEditor = new uJX.MJW(this);
			colorEditor.KO99(new BAW8.BoundingBox(16, 11, 16, 0));
			colorEditor.z2V(new EventHandler(OnColorEditorChanged));

			gradientEditor = new Jz9.azs(this);
			gradientEditor.KO99(new BAW8.BoundingBox(0, 0, 0, 5));
			colorEditor.jOFu(1, gradientEditor, true);
			fillModeSelector.nON7(new EventHandler<B148.r144>(OnFillModeChanged));
			// Changes inside d2U are forwarded unchanged to the subscribers added through Npt.
			colorEditor.d2U.Yrx0(new EventHandler(OnEditorChanged));
			colorEditor.d2U.DiagramEditor = NzL;
			BuildSwatchLists(solidFills, linearFills, radialFills);

			savedSection = new Bdb.Bdj(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33314)).ToUpper(), lLQ0.ELQe.ULf1(33336), false, false);
			// The saved section starts with the solid list; OnFillModeChanged swaps in the list
			// that matches the mode.
			savedSection.Xtt(solidSwatches);

			documentSwatches = new a87.y8k.DVru(this, documentColors, 8, 2, false, false);
			documentSwatches.KO99(swatchPadding);
			documentSwatches.PJs(new EventHandler(OnSwatchPicked));
			var documentSection = new Bdb.Bdj(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33366)).ToUpper(), lLQ0.ELQe.ULf1(33384), false, false);
			documentSection.Xtt(documentSwatches);

			recentSwatches = new a87.y8k.SVrp(this, 8, 1);
			recentSwatches.KO99(new BAW8.BoundingBox(0, 5, 0, 0));
			recentSwatches.PJs(new EventHandler(OnSwatchPicked));
			var recentSection = new Bdb.Bdj(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33410)).ToUpper(), lLQ0.ELQe.ULf1(33432), false, false);
			recentSection.Xtt(recentSwatches);

			var swatchPanel = new hOM0.wOMe(true, 0, true, (IEnumerable<XOFN.YOFg>)null);
			swatchPanel.KO99(new BAW8.BoundingBox(16, 5, 16, 27));

			fillModeLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33464)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			fillModeLabel.Width = 112;

			vOFS(H2P(), true);
			var headerCells = new XOFN.YOFg[4];
			var editorCell = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
			editorCell.Content = colorEditor.d2U.Arxa;
			headerCells[0] = editorCell;
			var selectorCell = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
			selectorCell.Content = fillModeSelector;
			headerCells[1] = selectorCell;
			var labelCell = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
			labelCell.Content = fillModeLabel;
			headerCells[2] = labelCell;
			XOFN.YOFg closeCell;
			if (!isEmbedded)
			{
				var cell = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
				cell.Content = closeButton;
				closeCell = cell;
			}
			else
			{
				closeCell = new XOFN.YOFg();
			}
			headerCells[3] = closeCell;
			H2P().WOFX(headerCells);
			vOFS(new oOL0.rOLe(), true);
			vOFS(colorEditor, true);
			vOFS(new oOL0.rOLe(), true);
			swatchPanel.WOFX(new XOFN.YOFg[] { savedSection, documentSection, recentSection });
			vOFS(swatchPanel, true);

			fillModeSelector.vO9I().Visible = false;
			gradientEditor.Visible = false;
			colorEditor.Visible = true;
		}

		/// <summary>
		/// Draws three 6×6 dots spaced 10 apart and centered horizontally; for a width of 236 they
		/// start at x 105, 115 and 125, spanning 105 to 131 around the middle at 118.
		/// </summary>
		private void DrawGrip(object sender, f1JK.i1Ju e)
		{
			var control = (XOFN.YOFg)sender;
			var graphics = e.a1Jl();
			var bounds = control.wO9U();
			var left = bounds.Width / 2 - 13;
			var dot = new global::Geometry.Rect(left, 3, 6, 6);
			var step = new global::Quaratia.Geometry.Vector2D(10, 0);
			graphics.LFgl(new oABs.ColorBrush(KABK.fABu.YAdx()), dot);
			graphics.LFgl(new oABs.ColorBrush(KABK.fABu.YAdx()), dot + step);
			graphics.LFgl(new oABs.ColorBrush(KABK.fABu.YAdx()), dot + step * 2);
		}

		/// <summary>
		/// Each list is bound to a static collection on qAlB (rAlE, bAlw, JAlt) rather than to
		/// per-panel data. Its add, remove and move handlers edit that collection and then re-bind
		/// the list.
		/// </summary>
		private void BuildSwatchLists(IEnumerable<global::QuaratiaRP.QMc4> solidFills, IEnumerable<qAkw.xAkE> linearFills, IEnumerable<iAkX.lAkW> radialFills)
		{
			var solidList = new a87.y8k.NVrK(this, 8, 0);
			solidList.KO99(swatchPadding);
			solidList.DVrD(gAlY.qAlB.rAlE);
			solidList.UO9S(true);
			solidSwatches = solidList;
			solidSwatches.jJT(new EventHandler(OnAddSolid));
			solidSwatches.AVrR(new EventHandler<V15o.N15m<gAlY.qAlB>>(OnRemoveSolid));
			solidSwatches.OJq(new EventHandler<q15X.M150<int>>(OnMoveSolid));
			var linearList = new a87.y8k.NVrK(this, 8, 0);
			linearList.KO99(swatchPadding);
			linearList.DVrD(gAlY.qAlB.bAlw);
			linearList.UO9S(true);
			linearSwatches = linearList;
			linearSwatches.jJT(new EventHandler(OnAddLinear));
			linearSwatches.AVrR(new EventHandler<V15o.N15m<gAlY.qAlB>>(OnRemoveLinear));
			linearSwatches.OJq(new EventHandler<q15X.M150<int>>(OnMoveLinear));
			var radialList = new a87.y8k.NVrK(this, 8, 0);
			radialList.KO99(swatchPadding);
			radialList.DVrD(gAlY.qAlB.JAlt);
			radialList.UO9S(true);
			radialSwatches = radialList;
			radialSwatches.jJT(new EventHandler(OnAddRadial));
			radialSwatches.AVrR(new EventHandler<V15o.N15m<gAlY.qAlB>>(OnRemoveRadial));
			radialSwatches.OJq(new EventHandler<q15X.M150<int>>(OnMoveRadial));
		}

		/// <summary>
		/// hpU must return the solid type here, since the cast throws for any other fill.
		/// </summary>
		private void OnAddSolid(object sender, EventArgs e)
		{
			var list = (a87.y8k.NVrK)sender;
			gAlY.qAlB.rAlE.Add((global::QuaratiaRP.QMc4)hpU());
			list.DVrD(eVaz.mVap.qVkl<gAlY.qAlB>(gAlY.qAlB.rAlE));
		}

		private void OnAddRadial(object sender, EventArgs e)
		{
			var list = (a87.y8k.NVrK)sender;
			gAlY.qAlB.JAlt.Add((iAkX.lAkW)hpU());
			list.DVrD(eVaz.mVap.qVkl<gAlY.qAlB>(gAlY.qAlB.JAlt));
		}

		private void OnAddLinear(object sender, EventArgs e)
		{
			var list = (a87.y8k.NVrK)sender;
			gAlY.qAlB.bAlw.Add((qAkw.xAkE)hpU());
			list.DVrD(eVaz.mVap.qVkl<gAlY.qAlB>(gAlY.qAlB.bAlw));
		}

		/// <summary>
		/// Removes the swatch carried in the event from the shared collection before re-binding the
		/// list that raised it.
		/// </summary>
		private void OnRemoveSolid(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			var list = (a87.y8k.NVrK)sender;
			gAlY.qAlB.rAlE.Remove((global::QuaratiaRP.QMc4)e.Value);
			list.DVrD(gAlY.qAlB.rAlE);
		}

		private void OnRemoveRadial(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			var list = (a87.y8k.NVrK)sender;
			gAlY.qAlB.JAlt.Remove((iAkX.lAkW)e.Value);
			list.DVrD(gAlY.qAlB.JAlt);
		}

		private void OnRemoveLinear(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			var list = (a87.y8k.NVrK)sender;
			gAlY.qAlB.bAlw.Remove((qAkw.xAkE)e.Value);
			list.DVrD(gAlY.qAlB.bAlw);
		}

		/// <summary>
		/// Moves the entry between the two indices the event carries, then re-binds so the list
		/// shows the new order.
		/// </summary>
		private void OnMoveSolid(object sender, q15X.M150<int> e)
		{
			var list = (a87.y8k.NVrK)sender;
			gAlY.qAlB.rAlE.Move(e.X15k(), e.H15D());
			list.DVrD(eVaz.mVap.qVkl<gAlY.qAlB>(gAlY.qAlB.rAlE));
		}

		private void OnMoveRadial(object sender, q15X.M150<int> e)
		{
			var list = (a87.y8k.NVrK)sender;
			gAlY.qAlB.JAlt.Move(e.X15k(), e.H15D());
			list.DVrD(eVaz.mVap.qVkl<gAlY.qAlB>(gAlY.qAlB.JAlt));
		}

		private void OnMoveLinear(object sender, q15X.M150<int> e)
		{
			var list = (a87.y8k.NVrK)sender;
			gAlY.qAlB.bAlw.Move(e.X15k(), e.H15D());
			list.DVrD(eVaz.mVap.qVkl<gAlY.qAlB>(gAlY.qAlB.bAlw));
		}

		/// <summary>
		/// In gradient mode the edited color goes into the gradient. Otherwise it is committed as a
		/// plain value through PAB2.
		/// </summary>
		private void OnColorEditorChanged(object sender, EventArgs e)
		{
			if (QzN) return;
			if (suppressUpdates) return;
			if (ApG())
			{
				ApplyEditedColor(colorEditor.V2g());
				return;
			}
			b2u(colorEditor.V2g().PAB2());
		}

		/// <summary>
		/// Gzt receives the radial flag so it can apply the color the right way for the current
		/// gradient kind. The rebuilt gradient is committed before the stop event fires. When VAd2
		/// is true the recent swatch stores an opaque copy of the color.
		/// </summary>
		private void ApplyEditedColor(KABK.fABu color)
		{
			gradientEditor.Gzt(color, cpB());
			CommitValue(GetGradientValue());
			f2Z();
			KABK.fABu recentColor;
			if (color.VAd2())
			{
				recentColor = color.WithAlpha(255);
			}
			else
			{
				recentColor = color;
			}
			recentSwatches.JVrz(recentColor);
		}

		private void OnSwatchPicked(object sender, EventArgs e)
		{
			if (QzN) return;
			if (suppressUpdates) return;
			PickValue(((a87.y8k)sender).VJr());
		}

		/// <summary>
		/// A solid swatch picked in gradient mode recolors the gradient instead of replacing it;
		/// any other pick replaces the whole value through WpO.
		/// </summary>
		private void PickValue(gAlY.qAlB value)
		{
			if (ApG() && value is global::QuaratiaRP.QMc4)
			{
				ApplyEditedColor(value.Color);
				return;
			}
			WpO(value);
		}

		/// <summary>
		/// Returns uz5 in every non-linear mode, solid included, so callers first check ApG.
		/// </summary>
		private gAlY.qAlB GetGradientValue()
		{
			if (Mpj())
			{
				return gradientEditor.hz6();
			}
			return gradientEditor.uz5();
		}

		/// <summary>
		/// When a stop is selected, the color editor loads its color and the stop event fires only
		/// if notifyStop. With no selection and notifyStop set, radial mode falls back to the nzi
		/// stop if there is one.
		/// </summary>
		internal void Y2X(bool notifyStop)
		{
			if (gradientEditor == null) return;
			var selectedStop = gradientEditor.qzk();
			if (selectedStop != null)
			{
				colorEditor.H2N(selectedStop.Color);
				if (notifyStop)
				{
					f2Z();
				}
				return;
			}
			if (!notifyStop) return;
			if (cpB())
			{
				var otherStop = gradientEditor.nzi();
				if (otherStop != null)
				{
					colorEditor.H2N(otherStop.Color);
				}
			}
		}

		internal void f2Z()
		{
			selectedStopHandlers.Raise(this, new V15o.N15m<int>(lpM()));
		}

		/// <summary>
		/// Does nothing outside gradient mode. A commit raises the stop event; a non-commit goes
		/// through b2u and so also adds a recent swatch.
		/// </summary>
		internal void e2S(bool commit)
		{
			if (!ApG()) return;
			if (commit)
			{
				CommitValue(GetGradientValue());
				f2Z();
				return;
			}
			b2u(GetGradientValue());
		}

		public void npf(EventHandler<V15o.N15m<gAlY.qAlB>> handler)
		{
			valueChangedHandlers.Add(handler, true);
		}

		public void Ypv(EventHandler<V15o.N15m<gAlY.qAlB>> handler)
		{
			valueChangedHandlers.Remove(handler);
		}

		public void upe(EventHandler<V15o.N15m<int>> handler)
		{
			selectedStopHandlers.Add(handler, true);
		}

		public void Op0(EventHandler<V15o.N15m<int>> handler)
		{
			selectedStopHandlers.Remove(handler);
		}

		/// <summary>
		/// In gradient mode the recent swatch takes the selected stop's color instead of the fill's
		/// own color when a stop is selected.
		/// </summary>
		internal void b2u(gAlY.qAlB value)
		{
			KABK.fABu color = value.Color;
			if (ApG())
			{
				AAl4.DAl5 selectedStop = gradientEditor != null ? gradientEditor.qzk() : null;
				if (selectedStop != null)
					color = selectedStop.Color;
			}
			recentSwatches.JVrz(color);
			CommitValue(value);
		}

		/// <summary>
		/// Subscribers are notified before COF6 runs.
		/// </summary>
		private void CommitValue(gAlY.qAlB value)
		{
			o2l(value);
			COF6(false, false);
		}

		internal void o2l(gAlY.qAlB value)
		{
			valueChangedHandlers.Raise(this, new V15o.N15m<gAlY.qAlB>(value));
		}

		/// <summary>
		/// Replaces only the stops and notifies. Unlike b2u, it neither records a recent swatch nor
		/// calls COF6.
		/// </summary>
		internal void j2a(gAlY.qAlB value)
		{
			YVS5.dVSP suspension = YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetUpdatingStops), QzN);
			try
			{
				gradientEditor.MzW(((mAlW.zAl0)value).lAlK());
				o2l(value);
			}
			finally
			{
				if (suspension != null)
				{
					((IDisposable)suspension).Dispose();
				}
			}
		}

		public bool hp9()
		{
			return isSolid;
		}

		private void SetIsSolid(bool value)
		{
			isSolid = value;
		}

		public bool Mpj()
		{
			return isLinear;
		}

		private void SetIsLinear(bool value)
		{
			isLinear = value;
		}

		public bool cpB()
		{
			return isRadial;
		}

		private void SetIsRadial(bool value)
		{
			isRadial = value;
		}

		public bool ApG()
		{
			return isGradient;
		}

		private void SetIsGradient(bool value)
		{
			isGradient = value;
		}

		public void Close()
		{
			var handlers = closeHandlers;
			if (handlers == null) return;
			handlers.Raise(this, null);
		}

		/// <summary>
		/// The flags must be updated first, because hpU and everything after it read them. The
		/// event subscribers see the new value before it is committed. Then the color editor is
		/// synced and the saved section's list and title are swapped. Any mode that is neither
		/// solid nor linear falls through to the radial list and title.
		/// </summary>
		private void OnFillModeChanged(object sender, EventArgs e)
		{
			UpdateModeFlags();
			var value = hpU();
			fillModeChangedHandlers.Raise(this, new V15o.N15m<gAlY.qAlB>(value));
			b2u(value);
			cOFv(true);
			gradientEditor.Visible = ApG();
			if (ApG())
			{
				gradientEditor.pzB(cpB());
				Y2X(false);
			}
			else if (W28() != null && !W28().IsTransparent)
			{
				colorEditor.H2N(W28().Color);
			}
			a87.y8k.NVrK swatches;
			if (hp9())
			{
				swatches = solidSwatches;
			}
			else if (Mpj())
			{
				swatches = linearSwatches;
			}
			else
			{
				swatches = radialSwatches;
			}
			ShowSwatches(swatches);
			string title;
			if (hp9())
			{
				title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33314)).ToUpper();
			}
			else if (Mpj())
			{
				title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33544)).ToUpper();
			}
			else
			{
				title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33490)).ToUpper();
			}
			savedSection.Text = title;
			rOFn();
			Focus();
		}

		private void ShowSwatches(a87.y8k swatches)
		{
			savedSection.Xtt(swatches);
		}

		public void JpX(EventHandler<V15o.N15m<gAlY.qAlB>> handler)
		{
			fillModeChangedHandlers.Add(handler, true);
		}

		public void ppZ(EventHandler<V15o.N15m<gAlY.qAlB>> handler)
		{
			fillModeChangedHandlers.Remove(handler);
		}

		/// <summary>
		/// EzG receives the flags as they stand before this update. Indices other than 0, 1 and 2
		/// leave all four flags false.
		/// </summary>
		private void UpdateModeFlags()
		{
			gradientEditor.EzG(Mpj(), cpB());
			SetIsSolid(fillModeSelector.cOrm() == 0);
			SetIsLinear(fillModeSelector.cOrm() == 1);
			SetIsRadial(fillModeSelector.cOrm() == 2);
			bool gradient;
			if (Mpj())
			{
				gradient = true;
			}
			else
			{
				gradient = cpB();
			}
			SetIsGradient(gradient);
		}

		/// <summary>
		/// True only while the gradient editor is visible and czE reports true.
		/// </summary>
		public bool F2C()
		{
			if (!gradientEditor.Visible)
				return false;
			if (gradientEditor.czE())
				return true;
			return false;
		}

		/// <summary>
		/// Empty unless in gradient mode, with NzL set and not embedded. Otherwise the JUpJ items
		/// built from NzL.mOsB() are returned when yV7Q accepts them, and the sequence yVDZ makes
		/// from NzL is returned when it does not.
		/// </summary>
		public override IEnumerable<XOFN.YOFg> aLSr()
		{
			if (!ApG() || NzL == null || isEmbedded)
			{
				return new List<XOFN.YOFg>();
			}
			var states = eVaz.mVap.lVD1<YUp2.JUpJ>(eVaz.mVap.qVk1<YUp2.JUpJ>(NzL.mOsB()));
			if (eVaz.mVap.yV7Q<YUp2.JUpJ>(states))
			{
				return states;
			}
			return eVaz.mVap.yVDZ<Lc1K.Mc1u>(NzL);
		}

		private void SetUpdating(bool value)
		{
			QzN = value;
		}

		private void SetUpdatingStops(bool value)
		{
			QzN = value;
		}

#pragma warning disable
		internal static bool nFHQ() => TFHo == null;
		internal static D2H hFHf() => TFHo;
#pragma warning restore
	}
}
