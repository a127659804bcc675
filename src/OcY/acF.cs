namespace OcY
{
    /// <summary>
    /// Build C's captured state of an object that can be written back onto it (build A's
    /// X1tj.t1tT).
    /// </summary>
    public interface acF
    {
        void Apply();
    }
}
