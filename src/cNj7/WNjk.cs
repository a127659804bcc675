namespace cNj7
{
    /// <summary>
    /// Marks a publish panel that publishes to a team workspace. Nothing calls through this
    /// interface yet, so it declares no members.
    /// </summary>
    public interface WNjk
    {
    }
}
