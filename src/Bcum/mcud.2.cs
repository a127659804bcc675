namespace Bcum
{
    /// <summary>
    /// The tests on tools whose classes are not in the tree yet (the pen and the colour tool).
    /// </summary>
    public static partial class mcud
    {
        public static bool mcuo(object tool)
        {
            return tool is vcX9.pcXs;
        }

        /// <summary>
        /// True for the gradient editing tool (the editor's sixth tool).
        /// </summary>
        public static bool Wcun(object tool)
        {
            return tool is ucEy.wcEI;
        }
    }
}
