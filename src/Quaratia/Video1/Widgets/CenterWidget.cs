/*
 * Keeps a small fixed-size handle on its container at the point that matches the model's angle.
 * Dragging turns the pointer position into an angle through the container and stores it in the
 * model. It then moves and repaints the handle, has the container apply and refresh the rotation,
 * and finally calls the three-argument Drag.
 */
using Quaratia.Platform.Drawing;
using Quaratia.Video5.Painting;
using Video8.XApp.Views.Widgets;
using Quaratia.Video1.Widgets.ModelAdapters;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;

namespace Quaratia.Video1.Widgets
{
    public sealed class CenterWidget : Widget
    {
        public static readonly Size Size = new Size( 11, 11 );

        public int Value;

        public override void Drag( double dx, double dy, Vector position, IGraphicsProvider g )
        {
            var angle = Container.AngleAt( position );
            // A NaN angle returns early, leaving the model, bounds and rotation unchanged.
            if ( Quaratia.Platform.MathUtil.IsNaN( angle ) )
                return;

            Model.SetValue( angle );
            SetBounds( new Rect( Location, Size ) );
            Invalidate();
            Container.ApplyRotation();
            Container.RefreshRotation();
            Drag( dx, dy, position );
        }

        public void Update()
        {
            SetBounds( new Rect( Location, Size ) );
            Invalidate();
        }

        public Vector Location
        {
            // Subtracting half of Size centres the box on the angle's point rather than placing
            // its corner there.
            get { return Container.AngleToPoint( Model.GetValue() ) - Size / 2; }
        }

        public override bool MouseDown( Vector _ )
        {
            return MouseDown();
        }

        public override bool UnityMouseDown( Vector _ )
        {
            return MouseDown();
        }

        bool MouseDown()
        {
            Container.SelectFillGradientPoints( this, true );
            return true;
        }

        public override void Draw( IGraphicsProvider g )
        {
            // Drawn as selected only when the container's selected handle equals Value.
            Painter.DrawSelection( g, CalculateScreenRectangle( g ), false, Container.SelectedHandle == Value );
        }

        public override void Moved( double dx, double dy )
        {
            // Starts the rotation before selecting the gradient points and running the base move.
            Container.BeginRotation();
            Container.SelectFillGradientPoints( this, true );
            base.Moved( dx, dy );
        }
    }
}
