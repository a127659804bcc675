using System;
using System.Collections.Generic;

namespace YAA2
{
    /// <summary>
    /// A diagram object as trees, lists and icons see it: its id, its type name, the objects it
    /// holds and its size. eI6b.FI6j (the diagram object) implements it; the readable twin is
    /// Prototyping.Model.IDiagramObject.
    /// </summary>
    public interface NAAJ
    {
        /// <summary>The object's unique id.</summary>
        Guid FL6b();

        string TypeName { get; }

        /// <summary>The objects this one holds, to walk the object tree.</summary>
        IEnumerable<NAAJ> SubObjects { get; }

        global::Geometry.Size2D Size { get; }
    }
}
