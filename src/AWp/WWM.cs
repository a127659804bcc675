namespace AWp
{
    /// <summary>
    /// Text push button of build B: a regular-size, non-flat button showing the given text,
    /// drawn for panels. Callers that need another size or context set it after construction.
    /// </summary>
    public class WWM : sWC.MWO
    {
        public WWM(string text)
            : base(text, Quaratia.Platform.ControlSize.Regular, false, false, Quaratia.Platform.ControlContext.Panel)
        {
            Lraj.eraw.uYtZJ6();
        }
    }
}
