/*
 * Wraps a document-model InlineLink and exposes its text.
 */
namespace RPE.GeneratedCode.InlineUI
{
    public class InlineLinkWidget : EgS.ogZ
    {
        internal InlineLinkWidget(Quaratia.DocumentModel.Objects.InlineLink link) : base(link)
        {

        }

        /// <summary>
        /// Read from the underlying InlineLink at each access, so it always reflects the current
        /// text.
        /// </summary>
        public string Text
        {
            get
            {
                return this.f1D<Quaratia.DocumentModel.Objects.InlineLink>().Text;
            }
        }
    }
}
