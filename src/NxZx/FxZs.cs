namespace NxZx
{
    /// <summary>
    /// The keyed store under a native data object: read, test, list and write data by format
    /// name (Quaratia.Platform.WF.WinFormsDataObject is the Windows Forms version).
    /// </summary>
    public interface FxZs
    {
        object sCnb(string format);
        bool CCnO(string format);
        string[] PCnm();
        void GCn3(string format, object data);
    }
}
