namespace Bcum
{
    /// <summary>
    /// Type tests on the editor's current tool (build A's twin of the readable
    /// jSk.DiagramModeExtMethods); each returns false for null or for any other type.
    /// </summary>
    public static partial class mcud
    {
        public static bool Select(object tool)
        {
            return tool is scKh.ucKm;
        }

        public static bool Xcuf(object tool)
        {
            return tool is Ycl4.Pcl5;
        }

        /// <summary>
        /// True for the image box editing tool (the editor's fifth tool).
        /// </summary>
        public static bool lcuh(object tool)
        {
            return tool is ecZ0.XcZe;
        }
    }
}
