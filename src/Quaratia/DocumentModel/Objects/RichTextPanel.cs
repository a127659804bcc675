/*
 * Keeps the attributed string for a rich-text parent object, caches the formatted text built from
 * it, and uses that to lay out, measure and draw the text. Styling flows through SetFont: it
 * stores and trims the string, and when applying it also clears the caches, reconciles inline
 * links with the parent, merges the style into the parent and refreshes link bounds. While the
 * panel is being edited, reads go to the editor instead of the stored string. When the parent is
 * overridden, the formatted text and the styled string are rebuilt on every read rather than
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.Platform;
using RectangleD = global::gxqi.Qxqy;
using ContentPoint = global::Geometry.Vector2D;
using ContentSize = global::Quaratia.SizeD;

namespace Quaratia.DocumentModel.Objects
{
    [System.Diagnostics.DebuggerDisplay("{Text.First(30)} -- {nameof(Rect)}")]
    public class RichTextPanel : TextPanel
    {
        /// <summary>
        /// Lazily filled by CachedGraphics and cleared by InvalidateCache, together with
        /// EditedAttrString and OverflowMemo.
        /// </summary>
        public YwE.hwh Graphics;
        Y2a.I2u _attrString;
        /// <summary>
        /// Backs DontApplyStyleHack: when true and the parent is overridden, AttributedString
        /// returns AttrString without running StyleLinks on it.
        /// </summary>
        bool _dontApplyStyleHack;
        /// <summary>
        /// Link-styled result built from AttrString, cached by the AttributedString getter until
        /// InvalidateCache sets it back to null.
        /// </summary>
        public Y2a.I2u EditedAttrString;
        /// <summary>
        /// True while SetFont applies a string; ApplyInlineLinkStyle does nothing and RefreshFont
        /// returns early while it is set.
        /// </summary>
        internal bool ApplyingFont;
        public bool SuppressLinkSync;
        /// <summary>
        /// Captured on the first DrawText call while LockLocation is on, reused by LockedTextRect
        /// afterwards, and reset to null once the lock is off so the next lock captures afresh.
        /// </summary>
        SxqS.SxqM LockedOrigin;
        double LockedXJiggle;
        double LockedYJiggle;
        /// <summary>
        /// Undefined means not yet computed; GetOverflow fills it and InvalidateCache resets it.
        /// </summary>
        ContentSize OverflowMemo;

        /// <summary>
        /// SetFont runs without apply here, so the string is only stored and trimmed. A null
        /// argument is replaced by one built from empty text, and text under a TreeNodeObject is
        /// single-line.
        /// </summary>
        internal RichTextPanel(RichTextObject Parent, Y2a.I2u attrString = null) : base(Parent)
        {
            OverflowMemo = ContentSize.Undefined;
            SetFont(attrString ?? Y2a.I2u.gv4y(""));
            Multiline = !(RichTextParent.R0Tc() is TreeNodeObject);
        }

        /// <summary>
        /// Returns are refused inside a Table or a MenuObject; any other parent falls back to the
        /// base rule.
        /// </summary>
        public override bool AcceptsReturn
        {
            get
            {
                if (RichTextParent.R0Tc() is Table)
                    return false;
                if (RichTextParent.R0Tc() is MenuObject)
                    return false;
                return base.AcceptsReturn;
            }
        }

        /// <summary>
        /// Override wins over editing: an overridden parent is never treated as being edited, even
        /// when EditGraphics exists.
        /// </summary>
        internal override bool IsBeingEdited { get { return EditGraphics != null && !Overridden; } }

        public bool Overridden { get { return RichTextParent.Overridden; } }

        internal void InvalidateCache()
        {
            EditedAttrString = null;
            Graphics = null;
            OverflowMemo = ContentSize.Undefined;
        }

        /// <summary>
        /// Priority is editor graphics, then a fresh uncached object when overridden, then the
        /// cached Graphics, built on first read.
        /// </summary>
        private YwE.hwh CachedGraphics
        {
            get
            {
                if (IsBeingEdited)
                    return EditGraphics;
                if (Overridden)
                    return CreateFormattedText(AttributedString, LetterCase, null);

                return Graphics ?? (Graphics = CreateFormattedText(AttributedString, LetterCase, null));
            }
        }

        private LetterCasing LetterCase
        {
            get { return RichTextParent?.r00O()?.LetterCase ?? default(LetterCasing); }
        }

        public Y2a.I2u BaseAttrString { get { return AttrString; } }
        public Y2a.I2u AttrString
        {
            get { return _attrString; }
            set { _attrString = value; }
        }

        /// <summary>
        /// With apply false, or when the parent is overridden, only the stored string changes;
        /// caches, links and parent style are left untouched. Links are synced without refreshing
        /// bounds, because the bounds are refreshed last, after the style has been merged.
        /// </summary>
        internal void SetFont(Y2a.I2u attrString, bool apply = false)
        {
            AttrString = attrString;
            AttrString.TrimTrailingWhiteSpace();

            if (!apply)
                return;

            if (Overridden)
                return;

            InvalidateCache();

            using (Disposables.DisposableAction.Guard(SetApplyingFont, ApplyingFont))
            {
                SyncInlineLinks(false);
                SyncStyleToAttrString();
                RefreshAttrStringLinkBounds();
            }

            NeedsRepaint();
            RichTextParent.k0hw(false, null);
        }

        internal bool DontApplyStyleHack
        {
            get { return _dontApplyStyleHack; }
            set { _dontApplyStyleHack = value; }
        }

        /// <summary>
        /// The setter routes through SetFont with apply set, so assigning here clears caches and
        /// resyncs links and style.
        /// </summary>
        public Y2a.I2u AttributedString
        {
            get
            {
                if (IsBeingEdited)
                    return RtfEditor.AttributedString;
                if (Overridden)
                    return DontApplyStyleHack ? AttrString : StyleLinks(AttrString);

                return EditedAttrString ?? (EditedAttrString = StyleLinks(AttrString.Ov43()));
            }
            set { SetFont(value.Ov43(), true); }
        }

        public bool IsEmpty { get { return IsBeingEdited ? RtfEditor.AttributedString.IsEmpty() : BaseAttrString.IsEmpty(); } }

        /// <summary>
        /// Mutates the given string and returns the same instance, so in the overridden path
        /// AttrString itself is styled in place.
        /// </summary>
        Y2a.I2u StyleLinks(Y2a.I2u a)
        {
            a.fv4M(Chain);
            foreach (var link in a.lv4F())
                ApplyInlineLinkStyle(link);
            return a;
        }

        public void ApplyInlineLinkStyle(D2x.C2s link)
        {
            if (ApplyingFont)
                return;

            link.uCQU(((InlineLink)link.NvuA()).r00O());
        }

        private Dictionary<VNQ.sNA, List<RectangleD>> LinkBounds { get { return CachedGraphics.Vs6r(Size.Width); } }

        public string Text
        {
            get { return IsBeingEdited ? RtfEditor.Text : AttributedString.Text; }
            // Rebuilds the string from the new text, passing a value taken from the current
            // AttributedString, then applies it through SetFont.
            set { SetFont(Y2a.I2u.gv4y(value, AttributedString.eCYb()), true); }
        }

        public void RegenerateText()
        {
            // Goes through the Text setter, so the new text is fully applied.
            Text = IndentedGuid.GetNewGuid(Text);
        }

        /// <summary>
        /// With fromLink false, the base string's style is merged into the parent and pushed to
        /// each inline link, and the method returns there. With fromLink true, the styled
        /// AttributedString is merged and then stored through SetFont without applying.
        /// </summary>
        internal void SyncStyleToAttrString(bool fromLink = false)
        {
            if (IsBeingEdited)
                return;

            var attrString = fromLink ? AttributedString : BaseAttrString;

            using (RichTextParent.WithoutOverrideFormatting())
            {
                RichTextParent.MergeProps(new AttributedStringStyle(attrString, ResourceStrings.Get(337526)).WithParent(Chain).Props.ToList(), false);
                if (!fromLink)
                {
                    foreach (var link in InlineLinks)
                        link.SyncLinkStyleToAttrString(attrString);
                    return;
                }
                SetFont(attrString);
            }
        }

        /// <summary>
        /// Skipped while editing or mid-apply so it cannot reenter SetFont's sync steps.
        /// </summary>
        internal void RefreshFont()
        {
            if (IsBeingEdited || ApplyingFont)
                return;
            InvalidateCache();
            NeedsRepaint();
            SyncInlineLinks();
        }

        public double fullWidth { get { return CachedGraphics.Vs6X(true).Width; } }

        public void NeedsRepaint(bool notifyParent = false)
        {
            RichTextParent.InvalidateArea();
            if (notifyParent && RichTextParent.ForceUpdate)
                RichTextParent.k0hw(false, null);
        }

        /// <summary>
        /// Auto-fit width takes the measured size; editing keeps the width and takes the editor's
        /// height; an empty panel keeps the width with height 16; otherwise the text is measured at
        /// the current width.
        /// </summary>
        internal void Layout(ContentSize s)
        {
            if (RichTextParent.AutoFitWidth)
                s = CachedGraphics.Vs6X(!IsBeingEdited);
            else if (IsBeingEdited)
                s = (ContentSize)(s.Width, RtfEditor.NC1z());
            else if (IsEmpty)
                s = (ContentSize)(s.Width, 16d);
            else
                s = CachedGraphics.ECSA(s.Width, true).Size;

            // Rounds away from zero, so 12.5 becomes 13. SetRect and the link sync run only when
            // the rounded size differs.
            s = s.Round(0, MidpointRounding.AwayFromZero);
            if (Rect.Size != s)
            {
                SetRect(Rect.mWMo(s));
                SyncInlineLinks();
            }
        }

        internal void Layout(ContentPoint Location)
        {
            // Rounds to even here, so 12.5 becomes 12 and 13.5 becomes 14, unlike the size
            // overload.
            Location = Location.Round(0, MidpointRounding.ToEven);
            if (Rect.Location != Location)
            {
                SetRect(Rect.FWM7(Location));
                SyncInlineLinks();
            }
        }

        /// <summary>
        /// Each link run's bounds are looked up in LinkBounds, measured at the current width, under
        /// the key from run.avqw(0) and passed to its InlineLink with the rotation.
        /// </summary>
        void RefreshAttrStringLinkBounds()
        {
            if (!BaseAttrString.TvqL())
                return;
            var linkRuns = AttributedString.iv42();
            var myLinkBounds = LinkBounds;
            foreach (var run in linkRuns)
                ((InlineLink)run.Hyperlink.NvuA()).UpdateStructuredLocation(myLinkBounds[run.avqw(0)], Rotation);
        }

        public IEnumerable<InlineLink> InlineLinks { get { return RichTextParent.InlineLinks; } }

        /// <summary>
        /// Reconciles the parent's links with those in AttrString: parent links absent from the
        /// string are removed and string links absent from the parent are added. The first set is
        /// copied to a list so removal does not change the sequence being enumerated.
        /// </summary>
        public void SyncInlineLinks(bool alsoRefreshLinkBounds = true)
        {
            if (IsBeingEdited || SuppressLinkSync)
                return;

            var attrLinks = AttrString.Links.OfType<InlineLink>().ToList();
            foreach (var link in InlineLinks.Except(attrLinks).ToList())
                RichTextParent.RemoveInlineLink(link);
            foreach (var link in attrLinks.Except(InlineLinks))
                RichTextParent.AddInlineLink(link);

            if (alsoRefreshLinkBounds)
                RefreshAttrStringLinkBounds();
        }

        public override RectangleD ContentRect()
        {
            return new RectangleD(TextLocation(Rect, Size), Size);
        }

        public double Rotation { get { return RichTextParent.Rotation; } }

        public bool LockLocation
        {
            get
            {
                var sw = RichTextParent;

                if (sw == null)
                    return false;

                return sw.LockTextLocation;
            }
        }

        /// <summary>
        /// An auto-fit, near-aligned VectorShape is measured at width 10000 so its lines do not
        /// wrap; otherwise the panel's width is used.
        /// </summary>
        public RectangleD MeasureTextRect(string label, Y2a.I2u attrStr = null)
        {
            if (attrStr == null)
                attrStr = Y2a.I2u.gv4y(label, AttributedString.eCYb());

            var shape = RichTextParent as VectorShape;
            double width = shape != null && shape.AutoFitWidth && HorizontalAlignment == AxStringAlignment.Near ? 10000d : Size.Width;

            var s = CreateFormattedText(attrStr, LetterCase, null).ECSA(width, true).Size;

            return new RectangleD(TextLocation(Rect, s), s);
        }

        public void DrawText(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context)
        {
            // ignore when editing as we'll paint the editing object
            if (IsBeingEdited)
                return;

            // The locked origin is captured once, by mapping the panel's center into the sizing
            // rect; later draws reuse it through LockedTextRect.
            if (LockLocation)
            {
                if (RichTextParent != null && LockedOrigin == null)
                {
                    var sizingRect = RichTextParent.SizingRect;
                    var mapPoint = exQj.dxQC.Jmrh(sizingRect, Rect.Center / sizingRect.Size);
                    var offset = mapPoint - new ContentPoint(Rect.Width / 2d, Rect.Height / 2d);
                    LockedOrigin = new SxqS.SxqM(new RectangleD(offset, Rect.Width, Rect.Height), sizingRect.Rotation);
                    LockedXJiggle = -sizingRect.kChT();
                    LockedYJiggle = sizingRect.aChq();
                }
            }
            else
                LockedOrigin = null;

            var overrides = context.GetOverrides(RichTextParent.EmsJ());

            Y2a.I2u attrString;
            if (overrides.Text == null)
                attrString = AttributedString;
            else
                attrString = Y2a.I2u.gv4y(overrides.Text, AttributedString.eCYb());

            if (attrString.IsEmpty())
                return;

            // Override text is measured fresh; otherwise a locked, captured origin takes
            // precedence over the normal content rect.
            RectangleD textRect;
            if (overrides.Text != null)
                textRect = MeasureTextRect(overrides.Text, attrString);
            else if (LockLocation && RichTextParent != null && LockedOrigin != null)
                textRect = LockedTextRect();
            else
                textRect = ContentRect();

            var center = RichTextParent.Rect.Normalized().Center;
            if (RichTextParent.AutoFitWidth && HorizontalAlignment.Near())
                textRect.Width = 10000d;

            var g = context.z0uW();
            var rotation = Rotation;
            using (exQj.dxQC.km68(g, center, Opacity, rotation))
            using (exQj.dxQC.km68(g, -center, double.NaN, double.NaN))
            {
                var textShadow = RenderSettings.Information.TextShadowFollowsRotation() ? TextShadow.Rotate(-rotation) : TextShadow;

                if (textShadow.On)
                    g.HCxV(textShadow.OffsetX, textShadow.OffsetY, textShadow.BlurRadius, textShadow.Color, true);

                var d2dGraphics = g as Direct2DGraphics;

                YwE.hwh gobj;
                // The cached object is reused unless the Direct2D style needs its own layout or
                // override text is drawn, in which case a new one is built for this graphics
                // context.
                if ((d2dGraphics == null || !TextRendering.NeedsOwnLayout(d2dGraphics.Style)) && overrides.Text == null)
                    gobj = CachedGraphics;
                else
                    gobj = CreateFormattedText(attrString, LetterCase, g);

                if (context.IsExporting())
                    ((ITextExportTarget)g.GetExportTarget()).ExportText(gobj, textRect);
                else
                    gobj.TCSv(g, textRect, AxStringAlignment.Near, false, AxStringTrimming.Word);
            }
        }

        /// <summary>
        /// Memoised until InvalidateCache. The measured size minus the rect size is stored as-is
        /// when the height difference is positive, else Zero: measured height 120 against 100 gives
        /// 20, while 90 gives Zero. The width difference is kept even when negative.
        /// </summary>
        internal ContentSize GetOverflow(Ix7j.jx7C g)
        {
            if (!OverflowMemo.IsUndefined)
                return OverflowMemo;

            var overflow = CreateFormattedText(AttributedString, LetterCase, g).ECSA(Size.Width, true).Size - Rect.Size;
            OverflowMemo = overflow.Height <= 0d ? ContentSize.Zero : overflow;
            return OverflowMemo;
        }

        /// <summary>
        /// Maps both locked corners about the current sizing rect's center with the captured
        /// offsets, then makes the result relative to the sizing rect's location.
        /// </summary>
        private RectangleD LockedTextRect()
        {
            var sizingRect = RichTextParent.SizingRect;
            var topLeft = exQj.dxQC.umr9(LockedOrigin.wChI(), sizingRect.Center, LockedXJiggle, LockedYJiggle);
            var bottomRight = exQj.dxQC.umr9(LockedOrigin.QChL(), sizingRect.Center, LockedXJiggle, LockedYJiggle);
            return new RectangleD(topLeft - sizingRect.Location, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
        }

        private void SetApplyingFont(bool value)
        {
            ApplyingFont = value;
        }
    }
}
