/*
 * Shows annotation text that cannot be edited, inside a callout view. CreateEditor builds a
 * CalloutTextView from the alternate flag given at construction and keeps a reference to it.
 * ReadOnly always reports true. SetText wraps plain text in a styled attributed string, gives it
 * to the text editor and then refreshes the header's visibility.
 */
using Quaratia.Platform;
using iO8F;

namespace AnnotationEditor.ReadOnlyFields
{
    public partial class ReadOnlyAnnotationField : Fields.AnnotationField
    {
        /// <summary>
        /// Set once in the constructor and passed to every CalloutTextView that CreateEditor makes.
        /// </summary>
        private readonly bool isAlternate;
        /// <summary>
        /// Holds the view most recently built by CreateEditor, and stays null until that runs.
        /// </summary>
        private Callouts.CalloutTextView calloutView;
        /// <summary>
        /// Computed once, when the type is first initialized.
        /// </summary>
        public static readonly string PrimaryId = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(57180));
        public static readonly string SecondaryId = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(57206));

        public ReadOnlyAnnotationField(string head, bool isAlternate) : base(head)
        {
            this.isAlternate = isAlternate;
        }

        public bool IsAlternate()
        {
            return this.isAlternate;
        }

        protected override XOFN.YOFg CreateEditor()
        {
            Callouts.CalloutTextView view = new Callouts.CalloutTextView(this.isAlternate);
            this.calloutView = view;
            return view;
        }

        /// <summary>
        /// The setter discards any value, so the field cannot be made editable.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public void SetText(string text)
        {
            // A new attributed string is made on each call, so earlier text and styling are
            // replaced, not merged.
            c17M.P17A attributedString = mIKp.QIK2.EIlf.t170();
            attributedString.Text = text;
            FilledTextStyle textStyle = new FilledTextStyle(lLQ0.ELQe.ULf1(57142), false);
            // The color is read from TextBoxTextColor each time SetText runs.
            textStyle.ForeGroundFill = new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().TextBoxTextColor);
            attributedString.w17H(textStyle);
            this.GetTextEditor().AttributedString = attributedString;
            this.UpdateHeaderVisibility();
        }
    }
}
