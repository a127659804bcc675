/*
 * Event arguments that pair a diagram object with a 2D location, both fixed at construction and
 * exposed read-only.
 */
using System;

namespace UcSn
{
    public class ycSv : EventArgs
    {
        private readonly eI6b.FI6j diagramObject;
        private readonly global::Quaratia.Geometry.Vector2D location;

        /// <summary>
        /// Neither argument is checked, so a null object is stored and returned as given.
        /// </summary>
        public ycSv(eI6b.FI6j diagramObject, global::Quaratia.Geometry.Vector2D location)
        {
            this.diagramObject = diagramObject;
            this.location = location;
        }

        public eI6b.FI6j DiagramObject
        {
            get
            {
                return this.diagramObject;
            }
        }

        public global::Quaratia.Geometry.Vector2D Location
        {
            get
            {
                return this.location;
            }
        }
    }
}
