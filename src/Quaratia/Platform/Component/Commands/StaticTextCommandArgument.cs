/*
 * A command argument holding a string as its value and a flag for drawing a border.
 */
using System;

namespace Quaratia.Platform.Component.Commands
{
    public class StaticTextCommandArgument : CommandArgument
    {
        private bool _showBorder;

        public StaticTextCommandArgument(string text = "", int width = 150)
            : base(CommandType.StaticText)
        {
            // The default "" passes the string check, but a null text throws
            // InvalidOperationException.
            Value = text;
        }

        public override object Value
        {
            set
            {
                if (!(value is string)) throw new InvalidOperationException();
                base.Value = value;
            }
        }

        public bool ShowBorder
        {
            get => _showBorder;
            set => _showBorder = value;
        }
    }
}
