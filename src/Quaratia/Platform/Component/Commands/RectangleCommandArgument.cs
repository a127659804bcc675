/*
 * Wraps a RectangleValue as a command argument and carries flags for whether X, Y, width and
 * height are enabled, plus a keep-aspect-ratio flag. Each of the four enabled setters raises
 * OptionsChanged through a weak event dispatcher, even when the value is unchanged, while setting
 * KeepAspectRatio raises nothing.
 */
using System;

namespace Quaratia.Platform.Component.Commands
{
    public class RectangleCommandArgument : CommandArgument
    {
        private readonly global::pIyO.SimpleWeakEvent _optionsEventDispatcher = new global::pIyO.SimpleWeakEvent();
        private bool _xEnabled;
        private bool _yEnabled;
        private bool _widthEnabled;
        private bool _heightEnabled;
        private bool _keepAspectRatio;

        public RectangleCommandArgument(RectangleValue rectangle, KeyboardShortcut shortcut = null)
            : base(CommandType.RectangleF)
        {
            Value = rectangle;
            Shortcut = shortcut;
        }

        public override object Value
        {
            set
            {
                // Any value that is not a RectangleValue, null included, is rejected before it
                // reaches the base, so the constructor also throws when given null.
                if (!(value is RectangleValue)) throw new InvalidOperationException();
                base.Value = value;
            }
        }

        public event EventHandler OptionsChanged
        {
            add => _optionsEventDispatcher.Add(value, true);
            remove => _optionsEventDispatcher.Remove(value);
        }

        /// <summary>
        /// Sends EventArgs.Empty with this argument as sender, so handlers must read the flags
        /// themselves to learn what changed.
        /// </summary>
        private void FireOptionsChanged()
        {
            _optionsEventDispatcher.Raise(this, EventArgs.Empty);
        }

        public bool XEnabled
        {
            get => _xEnabled;
            set
            {
                // The field is written before the event fires, so handlers reading XEnabled see
                // the new value.
                _xEnabled = value;
                FireOptionsChanged();
            }
        }

        public bool YEnabled
        {
            get => _yEnabled;
            set
            {
                _yEnabled = value;
                FireOptionsChanged();
            }
        }

        public bool WidthEnabled
        {
            get => _widthEnabled;
            set
            {
                _widthEnabled = value;
                FireOptionsChanged();
            }
        }

        public bool HeightEnabled
        {
            get => _heightEnabled;
            set
            {
                _heightEnabled = value;
                FireOptionsChanged();
            }
        }

        public bool KeepAspectRatio
        {
            get => _keepAspectRatio;
            // Unlike the four enabled flags, this setter fires no OptionsChanged, so subscribers
            // are not told about it.
            set => _keepAspectRatio = value;
        }
    }
}
