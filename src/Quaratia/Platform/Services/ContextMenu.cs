/*
 * Context menu command that holds a menu model and accepts only MenuValue instances as its value,
 * throwing on anything else.
 */
using Quaratia.Platform.Commands;
using Quaratia.Platform.Component.Commands;
using MenuModel = global::lMoT.MMoH;
using MenuValue = global::Menus.MenuItem;
using System;

namespace Quaratia.Platform.Services
{
    public class ContextMenu : BasicCommand
    {
        public ContextMenu() : base(CommandType.ContextMenu)
        {
        }

        public MenuModel Menu { get; set; }

        public override Object Value
        {
            set
            {
                // A null value also fails this test and throws; reads still use the base getter,
                // since only the setter is overridden.
                if (!(value is MenuValue))
                {
                    throw new InvalidOperationException("Invalid context menu value.");
                }
                base.Value = value;
            }
        }
    }
}
