namespace Quaratia
{
    public enum ReadingDirection
    {
        LeftToRight,
        RightToLeft
    }
}
