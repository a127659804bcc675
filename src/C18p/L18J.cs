namespace C18p
{
    /// <summary>
    /// Build A's event data of several values, whose callers use QuaratiaRP.Shapes.TooltipEventArgs;
    /// it holds the namespace C18p that first-commit files name in their using lines.
    /// </summary>
    public class L18J<T>
    {
    }
}
