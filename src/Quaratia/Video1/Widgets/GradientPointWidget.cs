/*
 * Shows a 13×13 handle for one gradient point (centre or axis). Its position is kept in logical
 * coordinates and mapped to the screen through a copy of the container's transformation. On the
 * first drag step it starts a container point drag and records the start positions of the related
 * point widgets. Each step then snaps the move, places the handle and tells the container to
 * update the point and move the canvas points. Moved marks the end of the drag and asks the
 * container to invalidate the rotation.
 */
using System;
using Quaratia.Platform.Drawing;
using Quaratia.Video5.Painting;
using Video8.XApp.Views.Widgets;
using Quaratia.Video1.Widgets.ModelAdapters;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;

namespace Quaratia.Video1.Widgets
{
    public sealed class GradientPointWidget : Widget
    {
        public static readonly Size Size = new Size( 13, 13 );
        public readonly GradientPointType Type;

        /// <summary>
        /// True from the first Drag call until Moved. It controls both the one-time setup in Drag
        /// and the drag feedback drawn in Draw.
        /// </summary>
        bool _dragging;
        /// <summary>
        /// Position at drag start, written by StoreDragOrigins. The snap offset is measured from
        /// it.
        /// </summary>
        internal Vector _dragOrigin;
        public Vector LogicalCenter;

        public GradientPointWidget( IWidgetContainer c, GradientPointType type, IVisibilityModelAdapter v )
          : base( c, v )
        {
            Type = type;
        }

        internal void Update( Vector center )
        {
            // The container's transformation is cloned, so Center and MoveTo use the transform
            // captured at this update.
            Transform = Container.Transformation.Clone();
            LogicalCenter = center;
            SetBounds( new Rect( Center - Size / 2, Size ) );
        }

        public override void Drag( double dx, double dy, Vector position, IGraphicsProvider g )
        {
            if ( !_dragging )
            {
                Container.BeginPointDrag( Position, Type, g );
                _dragging = true;
                StoreDragOrigins();
            }

            // The snap is computed on the total displacement since the drag began, not on the
            // per-step dx and dy. The result is then added to the raw pointer position.
            var offset = Container.SnapOffset( g, position - _dragOrigin );

            var endPoint = new Vector( position.X + offset.Width, position.Y + offset.Height );

            MoveTo( endPoint );
            Container.UpdatedPointLocation( Type );
            Container.MoveCanvasPoints();
            base.Drag( dx + offset.Width, dy + offset.Height, position, g );
        }

        void StoreDragOrigins()
        {
            Container.GetPointWidget( GradientPointType.Center ).StoreDragOrigin();
            Container.GetPointWidget( GradientPointType.Axis1 ).StoreDragOrigin();
            // Axis2 is recorded only for radial gradients.
            if ( Container.IsRadial )
                Container.GetPointWidget( GradientPointType.Axis2 ).StoreDragOrigin();
        }

        void StoreDragOrigin()
        {
            _dragOrigin = Position;
        }

        public void MoveTo( Vector point )
        {
            // The screen point is mapped back through the inverse transform. Example: with a
            // transform that scales by 2, the point (40, 20) gives LogicalCenter (20, 10), Center
            // (40, 20) and bounds starting at (33.5, 13.5).
            LogicalCenter = Transform.Inverse() * point;
            SetBounds( new Rect( Center - Size / 2, Size ) );
            Invalidate();
        }

        public override void Moved( double dx, double dy )
        {
            Container.InvalidateRotation( this );
            // Clearing the flag makes the next drag start fresh, with new origins and a new
            // container point drag.
            _dragging = false;
            base.Moved( dx, dy );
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
            // A hidden handle refuses the press, so the event is not consumed.
            if ( !Visible ) return false;
            // The second argument is false only for Axis2.
            Container.SelectFillGradientPoints( this, Type != GradientPointType.Axis2 );
            return true;
        }

        public Vector Center
        {
            get { return Transform * LogicalCenter; }
        }

        public bool Selected
        {
            get { return Container.SelectedGhPoint == Type; }
        }

        public override void Draw( IGraphicsProvider g )
        {
            Painter.DrawSelection( g, CalculateScreenRectangle( g ), false, Selected );
            if ( _dragging )
                Container.DrawDragFeedback( g );
        }
    }
}
