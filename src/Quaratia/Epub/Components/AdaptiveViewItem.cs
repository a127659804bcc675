using AdaptiveView = global::dln.ulx;
namespace Quaratia.Epub.Components
{
    public class AdaptiveViewItem : CheckListItem
    {
        private readonly AdaptiveView view;

        /// <summary>
        /// The view this checklist row stands for.
        /// </summary>
        public AdaptiveView View => view;
    }
}
