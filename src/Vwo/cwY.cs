namespace Vwo
{
    /// <summary>
    /// One entry of a team project's history, as the server's history request returns it in a
    /// JSON list (AwX.Lwp.GetHistory). No caller reads an entry's fields yet, so none are declared.
    /// </summary>
    public class cwY
    {
    }
}
