/*
 * Declares a diagram page that is a component, implements fVnE.sVnG and LMdi.jMdb, and owns outer
 * objects. It lists tags, reports locking, and adds or removes annotations.
 */
using System.Collections.Generic;

namespace Diagrams {
    public interface IDiagramPage : aVnB.TVni, fVnE.sVnG, LMdi.jMdb, IOuterObjectOwner
    {
        [System.Runtime.CompilerServices.SpecialName] IEnumerable<string> GetTags();
        [System.Runtime.CompilerServices.SpecialName] bool GetIsLocked();
        void AddAnnotation(R1w1.D1wy annotation, bool select = false);
        void RemoveAnnotation(R1w1.D1wy annotation);
    }
}
