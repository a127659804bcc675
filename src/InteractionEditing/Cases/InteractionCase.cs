/*
 * Wraps a document-model interaction case and exposes its actions as TxM objects, each built with
 * a reference back to this case so an action can reach the case that contains it.
 */
using Quaratia.Document;
using Quaratia.DocumentModel.Interaction;
using CxS;
using InteractionEditing.Events;
using System.Collections.Generic;
using System.Linq;
using txn;

namespace InteractionEditing.Cases
{
    public class InteractionCase : gxf
    {
        private readonly InteractionEvent parentEvent;

        internal InteractionCase(IxCase ncase, InteractionEvent xModelAction) : base(ncase)
        {
            parentEvent = xModelAction;
        }

        internal IEnumerable<TxM> GetActions()
        {
            // Select is deferred, so each enumeration of the result builds fresh TxM objects
            // rather than reusing earlier ones.
            return this.q0F<IxCase>().IxActions().Select(CreateAction);
        }

        private TxM CreateAction(IxAction action)
        {
            return new TxM(action, this);
        }
    }
}
