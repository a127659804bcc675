/*
 * Draws the add_state_editor icon on a rounded background colored from the shared button state. A
 * click while enabled adds a state to the panel from Editor.yGtZ() and hands the edit result to
 * Editor.SGpA. It then calls Editor.DGv1(false, false) and passes the last entry of PanelDiagrams
 * to Editor.jGXQ.
 */
using Quaratia.Platform;
using Quaratia.DocumentModel.Objects;

namespace mBM
{
    /// <summary>
    /// Button used to add a new state to a dynamic panel.
    /// </summary>
    public class AddStateButton : lBE.PanelButton
    {
        protected override ScalingMode qFj3() => ScalingMode.FixedSize | ScalingMode.FixedOverallPosition;
        
        public AddStateButton( CBv.JBh parentPanel ) : base( parentPanel ) { Lraj.eraw.uYtZJ6(); }

        public override void Render( lrbk.FrbA graphics )
        {
            var bounds = this.oOSw( graphics );
            var renderState = this.RenderState();

            using ( Editor.eGVt( graphics, false ) )
            {
                var outer = ShapeGeometry.ShapePath.Rectangle( bounds, 4.0, null, BoxModel.BorderBox, Position.All );
                var backgroundColor = GetBackgroundColorFromButtonState( renderState );
                graphics.kFQ9( backgroundColor.mnQn(), outer );

                hOX.TOf.XqMF( graphics, t7O.c77.add_state_editor, lrVk.hrVA.Center( t7O.c77.add_state_editor.Size, bounds ), renderState );
            }
        }

        public override bool qFjv( irxv.srxh mouseLocation )
        {
            // A disabled click still returns true, so it counts as handled.
            if ( !this.IsEnabled ) return true;
            // Adds a new state to the panel and selects it.
            Editor.SGpA( DynamicPanelStatesEdit.AddStateForPanel( Editor.yGtZ() ), true );
            Editor.DGv1( false, false );
            // Read only after the add, so the Last lookup runs over the diagrams that already
            // include the added state.
            var predicatedState = FHt.jHD.Last<EIy.G9z>( Editor.yGtZ().PanelDiagrams );
            Editor.jGXQ( predicatedState, null );
            return true;
        }

        /// <summary>
        /// Answers true for any button value.
        /// </summary>
        public override bool MFjQ( AxMouseButtons buttons = AxMouseButtons.Left ) => true;

        /// <summary>
        /// Always answers true.
        /// </summary>
        public override bool CF83() => true;
    }
}
