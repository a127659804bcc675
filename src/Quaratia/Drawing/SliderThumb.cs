/*
 * Base for a slider thumb: it focuses and becomes active on a mouse press, forwards each mouse
 * move in host coordinates to the subclass's MoveTo while active, and reports press and release to
 * the parent Slider's ThumbMouseDown and ThumbMouseUp events.
 */
using System;
using Quaratia.Core;
using Quaratia.Core.Drawing;
using Quaratia.Core.Drawing.Path;
using Quaratia.Core.FileFormats;
using Quaratia.Core.Operators;
using Quaratia.Core.Resolver;
using Quaratia.Core.Diagnostics;
using Quaratia.Platform.WindowlessControls;

namespace Quaratia.Drawing
{
    public abstract class SliderThumb : InteractiveControl
    {
        #region Data Members
        private bool _selected;
        #endregion

        #region Constructors
        protected SliderThumb()
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Position of the thumb along the slider, from 0 to 1.
        /// </summary>
        public abstract double Position { get; set; }

        public bool Selected
        {
            private get
            {
                return _selected;
            }
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    // Only a change to true takes focus; setting the same value again does
                    // nothing, not even a redraw.
                    if (_selected)
                        Focus();
                    Invalidate(false, false);
                }
            }
        }

        /// <summary>
        /// This is null when the parent is not a Slider, and the members below that use it expect a
        /// Slider parent.
        /// </summary>
        public Slider ParentSlider => Parent as Slider;

        protected double MaxCenterX
        {
            // This is the largest X the thumb's centre may take in slider coordinates: a 110-wide
            // slider and a 10-wide thumb give 105.
            get { return ParentSlider.Width - Width / 2d; }
        }

        protected double MaxCenterY
        {
            get { return ParentSlider.Height - Height / 2d; }
        }
        #endregion

        protected abstract void MoveTo(Point2D location);

        #region Event Handlers
        public override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            SetActive(true);
            Invalidate(false, false);
        }

        public override void OnMouseDown(MouseButtonEvent mouseButtonEvent)
        {
            // A disabled thumb ignores the press without calling the base handler.
            if (!Enabled) return;

            Focus();
            SetActive(true);
            ParentSlider.RaiseThumbMouseDown(mouseButtonEvent);
        }

        public override void OnMouseUp(MouseButtonEvent mouseButtonEvent)
        {
            Host.ReleaseCapture();
            Invalidate(false, false);
            base.OnMouseUp(mouseButtonEvent);
            ParentSlider.RaiseThumbMouseUp(mouseButtonEvent);
        }

        public override void OnMouseMove(MouseButtonEvent mouseButtonEvent)
        {
            if (!Enabled) return;

            if (!IsActive())
            {
                // Without an active thumb, a move releases the capture instead of dragging.
                Host.ReleaseCapture();
                return;
            }

            Point2D location = PointToHost(mouseButtonEvent.Location);
            MoveTo(location);
        }
        #endregion
    }
}
