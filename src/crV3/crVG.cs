/*
 * A QrVE holding its own list of child QrVE entries, which starts empty for each instance.
 */
using drV4;
using System.Collections.Generic;

namespace crV3
{
    public class crVG : QrVE
    {
        public readonly List<QrVE> JnNe = new List<QrVE>();
    }
}
