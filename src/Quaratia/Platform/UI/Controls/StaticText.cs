/*
 * Wraps a static-text command argument whose Value must be a string, along with a border flag that
 * raises no notification when it changes.
 */
using System;
using Quaratia.Platform.Component.Commands;

namespace Quaratia.Platform.UI.Controls
{
    public class StaticText : CommandArgument
    {
        private bool _showBorder;

        public StaticText(string text = "", int maxWidth = 150) : base(CommandType.StaticText)
        {
            Value = text;
        }

        public override object Value
        {
            set
            {
                // Null fails this type test too, so missing text has to be given as an empty
                // string, as the constructor's default does.
                if (!(value is string))
                {
                    throw new InvalidOperationException("Logic Error: value is not string!");
                }

                base.Value = value;
            }
        }

        public bool ShowBorder
        {
            get => _showBorder;
            set
            {
                _showBorder = value;
            }
        }
    }
}
