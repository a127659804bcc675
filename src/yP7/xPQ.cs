namespace yP7
{
    /// <summary>
    /// Makes pairs (build C): New builds a ValueTypes.ValuePair from its two values, so the type arguments
    /// can be inferred.
    /// </summary>
    public static class xPQ
    {
        public static ValueTypes.ValuePair<T1, T2> New<T1, T2>(T1 first, T2 second)
        {
            return new ValueTypes.ValuePair<T1, T2>(first, second);
        }
    }
}
