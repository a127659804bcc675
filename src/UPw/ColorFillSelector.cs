/*
 * Edits one fill value through a swatch button, a hex text box that becomes a gradient label for
 * gradient fills, and a popup fill panel, and reports each stage through events. Typed hex digits
 * go through OnHexTextChanged and ApplyTypedFill into Fill and raise FillTyped. A mouse down on an
 * enabled button runs ShowPopup, which builds a new panel and forwards its previews as
 * FillPreviewing and OpacityPreviewing. Hiding the popup runs CommitPopupFill, which raises either
 * FillCommitted or Cancelled. PopupFill, PopupOpacity and SetFill cast Popup.Content to the panel
 * type, so they expect ShowPopup to have run. Recent and favorite fills are static members of
 * gAlY.qAlB, shared by every selector.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UPw
{
	///<summary>
	///Button that shows the current fill as a swatch next to a hex text box or a gradient label, and opens a fill picker popup.
	///</summary>
	public class ColorFillSelector : RAki.OAkb
	{
		/// <summary>
		/// Set only by the public constructor, so selectors made through Create always use false.
		/// ShowPopup and OnPanelModeChanged read it.
		/// </summary>
		private readonly bool _compactPanel;
		private readonly pIyO.SimpleWeakEvent _fillCommitted = new pIyO.SimpleWeakEvent();
		private readonly pIyO.SimpleWeakEvent _popupOpening = new pIyO.SimpleWeakEvent();
		private readonly pIyO.SimpleWeakEvent _fillPreviewing = new pIyO.SimpleWeakEvent();
		private readonly pIyO.SimpleWeakEvent _fillTyped = new pIyO.SimpleWeakEvent();
		private readonly pIyO.SimpleWeakEvent _hexEditFinished = new pIyO.SimpleWeakEvent();
		private readonly pIyO.SimpleWeakEvent _opacityPreviewing = new pIyO.SimpleWeakEvent();
		private readonly pIyO.SimpleWeakEvent _fillPicked = new pIyO.SimpleWeakEvent();
		private readonly pIyO.SimpleWeakEvent _cancelled = new pIyO.SimpleWeakEvent();
		private readonly oOIL.zOIq _button;
		private gAlY.qAlB _fill;
		private vUEa.oUEl _layout;
		private readonly KUQl.PUQK _gradientButton;
		private readonly KUQl.PUQK _hexTextBox;
		/// <summary>
		/// While true, OnHexTextChanged ignores text changes, so text written by the Fill setter
		/// does not loop back as typed input.
		/// </summary>
		private bool _updatingText;
		/// <summary>
		/// While true, the Fill setter only redraws the button image and leaves the hex text and
		/// layout as they are, so the user's typing is not rewritten.
		/// </summary>
		private bool _applyingTypedFill;
		private bool _allowGradients;
		private bool _allowOpacity;
		private readonly JU8a.Popup _popup;
		private readonly EAkj.xAkT _icon;
		/// <summary>
		/// While true, the OnExternal handlers do not write into the open panel. This keeps a
		/// listener that echoes a forwarded preview from feeding it back into the panel.
		/// </summary>
		private bool _forwardingPopupEvent;
		private EAkj.xAkT _swatchImage;
		private Quaratia.Constants.PName _propertyName;

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorFillSelector"/> class.
		/// </summary>
		/// <param name="button">The button.</param>
		/// <param name="icon">The icon.</param>
		/// <param name="fill">The initial fill.</param>
		private ColorFillSelector(oOIL.zOIq button, EAkj.xAkT icon, gAlY.qAlB fill)
		{
			// Assigned before Fill is set below, because the Fill setter redraws the button image
			// through Button.
			_button = button;
			_icon = icon;
			_hexTextBox = new E4m.D4d();
			// The hex text box is the layout's first content. The Fill setter replaces it with the
			// gradient button when the fill is a gradient.
			Layout = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
			Layout.vOFS(HexTextBox, true);
			KUQl.PUQK gradientButton = new KUQl.PUQK();
			gradientButton.AUfq(false);
			// Width and the RO9Q argument are both 66, so the gradient label keeps the same size
			// whatever text it shows.
			gradientButton.Width = 66d;
			gradientButton.RO9Q(66d);
			_gradientButton = gradientButton;
			// Assigned after the layout and both content controls exist, since the setter picks
			// one of them and writes into it.
			Fill = fill;
			JU8a.Popup popup = new JU8a.Popup(true);
			popup.CloseOnClickOutside = true;
			popup.Host = Button;
			// Places the popup just below the button, using the button height at construction
			// time.
			popup.Position = new global::Quaratia.Geometry.Vector2D(0d, Button.Height);
			popup.IsDetached = true;
			popup.sUpf = true;
			popup.MUJa(false);
			_popup = popup;
			Button.dO1M(Popup);
			Button.MOjI(new EventHandler(OnButtonEnabledChanged));
			HexTextBox.FUv8(new EventHandler(OnHexTextChanged));
			HexTextBox.OOjM(new EventHandler(OnHexLostFocus));
			HexTextBox.yOjF(new EventHandler<S18i.p18b>(OnHexKeyDown));
			GradientButton.MouseDown += new EventHandler<q1JU.P1J1>(OnMouseDown);
			// Opacity is allowed by default. Gradients stay off until AllowGradients is set.
			AllowOpacity = true;
		}

		/// <summary>
		/// Creates a selector for the given icon, color and property.
		/// </summary>
		/// <param name="icon">The icon.</param>
		/// <param name="color">The initial color.</param>
		/// <param name="propertyName">The property the selector edits.</param>
		/// <param name="size">The button size.</param>
		/// <param name="context">The button context.</param>
		/// <param name="toolTip">The tool tip.</param>
		public static ColorFillSelector Create(object icon, KABK.fABu color, Quaratia.Constants.PName propertyName, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Panel, string toolTip = "")
		{
			// Builds the button the same way NewButton does, and also applies the context and tool
			// tip. The compact panel flag stays false.
			oOIL.zOIq button = new oOIL.zOIq();
			button.BOyW(true);
			button.nOIp(size);
			button.TOIt(context);
			button.ToolTip = toolTip;
			SAQD.sAQ7 source = icon as SAQD.sAQ7;
			if (source != null)
			{
				button.dOIW(source.aAfb());
			}
			// The casts throw when icon is not an EAkj.xAkT or when color.PAB2() is not a
			// gAlY.qAlB.
			ColorFillSelector selector = new ColorFillSelector(button, (EAkj.xAkT)icon, (gAlY.qAlB)color.PAB2());
			selector.PropertyName = propertyName;
			// Click and mouse down are wired here, after construction, because the private
			// constructor leaves the button's own events unhandled.
			button.GOLJ(new EventHandler<b14t.c14w>(selector.OnButtonClicked));
			button.JO1X(new EventHandler<q1JU.P1J1>(selector.OnMouseDown));
			return selector;
		}

		/// <summary>
		/// Creates a selector with its own button of the given size; the A-build callers use this
		/// form. compactPanel picks the compact fill panel, which keeps the popup's size.
		/// </summary>
		/// <param name="fill">The initial fill.</param>
		/// <param name="icon">The icon.</param>
		/// <param name="size">The button size.</param>
		/// <param name="compactPanel">Whether the popup shows the compact panel.</param>
		public ColorFillSelector(gAlY.qAlB fill, EAkj.xAkT icon, Quaratia.Platform.ControlSize size, bool compactPanel)
			: this(NewButton(size, icon), icon, fill)
		{
			// The click and mouse down handlers are wired in the body because the button is made
			// by NewButton inside the chained call.
			_compactPanel = compactPanel;
			Button.GOLJ(new EventHandler<b14t.c14w>(OnButtonClicked));
			Button.JO1X(new EventHandler<q1JU.P1J1>(OnMouseDown));
		}

		private static oOIL.zOIq NewButton(Quaratia.Platform.ControlSize size, object icon)
		{
			oOIL.zOIq button = new oOIL.zOIq();
			button.BOyW(true);
			button.nOIp(size);
			button.TOIt(Quaratia.Platform.ControlContext.Panel);
			SAQD.sAQ7 source = icon as SAQD.sAQ7;
			if (source != null)
			{
				button.dOIW(source.aAfb());
			}
			return button;
		}

		// The names below are the ones the A-build callers use; each forwards to the readable member.
		public oOIL.zOIq e5y() { return Button; }
		public vUEa.oUEl X5j() { return Layout; }
		public JU8a.Popup y5f() { return Popup; }
		public gAlY.qAlB H5L() { return Fill; }
		public void b5F(gAlY.qAlB value) { Fill = value; }
		public Quaratia.Constants.PName c59() { return PropertyName; }
		public void t5H(Quaratia.Constants.PName value) { PropertyName = value; }
		public void W5o(bool value) { AllowOpacity = value; }
		public void u5d(bool value) { AllowGradients = value; }
		public void TPS(Quaratia.DataModel.Properties.DataProperty<gAlY.qAlB> value) { SetFill(value); }
		public void H5K(EventHandler handler) { FillCommitted += handler; }
		public void A5k(EventHandler handler) { PopupOpening += handler; }
		public void a4c(EventHandler handler) { Cancelled += handler; }
		public void n5C(EventHandler<V15o.N15m<gAlY.qAlB>> handler) { FillPreviewing += handler; }
		public void j5P(EventHandler<V15o.N15m<gAlY.qAlB>> handler) { FillPicked += handler; }
		public void y58(EventHandler<V15o.N15m<gAlY.qAlB>> handler) { HexEditFinished += handler; }

		/// <summary>
		/// This and the following events keep their handlers in the SimpleWeakEvent fields declared
		/// above. Each add passes true to Add.
		/// </summary>
		public event EventHandler FillCommitted
		{
			add { _fillCommitted.Add(value, true); }
			remove { _fillCommitted.Remove(value); }
		}

		public event EventHandler PopupOpening
		{
			add { _popupOpening.Add(value, true); }
			remove { _popupOpening.Remove(value); }
		}

		public event EventHandler<V15o.N15m<gAlY.qAlB>> FillPreviewing
		{
			add { _fillPreviewing.Add(value, true); }
			remove { _fillPreviewing.Remove(value); }
		}

		public event EventHandler<V15o.N15m<gAlY.qAlB>> FillTyped
		{
			add { _fillTyped.Add(value, true); }
			remove { _fillTyped.Remove(value); }
		}

		public event EventHandler<V15o.N15m<gAlY.qAlB>> HexEditFinished
		{
			add { _hexEditFinished.Add(value, true); }
			remove { _hexEditFinished.Remove(value); }
		}

		public event EventHandler<V15o.N15m<int>> OpacityPreviewing
		{
			add { _opacityPreviewing.Add(value, true); }
			remove { _opacityPreviewing.Remove(value); }
		}

		public event EventHandler<V15o.N15m<gAlY.qAlB>> FillPicked
		{
			add { _fillPicked.Add(value, true); }
			remove { _fillPicked.Remove(value); }
		}

		public event EventHandler Cancelled
		{
			add { _cancelled.Add(value, true); }
			remove { _cancelled.Remove(value); }
		}

		public oOIL.zOIq Button
		{
			get { return _button; }
		}

		/// <summary>
		/// Reads and writes the fill shown in the popup panel. It casts Popup.Content, so it needs
		/// ShowPopup to have installed a panel.
		/// </summary>
		public gAlY.qAlB PopupFill
		{
			get { return ((I2T.D2H)Popup.Content).hpU(); }
			private set { ((I2T.D2H)Popup.Content).WpO(value); }
		}

		private int PopupOpacity
		{
			set { ((I2T.D2H)Popup.Content).Apq(value); }
		}

		public gAlY.qAlB Fill
		{
			get { return _fill; }
			set
			{
				// A value equal to the current fill changes nothing: no redraw and no text update.
				if (_fill == value)
				{
					return;
				}
				// The scope is built from the flag's setter and its current value. Any text
				// changes inside it meet the _updatingText check in OnHexTextChanged.
				using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(flag => _updatingText = flag), _updatingText))
				{
					_fill = value;
					UpdateButtonImage();
					if (_applyingTypedFill)
					{
						return;
					}
					// Gradient fills show a label button instead of hex digits. Every other fill
					// shows its color in the text box.
					if (Fill is mAlW.zAl0)
					{
						GradientButton.Text = GradientLabel;
						if (Layout.Content != GradientButton)
						{
							Layout.Content = GradientButton;
						}
					}
					else
					{
						KABK.fABu color = Fill.Color;
						// Which of the two strings is passed to jLZp depends on color.VAd2().
						HexTextBox.jLZp(color.VAd2() ? lLQ0.ELQe.ULf1(33124) : lLQ0.ELQe.ULf1(33088));
						HexTextBox.Text = color.jAYA();
						if (Layout.Content != HexTextBox)
						{
							Layout.Content = HexTextBox;
						}
						// Only the hex branch calls COF6 on the layout.
						Layout.COF6(false, false);
					}
				}
			}
		}

		public Quaratia.Constants.PName PropertyName
		{
			get { return _propertyName; }
			set
			{
				_propertyName = value;
				UpdateButtonImage();
			}
		}

		private void OnButtonEnabledChanged(object sender, EventArgs e)
		{
			// Keeps the layout's nO94 state in step with the button's CO95 result whenever the
			// button's enabled state changes.
			Layout.nO94(Button.CO95());
		}

		public vUEa.oUEl Layout
		{
			get { return _layout; }
			private set { _layout = value; }
		}

		private string GradientLabel
		{
			get
			{
				// The label text depends on whether the gradient is a qAkw.xAkE; it is looked up
				// through AIVB.sIVi.UIVh.
				string key = Fill is qAkw.xAkE ? lLQ0.ELQe.ULf1(33184) : lLQ0.ELQe.ULf1(33168);
				return AIVB.sIVi.UIVh(key);
			}
		}

		private KUQl.PUQK GradientButton
		{
			get { return _gradientButton; }
		}

		private KUQl.PUQK HexTextBox
		{
			get { return _hexTextBox; }
		}

		private void OnHexTextChanged(object sender, EventArgs e)
		{
			if (_updatingText)
			{
				return;
			}
			try
			{
				string text = HexTextBox.Text;
				// More than six characters are cut back to six and the method returns. The cut
				// fires this handler again, and that call parses the shortened text.
				if (text.Length > 6)
				{
					HexTextBox.QUQ4(6);
					return;
				}
				// Any parse failure, including empty text or non-hex characters, falls to the
				// catch below and sets the fill to black.
				int rgb = int.Parse(text, NumberStyles.HexNumber);
				// Keeps the current alpha and replaces only the RGB part. For example, alpha 0x80
				// with text "FF0000" gives 0x80FF0000.
				KABK.fABu color = KABK.fABu.wAB5(Fill.Color.A << 24 | rgb);
				// When the typed text gives the color already held, nothing changes and FillTyped
				// is not raised.
				if (_fill.Color == color)
				{
					return;
				}
				ApplyTypedFill(color.PAB2());
			}
			catch
			{
				ApplyTypedFill(KABK.fABu.Black.PAB2());
			}
		}

		private void ApplyTypedFill(gAlY.qAlB fill)
		{
			// Inside this scope the Fill setter leaves the text box alone, and FillTyped carries
			// the fill that was just set.
			using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(flag => _applyingTypedFill = flag), _applyingTypedFill))
			{
				Fill = fill;
				_fillTyped.Raise(this, new V15o.N15m<gAlY.qAlB>(Fill));
			}
		}

		private void OnHexLostFocus(object sender, EventArgs e)
		{
			// A box left empty gets the current fill's hex text back. HexEditFinished is raised
			// either way.
			if (EVXj.StringExtensions.IsNullOrEmpty(HexTextBox.Text))
			{
				HexTextBox.Text = Fill.Color.jAYA();
			}
			_hexEditFinished.Raise(this, new V15o.N15m<gAlY.qAlB>(Fill));
		}

		private void OnHexKeyDown(object sender, S18i.p18b e)
		{
			// Enter raises the same HexEditFinished that losing focus does, then hands the event
			// to J18n and calls COF5 on the text box.
			if (e.Q18m() == Quaratia.Constants.AxKeys.Enter)
			{
				_hexEditFinished.Raise(this, new V15o.N15m<gAlY.qAlB>(Fill));
				e.J18n(true);
				HexTextBox.COF5();
			}
		}

		public bool AllowGradients
		{
			get { return _allowGradients; }
			set { _allowGradients = value; }
		}

		public bool AllowOpacity
		{
			get { return _allowOpacity; }
			set { _allowOpacity = value; }
		}

		public JU8a.Popup Popup
		{
			get { return _popup; }
		}

		private EAkj.xAkT IconImage
		{
			get { return _icon; }
		}

		private void OnButtonClicked(object sender, b14t.c14w e)
		{
			CommitCurrentFill();
		}

		public void CommitCurrentFill()
		{
			// FillCommitted is raised here only when Popup.eUJq() returns false. A commit from the
			// popup goes through CommitPopupFill instead.
			if (!Popup.eUJq())
			{
				_fillCommitted.Raise(this, EventArgs.Empty);
			}
		}

		private void OnMouseDown(object sender, q1JU.P1J1 e)
		{
			// Uses the same CO95 check that OnButtonEnabledChanged forwards to the layout, so the
			// popup opens only in that state.
			if (Button.CO95())
			{
				ShowPopup();
			}
		}

		public void OnExternalFillChanged(object sender, V15o.N15m<mAlW.zAl0> e)
		{
			// This and the next three handlers change the panel only while it is shown and while
			// no panel event is being forwarded.
			if (Popup.Content != null && !_forwardingPopupEvent && Popup.Visible)
			{
				PopupFill = e.Value;
			}
		}

		public void OnExternalGradientStopAdded(object sender, V15o.N15m<mAlW.zAl0> e)
		{
			I2T.D2H panel = Popup.Content as I2T.D2H;
			if (panel != null && !_forwardingPopupEvent && Popup.Visible)
			{
				panel.o2l(e.Value);
			}
		}

		public void OnExternalGradientStopRemoved(object sender, V15o.N15m<mAlW.zAl0> e)
		{
			I2T.D2H panel = Popup.Content as I2T.D2H;
			if (panel != null && !_forwardingPopupEvent && Popup.Visible)
			{
				panel.j2a(e.Value);
			}
		}

		public void OnExternalOpacityChanged(object sender, V15o.N15m<int> e)
		{
			if (Popup.Content != null && !_forwardingPopupEvent && Popup.Visible)
			{
				PopupOpacity = e.Value;
			}
		}

		public void OnExternalBoundsChanged(object sender, V15o.N15m<NA5v.GA5f> e)
		{
			// Unlike the handlers above, this one also updates a hidden panel, as long as the
			// popup has content.
			I2T.D2H panel = (I2T.D2H)Popup.Content;
			if (panel == null)
			{
				return;
			}
			panel.C2B(e.Value);
		}

		public void SetFill(Quaratia.DataModel.Properties.DataProperty<gAlY.qAlB> value)
		{
			// An indeterminate property is wrapped in vAlm.FAld. CommitPopupFill treats that
			// wrapper as a cancel, so closing the popup without a new pick does not commit the
			// mixed value.
			gAlY.qAlB fill = value.Indeterminate ? new vAlm.FAld(value.Value) : value.Value;
			((I2T.D2H)Popup.Content).y2J(fill);
			Fill = fill;
			// A transparent fill is shown in the popup as an opaque copy (alpha 255) wrapped in
			// vAlm.FAld. The button still gets the transparent fill above.
			if (fill.IsTransparent)
			{
				KABK.fABu color = fill.Color;
				color = color.WithAlpha(255);
				fill = new vAlm.FAld(color.PAB2());
			}
			PopupFill = fill;
		}

		public void ShowPopup()
		{
			// Returns when the popup is not settled, so a mouse down on the button cannot rebuild
			// the panel at that moment.
			if (!Popup.IsSettled)
			{
				return;
			}
			wORE.RORG activeEditor = qsM.MsA.LH9().fLer();
			if (activeEditor != null)
			{
				// When the active editor is not a gyUo, its FORD() result is cast instead, and
				// that cast throws if the result is not a gyUo.
				oyUQ.gyUo editor = activeEditor as oyUQ.gyUo;
				if (editor == null)
				{
					editor = (oyUQ.gyUo)activeEditor.FORD();
				}
				editor.UyOb();
			}
			// Recent fills go through a predicate that admits gradients only when AllowGradients
			// is set, and then through bVCL with 3.
			List<gAlY.qAlB> recents = eVaz.mVap.lVD1<gAlY.qAlB>(eVaz.mVap.bVCL<gAlY.qAlB>(eVaz.mVap.CVkx<gAlY.qAlB>(RecentFills, new LVaf.gVah<gAlY.qAlB, bool>(fill => AllowGradients || !(fill is mAlW.zAl0))), 3L));
			// Appends suggested fills that are not already in the list. These are not filtered for
			// gradients, so the RemoveAll below filters them.
			recents.AddRange(eVaz.mVap.CVkx<gAlY.qAlB>(SuggestedFills, new LVaf.gVah<gAlY.qAlB, bool>(fill => !recents.Contains(fill))));
			if (!AllowGradients)
			{
				recents.RemoveAll(fill => fill is mAlW.zAl0);
			}
			// A new panel is built on each opening and replaces the previous content. The handlers
			// below are attached to this new panel.
			I2T.D2H panel = new I2T.D2H(recents, FavoriteSolidFills, FavoriteLinearFills, FavoriteRadialFills, (Lc1K.Mc1u)qsM.MsA.LH9().DiagramEditor, _compactPanel);
			panel.cpr(AllowOpacity);
			panel.Hpy(AllowGradients);
			panel.DLlo(lLQ0.ELQe.ULf1(30244));
			Popup.Content = panel;
			if (!_compactPanel)
			{
				// The non-compact panel gives the popup the value from panel.H2P(). The compact
				// one leaves the popup as it is.
				Popup.XU2x(panel.H2P());
			}
			Popup.IsEnabled = true;
			// The panel starts from the committed Fill, not from any earlier popup choice.
			panel.WpO(Fill);
			// Attached after Popup.Content is set, because AttachPopupHandlers casts Popup.Content
			// to reach the panel.
			AttachPopupHandlers(Popup);
			_popupOpening.Raise(this, EventArgs.Empty);
			Button.Host.BeginDrag(Popup);
		}

		private void AttachPopupHandlers(JU8a.Popup popup)
		{
			I2T.D2H panel = (I2T.D2H)popup.Content;
			panel.yOjF(new EventHandler<S18i.p18b>(OnPanelKeyDown));
			panel.Npt(new EventHandler(OnPanelModeChanged));
			panel.npf(new EventHandler<V15o.N15m<gAlY.qAlB>>(OnPanelFillPreviewing));
			panel.upe(new EventHandler<V15o.N15m<int>>(OnPanelOpacityPreviewing));
			panel.JpX(new EventHandler<V15o.N15m<gAlY.qAlB>>(OnPanelFillPicked));
			panel.cph(new EventHandler<b14t.c14w>(OnPanelClosed));
			popup.VisibleChanged += new EventHandler(OnPopupVisibleChanged);
		}

		/// <summary>
		/// Removes the subscriptions AttachPopupHandlers made. OnPopupVisibleChanged calls it when
		/// the popup hides and gUJc() is false.
		/// </summary>
		private void DetachPopupHandlers(JU8a.Popup popup)
		{
			I2T.D2H panel = (I2T.D2H)popup.Content;
			panel.lOjs(new EventHandler<S18i.p18b>(OnPanelKeyDown));
			panel.Npd(new EventHandler(OnPanelModeChanged));
			panel.Ypv(new EventHandler<V15o.N15m<gAlY.qAlB>>(OnPanelFillPreviewing));
			panel.Op0(new EventHandler<V15o.N15m<int>>(OnPanelOpacityPreviewing));
			panel.ppZ(new EventHandler<V15o.N15m<gAlY.qAlB>>(OnPanelFillPicked));
			panel.lpo(new EventHandler<b14t.c14w>(OnPanelClosed));
			popup.VisibleChanged -= new EventHandler(OnPopupVisibleChanged);
		}

		/// <summary>
		/// Subscribes the external handlers that keep an open panel in step with changes made
		/// elsewhere. DetachFrom removes the same set.
		/// </summary>
		public void AttachTo(ucEy.wcEI source)
		{
			source.ccE3(new EventHandler<V15o.N15m<mAlW.zAl0>>(OnExternalFillChanged));
			source.hcEw(new EventHandler<V15o.N15m<mAlW.zAl0>>(OnExternalGradientStopAdded));
			source.ecEm(new EventHandler<V15o.N15m<mAlW.zAl0>>(OnExternalGradientStopRemoved));
			source.OcEQ(new EventHandler<V15o.N15m<int>>(OnExternalOpacityChanged));
			source.bcEn(new EventHandler<V15o.N15m<NA5v.GA5f>>(OnExternalBoundsChanged));
			source.YcEW(new EventHandler<S18i.p18b>(OnExternalKeyDown));
		}

		public void DetachFrom(ucEy.wcEI source)
		{
			source.CcEG(new EventHandler<V15o.N15m<mAlW.zAl0>>(OnExternalFillChanged));
			source.CcEt(new EventHandler<V15o.N15m<mAlW.zAl0>>(OnExternalGradientStopAdded));
			source.bcEh(new EventHandler<V15o.N15m<mAlW.zAl0>>(OnExternalGradientStopRemoved));
			source.NcEf(new EventHandler<V15o.N15m<int>>(OnExternalOpacityChanged));
			source.NcEe(new EventHandler<V15o.N15m<NA5v.GA5f>>(OnExternalBoundsChanged));
			source.McEX(new EventHandler<S18i.p18b>(OnExternalKeyDown));
		}

		private void OnPanelFillPreviewing(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			// The flag stays set while listeners run, so their changes reach the OnExternal
			// handlers without being written back into the panel.
			using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(flag => _forwardingPopupEvent = flag), _forwardingPopupEvent))
			{
				_fillPreviewing.Raise(this, e);
			}
		}

		private void OnPanelOpacityPreviewing(object sender, V15o.N15m<int> e)
		{
			using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(flag => _forwardingPopupEvent = flag), _forwardingPopupEvent))
			{
				_opacityPreviewing.Raise(this, e);
			}
		}

		/// <summary>
		/// Picks are forwarded without the _forwardingPopupEvent guard, so a listener's reaction
		/// can update the open panel.
		/// </summary>
		private void OnPanelFillPicked(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			_fillPicked.Raise(this, e);
		}

		private void OnPanelModeChanged(object sender, EventArgs e)
		{
			JU8a.Popup popup = Popup;
			JU8a.Popup sizedPopup = Popup;
			// When ApG() is true the compact flag decides. Otherwise the value is true. Both calls
			// below act on the same popup.
			bool value = ((I2T.D2H)sender).ApG() ? _compactPanel : true;
			sizedPopup.bU2I(value);
			popup.IsEnabled = value;
		}

		private void OnPanelClosed(object sender, b14t.c14w e)
		{
			Popup.Visible = false;
		}

		private void OnPopupVisibleChanged(object sender, EventArgs e)
		{
			// Only hiding matters. Hiding detaches the panel handlers unless gUJc() is true, then
			// commits or cancels through CommitPopupFill.
			JU8a.Popup popup = (JU8a.Popup)sender;
			if (popup.Visible)
			{
				return;
			}
			if (!popup.gUJc())
			{
				DetachPopupHandlers(popup);
			}
			CommitPopupFill();
		}

		private void OnPanelKeyDown(object sender, S18i.p18b e)
		{
			Quaratia.Constants.AxKeys key = e.Q18m();
			// Back and Delete call F2C on the panel. Enter hides, which commits through
			// OnPopupVisibleChanged. Escape restores the fill and hides.
			if (key == Quaratia.Constants.AxKeys.Back || key == Quaratia.Constants.AxKeys.Delete)
			{
				((I2T.D2H)Popup.Content).F2C();
			}
			else if (key == Quaratia.Constants.AxKeys.Enter)
			{
				HidePopup();
				e.J18n(true);
			}
			else if (key == Quaratia.Constants.AxKeys.Escape)
			{
				CancelPopup();
				e.J18n(true);
			}
		}

		public void OnExternalKeyDown(object sender, S18i.p18b e)
		{
			if (Popup.Content == null || !Popup.Visible)
			{
				return;
			}
			// Reads the key with l18X, where the panel handler uses Q18m. Only Enter and Escape
			// are handled here.
			Quaratia.Constants.AxKeys key = e.l18X();
			if (key == Quaratia.Constants.AxKeys.Enter)
			{
				HidePopup();
				e.J18n(true);
			}
			else if (key == Quaratia.Constants.AxKeys.Escape)
			{
				CancelPopup();
				e.J18n(true);
			}
		}

		private void HidePopup()
		{
			Popup.Visible = false;
		}

		private void CancelPopup()
		{
			Cancel();
		}

		public void Cancel()
		{
			if (!Popup.Visible)
			{
				return;
			}
			// PopupFill is restored before hiding, so if CommitPopupFill runs on the hide it sees
			// the unchanged Fill. Cancelled is raised after the hide.
			PopupFill = Fill;
			Popup.Visible = false;
			_cancelled.Raise(this, EventArgs.Empty);
		}

		private void CommitPopupFill()
		{
			gAlY.qAlB fill = PopupFill;
			// A vAlm.FAld fill, as set by SetFill for indeterminate or transparent values, raises
			// Cancelled instead of committing.
			if (fill is vAlm.FAld)
			{
				_cancelled.Raise(this, EventArgs.Empty);
				return;
			}
			Fill = fill;
			Common.Collections.RecentList<gAlY.qAlB> recents = RecentFills;
			// Committed fills go to the shared recent list unless fFNn() is true for them.
			if (recents != null && !fill.fFNn())
			{
				recents.Add(fill);
			}
			_fillCommitted.Raise(this, EventArgs.Empty);
		}

		private Common.Collections.RecentList<gAlY.qAlB> RecentFills
		{
			// These properties read static members of gAlY.qAlB, so every selector shares the same
			// recent, suggested and favorite fills.
			get { return gAlY.qAlB.cAl3; }
		}

		private IEnumerable<gAlY.qAlB> SuggestedFills
		{
			get { return gAlY.qAlB.eAlG; }
		}

		private OrderedSets.OrderedSet<global::QuaratiaRP.QMc4> FavoriteSolidFills
		{
			get { return gAlY.qAlB.rAlE; }
		}

		private OrderedSets.OrderedSet<qAkw.xAkE> FavoriteLinearFills
		{
			get { return gAlY.qAlB.bAlw; }
		}

		private OrderedSets.OrderedSet<iAkX.lAkW> FavoriteRadialFills
		{
			get { return gAlY.qAlB.JAlt; }
		}

		public void UpdateButtonImage()
		{
			// With an sAQ7 icon the button gets the fill through VO1j, and no swatch image is
			// drawn here.
			if (IconImage is SAQD.sAQ7)
			{
				Button.VO1j(Fill);
				Button.COF6(false, false);
				return;
			}
			// Clearing the cache makes the next GetHiDpiImage call render the swatch again with
			// the current fill and property.
			_swatchImage = null;
			bool wide = Button.fOI2() == Quaratia.Platform.ControlSize.RegularWide;
			// RegularWide buttons get a radius of 2, all other sizes 4. The same radius shapes the
			// clip path below.
			Button.CornerRadius = wide ? 2 : 4;
			global::Geometry.Size2D size = Button.sOIH();
			xAkU.PAk1 graphics;
			using (EAkj.xAkT image = B12G.C123.D1px().QFND(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out graphics, false, true))
			{
				global::Geometry.Rect bounds = new global::Geometry.Rect(0d, 0d, size.Width, size.Height);
				AAfl.ShapePath path = AAfl.ShapePath.CreateRoundedCornersRectangle(bounds, Button.CornerRadius, default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
				using (eAZd.PAZt.iAZm(graphics, default(global::Quaratia.Geometry.Vector2D), double.NaN, double.NaN))
				{
					graphics.YFNV(path, Quaratia.Platform.Drawing.CombineMode.Replace);
					// A transparent fill is drawn as a jAt1 brush with a line in the theme's
					// warning color between two points of the inner rectangle. Any other fill
					// paints its own brush over the whole path.
					if (Fill.IsTransparent)
					{
						global::Geometry.Rect inner = bounds - new global::Geometry.Rect(-2d, -2d, 4d, 4d);
						graphics.QFgk(KABK.fABu.jAt1().pABp(), path);
						graphics.GFgX(gUig.yUir.zUBD().WarningColor.VABz(1d), inner.SFN2(), inner.lFNJ());
					}
					else
					{
						uABq.BrushBase brush = Fill.AFNe((NA5v.GA5f)bounds, true);
						graphics.QFgk(brush, path);
					}
				}
				graphics.Dispose();
				// The previous image is disposed and Image is cleared before the new one is
				// assigned, so each redraw replaces exactly one image.
				EAkj.xAkT oldImage = Button.Image;
				if (oldImage != null)
				{
					oldImage.Dispose();
				}
				Button.Image = null;
				Button.Image = VUyP.qUy6.NUy5(image);
				Button.COF6(false, false);
			}
		}

		private void RenderSwatchImage()
		{
			if (_swatchImage != null)
			{
				_swatchImage.Dispose();
			}
			// The icon is taken at scale 2 and the swatch is drawn on top of it.
			EAkj.xAkT iconImage = IconImage.Source.GetHiDpiImage(IconImage.Name, 2);
			xAkU.PAk1 graphics;
			using (EAkj.xAkT image = B12G.C123.D1px().QFND(iconImage.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out graphics, false, true))
			{
				graphics.bFg8(iconImage, new global::Quaratia.Geometry.Vector2D(0d, 0d));
				global::Geometry.Rect swatchBounds;
				// The foreground-fill property gets a 24 by 6 strip at y 18. Any other property
				// gets a 20 by 20 square inset by 2.
				if (PropertyName == Quaratia.Constants.PName.FORE_GROUND_FILL)
				{
					swatchBounds = new global::Geometry.Rect(0d, 18d, 24d, 6d);
				}
				else
				{
					swatchBounds = new global::Geometry.Rect(2d, 2d, 20d, 20d);
				}
				// An OAtR brush fills the swatch area before the fill brush, so partly transparent
				// fills are drawn over it.
				graphics.aFg7(KABK.fABu.OAtR().pABp(), swatchBounds);
				graphics.aFg7(Fill.AFNe((NA5v.GA5f)swatchBounds, true), swatchBounds);
				graphics.Dispose();
				_swatchImage = VUyP.qUy6.NUy5(image);
			}
		}

		EAkj.xAkT RAki.OAkb.this[string name]
		{
			// Lookup by name is not supported. Images come only from GetHiDpiImage.
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Ignores name and scale and returns the cached swatch, rendering it first when
		/// UpdateButtonImage has cleared it or none exists yet.
		/// </summary>
		public EAkj.xAkT GetHiDpiImage(string name, int scale = 2)
		{
			if (_swatchImage == null)
			{
				RenderSwatchImage();
			}
			return _swatchImage;
		}
	}
}
