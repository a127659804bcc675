/*
 * Builds a read-only text summary of an import from the rhO model and hands the text box to lYUx.
 * The constructor stores the model, then I75Z runs nine section writers in a fixed order over one
 * StringBuilder and assigns the finished text once. Each list-based writer skips its whole section
 * when its collection is empty, while S75W only adds flag lines. After the text is set, the
 * constructor passes ImportSteps.Finish to the model's V7FA.
 */
using Ahc;
using Quaratia.Client.Import;
using GridSizing;
using ihC;
using Lraj;
using mCA;
using System;
using System.Text;
using GridDefinitions;
using xhj;
using NYp = FHt.jHD;

namespace svx
{
    public class Rvb : GridDefinitions.GridDefinition, IhL
    {
        /// <summary>
        /// Set once in the constructor and read by every section writer through fFwi.
        /// </summary>
        private readonly rhO model;
        private static Rvb instance;
        public Rvb(rhO model)
        {
            eraw.uYtZJ6();
            qYrN(new[] { GridSizing.GridSize.Star });
            CYrC(new[] { GridSizing.GridSize.Star });
            // Must be assigned before I75Z, because every section writer fetches the model through
            // fFwi; swapping these two lines would make those calls see null.
            this.model = model;
            I75Z();
            // Runs only after the summary text is set, so the summary reflects the model before
            // V7FA receives ImportSteps.Finish.
            fFwi().V7FA(ImportSteps.Finish);
        }
        public rhO fFwi() { return model; }
        public string Title { get { return DfF.nf1.i2JE(fraD.xraI.qESJ(97216)); } }
        public string Description { get { return DfF.nf1.i2JE(fraD.xraI.qESJ(97248)); } }
        public void CFwU()
        {
        }
        private void I75Z()
        {
            jCg summaryBox = new jCg { ReadOnly = true };
            summaryBox.KqNN(false);
            lYUx(summaryBox, true);
            StringBuilder builder = new StringBuilder();
            // The order of these calls fixes the section order in the text: packages first, then
            // K75D's ids, the two string lists with their optional notes, L75a's ids, the two
            // style-name lists and D75P's items, with S75W's flag lines last.
            j75p(builder);
            K75D(builder);
            v75H(builder);
            d75V(builder);
            L75a(builder);
            d75M(builder);
            D75w(builder);
            D75P(builder);
            S75W(builder);
            // If every collection is empty and both S75W flags are false, the box gets an empty
            // string.
            summaryBox.Text = builder.ToString();
        }
        private void D75P(StringBuilder builder)
        {
            var items = fFwi().v7Fa();
            // An empty collection writes nothing. Otherwise the output is a header, one line per
            // item using format 97402, then a blank line. The other list writers follow the same
            // shape.
            if (NYp.IsEmpty(items)) return;

            builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97372), Environment.NewLine));
            foreach (string item in items)
            {
                builder.AppendFormat(fraD.xraI.qESJ(97402), item, Environment.NewLine);
            }
            builder.Append(Environment.NewLine);
        }
        private void S75W(StringBuilder builder)
        {
            // These lines have no header or trailing blank line, and each is checked
            // independently, so both, one or neither may appear.
            if (fFwi().U7Fn()) builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97418), Environment.NewLine));
            if (fFwi().y7FE()) builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97476), Environment.NewLine));
        }
        private void D75w(StringBuilder builder)
        {
            // Style names come from e7FC() and CustomStyles passed together to NYp.b2e3 and
            // projected to Name, and the emptiness check runs on the projected names.
            var names = NYp.Select<Err8.rrra, string>(NYp.b2e3<Err8.rrra>(fFwi().e7FC(), fFwi().CustomStyles), style => style.Name);
            if (NYp.IsEmpty(names)) return;

            builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97552), Environment.NewLine));
            foreach (string item in names)
            {
                builder.AppendFormat(fraD.xraI.qESJ(97402), item, Environment.NewLine);
            }
            builder.Append(Environment.NewLine);
        }
        private void d75M(StringBuilder builder)
        {
            var names = NYp.Select<errH.zrrU, string>(NYp.b2e3<errH.zrrU>(fFwi().T7Fz(), fFwi().L7Sj()), style => style.Name);
            if (NYp.IsEmpty(names)) return;

            builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97590), Environment.NewLine));
            foreach (string item in names)
            {
                builder.AppendFormat(fraD.xraI.qESJ(97402), item, Environment.NewLine);
            }
            builder.Append(Environment.NewLine);
        }
        private void L75a(StringBuilder builder)
        {
            var ids = fFwi().y7Fg();
            if (NYp.IsEmpty(ids)) return;

            builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97624), Environment.NewLine));
            foreach (Guid item in ids)
            {
                // Guids are not printed directly. Each one is resolved through W7FR().agK7().CnOS,
                // and its zYbl() value is what appears on the line.
                builder.AppendFormat(fraD.xraI.qESJ(97402), fFwi().W7FR().agK7().CnOS(item).zYbl(), Environment.NewLine);
            }
            builder.Append(Environment.NewLine);
        }
        private void v75H(StringBuilder builder)
        {
            var items = fFwi().Q7Fp();
            if (NYp.IsEmpty(items))
            {
                return;
            }
            builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97674), Environment.NewLine));
            foreach (string item in items)
            {
                builder.AppendFormat(fraD.xraI.qESJ(97402), item, Environment.NewLine);
            }
            builder.Append(Environment.NewLine);
            // This is read only after the list is written, so f73a() can add its line only when
            // Q7Fp() is non-empty.
            if (fFwi().f73a()) builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97720), Environment.NewLine));
        }
        private void d75V(StringBuilder builder)
        {
            var items = fFwi().t7FV();
            if (NYp.IsEmpty(items)) return;

            builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97804), Environment.NewLine));
            foreach (string item in items)
            {
                builder.AppendFormat(fraD.xraI.qESJ(97402), item, Environment.NewLine);
            }
            builder.Append(Environment.NewLine);
            // As in v75H, f7Fb() is never read when t7FV() is empty.
            if (fFwi().f7Fb()) builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97854), Environment.NewLine));
        }
        private void K75D(StringBuilder builder)
        {
            var ids = fFwi().f7FW();
            if (NYp.IsEmpty(ids)) return;

            builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(97942), Environment.NewLine));
            foreach (var item in ids)
            {
                // Each id is looked up with UnOh and printed as its jnjj() value.
                builder.AppendFormat(fraD.xraI.qESJ(97402), fFwi().W7FR().agK7().UnOh(item).jnjj(), Environment.NewLine);
            }
            builder.Append(Environment.NewLine);
        }
        private void j75p(StringBuilder builder)
        {
            var packages = fFwi().V731();
            if (NYp.IsEmpty(packages))
            {
                return;
            }
            builder.Append(DfF.nf1.K2JI(fraD.xraI.qESJ(98002), Environment.NewLine));
            foreach (var item in packages)
            {
                // Only each entry's Value is used, and the key is ignored.
                xhj.Jhw package = item.Value;
                // kind is one of two strings, chosen by whether fnrt() of the package's
                // ImportPackageAction equals the string from qESJ(2338).
                var kind = DfF.nf1.i2JE(package.ImportPackageAction.fnrt().Equals(fraD.xraI.qESJ(2338)) ? fraD.xraI.qESJ(36326) : fraD.xraI.qESJ(36348));
                var actionText = K75v(package);
                builder.AppendFormat(fraD.xraI.qESJ(98054), actionText, kind, package.ImportPackageAction.jnjj(), Environment.NewLine);
            }
            builder.Append(Environment.NewLine);
        }
        private static string K75v(object package)
        {
            // The argument is cast to xhj.Jhw, so any other type throws InvalidCastException. j75p
            // always passes a Jhw.
            ImportPackageAction action = ((xhj.Jhw)package).Action;
            switch (action)
            {
                case ImportPackageAction.Add: return DfF.nf1.i2JE(fraD.xraI.qESJ(37520));
                case ImportPackageAction.Overwrite: return DfF.nf1.i2JE(fraD.xraI.qESJ(28162));
                case ImportPackageAction.Ignore: return DfF.nf1.i2JE(fraD.xraI.qESJ(96534));
                // Any Action other than Add, Overwrite or Ignore yields an empty string, which
                // leaves that slot of the package line blank.
                default: return "";
            }
        }
        internal static bool d2g()
        {
            // Returns true while the static instance field is null. u2N returns that same field.
            return instance == null;
        }
        internal static Rvb u2N()
        {
            return instance;
        }
    }
}
