namespace F61
{
    /// <summary>
    /// A tab page of the print dialog (H6X.PrintDialog): a host for the page's content that takes
    /// the dialog's print settings and shows the part it edits.
    /// </summary>
    public abstract class T65 : Tto.JnPProvider
    {
        public abstract PrintSettingsModel.PrintSettings Configuration { set; }
    }
}
