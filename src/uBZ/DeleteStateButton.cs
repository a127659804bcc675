/*
 * Draws the delete icon through Iqax, centered in the bounds and shifted by (0, -2). A click calls
 * Editor.DGv1(false, false) and then the parent's fOJO. The button is enabled only while the
 * shared checks pass, the parent's hOJc() is true and the panel from Editor.yGtZ() has more than
 * one state.
 */
using Quaratia.Platform;
using l50;

namespace uBZ
{
    public class DeleteStateButton : lBE.PanelButton
    {
        public static readonly xrnm.wrnp IconSize = t7O.c77.delete.Size;
        protected override ScalingMode qFj3() => ScalingMode.FixedSize | ScalingMode.FixedLowerRight;

        public DeleteStateButton( CBv.JBh parentPanel ) : base( parentPanel ) { Lraj.eraw.uYtZJ6(); }

        public override bool IsEnabled
        {
            // The state count test keeps the button disabled when one state remains;
            // NumberOfPanelStates of 1 gives false.
            get { return base.IsEnabled && this.ParentPanel.hOJc() && Editor.yGtZ().NumberOfPanelStates > 1; }
        }

        public override void Render( lrbk.FrbA graphics )
        {
            var bounds = this.oOSw( graphics );
            var renderState = this.RenderState();

            using( Editor.eGVt( graphics, false ) )
            {
                hOX.TOf.Current.Iqax( graphics, lrVk.hrVA.Center( IconSize, bounds ) - new irxv.srxh( 0, 2 ), i5Q.MouseOver( renderState ), irxv.srxh.BcjK, i5Q.Disabled( renderState ), true );
            }
        }

        public override bool qFjv( irxv.srxh mouse_location )
        {
            // Disabled clicks fall back to the base handling instead of returning a fixed value.
            if ( !this.IsEnabled ) return base.qFjv( mouse_location );
            
            Editor.DGv1( false, false );
            this.ParentPanel.fOJO();
            return true;
        }
    }
}
