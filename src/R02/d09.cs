using System;

namespace R02
{
    /// <summary>
    /// A group box: one content control placed below an upper-cased caption with an underline
    /// (build A's hUl8.cUl4, build B's hC1.YCc). The content's margin leaves room for the caption,
    /// and the box asks for the content's requested size plus that margin.
    /// </summary>
    public class d09 : Tto.JnPProvider
    {
        private string text;

        private global::Quaratia.RectD? contentPadding;

        /// <summary>
        /// A margin for the content that wins over the caption-based one; null goes back to the
        /// caption rule. It takes effect when content is added.
        /// </summary>
        public void SssB(global::Quaratia.RectD? value)
        {
            contentPadding = value;
        }

        protected override void rCla(tvx.evs a)
        {
            // An explicit margin wins; otherwise the same rule as the Text setter applies: an empty
            // caption gets the UvS5 margin, a caption gets bvSc.
            GnV.JnP content = a.nvgd();
            content.Margin = contentPadding ?? (string.IsNullOrEmpty(Text) ? norratra.HtN.Current.UvS5() : norratra.HtN.Current.bvSc());
            content.ps8j(OnContentChanged);
            UpdateSize(content);
            base.rCla(a);
        }

        protected override void MClY(tvx.evs a)
        {
            // Detach from the removed control itself, so a replaced content no longer resizes this
            // box.
            a.nvgd().Es8L(OnContentChanged);
            base.MClY(a);
        }

        private void OnContentChanged(object sender, EventArgs e)
        {
            UpdateSize(Content);
        }

        private void UpdateSize(GnV.JnP content)
        {
            MinimumSize = content.MinimumSize + content.Margin;
        }

        public override string Text
        {
            get
            {
                return text;
            }
            set
            {
                // The caption is kept upper-cased; null stays null.
                text = value?.ToUpper();
                if (Content != null)
                {
                    Content.Margin = string.IsNullOrEmpty(text) ? norratra.HtN.Current.UvS5() : norratra.HtN.Current.bvSc();
                }
                Invalidate(false, false);
            }
        }

        public override void OnPaint(rvy.pvb a)
        {
            norratra.HtN.Current.DrawSectionHeader(a.uvkq(), ClientRectangle, Text, Font, norratra.HtN.Current.cvSS().Left + norratra.HtN.Current.bvSc().Left, false);
            base.OnPaint(a);
        }
    }
}
