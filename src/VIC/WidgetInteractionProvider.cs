/*
 * WID wraps an interaction case and turns its actions into NIK wrappers, and each NIK keeps a
 * reference back to the WID that created it. NIK reports the wrapped action's TypeName, which is
 * read through f1D.
 */
using Quaratia.DocumentModel.Interaction;
using H17;
using lyG;
using System.Collections.Generic;
using System.Linq;
using XIl;

namespace VIC
{
    public class WID : i1k
    {
        private readonly oy3 context;

        internal WID(IxCase interactionCase, oy3 caseContext)
            : base(interactionCase)
        {
            context = caseContext;
        }

        /// <summary>
        /// Select is lazy: actions are wrapped only while the caller enumerates, and each
        /// enumeration builds new NIK instances.
        /// </summary>
        internal IEnumerable<NIK> DIR()
        {
            return this.f1D<IxCase>().V1gA()
                .Select(CreateAction);
        }

        private NIK CreateAction(IxAction action)
        {
            return new NIK(action, this);
        }
    }
}

namespace XIl
{
    public class NIK : i1k
    {
        private readonly VIC.WID parentCase;

        internal NIK(Quaratia.DocumentModel.Interaction.IxAction action, VIC.WID owningCase)
            : base(action)
        {
            parentCase = owningCase;
        }

        internal string MIa()
        {
            return this.f1D<IxAction>().TypeName;
        }
    }
}
