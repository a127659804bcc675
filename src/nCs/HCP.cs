using System;
using Quaratia.Platform;

namespace nCs
{
    /// <summary>
    /// Build B's text box: plain or attributed text, shown as drawn text and edited in an inline
    /// editor (a k2w.T2W host holding the text control) that is created when editing starts and
    /// dropped when it ends. Build A holds the same class as KUQl.PUQK.
    /// </summary>
    public class HCP : Ywq.Gwu
    {
        /// <summary>The text control of the edit session; null outside editing.</summary>
        public v2g.k2S xqtO;

        private readonly k2w.T2W host = new k2w.T2W();

        private VrEh.HrEk editor;

        private string plainText = "";

        private P5x.t5b richText;

        private bool editing;

        private bool editable;

        private bool wordWrap;

        private bool autoFitHeight;

        private bool acceptsReturn;

        private bool placeCaretAtClick;

        private bool drawWhenDisabled;

        private string hintText;

        private Qw3.kwG accessory;

        private bool richTextMode;

        private bool keepEditorOnFocusLoss;

        private bool numericOnly;

        private bool globalEditScope;

        private bool highlightWhenIdle;

        private bool enforceMinimumHeight;

        private bool pasteAsPlainText;

        private bool clearOnEdit;

        private bool useDefaultColorKeys;

        private ControlContext controlContext;

        private ControlSize controlSize;

        private double textScale = 1d;

        private double leftPadding;

        private double rightPadding;

        private double verticalPadding;

        private double minimumTextHeight;

        /// <summary>
        /// The top of the inner area before auto-fit snaps it, set by the layout; a press is mapped
        /// from it.
        /// </summary>
        private double innerTop;

        /// <summary>The measured height of two lines plus one: the text height when not fitting to content.</summary>
        private double twoLineHeight;

        private Quaratia.Platform.Controls.Capabilities editorCapabilities = Quaratia.Platform.Controls.Capabilities.FontFamily | Quaratia.Platform.Controls.Capabilities.Bold | Quaratia.Platform.Controls.Capabilities.Italic | Quaratia.Platform.Controls.Capabilities.Underline | Quaratia.Platform.Controls.Capabilities.ListInfo | Quaratia.Platform.Controls.Capabilities.FontFill;

        private readonly EventHelpers.WeakEvent textChangedHandlers = new EventHelpers.WeakEvent();

        private readonly EventHelpers.WeakEvent editorFocusHandlers = new EventHelpers.WeakEvent();

        public HCP()
        {
            eqCE(true);
            iYUt(true);
            yFVP(true);
            host.Cursor = srkn.frkx.Jc9n();
            FqC6(true);
            VqCd(true);
            iYQg(BorderStyle.Fixed3D);
            bYLx(false);
            Vq8R(true);
            Xq8y(ControlSize.Regular);
            WF7q();
            gq8U(-1d);
            lYUx(host, true);
            host.GotFocus += OnInnerGotFocus;
            host.LostFocus += OnInnerLostFocus;
            gq8I(ControlContext.Panel);
        }

        /// <summary>Background and border are drawn by the base.</summary>
        public override bool NFNU()
        {
            return true;
        }

        public bool sqCw()
        {
            return keepEditorOnFocusLoss;
        }

        /// <summary>With it set, the edit session survives focus loss.</summary>
        public void KqCM(bool a)
        {
            keepEditorOnFocusLoss = a;
        }

        public void eqCE(bool a)
        {
            editable = a;
        }

        /// <summary>
        /// Word wrap and auto-fit height are set together, and sizing is re-run so the vertical
        /// padding follows auto-fit.
        /// </summary>
        public void dqCi(bool a)
        {
            autoFitHeight = a;
            wordWrap = a;
            WF7q();
        }

        public void SqCy(bool a)
        {
            acceptsReturn = a;
        }

        /// <summary>Off: a click selects all instead of placing the caret.</summary>
        public void FqC6(bool a)
        {
            placeCaretAtClick = a;
        }

        public void VqCd(bool a)
        {
            drawWhenDisabled = a;
        }

        /// <summary>A numeric box keeps its text a number when editing ends.</summary>
        public void NqCz(bool a)
        {
            numericOnly = a;
        }

        public string nqCL()
        {
            return hintText;
        }

        /// <summary>The hint shown while the box is empty.</summary>
        public void nqCh(string a)
        {
            hintText = a;
            WYUT(false, false);
        }

        public Qw3.kwG HqCK()
        {
            return accessory;
        }

        /// <summary>
        /// The old accessory is always removed before a new one is added, so at most one is ever
        /// attached; it sits at the right edge.
        /// </summary>
        public void wqCf(Qw3.kwG a)
        {
            if (accessory != null)
            {
                RemoveControl(accessory);
            }
            accessory = a;
            if (accessory != null)
            {
                lYUx(accessory, true);
            }
            hq85();
        }

        public bool KqCZ()
        {
            return richTextMode;
        }

        /// <summary>On: the box holds attributed text (AttributedString) instead of plain text.</summary>
        public void AqCP(bool a)
        {
            richTextMode = a;
        }

        /// <summary>The formatting the editor offers in rich mode.</summary>
        public void PqCO(Quaratia.Platform.Controls.Capabilities a)
        {
            editorCapabilities = a;
        }

        public bool Cq8K()
        {
            return useDefaultColorKeys;
        }

        public void Jq8f(bool a)
        {
            useDefaultColorKeys = a;
        }

        public void cq8h(bool a)
        {
            pasteAsPlainText = a;
        }

        /// <summary>Scale the attributed text is drawn at.</summary>
        public void Iq81(double a)
        {
            textScale = a;
        }

        /// <summary>With it set, each edit session starts from an empty text.</summary>
        public void wqCV(bool a)
        {
            clearOnEdit = a;
        }

        public void gq8I(ControlContext a)
        {
            controlContext = a;
        }

        public void Xq8F(bool a)
        {
            highlightWhenIdle = a;
        }

        /// <summary>With it set, the height never goes below the control size's height.</summary>
        public void Vq8R(bool a)
        {
            enforceMinimumHeight = a;
        }

        public void Xq8y(ControlSize a)
        {
            if (controlSize != a)
            {
                controlSize = a;
                WF7q();
            }
        }

        /// <summary>Takes a line count and uses 16 units per line: 3 gives a minimum of 48.</summary>
        public void pq8x(int a)
        {
            gq8U(a * 16);
        }

        /// <summary>A positive value is a floor for the text height; zero or less turns it off.</summary>
        public void gq8U(double a)
        {
            minimumTextHeight = a;
            if (richText != null)
            {
                hq85();
            }
        }

        public void zq8d(double a)
        {
            leftPadding = a;
        }

        public virtual double KFwI()
        {
            return rightPadding;
        }

        public virtual void TFSD(double a)
        {
            rightPadding = a;
        }

        public virtual bool LF7t()
        {
            return globalEditScope;
        }

        public virtual void WF7G(bool a)
        {
            globalEditScope = a;
        }

        /// <summary>
        /// Sets the font and base height for the control size. Auto-fit uses a fixed vertical
        /// padding of 6 instead of the per-size value.
        /// </summary>
        public virtual void WF7q()
        {
            hOX.TOf theme = hOX.TOf.Current;
            if (theme == null)
            {
                return;
            }
            double height;
            switch (controlSize)
            {
                case ControlSize.Micro:
                    Font = theme.EqHg();
                    height = theme.GqHM();
                    break;
                case ControlSize.RegularDoubleTall:
                    Font = theme.YqaX();
                    height = theme.sqHo();
                    break;
                case ControlSize.RegularDoubleTallRegularFont:
                    Font = theme.BqaN();
                    height = theme.sqHo();
                    break;
                default:
                    Font = theme.BqaN();
                    height = theme.tqHZ();
                    break;
            }
            uYL4(height);
            Height = height;
            verticalPadding = autoFitHeight ? 6d : theme.FqMQ(controlSize);
            double horizontalPadding = theme.VqML(controlSize);
            TFSD(horizontalPadding);
            zq8d(horizontalPadding);
        }

        public override orKY.DrKi Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                twoLineHeight = cYUn("X\nX", Font, 10000d, true).Height + 1d;
            }
        }

        /// <summary>Fits the width to the text on one line plus both paddings (build A: PUQK.NUfr).</summary>
        public void SqCr(string a)
        {
            Width = cYUn(a, Font, 10000d, true).Width + leftPadding + KFwI();
        }

        public void uq8N(EventHandler a)
        {
            textChangedHandlers.Add(a, true);
        }

        /// <summary>
        /// The text changed: handlers run (in global edit scope, inside the scope returned by
        /// Fqyb), then the layout follows the new text.
        /// </summary>
        protected virtual void HF72(EventArgs a)
        {
            if (LF7t())
            {
                using (B76.u7H.Fqyb())
                {
                    textChangedHandlers.Raise(this, a);
                }
            }
            else
            {
                textChangedHandlers.Raise(this, a);
            }
            WYUT(false, false);
        }

        /// <summary>Handlers told when the editor takes focus or its caret moves into view.</summary>
        public void wqtr(EventHandler a)
        {
            editorFocusHandlers.Add(a, true);
        }

        /// <summary>The text put into the editor when a plain edit starts.</summary>
        public virtual string LF7a()
        {
            return plainText;
        }

        public override string Text
        {
            get
            {
                if (editing)
                {
                    return xqtO.Text;
                }
                return plainText;
            }
            set
            {
                // Null is stored as an empty string, so the getter never returns null.
                string text = value ?? "";
                // While editing the value goes to the editor, whose change notification updates
                // the stored text and raises the event.
                if (editing && text != xqtO.Text)
                {
                    xqtO.Text = text;
                    return;
                }
                if (text == plainText)
                {
                    return;
                }
                plainText = text;
                hq85();
                HF72(EventArgs.Empty);
            }
        }

        public P5x.t5b AttributedString
        {
            get
            {
                if (editing)
                {
                    return editor.AttributedString;
                }
                return richText;
            }
            set
            {
                if (editing && value != editor.AttributedString)
                {
                    editor.AttributedString = value;
                    return;
                }
                if (value == richText)
                {
                    return;
                }
                richText = value;
                hq85();
                HF72(EventArgs.Empty);
            }
        }

        /// <summary>Empties the box and gives it focus.</summary>
        public void Clear()
        {
            Text = "";
            Focus();
        }

        public void SelectAll()
        {
            xqtO?.SelectAll();
        }

        public void Select(long start, long length = 0L)
        {
            xqtO?.Select(start, length);
        }

        /// <summary>Selects the range and types the text over it.</summary>
        public void Replace(long start, long length, string text)
        {
            if (xqtO != null)
            {
                Select(start, length);
                uq8g(text);
            }
        }

        public long mq8j()
        {
            return xqtO.IFS5();
        }

        public long bq8G()
        {
            return xqtO.jFSQ();
        }

        public string Mq82()
        {
            return editor.dFSX();
        }

        public void uq8g(string a)
        {
            xqtO.HFSy(a);
        }

        /// <summary>The edit session's text target; null outside editing.</summary>
        public urkE.KrkT Pq8B()
        {
            return editor?.dFH9();
        }

        /// <summary>The caret's bounds in the editor.</summary>
        public DrxM.prxs Vq8v()
        {
            return editor.VFSa();
        }

        /// <summary>In global edit scope, the next edit starts a new undo step.</summary>
        protected void Gq0V()
        {
            if (LF7t())
            {
                B76.u7H.QqJe(true);
            }
        }

        public override void OnGotFocus(EventArgs a)
        {
            Gq0V();
            base.OnGotFocus(a);
        }

        public override void cFNk(EventArgs a)
        {
            Gq0V();
            base.cFNk(a);
        }

        private void OnInnerGotFocus(object a, EventArgs b)
        {
            BeginEdit();
            OnGotFocus(b);
        }

        private void OnInnerLostFocus(object a, EventArgs b)
        {
            if (numericOnly)
            {
                NormalizeNumber();
            }
            if (sqCw())
            {
                return;
            }
            EndEdit();
            cFNk(b);
        }

        /// <summary>Text that does not evaluate to a number (a sum such as 2+3 does) is left as it is.</summary>
        private void NormalizeNumber()
        {
            double? number = mFi.Formatting.ParseFloat(Text, false);
            if (number.HasValue)
            {
                Text = number.ToString();
            }
        }

        private void OnEditorTextChanged(object a, f5i.F5X b)
        {
            // Changes that leave the stored value the same raise nothing.
            if (!editing)
            {
                return;
            }
            if (!richTextMode)
            {
                if (plainText == xqtO.Text)
                {
                    return;
                }
                plainText = xqtO.Text;
            }
            else
            {
                if (richText == editor.AttributedString)
                {
                    return;
                }
                richText = editor.AttributedString;
            }
            HF72(b);
            hq85();
        }

        private void OnEditorClicked(object a, EventArgs b)
        {
            editorFocusHandlers.Raise(this, EventArgs.Empty);
        }

        protected virtual void OF7f()
        {
            editor.LFSR(OnEditorTextChanged);
            editor.FFY7(OnEditorClicked);
        }

        protected virtual void FF74()
        {
            editor.eFS7(OnEditorTextChanged);
            editor.yFYS(OnEditorClicked);
        }

        /// <summary>
        /// Only one edit session runs at a time, and only for an editable, enabled box. The editor
        /// is created fresh on each session.
        /// </summary>
        private void BeginEdit()
        {
            if (editing || !editable || !yYLP())
            {
                return;
            }
            editing = true;
            // The factory's k2S text control is a VrEh.HrEk.
            xqtO = B7o.O78.jq5V().lF7e<v2g.k2S>(false, null, false);
            editor = (VrEh.HrEk)xqtO;
            xqtO.gFSG(wordWrap, acceptsReturn, false, true);
            xqtO.Capabilities = Quaratia.Platform.Controls.Capabilities.None;
            editor.Font = Font;
            editor.ReadOnly = ReadOnly;
            if (clearOnEdit)
            {
                Text = "";
            }
            if (richTextMode)
            {
                xqtO.uFSx(true);
                xqtO.MFxD(true);
                xqtO.Capabilities = pasteAsPlainText ? Quaratia.Platform.Controls.Capabilities.None : editorCapabilities;
                editor.AttributedString = richText;
            }
            else
            {
                xqtO.Text = LF7a();
            }
            host.UYuR(editor);
            // Handlers are attached only after the editor is filled, so filling it raises nothing.
            OF7f();
            WYUT(false, false);
        }

        /// <summary>Handlers are detached before the editor goes; the host disposes it.</summary>
        private void EndEdit()
        {
            if (!editing)
            {
                return;
            }
            editing = false;
            FF74();
            host.UYuR(null);
            xqtO = null;
            editor = null;
            WYUT(false, true);
        }

        /// <summary>
        /// A press on an editable box starts editing: the caret goes to the press point, or the
        /// whole text is selected when caret placing is off.
        /// </summary>
        public override void GFvf(K7T.C7v a)
        {
            if (editable && yYLP())
            {
                BeginEdit();
                host.Focus();
                if (placeCaretAtClick)
                {
                    // The press point goes to the inner editor in its own coordinates, clamped into
                    // the text area (as C's H0b:669-681 and A's PUQK:920-935 do).
                    double maxX = Width - leftPadding - KFwI() - 1d;
                    double maxY = Height - innerTop - verticalPadding - 2d;
                    irxv.srxh location = a.Location;
                    location.X -= leftPadding;
                    location.Y -= innerTop;
                    location.X = Math.Max(Math.Min(location.X, maxX), 0d);
                    location.Y = Math.Max(Math.Min(location.Y, maxY), 0d);
                    editor.zFSm(new K7T.C7v(a, location));
                }
                else
                {
                    SelectAll();
                }
                a.fqSw(true);
            }
            base.GFvf(a);
        }

        /// <summary>Places the inner editor and, with auto-fit, fits the height to the text.</summary>
        public void hq85()
        {
            if (!autoFitHeight)
            {
                PositionInner(twoLineHeight);
                return;
            }
            double height;
            if (!richTextMode)
            {
                // An empty text still takes two lines, so an empty box never collapses.
                height = string.IsNullOrEmpty(Text) ? twoLineHeight : cYUn(Text, Font, host.Width, !editing).Height + 1d;
            }
            else
            {
                double textHeight = richText == null ? twoLineHeight : richText.vq13(host.Width, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Height;
                height = (minimumTextHeight > 0d ? Math.Max(textHeight, minimumTextHeight) : textHeight) + 1d;
            }
            ApplyHeight(height);
            PositionInner(height);
        }

        /// <summary>Padding counts on top and bottom: text 30 with padding 6 gives 42.</summary>
        private void ApplyHeight(double a)
        {
            double height = a + verticalPadding * 2d;
            height = enforceMinimumHeight && hOX.TOf.Current != null ? Math.Max(height, hOX.TOf.Current.uqM9(controlSize)) : height;
            SetMinHeight(height);
            Height = height;
        }

        /// <summary>
        /// The inner area's bottom sits the vertical padding above the control's bottom; with an
        /// accessory it shrinks by the accessory's width plus 2.
        /// </summary>
        private void PositionInner(double a)
        {
            innerTop = Height - a - verticalPadding;
            double top = innerTop;
            if (autoFitHeight && (top < 0d || top > verticalPadding + 5d))
            {
                top = verticalPadding;
            }
            host.Location = new irxv.srxh(leftPadding, top);
            double width = Width - leftPadding - KFwI();
            if (accessory != null)
            {
                width -= accessory.Width + 2d;
                accessory.Location = new irxv.srxh(Width - accessory.Width - 2d, accessory.Location.Y);
            }
            xrnm.wrnp size = new xrnm.wrnp(Math.Max(width, 0d), a);
            host.LYL7(size);
            host.Size = size;
        }

        protected override void OnResize(e7a.X7Z a)
        {
            host.Width = Math.Max(Width - leftPadding - KFwI(), 0d);
            hq85();
            base.OnResize(a);
        }

        /// <summary>
        /// Outside editing the box draws its text (or the hint while empty); while editing the
        /// editor draws it.
        /// </summary>
        public override void OnPaint(N7s.v7P a)
        {
            base.OnPaint(a);
            if (editing || (!yYLP() && !drawWhenDisabled))
            {
                return;
            }
            lrbk.FrbA graphics = a.OqSN();
            DrxM.prxs bounds = host.xYLk();
            bool empty = richTextMode ? richText == null || richText.IsEmpty() : string.IsNullOrEmpty(plainText);
            if (empty && !string.IsNullOrEmpty(hintText))
            {
                TextFormatting.TextFormat hintFormat = TextFormatting.TextFormat.Default;
                graphics.FFQe(hintText, Font, hOX.TOf.Uqam().DisabledTextColor.mnQn(), bounds, hintFormat);
                return;
            }
            if (!richTextMode)
            {
                TextFormatting.TextFormat format = TextFormatting.TextFormat.Default;
                format.Trimming = wordWrap && autoFitHeight ? AxStringTrimming.Word : AxStringTrimming.None;
                XrKJ.WrKo color = yYLP() && !ReadOnly ? CYLN() : hOX.TOf.Uqam().DisabledTextColor;
                graphics.FFQe(LF7a(), Font, color.mnQn(), bounds, format);
                return;
            }
            if (richText != null)
            {
                B7o.O78.wq5m(richText, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).eF8E(graphics, bounds, AxStringAlignment.Near, false, AxStringTrimming.Word);
            }
        }
    }
}
