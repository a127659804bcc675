using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using G2e;

namespace norratra
{
    public abstract partial class HtN
    {
        /// <summary>
        /// Draws a link button's text, with an underline chosen by the context and the underline
        /// mode; each special context returns early (build B's twin is hOX.TOf.mqMw).
        /// </summary>
        public void yvcw(Ix7j.jx7C graphics, ButtonRenderState state, string text, pxAF.gxAJ font, gxqi.Qxqy bounds, ControlContext context, LinkUnderlineMode underline, AxStringAlignment verticalAlignment)
        {
            var format = new bxAt.VxAv(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
            {
                VerticalAlignment = verticalAlignment
            };
            if (context != ControlContext.AdaptiveRemove)
            {
                if (context == ControlContext.WelcomeScreen)
                {
                    // The suffix the welcome-screen buttons of HtN.5 get as well (one id in build B for both).
                    graphics.fCxL(text + wxDc.FxDB.bJku(392500), font.Pm5K(), LinkFill(state, avcn().tvGS(), avcn().LinkMouseoverColor, avcn().DisabledTextColor), bounds, format);
                    return;
                }
                if (context == ControlContext.PanelExt)
                {
                    graphics.fCxL(text, font, LinkFill(state, avcn().tvGS(), avcn().LinkMouseoverColor, avcn().MediumTextColor), bounds, format);
                    return;
                }
                if (context == ControlContext.WelcomeScreenWarning)
                {
                    graphics.fCxL(text, font.vm5G(), state.Qvik(avcn().WarningColor, avcn().WarningColor, avcn().DisabledTextColor), bounds, format);
                    return;
                }
            }
            else
            {
                // AdaptiveRemove ignores the underline mode: it underlines only while hovered and
                // enabled, always in the medium text colour.
                graphics.fCxL(text, !a2K.Disabled(state) && a2K.MouseOver(state) ? font.vm5G() : font, avcn().MediumTextColor.Pm7S(), bounds, format);
                return;
            }
            // No underline when the mode is Never, or when it is Mouseover and the link is disabled
            // or not hovered.
            bool plain = underline == LinkUnderlineMode.Mouseover && (a2K.Disabled(state) || !a2K.MouseOver(state)) || underline == LinkUnderlineMode.Never;
            graphics.fCxL(text, plain ? font : font.vm5G(), LinkFill(state, avcn().tvGS(), avcn().LinkMouseoverColor, avcn().MediumTextColor), bounds, format);
        }

        /// <summary>
        /// Like a2K.Qvik, except that focus also picks the hover colour; disabled still wins.
        /// </summary>
        private static yxAb.GxAR LinkFill(ButtonRenderState state, nxAg.NxAU normal, nxAg.NxAU hover, nxAg.NxAU disabled)
        {
            if (a2K.Disabled(state))
            {
                return disabled.Pm7S();
            }
            bool focused = (state & ButtonRenderState.Focused) == ButtonRenderState.Focused;
            return (a2K.MouseOver(state) || focused ? hover : normal).Pm7S();
        }
    }
}
