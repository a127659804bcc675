/*
 * A dialog records whether the user chose to open or edit a library item, and can move the chosen
 * file into the default library folder. The buttons set the open mode and then accept or cancel
 * the dialog. A radio group sets whether the file is moved. When the file result arrives and both
 * the mode and the move are on, the file at eNIw moves to a free name, and eNIw is updated to
 * match.
 */
using Quaratia;
using Quaratia.Client.Dialogs;
using Quaratia.Platform;
using System.Windows.Forms;

namespace YNIs
{
    public class YNIF : CNUY.lNUB
    {
        private readonly FontServices.FontSpec titleFont;
        /// <summary>
        /// Set by OnModeChanged; true only while the group's first option (index 0) is selected.
        /// </summary>
        private bool moveToLibrary;
        /// <summary>
        /// Path of the chosen file; after a move it holds the new path in the library folder.
        /// </summary>
        public string eNIw;
        private readonly bool openWithoutEditing;
        private OpenLibraryOptions editMode;

        [System.Runtime.CompilerServices.SpecialName]
        public OpenLibraryOptions YNIB()
        {
            return editMode;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void vNIY(OpenLibraryOptions a)
        {
            editMode = a;
        }

        private void OnFileResult(object sender, O155.J15P e)
        {
            // Moving needs both a mode other than None and the move option, so a dialog closed
            // through OnCloseClick never moves the file.
            if (this.YNIB() != OpenLibraryOptions.None && this.moveToLibrary)
            {
                string fileName = System.IO.Path.GetFileName(this.eNIw);
                string target = SNIH(fileName, Y1pD.T1p7.DefaultLibraryPath);
                System.IO.File.Move(this.eNIw, target);
                this.eNIw = target;
            }
        }

        /// <summary>
        /// Starts from fileName under DefaultLibraryPath. While that path exists, it builds a
        /// numbered name from the base name and a counter starting at 1, then adds the extension
        /// back. It returns the first path that does not exist and creates nothing itself.
        /// </summary>
        public static string SNIH(object fileName, object directory)
        {
            string baseName = System.IO.Path.GetFileNameWithoutExtension((string) fileName);
            string extension = System.IO.Path.GetExtension((string) fileName);
            string candidate = System.IO.Path.Combine(Y1pD.T1p7.DefaultLibraryPath, (string) fileName);
            int counter = 1;
            while (System.IO.File.Exists(candidate))
            {
                string numberedName = string.Format(lLQ0.ELQe.ULf1(140392), baseName, counter++);
                candidate = System.IO.Path.Combine((string) directory, numberedName + extension);
            }
            return candidate;
        }

        private void OnModeChanged(object sender, B148.r144 e)
        {
            FUoH.WUo9 group = (FUoH.WUo9) sender;
            // Index 0 selects moving into the library; any other index keeps the file where it is.
            this.moveToLibrary = group.MUod() == 0;
        }

        private void OnCloseClick(object sender, b14t.c14w e)
        {
            // Resetting the mode to None before cancelling keeps OnFileResult from moving the
            // file.
            this.vNIY(OpenLibraryOptions.None);
            this.TNUd().Cancel();
        }

        private void OnOpenClick(object sender, b14t.c14w e)
        {
            // Open gives None when openWithoutEditing is set and Edit otherwise, while the Edit
            // button always gives Edit.
            this.vNIY(this.openWithoutEditing ? OpenLibraryOptions.None : OpenLibraryOptions.Edit);
            this.TNUd().Accept();
        }

        private void OnEditClick(object sender, b14t.c14w e)
        {
            this.vNIY(OpenLibraryOptions.Edit);
            this.TNUd().Accept();
        }
    }
}
