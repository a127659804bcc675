using System;

namespace tzj
{
    /// <summary>
    /// A stored reference to an object outside the package, by its id (build B's pzk.HzA).
    /// </summary>
    public class izC : QxsL.kxsj
    {
        private Guid objectId;

        public izC(Guid objectId)
        {
            this.objectId = objectId;
        }

        public Guid WmwZ()
        {
            return this.objectId;
        }

        /// <summary>Changes the id the reference names (build B's HzA.bYtp).</summary>
        public void SetId(Guid id)
        {
            this.objectId = id;
        }
    }
}
