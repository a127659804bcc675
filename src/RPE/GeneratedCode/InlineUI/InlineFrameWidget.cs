/*
 * Wraps a document-model InlineFrame. It caches a target built from the frame's DefaultTarget and
 * can set the page the frame renders.
 */
namespace RPE.GeneratedCode.InlineUI
{
    public class InlineFrameWidget : EgS.ogZ
    {
        internal InlineFrameWidget(Quaratia.DocumentModel.Objects.InlineFrame frame):base(frame)
        {

        }

        private pU2.UUJ target;

        /// <summary>
        /// Built from DefaultTarget on first read and then reused, so later changes to
        /// DefaultTarget are not seen.
        /// </summary>
        public pU2.UUJ Target{get{
            if (target == null) {
                var frame = this.f1D<Quaratia.DocumentModel.Objects.InlineFrame>();
                target = new pU2.UUJ(frame.DefaultTarget);
            }
            return target;
        }}

        public void SetPageForRender(mgc.pgN page)
        {
            // Stores the page's IyUx object, not the page wrapper itself, on the frame.
            this.f1D<Quaratia.DocumentModel.Objects.InlineFrame>().PageForRender = page.f1D<qyUr.IyUx>();

        }
    }
}
