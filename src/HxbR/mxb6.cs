namespace HxbR
{
    /// <summary>
    /// A table of variables that expressions look names up in (build C; build A's wqp6.OqpR).
    /// </summary>
    public interface mxb6
    {
        /// <summary>Null when the table holds no variable of that name.</summary>
        VxbZ.vxb4 GetVarByName(string name);
    }
}
