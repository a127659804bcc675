using System;

namespace tzj
{
    /// <summary>
    /// A stored reference to an object outside the package, by its id (build B's pzk.HzA).
    /// </summary>
    public class izC : QxsL.kxsj
    {
        private readonly Guid objectId;

        public izC(Guid objectId)
        {
            this.objectId = objectId;
        }

        public Guid WmwZ()
        {
            return this.objectId;
        }
    }
}
