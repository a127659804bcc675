namespace Quaratia.Util
{
    public static class ElementExtensions
    { 
        /// <summary>
        /// Updates the location of the container while keeping the size the same
        /// </summary>
        public static void SetLocation(this object element, global::Quaratia.Geometry.Vector2D location)
        {
            // The cast throws InvalidCastException for any element that is not an lU6r.wU6x, and a
            // null element leaves target null.
            AppUI.IAppWindow target = (AppUI.IAppWindow)element;
            target.Rect = (global::Geometry.Rect)(location, target.Rect.Size);
        }

        /// <summary>
        /// Updates the size of the container while keeping its location the same
        /// </summary>
        public static void SetSize(this object element, global::Geometry.Size2D size)
        {
            // Only the size changes, and the current Rect.Location is carried into the new
            // rectangle.
            AppUI.IAppWindow target = (AppUI.IAppWindow)element;
            target.Rect = (global::Geometry.Rect)(target.Rect.Location, size);
        }
    }
}
