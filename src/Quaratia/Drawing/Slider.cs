/*
 * Base for sliders that own a thumb widget and map its 0-to-1 Position onto a numeric range
 * between MinValue and MaxValue. Setting Value pushes a new position to the thumb, while
 * OnThumbMoved goes the other way, deriving Value from the thumb and raising SliderMoved. The
 * _updatingFromThumb flag stops Value's setter from writing back to the thumb during that second
 * path. Thumb mouse-down and mouse-up are raised on the slider through internal methods that
 * SliderThumb calls, and clicks on the bare track jump the thumb to the click.
 */
using System;
using System.Windows.Forms;
using Quaratia.Core;
using Quaratia.Core.Drawing;
using Quaratia.Core.Drawing.Path;
using Quaratia.Core.Diagnostics;
using Quaratia.Platform.WindowlessControls;

namespace Quaratia.Drawing
{
    public abstract class Slider : Widget
    {
        #region Data Members
        protected readonly SliderThumb thumb;
        protected readonly bool isVertical;
        private bool _updatingFromThumb;
        /// <summary>
        /// Subscribers are stored in these SimpleWeakEvent objects rather than in ordinary delegate
        /// fields; the event accessors add and remove through them.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent _sliderMovedHandlers;
        private readonly global::pIyO.SimpleWeakEvent _thumbMouseDownHandlers;
        private readonly global::pIyO.SimpleWeakEvent _thumbMouseUpHandlers;
        private AxTickStyle _tickStyle;
        private double _value;
        private double _maxValue;
        private double _minValue;
        private Point2D _thumbLocation;
        private Point2D _dragStartLocation;
        private double _sliderAccess;
        #endregion

        #region Event Handlers
        private void OnThumbMoved(object sender, EventArgs e)
        {
            // The scope drives _updatingFromThumb through SetUpdatingFromThumb; while the flag is
            // set, Value's setter skips UpdateThumbPosition.
            using (ScopedFlag.Enter(new ValueSetter<bool>(SetUpdatingFromThumb), false))
            {
                // With MinValue 0 and MaxValue 200, a thumb Position of 0.25 gives Value 50.
                Value = thumb.Position * (MaxValue - MinValue) + MinValue;
                FireSliderMoved(e);
                Invalidate(true, false);
            }
        }
        #endregion

        #region Events
        public event EventHandler SliderMoved
        {
            add { _sliderMovedHandlers.Add(value, true); }
            remove { _sliderMovedHandlers.Remove(value); }
        }

        public event EventHandler ThumbMouseDown
        {
            add { _thumbMouseDownHandlers.Add(value, true); }
            remove { _thumbMouseDownHandlers.Remove(value); }
        }

        public event EventHandler ThumbMouseUp
        {
            add { _thumbMouseUpHandlers.Add(value, true); }
            remove { _thumbMouseUpHandlers.Remove(value); }
        }

        private void FireSliderMoved(EventArgs e)
        {
            _sliderMovedHandlers.Raise(this, e);
        }

        internal void RaiseThumbMouseUp(EventArgs e)
        {
            _thumbMouseUpHandlers.Raise(this, e);
        }

        internal void RaiseThumbMouseDown(EventArgs e)
        {
            _thumbMouseDownHandlers.Raise(this, e);
        }
        #endregion

        public override void OnMouseDown(MouseButtonEvent mouseButtonEvent)
        {
            base.OnMouseDown(mouseButtonEvent);
            if (!Enabled) return;

            Focus();

            // A press on the thumb itself is left to SliderThumb, which makes the thumb active for
            // dragging.
            if (thumb.IsMouseOver()) return;

            Point2D newThumbLocation;
            if (isVertical)
            {
                newThumbLocation = new Point2D(thumb.Location.X, mouseButtonEvent.Location.Y);
            }
            else
            {
                newThumbLocation = new Point2D(mouseButtonEvent.Location.X, thumb.Location.Y);
            }
            // The thumb's other coordinate is kept, and unlike HorizontalSliderThumb.MoveTo, no
            // clamping or half-width offset is applied here.
            thumb.Location = newThumbLocation;

            Invalidate(true, false);
            thumb.Focus();
        }

        #region Public Properties
        public AxTickStyle TickStyle
        {
            get { return _tickStyle; }
            set { _tickStyle = value; }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                _value = value;
                if (!_updatingFromThumb)
                    UpdateThumbPosition();
            }
        }

        private void UpdateThumbPosition()
        {
            // This is the inverse of OnThumbMoved's mapping: Value 50 in a 0-to-200 range gives
            // Position 0.25, and MaxValue must differ from MinValue for a finite result.
            thumb.Position = (Value - MinValue) / (MaxValue - MinValue);
        }

        public double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public Point2D ThumbLocation
        {
            get { return _thumbLocation; }
            protected set { _thumbLocation = value; }
        }

        public Point2D DragStartLocation
        {
            get { return _dragStartLocation; }
            protected set { _dragStartLocation = value; }
        }

        public double SliderAccess
        {
            get { return _sliderAccess; }
            set { _sliderAccess = value; }
        }

        /// <summary>
        /// Gets the size of the slider along the direction the thumb moves.
        /// </summary>
        public double SliderLength
        {
            get
            {
                return isVertical
                    ? Height
                    : Width;
            }
        }
        #endregion

        protected override void OnResize(ResizeEventArgs e)
        {
            // A 24-high slider with a 10-high thumb gives Y 7, while at height 25 the 7.5 rounds
            // away from zero to 8; the thumb is placed before base.OnResize runs.
            if (null != thumb)
            {
                // center slider thumb on the slider line
                thumb.Y = Math.Round((this.Height - thumb.Height) / 2d, 0, MidpointRounding.AwayFromZero);
            }

            base.OnResize(e);
        }

        private void SetUpdatingFromThumb(bool value)
        {
            _updatingFromThumb = value;
        }
    }
}
