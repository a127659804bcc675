/*
 * Wraps one command in a toolbar button item. The constructor creates the button and keeps the
 * item's active state in step with the command. A valid left click sets the command's Info value.
 * A compact item (Jdh) draws its highlight through the handler attached to KeyPress and shows its
 * text only when labels are on. A normal item fills its highlight in OnPaint. GetExtraControls
 * yields a plain, non-compact copy that has no tooltip.
 */
using Ix7j;
using norratra;
using rvy;
using C20;
using System;
using System.Collections.Generic;
using Wgh;
using YgM;

namespace uAE
{
    public partial class NAh : HAk.ToolbarItem
    {
        public readonly jxTc.fxTB Odt;

        private global::Quaratia.SizeD sdy;

        [System.Runtime.CompilerServices.SpecialName]
        private global::Quaratia.SizeD Y8U()
        {
            return sdy;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void Q8Y(global::Quaratia.SizeD a)
        {
            sdy = a;
        }

        private string GdT;

        [System.Runtime.CompilerServices.SpecialName]
        public string C8r()
        {
            return GdT;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void g8p(string a)
        {
            GdT = a;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public nxAg.NxAU z8A()
        {
            return norratra.HtN.avcn().CvQn(C8r());
        }

        protected readonly bool Jdh;
        public readonly Eff.wfO NdM;

        /// <summary>
        /// b marks a compact button, whose highlight s8S paints at size e (PvUJ when null) with
        /// corner radius f; c and d are the item's label flag and persistVisibility.
        /// </summary>
        public NAh(jxTc.fxTB a, bool b, bool c, bool d, global::Quaratia.SizeD? e, double f)
            : base(a.Name, a.qWdg(), c, d)
        {
            Odt = a;
            Jdh = b;
            // The highlight size falls back to PvUJ, the same size the button image is set to
            // below.
            Q8Y(e ?? norratra.HtN.PvUJ);
            CornerRadius = f;
            // Tooltips are on for the main item; the copies made in GetExtraControls turn them
            // off.
            b8z(true);
            NdM = HAk.ToolbarItem.CreateButton(a);
            HAk.ToolbarItem.EnsureImageSize(NdM, norratra.HtN.PvUJ);
            NdM.osDP(new EventHandler<a2t>(cC2g));
            KeyPress += new EventHandler<pvb>(s8S);
            Odt.oWdD(new EventHandler(s8n));
            SetActive(Odt.gWdE());
            Content = NdM;
        }

        private void s8S(object a, pvb b)
        {
            if (this.Jdh) {
                // The highlight is centered in a box as wide as the item and as tall as the image
                // plus esGv(). With a client width of 40 and a height of 24 the center is (20,
                // 12), and a highlight of size e is placed around that point.
                var logicalSize = NdM.Image.Size + NdM.esGv();
                var overallBounds = new gxqi.Qxqy(global::Geometry.Vector2D.Zero, (ClientRectangle.Width, logicalSize.Height));
                var rect = Y8U().CenteredAt(overallBounds.Center);
                norratra.HtN.qveI(b.uvkq(), rect, NdM.RsoB(), NdM.IsEffectivelyActive(),
                    GetIsActive(), true, CornerVisibility, CornerRadius, z8A());
            }
        }

        public override string ToolTip
        {
            get
            {
                // With the flag off, the tooltip is the empty string.
                if (!y8L()) return "";
                return HAk.ToolbarItem.GetToolTip(Odt);
            }
        }

        private bool Pd0;

        [System.Runtime.CompilerServices.SpecialName]
        public bool y8L()
        {
            return Pd0;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void b8z(bool a)
        {
            Pd0 = a;
        }

        protected virtual void cC2g(object a, a2t b)
        {
            // Each guard returns early: the value is set only on a left click, for a command that
            // has Info, while the item is effectively active.
            if (!G2e.a2K.Left(b.lvgI())) { return; }
            if (Odt.Info == null) { return; }
            if (!IsEffectivelyActive()) { return; }
            Odt.Info.Value = true;
        }

        private void s8n(object a, EventArgs b)
        {
            SetActive(Odt.gWdE());
        }

        /// <summary>
        /// Default hooks: this returns false, and the two methods below do nothing unless a
        /// subclass overrides them.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public virtual bool NC2r()
        {
            return false;
        }

        public virtual void lC2v()
        {
        }

        public virtual void GC2A()
        {
        }

        public override IEnumerable<NAh> GetExtraControls()
        {
            NAh obj;
            // The copy is non-compact and unlabeled, does not persist its visibility, and uses the
            // default size with a radius of 4.
            obj = new NAh(Odt, false, false, false, null, 4d);
            obj.Content.ToolTip = "";
            // Copies this button's state from VsE0 through KsEv, so the copy matches it.
            obj.NdM.KsEv(NdM.VsE0());
            obj.b8z(false);
            HAk.ToolbarItem.ApplyShortcut(obj, Odt);
            yield return obj;
        }

        public sealed override void UpdateAppearance()
        {
            // When the compact flag (b) is false, the text is always shown; when it is true,
            // the text is shown only if both conditions hold, otherwise it is blanked.
            NdM.Text = ((GetShowLabel() && pdN.Yd3.iBO) || !this.Jdh ? DisplayName : "");
        }

        public override void OnCommandAttached(jxTc.fxTB a)
        {
            // True only for the very same command instance, not for an equal one.
            NdM.KsEv(ReferenceEquals(a, Odt));
        }

        protected override void mC2Q(EventArgs a)
        {
            base.mC2Q(a);
            // With the compact flag (b) set, no repaint is requested here, since s8S paints
            // the highlight instead.
            if (this.Jdh) { return; }
            Invalidate();
        }

        public override void OnPaint(pvb a)
        {
            if (!this.Jdh && IsEffectivelyActive())
            {
                if (RsoB())
                {
                    // The fill is inset by one unit on each side: a 30 by 24 item gets a 28 by 22
                    // rectangle at (1, 1).
                    a.uvkq().tCym(norratra.HtN.avcn().HighlightColor.Pm7S(), new gxqi.Qxqy((1d, 1d), Size - (2d, 2d)));
                }
            }
            // Runs after the fill, so the base paint lands on top of the highlight.
            base.OnPaint(a);
        }
    }
}
