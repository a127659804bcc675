/*
 * Builds a menu whose three items toggle bits of an AnnotationFieldFilter value. The constructor
 * creates the items for Text, Ix and Both, marks each as selected from the matching l1RN check on
 * the starting filter, and lays them out. A click finds the clicked item's value, XORs it into
 * Filter, refreshes every item's state, and then notifies listeners.
 */
using Quaratia.Client.WindowlessControls;
using Quaratia.Platform;
using static AIVB.sIVi;
using FilterMenus;
using lLQ0;
using V6f;
using XOFN;
using TwoWayCollections;
using b14t;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;

namespace AnnotationFilterMenus
{
    public class AnnotationFieldFilterMenu : FilterMenuBase
    {
        /// <summary>
        /// Lookups go both ways: a click maps an item to its flag value, and UpdateItems maps a
        /// flag value back to its item.
        /// </summary>
        TwoWayDictionary<FilterMenuItem, AnnotationFieldFilter> annotationTypeMapper;

        public AnnotationFieldFilter Filter { get; private set; }

        public AnnotationFieldFilterMenu(AnnotationFieldFilter filter)
        {
            Filter = filter;

            this.annotationTypeMapper = new TwoWayDictionary<FilterMenuItem, AnnotationFieldFilter>()
            {
                [CreateItem(UIVh(ELQe.ULf1(32298)), l1RN.Text(filter), SelectedType.AltText, UIVh(ELQe.ULf1(32340)))]
                    = AnnotationFieldFilter.Text,
                [CreateItem(UIVh(ELQe.ULf1(32382)), l1RN.Ix(filter), SelectedType.AltText, UIVh(ELQe.ULf1(32426)))]
                    = AnnotationFieldFilter.Ix,
                [CreateItem(UIVh(ELQe.ULf1(32470)), l1RN.Both(filter), SelectedType.AltText, UIVh(ELQe.ULf1(32498)))]
                    = AnnotationFieldFilter.Both,
            };

            LayoutItems();
        }
        internal void UpdateItems()
        {
            var zz = l1RN.Text(Filter);
            var ss = l1RN.Ix(Filter);
            // The Both item is visible only while l1RN.Text and l1RN.Ix give the same result for
            // the current filter.
            this.annotationTypeMapper.GetKeyFromValue(AnnotationFieldFilter.Both).Visible = zz == ss;

            this.annotationTypeMapper.GetKeyFromValue(AnnotationFieldFilter.Both).Selected = l1RN.Both(Filter);

            this.annotationTypeMapper.GetKeyFromValue(AnnotationFieldFilter.Ix).Selected = Filter.HasFlag(AnnotationFieldFilter.Ix);

            this.annotationTypeMapper.GetKeyFromValue(AnnotationFieldFilter.Text).Selected = Filter.HasFlag(AnnotationFieldFilter.Text);
        }
        protected override void OnItemClicked(object sender, c14w e)
        {
            var op = sender as FilterMenuItem;
            var val = annotationTypeMapper[op];
            // XOR toggles the item's bits, so clicking the same item twice brings Filter back to
            // its earlier value.
            Filter = Filter ^ val;

            // Items are resynced before listeners are notified, so handlers see a menu that
            // already matches the new Filter.
            UpdateItems();

            RaiseFilterChanged();
        }
    }
}
