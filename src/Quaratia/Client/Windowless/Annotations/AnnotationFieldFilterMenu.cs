/*
 * Shows three check boxes for an annotation field filter value and keeps them in step with it.
 * Each box maps to one filter value through a two-way dictionary. A press flips that value's bits
 * in Filter, recomputes every box from the result and then raises FilterChanged.
 */
using Quaratia.Client.NutMessages;
using Quaratia.Client.WindowlessControls;
using Quaratia.Platform;

namespace Quaratia.Client.Windowless.Annotations
{
    public class AnnotationFieldFilterMenu : FilterMenuBase
    {
        public AnnotationFieldFilter Filter
        {
            get
            {
                return this.filter;
            }
            private set
            {
                this.filter = value;
            }
        }

        /// <summary>
        /// Two-way map: a press finds its filter value by box, and UpdateItems finds the box by
        /// filter value.
        /// </summary>
        private readonly BiDiDictionary<CheckBoxControl, AnnotationFieldFilter> filterItems;

        private AnnotationFieldFilter filter;

        public AnnotationFieldFilterMenu(AnnotationFieldFilter a)
        {
            this.Filter = a;
            BiDiDictionary<CheckBoxControl, AnnotationFieldFilter> d = new BiDiDictionary<CheckBoxControl, AnnotationFieldFilter>();
            // Initial ticks come from ToggleModifications applied to the starting filter; the
            // boxes are only staged here until ApplyItems at the end.
            CheckBoxControl b = base.AddCheckBox(Strings.StatusBar_PreferencesItem_Text, ToggleModifications.Text(this.Filter), SelectedType.AltText, Strings.StatusBar_PreferencesItem_Text_ToolTip);
            d[b] = AnnotationFieldFilter.Text;
            CheckBoxControl c = base.AddCheckBox(Strings.StatusBar_PreferencesItem_Ix, ToggleModifications.Ix(this.Filter), SelectedType.AltText, Strings.StatusBar_PreferencesItem_Ix_ToolTip);
            d[c] = AnnotationFieldFilter.Ix;
            CheckBoxControl d2 = base.AddCheckBox(Strings.StatusBar_PreferencesItem_TextAndIx, ToggleModifications.Both(this.Filter), SelectedType.AltText, Strings.StatusBar_PreferencesItem_TextAndIx_ToolTip);
            d[d2] = AnnotationFieldFilter.Both;
            this.filterItems = d;
            base.ApplyItems();
        }

        internal void UpdateItems()
        {
            // Each box is recomputed from Filter rather than toggled, so the display follows the
            // stored value whichever box was pressed.
            this.filterItems.GetKeyFromValue(AnnotationFieldFilter.Text).Selected = this.Filter.HasFlag(AnnotationFieldFilter.Text);
            this.filterItems.GetKeyFromValue(AnnotationFieldFilter.Ix).Selected = this.Filter.HasFlag(AnnotationFieldFilter.Ix);
            this.filterItems.GetKeyFromValue(AnnotationFieldFilter.Both).Selected = ToggleModifications.Both(this.Filter);
            // The Both box is shown only when ToggleModifications gives the same answer for Text
            // and for Ix.
            this.filterItems.GetKeyFromValue(AnnotationFieldFilter.Both).Visible = ToggleModifications.Text(this.Filter) == ToggleModifications.Ix(this.Filter);
        }

        protected override void OnItemPressed(object a, ButtonPressedEventArgs b)
        {
            CheckBoxControl a2 = (CheckBoxControl)a;
            AnnotationFieldFilter a3 = this.filterItems[a2];
            // XOR flips only the bits in the pressed item's value, so pressing the same box twice
            // restores the earlier filter.
            this.Filter = this.Filter ^ a3;
            // Boxes are refreshed before listeners are told, so handlers that read the menu see
            // state matching the new Filter.
            this.UpdateItems();
            base.RaiseFilterChanged();
        }
    }
}
