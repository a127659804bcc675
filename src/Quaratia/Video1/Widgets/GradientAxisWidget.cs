/*
 * Overlays a rotation hit area on the gradient axis and draws the axis line, plus the ellipse when
 * the gradient is radial. Hovering or pressing turns the pointer position into an angle through
 * the container and keeps it in _angle. Releasing the mouse passes that angle to the container's
 * SetAngle. The hit shape is set only in UpdateGeometry, so that method has to run whenever the
 * axis moves.
 */
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Video5.Painting;
using Video8.XApp.Views.Widgets;

namespace Quaratia.Video1.Widgets
{
    public class GradientAxisWidget : OverlayWidget
    {
        readonly IWidgetContainer _container;
        /// <summary>
        /// Last angle computed from the pointer. It is committed on mouse up, so it is only as
        /// current as the most recent move or press.
        /// </summary>
        double _angle;

        public override int HitTestPriority
        {
            get { return 1; }
        }

        public override bool IsOverlay
        {
            get { return true; }
        }

        protected override ScalingMode Scaling
        {
            get { return ScalingMode.Scalable; }
        }

        public override Cursor Cursor
        {
            get { return Cursors.Rotate; }
        }

        public GradientAxisWidget( IWidgetContainer container )
          : base( container )
        {
            SetSelectable( false );
            _container = container;
            // Placed high in the z order with hit-test priority 1, so it sits above ordinary
            // widgets.
            SetZIndex( 1280 );
        }

        public void UpdateGeometry()
        {
            Vector start, end;
            _container.GetAxis( out start, out end );
            // The hit ellipse spans from the axis midpoint to its end with a size of 20. For an
            // axis from (0,0) to (100,0) it is built from (50,0) and (100,0).
            var middle = ( start + end ) * 0.5;
            SetHitShape( Ellipse.FromPoints( middle, end, 20 ) );
        }

        public override bool MouseMove( Vector point )
        {
            StoreAngle( point );
            return base.MouseMove( point );
        }

        void StoreAngle( Vector point )
        {
            _angle = _container.AngleAt( point );
        }

        public override bool MouseDown( Vector point )
        {
            StoreAngle( point );
            return base.MouseMove( point );
        }

        public override bool UnityMouseDown( Vector point )
        {
            StoreAngle( point );
            return base.UnityMouseDown( point );
        }

        public override bool MouseUp()
        {
            // The stored angle is committed here and not during the move, so the container
            // receives one angle when the gesture ends.
            _container.SetAngle( _angle );
            return base.MouseUp();
        }

        public override bool UnityMouseUp()
        {
            _container.SetAngle( _angle );
            return base.UnityMouseUp();
        }

        public override void Draw( IGraphicsProvider g )
        {
            // Both gradient points and the ellipse centre are converted to screen coordinates
            // before the transform is reset. After that, drawing happens directly in screen space
            // with fixed pixel pen widths.
            var center = Painter.LogicalToScreen( _container.GetGradientPoint( GradientPointType.Center ), g );
            var axis = Painter.LogicalToScreen( _container.GetGradientPoint( GradientPointType.Axis1 ), g );
            Ellipse ellipse = null;
            if ( _container.IsRadial )
                ellipse = new Ellipse( Painter.LogicalToScreenPoint( _container.RadialShape.Center, g ), _container.RadialShape.RadiusX, _container.RadialShape.RadiusY );

            using ( Painter.ResetTransform( g, default( Vector ) ) )
            {
                // The 4-wide black pen is drawn first and the 2-wide highlight on top of it. This
                // leaves a 1-pixel dark edge on each side, so the line stays visible on any
                // background.
                var outline = new Pen( Color.Black, 4 );
                var stroke = new Pen( Color.Highlight, 2 );
                g.DrawLine( outline, axis, center );
                g.DrawLine( stroke, axis, center );
                if ( _container.IsRadial )
                {
                    var geometry = Geometry.FromEllipse( ellipse, 2, BoxModel.BorderBox );
                    g.DrawGeometry( outline, geometry );
                    g.DrawGeometry( stroke, geometry );
                }
            }
        }
    }
}
