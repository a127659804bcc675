/*
 * Shows a dialog for a source object and returns its result. The static entry point kMfY uses
 * CreateDialog to build one of three dialog kinds and shows it. A detailed dialog may then be
 * replaced by its simple form.
 */
using Quaratia.Platform;

namespace HMu
{
    public abstract class TMq
    {
        private static H4h.k4c CreateDialog(object source, bool simple, bool allowEdit,
            bool readOnly, object mode)
        {
            Hvl.kvr item = (Hvl.kvr)source;

            // simple wins over every other option, and allowEdit and mode are ignored on this
            // branch.
            if (simple)
            {
                return new BM8.mMa(item, readOnly);
            }

            if (item.NvK2() != default)
            {
                return new rj2.nj9(item);
            }

            return new aMT.dMG(item, allowEdit, readOnly, (Ppf.opO)mode);
        }

        public static AxDialogResult kMfY(object source, bool simple = false,
            bool allowEdit = false, bool readOnly = false)
        {
            if (a3j.f3C.fTGa())
            {
                return AxDialogResult.None;
            }

            // mode is read once, before any dialog exists, so a second showing uses the same
            // value.
            Ppf.opO mode = Wgh.zgc.RTqu<Ppf.opO>(TdI.AppEngine.MainWindow.LCvR());

            H4h.k4c dialog = CreateDialog(source, simple, allowEdit, readOnly, mode);
            AxDialogResult result = dialog.Khp2();
            aMT.dMG detailedDialog = dialog as aMT.dMG;

            // If the detailed dialog closes with mMel true, it is shown again in simple form and
            // the first result is discarded.
            if (detailedDialog != null && detailedDialog.mMel())
            {
                return CreateDialog(source, true, allowEdit, readOnly, mode).Khp2();
            }

            return result;
        }
    }
}
