namespace fA98
{
    /// <summary>
    /// Build C's lookup of what aligning and distributing move for a selected object (the menu
    /// counts the selected objects it finds a unit for: aligning needs two, distributing three).
    /// </summary>
    public static class Nc72
    {
        /// <summary>
        /// The unit the aligner (eh0.dht, through pJE.tJh.M0w5) moves for the object: its layer when
        /// it lies in one and nothing in that layer is locked, else the object itself when it is not
        /// locked; null when it would not move. layer gets the object's layer, or null outside one.
        /// </summary>
        public static pxsC.gxsT gA9a(YJv.oJ2 item, out pxsC.gxsT layer)
        {
            Quaratia.DocumentModel.Objects.Layer objectLayer = item.W0T2();
            layer = objectLayer;
            if (objectLayer != null)
            {
                return LJz.DiagramObjectExtensions.NoneLocked(objectLayer.GetNestedObjects(false), true) ? objectLayer : null;
            }
            return item.IsLocked ? null : item;
        }
    }
}
