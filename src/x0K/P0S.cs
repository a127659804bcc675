namespace x0K
{
    /// <summary>
    /// Marks list items as separators. The mark is a value attached to the item (fnN.xn3), so any
    /// control can serve as a separator row; the list box (HOe.OOS) makes such rows non-selectable,
    /// stretches them to its width and hides a separator that has nothing after it.
    /// </summary>
    public static class P0S
    {
        private static readonly pnc.hno<bool> separatorKey = new pnc.hno<bool>("separator", false);

        /// <summary>Marks the item as a separator and returns it.</summary>
        public static T BswP<T>(T item)
        {
            fnN.xn3.TsF3<bool>(item, separatorKey, true);
            return item;
        }

        /// <summary>Whether the item was marked as a separator; null is not one.</summary>
        public static bool xswg(object item)
        {
            return fnN.xn3.AsF1<bool>(item, separatorKey);
        }
    }
}
