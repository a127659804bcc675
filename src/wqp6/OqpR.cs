namespace wqp6
{
    /// <summary>
    /// A scope table that the expression binder (NLr6.nLrR) searches for variable names.
    /// </summary>
    public interface OqpR
    {
        /// <summary>
        /// Null when the table holds no variable of that name.
        /// </summary>
        UqpC.AqpD GetVarByName(string name);
    }
}
