/*
 * Holds the window settings for a popup: position and size as doubles, plus eight on/off flags for
 * window chrome, each a plain field behind a property with no validation. Both constructors end in
 * the one taking an id, and the one without an id passes a freshly generated Guid. The constructor
 * body rewrites every setting, so a new popup starts 100 from the top and left, is 500 by 500, is
 * centred, and has all chrome and resizing off. TypeName reports "Popup" for this kind of object.
 */
using System;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxPopup : global::pxsC.gxsT
    {
        public override string TypeName
        {
            get { return "Popup"; }
        }

        /// <summary>
        /// Use this overload for a brand-new popup; the id overload lets an existing identity be
        /// kept.
        /// </summary>
        public IxPopup(gzw.qzn owner)
            : this(owner, Guid.NewGuid())
        {
        }

        public IxPopup(gzw.qzn owner, Guid id)
            : base(owner, id)
        {
            // Set defaults
            PopupTop = 100;
            PopupLeft = 100;
            PopupWidth = 500;
            PopupHeight = 500;
            PopupShowScrollbars = false;
            PopupIsResizable = false;
            PopupShowDirectories = false;
            PopupShowMenubar = false;
            PopupShowLocation = false;
            PopupShowToolbar = false;
            PopupShowStatus = false;
            // This is the only default that differs from its field initializer, which is false.
            // Field initializers run before the base constructor and this body runs after it, so a
            // newly built popup ends up centred.
            PopupCenterWindow = true;
        }

        private bool _PopupCenterWindow = false;
        public bool PopupCenterWindow
        {
            get { return _PopupCenterWindow; }
            set
            {
                _PopupCenterWindow = value;
            }
        }

        private bool _PopupShowStatus = false;
        public bool PopupShowStatus
        {
            get { return _PopupShowStatus; }
            set
            {
                _PopupShowStatus = value;
            }
        }

        private bool _PopupShowToolbar = false;
        public bool PopupShowToolbar
        {
            get { return _PopupShowToolbar; }
            set
            {
                _PopupShowToolbar = value;
            }
        }

        private bool _PopupShowLocation = false;
        public bool PopupShowLocation
        {
            get { return _PopupShowLocation; }
            set
            {
                _PopupShowLocation = value;
            }
        }

        private bool _PopupShowMenubar = false;
        public bool PopupShowMenubar
        {
            get { return _PopupShowMenubar; }
            set
            {
                _PopupShowMenubar = value;
            }
        }

        private bool _PopupShowDirectories = false;
        public bool PopupShowDirectories
        {
            get { return _PopupShowDirectories; }
            set
            {
                _PopupShowDirectories = value;
            }
        }

        private bool _PopupIsResizable = false;
        public bool PopupIsResizable
        {
            get { return _PopupIsResizable; }
            set
            {
                _PopupIsResizable = value;
            }
        }

        private bool _PopupShowScrollbars = false;
        public bool PopupShowScrollbars
        {
            get { return _PopupShowScrollbars; }
            set
            {
                _PopupShowScrollbars = value;
            }
        }

        /// <summary>
        /// None of the four size and position setters range-check, so zero, negative or NaN values
        /// are stored as given.
        /// </summary>
        private double _PopupHeight = 500;
        public double PopupHeight
        {
            get { return _PopupHeight; }
            set
            {
                _PopupHeight = value;
            }
        }

        private double _PopupWidth = 500;
        public double PopupWidth
        {
            get { return _PopupWidth; }
            set
            {
                _PopupWidth = value;
            }
        }

        /// <summary>
        /// The left and top values are kept even when PopupCenterWindow is true; this class does
        /// not clear or adjust them.
        /// </summary>
        private double _PopupLeft = 100;
        public double PopupLeft
        {
            get { return _PopupLeft; }
            set
            {
                _PopupLeft = value;
            }
        }

        private double _PopupTop = 100;
        public double PopupTop
        {
            get { return _PopupTop; }
            set
            {
                _PopupTop = value;
            }
        }
    }
}
