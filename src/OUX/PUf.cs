namespace OUX
{
    /// <summary>
    /// Build B's scope object, whose callers use Disposal.DisposableAction; it holds the namespace
    /// OUX that first-commit files name in their using lines.
    /// </summary>
    public class PUf
    {
    }
}
