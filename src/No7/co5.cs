namespace No7
{
    /// <summary>
    /// Build B's element that the editor refreshes when a batch of changes ends: mFNV brings it
    /// up to date (rearranges or redraws it).
    /// </summary>
    public interface co5
    {
        void mFNV();
    }
}
