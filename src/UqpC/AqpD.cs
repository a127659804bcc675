namespace UqpC
{
    /// <summary>
    /// A variable as a scope table (wqp6.OqpR) hands it out.
    /// </summary>
    public interface AqpD
    {
        /// <summary>
        /// True when the variable's expression is in error; a name bound to it becomes error V107.
        /// </summary>
        bool zLCj();
    }
}
