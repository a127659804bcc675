/*
 * Stores a Vector2D location, a Size2D value and a bool flag, read and written through a property
 * and two get/set method pairs; a copy constructor builds an instance holding the same three
 * values.
 */
namespace RydY
{
    using System.CodeDom.Compiler;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using Size2D = global::Geometry.Size2D;

    
    public class WydB
    {
        private dAPE location;
        
        private Size2D item;
        
        /// <summary>
        /// Defaults to false until cydo sets it.
        /// </summary>
        private bool flag;
        
        public WydB()
        {
            dLvA.DLvO.MTTr();
        }
        
        /// <summary>
        /// Copies through the public accessors, so a null source throws NullReferenceException
        /// before any field is set.
        /// </summary>
        public WydB(WydB source)
        {
            dLvA.DLvO.MTTr();
            this.Location = source.Location;
            this.lydd(source.zydt());
            this.cydo(source.zydh());
        }
        
        public dAPE Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }
        
        public Size2D zydt()
        {
            return this.item;
        }
        
        public void lydd(Size2D value)
        {
            this.item = value;
        }
        
        public bool zydh()
        {
            return this.flag;
        }
        
        public void cydo(bool value)
        {
            this.flag = value;
        }
    }
}
