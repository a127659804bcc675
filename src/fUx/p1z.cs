using System;

namespace fUx
{
    /// <summary>
    /// Id of a page (a dynamic panel page or a master); two ids are equal when their Guids are,
    /// so they can be kept in sets.
    /// </summary>
    public struct p1z
    {
        private readonly Guid id;

        public p1z(Guid id)
        {
            this.id = id;
        }
    }
}
