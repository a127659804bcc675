namespace t7r
{
    /// <summary>
    /// The state a pane (v7S.s7M) keeps and hands out through jCPz and NCDJ. Nothing reads its
    /// contents yet, so it has no members.
    /// </summary>
    public class N7I
    {
    }
}
