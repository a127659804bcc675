/*
 * Context menu hover list that carries a MenuModel and restricts its value to MenuValue objects.
 */
using Quaratia.Platform.Command.Debug;
using Quaratia.Platform.Command.Diagram.Selection;
using Quaratia.Platform.Commands;
using Quaratia.Platform.Component.Commands;
using Quaratia.Platform.DataObject;
using Quaratia.Platform.Value;
using System;

namespace Quaratia.Platform.Services
{
    public class ContextMenu : HoverList
    {
        public ContextMenu() : base(CommandType.ContextMenu)
        {
        }

        public MenuModel Menu { get; set; }

        public override Object Value
        {
            set
            {
                // The is test is false for null as well as for other types. Assigning null or any
                // non-MenuValue object throws, and the base value is left unchanged.
                if (!(value is MenuValue))
                {
                    throw new InvalidOperationException("Invalid context menu value.");
                }
                base.Value = value;
            }
        }
    }
}
