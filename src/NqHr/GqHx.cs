namespace NqHr
{
    /// <summary>
    /// Marks the windowless parts (the text editor, the windowless hosts) that draw inside a
    /// parent window instead of a native window of their own. No caller reaches a member through
    /// it, so it asks for none.
    /// </summary>
    public interface GqHx
    {
    }
}
