namespace Quaratia.Document
{
    /// <summary>How a master is placed on a page, as the document API shows it.</summary>
    public enum RPMasterMode
    {
        Normal,
        Background,
        CustomWidget
    }
}
