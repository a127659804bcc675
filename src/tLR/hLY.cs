namespace tLR
{
    /// <summary>
    /// Build B's captured state of an object that can be written back onto it (build A's
    /// X1tj.t1tT, build C's OcY.acF).
    /// </summary>
    public interface hLY
    {
        void Apply();
    }
}
