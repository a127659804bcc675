namespace Wxio
{
    /// <summary>
    /// Something that owns a native window handle (build C): the window framework hands the
    /// handle over once the window exists and takes it back when it is destroyed.
    /// </summary>
    public interface qxiY
    {
        void WCbv(nint handle);

        nint CCbA();
    }
}
