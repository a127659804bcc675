namespace mrTm
{
    /// <summary>
    /// A list entry that stands for one user's account; the cloud library list finds entries by
    /// this id.
    /// </summary>
    public interface XrTd
    {
        System.Guid UserId { get; }
    }
}
