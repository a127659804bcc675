/*
 * A color editor control that keeps a swatch, a hex text field and three 0–255 channel fields in
 * step, with a drop-down choosing whether the hex field or the channel fields are visible. Typed
 * edits go through SetColor, which writes the swatch, refreshes the other fields with isUpdating
 * set so their change handlers return early, and raises the color-changed handlers. A dropper
 * samples screen colors using static state that all instances share: the timer, the last mouse
 * point, the active instance and the screen info. SampleColor reaches the owner through
 * activeInstance, so that field must be set before sampling runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Quaratia.Constants;
using Quaratia.Platform;
using C20;
using Cvq;
using UxuM = global::Quaratia.SizeD;
using global::MelsaVan.Models.Grid;
using FtZ;
using GnV;
using gxqi;
using hVv;
using AppRuntime;
using nxAg;
using PM6;
using Qf6;
using QvZ;
using SxQx = global::Quaratia.RectD;
using rVz;
using TdI;
using tn0;
using Tto;
using tvx;
using U7u;
using uvO;
using VnM;
using vxqL = global::Geometry.Vector2D;
using VxDz;
using wxDc;
using MelsaVan.Models.Grid;

namespace U7j
{
	public partial class q7C : JnP, N77.t7Q
	{
		private Mt4 spareControl;

		private readonly m7q owner;

		public P7d.b7x hjT;

		private GridTrackSizeList layoutPanel;

		private R0q.G07 hexField;

		private R0q.G07 redField;

		private R0q.G07 greenField;

		private R0q.G07 blueField;

		private jni rgbPanel;

		private QfZ modeDropDown;

		public RMZ DiagramEditor
		{
			private get
			{
				return diagramEditor;
			}
			set
			{
				diagramEditor = value;
			}
		}

		private RMZ diagramEditor;

		private readonly qVm activeChangedHandlers = new qVm();

		private bool isActive = true;

		/// <summary>
		/// Set while SetColor writes the fields, so OnChannelChanged and OnHexTextChanged skip
		/// those edits instead of calling SetColor again.
		/// </summary>
		private bool isUpdating;

		private readonly qVm colorChangedHandlers = new qVm();

		private JnP attachedControl;

		private NxAU originalColor;

		/// <summary>
		/// Static, so one timer serves every instance; OnScreenMouseMove restarts it, and its tick
		/// samples the last recorded point.
		/// </summary>
		private static readonly LO1.jO5 samplingTimer;

		private static vxqL samplePoint;

		private static q7C activeInstance;

		private static Vnt screenInfo;

		public q7C(m7q owner)
		{
			txDm.oWct5B();
			this.owner = owner;
			BuildLayout();
		}

		public void mAj(EventHandler handler)
		{
			activeChangedHandlers.Add(handler, true);
		}

		public void gAL(EventHandler handler)
		{
			activeChangedHandlers.Remove(handler);
		}

		public bool SAY()
		{
			return isActive;
		}

		/// <summary>
		/// Handlers are raised only when the value actually changes; setting the current value does
		/// nothing.
		/// </summary>
		public void AA6(bool value)
		{
			if (isActive == value)
			{
				return;
			}
			isActive = value;
			activeChangedHandlers.Raise(this, EventArgs.Empty);
		}

		public void Ojw(EventHandler handler)
		{
			colorChangedHandlers.Add(handler, true);
		}

		public void Wjt(EventHandler handler)
		{
			colorChangedHandlers.Remove(handler);
		}

		private void OnColorChanged(EventArgs e)
		{
			colorChangedHandlers.Raise(this, e);
		}

		public NxAU tCPc()
		{
			return hjT.Color;
		}

		public void OCPa(NxAU color)
		{
			SetColor(color, true);
		}

		/// <summary>
		/// An unchanged color returns early, so no event fires. The hex path passes false so the
		/// text being typed is not overwritten.
		/// </summary>
		private void SetColor(NxAU color, bool updateHexField = true)
		{
			if (hjT.Color == color)
			{
				return;
			}
			using (Disposables.DisposableAction.Guard(SetUpdating, isUpdating))
			{
				hjT.Color = color;
				if (updateHexField)
				{
					hexField.Text = color.Smot();
				}
				UpdateChannelFields(color);
				OnColorChanged(EventArgs.Empty);
			}
		}

		private void UpdateChannelFields(NxAU color)
		{
			redField.Text = color.R.ToString();
			greenField.Text = color.OmoQ().ToString();
			blueField.Text = color.B.ToString();
		}

		private void OnChannelChanged(object sender, EventArgs e)
		{
			if (isUpdating)
			{
				return;
			}
			R0q.G07 field = (R0q.G07)sender;
			// Clamping uses the 0–255 range set in CreateChannelField, so typing 300 becomes 255
			// before the color is rebuilt from Qr3() and the three field values.
			TrimText(field, 3);
			field.Value = global::Shared.Numerics.NumberExtensions.Clamp(field.Value, field.WvpE(), field.tvpZ());
			OCPa(NxAU.zm78(owner.Qr3(), (int)redField.Value, (int)greenField.Value, (int)blueField.Value));
		}

		/// <summary>
		/// Cuts the text to maxLength and keeps the characters nearest the caret. With "12345", max
		/// 3 and the caret at 5, the result is "345" with the caret at 3. With the caret at 1, the
		/// two characters after it are dropped, giving "145" with the caret still at 1.
		/// </summary>
		private void TrimText(R0q.G07 field, int maxLength)
		{
			string text = field.Text;
			int length = text.Length;
			if (length <= maxLength)
			{
				return;
			}
			long caret = field.vvLa();
			int excess = length - maxLength;
			if (caret > maxLength)
			{
				field.Text = global::MelsaVan.StringExtensions.SubstringRange(text, caret - maxLength, maxLength);
				caret = maxLength;
			}
			else
			{
				field.Text = global::MelsaVan.StringExtensions.SubstringRange(text, 0L, caret) + global::MelsaVan.StringExtensions.SubstringFrom(text, caret + excess);
			}
			field.Select(caret, 0L);
		}

		internal JnP mAp()
		{
			return attachedControl;
		}

		internal void KAX(JnP control)
		{
			attachedControl = control;
		}

		private void OnHexTextChanged(object sender, EventArgs e)
		{
			if (!isUpdating)
			{
				try
				{
					string text = hexField.Text;
					// Overlong text is only trimmed here; no color is set on this pass.
					if (text.Length > 6)
					{
						TrimText(hexField, 6);
					}
					else
					{
						// For example, "FF8000" parses to 0xFF8000, and Qr3() shifted left by 24
						// fills the top byte.
						int num = int.Parse(text, NumberStyles.HexNumber);
						SetColor(NxAU.Um7f(owner.Qr3() << 24 | num), false);
					}
				}
				catch
				{
					// Empty or non-hex text makes int.Parse throw. The swatch is then set to black
					// directly, bypassing SetColor, so no color-changed event fires and the
					// channel fields are not refreshed.
					hjT.Color = NxAU.Black;
				}
			}
		}

		private void OnKeyDown(object sender, gv7 e)
		{
			// Enter samples once more at the last point and hands the swatch color to the owner.
			// Any other key hands back originalColor instead. Both paths mark the key as handled.
			if (e.ivPu() == AxKeys.Enter)
			{
				SampleColor();
				NA9();
				owner.wrG(tCPc());
				e.RvPa(true);
				return;
			}
			NA9();
			owner.wrG(originalColor);
			e.RvPa(true);
		}

		private void OnMouseHandled(object sender, Sv4 e)
		{
			e.evkM(true);
		}

		private void OnScreenMouseDown(object sender, Sv4 e)
		{
			e.evkM(true);
			SampleColor();
			NA9();
			// Handing the color to the owner is delayed by a one-second timeout; OnDelayElapsed
			// does it and then disposes the timer it receives as sender.
			AppHost.TimeoutInvoke(1.0, false, OnDelayElapsed, FxDB.bJku(34736), true);
		}

		private void OnDelayElapsed(object sender, EventArgs e)
		{
			owner.wrG(tCPc());
			((LO1.jO5)sender).Dispose();
		}

		private static void OnScreenMouseMove(object sender, object e)
		{
			samplePoint = ((Sv4)e).Location;
			samplingTimer.Start();
		}

		private static void OnSampleTimerTick(object sender, object e)
		{
			SampleColor();
		}

		private static void SampleColor()
		{
			activeInstance.owner.or0(GetScreenColor(samplePoint));
		}

		private static NxAU GetScreenColor(vxqL point)
		{
			// When this option check fails, the color is read directly with zClo.
			if (!G2e.a2K.OvxN(AppHost.Options.wCns()))
			{
				return AppHost.Services.zClo(point);
			}
			Qxqy screens = screenInfo.ss2q();
			// GetDocWithLocation is tried only for points whose screen is not in the list; when it gives no
			// value, sampling falls back to the general path.
			if (!screens.Contains(screenInfo.XCEg(point)))
			{
				NxAU? color = AppEngine.GetDocWithLocation(point);
				if (color.HasValue)
				{
					return color.Value;
				}
			}
			return AppHost.Services.zClo(point);
		}

		private void OnPanelMouseDown(object sender, Sv4 e)
		{
			e.evkM(true);
		}

		private void BuildLayout()
		{
			double height = 34.0;
			MinimumHeight = height;
			Height = height;
			P7d.b7x swatch = new P7d.b7x();
			swatch.Color = NxAU.Lmoe();
			swatch.Size = new UxuM(26.0, 26.0);
			hjT = swatch;
			GridTrackSizeList panel = new GridTrackSizeList();
			// The grid has one proportional row and four columns: three sized to fit and a last
			// proportional one. It is filled in order with the drop-down, hex field, channel panel
			// and dropper.
			panel.nshJ(new GridTrackSize[] { GridTrackSize.OneProportion });
			panel.Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.OneProportion });
			panel.cshi(8.0);
			panel.Size = new UxuM(205.0, 32.0);
			panel.MinimumSize = new UxuM(205.0, 32.0);
			layoutPanel = panel;
			R0q.G07 hex = new R0q.G07(true);
			hex.Qs8T(false);
			hex.Base = 16;
			hex.Jvje(true);
			hex.TvLB(FxDB.bJku(34780));
			hex.Text = FxDB.bJku(34786);
			hex.nvLH(ControlSize.Regular);
			hex.Width = 66.0;
			hex.MinimumWidth = 66.0;
			hex.JvpX(true);
			hexField = hex;
			hexField.qvzJ(OnHexTextChanged);
			redField = CreateChannelField();
			greenField = CreateChannelField();
			blueField = CreateChannelField();
			rgbPanel = new jni(false, 5.0, true, (IEnumerable<JnP>)null);
			rgbPanel.AddControls(new JnP[] { redField, greenField, blueField });
			QfZ dropDown = new QfZ();
			dropDown.Width = 51.0;
			dropDown.Ms3A(new string[] { FxDB.bJku(34802), FxDB.bJku(34812) });
			dropDown.Fsku(0);
			dropDown.ksk8(ControlSize.Regular);
			modeDropDown = dropDown;
			modeDropDown.Bs1I(OnModeChanged);
			Eff.wfO dropperButton = new Eff.wfO();
			dropperButton.Image = Hv0.color_dropper;
			dropperButton.esGr(false);
			dropperButton.Size = new UxuM(24.0, 24.0);
			layoutPanel.AddControls(new JnP[]
			{
				new JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Start, default(SxQx)) { Content = modeDropDown },
				new JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Start, default(SxQx)) { Content = hexField },
				new JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Start, default(SxQx)) { Content = rgbPanel },
				new JnPProvider(LayoutAlignment.Center, LayoutAlignment.Start, default(SxQx)) { Content = dropperButton }
			});
			// Hiding the channel panel's wrapper matches drop-down index 0, the hex mode;
			// OnModeChanged switches the wrappers for indexes 0 and 1.
			rgbPanel.Parent.Visible = false;
			// The dropper handler is chosen once, at build time. While cCnh() is on and the
			// warning flag is unset, a click closes the owner, shows the message, sets the flag
			// and calls zClo at the origin; otherwise the click goes to aAD.
			if (AppHost.Options.cCnh() && !ets.AppSettings.HasShownScreenRecordingWarning)
			{
				dropperButton.osDP(OnDropperClickWithWarning);
			}
			else
			{
				dropperButton.osDP(aAD);
			}
			AddControl(layoutPanel, true);
		}

		private void OnModeChanged(object sender, EventArgs e)
		{
			hexField.Parent.Visible = modeDropDown.sskJ() == 0;
			rgbPanel.Parent.Visible = modeDropDown.sskJ() == 1;
		}

		private void OnDropperClickWithWarning(object sender, a2t e)
		{
			owner.Close();
			AppHost.TrueOrOkOnlyMessage(VV2.DT1g(FxDB.bJku(34822)), VV2.DT1g(FxDB.bJku(35394)), AxMessageBoxButtons.OK);
			ets.AppSettings.HasShownScreenRecordingWarning = true;
			AppHost.Services.zClo(vxqL.Zero);
		}

		/// <summary>
		/// Each channel field is limited to 0–255 and starts at 0; these bounds are the ones
		/// OnChannelChanged clamps to.
		/// </summary>
		private R0q.G07 CreateChannelField()
		{
			R0q.G07 field = new R0q.G07(true);
			field.jvpI(0.0);
			field.gvpC(255.0);
			field.Value = 0.0;
			field.MinimumWidth = 31.0;
			field.qvzJ(new EventHandler(OnChannelChanged));
			return field;
		}

		private void SetUpdating(bool value)
		{
			isUpdating = value;
		}
	}
}
