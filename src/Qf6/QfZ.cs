/*
 * Implements a drop-down list control: a text area holding an editor host, a button area to its
 * right, and a list of items (the ItemList of zsKT) shown in a popup below the control. While the
 * control is unfocused its text lives in Ds1j. On focus, UCGb creates an editor, copies Ds1j into
 * it and hooks its text-change callback vsPI. On loss of focus the editor text is copied back and
 * the editor is dropped. Typing, the mouse wheel and navigation keys move the list highlight and
 * selection, which pass through Fsku into selectedIndex and are reported through lazily created
 * event lists; OnResize and HCGG lay out the parts and OnPaint picks a button, list or text-field
 * look from the style flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Qf6
{
    using Quaratia.Platform;

    using pnc;

    public partial class QfZ : GnV.JnP, G0Z.k04
    {	
		public static readonly pnc.hno<bool> Rs1f = new pnc.hno<bool>("capture", (bool)true);
		/// <summary>
		/// Set to true on each secondary item made by CreateSecondaryItem.
		/// </summary>
		public static readonly pnc.hno<bool> Ds15 = new pnc.hno<bool>("oscnr", (bool)false);
		public static readonly pnc.hno<bool> fs1e = new pnc.hno<bool>("grn", (bool)false);
		/// <summary>
		/// Read from an activated item in OnItemActivated; when true on that item, the control's
		/// text and the restore index JsKQ are left unchanged.
		/// </summary>
		public static readonly pnc.hno<bool> Ds1c = new pnc.hno<bool>("sce", (bool)false);
		public static readonly pnc.hno<double> rs1N = new pnc.hno<double>("hap", (double)0);
		private static readonly global::Quaratia.SizeD emptySize = new global::Quaratia.SizeD(0d, 0d);
		/// <summary>
		/// Zero size given to editorHost to hide it whenever the editor must not show text (editing
		/// turned off, or the selected item is drawn instead).
		/// </summary>
		public static readonly global::Quaratia.SizeD hs1n = new global::Quaratia.SizeD(0d, 0d);

		/// <summary>
		/// Left part inside TsKM; it holds editorHost and any control passed to rsPg, and receives
		/// the mouse-down, click and KeyPress hooks from the constructor.
		/// </summary>
		private readonly Gnl.Unr textArea;
		private Gnl.Unr attachedControl = null;
		/// <summary>
		/// Holds the editor while focused; its GotFocus and LostFocus events drive creation
		/// (OnEditorHostFocused) and teardown (OnEditorHostUnfocused) of that editor.
		/// </summary>
		private readonly GOm.vOw editorHost;
		/// <summary>
		/// Non-null only between editorHost gaining and losing focus; Select and Replace cast it
		/// without a null check, so they rely on it having been created.
		/// </summary>
		private tOu.ICachedVectorSource editor = null;
		/// <summary>
		/// Rectangle of the single text line inside textArea, set by HCGG; the editor position and
		/// the drawn text both use it.
		/// </summary>
		private gxqi.Qxqy textBounds;
		private Quaratia.Platform.ControlContext controlContext;
		private global::Geometry.Vector2D paintOffset;
		/// <summary>
		/// Stored text used while no editor shows text; Text reads it unless an editable editor is
		/// live, and it is refreshed from the editor on loss of focus.
		/// </summary>
		protected string Ds1j = null;
		private bool popupWasVisible = false;
		private PxxW.gxxD textStyle;
		private rVz.qVm selectionChangedHandlers = null;
		/// <summary>
		/// True while dskW runs; it stops Fsku from calling the list's TsWn for that change.
		/// </summary>
		private bool settingSelection = false;
		/// <summary>
		/// -1 means no selection; Fsku writes it and isk4 reads it.
		/// </summary>
		private int selectedIndex;
		/// <summary>
		/// Container sized to the whole control; it holds textArea and buttonArea.
		/// </summary>
		protected readonly GnV.JnP TsKM;
		private readonly GnV.JnP buttonArea;
		/// <summary>
		/// Scroll view created in wCG1; its ItemList is what every xskC() call returns, so wCG1
		/// must run before any list access in the constructor.
		/// </summary>
		protected Quaratia.ObjectListboxScrollView<GnV.JnP> zsKT;
		private Quaratia.Platform.ControlSize controlSize;
		/// <summary>
		/// Width of buttonArea; it stays 0 until PskH sets it, so the constructor sizes the button
		/// with 0.
		/// </summary>
		private double buttonWidth;
		/// <summary>
		/// Set by VskV and not cleared in this class; once true, hCGx uses the popup's own width
		/// and OnResize stops resizing items to the control.
		/// </summary>
		private bool fixedPopupWidth = false;
		private bool applyHighlightedText;
		private bool matchTypedText;
		private bool autoComplete = false;
		private bool editable = false;
		private bool highlighted = false;
		private bool alternateStyle = false;
		private bool placeholderStyle = false;
		private bool textOption = false;
		private bool previewFonts = false;
		private bool showSelectedItem;
		private bool extraOption = false;
		private bool selectAllOnClick = false;
		private bool hideSelectedItem = false;
		private bool buttonStyle = false;
		private bool extraFlag = false;
		/// <summary>
		/// Popup height cap in items; 0 or less means no cap in hCGx.
		/// </summary>
		private int maxVisibleItems = 14;
		private double indent;
		private bool openOnFocus = true;
		/// <summary>
		/// Index that Escape (LCGE) restores; captured on focus and after an item activation.
		/// </summary>
		protected int JsKQ = -1;
		/// <summary>
		/// Text that Escape restores when JsKQ is out of range; captured on focus.
		/// </summary>
		protected string fsKG = null;
		/// <summary>
		/// True while UCGb loads the text into a new editor, so vsPI does not open the popup for
		/// that change.
		/// </summary>
		private bool updatingText = false;
		private double textTop;
		private double lineHeight;
		/// <summary>
		/// Used only on the bottom-aligned path of HCGG.
		/// </summary>
		private double bottomMargin;
		private double horizontalPadding;
		/// <summary>
		/// True while a Backspace or Delete key is handled and while the Text setter runs; vsPI
		/// reads it to decide whether to run matching.
		/// </summary>
		private bool deleting;
		private rVz.qVm textChangedHandlers = null;
		private rVz.qVm listChangedHandlers = null;
		private global::Events.WeakEvent<tvx.evs> itemActivatedHandlers = null;
		private global::Events.WeakEvent<h2J.VariableEventArgs> enterPressedHandlers = null;
		/// <summary>
		/// At most one of alignToSelf and alignToOwner is true: each setter clears the other when
		/// set to true.
		/// </summary>
		private bool alignToSelf = false;
		private bool alignToOwner = false;
		private global::Events.WeakEvent<tvx.evs> popupShownHandlers = null;
		private global::Events.WeakEvent<tvx.evs> popupOpeningHandlers = null;
		private rVz.qVm popupClosedHandlers = null;
		private bool autoWidth = false;
		private string placeholder = null;
		private Quaratia.Platform.AxStringTrimming trimming;
		private double textOpacity = (double)1;
		private string editorBackColor = null;

		/// <summary>
		/// Lazily wraps each value in a CfG.ffa with value.ToString() as its caption; the sequence
		/// re-runs on each enumeration, and a null reference value throws at ToString.
		/// </summary>
		public static IEnumerable<CfG.ffa<T>> ssPq<T>(IEnumerable<T> values)
		{
			foreach (T value in values)
			{
				yield return new CfG.ffa<T>(value, value.ToString(), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			}
		}

		public Quaratia.Platform.ControlContext xskt()
		{
			return controlContext;
		}
		/// <summary>
		/// Only the icon-list and main-toolbar contexts re-run vsPx; any other context is just
		/// stored and the height is not reapplied.
		/// </summary>
		public void Mskh(Quaratia.Platform.ControlContext value)
		{
			controlContext = value;
			if (xskt() == Quaratia.Platform.ControlContext.IconSelectList || xskt() == Quaratia.Platform.ControlContext.MainToolbar)
			{
				vsPx();
			}
		}
		public global::Geometry.Vector2D Rsky()
		{
			return paintOffset;
		}
		public void gskT(global::Geometry.Vector2D value)
		{
			paintOffset = value;
		}
		/// <summary>
		/// Adds the condition that no editor is live to the base result.
		/// </summary>
		public override bool sCUf()
		{
			return base.sCUf() && editor == null;
		}
		public override string Text
		{
			get
			{
				// Reads the editor only when one exists, the control is editable (gCGl) and the
				// selected item is not drawn instead; a null result is returned as "".
				string result;
				if (editor != null && gCGl() && !Gs3u())
				{
					result = ((JOT.cOG)editor).Text;
				}
				else
				{
					result = Ds1j;
				}
				return result ?? "";
			}
			set
			{
				// The deleting flag stays raised while the new text reaches the editor, and vsPI
				// reads that flag during any text change it sees.
				bs3S(true);
				Ds1j = value;
				if (editor != null)
				{
					((JOT.cOG)editor).Text = value;
				}
				bs3S(false);
				// Assigning text always triggers Invalidate(true, false), even when the value is
				// unchanged.
				Invalidate(true, false);
			}
		}
		public PxxW.gxxD hskv()
		{
			return textStyle;
		}
		public void Osks(PxxW.gxxD value)
		{
			textStyle = value;
		}
		public Y2a.I2u AttributedString
		{
			get
			{
				return Y2a.I2u.gv4y(Text, hskv());
			}
			set
			{
				Text = value.Text;
			}
		}
		/// <summary>
		/// Copies the text of the selected item (or the highlighted one when fromHighlighted) into
		/// Text; it skips a missing item or equal text, avoiding the setter's unconditional
		/// invalidate.
		/// </summary>
		public void csP4(bool fromHighlighted = false)
		{
			GnV.JnP item = fromHighlighted ? NskK() : isk4();
			if (item != null && Text != item.Text)
			{
				Text = item.Text;
			}
		}
		public override pxAF.gxAJ Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				// Equal fonts return early; otherwise the line height is recomputed before HCGG,
				// because HCGG reads the height that UpdateLineHeight stores.
				if (base.Font == value)
				{
					return;
				}
				base.Font = value;
				UpdateLineHeight(value);
				HCGG();
			}
		}
		/// <summary>
		/// Hands the font to a live editor, then measures a sample string with the current Font (or
		/// the assets' default when null) at width 10000 and stores height + 1; a measured height
		/// of 16 gives a line height of 17.
		/// </summary>
		private void UpdateLineHeight(pxAF.gxAJ font)
		{
			if (editor != null)
			{
				((JOT.cOG)editor).Font = font;
			}
			pxAF.gxAJ measureFont = Font;
			if (measureFont == null)
			{
				measureFont = AppRuntime.AppHost.Assets.BvNx();
			}
			global::Quaratia.SizeD size = GnV.JnP.AsDf("dummyA", measureFont, 10000d, true);
			dCG3(size.Height + 1d);
		}
		/// <summary>
		/// Handler lists are created on the first add; removing or raising before any add does
		/// nothing, and the same pattern holds for every add/remove pair below.
		/// </summary>
		public void Ns1g(EventHandler handler)
		{
			if (selectionChangedHandlers == null)
			{
				selectionChangedHandlers = new rVz.qVm();
			}
			selectionChangedHandlers.Add(handler, true);
		}
		public void ns1P(EventHandler handler)
		{
			rVz.qVm handlers = selectionChangedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Remove(handler);
		}
		private void RaiseSelectionChanged()
		{
			rVz.qVm handlers = selectionChangedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Raise(this, EventArgs.Empty);
		}
		/// <summary>
		/// Selects with settingSelection raised so Fsku does not call TsWn on the list; the
		/// internal selection changes in this class go through here.
		/// </summary>
		public void dskW(int index)
		{
			settingSelection = true;
			Fsku(index);
			settingSelection = false;
		}
		public int sskJ()
		{
			return selectedIndex;
		}
		public void Fsku(int index)
		{
			// The index is pushed to the list before the equality check, so the list is updated
			// even when selectedIndex already matches.
			uskg(index);
			if (selectedIndex == index)
			{
				return;
			}
			selectedIndex = index;
			RaiseSelectionChanged();
			if (!settingSelection)
			{
				// Only external selection changes reach TsWn; changes coming through dskW skip it.
				xskC().TsWn();
			}
			// When the control draws the selected item itself, a change of selection needs
			// Invalidate(false, false), unless the selected item is hidden.
			if (Gs3u() && !bs3P())
			{
				Invalidate(false, false);
			}
		}
		public GnV.JnP isk4()
		{
			return xskC().ysBt(sskJ());
		}
		/// <summary>
		/// Finds the item by reference and takes its index from usBy; a null item or one not in the
		/// list gives -1, clearing the selection, and Text is then synced from it.
		/// </summary>
		public void UskO(GnV.JnP item)
		{
			int index = -1;
			if (item != null)
			{
				foreach (GnV.JnP candidate in xskC().Items)
				{
					if (candidate == item)
					{
						index = xskC().usBy(candidate);
						break;
					}
				}
			}
			dskW(index);
			csP4(false);
		}
		/// <summary>
		/// Calls UskO for each item whose CfG.ffa&lt;Jm8.Pma&gt; value Esgn equals value by ==;
		/// items of another type count as null, so a null value matches them, and with several
		/// matches the last one wins.
		/// </summary>
		public void Askx(Jm8.Pma value)
		{
			foreach (GnV.JnP item in Items)
			{
				CfG.ffa<Jm8.Pma> entry = item as CfG.ffa<Jm8.Pma>;
				Jm8.Pma itemValue = entry != null ? entry.Esgn : null;
				if (itemValue == value)
				{
					UskO(item);
				}
			}
		}
		public int dski()
		{
			return xskC().LsJs();
		}
		public void uskg(int index)
		{
			xskC().nsJm(index);
		}
		public global::Quaratia.RectD? jskk()
		{
			return xskC().rsJQ();
		}
		public void esk3(global::Quaratia.RectD? value)
		{
			xskC().SsJG(value);
		}
		public GnV.JnP NskK()
		{
			return xskC().vsBz();
		}
		public string bskG()
		{
			GnV.JnP item = isk4();
			string text = item != null ? item.Text : null;
			return text ?? "";
		}
		/// <summary>
		/// Null or empty clears both text and selection; otherwise the text is set and SsPZ looks
		/// for an exact match, falling back to tskf() when none is found.
		/// </summary>
		public void SskE(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				Text = "";
				dskW(-1);
				return;
			}
			Text = value;
			SsPZ(Ds1j, true, false);
		}
		public bool uskl()
		{
			return AskD().Visible;
		}
		protected HOe.OOS<GnV.JnP> xskC()
		{
			return zsKT.ItemList;
		}
		protected nfA.afH AskD()
		{
			return xskC().usJ6;
		}
		public Quaratia.Platform.ControlSize Hsko()
		{
			return controlSize;
		}
		/// <summary>
		/// An unchanged size returns early; otherwise vsPx reapplies the theme height.
		/// </summary>
		public void ksk8(Quaratia.Platform.ControlSize value)
		{
			if (controlSize == value)
			{
				return;
			}
			controlSize = value;
			vsPx();
		}
		public virtual global::Quaratia.RectD OCGh()
		{
			return xskC().csBi();
		}
		public virtual void VCGd(global::Quaratia.RectD value)
		{
			xskC().NsBg(value);
		}
		public double Usk9()
		{
			return buttonWidth;
		}
		/// <summary>
		/// Relayouts on a new width: textArea takes TsKM's size, editorHost takes the textBounds
		/// size when text is edited, and buttonArea gets the new width at textArea.Right.
		/// </summary>
		public void PskH(double value)
		{
			if (buttonWidth == value)
			{
				return;
			}
			buttonWidth = value;
			textArea.Size = new global::Quaratia.SizeD(TsKM.Size.Width, TsKM.Size.Height);
			if (!Gs3u() && UskX())
			{
				editorHost.Size = textBounds.Size;
			}
			buttonArea.Size = new global::Quaratia.SizeD(buttonWidth, Size.Height);
			buttonArea.X = textArea.Right;
		}
		/// <summary>
		/// Sets the popup width and switches hCGx and OnResize to the fixed-width path from then
		/// on.
		/// </summary>
		public void VskV(double width)
		{
			fixedPopupWidth = true;
			xskC().usJ6.gsxS().Width = width;
		}
		public int tskf()
		{
			return xskC().KsuB;
		}
		/// <summary>
		/// Stores the list's KsuB value and selects that index; tskf() later serves as the fallback
		/// index in SsPZ and after list reloads.
		/// </summary>
		public void Ssk5(int value)
		{
			xskC().KsuB = value;
			dskW(value);
		}
		public bool qskc()
		{
			return applyHighlightedText;
		}
		public void lskN(bool value)
		{
			applyHighlightedText = value;
		}
		public bool oskn()
		{
			return matchTypedText;
		}
		public void CskU(bool value)
		{
			matchTypedText = value;
		}
		public bool gsk6()
		{
			return autoComplete;
		}
		public void yskr(bool value)
		{
			autoComplete = value;
		}
		public bool UskX()
		{
			return editable;
		}
		/// <summary>
		/// Turning editing off hides editorHost and calls zsx4(true) on the popup; turning it on
		/// leaves editorHost sized until OnResize or PskH sets it.
		/// </summary>
		public void zskA(bool value)
		{
			if (editable == value)
			{
				return;
			}
			editable = value;
			if (!editable)
			{
				editorHost.Size = hs1n;
				AskD().zsx4(true);
			}
		}
		public virtual bool gCGl()
		{
			return UskX();
		}
		public bool qskL()
		{
			return highlighted;
		}
		public void bskz(bool value)
		{
			highlighted = value;
		}
		public bool Ss3t()
		{
			return alternateStyle;
		}
		public void Js3h(bool value)
		{
			alternateStyle = value;
		}
		public bool Is3y()
		{
			return placeholderStyle;
		}
		public void Js3T(bool value)
		{
			placeholderStyle = value;
		}
		public bool as3v()
		{
			return textOption;
		}
		public void as3s(bool value)
		{
			textOption = value;
		}
		/// <summary>
		/// True only when previewFonts is on and gxAJ.mmes() also reports true; GsPU and QsPY then
		/// measure each item with a font built from its own text.
		/// </summary>
		public bool Ds3W()
		{
			if (previewFonts)
			{
				return pxAF.gxAJ.mmes();
			}
			return false;
		}
		public void is3B(bool value)
		{
			previewFonts = value;
		}
		public bool Gs3u()
		{
			return showSelectedItem;
		}
		/// <summary>
		/// Drawing the selected item hides editorHost; switching back leaves sizing to the next
		/// OnResize or PskH.
		/// </summary>
		public void Bs3q(bool value)
		{
			if (showSelectedItem == value)
			{
				return;
			}
			showSelectedItem = value;
			if (Gs3u())
			{
				editorHost.Size = hs1n;
			}
		}
		public bool cs3O()
		{
			return extraOption;
		}
		public void es3R(bool value)
		{
			extraOption = value;
		}
		public bool qs3a()
		{
			return selectAllOnClick;
		}
		public void ys3i(bool value)
		{
			selectAllOnClick = value;
		}
		public bool bs3P()
		{
			return hideSelectedItem;
		}
		public void bs3k(bool value)
		{
			hideSelectedItem = value;
		}
		public bool us31()
		{
			return buttonStyle;
		}
		public void Fs3K(bool value)
		{
			buttonStyle = value;
		}
		/// <summary>
		/// Inverse of UskX; PCGy picks the popup margin form from it.
		/// </summary>
		public bool Js3G()
		{
			return !UskX();
		}
		public bool qs3I()
		{
			return extraFlag;
		}
		public void Xs3l(bool value)
		{
			extraFlag = value;
		}
		public int Es3C()
		{
			return maxVisibleItems;
		}
		public void qs3b(int value)
		{
			maxVisibleItems = value;
		}
		public double ps37()
		{
			return indent;
		}
		public void xs3o(double value)
		{
			indent = value;
		}
		/// <summary>
		/// The order matters: wCG1 must create zsKT before the first xskC() call, and the popup
		/// must be set on usJ6 before Ssk5 and vsPx run.
		/// </summary>
		public QfZ()
		{
			SetStyleName("QfZ");
			hs7b(true);
			rCEj(true);
			lskN(true);
			CskU(false);
			// editable starts false, so this flips it to true without running the branch that
			// touches editorHost and the popup, neither of which exists yet.
			zskA(true);
			bskz(true);
			// The Panel context does not reach vsPx, so this can run before the child controls are
			// built.
			Mskh(Quaratia.Platform.ControlContext.Panel);
			textArea = new Gnl.Unr();
			GOm.vOw host = new GOm.vOw();
			host.Size = hs1n;
			host.Cursor = bxT8.rxTa.FWC6();
			editorHost = host;
			editorHost.GotFocus += new EventHandler(OnEditorHostFocused);
			TsKM = new GnV.JnP();
			GnV.JnP button = new GnV.JnP();
			button.Size = new global::Quaratia.SizeD(buttonWidth, Height);
			buttonArea = button;
			buttonArea.MouseDown += new EventHandler<QvZ.Sv4>(OnButtonAreaMouseDown);
			buttonArea.vsdj(new EventHandler(OnButtonAreaClick));
			wCG1();
			xskC().HsJ2(new EventHandler<k2n.VariableEventArgs<GnV.JnP>>(OnItemActivated));
			xskC().SsJ8(new EventHandler(OnListChanged));
			nfA.afH popup = new nfA.afH(false);
			popup.qsxc(this);
			popup.dsRp(false);
			popup.Msxx(true);
			popup.esxF(false);
			xskC().usJ6 = popup;
			xskC().usJ6.QsaZ(new EventHandler(OnPopupVisibleChanged));
			textArea.AddControl(editorHost, true);
			xskC().usJ6.fsxn(zsKT);
			TsKM.AddControl(textArea, true);
			TsKM.AddControl(buttonArea, true);
			AddControl(TsKM, true);
			Ssk5(-1);
			textArea.MouseDown += new EventHandler<QvZ.Sv4>(OnTextAreaMouseDown);
			textArea.vsdj(new EventHandler(OnTextAreaClick));
			textArea.KeyPress += new EventHandler<rvy.pvb>(OnTextAreaPaint);
			Js3T(false);
			controlSize = Quaratia.Platform.ControlSize.Regular;
			// editor is still null here, so only the line height is measured and stored.
			UpdateLineHeight(base.Font);
			vsPx();
		}
		/// <summary>
		/// Applies the theme height of the control size (the readable combo box's RefreshStyle,
		/// as H0b.KClh does for the text box) and redraws. Runs on a size change, on switching into
		/// the icon-list or main-toolbar context, and once at the end of construction.
		/// </summary>
		private void vsPx()
		{
			double height = AppRuntime.AppHost.Assets.xveN(Hsko());
			MinimumHeight = height;
			Height = height;
			Invalidate(true, false);
		}
		/// <summary>
		/// Virtual factory for the scroll view; an override must still set zsKT, since every list
		/// access goes through it.
		/// </summary>
		protected virtual void wCG1()
		{
			zsKT = new Quaratia.ObjectListboxScrollView<GnV.JnP>("mainPanel");
			zsKT.hsgv(new global::Quaratia.RectD((double)1));
			csDE(zsKT);
		}
		private void OnButtonAreaClick(object sender, EventArgs e)
		{
			Invalidate(false, false);
		}
		private void OnTextAreaClick(object sender, EventArgs e)
		{
			Invalidate(false, false);
		}
		/// <summary>
		/// Replaces any earlier attached control by unhooking it and taking it out of textArea
		/// first; mouse-down on the new one acts as mouse-down on the text area, and a null control
		/// throws at rCEj.
		/// </summary>
		public void rsPg(Gnl.Unr control)
		{
			if (attachedControl != null)
			{
				attachedControl.MouseDown -= new EventHandler<QvZ.Sv4>(OnAttachedControlMouseDown);
				textArea.cC2p(attachedControl);
			}
			attachedControl = control;
			attachedControl.rCEj(false);
			attachedControl.MouseDown += new EventHandler<QvZ.Sv4>(OnAttachedControlMouseDown);
			textArea.AddControl(control, true);
		}
		private void OnAttachedControlMouseDown(object sender, QvZ.Sv4 e)
		{
			OnTextAreaMouseDown(sender, e);
		}
		/// <summary>
		/// Ignores the event unless OCUj and gs8e are true and the delta is non-zero. Steps are
		/// |delta| / FCnP() in integer division, at least 1: a delta of 240 with a divisor of 120
		/// gives 2 steps, and 60 gives 1. A negative delta moves with YsP8 and a positive one with
		/// ysPo.
		/// </summary>
		public override void pCGH(QvZ.Sv4 a)
		{
			if (!OCUj() || !gs8e() || a.IvPU() == 0)
			{
				return;
			}
			int steps = Math.Max(Math.Abs(a.IvPU()) / AppRuntime.AppHost.Options.FCnP(), 1);
			a.evkM(true);
			if (a.IvPU() < 0)
			{
				while (steps > 0)
				{
					YsP8();
					steps--;
				}
			}
			else
			{
				while (steps > 0)
				{
					ysPo();
					steps--;
				}
			}
			base.pCGH(a);
		}
		private void OnTextAreaMouseDown(object sender, QvZ.Sv4 e)
		{
			// Inactive controls ignore the press; with select-all-on-click the press only acts
			// when Ns3d allows the popup.
			if (!IsEffectivelyActive())
			{
				return;
			}
			if (qs3a() && !Ns3d())
			{
				return;
			}
			Focus();
			// When openOnFocus is on, focusing has already opened the popup, so it is opened here
			// only otherwise; TsPA returns at once if the popup is already visible.
			if (!js3H())
			{
				TsPA();
			}
			if (qs3a())
			{
				SelectAll();
				TsPA();
			}
			else if (!Gs3u() && UskX())
			{
				SelectAll();
			}
			e.evkM(true);
		}
		public bool Ns3d()
		{
			return AskD().Isx0();
		}
		private void OnButtonAreaMouseDown(object sender, QvZ.Sv4 e)
		{
			if (zsP1())
			{
				e.evkM(true);
			}
		}
		/// <summary>
		/// Focuses, selects all and opens the popup, returning true, only when the control is
		/// enabled (OCUj) and Ns3d allows opening; the button's mouse-down then marks the event
		/// handled.
		/// </summary>
		public bool zsP1()
		{
			if (OCUj() && Ns3d())
			{
				Focus();
				SelectAll();
				TsPA();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Acts only when the editor shows text: the selected item is not drawn instead and editing
		/// is on.
		/// </summary>
		public void SelectAll()
		{
			if (!Gs3u() && UskX())
			{
				((JOT.cOG)editor).SelectAll();
			}
		}
		public void Select(long start, long length = 0L)
		{
			((JOT.cOG)editor).Select(start, length);
		}
		/// <summary>
		/// Selects the range first, then hands the text to the editor's nC1t.
		/// </summary>
		public void Replace(long start, long length, string text)
		{
			Select(start, length);
			((JOT.cOG)editor).nC1t(text);
		}
		protected virtual void LCGE()
		{
			// Escape restore: if IsBetween places JsKQ within 0 and gsJx(), that index is
			// reselected and the text synced; otherwise (JsKQ = -1, for example) the selection is
			// cleared and fsKG restored.
			if (global::Shared.Numerics.NumberExtensions.IsBetween(JsKQ, 0, xskC().gsJx(), true))
			{
				dskW(JsKQ);
				csP4(false);
			}
			else
			{
				dskW(-1);
				Text = fsKG;
			}
		}
		public bool js3H()
		{
			return openOnFocus;
		}
		public void gs3F(bool value)
		{
			openOnFocus = value;
		}
		/// <summary>
		/// fsKG is captured before the editor exists, so Text still reads Ds1j; JsKQ is recorded
		/// only after UCGb and OnGotFocus have run.
		/// </summary>
		private void OnEditorHostFocused(object sender, EventArgs e)
		{
			fsKG = Text;
			if (js3H())
			{
				TsPA();
			}
			UCGb();
			OnGotFocus(e);
			JsKQ = sskJ();
		}
		private void OnEditorHostUnfocused(object sender, EventArgs e)
		{
			// The editor text is saved before the editor is dropped, since after that Text reads
			// Ds1j; the popup is then closed through BsPj.
			Ds1j = Text;
			DetachEditorEvents();
			editor = null;
			editorHost.fsOD(null);
			BsPj();
			OnLostFocus(EventArgs.Empty);
			Invalidate(true, true);
		}
		public override GnV.JnP FocusTarget()
		{
			return editorHost.FocusTarget();
		}
		public override void mCDS()
		{
			base.mCDS();
			SelectAll();
		}
		/// <summary>
		/// Asks the services for a new editor on each focus and copies the font, read-only state
		/// and editability into it.
		/// </summary>
		protected virtual void UCGb()
		{
			editor = AppRuntime.AppHost.Services.tClf<tOu.ICachedVectorSource>(false, null, false);
			editor.UC1P(false);
			editor.qC16(false);
			((JOT.cOG)editor).kC1x(false, true, false, true);
			((JOT.cOG)editor).Font = Font;
			((JOT.cOG)editor).ReadOnly = ReadOnly;
			((JOT.cOG)editor).VC5r(UskX());
			// Active, writable controls get the draw color and, when Ns1x() is non-empty, a back
			// color parsed by the theme; otherwise the theme's disabled text color is used.
			if (IsEffectivelyActive() && !ReadOnly)
			{
				((JOT.cOG)editor).wC1b(DrawingForeColor.Color);
				if (!global::MelsaVan.StringExtensions.IsEmpty(Ns1x()))
				{
					((VOA.JOH)editor).OC1q(norratra.HtN.avcn().CvQn(Ns1x()));
				}
			}
			else
			{
				((JOT.cOG)editor).wC1b(norratra.HtN.avcn().DisabledTextColor);
			}
			editorHost.fsOD(editor);
			// When the selected item is drawn or editing is off, the editor is given zero size and
			// position so it shows no text.
			if (Gs3u() || !gCGl())
			{
				((VOA.JOH)editor).bC1v(global::Quaratia.SizeD.Zero);
				((VOA.JOH)editor).kC1g(global::Geometry.Vector2D.Zero);
			}
			AttachEditorEvents();
			// updatingText keeps vsPI from opening the popup while the stored text is loaded.
			updatingText = true;
			Text = Ds1j ?? "";
			updatingText = false;
			// editorHost is offset from textBounds by the theme's gvSq() amount.
			editorHost.Location = textBounds.Location + new global::Geometry.Vector2D(norratra.HtN.Current.gvSq(), (double)0);
			Invalidate(true, false);
		}
		public override string ToString()
		{
			return base.ToString() + "." + Text;
		}
		/// <summary>
		/// AttachEditorEvents and DetachEditorEvents are paired: the loss-of-focus handler detaches
		/// itself, so each focus leaves one LostFocus subscription.
		/// </summary>
		private void AttachEditorEvents()
		{
			((JOT.cOG)editor).YC14(new EventHandler(vsPI));
			editorHost.LostFocus += new EventHandler(OnEditorHostUnfocused);
		}
		private void DetachEditorEvents()
		{
			((JOT.cOG)editor).JC1s(new EventHandler(vsPI));
			editorHost.LostFocus -= new EventHandler(OnEditorHostUnfocused);
		}
		protected virtual double cCGO()
		{
			return lineHeight;
		}
		protected virtual void dCG3(double value)
		{
			lineHeight = value;
		}
		public double ss32()
		{
			return horizontalPadding;
		}
		public void xs3f(double value)
		{
			horizontalPadding = value;
		}
		public void Ss3e(double value)
		{
			bottomMargin = value;
		}
		/// <summary>
		/// For sizes where OvRU is false the text line sits bottomMargin above the bottom;
		/// otherwise it is centred. With textArea height 22 and line height 17, centring gives top
		/// 2.5 and margin 3 gives top 2. Width is the area width minus twice the padding minus 12,
		/// so 100 with padding 4 gives 80.
		/// </summary>
		protected virtual void HCGG()
		{
			double height = cCGO();
			if (!G2e.a2K.OvRU(Hsko()))
			{
				textTop = textArea.Height - height - bottomMargin;
			}
			else
			{
				textTop = (textArea.Height - height) / 2d;
			}
			global::Geometry.Vector2D location = new global::Geometry.Vector2D(ss32(), textTop);
			textBounds.Location = location;
			textBounds.Size = new global::Quaratia.SizeD(textArea.Width - 2d * ss32() - 12d, height);
		}
		protected bool Xs3N()
		{
			return deleting;
		}
		protected void bs3S(bool value)
		{
			deleting = value;
		}
		/// <summary>
		/// Runs on editor text change. Matching runs only when the caret is at the end of the
		/// editor text and either no delete key is in progress or zsPc accepts the text.
		/// </summary>
		protected void vsPI(object sender, EventArgs e)
		{
			bool caretAtEnd = (!Xs3N() || zsPc(((JOT.cOG)editor).Text)) && ((JOT.cOG)editor).tC1a() == ((JOT.cOG)editor).Text.Length;
			if (caretAtEnd)
			{
				bs3S(true);
				int typedLength = Text.Length;
				if (!Gs3u())
				{
					SsPZ(((JOT.cOG)editor).Text, false, false);
				}
				// Auto-complete fills in the selected item's text and selects from the typed
				// length onward, so further typing replaces the completion.
				if (gsk6() && !Gs3u() && gCGl() && NskK() != null)
				{
					csP4(false);
					((JOT.cOG)editor).Select(typedLength, Text.Length);
				}
			}
			bs3S(false);
			// Outside the UCGb load, typing opens the popup when openOnFocus is off; with it on,
			// focusing already opened it.
			if (!updatingText && !js3H())
			{
				TsPA();
			}
			MsPb();
		}
		private void MatchCurrentText()
		{
			SsPZ(Text, false, false);
		}
		/// <summary>
		/// Asks the list for a matching index through FsWo; no match selects tskf() and returns,
		/// while a match is selected and its item handed to the list host's LsFL.
		/// </summary>
		protected void SsPZ(string text, bool exact = false, bool fromStart = false)
		{
			int index = xskC().FsWo(text, exact, fromStart);
			if (index < 0)
			{
				dskW(tskf());
				return;
			}
			dskW(index);
			if (isk4() != null)
			{
				tn0.Vnt host = xskC().Host;
				if (host != null)
				{
					host.LsFL(isk4());
				}
			}
		}
		public void qsPC()
		{
			xskC().WsWI();
		}
		public void Os13(EventHandler handler)
		{
			if (textChangedHandlers == null)
			{
				textChangedHandlers = new rVz.qVm();
			}
			textChangedHandlers.Add(handler, true);
		}
		public void us11(EventHandler handler)
		{
			rVz.qVm handlers = textChangedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Remove(handler);
		}
		protected void MsPb()
		{
			rVz.qVm handlers = textChangedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Raise(this, EventArgs.Empty);
		}
		public void Ds1Q(EventHandler handler)
		{
			if (listChangedHandlers == null)
			{
				listChangedHandlers = new rVz.qVm();
			}
			listChangedHandlers.Add(handler, true);
		}
		public void zs1G(EventHandler handler)
		{
			rVz.qVm handlers = listChangedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Remove(handler);
		}
		private void OnListChanged(object sender, EventArgs e)
		{
			rVz.qVm handlers = listChangedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Raise(this, e);
		}
		protected internal override void OnKeyStroke(Cvq.gv7 a)
		{
			// The deleting flag is set from the key, and the list's xsuO stays raised for the
			// whole handling until just before the base call.
			bs3S(a.ivPu() == Quaratia.Constants.AxKeys.Back || a.ivPu() == Quaratia.Constants.AxKeys.Delete);
			xskC().xsuO = true;
			Quaratia.Constants.AxKeys key = a.ivPu();
			if (key == Quaratia.Constants.AxKeys.Enter)
			{
				// With the popup open, TsWn commits first, and Enter handlers run only when it
				// does not; BsPj is skipped when the open popup has already closed.
				bool wasOpen = uskl();
				bool committed = (wasOpen && xskC().TsWn()) || RaiseEnterPressed();
				bool closed = (wasOpen && !uskl()) || BsPj();
				a.RvPa(committed | closed);
			}
			else if (key == Quaratia.Constants.AxKeys.Escape)
			{
				// Restores the state captured at focus, then closes; the key counts as handled
				// only if BsPj reports a close.
				LCGE();
				a.RvPa(BsPj());
			}
			else
			{
				switch (key)
				{
				case Quaratia.Constants.AxKeys.PageUp:
					// With the popup closed, the key first opens it and moves the highlight only
					// when applyHighlightedText is on; PageDown, Up and Down follow the same
					// pattern, while End and Home always move.
					if (uskl())
					{
						DsPd();
					}
					else
					{
						TsPA();
						if (qskc())
						{
							DsPd();
						}
					}
					a.RvPa(true);
					break;
				case Quaratia.Constants.AxKeys.PageDown:
					if (uskl())
					{
						FsP9();
					}
					else
					{
						TsPA();
						if (qskc())
						{
							FsP9();
						}
					}
					a.RvPa(true);
					break;
				case Quaratia.Constants.AxKeys.End:
					PsPF();
					a.RvPa(true);
					break;
				case Quaratia.Constants.AxKeys.Home:
					AsPH();
					a.RvPa(true);
					break;
				case Quaratia.Constants.AxKeys.Up:
					if (uskl())
					{
						ysPo();
					}
					else
					{
						TsPA();
						if (qskc())
						{
							ysPo();
						}
					}
					a.RvPa(true);
					break;
				case Quaratia.Constants.AxKeys.Down:
					if (uskl())
					{
						YsP8();
					}
					else
					{
						TsPA();
						if (qskc())
						{
							YsP8();
						}
					}
					a.RvPa(true);
					break;
				}
			}
			xskC().xsuO = false;
			base.OnKeyStroke(a);
		}
		/// <summary>
		/// Copies the highlighted item's text in and selects all of it, only when the selected item
		/// is not drawn instead, applyHighlightedText is on and the highlight has text.
		/// </summary>
		private void ApplyHighlightedText()
		{
			if (Gs3u())
			{
				return;
			}
			GnV.JnP item = NskK();
			string text = item != null ? item.Text : null;
			if (qskc() && text != null)
			{
				Text = text;
				SelectAll();
			}
		}
		/// <summary>
		/// Each navigation method moves the list highlight, re-matches the current text into the
		/// selection when matchTypedText is on, then applies the highlighted text.
		/// </summary>
		public void ysPo()
		{
			xskC().rsBB();
			if (oskn())
			{
				MatchCurrentText();
			}
			ApplyHighlightedText();
		}
		public void YsP8()
		{
			xskC().wsBJ();
			if (oskn())
			{
				MatchCurrentText();
			}
			ApplyHighlightedText();
		}
		public void DsPd()
		{
			xskC().FsBq();
			if (oskn())
			{
				MatchCurrentText();
			}
			ApplyHighlightedText();
		}
		public void FsP9()
		{
			xskC().SsB4();
			if (oskn())
			{
				MatchCurrentText();
			}
			ApplyHighlightedText();
		}
		public void AsPH()
		{
			xskC().TsBO();
			if (oskn())
			{
				MatchCurrentText();
			}
			ApplyHighlightedText();
		}
		public void PsPF()
		{
			xskC().ysBR();
			if (oskn())
			{
				MatchCurrentText();
			}
			ApplyHighlightedText();
		}
		public bool ys3U()
		{
			return xskC().usBk();
		}
		public void Xs3Y(bool value)
		{
			xskC().EsB3(value);
		}
		public void FsPV(GnV.JnP item)
		{
			xskC().DsWX(item);
		}
		/// <summary>
		/// In one update scope, refreshes each text label with uvr7 and takes the widest
		/// MinimumWidth plus OCGh().Width, starting from 1. Items 80 and 120 wide with an OCGh
		/// width of 20 give 140, so a 100-wide control gets a 140-wide popup.
		/// </summary>
		public void MsP2()
		{
			using (xskC().BeginUpdateScope(true))
			{
				double width = 1d;
				foreach (GnV.JnP item in xskC().Items)
				{
					V0H.TextLabel textItem = item as V0H.TextLabel;
					if (textItem != null)
					{
						textItem.uvr7();
					}
					width = Math.Max(width, item.MinimumWidth + OCGh().Width);
				}
				VskV(Math.Max(Width, width));
				xskC().SsJ1(width);
			}
		}
		protected override void LCRI(EventArgs a)
		{
			// Editor host cursor follows whether the control is active.
			editorHost.Cursor = IsEffectivelyActive() ? bxT8.rxTa.FWC6() : bxT8.rxTa.Default;
			base.LCRI(a);
		}
		public void DsPf()
		{
			xskC().isB0();
		}
		public bool OsP5()
		{
			return Wgh.zgc.WTqi<global::Quaratia.ObjectListboxItem<GnV.JnP>>(xskC(), item => !x0K.P0S.xswg(item));
		}
		public IEnumerable<GnV.JnP> Items
		{
			get
			{
				return xskC().Items;
			}
			// Replacing items resets the selection to tskf() and syncs the text; with autoWidth
			// the popup is widened first.
			set
			{
				xskC().Items = value;
				if (fs1v())
				{
					MsP2();
				}
				dskW(tskf());
				csP4(false);
			}
		}
		/// <summary>
		/// Appends in one update scope; the selection is not touched.
		/// </summary>
		public void fsPe(IEnumerable<GnV.JnP> items)
		{
			using (xskC().BeginUpdateScope(true))
			{
				foreach (GnV.JnP item in items)
				{
					FsPV(item);
				}
			}
		}
		public bool zsPc(string text)
		{
			return Wgh.zgc.zT4Q<string>(ls3X(), text);
		}
		/// <summary>
		/// Builds a label with the assets' ovNQ font and passes it through BswP; text must be a
		/// string or null, since other types throw at the cast.
		/// </summary>
		public static V0H.TextLabel VsPN(object text)
		{
			V0H.TextLabel item = new V0H.TextLabel((string)text, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			item.Font = AppRuntime.AppHost.Assets.ovNQ();
			return x0K.P0S.BswP<V0H.TextLabel>(item);
		}
		/// <summary>
		/// Returns a pair: a VsPN label with margin (0, 10, 0, 4) followed by a secondary label.
		/// </summary>
		public static GnV.JnP[] KsPS(object text, object secondaryText)
		{
			V0H.TextLabel first = VsPN(text);
			first.Margin = new global::Quaratia.RectD(0d, 10d, 0d, 4d);
			V0H.TextLabel second = CreateSecondaryItem(secondaryText);
			return new GnV.JnP[] { first, second };
		}
		/// <summary>
		/// Centred label with the theme's yvN3 font, a tCsB value from bJku, margin (1, 0, 1, 5)
		/// and the Ds15 flag set to true.
		/// </summary>
		private static V0H.TextLabel CreateSecondaryItem(object text)
		{
			V0H.TextLabel item = new V0H.TextLabel((string)text, norratra.HtN.Current.yvN3(), Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			item.tCsB(wxDc.FxDB.bJku(393846));
			item.Margin = new global::Quaratia.RectD(1d, 0d, 1d, 5d);
			fnN.xn3.TsF3<bool>(item, Ds15, true);
			return x0K.P0S.BswP<V0H.TextLabel>(item);
		}
		public IEnumerable<string> ls3X()
		{
			return Wgh.zgc.ITqD<string>(Wgh.zgc.Select<GnV.JnP, string>(Items, item => item.Text));
		}
		public void Ms3A(IEnumerable<string> values)
		{
			GsPU(values, true);
		}
		/// <summary>
		/// Sets a horizontal list margin of 10 on both sides while keeping top and bottom. A null
		/// values sequence still clears when asked, but the return skips the item adding and the
		/// selection reset.
		/// </summary>
		public void GsPU(IEnumerable<string> values, bool clear = false)
		{
			VCGd(new global::Quaratia.RectD(10d, OCGh().Top, 10d, OCGh().Bottom));
			using (xskC().BeginUpdateScope(true))
			{
				if (clear)
				{
					DsPf();
				}
				if (values == null)
				{
					return;
				}
				double height = cCGO();
				pxAF.gxAJ font = Font;
				// A font below the theme minimum lvNM is replaced by that minimum size in the same
				// family, and the line height is re-measured.
				if (font.nm5U() < norratra.HtN.Current.lvNM())
				{
					font = new pxAF.gxAJ(font.Family, norratra.HtN.Current.lvNM());
					global::Quaratia.SizeD size = GnV.JnP.AsDf("dummyA", Font, 10000d, true);
					height = size.Height + 1d;
				}
				// A measure context is taken only for font preview and is disposed in the finally
				// block even if adding throws.
				Ix7j.jx7C measureContext = Ds3W() ? nsD2() : null;
				try
				{
					foreach (string value in values)
					{
						AddItem(value, measureContext, height, font);
					}
				}
				finally
				{
					if (measureContext != null)
					{
						measureContext.Dispose();
					}
				}
				if (fs1v())
				{
					VskV(Math.Max(xskC().gsJ3(), Width));
				}
				dskW(tskf());
				csP4(false);
			}
		}
		/// <summary>
		/// Single-item form of GsPU, with no update scope, no clearing and no selection reset.
		/// </summary>
		public void QsPY(string value)
		{
			VCGd(new global::Quaratia.RectD(10d, OCGh().Top, 10d, OCGh().Bottom));
			double height = cCGO();
			pxAF.gxAJ font = Font;
			if (font.nm5U() < norratra.HtN.Current.lvNM())
			{
				font = new pxAF.gxAJ(font.Family, norratra.HtN.Current.lvNM());
				global::Quaratia.SizeD size = GnV.JnP.AsDf("dummyA", Font, 10000d, true);
				height = size.Height + 1d;
			}
			Ix7j.jx7C measureContext = Ds3W() ? nsD2() : null;
			try
			{
				AddItem(value, measureContext, height, font);
			}
			finally
			{
				if (measureContext != null)
				{
					measureContext.Dispose();
				}
			}
		}
		private void AddItem(string text, Ix7j.jx7C measureContext, double height, pxAF.gxAJ font)
		{
			// Text starting with the marker from bJku(54606) becomes a VsPN caption with the first
			// marker removed; a null text throws here.
			if (text.StartsWith(wxDc.FxDB.bJku(54606)))
			{
				string caption = global::MelsaVan.StringExtensions.ReplaceFirst(text, wxDc.FxDB.bJku(54606), "", 0);
				xskC().DsWX(VsPN(caption));
				return;
			}
			// Other entries get the list width minus 20 and the given height; with a measure
			// context, the text itself is passed as the font family at the minimum size and the
			// height is measured at width 65000.
			global::Quaratia.SizeD size = new global::Quaratia.SizeD(xskC().Width - 20d, height);
			if (measureContext != null)
			{
				font = new pxAF.gxAJ(text, norratra.HtN.Current.lvNM());
				global::Quaratia.SizeD measured = measureContext.XCxp(text, font, 65000d, true);
				size.Height = measured.Height;
			}
			V0H.TextLabel item = new V0H.TextLabel(text, font, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, false);
			// With autoWidth, labels keep their untrimmed natural size from uvr7; otherwise they
			// get the computed size.
			if (fs1v())
			{
				item.Trimming = Quaratia.Platform.AxStringTrimming.None;
				item.uvr7();
			}
			else
			{
				item.Size = size;
			}
			xskC().DsWX(item);
		}
		/// <summary>
		/// Selects the list's current index (LsJs) without TsWn; unless the item carries Ds1c =
		/// true, it syncs text and makes that index the Escape restore point, and handlers receive
		/// the item even when it is null.
		/// </summary>
		private void OnItemActivated(object sender, k2n.VariableEventArgs<GnV.JnP> e)
		{
			dskW(xskC().LsJs());
			bool keepText;
			if (e.nvgd() != null)
			{
				keepText = fnN.xn3.AsF1<bool>(e.nvgd(), Ds1c);
			}
			else
			{
				keepText = false;
			}
			if (!keepText)
			{
				csP4(false);
				JsKQ = sskJ();
			}
			RaiseItemActivated(e.nvgd());
			Invalidate(true, false);
		}
		private void RaiseItemActivated(GnV.JnP item)
		{
			global::Events.WeakEvent<tvx.evs> handlers = itemActivatedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Raise(this, new tvx.evs(item));
		}
		public void Bs1I(EventHandler<tvx.evs> handler)
		{
			if (itemActivatedHandlers == null)
			{
				itemActivatedHandlers = new global::Events.WeakEvent<tvx.evs>();
			}
			itemActivatedHandlers.Add(handler, true);
		}
		public void Is1l(EventHandler<tvx.evs> handler)
		{
			global::Events.WeakEvent<tvx.evs> handlers = itemActivatedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Remove(handler);
		}
		public void js1C(EventHandler<h2J.VariableEventArgs> handler)
		{
			if (enterPressedHandlers == null)
			{
				enterPressedHandlers = new global::Events.WeakEvent<h2J.VariableEventArgs>();
			}
			enterPressedHandlers.Add(handler, true);
		}
		public void xs1b(EventHandler<h2J.VariableEventArgs> handler)
		{
			global::Events.WeakEvent<h2J.VariableEventArgs> handlers = enterPressedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Remove(handler);
		}
		/// <summary>
		/// Handlers set args.Value to claim Enter; with no handlers the result is false.
		/// </summary>
		private bool RaiseEnterPressed()
		{
			h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
			global::Events.WeakEvent<h2J.VariableEventArgs> handlers = enterPressedHandlers;
			if (handlers != null)
			{
				handlers.Raise(this, args);
			}
			return args.Value;
		}
		public bool Ts3L()
		{
			return AskD().osaR();
		}
		public void Os3z(bool value)
		{
			AskD().Psax(value);
		}
		public bool Xs1t()
		{
			return alignToSelf;
		}
		public void Rs1h(bool value)
		{
			alignToSelf = value;
			if (value)
			{
				Rs1T(false);
			}
		}
		public bool Js1y()
		{
			return alignToOwner;
		}
		public void Rs1T(bool value)
		{
			alignToOwner = value;
			if (value)
			{
				Rs1h(false);
			}
		}
		/// <summary>
		/// Places the popup 2 below the control's bottom; X comes from the owner's location or the
		/// control's own, or stays 0, and the margin is the theme's MvN7 in a form chosen by Js3G.
		/// </summary>
		protected virtual void PCGy(double a)
		{
			global::Geometry.Vector2D location = new global::Geometry.Vector2D(0d, Height + 2d);
			if (Js1y())
			{
				global::Geometry.Vector2D ownerLocation = PointFromHost(Parent.PointToHost(Parent.Location, true), true);
				location.X = ownerLocation.X;
			}
			else if (Xs1t())
			{
				global::Geometry.Vector2D ownLocation = PointFromHost(Location, true);
				location.X = ownLocation.X;
			}
			AskD().ssxQ(location);
			double margin = norratra.HtN.Current.MvN7();
			AskD().Wsxf(!Js3G() ? new global::Quaratia.RectD(margin, margin, margin, margin) : new global::Quaratia.RectD(margin));
		}
		/// <summary>
		/// Returns at once when the popup is visible or Ns3d refuses. Opening handlers run before
		/// measuring, and a missing or empty size stops the method before Register.
		/// </summary>
		public void TsPA()
		{
			if (AskD().Visible || !Ns3d())
			{
				return;
			}
			global::Events.WeakEvent<tvx.evs> opening = popupOpeningHandlers;
			if (opening != null)
			{
				opening.Raise(this, new tvx.evs(xskC()));
			}
			double? itemTop = null;
			GnV.JnP highlighted = xskC().vsBz();
			if (highlighted != null)
			{
				GnV.JnP owner = highlighted.Parent;
				if (owner != null)
				{
					itemTop = owner.Top;
				}
			}
			// Top of the highlighted item's parent, or 0 when there is none.
			double top = itemTop.GetValueOrDefault();
			PCGy(top);
			AskD().KsxC(new global::Quaratia.SizeD?(hCGx()));
			global::Quaratia.SizeD? popupSize = AskD().ksxZ();
			if (!popupSize.HasValue)
			{
				return;
			}
			popupSize = AskD().ksxZ();
			if (popupSize.Value.IsEmpty())
			{
				return;
			}
			Register(AskD());
			// Scrolls so the highlight sits about 100 below the top: a top of 350 gives 250 and a
			// top of 40 gives -60; with no selection the list scrolls to the origin instead.
			global::Geometry.Vector2D scrollPosition = new global::Geometry.Vector2D(0d, Math.Floor(top - 100d));
			if (sskJ() < 0)
			{
				xskC().Host.NCGf(global::Geometry.Vector2D.Zero);
			}
			else
			{
				xskC().Host.NCGf(scrollPosition);
			}
			global::Events.WeakEvent<tvx.evs> shown = popupShownHandlers;
			if (shown == null)
			{
				return;
			}
			shown.Raise(this, new tvx.evs(xskC()));
		}
		public void ws17(EventHandler<tvx.evs> handler)
		{
			if (popupShownHandlers == null)
			{
				popupShownHandlers = new global::Events.WeakEvent<tvx.evs>();
			}
			popupShownHandlers.Add(handler, true);
		}
		public void vs1o(EventHandler<tvx.evs> handler)
		{
			global::Events.WeakEvent<tvx.evs> handlers = popupShownHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Remove(handler);
		}
		public void Ys1d(EventHandler<tvx.evs> handler)
		{
			if (popupOpeningHandlers == null)
			{
				popupOpeningHandlers = new global::Events.WeakEvent<tvx.evs>();
			}
			popupOpeningHandlers.Add(handler, true);
		}
		public void ss19(EventHandler<tvx.evs> handler)
		{
			global::Events.WeakEvent<tvx.evs> handlers = popupOpeningHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Remove(handler);
		}
		public void Os1F(EventHandler handler)
		{
			if (popupClosedHandlers == null)
			{
				popupClosedHandlers = new rVz.qVm();
			}
			popupClosedHandlers.Add(handler, true);
		}
		public void Vs1V(EventHandler handler)
		{
			rVz.qVm handlers = popupClosedHandlers;
			if (handlers == null)
			{
				return;
			}
			handlers.Remove(handler);
		}
		/// <summary>
		/// Result of the list's bsWe, used as "closed" in key handling.
		/// </summary>
		public bool BsPj()
		{
			return xskC().bsWe();
		}
		private void OnPopupVisibleChanged(object sender, EventArgs e)
		{
			if (us31())
			{
				// In button style, popup visibility changes the look, so the state is recorded and
				// Invalidate(false, false) is called.
				popupWasVisible = AskD().Visible;
				Invalidate(false, false);
			}
			// Only a close goes further: it raises the closed handlers, redraws the selected-item
			// view, and calls Blur when editable.
			if (uskl())
			{
				return;
			}
			rVz.qVm handlers = popupClosedHandlers;
			if (handlers != null)
			{
				handlers.Raise(this, EventArgs.Empty);
			}
			if (Gs3u())
			{
				Invalidate(false, false);
			}
			if (UskX())
			{
				Blur();
			}
		}
		public bool fs1v()
		{
			return autoWidth;
		}
		public void Cs1s(bool value)
		{
			autoWidth = value;
		}
		/// <summary>
		/// Width is the control width unless VskV fixed it. Height is the list height rounded up
		/// plus the Lsg0 height; with more items than the cap, it ends at the bottom of item cap-1,
		/// so 20 items with cap 14 stop at item 13. FsPz then limits it and the scroll view is
		/// fitted to the result.
		/// </summary>
		protected virtual global::Quaratia.SizeD hCGx()
		{
			int maxItems = Es3C();
			double width;
			if (!fixedPopupWidth)
			{
				width = Width;
			}
			else
			{
				width = xskC().usJ6.gsxS().Width;
			}
			global::Quaratia.SizeD size = new global::Quaratia.SizeD(width, Math.Ceiling(xskC().Size.Height) + zsKT.Lsg0().Height);
			if (maxItems > 0 && xskC().SsBM() > maxItems)
			{
				size.Height = xskC().xsBh(maxItems - 1).Bottom;
			}
			size = FsPz(size);
			zsKT.Height = size.Height - zsKT.Top;
			return size;
		}
		/// <summary>
		/// The limit is the height TClg reports at the popup's screen point minus 10, never below
		/// 200: 150 available gives 200, and 600 gives 590.
		/// </summary>
		protected global::Quaratia.SizeD FsPz(global::Quaratia.SizeD size)
		{
			int minimumHeight = 200;
			global::Geometry.Vector2D location = PointToScreen(AskD().ysxK());
			double maximumHeight = Math.Max(AppRuntime.AppHost.Services.TClg(location, location.Y, Host) - 10d, (double)minimumHeight);
			if (size.Height > maximumHeight)
			{
				size.Height = maximumHeight;
			}
			return size;
		}
		/// <summary>
		/// HCGG must run after textArea is resized and before editorHost takes textBounds, since it
		/// computes them from the new size.
		/// </summary>
		protected override void OnResize(Uvp.DvW a)
		{
			TsKM.Size = new global::Quaratia.SizeD(Size.Width, Size.Height);
			textArea.Size = new global::Quaratia.SizeD(TsKM.Size.Width, TsKM.Size.Height);
			HCGG();
			if (!Gs3u() && UskX())
			{
				editorHost.Bounds = textBounds;
			}
			buttonArea.Size = new global::Quaratia.SizeD(buttonWidth, Size.Height);
			buttonArea.X = textArea.Right;
			// Without a fixed popup width, items are stretched to the control width; with one and
			// autoWidth, the popup is widened to the list's need instead.
			if (!fixedPopupWidth)
			{
				zsKT.Width = Width;
				foreach (GnV.JnP item in xskC().Items)
				{
					V0H.TextLabel textItem = item as V0H.TextLabel;
					if (textItem != null)
					{
						textItem.Vvrr(xskC().MinimumWidth);
					}
					else
					{
						item.MinimumWidth = Width;
						item.Width = Width;
					}
				}
			}
			else if (fs1v())
			{
				VskV(Math.Max(xskC().gsJ3(), Width));
			}
			base.OnResize(a);
		}
		public override void OnPaint(rvy.pvb a)
		{
			Ix7j.jx7C graphics = a.uvkq();
			// Render state flags combine focus (a live editor), hover, disabled, capture (also
			// from the attached control) and open popup.
			Quaratia.Platform.ButtonRenderState state = Quaratia.Platform.ButtonRenderState.Normal;
			if (editor != null)
			{
				state = state | Quaratia.Platform.ButtonRenderState.Focused;
			}
			if (RsoB())
			{
				state = state | Quaratia.Platform.ButtonRenderState.MouseOver;
			}
			if (!OCUj())
			{
				state = state | Quaratia.Platform.ButtonRenderState.Disabled;
			}
			if (csoO() || (attachedControl != null && attachedControl.csoO()))
			{
				state = state | Quaratia.Platform.ButtonRenderState.Capture;
			}
			if (uskl())
			{
				state = state | Quaratia.Platform.ButtonRenderState.Selected;
			}
			if (us31())
			{
				norratra.HtN.Current.YveD(a.uvkq(), state, qskL(), false, null, Rsky(), ClientRectangle, Hsko(), xskt(), 0d, false, null, null, Ss3t(), default(nxAg.NxAU?), default(nxAg.NxAU?), default(nxAg.NxAU?), default(nxAg.NxAU?), 2d, default(global::Quaratia.SizeD?));
			}
			else if (Gs3u() || !UskX())
			{
				AppRuntime.AppHost.Assets.ivc0(a.uvkq(), ClientRectangle, state, Hsko(), xskt(), Is3y());
			}
			else
			{
				bool hidePlaceholder;
				// A placeholder is drawn only when the control is unhovered without an editor (or
				// not editable), placeholder style is on, the placeholder is non-empty and IsEmpty
				// reports false for Text.
				if ((!RsoB() && editor == null) || !UskX())
				{
					if (!Is3y())
					{
						hidePlaceholder = true;
					}
					else if (string.IsNullOrEmpty(rs1W()))
					{
						hidePlaceholder = false;
					}
					else
					{
						hidePlaceholder = Wgh.zgc.IsEmpty((object)Text);
					}
				}
				else
				{
					hidePlaceholder = true;
				}
				AppRuntime.AppHost.Assets.Cvcv(a.uvkq(), ClientRectangle, state, Hsko(), xskt(), !hidePlaceholder);
			}
			GnV.JnP selected = isk4();
			if (Gs3u() && selected != null && !bs3P())
			{
				Qx74.Nx7L saved = graphics.Save();
				// Centres the selected item left of the button, clamped at 0: textArea width 200,
				// item width 80 and button 20 give an x offset of 40.
				graphics.BCxN(Math.Max(Math.Floor((textArea.Width - selected.Width) / 2d - buttonWidth), 0d), Math.Max(Math.Floor((textArea.Height - selected.Height) / 2d), 0d));
				string style;
				if (xskt() != Quaratia.Platform.ControlContext.AnnEditor)
				{
					style = "#A0A0A0";
				}
				else
				{
					style = "Black";
				}
				// Text labels get a context-dependent style name only for this paint, and the
				// style name "#A0A0A0" is set back afterwards.
				if (selected is V0H.TextLabel)
				{
					selected.SetStyleName(style);
				}
				selected.PaintTo(a.uvkq());
				if (selected is V0H.TextLabel)
				{
					selected.SetStyleName("#A0A0A0");
				}
				graphics.kCyG(saved);
			}
			base.OnPaint(a);
		}
		public string rs1W()
		{
			return placeholder;
		}
		/// <summary>
		/// Each set redraws.
		/// </summary>
		public void Ns1B(string value)
		{
			placeholder = value;
			Invalidate(false, false);
		}
		public Quaratia.Platform.AxStringTrimming Trimming
		{
			get
			{
				return trimming;
			}
			set
			{
				trimming = value;
			}
		}
		public double Ds14()
		{
			return textOpacity;
		}
		public void Es1O(double value)
		{
			textOpacity = value;
		}
		public override string GetStyleName()
		{
			return base.GetStyleName();
		}
		public override void SetStyleName(string a)
		{
			base.SetStyleName(a);
		}
		public string Ns1x()
		{
			return editorBackColor;
		}
		public void is1a(string value)
		{
			editorBackColor = value;
		}
		/// <summary>
		/// Returns when gCGl is true and either an editor is live or the selected item is drawn.
		/// With a placeholder and empty text, the placeholder is drawn in the theme color;
		/// otherwise the trimmed text with the as3v suffix is drawn in textBounds inside a km68
		/// scope given Ds14().
		/// </summary>
		private void OnTextAreaPaint(object sender, rvy.pvb e)
		{
			if ((editor != null || Gs3u()) && gCGl())
			{
				return;
			}
			gxqi.Qxqy bounds = textBounds;
			GxQJ.NxQk color = DrawingForeColor;
			string text = global::MelsaVan.StringExtensions.WithSuffix(Text, as3v());
			pxAF.gxAJ font = Font;
			bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
			format.Trimming = Trimming;
			if (!string.IsNullOrEmpty(rs1W()) && string.IsNullOrEmpty(Text))
			{
				nxAg.NxAU placeholderColor = norratra.HtN.avcn().fvEi();
				color = placeholderColor.Cm7N();
				text = rs1W();
				font = Font;
				AppRuntime.AppHost.Assets.gveK(e.uvkq(), text, font, color, format, OCUj(), bounds, true);
				return;
			}
			text = text != null ? text.Trim() : null;
			Ix7j.jx7C graphics = e.uvkq();
			using (exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), Ds14(), double.NaN))
			{
				AppRuntime.AppHost.Assets.gveK(graphics, text, font, color, format, OCUj(), bounds, true);
			}
		}
	}
}
