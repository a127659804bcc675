/*
 * Decides how a library item is opened and, when a download event arrives, moves the stored file
 * into the default library folder under a name not already taken. The radio group handler sets the
 * pinned flag, and the three button handlers set OpenLibraryResult before calling Cancel or Accept
 * on TNUd(). DownloadToBrowser reads both values and moves the file only when the result is not
 * None and the flag is set. After a move, storeReference holds the new path, so later code sees
 * the file where it now lives.
 */
using System.IO;
using Quaratia.Platform;
using Panel = global::CNUY.lNUB;
using Quaratia.Client;
using Quaratia.Client.Dialogs;
using DrawingFont = global::FontServices.FontSpec;
using DownloadEventArgs = global::O155.J15P;
using AppData = global::Y1pD.T1p7;
using RadioGroup = global::FUoH.WUo9;
using ClickEventArgs = global::C20.a2t;

namespace Twilight
{
    public class AttributesTable : Panel
    {
        private readonly DrawingFont _font;
        private bool _isPinned;
        public string storeReference;
        private readonly bool _isReadOnly;
       private Quaratia.Client.Dialogs.OpenLibraryOptions _openLibraryResult;
        public Quaratia.Client.Dialogs.OpenLibraryOptions OpenLibraryResult { get => _openLibraryResult; set => _openLibraryResult = value; }

       
        private void DownloadToBrowser(object sender, DownloadEventArgs e)
        {
            string targetPath;
            if (OpenLibraryResult == OpenLibraryOptions.None)
            {
                return;
            }
            if (!_isPinned)
            {
                return;
            }
            // The target name comes from the current file name, so a collision in the library gets
            // a numeric suffix rather than overwriting an existing file.
            targetPath = GetUniqueLibraryPath(Path.GetFileName(storeReference), AppData.DefaultLibraryPath);
            File.Move(storeReference, targetPath);
            storeReference = targetPath;
        }
        /// <summary>
        /// Tries the plain file name first, then appends 1, 2, 3 and so on before the extension
        /// until no file exists, e.g. "notes.txt", then "notes1.txt", then "notes2.txt".
        /// </summary>
        public static string GetUniqueLibraryPath(object fileName, object library)
        {
            var libraryPath = (string)library;
            string  fullPath;
            string fileExtension;
            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension((string)fileName);
            fileExtension = Path.GetExtension((string)fileName);
            fullPath = Path.Combine(AppData.DefaultLibraryPath, (string)fileName);
            if (File.Exists(fullPath))
            {
                int num = 1;
                do
                {
                    fullPath = Path.Combine(libraryPath, $"{fileNameWithoutExtension}{num}{fileExtension}");
                    ++num;
                }
                while (File.Exists(fullPath));
            }
            return fullPath;
        }
        private void HandleProviderChange(object sender, SelectionChangedEventArgs e)
        {
            // The flag is true only when MUod() on the sending group returns 0; any other value
            // clears it.
            this._isPinned = ((RadioGroup)sender).MUod() == 0;
        }

        private void HandleCancel(object sender, ClickEventArgs e)
        {
            OpenLibraryResult = OpenLibraryOptions.None;
            TNUd().Cancel();
        }

        private void HandleOpen(object sender, ClickEventArgs e)
        {
            // A read-only table records None even on Open, so a later download event returns
            // without moving anything.
            OpenLibraryResult = _isReadOnly ? OpenLibraryOptions.None : OpenLibraryOptions.Open;
            TNUd().Accept();
        }

        private void HandleEdit(object sender, ClickEventArgs e)
        {
            OpenLibraryResult = OpenLibraryOptions.Edit;
            TNUd().Accept();
        }
    }
}
