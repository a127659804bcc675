namespace X1tj
{
    /// <summary>
    /// A captured state of an object that can be written back onto it.
    /// </summary>
    public interface t1tT
    {
        void Apply();
    }
}
