/*
 * Implements a text box that draws its own text while idle and creates a real editor object only
 * while the user is editing. Focus on the inner control cUnc, or a click, calls BeginEdit.
 * BeginEdit builds kUnV through C123.O127().ALpy, copies the settings and the stored plain or rich
 * text into it, hosts it in cUnc and wires its handlers through SLpa. When cUnc loses focus,
 * EndEdit unwires them through QLpk and drops the editor, unless keepEditorOnFocusLoss is set.
 * While editing, Text and AttributedString read and write the editor, and OnEditorTextChanged
 * copies each change back into plainText or richText before raising the text-changed handlers.
 * UpdateLayout and ApplyHeight size the control and position cUnc from the line height GUn0, the
 * padding fields and, when AutoFitHeight is set, the measured text.
 */
using AUV7;
using B12G;
using EAnD;
namespace KUQl
{
    public partial class PUQK : YOL6.TOLR, EUQn.kUQv
    {
        /// <summary>
        /// Inner child control added in the constructor; it hosts the editor during an edit
        /// (CU4Q(kUnV)), is placed and sized by PositionInner and JUfx, and its cursor is what the
        /// Cursor getter returns.
        /// </summary>
        protected readonly MU4H.IU49 cUnc = new MU4H.IU49();

        /// <summary>
        /// Editor instance, assigned in BeginEdit and set back to null in EndEdit. Members that
        /// cast it with no null check (UUvg, dUvc, VUvI, PUvy, DUv6) throw unless an edit is
        /// active.
        /// </summary>
        public xU7g.jU7r kUnV;

        private bool hasError;

        /// <summary>
        /// Stored text shown while no editor exists; kept in step with the editor by
        /// OnEditorTextChanged. The Text setter turns null into an empty string before storing it
        /// here.
        /// </summary>
        private string plainText = "";

        /// <summary>
        /// Stored attributed text used in rich text mode; it stays null until assigned, which is
        /// why OnPaint and hUvf check it for null.
        /// </summary>
        private c17M.P17A richText;

        /// <summary>
        /// True between BeginEdit and EndEdit; decides whether Text and AttributedString go to kUnV
        /// or to the stored fields, and whether the control or the editor draws the text.
        /// </summary>
        private bool editing;

        private bool editable;

        private bool spellCheck;

        private bool wordWrap;

        private bool autoFitHeight;

        private bool acceptsReturn;

        private bool acceptsTab;

        private bool placeCaretAtClick;

        /// <summary>
        /// Assigned only in the constructor, always to true, so rLSC selects all text on each call.
        /// </summary>
        private readonly bool selectAllOnFocus;

        private bool drawWhenDisabled;

        private string hintText;

        private XOFN.YOFg accessory;

        private bool richTextMode;

        /// <summary>
        /// When true, OnInnerLostFocus returns before EndEdit, so the editor stays alive after
        /// focus leaves.
        /// </summary>
        private bool keepEditorOnFocusLoss;

        /// <summary>
        /// When true, BeginEdit empties Text before loading the editor.
        /// </summary>
        private bool clearOnEdit;

        /// <summary>
        /// When true, BUQ7 calls T1p7.e1z9(true) on focus changes, and qLp7 raises text-changed
        /// handlers inside a T1p7.k1p2() scope.
        /// </summary>
        private bool globalEditScope;

        /// <summary>
        /// Tested by IsInputAllowed against the whole text that would result from each typed input;
        /// null allows everything.
        /// </summary>
        private System.Text.RegularExpressions.Regex inputPattern;

        private string prefix;

        private string suffix;

        private pIyO.SimpleWeakEvent textChangedHandlers;

        private lIy9.WeakEvent<O155.J15P> commitHandlers;

        /// <summary>
        /// When true, the text is rewritten as a parsed number on focus loss and on commit
        /// (NormalizeNumber).
        /// </summary>
        private bool numericOnly;

        private readonly Quaratia.Platform.AxStringAlignment horizontalAlignment;

        private readonly Quaratia.Platform.AxStringAlignment verticalAlignment;

        private Quaratia.Platform.ControlContext controlContext;

        private double textScale = 1d;

        private bool highlightWhenIdle;

        private bool enforceMinimumHeight;

        private Quaratia.Platform.ControlSize controlSize;

        /// <summary>
        /// Top offset of cUnc inside this control, computed by PositionInner; DL04 subtracts it to
        /// turn a click into editor coordinates.
        /// </summary>
        protected double eUne;

        /// <summary>
        /// Height of one text line plus 1, computed by the Font setter from a measured two-line
        /// sample. UpdateLayout uses it as the inner height when not auto-fitting, or when the text
        /// is empty.
        /// </summary>
        public double GUn0;

        private double leftPadding;

        private double rightPadding;

        private double verticalPadding;

        /// <summary>
        /// Minimum content height used only in rich text mode by UpdateLayout; a value of zero or
        /// less disables it, and the constructor sets -1.
        /// </summary>
        private double minimumTextHeight;

        /// <summary>
        /// Formatting features handed to the editor only in rich text mode; in plain mode BeginEdit
        /// sets the editor's Capabilities to None.
        /// </summary>
        private Quaratia.Platform.Controls.Capabilities editorCapabilities = Quaratia.Platform.Controls.Capabilities.FontFamily | Quaratia.Platform.Controls.Capabilities.Bold | Quaratia.Platform.Controls.Capabilities.Italic | Quaratia.Platform.Controls.Capabilities.Underline | Quaratia.Platform.Controls.Capabilities.ListInfo | Quaratia.Platform.Controls.Capabilities.FontFill;

        private bool pasteAsPlainText;

        private bool useDefaultColorKeys;

        /// <summary>
        /// Theme color key looked up by BUvl for the editor background, unless GUvW() substitutes a
        /// fixed key.
        /// </summary>
        private string backgroundColorKey = lLQ0.ELQe.ULf1(401228);

        private string textColorKey = lLQ0.ELQe.ULf1(401288);

        private pIyO.SimpleWeakEvent focusHandlers;

        /// <summary>
        /// Repaints only when the value actually changes.
        /// </summary>
        public bool Error
        {
            get
            {
                return hasError;
            }
            set
            {
                if (this.hasError != value)
                {
                    this.hasError = value;
                    COF6(false, false);
                }
            }
        }

        public bool PUfM()
        {
            return editable;
        }

        /// <summary>
        /// Updates the cursor at once, so the pointer reflects the new editable state without
        /// waiting for an enabled-change event.
        /// </summary>
        public void AUfq(bool a)
        {
            editable = a;
            UpdateCursor();
        }

        public bool QUfF()
        {
            return spellCheck;
        }

        /// <summary>
        /// This and the other editor options (wrap, return, tab, paste mode, capabilities) are
        /// copied into kUnV only in BeginEdit, so a change made during an edit reaches the editor
        /// at the next edit.
        /// </summary>
        public void TUfs(bool a)
        {
            spellCheck = a;
        }

        public bool hUfH()
        {
            return wordWrap;
        }

        /// <summary>
        /// Turns AutoFitHeight and word wrap on or off together, then reruns aLpR so that the
        /// vertical padding (6 when auto-fitting, else the theme value) and the size are
        /// recomputed.
        /// </summary>
        public void UUfT(bool a)
        {
            AutoFitHeight = a;
            wordWrap = a;
            aLpR();
        }

        public bool AutoFitHeight
        {
            get
            {
                return autoFitHeight;
            }
            set
            {
                autoFitHeight = value;
            }
        }

        public bool HUfB()
        {
            return acceptsReturn;
        }

        public void iUfY(bool a)
        {
            acceptsReturn = a;
        }

        public bool aUfG()
        {
            return acceptsTab;
        }

        public void KUfE(bool a)
        {
            acceptsTab = a;
        }

        public bool oUft()
        {
            return placeCaretAtClick;
        }

        public void PUfd(bool a)
        {
            placeCaretAtClick = a;
        }

        public bool xUfh()
        {
            return selectAllOnFocus;
        }

        public bool bUfQ()
        {
            return drawWhenDisabled;
        }

        public void nUff(bool a)
        {
            drawWhenDisabled = a;
        }

        public string lUfn()
        {
            return hintText;
        }

        public void xUfe(string a)
        {
            hintText = a;
            // Repaints because OnPaint and DrawText show the hint whenever the text is empty.
            COF6(false, false);
        }

        public XOFN.YOFg pUfW()
        {
            return accessory;
        }

        /// <summary>
        /// Swaps the accessory child: the current one is removed through ALWB before the new one is
        /// added through vOFS. Passing null removes the current one and leaves the field empty.
        /// </summary>
        public void OUfX(XOFN.YOFg a)
        {
            if (a == null)
            {
                ALWB(pUfW());
                accessory = null;
                return;
            }
            if (pUfW() != null)
            {
                ALWB(pUfW());
            }
            accessory = a;
            if (pUfW() != null)
            {
                vOFS(pUfW(), true);
            }
        }

        public bool yUfS()
        {
            return richTextMode;
        }

        public void wUfu(bool a)
        {
            richTextMode = a;
        }

        public bool uUfl()
        {
            return keepEditorOnFocusLoss;
        }

        public void AUfa(bool a)
        {
            keepEditorOnFocusLoss = a;
        }

        /// <summary>
        /// Returns true only when the base check passes and cUnc.tOHB() returns false.
        /// </summary>
        public override bool ALai()
        {
            if (base.ALai())
            {
                return !cUnc.tOHB();
            }
            return false;
        }

        public bool RUf7()
        {
            return clearOnEdit;
        }

        public void KUfD(bool a)
        {
            clearOnEdit = a;
        }

        /// <summary>
        /// The order matters: the font and size fields are set before layout. aLpR is called
        /// directly because VUvY recomputes only when the size actually changes. cUnc is added and
        /// its got-focus handler attached once here; every other handler is attached per edit in
        /// SLpa.
        /// </summary>
        public PUQK()
        {
            AUfq(true);
            TUfs(true);
            yOsO(true);
            jFry(true);
            cUnc.Cursor = BMwZ.mMwX.LMwD();
            selectAllOnFocus = true;
            nUff(true);
            eOsH(Quaratia.Platform.BorderStyle.Fixed3D);
            UO9S(false);
            Font = gUig.yUir.Current.iUY9();
            jLZp(lLQ0.ELQe.ULf1(401288));
            horizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            verticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            PUfd(true);
            lUvb(true);
            VUvY(Quaratia.Platform.ControlSize.Regular);
            aLpR();
            pUvH(false);
            wUfu(false);
            hUvf(-1d);
            KUfD(false);
            vOFS(cUnc, true);
            cUnc.JOjU(OnInnerGotFocus);
            RUvM(Quaratia.Platform.ControlContext.Panel);
        }

        /// <summary>
        /// The getter and the setter use different targets: reads come from cUnc, which
        /// UpdateCursor controls, while writes go to the base control.
        /// </summary>
        public override BMwZ.mMwX Cursor { get { return cUnc.Cursor; } set { base.Cursor = value; } }

        /// <summary>
        /// Runs only while editing. The new editor value is compared with the stored copy, so an
        /// event that leaves the text unchanged raises nothing. On a real change the copy is
        /// updated, the handlers are raised through qLp7, and layout is refreshed for auto-fit
        /// height.
        /// </summary>
        private void OnEditorTextChanged(object a, System.EventArgs b)
        {
            if (!editing)
            {
                return;
            }
            if (!yUfS())
            {
                if (plainText == ((oU7I.AU7V)kUnV).Text)
                {
                    return;
                }
                plainText = ((oU7I.AU7V)kUnV).Text;
            }
            else
            {
                if (richText != ((oU7I.AU7V)kUnV).AttributedString)
                {
                    richText = ((oU7I.AU7V)kUnV).AttributedString;
                }
                else
                {
                    return;
                }
            }
            RaiseTextChanged();

            void RaiseTextChanged()
            {
                qLp7(b);
                UpdateLayout();
            }
        }

        public override XOFN.YOFg cLen()
        {
            return cUnc.cLen();
        }

        /// <summary>
        /// After the base handling, selects all text, since xUfh() is always true.
        /// </summary>
        public override void rLSC()
        {
            base.rLSC();
            if (xUfh())
            {
                SelectAll();
            }
        }

        /// <summary>
        /// Clears the text and then focuses, which starts an edit on an empty editor when the
        /// control is editable and enabled.
        /// </summary>
        public void XUQk()
        {
            Text = "";
            Focus();
        }

        public virtual bool vLpD()
        {
            return globalEditScope;
        }

        public virtual void ILpC(bool a)
        {
            globalEditScope = a;
        }

        /// <summary>
        /// Runs on both focus gain and focus loss when global edit scope is on.
        /// </summary>
        protected void BUQ7()
        {
            if (vLpD())
            {
                Y1pD.T1p7.e1z9(true);
            }
        }

        public override void OnGotFocus(System.EventArgs a)
        {
            BUQ7();
            base.OnGotFocus(a);
        }

        public override void cLSa(System.EventArgs a)
        {
            BUQ7();
            base.cLSa(a);
        }

        /// <summary>
        /// BeginEdit runs before OnGotFocus, so focus handlers already see the editor and the
        /// editing state.
        /// </summary>
        private void OnInnerGotFocus(object a, System.EventArgs b)
        {
            BeginEdit();
            OnGotFocus(b);
        }

        /// <summary>
        /// A numeric value is normalized even when the editor is kept. Otherwise EndEdit releases
        /// the editor before the lost-focus notification goes out.
        /// </summary>
        private void OnInnerLostFocus(object a, System.EventArgs b)
        {
            if (vUfz())
            {
                NormalizeNumber();
            }
            if (uUfl())
            {
                return;
            }
            EndEdit();
            cLSa(b);
        }

        protected override void WLXH(System.EventArgs a)
        {
            UpdateCursor();
            base.WLXH(a);
        }

        /// <summary>
        /// Uses the LMwD cursor only when the control is enabled (CO95) and editable, and the
        /// default cursor in every other case.
        /// </summary>
        private void UpdateCursor()
        {
            BMwZ.mMwX mMwX = ((!CO95() || !PUfM()) ? BMwZ.mMwX.Default : BMwZ.mMwX.LMwD());

            cUnc.Cursor = mMwX;
        }

        protected override void cLWe(System.EventArgs a)
        {
            COF6(false, false);
            base.cLWe(a);
        }

        private void OnInnerTextInput(object a, j1J6.r1JR b)
        {
            GLaE(b);
        }

        public System.Text.RegularExpressions.Regex pUfR()
        {
            return inputPattern;
        }

        public void cUf6(System.Text.RegularExpressions.Regex a)
        {
            inputPattern = a;
        }

        /// <summary>
        /// Input already flagged by a.W1J5() is passed through unchanged. Otherwise the event is
        /// flagged through I1J4 when IsInputAllowed rejects the text, and then the base handles it.
        /// </summary>
        protected internal override void GLaE(j1J6.r1JR a)
        {
            if (!a.W1J5())
            {
                a.I1J4(!IsInputAllowed(a.Text));
            }
            base.GLaE(a);
        }

        /// <summary>
        /// Builds the text as it would be after the input replaces the selection, then tests it.
        /// Example: Text "abcd", selection start 1 and length 2, input "X" gives "a" + "X" + "d" =
        /// "aXd". Math.Min keeps the end index within Text.Length. IsMatch succeeds on a match
        /// anywhere, so the pattern needs anchors to constrain the whole text.
        /// </summary>
        private bool IsInputAllowed(string a)
        {
            if (pUfR() != null)
            {
                return pUfR().IsMatch(EVXj.StringExtensions.SubstringRange(Text, 0L, UUvg()) + a + EVXj.StringExtensions.SubstringFrom(Text, System.Math.Min(UUvg() + dUvc(), Text.Length)));
            }
            return true;
        }

        /// <summary>
        /// Cuts Text down to a characters around the caret (UUvg, so an edit must be active).
        /// Example, "abcdefgh" with a=5: with the caret at 2, the 3 characters after the caret are
        /// dropped, giving "abfgh" with the caret still at 2. With the caret at 7, the 5 characters
        /// before the caret are kept ("cdefg") and the caret moves to 5. Text that is already short
        /// enough is left alone.
        /// </summary>
        public void QUQ4(int a)
        {
            string text = Text;
            int length = text.Length;
            if (length <= a)
            {
                return;
            }
            long num = UUvg();
            int num2 = length - a;
            if (num <= a)
            {
                Text = EVXj.StringExtensions.SubstringRange(text, 0L, num) + EVXj.StringExtensions.SubstringFrom(text, num + num2);
            }
            else
            {
                Text = EVXj.StringExtensions.SubstringRange(text, num - a, a);
                num = a;
            }
            Select(num);
        }

        public string rUf5()
        {
            return prefix;
        }

        public void OUf4(string a)
        {
            prefix = a;
        }

        public string mUfJ()
        {
            return suffix;
        }

        public void sUf2(string a)
        {
            suffix = a;
        }

        public void FUv8(System.EventHandler a)
        {
            if (textChangedHandlers == null)
            {
                textChangedHandlers = new pIyO.SimpleWeakEvent();
            }
            // Handlers are stored through SimpleWeakEvent, created on the first subscription.
            textChangedHandlers.Add(a, true);
        }

        public void BUvJ(System.EventHandler a)
        {
            textChangedHandlers?.Remove(a);
        }

        /// <summary>
        /// After raising, always calls COF6 so the control repaints with the new text.
        /// </summary>
        protected virtual void qLp7(System.EventArgs a)
        {
            if (vLpD())
            {
                using (Y1pD.T1p7.k1p2())
                {
                    textChangedHandlers?.Raise(this, a);
                }
            }
            else
            {
                textChangedHandlers?.Raise(this, a);
            }
            COF6(false, false);
        }

        /// <summary>
        /// While editing, the getter reads the editor and the setter writes to it and returns. The
        /// stored copy and the event are then handled by OnEditorTextChanged, so a change is raised
        /// once. Outside an edit, a differing value is stored, the layout is refreshed and the
        /// handlers are raised directly.
        /// </summary>
        public override string Text
        {
            get
            {
                if (editing)
                {
                    return ((oU7I.AU7V)kUnV).Text;
                }
                return plainText;
            }
            set
            {
                string str = value ?? "";
                if (editing && str != ((oU7I.AU7V)kUnV).Text)
                {
                    ((oU7I.AU7V)kUnV).Text = str;
                    return;
                }
                if (!(str != plainText))
                {
                    return;
                }
                plainText = str;
                UpdateLayout();
                qLp7(System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Follows the same routing as Text, but does not turn null into an empty value.
        /// </summary>
        public c17M.P17A AttributedString
        {
            get
            {
                if (editing)
                {
                    return ((oU7I.AU7V)kUnV).AttributedString;
                }
                return richText;
            }
            set
            {
                if (editing && value != ((oU7I.AU7V)kUnV).AttributedString)
                {
                    ((oU7I.AU7V)kUnV).AttributedString = value;
                    return;
                }
                if (!(value != richText))
                {
                    return;
                }
                richText = value;
                UpdateLayout();
                qLp7(System.EventArgs.Empty);
            }
        }

        public void AUvp(System.EventHandler<O155.J15P> a)
        {
            if (commitHandlers == null)
            {
                commitHandlers = new lIy9.WeakEvent<O155.J15P>();
            }
            commitHandlers.Add(a, true);
        }

        public void NUvz(System.EventHandler<O155.J15P> a)
        {
            commitHandlers?.Remove(a);
        }

        /// <summary>
        /// Raises the commit handlers with a J15P starting at false. Only when no handler sets its
        /// result, and numeric mode is on, is the result taken from NormalizeNumber. The final
        /// result is returned to OL0r.
        /// </summary>
        public bool uUQ8()
        {
            O155.J15P j15P = new O155.J15P(false);

            commitHandlers?.Raise(this, j15P);
            if (!j15P.q154() && vUfz())
            {
                j15P.d158(NormalizeNumber());
            }

            return j15P.q154();
        }

        public bool vUfz()
        {
            return numericOnly;
        }

        public void wUvx(bool a)
        {
            numericOnly = a;
        }

        /// <summary>
        /// If V1aL.a1aq.X1aF parses Text, the text is replaced with the parsed double's ToString
        /// and true is returned; unparsable text is left unchanged and false is returned.
        /// </summary>
        private bool NormalizeNumber()
        {
            double? num = V1aL.a1aq.X1aF(Text, false);
            if (num.HasValue)
            {
                Text = num.ToString();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Enter commits only when the control does not accept returns; the commit result is passed
        /// to the key event through J18n before the base handles it.
        /// </summary>
        protected internal override void OL0r(S18i.p18b a)
        {
            if (a.Q18m() == Quaratia.Constants.AxKeys.Enter && !HUfB())
            {
                a.J18n(uUQ8());
            }
            base.OL0r(a);
        }

        public void SelectAll()
        {
            oU7I.AU7V aU7V = (oU7I.AU7V)kUnV;
            aU7V?.SelectAll();
        }

        public override FontServices.FontSpec Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // The width of 10000 keeps the two-line "X\nX" sample from wrapping, so the height
                // is that of two lines. When Font is null, the theme's default font iUY9 is
                // measured instead.
                global::Geometry.Size2D textSize = XOFN.YOFg.bOFb("X\nX", Font ?? B12G.C123.v128().iUY9(), 10000d, true);
                GUn0 = textSize.Height + 1d;
            }
        }

        public long UUvg()
        {
            return ((oU7I.AU7V)kUnV).sL5t();
        }

        public long dUvc()
        {
            return ((oU7I.AU7V)kUnV).jLzW();
        }

        public void Select(long start, long length = 0L)
        {
            ((oU7I.AU7V)kUnV)?.Select(start, length);
        }

        public void Replace(long start, long length, string text)
        {
            if (kUnV != null)
            {
                Select(start, length);
                PUvy(text);
            }
        }

        public string VUvI()
        {
            return ((oU7I.AU7V)kUnV).ULzS();
        }

        public void PUvy(string a)
        {
            ((oU7I.AU7V)kUnV).nLzu(a);
        }

        private Quaratia.Platform.AxStringAlignment HorizontalAlignment
        {
            get
            {
                return horizontalAlignment;
            }
        }

        private Quaratia.Platform.AxStringAlignment VerticalAlignment
        {
            get
            {
                return verticalAlignment;
            }
        }

        /// <summary>
        /// The hint counts as shown only when a hint exists and richText is a non-null empty value.
        /// idle is forced true while the control is hovered or edited and is editable; otherwise it
        /// is the inverse of the highlight-when-idle flag. Text is drawn when the control is
        /// enabled or when drawing while disabled is allowed.
        /// </summary>
        public override void OnPaint(f1JK.i1Ju a)
        {
            bool hintShown = !string.IsNullOrEmpty(lUfn()) && richText != null && richText.IsEmpty();
            bool idle;
            if ((YOs7() || editing) && PUfM())
            {
                idle = true;
            }
            else
            {
                idle = !cUv9();
            }
            nUQ2(a.a1Jl(), this, kUvB(), editing, Error, idle | hintShown, hintShown);
            base.OnPaint(a);
            if (CO95() || bUfQ())
            {
                DrawText(a.a1Jl());
            }
        }

        public Quaratia.Platform.ControlContext mUvA()
        {
            return controlContext;
        }

        public void RUvM(Quaratia.Platform.ControlContext a)
        {
            controlContext = a;
        }

        /// <summary>
        /// Paints the text box background for any YOFg passed as b, not only for PUQK. Without a
        /// Fixed3D or FixedSingle border it just fills with the active background color. Otherwise
        /// it combines the Error, Captured, Disabled (disabled or read-only), MouseOver and Focused
        /// flags and hands them to the theme renderer, using Panel context for controls other than
        /// PUQK.
        /// </summary>
        public static void nUQ2(object a, object b, Quaratia.Platform.ControlSize c, bool d, bool e, bool f, bool g)
        {
            XOFN.YOFg control = (XOFN.YOFg)b;
            Quaratia.Platform.BorderStyle borderStyle = control.IOs9();
            if (borderStyle != Quaratia.Platform.BorderStyle.Fixed3D && borderStyle != Quaratia.Platform.BorderStyle.FixedSingle)
            {
                KABK.fABu backgroundColor = gUig.yUir.zUBD().TextBoxActiveBackgroundColor;
                ((xAkU.PAk1)a).aFg7(backgroundColor.pABp(), control.wO9U());
                return;
            }

            Quaratia.Platform.ControlState state = e ? Quaratia.Platform.ControlState.Error : default(Quaratia.Platform.ControlState);
            if (control.kOsP())
            {
                state |= Quaratia.Platform.ControlState.Captured;
            }
            if (!control.CO95() || control.ReadOnly)
            {
                state |= Quaratia.Platform.ControlState.Disabled;
            }
            if (control.YOs7())
            {
                state |= Quaratia.Platform.ControlState.MouseOver;
            }
            if (d && control.CO95())
            {
                state |= Quaratia.Platform.ControlState.Focused;
            }

            PUQK pUQK = b as PUQK;
            AUV7.yUVk arg = new AUV7.yUVk();
            arg.sUV4(pUQK != null ? pUQK.mUvA() : Quaratia.Platform.ControlContext.Panel);
            arg.oUVC(Quaratia.Platform.ControlType.TextBox);
            arg.UUV2(c);
            arg.FUIq(true);
            arg.State = state;
            arg.CUIN(control.wO9U());
            arg.Text = "";
            arg.hUIs(!f);
            arg.cUIT(g);
            B12G.C123.v128().PUiG((xAkU.PAk1)a, arg);
        }

        public double tUvL()
        {
            return textScale;
        }

        public void dUvF(double a)
        {
            textScale = a;
        }

        /// <summary>
        /// In plain mode, the hint is drawn when the text is empty; otherwise prefix + TLpJ() +
        /// suffix is drawn, but only outside an edit, because the editor paints itself. Word
        /// trimming needs both wrap and auto-fit here, while the rich hint needs only auto-fit.
        /// Rich text outside an edit is drawn inside the iAZm scope built with the text scale
        /// tUvL().
        /// </summary>
        private void DrawText(xAkU.PAk1 a)
        {
            if (!yUfS())
            {
                gAlY.qAlB value;
                string str2;
                FontServices.FontSpec font2;
                if (!string.IsNullOrEmpty(lUfn()) && string.IsNullOrEmpty(Text))
                {
                    value = gUig.yUir.zUBD().TextBoxHintColor.PAB2();
                    str2 = lUfn();
                    font2 = Font;
                }
                else if (!editing)
                {
                    value = oOH1();
                    str2 = rUf5() + TLpJ() + mUfJ();
                    font2 = Font;
                }
                else
                {
                    return;
                }
                Quaratia.Platform.AxStringAlignment horizontalAlignment2 = HorizontalAlignment;
                Quaratia.Platform.AxStringAlignment verticalAlignment2 = VerticalAlignment;
                Quaratia.Platform.AxStringTrimming trimming2 = (hUfH() && AutoFitHeight) ? Quaratia.Platform.AxStringTrimming.Word : Quaratia.Platform.AxStringTrimming.None;
                EAnD.cAn7 cAn2 = new EAnD.cAn7(horizontalAlignment2, verticalAlignment2, trimming2, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                gUig.yUir.Current.cUi3(a, str2, font2, value, cAn2, CO95() && !ReadOnly, cUnc.GO90(), false);
                return;
            }
            if (!string.IsNullOrEmpty(lUfn()) && AttributedString.IsEmpty())
            {
                global::QuaratiaRP.QMc4 qMc = gUig.yUir.zUBD().TextBoxHintColor.PAB2();
                string text = lUfn();
                FontServices.FontSpec font = Font;
                Quaratia.Platform.AxStringAlignment horizontalAlignment = HorizontalAlignment;
                Quaratia.Platform.AxStringAlignment verticalAlignment = VerticalAlignment;
                Quaratia.Platform.AxStringTrimming trimming = AutoFitHeight ? Quaratia.Platform.AxStringTrimming.Word : Quaratia.Platform.AxStringTrimming.None;
                EAnD.cAn7 cAn = new EAnD.cAn7(horizontalAlignment, verticalAlignment, trimming, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                gUig.yUir.Current.cUi3(a, text, font, qMc, cAn, CO95() && !ReadOnly, cUnc.GO90(), false);
                return;
            }
            if (!editing)
            {
                using (eAZd.PAZt.iAZm(a, default(global::Quaratia.Geometry.Vector2D), tUvL(), double.NaN))
                {
                    B12G.C123.g12o(richText, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Draw(a, cUnc.GO90(), Quaratia.Platform.AxStringAlignment.Near, false, Quaratia.Platform.AxStringTrimming.Word);
                }
            }
        }

        /// <summary>
        /// Supplies both the idle drawn text and the editor's initial text, so an override changes
        /// both at once.
        /// </summary>
        protected virtual string TLpJ()
        {
            return plainText;
        }

        /// <summary>
        /// A click on an editable, enabled control starts an edit and focuses it; the BeginEdit
        /// triggered by that focus returns early. With place-caret-at-click, the point is moved
        /// into editor coordinates and clamped. Example: Width 200, left and right padding 4 gives
        /// maxX = 200 - 4 - 4 - 1 = 191; a click at X=2 becomes -2 and is clamped to 0. Height 24,
        /// eUne 4 and vertical padding 4 give maxY = 14.
        /// </summary>
        public override void DL04(q1JU.P1J1 a)
        {
            if (PUfM() && CO95())
            {
                BeginEdit();
                Focus();
                if (oUft())
                {
                    double top = eUne;
                    double maxX = Width - EUvG() - qLKn() - 1d;
                    double maxY = Height - top - gUvt() - 2d;
                    global::Quaratia.Geometry.Vector2D location = a.Location;
                    location.X -= EUvG();
                    location.Y -= top;
                    location.X = System.Math.Max(System.Math.Min(location.X, maxX), 0d);
                    location.Y = System.Math.Max(System.Math.Min(location.Y, maxY), 0d);
                    ((XUkp.FUk2)kUnV).PLzj(new q1JU.P1J1(a, location));
                }
                else
                {
                    ((oU7I.AU7V)kUnV).SelectAll();
                }
                a.b1Jm(true);
            }
            base.DL04(a);
        }

        public bool cUv9()
        {
            return highlightWhenIdle;
        }

        public void pUvH(bool a)
        {
            highlightWhenIdle = a;
        }

        public bool eUvj()
        {
            return enforceMinimumHeight;
        }

        public void lUvb(bool a)
        {
            enforceMinimumHeight = a;
        }

        public Quaratia.Platform.ControlSize kUvB()
        {
            return controlSize;
        }

        /// <summary>
        /// Recomputes font and height only when the size actually changes.
        /// </summary>
        public void VUvY(Quaratia.Platform.ControlSize a)
        {
            if (controlSize != a)
            {
                controlSize = a;
                aLpR();
            }
        }

        /// <summary>
        /// Each size picks a font and a base height from the theme, and the Default case covers
        /// Regular and any other value. Setting Font also recomputes GUn0. The vertical padding is
        /// fixed at 6 when auto-fitting, and the same horizontal padding is applied to both the
        /// left and the right.
        /// </summary>
        public virtual void aLpR()
        {
            double height;
            switch (controlSize)
            {
                case Quaratia.Platform.ControlSize.Micro:
                    Font = B12G.C123.v128().HUYG();
                    height = B12G.C123.v128().BU3r();
                    break;
                case Quaratia.Platform.ControlSize.RegularDoubleTall:
                    Font = B12G.C123.v128().wUYA();
                    height = B12G.C123.v128().cUY5();
                    break;
                case Quaratia.Platform.ControlSize.RegularDoubleTallRegularFont:
                    Font = B12G.C123.v128().iUY9();
                    height = B12G.C123.v128().cUY5();
                    break;
                default:
                    Font = B12G.C123.v128().iUY9();
                    height = B12G.C123.v128().QUY2();
                    break;
            }
            EO9n(height);
            Height = height;

            aUvd(AutoFitHeight ? 6d : B12G.C123.v128().YUiC(kUvB()));
            double horizontalPadding = B12G.C123.v128().qUiR(kUvB());
            wLp8(horizontalPadding);
            XUvE(horizontalPadding);
        }

        public double EUvG()
        {
            return leftPadding;
        }

        public void XUvE(double a)
        {
            leftPadding = a;
        }

        public virtual double qLKn()
        {
            return rightPadding;
        }

        public virtual void wLp8(double a)
        {
            rightPadding = a;
        }

        public double gUvt()
        {
            return verticalPadding;
        }

        public void aUvd(double a)
        {
            verticalPadding = a;
        }

        /// <summary>
        /// Converts a line count to a minimum height at 16 per line; for example, 3 gives 48.
        /// </summary>
        public void pUvh(int a)
        {
            hUvf(a * 16);
        }

        public double WUvQ()
        {
            return minimumTextHeight;
        }

        /// <summary>
        /// Re-layouts only once rich text exists, since only the rich path of UpdateLayout reads
        /// this value.
        /// </summary>
        public void hUvf(double a)
        {
            minimumTextHeight = a;
            if (richText != null)
            {
                UpdateLayout();
            }
        }

        /// <summary>
        /// Places the inner control so that its bottom sits vertical padding above the control's
        /// bottom. Example: Height 30, inner height 17 and padding 4 give eUne = 9. When
        /// auto-fitting, an offset below 0 or above padding + 5 is snapped to the padding: Height
        /// 40 would give 19, which is greater than 9, so it becomes 4.
        /// </summary>
        private void PositionInner(double a)
        {
            eUne = Height - a - gUvt();
            global::Quaratia.Geometry.Vector2D location = new global::Quaratia.Geometry.Vector2D(EUvG(), eUne);
            if (AutoFitHeight && (location.Y < 0.0 || location.Y > gUvt() + 5.0))
            {
                location = new global::Quaratia.Geometry.Vector2D(location.X, gUvt());
            }
            cUnc.Location = location;
            JUfx(a);
        }

        /// <summary>
        /// The inner width is the control width minus both paddings and, when there is an
        /// accessory, minus its width and 2; the accessory is pinned 2 from the right edge with its
        /// Y unchanged.
        /// </summary>
        public void JUfx(double a)
        {
            global::Geometry.Size2D size;
            if (pUfW() != null)
            {
                size = new global::Geometry.Size2D(Width - EUvG() - qLKn() - pUfW().Width - 2d, a);
                cUnc.BO9L(size);
                cUnc.Size = size;
                pUfW().Location = new global::Quaratia.Geometry.Vector2D(Width - pUfW().Width - 2d, pUfW().Location.Y);
            }
            else
            {
                size = new global::Geometry.Size2D(Width - EUvG() - qLKn(), a);
                cUnc.BO9L(size);
                cUnc.Size = size;
            }
        }

        /// <summary>
        /// Measures the string unwrapped with the current font and passes its width plus both
        /// paddings to RO9Q.
        /// </summary>
        public void NUfr(string a)
        {
            global::Geometry.Size2D size = XOFN.YOFg.bOFb(a, Font, 10000d, true);
            RO9Q(size.Width + EUvG() + qLKn());
        }

        /// <summary>
        /// Without auto-fit, only the inner control is repositioned and the outer height stays as
        /// it is. In plain mode, empty text uses GUn0; otherwise the text is measured at the inner
        /// width with !editing as the last flag. In rich mode, text is measured unless the platform
        /// check U16i passes and the text is empty, in which case a fixed size is used. A positive
        /// minimum height then applies, and the result plus 1 sets both heights.
        /// </summary>
        private void UpdateLayout()
        {
            if (!AutoFitHeight)
            {
                PositionInner(GUn0);
                return;
            }
            if (!yUfS())
            {
                if (string.IsNullOrEmpty(Text))
                {
                    ApplyHeight(GUn0);
                    PositionInner(GUn0);
                    return;
                }
                global::Geometry.Size2D size = XOFN.YOFg.bOFb(Text, Font, cUnc.Width, !editing);
                ApplyHeight(size.Height + 1d);
                PositionInner(size.Height + 1d);
                return;
            }
            global::Geometry.Size2D textSize;
            if (!global::Quaratia.Platform.PlatformEnumExtensions.U16i(B12G.C123.Information.oLJQ()) || !richText.IsEmpty())
            {
                textSize = richText.w176(cUnc.Width, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Size;
            }
            else
            {
                textSize = new global::Geometry.Size2D(0d, 16d) - 1d;
            }
            double num = WUvQ() > 0d ? System.Math.Max(textSize.Height, WUvQ()) : textSize.Height;
            ApplyHeight(num + 1d);
            PositionInner(num + 1d);
        }

        /// <summary>
        /// Adds padding above and below, then raises the result to the theme minimum for the size
        /// when the minimum-height flag is set. Example: content 17 and padding 4 give 25; with a
        /// minimum of 28 the height becomes 28.
        /// </summary>
        private void ApplyHeight(double a)
        {
            double num = a + gUvt() * 2d;
            double num2 = eUvj() ? System.Math.Max(num, B12G.C123.v128().kUik(kUvB())) : num;
            EO9n(num2);
            Height = num2;
        }

        protected override void OnResize(m12L.X12q a)
        {
            // The inner width is set before UpdateLayout, because auto-fit measurement wraps text
            // at cUnc.Width.
            cUnc.Width = Width - EUvG() - qLKn();
            UpdateLayout();
            if (editing)
            {
                // While editing, asks the host to scroll the area up to rOs2() + 10 into view.
                Quaratia.UI.Controls.ControlHost host = Host;
                host?.ScrollIntoView(rOs2() + 10d, false);
            }
            base.OnResize(a);
        }

        private void OnInnerResize(object a, System.EventArgs b)
        {
            UpdateLayout();
        }

        public void eUfV(Quaratia.Platform.Controls.Capabilities a)
        {
            editorCapabilities = a;
        }

        public bool RUvn()
        {
            return pasteAsPlainText;
        }

        public void RUve(bool a)
        {
            pasteAsPlainText = a;
        }

        /// <summary>
        /// Repeated calls are harmless because of the editing guard; a control that is not editable
        /// or not enabled never gets an editor.
        /// </summary>
        private void BeginEdit()
        {
            if (editing)
            {
                return;
            }
            if (!PUfM() || !CO95())
            {
                return;
            }

            // The flag is set before the editor is filled, so the Text assignment for
            // clear-on-edit takes the setter's editing branch.
            editing = true;
            kUnV = B12G.C123.O127().ALpy<xU7g.jU7r>(false, null, false);
            ((oU7I.AU7V)kUnV).XLza(RUvn());
            kUnV.rLzd(false);
            kUnV.QLzh(false);
            ((oU7I.AU7V)kUnV).cL72(QUfF());
            ((oU7I.AU7V)kUnV).iLz7(hUfH(), HUfB(), aUfG(), true);
            ((oU7I.AU7V)kUnV).Capabilities = Quaratia.Platform.Controls.Capabilities.None;
            ((oU7I.AU7V)kUnV).Font = Font;
            ((oU7I.AU7V)kUnV).ReadOnly = ReadOnly;
            if (RUf7())
            {
                Text = "";
            }

            // Rich mode enables the rich options and the chosen capabilities and loads richText;
            // plain mode loads TLpJ().
            if (yUfS())
            {
                ((oU7I.AU7V)kUnV).cLze(true);
                ((oU7I.AU7V)kUnV).ELz5(true);
                ((oU7I.AU7V)kUnV).Capabilities = editorCapabilities;
                ((oU7I.AU7V)kUnV).AttributedString = richText;
            }
            else
            {
                ((oU7I.AU7V)kUnV).Text = TLpJ();
            }

            ((XUkp.FUk2)kUnV).bLzT(mUvA() == Quaratia.Platform.ControlContext.AnnEditor ? gUig.yUir.zUBD().LL81() : BUvl());

            // A disabled or read-only control uses the theme's disabled text color; a rich editor
            // otherwise keeps the colors carried by its attributed text.
            if (!CO95() || ReadOnly)
            {
                ((oU7I.AU7V)kUnV).wLz6(gUig.yUir.zUBD().TextBoxDisabledColor);
            }
            else if (!yUfS())
            {
                ((oU7I.AU7V)kUnV).wLz6(UUvC());
            }

            // Alignment is applied by editing the editor's attributed string paragraph style and
            // assigning it back.
            if (HorizontalAlignment != Quaratia.Platform.AxStringAlignment.Near)
            {
                c17M.P17A attributedString = ((oU7I.AU7V)kUnV).AttributedString;
                attributedString.F1Dr().HorizontalAlignment = HorizontalAlignment;
                ((oU7I.AU7V)kUnV).AttributedString = attributedString;
            }
            // Handlers are wired only after the content is loaded, so the initial load does not
            // reach OnEditorTextChanged.
            cUnc.CU4Q(kUnV);
            SLpa();
            COF6(false, false);
        }

        public bool GUvW()
        {
            return useDefaultColorKeys;
        }

        public void NUvX(bool a)
        {
            useDefaultColorKeys = a;
        }

        /// <summary>
        /// Returns "WFWidget" when default color keys are enabled, otherwise the configured
        /// background key.
        /// </summary>
        public string hUvS()
        {
            return GUvW() ? "WFWidget" : backgroundColorKey;
        }

        public void HUvu(string a)
        {
            backgroundColorKey = a;
        }

        public KABK.fABu BUvl()
        {
            return gUig.yUir.zUBD().zUru(hUvS());
        }

        public string jUvk()
        {
            // Returns "default" when default color keys are enabled, otherwise the configured text
            // key.
            return GUvW() ? "default" : textColorKey;
        }

        public void MUv7(string a)
        {
            textColorKey = a;
        }

        public KABK.fABu UUvC()
        {
            return gUig.yUir.zUBD().zUru(jUvk());
        }

        public void WUnr(System.EventHandler a)
        {
            if (focusHandlers == null)
            {
                focusHandlers = new pIyO.SimpleWeakEvent();
            }
            focusHandlers.Add(a, true);
        }

        public void yUng(System.EventHandler a)
        {
            focusHandlers?.Remove(a);
        }

        /// <summary>
        /// Repaints and forwards editor focus to the handlers registered through WUnr.
        /// </summary>
        private void OnEditorFocus(object a, System.EventArgs b)
        {
            COF6(false, false);
            focusHandlers?.Raise(this, System.EventArgs.Empty);
        }

        public global::Geometry.Rect DUv6()
        {
            return ((oU7I.AU7V)kUnV).iLzK();
        }

        /// <summary>
        /// Called from BeginEdit after kUnV is hosted; an override must keep its subscriptions
        /// paired with QLpk.
        /// </summary>
        protected virtual void SLpa()
        {
            ((oU7I.AU7V)kUnV).eLzo(OnEditorTextChanged);
            ((oU7I.AU7V)kUnV).WLzf(IUQP);
            cUnc.tOjb(OnInnerTextInput);
            cUnc.QOHh(OnInnerResize);
            cUnc.OOjM(OnInnerLostFocus);
            ((oU7I.AU7V)kUnV).wLeK(OnEditorFocus);
        }

        /// <summary>
        /// Called from EndEdit while kUnV is still set, before the editor is released.
        /// </summary>
        protected virtual void QLpk()
        {
            ((oU7I.AU7V)kUnV).oLzQ(OnEditorTextChanged);
            ((oU7I.AU7V)kUnV).PLzv(IUQP);
            cUnc.LOji(OnInnerTextInput);
            cUnc.jOHo(OnInnerResize);
            cUnc.kOjq(OnInnerLostFocus);
            ((oU7I.AU7V)kUnV).wLeK(OnEditorFocus);
        }

        /// <summary>
        /// Handlers are removed before the editor is detached and nulled, so late editor events
        /// cannot reach this control. Afterwards Text reads plainText, which OnEditorTextChanged
        /// kept current.
        /// </summary>
        private void EndEdit()
        {
            if (!editing)
            {
                return;
            }

            editing = false;
            QLpk();
            cUnc.CU4Q(null);
            kUnV = null;
            COF6(false, true);
        }

        /// <summary>
        /// Returns null when no edit is active, since the null editor passes through the cast and
        /// the ?. operator.
        /// </summary>
        public LMdi.jMdb YUv5()
        {
            return ((IMdY.gMdB)kUnV)?.YFck();
        }

        /// <summary>
        /// Appends the current text, which comes from the editor during an edit.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + " - " + Text;
        }
    }
}
