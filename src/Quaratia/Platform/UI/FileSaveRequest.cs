/*
 * Adds save settings (a default extension, a suggested file name and a starting folder) to the
 * filter handling of the base request.
 */
namespace Quaratia.Platform.UI
{
    public class FileSaveRequest : FileDialogRequest
    {
        public string DefaultExt { get; set; }

        public string FileName { get; set; }

        public string InitialDirectory { get; set; }
    }
}
