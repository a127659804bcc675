/*
 * Holds the shared state of the panel's buttons, which is a hover flag and an enabled flag. It
 * folds them into a ButtonRenderState and maps that state to a toolbar background colour. The two
 * overrides set and clear the hover flag before handing off to the base class. Editor.dGtp can
 * disable every button whatever its own flag.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using l50;

namespace lBE
{
    /// <summary>
    /// Base class for the buttons and labels shown over a panel while its states are edited.
    /// </summary>
    public abstract class PanelButton : y0d.k03
    {
        private bool _mouseOver;
        private bool _enabled;

        protected CBv.JBh ParentPanel { get { return (CBv.JBh)this.nOFO(); } }
        protected DynamicPanel Panel { get { return this.ParentPanel.xOJe(); } }

        public PanelButton( CBv.JBh parentPanel ) : base( parentPanel )
        {
            Lraj.eraw.uYtZJ6();
            this._enabled = true;
        }

        protected bool IsMouseOver
        {
            get { return this._mouseOver; }
            set { this._mouseOver = value; }
        }

        public virtual bool IsEnabled
        {
            // Whenever Editor.dGtp returns true, the button reports disabled, even if its own flag
            // is set.
            get { return this._enabled && !Editor.dGtp(); }
            set { this._enabled = value; }
        }

        public override bool fF8Y()
        {
            this.IsMouseOver = true;
            return base.fF8Y();
        }

        public override bool qF8v()
        {
            this.IsMouseOver = false;
            return base.qF8v();
        }

        public ButtonRenderState RenderState()
        {
            // The flags combine, so a disabled button under the mouse carries both Disabled and
            // MouseOver.
            ButtonRenderState state = ButtonRenderState.Normal;
            if ( !this.IsEnabled ) state = state | ButtonRenderState.Disabled;
            if ( this.IsMouseOver ) state = state | ButtonRenderState.MouseOver;
            return state;
        }

        protected static XrKJ.WrKo GetBackgroundColorFromButtonState( ButtonRenderState state )
        {
            // Disabled is tested first, so a disabled button under the mouse still gets the
            // disabled colour.
            if ( i5Q.Disabled( state ) ) return hOX.TOf.eqMu( hOX.TOf.Uqam().ToolbarBackgroundColor );
            if ( i5Q.MouseOver( state ) ) return hOX.TOf.Uqam().PreviewToolbarBackgroundColor;
            return hOX.TOf.Uqam().ToolbarBackgroundColor;
        }
    }
}
