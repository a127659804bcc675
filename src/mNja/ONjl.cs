namespace mNja
{
    /// <summary>
    /// Marks a panel of the publish dialog that sets up one kind of publishing (local, team,
    /// published prototype). Nothing calls through this interface yet, so it declares no members.
    /// </summary>
    public interface ONjl
    {
    }
}
