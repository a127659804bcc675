namespace OyvQ
{
    /// <summary>
    /// One entry of a commit's change set (Iyv3.EyvY); nothing reads its content yet.
    /// </summary>
    public class byvo
    {
    }
}
