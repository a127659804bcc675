/*
 * Copies the given objects into a tyxc list and overrides IsReadOnly so that it always reports
 * true.
 */
using eI6b;
using System.Collections.Generic;
using vyxV;

namespace Myxg
{
    /// <summary>
    /// Read only list of diagram objects.
    /// </summary>
    public class ReadOnlyObjectList : tyxc, IReadOnlyCollection<FI6j>
    {
        private readonly bool isReadOnly;

        public override bool IsReadOnly => isReadOnly;

        public ReadOnlyObjectList(IEnumerable<FI6j> objs) : base(objs)
        {
            isReadOnly = true;
        }
    }
}
