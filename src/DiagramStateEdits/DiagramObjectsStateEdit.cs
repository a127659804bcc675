/*
 * An undoable state edit over diagram objects that returns an N1lb per object from WLkz and passes
 * false to the E1tX.m1tW base.
 */
using System.Collections.Generic;

namespace DiagramStateEdits
{
    public partial class DiagramObjectsStateEdit : E1tX.m1tW
    {
        public DiagramObjectsStateEdit(IEnumerable<eI6b.FI6j> diagramObjects) : base(diagramObjects, false)
        {
        }

        public override X1tj.t1tT WLkz(eI6b.FI6j diagramObject)
        {
            return new N1lb(diagramObject);
        }
    }
}
