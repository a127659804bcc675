/*
 * Shows annotation field filter flags as three toggle items, each with a hint. Each click XORs the
 * clicked item's flag value into the stored filter. RefreshItems then re-derives every item's
 * check state, and whether the Both item is visible, from the new filter before subscribers are
 * notified.
 */
namespace vVu
{
	public class nV6: dVH.OVU
	{
	    // Fields
	    private readonly TwoWayCollections.TwoWayDictionary<ContextMenuItems.CheckBoxMenuItem, Quaratia.Platform.AnnotationFieldFilter> filterItems;
	    private Quaratia.Platform.AnnotationFieldFilter filter;

	    // Properties
	    public Quaratia.Platform.AnnotationFieldFilter TDO()
	    {
	        return this.filter;
	    }

	    /// <summary>
	    /// Stores the value without touching the items or raising the event; OnItemChanged does
	    /// both afterwards.
	    /// </summary>
	    private void SetFilter(Quaratia.Platform.AnnotationFieldFilter value)
	    {
	        this.filter = value;
	    }

	    // Constructors
	    public nV6(Quaratia.Platform.AnnotationFieldFilter filter)
	    {
	        Lraj.eraw.uYtZJ6();
	        this.SetFilter(filter);
	        TwoWayCollections.TwoWayDictionary<ContextMenuItems.CheckBoxMenuItem, Quaratia.Platform.AnnotationFieldFilter> items = new TwoWayCollections.TwoWayDictionary<ContextMenuItems.CheckBoxMenuItem, Quaratia.Platform.AnnotationFieldFilter>();
	        // Starting check states come from l50.i5Q helpers applied to the initial filter, and
	        // the last argument is each item's hint.
	        ContextMenuItems.CheckBoxMenuItem textItem = base.AddItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33160)), l50.i5Q.Text(this.TDO()), Quaratia.Client.WindowlessControls.SelectedType.AltText, DfF.nf1.i2JE(fraD.xraI.qESJ(33202)));
	        items[textItem] = Quaratia.Platform.AnnotationFieldFilter.Text;
	        ContextMenuItems.CheckBoxMenuItem interactionItem = base.AddItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33244)), l50.i5Q.Ix(this.TDO()), Quaratia.Client.WindowlessControls.SelectedType.AltText, DfF.nf1.i2JE(fraD.xraI.qESJ(33288)));
	        items[interactionItem] = Quaratia.Platform.AnnotationFieldFilter.Ix;
	        ContextMenuItems.CheckBoxMenuItem bothItem = base.AddItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33332)), l50.i5Q.Both(this.TDO()), Quaratia.Client.WindowlessControls.SelectedType.AltText, DfF.nf1.i2JE(fraD.xraI.qESJ(33360)));
	        items[bothItem] = Quaratia.Platform.AnnotationFieldFilter.Both;
	        this.filterItems = items;
	        this.LayoutItems();
	    }

	    // Methods
	    internal void RefreshItems()
	    {
	        // The Text and Ix items mirror their own flag through HasFlag, while Both uses the
	        // same helper as at construction.
	        this.filterItems.GetKeyFromValue(Quaratia.Platform.AnnotationFieldFilter.Text).Selected = this.TDO().HasFlag(Quaratia.Platform.AnnotationFieldFilter.Text);
	        this.filterItems.GetKeyFromValue(Quaratia.Platform.AnnotationFieldFilter.Ix).Selected = this.TDO().HasFlag(Quaratia.Platform.AnnotationFieldFilter.Ix);
	        this.filterItems.GetKeyFromValue(Quaratia.Platform.AnnotationFieldFilter.Both).Selected = l50.i5Q.Both(this.TDO());
	        // The Both item is shown only while the Text and Ix helpers agree on the current
	        // filter.
	        this.filterItems.GetKeyFromValue(Quaratia.Platform.AnnotationFieldFilter.Both).Visible = l50.i5Q.Text(this.TDO()) == l50.i5Q.Ix(this.TDO());
	    }

	    protected override void OnItemChanged(object sender, P57.H55 e)
	    {
	        ContextMenuItems.CheckBoxMenuItem item = (ContextMenuItems.CheckBoxMenuItem) sender;
	        Quaratia.Platform.AnnotationFieldFilter value = this.filterItems[item];
	        // XOR toggles the item's flags: clicking the same item twice restores the filter, and
	        // if the filter holds only Text, clicking Text clears it to zero.
	        this.SetFilter(this.TDO() ^ value);
	        // Refreshing before raising the event means handlers see items that already match the
	        // new filter.
	        this.RefreshItems();
	        this.RaiseChanged();
	    }
	}
}
