/*
 * Records a page style sheet change so it can be applied and undone. The constructor snapshots a
 * copy of the current style, a new style built from props, and a style built from
 * page.nyOu().GetProps for VOPp.oOP2.HO5Y(props). Commit writes the new style into the sheet entry
 * and refreshes, while vLCy writes the old style back and restores the page values. Both raise the
 * PageStyleSheet YAOz event.
 */
using System;
using System.Collections.Generic;

namespace PageStyleSheetEdits
{
    public class PageStyleSheetEdit : R1w1.D1wy
    {
        private readonly OOzw.gOzE style;

        private readonly OOzw.gOzE oldStyle;

        private readonly OOzw.gOzE oldPageStyle;

        private readonly OOzw.gOzE newStyle;

        private readonly oyUQ.gyUo page;

        /// <summary>
        /// Looks the style up by Id in its sheet on every call, so Commit and undo act on whatever
        /// entry the sheet holds at that moment, not on the captured instance.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private OOzw.gOzE CurrentStyle()
        {
            return style.StyleSheet.pAO8(style.Id);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private OOzw.gOzE OldStyle()
        {
            return oldStyle;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private OOzw.gOzE OldPageStyle()
        {
            return oldPageStyle;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private OOzw.gOzE NewStyle()
        {
            return newStyle;
        }

        private oyUQ.gyUo Page
        {
            get
            {
                return page;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool DL5B()
        {
            return true;
        }

        public PageStyleSheetEdit(OOzw.gOzE style, IEnumerable<tA1v.lA1f> props, oyUQ.gyUo page) : base(true)
        {
            this.style = style;
            oldStyle = (OOzw.gOzE)CurrentStyle().Copy();
            newStyle = OOzw.gOzE.Create(props, lLQ0.ELQe.ULf1(367448), null);
            oldPageStyle = OOzw.gOzE.Create(page.nyOu().GetProps(VOPp.oOP2.HO5Y(props)), lLQ0.ELQe.ULf1(367448), null);
            this.page = page;
        }

        public override void Commit()
        {
            CurrentStyle().GO4w(NewStyle(), false, false);
            Page.nyOu().RefreshAll();
            Page.rFrX().PageStyleSheet.YAOz(EventArgs.Empty);
            base.Commit();
        }

        public override void vLCy()
        {
            // Undo also rewrites the page values through dyOr, a step Commit has no counterpart
            // for; Commit calls RefreshAll instead.
            CurrentStyle().GO4w(OldStyle(), false, false);
            Page.dyOr(eVaz.mVap.lVD1(OldPageStyle().Props), false);
            Page.rFrX().PageStyleSheet.YAOz(EventArgs.Empty);
            base.vLCy();
        }
    }
}
