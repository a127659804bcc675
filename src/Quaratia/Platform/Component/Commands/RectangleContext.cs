/*
 * Carries a rectangle-valued command argument together with flags for whether its X, Y, width and
 * height parts are enabled and whether its aspect ratio is locked. Value rejects anything that is
 * not a RectangleValue, and the constructor sets the value through that same check. Each of the
 * four enabled flags raises StateChanged on every assignment, even when the new value equals the
 * old one.
 */
using System;

namespace Quaratia.Platform.Component.Commands
{
    public class RectangleContext : CommandArgument
    {
        private readonly global::pIyO.SimpleWeakEvent _handlers = new global::pIyO.SimpleWeakEvent();
        private bool _xEnabled;
        private bool _yEnabled;
        private bool _widthEnabled;
        private bool _heightEnabled;
        private bool _lockAspectRatio;

        public RectangleContext(RectangleValue value, Hotkey shortcut = null) : base(CommandType.RectangleF)
        {
            Value = value;
            Shortcut = shortcut;
        }

        public override object Value
        {
            set
            {
                // A null value also fails this type test, so Value can never be cleared to null.
                if (!(value is RectangleValue))
                {
                    throw new InvalidOperationException("Logic Error: value is not a rectangle!");
                }

                base.Value = value;
            }
        }

        public event EventHandler StateChanged
        {
            // Handlers are held in the shared global::pIyO.SimpleWeakEvent rather than a plain delegate field.
            add => _handlers.Add(value, true);
            remove => _handlers.Remove(value);
        }

        private void OnStateChanged()
        {
            // The event carries only this context as sender and no detail of which flag changed,
            // so handlers have to read all four flags again.
            _handlers.Raise(this, EventArgs.Empty);
        }

        public bool XEnabled
        {
            get => _xEnabled;
            set
            {
                _xEnabled = value;
                OnStateChanged();
            }
        }

        public bool YEnabled
        {
            get => _yEnabled;
            set
            {
                _yEnabled = value;
                OnStateChanged();
            }
        }

        public bool WidthEnabled
        {
            get => _widthEnabled;
            set
            {
                _widthEnabled = value;
                OnStateChanged();
            }
        }

        public bool HeightEnabled
        {
            get => _heightEnabled;
            set
            {
                _heightEnabled = value;
                OnStateChanged();
            }
        }

        public bool LockAspectRatio
        {
            get => _lockAspectRatio;
            set
            {
                // Unlike the four enabled flags, this setter raises no StateChanged, so listeners
                // are not told when the lock changes.
                _lockAspectRatio = value;
            }
        }
    }
}
