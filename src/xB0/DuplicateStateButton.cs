/*
 * Draws a centred icon for the button and, when clicked while enabled, duplicates the panel's
 * current state. The result goes to Editor.SGpA, and then the diagram for the copied state's
 * number is updated. Enablement also requires the parent's hOJc check.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using l50;

namespace xB0
{
    public class DuplicateStateButton : lBE.PanelButton
    {
        public static readonly xrnm.wrnp IconSize = hOX.TOf.eJ4pWRpCR;
        protected override ScalingMode qFj3() => ScalingMode.FixedSize | ScalingMode.FixedLowerRight;

        public DuplicateStateButton( CBv.JBh parentPanel ) : base( parentPanel ) { Lraj.eraw.uYtZJ6(); }

        public override bool IsEnabled
        {
            // Only the getter is overridden, so the inherited setter still stores the button's own
            // flag.
            get { return base.IsEnabled && this.ParentPanel.hOJc(); }
        }

        public override void Render( lrbk.FrbA graphics )
        {
            var bounds = this.oOSw( graphics );
            var renderState = this.RenderState();

            using( Editor.eGVt( graphics, false ) )
            {
                hOX.TOf.Current.Gqas( graphics, lrVk.hrVA.Center( IconSize, bounds ), i5Q.MouseOver( renderState ), irxv.srxh.BcjK, i5Q.Disabled( renderState ), true );
            }
        }

        public override bool qFjv( irxv.srxh mouse_location )
        {
            // When disabled, the click falls through to the base handling and is not consumed.
            if ( !this.IsEnabled ) return base.qFjv( mouse_location );

            int numberStateBeingCopied;
            // DuplicateState also reports, through the out parameter, the number of the state that
            // was copied. That number picks the diagram refreshed below.
            var result = DynamicPanelStatesEdit.DuplicateState( this.Panel.CurrentPanelState, out numberStateBeingCopied );
            Editor.SGpA( result, true );
            this.Panel.GetPanelDiagram( numberStateBeingCopied ).Update( lj5.pjF.Normal( Editor.UGNy(), true, false, false, true ) );
            return true;
        }
    }
}
