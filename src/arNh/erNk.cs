namespace arNh
{
    /// <summary>
    /// Build B's conversions between stored generic values and model values. Build C's twin is
    /// DalvoBex.LxHj.
    /// </summary>
    public static partial class erNk
    {
        public static double bndG(this double a)
        {
            return a;
        }

        public static double UndO(this object a)
        {
            return (double)(dryh.Vryk)a;
        }

        /// <summary>The colour from a stored 0xAARRGGBB int.</summary>
        public static XrKJ.WrKo endQ(this object a)
        {
            return XrKJ.WrKo.rnQO((int)(dryh.Vryk)a);
        }

        /// <summary>The colour as a stored 0xAARRGGBB int (C: LxHj.NmGu); endQ reads it back.</summary>
        public static int GndU(this XrKJ.WrKo a)
        {
            return a.VnQg();
        }
    }
}
