/*
 * Draws the exit_all_states icon centered on a rounded background whose color follows the enabled
 * and hover flags. On click it calls Editor.EGXU with true. UpdatePosition must be called to place
 * the button: it takes the bounds from Editor.KGCZ(), moves their OFWM point by Offset and uses
 * hOX.TOf.GqDN as the size.
 */
using Quaratia.Platform;

namespace kBP
{
    public class ExitAllStatesButton : lBE.PanelButton
    {
        private const int _padding = 17;

        protected override ScalingMode qFj3() => ScalingMode.FixedSize | ScalingMode.FixedOverallPosition;

        public ExitAllStatesButton( CBv.JBh parentPanel ) : base( parentPanel ) { Lraj.eraw.uYtZJ6(); }

        public override void Render( lrbk.FrbA graphics )
        {
            var bounds = this.oOSw( graphics );
            var renderState = this.RenderState();
            using ( Editor.eGVt( graphics, false ) )
            {
                var outer = ShapeGeometry.ShapePath.Rectangle( bounds, 4.0, null, BoxModel.BorderBox, Position.All );
                graphics.kFQ9( GetBackgroundColorFromButtonState( renderState ).mnQn(), outer );
                hOX.TOf.XqMF( graphics, t7O.c77.exit_all_states, lrVk.hrVA.Center( t7O.c77.exit_all_states.Size, bounds ), renderState );
            }
        }

        public override bool qFjv( irxv.srxh mouseLocation )
        {
            // Returns true whether enabled or not, so the click is reported as handled either way.
            if ( !this.IsEnabled ) return true;
            Editor.EGXU( true );
            return true;
        }

        /// <summary>
        /// A fixed shift of (17, 11) from the point taken off the editor bounds.
        /// </summary>
        public static irxv.srxh Offset => new irxv.srxh( _padding, 11 );

        internal void UpdatePosition()
        {
            DrxM.prxs bounds = Editor.KGCZ();
            this.LOSZ( new DrxM.prxs( bounds.OFWM() + Offset, hOX.TOf.GqDN ) );
        }
    }
}
