/*
 * A text box control that paints its own text when idle and, once focused or clicked, attaches an
 * editor object obtained from the app's services to the inner child view tvzg for live editing.
 * The editing flag decides where content lives. While it is true, Text and AttributedString read
 * and write the editor. Otherwise they use the cached textValue and attributedText, which
 * OnEditorTextChanged keeps in sync. BeginEdit configures and fills the editor and then subscribes
 * its events. EndEdit unsubscribes, detaches and drops it. UpdateLayout turns the measured text
 * height into the control height and places the inner view.
 */
using System;
using GOm;
using UxuM = global::Quaratia.SizeD;
using rvy;
using Uvp;
using hxuX;
using Quaratia.Platform;
using GnV;
using nxAg;
using vxTb;
using JOT;

namespace P0y
{
	public partial class H0b : Gnl.Unr, G0Z.k04
	{
		/// <summary>
		/// Inner child view that hosts the editor during editing. The Cursor getter returns its
		/// cursor, and its bounds are where DrawSelf paints.
		/// </summary>
		protected readonly GOm.vOw tvzg;
		/// <summary>
		/// Set only by BeginEdit and cleared by EndEdit. Members such as vvLa, evLg, kvLk, vvL3 and
		/// Jvzs cast it without a null check, so they expect an active edit session.
		/// </summary>
		public tOu.ICachedVectorSource FvzP;
		bool error = false;
		/// <summary>
		/// Plain-text cache used while not editing. OnEditorTextChanged refreshes it from the
		/// editor.
		/// </summary>
		string textValue = "";
		/// <summary>
		/// Rich-text counterpart of textValue. It stays null until assigned, which the hint test in
		/// OnPaint and the relayout in zvLU check for.
		/// </summary>
		Y2a.I2u attributedText;
		/// <summary>
		/// True between BeginEdit and EndEdit.
		/// </summary>
		bool editing = false;

		public bool Error
		{
			get { return error; }
			// Repaints only when the value actually changes.
			set { if (error == value) return; error = value; Invalidate(false, false); }
		}

		bool editable;
		public bool uvjE() { return this.editable; }
		/// <summary>
		/// UpdateCursor depends on this flag, so the inner cursor is refreshed at once.
		/// </summary>
		public void BvjI(bool a) { this.editable = a; UpdateCursor(); }
		
		bool editorFlag;
		public bool TvjZ() { return this.editorFlag; }
		public void TvjC(bool a) { this.editorFlag = a; }

		bool wrap;
		public bool LvjD() { return this.wrap; }
		/// <summary>
		/// Also sets AutoFitHeight to the same value, so turning wrapping off turns auto-fit height
		/// off too. KClh then reapplies the size-dependent padding.
		/// </summary>
		public void Fvj7(bool a) { this.AutoFitHeight=this.wrap = a; KClh(); }

		bool autoFitHeight;
		public bool AutoFitHeight { get { return autoFitHeight; } set { autoFitHeight = value; } }

		bool acceptsReturn;
		public bool Avj9() { return this.acceptsReturn; }
		public void XvjH(bool a) { this.acceptsReturn = a; }
		
		bool editorOption;
		public bool lvjV() { return this.editorOption; }
		public void dvj2(bool a) { this.editorOption = a; }
		
		bool forwardMouse;
		public bool Bvj5() { return this.forwardMouse; }
		public void Jvje(bool a) { this.forwardMouse = a; }
		

		/// <summary>
		/// Assigned true in the constructor, which readonly permits, so EvjN returns true for every
		/// constructed instance.
		/// </summary>
		readonly bool selectOnActivate = false;
		public bool EvjN() { return this.selectOnActivate; }

		bool paintWhenDisabled;
		public bool Hvjn() { return this.paintWhenDisabled; }
		public void cvjU(bool a) { this.paintWhenDisabled = a; }

		string hint;
		public string Vvj6() { return this.hint; }
		public void tvjr(string a) { this.hint = a; Invalidate(false, false); }
		
		GnV.JnP accessory = null;

		public GnV.JnP VvjX() { return this.accessory; }

		/// <summary>
		/// A null argument passes the current accessory to cC2p and returns without storing
		/// anything. Otherwise any existing accessory goes to cC2p before the new one is stored and
		/// added as a child.
		/// </summary>
		public void evjA(GnV.JnP a)
		{
			if (a == null)
			{
				cC2p(VvjX());
				return;
			}
			if (VvjX() != null)
			{
				cC2p(VvjX());
			}
			this.accessory = a;
			if (VvjX() != null)
			{
				AddControl(VvjX(), true);
			}
		}

		bool richText;
		public bool yvjL() { return this.richText; }
		public void rvjz(bool a) { this.richText = a; }

		bool keepEditor;
		public bool wvLt() { return this.keepEditor; }
		public void GvLh(bool a) { this.keepEditor = a; }


		/// <summary>
		/// Returns true only when the base returns true and tvzg.gs8e() is false.
		/// </summary>
		public override bool sCUf()
		{
			return (base.sCUf()) ? !this.tvzg.gs8e() : false;
		}

		bool clearOnEdit;
		public bool lvLy() { return this.clearOnEdit; }
		public void HvLT(bool a) { this.clearOnEdit = a; }

		public H0b()
		{
			VxDz.txDm.oWct5B();
			tvzg = new GOm.vOw();
			BvjI(true);
			TvjC(true);
			hs7b(true);
			rCEj(true);
			tvzg.Cursor = bxT8.rxTa.FWC6();
			selectOnActivate = true;
			cvjU(true);
			hs7F(Quaratia.Platform.BorderStyle.Fixed3D);
			Qs8T(false);
			// The Font setter also recomputes gvzp, the one-line text height used by layout.
			Font = norratra.HtN.Current.BvNx();
			SetStyleName(wxDc.FxDB.bJku(392858));
			horizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
			verticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
			Jvje(true);
			BvL8(true);
			nvLH(Quaratia.Platform.ControlSize.Regular);
			// nvLH skips KClh when the size is unchanged, so this explicit call makes sure fonts,
			// heights and paddings are applied.
			KClh();
			dvLD(false);
			rvjz(false);
			// A non-positive minimum text height is ignored by UpdateLayout, which tests LvLn() >
			// 0. Because attributedText is still null here, no layout runs.
			zvLU(-1);
			HvLT(false);
			AddControl(tvzg, true);
			// Inner focus starts an edit session. The other inner handlers are attached only in
			// oCl1 while editing.
			tvzg.GotFocus += new System.EventHandler(this.OnInnerGotFocus);
			LvLE(Quaratia.Platform.ControlContext.Panel);
		}

		/// <summary>
		/// Reads the inner view's cursor but writes the base cursor. UpdateCursor is what changes
		/// the inner one.
		/// </summary>
		override public bxT8.rxTa Cursor
		{
			get
			{
				return this.tvzg.Cursor;
			}
			set
			{
				base.Cursor = value;
			}
		}

		/// <summary>
		/// Ignores editor events outside an edit session. Compares the editor's value with the
		/// cache and raises the change only when they differ, so repeated events with the same
		/// content notify once. Rich mode compares AttributedString, plain mode compares Text.
		/// </summary>
		void OnEditorTextChanged(object a, System.EventArgs b)
		{
			TextChange change;
			change.Sender = this;
			change.Args = b;
			if (!editing) return;
			if (yvjL())
			{
				if (this.attributedText != ((JOT.cOG)FvzP).AttributedString)
				{
					this.attributedText = ((JOT.cOG)FvzP).AttributedString;
					RaiseTextChanged(ref change);
				}
				return;
			}
			if (this.textValue != ((JOT.cOG)FvzP).Text)
			{
				this.textValue = ((JOT.cOG)FvzP).Text;
				RaiseTextChanged(ref change);
			}
		}

		/// <summary>
		/// Notifies listeners and repaints through sClE, then relayouts because the auto-fit height
		/// depends on the content.
		/// </summary>
		void RaiseTextChanged(ref TextChange a)
		{
			sClE(a.Args);
			UpdateLayout();
		}

		struct TextChange
		{
			public H0b Sender; public System.EventArgs Args;
		}

		public override GnV.JnP FocusTarget()
		{
			return this.tvzg.FocusTarget();
		}

		/// <summary>
		/// After base handling, selects all text when EvjN is true.
		/// </summary>
		public override void mCDS()
		{
			base.mCDS();
			if (!EvjN()) return;
			SelectAll();
		}

		/// <summary>
		/// Goes through the Text setter, so the editor or the cache is updated by the same rules as
		/// any assignment.
		/// </summary>
		public void Clear()
		{
			Text = "";
			Focus();
		}

		bool scoped;
		public virtual bool jCly() { return this.scoped; }
		public virtual void hClx(bool a) { this.scoped = a; }


		/// <summary>
		/// Calls DvI.Yv1.ov1C(true) only when the scoped flag is set.
		/// </summary>
		protected void cvjT()
		{
			if (!jCly()) return;
			DvI.Yv1.ov1C(true);
		}

		public override void OnGotFocus(System.EventArgs a)
		{
			cvjT();
			base.OnGotFocus(a);
		}

		public override void OnLostFocus(System.EventArgs a)
		{
			cvjT();
			base.OnLostFocus(a);
		}

		/// <summary>
		/// BeginEdit runs before the focus handlers, so the editor already exists when they run.
		/// </summary>
		void OnInnerGotFocus(object a, System.EventArgs b)
		{
			BeginEdit();
			OnGotFocus(b);
		}

		/// <summary>
		/// Number conversion runs first, while the text is still in the editor. With keepEditor
		/// set, the session stays open and the outer lost-focus handling is skipped.
		/// </summary>
		void OnInnerLostFocus(object a, System.EventArgs b)
		{
			if (xvLO()) ConvertToNumber();
			if (wvLt()) return;
			EndEdit();
			OnLostFocus(b);
		}

		protected override void LCRI(System.EventArgs a)
		{
			UpdateCursor();
			base.LCRI(a);
		} 

		void UpdateCursor()
		{
			// Uses the FWC6 cursor only when the control is active and editable, otherwise the
			// default cursor.
			this.tvzg.Cursor = ( this.IsEffectivelyActive() && uvjE() ) ? bxT8.rxTa.FWC6():bxT8.rxTa.Default;

		} 

		protected override void mC2Q(System.EventArgs a)
		{
			Invalidate(false, false);
			base.mC2Q(a);
		} 


		void OnInnerTextInput(object a, UvM.vvi b)
		{			
			OnTextInput(b);
		}

		System.Text.RegularExpressions.Regex pattern = null;
		public System.Text.RegularExpressions.Regex FvLv() { return this.pattern; }
		public void zvLs(System.Text.RegularExpressions.Regex a) { this.pattern = a; }

		/// <summary>
		/// When a.Xvkg() is false, passes to a.EvkP whether the text that would result fails the
		/// pattern.
		/// </summary>
		protected internal override void OnTextInput(UvM.vvi a)
		{
			if (!a.Xvkg())
			{
				a.EvkP(!IsAcceptable(a.Text));
			}
			base.OnTextInput(a);
		}

		/// <summary>
		/// Accepts everything when no pattern is set. Otherwise it builds the text as it would look
		/// after the input replaces the selection. For Text "12345" with a selection at 1 of length
		/// 2 and input "x", the string tested is "1"+"x"+"45" = "1x45". IsMatch matches anywhere in
		/// the string unless the pattern is anchored. It reads the editor's selection, so it needs
		/// an edit session.
		/// </summary>
		bool IsAcceptable(string a)
		{
			if (FvLv() == null) return true;
			return FvLv().IsMatch(
				global::MelsaVan.StringExtensions.SubstringRange(Text, 0, vvLa())
				+ a+ 
				global::MelsaVan.StringExtensions.SubstringFrom(Text, Math.Min(vvLa()+evLg(), Text.Length)));
		}

		string prefix;
		public string SvLW() { return this.prefix; }
		public void TvLB(string a) { this.prefix = a; }

		string suffix;
		public string yvLu() { return this.suffix; }
		public void GvLq(string a) { this.suffix = a; }

		rVz.qVm textChanged = null;
		/// <summary>
		/// The handler list is created lazily on the first subscription. Removing a handler with no
		/// list is a no-op.
		/// </summary>
		public void qvzJ(System.EventHandler a) { if (this.textChanged == null) this.textChanged = new rVz.qVm(); this.textChanged.Add(a,true); }
		public void Yvzu(System.EventHandler a) { if (this.textChanged == null) return; this.textChanged.Remove(a); }

		/// <summary>
		/// When scoped, listeners are raised inside the using scope returned by DvI.Yv1.Nv1u(). A
		/// repaint follows in both cases.
		/// </summary>
		protected virtual void sClE(System.EventArgs a)
		{
			if (jCly())
			{
				using (DvI.Yv1.Nv1u())
				{
					if (this.textChanged != null) this.textChanged.Raise(this,a);
				}
			}
			else
			{
				if (this.textChanged != null) this.textChanged.Raise(this,a); 
			}
			Invalidate(false, false);
		}

		public override string Text
		{
			get
			{
				return editing ? ((JOT.cOG)FvzP).Text : this.textValue;
			}
			set
			{
				// Null is stored as the empty string.
				string s = ( value==null ) ? "":value;
				// While editing, a differing value is written only to the editor. The cache and
				// listeners are then updated by OnEditorTextChanged if the editor reports the
				// change.
				if (editing && s != ((JOT.cOG)FvzP).Text) 
				{
					((JOT.cOG)FvzP).Text = s;
					return;
				}
				// An unchanged value causes no layout and no notification.
				if (s == textValue) return;

				this.textValue = s;
				UpdateLayout();
				sClE(System.EventArgs.Empty);
			}
		}

		public Y2a.I2u AttributedString
		{
			get
			{
				return editing ? ((JOT.cOG)FvzP).AttributedString : this.attributedText;
			}
			set
			{
				// Follows the same rules as the Text setter, but for the rich-text value.
				if (editing && value!=((JOT.cOG)FvzP).AttributedString)
				{
					((JOT.cOG)FvzP).AttributedString = value;
					return;
				}
				if (value!=this.attributedText) 
				{
					this.attributedText = value;
					UpdateLayout();
					sClE(System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Subscribers to the Enter key, raised by XvjJ.
		/// </summary>
		global::Events.WeakEvent<h2J.VariableEventArgs> enterPressed;

		public void zvz4(System.EventHandler<h2J.VariableEventArgs> a)
		{
			if (this.enterPressed == null) this.enterPressed = new global::Events.WeakEvent<h2J.VariableEventArgs>();
			this.enterPressed.Add(a, true);
		}

		public void CvzO(System.EventHandler<h2J.VariableEventArgs> a)
		{
			var v = this.enterPressed;
			if (v == null) return;
			v.Remove(a);
		}
		
		/// <summary>
		/// Raises enterPressed with Value false, and any handler may set it to true. If none did
		/// and convertToNumber is set, the conversion result is returned instead. OnKeyStroke
		/// passes the result to a.RvPa.
		/// </summary>
		public bool XvjJ()
		{
			var e = new h2J.VariableEventArgs(false);
			var v = this.enterPressed;		
			if (v!=null) v.Raise(this,e);
			if (!e.Value&&xvLO()) e.Value = ConvertToNumber();
			return e.Value;
		}
		bool convertToNumber;
		public bool xvLO() { return this.convertToNumber; }
		public void yvLR(bool a) { this.convertToNumber = a; }

		// Convert text box to a number if possible
		// Returns true if possible
		bool ConvertToNumber()
		{
			// A null result means the text could not be read as a number, and Text is left
			// untouched. Otherwise Text is rewritten with the double's default ToString, which
			// follows the current culture.
			double? d = L9J.e9k.LvuG(this.Text, false);
			if (d == null) return false;
			this.Text = d.ToString();
			return true;

		}

		protected internal override void OnKeyStroke(Cvq.gv7 a)
		{
			// Enter is handled here only when the control does not accept returns.
			if (a.ivPu() == Quaratia.Constants.AxKeys.Enter && !Avj9())
			{
				a.RvPa(XvjJ());
			}
			base.OnKeyStroke(a);
		}

		public void SelectAll()
		{
			((JOT.cOG)FvzP)?.SelectAll();
		}

		public override pxAF.gxAJ Font 
		{ 
			get { return base.Font; }
			set
			{
				base.Font = value;
				// Sets gvzp to the height of a fixed sample string measured with a 10000 width,
				// plus 1. The app's default font is used when Font is null.
				gvzp = GnV.JnP.AsDf("txpj", Font??AppRuntime.AppHost.Assets.BvNx(), 10000, true).Height+1;
			}
		}
		
		/// <summary>
		/// Selection start in the editor. vvLa and evLg both need an edit session.
		/// </summary>
		public long vvLa()
		{
			return ((JOT.cOG)FvzP).tC1a();
		}
		public long evLg()
		{
			return ((JOT.cOG)FvzP).wC1Y();
		}

		public void Select(long start, long length = 0)
		{
			((JOT.cOG)FvzP)?.Select(start, length);
		}
		/// <summary>
		/// Does nothing without an editor. Otherwise it selects the range and replaces that
		/// selection through vvL3.
		/// </summary>
		public void Replace(long start, long length, string text)
		{
			if (FvzP == null) return;
			Select(start, length);
			vvL3(text);			
		}

		public string kvLk()
		{
			return ((JOT.cOG)FvzP).iC1n();
		}
		public void vvL3(string a)
		{
			((JOT.cOG)FvzP).nC1t(a);
		}

		readonly Quaratia.Platform.AxStringAlignment horizontalAlignment;
		readonly Quaratia.Platform.AxStringAlignment verticalAlignment;

		Quaratia.Platform.AxStringAlignment HorizontalAlignment
		{
			get { return horizontalAlignment; }
		}
		Quaratia.Platform.AxStringAlignment VerticalAlignment
		{
			get { return verticalAlignment; }
		}


		 #region OnPaint
		public override void OnPaint(rvy.pvb a)
		{
			// The hint is shown only when attributedText is non-null and empty, so in plain mode
			// it depends on that field having been assigned.
			bool showHint = !string.IsNullOrEmpty(Vvj6()) && this.attributedText != null && this.attributedText.IsEmpty();
			bool showSel = ((RsoB() || editing) && uvjE()) || !FvLb();
			// Paints the themed frame first. The text is drawn after the base paint, and only when
			// the control is active or paintWhenDisabled is set.
			Yvjq(a.uvkq(), this, IvL9(), editing, Error, showSel | showHint, showHint);
			base.OnPaint(a);
			if (IsEffectivelyActive())
			{
				DrawSelf(a.uvkq());
			}
			else
			{
				if (Hvjn())
				{
					DrawSelf(a.uvkq());
				}	
			}    
		}
		/// <summary>
		/// Paints the frame for any control b on surface a. c is the control size, d means editing,
		/// e means error, f means show selection or hint, and g means show hint. Borders other than
		/// Fixed3D and FixedSingle only fill the client area with the active background color.
		/// </summary>
		public static void Yvjq(object a, object b,Quaratia.Platform.ControlSize c,bool d,bool e,bool f,bool g)
		{
			if (((GnV.JnP)b).is7H() != Quaratia.Platform.BorderStyle.Fixed3D && ((GnV.JnP)b).is7H() != Quaratia.Platform.BorderStyle.FixedSingle)
			{							
				nxAg.NxAU cv = norratra.HtN.avcn().TextBoxActiveBackgroundColor;
				((Ix7j.jx7C)a).tCym(cv.Pm7S(),((GnV.JnP)b).ClientRectangle);
				return;
			}
			Quaratia.Platform.ControlState h = 0;
			if (e)
			{
				// The error case starts the state from a fixed value. The flags below are then
				// OR-ed onto it.
				h = (Quaratia.Platform.ControlState)16960;
			}
			if (((GnV.JnP)b).csoO()) h = h | Quaratia.Platform.ControlState.Captured;

			if (!((GnV.JnP)b).IsEffectivelyActive() || ((GnV.JnP)b).ReadOnly) h = h | Quaratia.Platform.ControlState.Disabled;

			if (((GnV.JnP)b).RsoB()) 
			{
				h = h | Quaratia.Platform.ControlState.MouseOver;				
			}

			if (d && ((GnV.JnP)b).IsEffectivelyActive()) 
			{
				h = h | Quaratia.Platform.ControlState.Focused;			
			}

			WvJ.yvk i = new WvJ.yvk();
			// H0b instances supply their own context, and any other control uses Panel.
			i.pvl6((b is H0b)?((H0b)b).YvLG():Quaratia.Platform.ControlContext.Panel);
			i.MvlN(Quaratia.Platform.ControlType.TextBox);
			i.evlX(c);
			i.MvZB(true);
			i.State = h;
			i.KvZt(((GnV.JnP)b).ClientRectangle);
			i.Text = "";
			i.IvZq(!f);
			i.cvZR(g);

			AppRuntime.AppHost.Assets.vveQ((Ix7j.jx7C)a, i);

		}
		public Quaratia.Platform.ControlContext YvLG() { return this.context; }
		public void LvLE(Quaratia.Platform.ControlContext a) { this.context = a; }
		Quaratia.Platform.ControlContext context;
		double scale = 1;
		public double ivLl() { return this.scale; }
		public void IvLZ(double a) { this.scale = a; }

		/// <summary>
		/// In rich mode it draws the hint when the content is empty. While editing it draws nothing
		/// else, leaving the content to the editor. Otherwise it lays out the cached attributed
		/// text inside a scaling scope using ivLl().
		/// </summary>
		void DrawSelf(Ix7j.jx7C a)
		{
			if (yvjL())
			{
				if (!string.IsNullOrEmpty(Vvj6()) && AttributedString.IsEmpty())
				{
					hxuX.Dxup hintColor = norratra.HtN.avcn().TextBoxHintColor.Cm7N();
					Quaratia.Platform.AxStringTrimming hintTrimming = AutoFitHeight ?
						Quaratia.Platform.AxStringTrimming.Word : Quaratia.Platform.AxStringTrimming.None;
					bxAt.VxAv hintFormat = new bxAt.VxAv(HorizontalAlignment, VerticalAlignment, hintTrimming, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
					norratra.HtN.Current.gveK(a, Vvj6(), Font, hintColor, hintFormat, IsEffectivelyActive() ? !ReadOnly:false, tvzg.Bounds, false);
					return;
				}
				if (editing) return;
				using (exQj.dxQC.km68(a, default(global::Geometry.Vector2D), ivLl(), double.NaN))
				{
					AppRuntime.AppHost.MeasureRichText(this.attributedText,Quaratia.Platform.RichTextServices.LineHeightOptions.Default).TCSv(a, tvzg.Bounds, Quaratia.Platform.AxStringAlignment.Near, false, Quaratia.Platform.AxStringTrimming.Word);
				}
				return;
			}

			GxQJ.NxQk k;
			string jswd;
			// Plain mode tests Text, which reads the editor while editing, so the hint also
			// appears during an edit while the text is empty.
			if (!string.IsNullOrEmpty(Vvj6()) && string.IsNullOrEmpty(Text))
			{
				k = norratra.HtN.avcn().TextBoxHintColor.Cm7N();
				jswd = Vvj6();
			}
			else
			{
				if (editing) return;
				k = DrawingForeColor;
				// The idle display is prefix + xClm() + suffix, and xClm() returns the cached
				// plain text unless overridden.
				jswd = SvLW() + xClm() + yvLu();
			}

			#region Create string format info
			Quaratia.Platform.AxStringAlignment hsma = HorizontalAlignment;
			Quaratia.Platform.AxStringAlignment vsma = VerticalAlignment;
			// Word trimming applies only when both wrapping and auto-fit height are on.
			Quaratia.Platform.AxStringTrimming trimming = LvjD()&&AutoFitHeight ? 
				Quaratia.Platform.AxStringTrimming.Word : Quaratia.Platform.AxStringTrimming.None;
			bxAt.VxAv saoy = new bxAt.VxAv(hsma, vsma, trimming, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
			#endregion

			pxAF.gxAJ gaoy = Font;
			norratra.HtN.Current.gveK(a, jswd, gaoy, k, saoy, IsEffectivelyActive() ? !ReadOnly:false, tvzg.Bounds, false);
		}
		#endregion
		protected virtual string xClm() { return this.textValue; }


		/// <summary>
		/// Passes straight to the base when the control is not editable and active. Otherwise it
		/// starts editing and takes focus. With forwardMouse set, the point is moved into the inner
		/// view's coordinates and clamped to its area before being passed on. Without it, all text
		/// is selected.
		/// </summary>
		public override void lCMn(QvZ.Sv4 a)
		{
			if (!uvjE() || !IsEffectivelyActive())
			{
				base.lCMn(a);
				return;
			}
			BeginEdit();
			Focus();
			if (Bvj5())
			{
				double top = cvzr;
				// With Width 200 and both paddings 4, maxX = 200-4-4-1 = 191. A point at X 250
				// becomes 246 and is clamped to 191, while X 2 becomes -2 and is clamped to 0.
				double maxX = Width - CvLV() - fC4W() - 1;
				double maxY = Height - top - svL5() - 2;
				global::Geometry.Vector2D ayoA=a.Location;
				ayoA.X -= CvLV();
				ayoA.Y -= top;
				ayoA.X = Math.Max(Math.Min(ayoA.X, maxX), 0);
				ayoA.Y = Math.Max(Math.Min(ayoA.Y, maxY), 0);
				((VOA.JOH)FvzP).iC10(new QvZ.Sv4(a, ayoA));
			}
			else
			{
				((JOT.cOG)FvzP).SelectAll();
			}
			a.evkM(true);
			base.lCMn(a);
		}



		bool muted = false;
		public bool FvLb() { return this.muted; }
		public void dvLD(bool a) { this.muted = a; }


		bool enforceMinHeight = false;
		public bool GvLo() { return this.enforceMinHeight; }
		public void BvL8(bool a) { this.enforceMinHeight = a; }
		
		Quaratia.Platform.ControlSize controlSize;
		public Quaratia.Platform.ControlSize IvL9() { return this.controlSize; }
		public void nvLH(Quaratia.Platform.ControlSize a) { if (controlSize == a) return; controlSize = a; KClh(); }

		/// <summary>
		/// Chooses a font and fixed height from the control size, applies them to MinimumHeight and
		/// Height, then sets paddings. Vertical padding is 6 under auto-fit, else a size-dependent
		/// value. Left and right padding are equal.
		/// </summary>
		public virtual void KClh()
		{
			var gaoy = controlSize;
			double height;
			
			if (gaoy == Quaratia.Platform.ControlSize.Micro)
			{
				Font = AppRuntime.AppHost.Assets.ovNQ();
				height = AppRuntime.AppHost.Assets.AvSh();
			}
			else if (gaoy == Quaratia.Platform.ControlSize.RegularDoubleTall)
			{
				Font = AppRuntime.AppHost.Assets.OvNJ();
				height = AppRuntime.AppHost.Assets.EvNp();
			}
			else if (gaoy == Quaratia.Platform.ControlSize.RegularDoubleTallRegularFont)
			{
				Font = AppRuntime.AppHost.Assets.BvNx();
				height = AppRuntime.AppHost.Assets.EvNp();
			}
			else 
			{
				Font = AppRuntime.AppHost.Assets.BvNx();
				height = AppRuntime.AppHost.Assets.bvNL();
			}
			MinimumHeight = height;
			Height = height;
			svLe(AutoFitHeight ? 6 : AppRuntime.AppHost.Assets.XveU(IvL9()));
			double padding = AppRuntime.AppHost.Assets.zveY(IvL9());
			sCl3(padding);
			KvL2(padding);
		}

		double leftPadding = 0;
		public double CvLV() { return this.leftPadding; }
		public void KvL2(double a) { this.leftPadding = a; }


		protected double cvzr = 0;
		public double gvzp = 0;
		double rightPadding = 0;
		public virtual double fC4W() { return this.rightPadding; }
		public virtual void sCl3(double a) { this.rightPadding = a; }
		double verticalPadding=0;
		public double svL5() { return this.verticalPadding; }
		public void svLe(double a) { this.verticalPadding = a; }
		/// <summary>
		/// Sets the minimum text height to 16 per line, so 3 gives 48.
		/// </summary>
		public void hvLN(int a) { zvLU(a * 16); }

		double minTextHeight = 0;
		public double LvLn() { return this.minTextHeight; }
		/// <summary>
		/// Relayouts only when attributedText has been assigned.
		/// </summary>
		public void zvLU(double a)
		{ 
			minTextHeight=a;
			if (attributedText!=null) UpdateLayout();
		}
		
		/// <summary>
		/// Places the editor so its bottom sits one verticalPadding above the control's bottom.
		/// With Height 30, a 17 and padding 6, Y is 7. Under auto-fit, a Y below 0 or above
		/// padding+5 snaps to the padding, so Height 60 gives 37, which is replaced by 6.
		/// </summary>
		private void PlaceEditor(double a)
		{
			cvzr = Height-a-svL5();
			global::Geometry.Vector2D fnpf = new global::Geometry.Vector2D(CvLV(),cvzr);
			if (AutoFitHeight && (fnpf.Y < 0 || fnpf.Y > this.svL5()+5))
				fnpf = new global::Geometry.Vector2D(fnpf.X,svL5());

			this.tvzg.Location = fnpf;
			OvjR(a);	
		}


		
		/// <summary>
		/// Sizes the inner view to the width between the paddings, less the accessory width and 2
		/// when there is an accessory. The accessory is right-aligned 2 units from the edge and
		/// keeps its Y.
		/// </summary>
		public void OvjR(double a)
		{			
			if (VvjX()!=null)
			{
				global::Quaratia.SizeD size = new global::Quaratia.SizeD(Width-CvLV()-fC4W()-VvjX().Width-2, a);
				this.tvzg.MinimumSize = size;
				this.tvzg.Size = size;
				VvjX().Location = new global::Geometry.Vector2D(Width-VvjX().Width-2, VvjX().Location.Y);
			}
			else
			{					
				global::Quaratia.SizeD size = new global::Quaratia.SizeD(Width-CvLV()-fC4W(), a);
				this.tvzg.MinimumSize = size;
				this.tvzg.Size = size;
			}
		}

		/// <summary>
		/// Sets the minimum width so the given string fits on one line between the paddings.
		/// </summary>
		public void Yvjx( string wvpA)
		{
			MinimumWidth = GnV.JnP.AsDf(wvpA,Font,10000,true)
				.Width +CvLV()+fC4W();	
		}
		/// <summary>
		/// Without auto-fit, only the inner view is placed, at the one-line height. With auto-fit,
		/// the content height is measured: rich text at the inner width, raised to LvLn() when that
		/// is positive, or plain text wrapped at the inner width. Empty plain text falls back to
		/// gvzp.
		/// </summary>
		void UpdateLayout()
		{
			if (!AutoFitHeight) {PlaceEditor(gvzp); return;}
			if (yvjL())
			{
				global::Quaratia.SizeD e; // sizeString // return size
				if (G2e.a2K.OvxN(AppRuntime.AppHost.Options.wCns()) && attributedText.IsEmpty())
				{
					e = new global::Quaratia.SizeD(0, 16) - 1;
				}
				else
				{
					e = attributedText.Vv48(this.tvzg.Width,Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Size;
				}
				double h = LvLn()>0 ? Math.Max(e.Height, LvLn()) : e.Height;
				SetContentHeight(h + 1);
				PlaceEditor(h + 1);
				return;
			}

			if (!string.IsNullOrEmpty(Text))
			{
				global::Quaratia.SizeD e = GnV.JnP.AsDf(Text,Font,tvzg.Width, !editing);
				SetContentHeight(e.Height + 1);
				PlaceEditor(e.Height + 1);
				return;
			}

			SetContentHeight(gvzp);
			PlaceEditor(gvzp);
		}

		/// <summary>
		/// Adds the vertical padding on both sides, so 18 with padding 6 gives 30. With
		/// enforceMinHeight set, the result is at least the size's minimum from xveN.
		/// </summary>
		void SetContentHeight(double a)
		{
			double b = a+2*svL5();
			double h = GvLo()? Math.Max(b,AppRuntime.AppHost.Assets.xveN(IvL9())) : b;
			MinimumHeight = h;
			Height = h;
		}

		protected override void OnResize(Uvp.DvW a)
		{
			// The inner width is updated before UpdateLayout because text measurement uses
			// tvzg.Width.
			tvzg.Width = Width-CvLV()-fC4W();
			UpdateLayout();
			if (editing) 
			{
				tn0.Vnt mpif = Host;
				// While editing, passes the absolute bounds enlarged by 10 to the host's hsFj.
				if (mpif!=null) mpif.hsFj(AbsoluteBounds+10, false);
			}
			base.OnResize(a);
		}
		void OnInnerResize(object a, System.EventArgs b)
		{
			UpdateLayout();
		}


		/// <summary>
		/// Applied to the editor only in rich mode, in BeginEdit.
		/// </summary>
		Quaratia.Platform.Controls.Capabilities capabilities = Quaratia.Platform.Controls.Capabilities.FontFamily |
			Quaratia.Platform.Controls.Capabilities.Bold | Quaratia.Platform.Controls.Capabilities.Italic |
			Quaratia.Platform.Controls.Capabilities.Underline | Quaratia.Platform.Controls.Capabilities.ListInfo | Quaratia.Platform.Controls.Capabilities.FontFill;


		public void ivjP(Quaratia.Platform.Controls.Capabilities a) 
		{
			capabilities=a;
		}

		bool editorMode = false;

		public bool mvL6() { return this.editorMode; }
		public void VvLr(bool a) { this.editorMode = a; }

		/// <summary>
		/// A no-op if editing has already started or the control is not editable and active. The
		/// editing flag is set before the editor is created, so Text and AttributedString already
		/// refer to the editor. The editor is configured and filled first, and only then attached
		/// and subscribed by oCl1, so loading the initial content raises no change through this
		/// control.
		/// </summary>
		void BeginEdit() 
		{      
			if (editing) return;
			if (!uvjE() || !IsEffectivelyActive()) return;
			editing = true;
			FvzP = AppRuntime.AppHost.Services.tClf<tOu.ICachedVectorSource>(false, null, false);
			((JOT.cOG)FvzP).iC1G(mvL6());
			FvzP.UC1P(false);
			FvzP.qC16(false);
			((JOT.cOG)FvzP).VC5r(TvjZ());
			((JOT.cOG)FvzP).kC1x(LvjD(),Avj9(),lvjV(),true);
			((JOT.cOG)FvzP).Capabilities = Quaratia.Platform.Controls.Capabilities.None;
			((JOT.cOG)FvzP).Font = Font;
			((JOT.cOG)FvzP).ReadOnly = ReadOnly;
			if (lvLy())
			{
				Text = "";
			}
			if (yvjL())
			{
				((JOT.cOG)FvzP).AC1F(true);
				((JOT.cOG)FvzP).cC13(true);
				((JOT.cOG)FvzP).Capabilities = capabilities;
				((JOT.cOG)FvzP).AttributedString = attributedText;
			}
			else
			{
				((JOT.cOG)FvzP).Text = xClm();
			}

			((VOA.JOH)FvzP).OC1q(YvLG() != Quaratia.Platform.ControlContext.AnnEditor ? wvzt() : norratra.HtN.avcn().NCej());

			if (!IsEffectivelyActive() || ReadOnly)
			{
				((JOT.cOG)FvzP).wC1b(norratra.HtN.avcn().gCeJ());
			}
			else if (!yvjL())
			{
				((JOT.cOG)FvzP).wC1b(uvz0());
			}

			// When the alignment's numeric value is nonzero, it is written into the editor's
			// attributed string through yv4c() and assigned back.
			if ((int)HorizontalAlignment !=0)
			{
				Y2a.I2u asdf = ((JOT.cOG)FvzP).AttributedString;
				asdf.yv4c().HorizontalAlignment = HorizontalAlignment;
				((JOT.cOG)FvzP).AttributedString = asdf;
			}

			tvzg.fsOD(FvzP);
			oCl1();
			Invalidate(false, false);
		}


		bool alternateColors = false;
		public bool HvLX() { return this.alternateColors; }
		public void LvLA(bool a) { this.alternateColors = a; }
		string colorKey=wxDc.FxDB.bJku(392798);
		/// <summary>
		/// Uses a fixed alternate key when alternateColors is set, otherwise colorKey. wvzt
		/// resolves the key to a color through the current theme.
		/// </summary>
		public string bvLL() { return (HvLX()) ? wxDc.FxDB.bJku(392894) : this.colorKey; }
		public void xvLz(string a) { this.colorKey = a; }
		public nxAg.NxAU wvzt()
		{
			return norratra.HtN.avcn().CvQn(bvLL());                  
		}
		string editColorKey = wxDc.FxDB.bJku(392858);
		/// <summary>
		/// The same pattern as bvLL, applied to the editing text color used by BeginEdit in plain
		/// mode.
		/// </summary>
		public string CvzM() { return (HvLX()) ? wxDc.FxDB.bJku(14756) : this.editColorKey; }
		public void Gvzy(string a) { this.editColorKey = a; }
		public nxAg.NxAU uvz0()
		{
			return norratra.HtN.avcn().CvQn(CvzM());                  
		}


		rVz.qVm contentChanged = null;
		public void tvzx(System.EventHandler a)
		{
			if (contentChanged == null) contentChanged = new rVz.qVm();
			contentChanged.Add(a, true); 
		}
		public void jvza(System.EventHandler a)
		{
			if (contentChanged == null) return;
			contentChanged.Remove(a);
		}
		
		/// <summary>
		/// Repaints and tells content listeners that the editor reported a change.
		/// </summary>
		private void OnEditorChanged(object a, System.EventArgs b)
		{
			Invalidate(false, false);
			if (contentChanged != null) contentChanged.Raise(this,System.EventArgs.Empty);
		}

		public gxqi.Qxqy Jvzs() { return ((JOT.cOG)FvzP).KC1l(); }
		
		/// <summary>
		/// Must stay the mirror of hClG. Every handler attached here is detached there when editing
		/// ends.
		/// </summary>
		protected virtual void oCl1()
		{
			this.tvzg.TextInput += new EventHandler<UvM.vvi>(this.OnInnerTextInput);
			this.tvzg.Resize += new EventHandler<Uvp.DvW>(this.OnInnerResize);
			this.tvzg.LostFocus += new EventHandler(this.OnInnerLostFocus);

			((JOT.cOG)FvzP).MC1U(new EventHandler<h2J.VariableEventArgs>(this.vvjW));
			((JOT.cOG)FvzP).YC14(new EventHandler(this.OnEditorTextChanged));
			((JOT.cOG)FvzP).XCQ4(new System.EventHandler(OnEditorChanged));
		}

		protected virtual void hClG()
		{
			this.tvzg.TextInput -= new EventHandler<UvM.vvi>(this.OnInnerTextInput);
			this.tvzg.Resize -= new EventHandler<Uvp.DvW>(this.OnInnerResize);
			this.tvzg.LostFocus -= new EventHandler(this.OnInnerLostFocus);

			((JOT.cOG)FvzP).XC1S(new EventHandler<h2J.VariableEventArgs>(this.vvjW));
			((JOT.cOG)FvzP).JC1s(new EventHandler(this.OnEditorTextChanged));
			((JOT.cOG)FvzP).YCQs(new System.EventHandler(OnEditorChanged));
		}

		/// <summary>
		/// Does nothing outside an edit session. hClG runs while FvzP is still set, because it
		/// dereferences it. The cache is not copied here, since OnEditorTextChanged has kept it
		/// current.
		/// </summary>
		void EndEdit()
		{
			if (!editing) return;
			editing = false;
			hClG();
			this.tvzg.fsOD(null);
			FvzP = null;
			Invalidate(false, true);
		}
		
		public DxT6.rxTZ gvzW()
		{
			// Returns null when there is no editor.
			return ((vxTb.INamespaceContainer)FvzP)?.GetNamespace();
		}
		

		public override string ToString()
		{
			// Appends a looked-up separator string and the current Text to the base description.
			return base.ToString() + wxDc.FxDB.bJku(36058) + Text;
		}
	}
}
