using AdaptiveView = global::dln.ulx;
namespace Quaratia.Epub.Components
{
    public class AdaptiveViewItem : Htz.utm
    {
        private readonly AdaptiveView view;

        /// <summary>
        /// One row per view (AdaptiveViewList.AdaptiveViews); the row's text and check state keep
        /// the check box's defaults.
        /// </summary>
        public AdaptiveViewItem(AdaptiveView view)
        {
            this.view = view;
        }

        /// <summary>
        /// The view this checklist row stands for.
        /// </summary>
        public AdaptiveView View => view;
    }
}
