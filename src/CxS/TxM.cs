/*
 * Wraps an IxAction passed to the base class, keeps an interaction case as context, and reads the
 * action's TypeName through q0F.
 */
using Quaratia.DocumentModel.Interaction;

using ax2 = InteractionEditing.Cases.InteractionCase;
namespace CxS
{
    public class TxM : txn.gxf
    {
        private readonly ax2 context;

        internal TxM(IxAction m, ax2 context) : base(m)
        {
            this.context = context;
        }

        internal string TypeName
        {
            get
            {
                return this.q0F<IxAction>().TypeName;
            }
        }
    }
}
