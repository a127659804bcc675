/*
 * Internal wrapper over a DesignDocument; it adds nothing to its i1k base.
 */
using H17;
using dIDy;

namespace Interactions
{
    class AbstractInteractionWrapper : i1k
    {
        public AbstractInteractionWrapper(DesignDocument source) : base(source) { }
    }
}
