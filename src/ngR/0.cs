namespace ngR
{
    /// <summary>
    /// Parameterless delegate; covariant TResult lets reference-type results widen to a base type.
    /// </summary>
    public delegate TResult Producer<out TResult>();
}
