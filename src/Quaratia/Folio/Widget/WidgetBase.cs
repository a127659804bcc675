/*
 * Holds the layout and per-child state that derived widgets fill in and renderers read. Every
 * property has a public getter and a protected setter, so only subclasses assign them. Values are
 * stored exactly as given, which means a sequence assigned as a deferred query stays deferred and
 * is evaluated again on each read.
 */
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.Folio.Widget
{
    public abstract class WidgetBase : WidgetControl
    {
        /// <summary>
        /// Each field stays null, zero or false until a subclass assigns it. Readers therefore get
        /// null for the sequences if nothing was set.
        /// </summary>
        private IEnumerable<double> _spacingX;
        private IEnumerable<ControlState> _childrenStates;
        private IEnumerable<NonInverted.NonInvertedColor> _childrenBackgroundColors;
        private IEnumerable<TextProperties.TextPropertiesResult> _childrenButtons;
        private int _width;
        private int _height;
        private bool _cornerRadius;
        private bool _clickData;
        private BorderProperties _border;

        #region State Properties

        /// <summary>
        /// ButtonGroupWidget fills this with one entry per visible child, each holding the child's
        /// width plus its extra width rather than a gap size.
        /// </summary>
        public IEnumerable<double> SpacingX
        {
            get
            {
                return _spacingX;
            }
            protected set
            {
                _spacingX = value;
            }
        }

        /// <summary>
        /// In ButtonGroupWidget this and the other child sequences all come from the same visible
        /// children, so index i in each one describes the same button.
        /// </summary>
        public IEnumerable<ControlState> ChildrenStates
        {
            get
            {
                return _childrenStates;
            }
            protected set
            {
                _childrenStates = value;
            }
        }

        public IEnumerable<NonInverted.NonInvertedColor> ChildrenBackgroundColors
        {
            get
            {
                return _childrenBackgroundColors;
            }
            protected set
            {
                _childrenBackgroundColors = value;
            }
        }

        public IEnumerable<TextProperties.TextPropertiesResult> ChildrenButtons
        {
            get
            {
                return _childrenButtons;
            }
            protected set
            {
                _childrenButtons = value;
            }
        }

        public int Width
        {
            get
            {
                return _width;
            }
            protected set
            {
                _width = value;
            }
        }

        public int Height
        {
            get
            {
                return _height;
            }
            protected set
            {
                _height = value;
            }
        }

        /// <summary>
        /// Holds a flag, which the button group takes from GetRoundedCorners.
        /// </summary>
        public bool CornerRadius
        {
            get
            {
                return _cornerRadius;
            }
            protected set
            {
                _cornerRadius = value;
            }
        }

        public bool ClickData
        {
            get
            {
                return _clickData;
            }
            protected set
            {
                _clickData = value;
            }
        }

        public BorderProperties Border
        {
            get
            {
                return _border;
            }
            protected set
            {
                _border = value;
            }
        }

        /// <summary>
        /// The button group sets this only in the adaptive bar context, from its first child's
        /// state; otherwise it stays false.
        /// </summary>
        public bool EditAllAdaptive { get; protected set; }

        #endregion

        /// <summary>
        /// Sets nothing, so every property keeps its default until a subclass constructor assigns
        /// it.
        /// </summary>
        protected WidgetBase()
        {
        }

    }
}
