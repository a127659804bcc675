/*
 * An action that closes the current window: its editor text is the localized "close_this_window"
 * string, and it reports no action infos.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;
using Quaratia.Localization;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxCloseCurrentAction : IxAction
    {
        public IxCloseCurrentAction(gzw.qzn p) : base(p) { }
        public IxCloseCurrentAction(gzw.qzn p, Guid g) : base(p, g) { }

        public override string EditorText
        {
            get
            {
                return Localizer.GetString("close_this_window");
            }
        }

        public override string TypeName { get { return WidgetModelStrings.CloseCurrentDiagram; } }

        public override IEnumerable<ActionInfo> GetActionInfos()
        {
            // A new empty list is returned on each call, so there is nothing for callers to
            // enumerate.
            return new List<ActionInfo>();
        }
    }
}
