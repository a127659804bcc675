namespace tgB
{
    /// <summary>
    /// Lets an object say whether it matches another IMatchable instance.
    /// </summary>
    public interface IMatchable
    {
        bool Matches(IMatchable other);
    }
}
