/*
 * Builds the display description of a remove-sort-from-repeater action and lists the labels of its
 * sort entries.
 */
namespace sg3L
{
    public class IxRemoveSortFromRepeaterAction : ggTZ.kgTX
    {
        /// <summary>
        /// A direct cast, so it throws InvalidCastException if Action holds a different, non-null
        /// action type.
        /// </summary>
        public Quaratia.DocumentModel.Interaction.IxRemoveSortFromRepeaterAction Specific_base { get { return (Quaratia.DocumentModel.Interaction.IxRemoveSortFromRepeaterAction)Action; } }
        protected override void tLKA()
        {
            string tFullDescription = fc8C();

            // Display Widget String
            string tWidgetStr = Specific_base.o1OU(OcJ9());
            // The looked-up text is appended only for a non-empty widget string; an empty string
            // leaves the description exactly as fc8C() returned it.
            if (tWidgetStr.Length > 0) { tFullDescription += AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92210)); }

            // Output
            Rc8R(tFullDescription, tWidgetStr);
            // The base tLKA runs last, after this class has written its output.
            base.tLKA();
        }
        public System.Collections.Generic.IEnumerable<string> LabelList()
        {
            System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Interaction.AddSortToRepeaterInfo> sorts = this.YgTK<Quaratia.DocumentModel.Interaction.AddSortToRepeaterInfo>();
            // Takes the Label of each AddSortToRepeaterInfo entry, then passes the result through
            // two further eVaz.mVap steps keyed on the label itself.
            System.Collections.Generic.IEnumerable<string> labels = eVaz.mVap.VVCV<string>(eVaz.mVap.Select<Quaratia.DocumentModel.Interaction.AddSortToRepeaterInfo, string>(sorts, info => info.Label));
            return eVaz.mVap.vV7r<string, string>(labels, label => label);
        }
        public bool Ascending { get { return Specific_base.b1OM(OcJ9()); } set { Specific_base.f1OO(OcJ9(), value); } }
        public string Label { get { return Specific_base.O1Oq(OcJ9()); } set { Specific_base.w1OA(OcJ9(), value); } }
    }
}
