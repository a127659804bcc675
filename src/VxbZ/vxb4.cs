namespace VxbZ
{
    /// <summary>
    /// A variable as a variable table (HxbR.mxb6) hands it out (build C; build A's UqpC.AqpD).
    /// </summary>
    public interface vxb4
    {
    }
}
