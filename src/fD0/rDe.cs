using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.WindowlessControls;

namespace fD0
{
    /// <summary>
    /// A row of the tree list SZF.TZL. Build B holds the same class as jVJ.OVo: the flags are
    /// plain fields, the tree is asked for the children and the siblings.
    /// </summary>
    public abstract class rDe
    {
        private rDe parent;
        private SZF.TZL tree;
        private int indent;
        private int level;
        private string plainText;
        private c17M.P17A attributedText;
        private bool usesAttributedText;
        private bool expanded = true, renaming, disposed, hasCheckBox, selectable, isGroup, locked;
        private bool draggable = true, iconVisible = true, enabled = true;
        private Quaratia.Platform.ButtonState buttonState;
        private string iconName;
        private bool lastSpecialRow;
        private readonly global::Geometry.Size2D iconSize = new global::Geometry.Size2D(14, 14);

        public abstract Guid XLZw();

        public virtual rDe yLZt() { return parent; }
        public virtual void YLZd(rDe value) { parent = value; }
        public SZF.TZL nCS() { return tree; }
        public void tCu(SZF.TZL value) { tree = value; }

        public bool bLX2() { return expanded; }
        public void CLZi(bool value) { expanded = value; }
        public bool dCI() { return enabled; }
        public void JCy(bool value) { enabled = value; }
        public bool uDl() { return disposed; }
        public bool qCF() { return hasCheckBox; }
        public void eCs(bool value) { hasCheckBox = value; }
        public void YCO(bool value) { selectable = value; }
        public void OCo(bool value) { draggable = value; }
        public void rDP(bool value) { iconVisible = value; }
        public void ICc(bool value) { isGroup = value; }
        public void SDa(bool value) { locked = value; }
        // Set on the last of the special rows above the widgets (see kcJS.mcJZ); the tree draws a
        // separator under such a row (SZF.TZL.4).
        public bool YCM() { return lastSpecialRow; }
        public void aCq(bool value) { lastSpecialRow = value; }
        public int lCR() { return level; }
        public void qC6(int value) { level = value; }
        public void gLZf(bool value) { renaming = value; }
        public virtual bool tLZQ() { return renaming; }
        public global::Geometry.Size2D PCY() { return iconSize; }

        /// <summary>
        /// The row's own flag is honoured only when the tree shows icons.
        /// </summary>
        public bool OCU() { return nCS().tur() && iconVisible; }

        /// <summary>
        /// Only a row that is not locked may be renamed in place.
        /// </summary>
        public virtual bool VCh() { return !locked; }

        public Quaratia.Platform.ButtonState kCH() { return buttonState; }

        /// <summary>
        /// Rows that are not selectable ignore every state change, including deselection. The
        /// tree is told (its check event, SZF.TZL.xSO) only when the state really changes.
        /// </summary>
        public void YCT(Quaratia.Platform.ButtonState state)
        {
            if (selectable && buttonState != state)
            {
                buttonState = state;
                nCS().xSO(this);
            }
        }

        /// <summary>
        /// A row is current while the tree's selection holds its id.
        /// </summary>
        public bool Current { get { return nCS().wZG(XLZw()); } }

        /// <summary>Whether a row above this one is current (C's twin tQX.ElementBase.IsAncestorCurrent).</summary>
        public bool OCd() { rDe above = yLZt(); return above != null && (above.Current || above.OCd()); }

        public bool BCb() { return Quaratia.Platform.PlatformEnumExtensions.Selected(kCH()); }
        public void YCi(bool value) { YCT(value ? Quaratia.Platform.ButtonState.Selected : Quaratia.Platform.ButtonState.Unselected); }

        /// <summary>
        /// Without a tree there are no children, and an empty list is returned instead of failing.
        /// </summary>
        public IEnumerable<rDe> cC0()
        {
            if (nCS() == null)
                return new List<rDe>();
            return nCS().XSn(this);
        }

        public bool OCf() { return nCS() != null && nCS().LS0(this); }
        public bool QCn() { return nCS() != null && nCS().vSW(this); }

        // The row views ask these three where build C's twin view tQW.oQD (of MITEVEX.cDA) asks
        // its row IsDisposed, HasChildren and HasVisibleChildren; the row holds the same checks
        // as uDl, OCf and QCn (the tree's Collapse/Expand and first-child walk use those).
        public bool pRN() { return uDl(); }
        public bool zDC() { return OCf(); }
        public bool WLZB() { return QCn(); }
        public rDe UDX(int index) { return cC0().ElementAt(index); }
        public int YRr() { return cC0().Count(); }

        /// <summary>
        /// The siblings are the parent's children, or the tree's rows without a parent at the top.
        /// </summary>
        private List<rDe> Siblings()
        {
            if (yLZt() != null)
                return yLZt().cC0().ToList();
            return nCS().SSl().Where(row => row.yLZt() == null).ToList();
        }

        /// <summary>
        /// Position among the siblings, compared by reference; -1 when the row is not among them.
        /// </summary>
        public int FC8() { return Siblings().IndexOf(this); }

        /// <summary>
        /// The next sibling, or null past the last one.
        /// </summary>
        public rDe CC2()
        {
            List<rDe> siblings = Siblings();
            int index = siblings.IndexOf(this) + 1;
            return index > 0 && index < siblings.Count ? siblings[index] : null;
        }

        /// <summary>
        /// The previous sibling, or null before the first one or when the row is not found.
        /// </summary>
        public rDe wCz()
        {
            List<rDe> siblings = Siblings();
            int index = siblings.IndexOf(this) - 1;
            return index > -1 ? siblings[index] : null;
        }

        protected void yCa(bool value)
        {
            usesAttributedText = value;
            attributedText = null;
        }

        public c17M.P17A AttributedString
        {
            // In plain-text mode only the string is kept and any run styling in the value is lost.
            set
            {
                if (usesAttributedText)
                    attributedText = value;
                else
                    plainText = value.Text;
            }
        }

        public virtual string Text
        {
            get
            {
                if (usesAttributedText)
                    return attributedText == null ? null : attributedText.Text;
                return plainText;
            }
            set
            {
                if (usesAttributedText)
                {
                    if (attributedText == null)
                        attributedText = c17M.P17A.g17T(value, TreeStyles.TreeTextRunStyleExtensions.DefaultStyle);
                    else if (attributedText.Text != value)
                        attributedText.Text = value;
                }
                else
                    plainText = value;
            }
        }

        public virtual int Indent
        {
            get { return indent; }
            set { indent = value; }
        }

        public static J1aX.q1aW PDZ(object text, TreeTextRunStyle style)
        {
            return new Y1ko.g1kh((string)text, TreeStyles.TreeTextRunStyleExtensions.GetStyle(style));
        }

        public virtual KABK.fABu SLZ0() { return gUig.yUir.zUBD().NodeTextColor; }

        public virtual FontServices.FontSpec Font { get { return B12G.C123.v128().cUYj(); } }

        /// <summary>
        /// A new render string on every get; attributed text carries its own styling.
        /// </summary>
        public virtual T1Db.CompositeTextSpan RenderString
        {
            get
            {
                if (usesAttributedText && attributedText != null)
                    return new T1Db.CompositeTextSpan(attributedText, (VMcZ.XMcX)null);
                return new T1Db.CompositeTextSpan(plainText, Font, SLZ0(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxWordWrapping.Wrap, Quaratia.Platform.AxStringTrimming.None);
            }
        }

        public virtual string dLZ3() { return iconName; }
        public virtual void WLZG(string value) { iconName = value; }
        public virtual string xLZE() { return null; }
        public virtual string nLZv() { return Text; }

        /// <summary>
        /// The new text is applied only while a rename is in progress; the renaming flag is cleared
        /// in every case, so a stale commit cannot rename later.
        /// </summary>
        public virtual void CLZn(string text)
        {
            if (renaming)
                Text = text;
            gLZf(false);
        }

        public virtual void ELZm() { }
        public virtual bool FLZj(int index, bool visible) { return true; }
        public virtual void wLZo(int index, global::Geometry.Rect bounds) { }
        public virtual string KLZZ(int index) { return null; }
        public virtual bool ULZS() { return false; }
        public virtual void DLZu(xAkU.PAk1 graphics, global::Geometry.Rect bounds) { }
        public virtual void hLZh(xAkU.PAk1 graphics, int index, bool visible, int selectedIndex) { }
        public virtual bool XLZD() { return false; }

        /// <summary>
        /// Level times 18, plus 13 for nested rows or 3 at the top: level 2 gives 49, level 0 gives 3.
        /// </summary>
        public virtual int eLZa() { return level * 18 + (level > 0 ? 13 : 3); }
        public virtual int oLZl() { return 5; }
        public virtual int HLZK() { return 16; }
        public virtual double KLZ7() { return 26; }
        public virtual int GLZC() { return 0; }
        public virtual l7E.i7G BLZk() { return new MITEVEX.cDA(this); }

        /// <summary>
        /// Only marks the row disposed; no resources are released here.
        /// </summary>
        public virtual void Dispose() { disposed = true; }
    }
}
