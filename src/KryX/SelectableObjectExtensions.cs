/*
 * Extension helpers over a sequence of SelectableObject that read out the items of the selected
 * entries and mark the entries holding a given item as selected.
 */
using System.Collections.Generic;
using jryD;
namespace KryX
{
    public static class SelectableObjectExtensions
    {
        public static IEnumerable<T> SelectedItems<T>(
          this IEnumerable<SelectableObject> a)
        {
            return FHt.jHD.j2EX<T>(FHt.jHD.Select<SelectableObject, object>(FHt.jHD.G2Em<SelectableObject>(a, new kHp.VHP<SelectableObject, bool>(selectObject => selectObject.Selected)), new kHp.VHP<SelectableObject, object>(selectObject => selectObject.GetItem())));
        }
        public static void SelectItem<TItem>(this IEnumerable<SelectableObject> a, TItem item)
        {
            foreach (SelectableObject selectableObject in a)
            {
                // Comparison is by reference, so a boxed value-type item or an equal but distinct
                // string does not match; every match is selected and no entry is cleared.
                if (selectableObject.GetItem() == (object)item)
                    selectableObject.Selected = true;
            }
        }
    }
}
