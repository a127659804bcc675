namespace VxbZ
{
    /// <summary>
    /// A variable as a variable table (HxbR.mxb6) hands it out (build C; build A's UqpC.AqpD).
    /// </summary>
    public interface vxb4
    {
        /// <summary>
        /// True when the variable is in error; a name bound to it becomes error V107 (A's zLCj).
        /// </summary>
        bool HasError();
    }
}
