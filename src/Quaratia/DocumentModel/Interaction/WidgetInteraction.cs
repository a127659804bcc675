/*
 * Holds a widget's interaction setup: an optional on-load event plus lists of events, cases and
 * actions, all plain settable properties with no logic of their own.
 */
using System;
using System.Collections.Generic;
using ModelObject = global::pxsC.gxsT;

namespace Quaratia.DocumentModel.Interaction
{
    public class WidgetInteraction : ModelObject
    {
        public WidgetInteraction(gzw.qzn context) : base(context)
        {
            Events = new List<IxEvent>();
            Cases = new List<IxCase>();
            Actions = new List<IxAction>();
        }

        /// <summary>
        /// Unlike the other constructor, this one does not create the three lists.
        /// </summary>
        public WidgetInteraction(gzw.qzn context, Guid id) : base(context, id)
        {
        }

        public override string TypeName => Strings.WidgetInteraction_TypeName;

        public IxEvent OnLoadEvent { get; set; }
        public List<IxEvent> Events { get; set; }
        public List<IxCase> Cases { get; set; }
        public List<IxAction> Actions { get; set; }
    }
}
