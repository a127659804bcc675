namespace VxaU
{
    /// <summary>
    /// A filter effect that an imported vector element refers to.
    /// </summary>
    public class SxaX
    {
    }
}
