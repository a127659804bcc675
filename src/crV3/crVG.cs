/*
 * A VectorElement that holds child elements in a readonly, initially empty list.
 */
using Quaratia.View.Core;
using System.Collections.Generic;

namespace crV3
{
    public class crVG : VectorElement
    {
        public readonly List<VectorElement> JnNe = new List<VectorElement>();
    }
}
