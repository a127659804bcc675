/*
 * Draws the fixed text "Condition", centred over a half-transparent rectangle with corner value 4,
 * using the dynamic panel colour.
 */
using Quaratia.Platform;

namespace WBm
{
    public class ConditionLabel : lBE.PanelButton
    {
        private static readonly string _labelText = "Condition";
        /// <summary>
        /// The size is measured once, when the type is initialised, from the constant text.
        /// </summary>
        private static readonly xrnm.wrnp _labelSize = SDwzn4VT.FLvRN4El.mEBkDie3( _labelText );
        protected override ScalingMode qFj3() => ScalingMode.FixedSize | ScalingMode.FixedOverallPosition;
        private orKY.DrKi Font => hOX.TOf.Current.uqHr();

        public ConditionLabel( CBv.JBh parentPanel ) : base( parentPanel )
        {
            Lraj.eraw.uYtZJ6();
        }

        public override void Render( lrbk.FrbA graphics )
        {
            var bounds = this.oOSw( graphics );
            using ( lrVk.hrVA.vnvN( graphics, default( irxv.srxh ) ) )
            {
                var outer = ShapeGeometry.ShapePath.Rectangle( bounds, 4.0, null, BoxModel.BorderBox, Position.All );
                XrKJ.WrKo backgroundColor = XrKJ.WrKo.WnfR().WithAlpha( 0.5 );
                // The background is filled before the text is drawn, so the text appears on top of
                // it.
                graphics.kFQ9( backgroundColor.mnQn(), outer );
                graphics.FFQe( _labelText, this.Font, hOX.TOf.Uqam().DynamicPanelColor.mnQn(), bounds, TextFormatting.TextFormat.Centered() );
            }
        }

        public void RefreshLabel()
        {
        }
    }
}
