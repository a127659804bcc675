/*
 * Common base for the panel-state toolbar buttons, a ModeHotZone whose Mode is a BKC. It records
 * hover through jCSB and OCST and combines it with DCSr() into a ButtonRenderState. That state
 * then picks a background color. Subclasses override DCSr() to add conditions. Both the Render and
 * xCUT code read it, so the disabled look follows the same test the actions use.
 */
using G2e;
using norratra;
using KKj;
using nxAg;

namespace Quaratia.MDGraph.Renderers.ToolbarButtons
{
    public abstract class ToolbarButton : ISP.ModeHotZone
    {
        private bool isHovered = false;

        /// <summary>
        /// Casts Mode to BKC on every call.
        /// </summary>
        protected BKC GetOwner() => (BKC)Mode;

        protected Quaratia.DocumentModel.Objects.DynamicPanel GetDynamicPanel() => GetOwner().Qy1t();

        public ToolbarButton(BKC owner)
            : base(owner)
        { }

        protected bool IsHovered() => isHovered;

        protected void SetHovered(bool value) => isHovered = value;

        /// <summary>
        /// True only when the owner's My1M() holds and Editor.OMzl() is false.
        /// </summary>
        public virtual bool DCSr() => GetOwner().My1M() && !Editor.OMzl();

        public override bool jCSB()
        {
            // The flag is set before the base call so it is already true if the base code reads
            // the render state.
            SetHovered(true);
            return base.jCSB();
        }

        public override bool OCST()
        {
            SetHovered(false);
            return base.OCST();
        }

        public Quaratia.Platform.ButtonRenderState GetRenderState()
        {
            // Flags combine, so a disabled button under the mouse is Disabled | MouseOver.
            var state = Quaratia.Platform.ButtonRenderState.Normal;
            if (!DCSr())
            {
                state |= Quaratia.Platform.ButtonRenderState.Disabled;
            }
            if (IsHovered())
            {
                state |= Quaratia.Platform.ButtonRenderState.MouseOver;
            }
            return state;
        }

        protected static NxAU GetBackgroundColor(Quaratia.Platform.ButtonRenderState state)
        {
            // Disabled is checked first, so a hovered disabled button still gets the dimmed
            // toolbar color rather than the hover color.
            if (a2K.Disabled(state))
            {
                return HtN.rveZ(HtN.avcn().ToolbarBackgroundColor);
            }
            else if (a2K.MouseOver(state))
            {
                return HtN.avcn().ICeq();
            }
            else
            {
                return HtN.avcn().ToolbarBackgroundColor;
            }
        }
    }
}
