namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Porter-Duff compositing operator (as SVG feComposite names them: over, in, out, atop,
    /// xor, arithmetic).
    /// </summary>
    public enum PorterDuffOperation
    {
        Over,
        InOp,
        OutOp,
        Atop,
        Xor,
        Arithmetic
    }
}
