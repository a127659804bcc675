/*
 * Mutable record of a view's location, size and visibility. The copy constructor takes all three
 * from another instance, and the default constructor leaves them at their types' defaults, so
 * isVisible starts false.
 */
using UxuM = global::Quaratia.SizeD;
using VxDz;
using vxqL = global::Geometry.Vector2D;

namespace Quaratia.Views
{
    public class ViewPlacement
    {
        private vxqL location;

        private UxuM size;

        private bool isVisible;

        public ViewPlacement()
        {
            txDm.oWct5B();
        }

        /// <summary>
        /// A null other throws NullReferenceException on its first member access.
        /// </summary>
        public ViewPlacement(ViewPlacement other)
        {
            txDm.oWct5B();
            Location = other.Location;
            SetSize(other.GetSize());
            SetIsVisible(other.GetIsVisible());
        }

        public vxqL Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        public UxuM GetSize()
        {
            return size;
        }

        public void SetSize(UxuM value)
        {
            size = value;
        }

        public bool GetIsVisible()
        {
            return isVisible;
        }

        public void SetIsVisible(bool value)
        {
            isVisible = value;
        }
    }
}
