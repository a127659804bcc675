/*
 * Shows the five team package filters as radio items and moves a single selection between them.
 * The constructor marks the item whose filter equals the starting one and records a two-way map
 * between items and filters. OnItemChanged uses the forward lookup to find the clicked filter and
 * the reverse lookup to clear the previous item, then switches Team and raises the change event.
 */
namespace oVG
{
	using System;

	public class nVq: dVH.OVU
	{
	    // Fields
	    private readonly TwoWayCollections.TwoWayDictionary<ContextMenuItems.CheckBoxMenuItem, Quaratia.Platform.TeamPackageFilter> teamItems;
	    private Quaratia.Platform.TeamPackageFilter team;

	    // Properties
	    public Quaratia.Platform.TeamPackageFilter Team {
	        get {
	            return this.team;
	        }
	        // The setter raises nothing itself; after construction only OnItemChanged changes the
	        // filter, and it raises the event afterwards.
	        private set {
	            this.team = value;
	        }
	    }

	    // Constructors
	    public nVq(Quaratia.Platform.TeamPackageFilter filter, System.String allSuffix)
	    {
	        Lraj.eraw.uYtZJ6();
	        this.Team = filter;
	        TwoWayCollections.TwoWayDictionary<ContextMenuItems.CheckBoxMenuItem, Quaratia.Platform.TeamPackageFilter> items = new TwoWayCollections.TwoWayDictionary<ContextMenuItems.CheckBoxMenuItem, Quaratia.Platform.TeamPackageFilter>();
	        // Only this first item's text gets the caller's suffix; each item starts selected when
	        // its filter equals the starting one.
	        ContextMenuItems.CheckBoxMenuItem allItem = base.AddItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33388) + allSuffix), this.Team == Quaratia.Platform.TeamPackageFilter.All, Quaratia.Client.WindowlessControls.SelectedType.Radio, null);
	        items[allItem] = Quaratia.Platform.TeamPackageFilter.All;
	        ContextMenuItems.CheckBoxMenuItem availableItem = base.AddItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33400)), this.Team == Quaratia.Platform.TeamPackageFilter.AvaibleForCheckOut, Quaratia.Client.WindowlessControls.SelectedType.Radio, null);
	        items[availableItem] = Quaratia.Platform.TeamPackageFilter.AvaibleForCheckOut;
	        ContextMenuItems.CheckBoxMenuItem checkedOutByMeItem = base.AddItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33450)), this.Team == Quaratia.Platform.TeamPackageFilter.CheckedOutByMe, Quaratia.Client.WindowlessControls.SelectedType.Radio, null);
	        items[checkedOutByMeItem] = Quaratia.Platform.TeamPackageFilter.CheckedOutByMe;
	        ContextMenuItems.CheckBoxMenuItem externalItem = base.AddItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33488)), this.Team == Quaratia.Platform.TeamPackageFilter.ExternalCheckedOut, Quaratia.Client.WindowlessControls.SelectedType.Radio, null);
	        items[externalItem] = Quaratia.Platform.TeamPackageFilter.ExternalCheckedOut;
	        ContextMenuItems.CheckBoxMenuItem conflictedItem = base.AddItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33534)), this.Team == Quaratia.Platform.TeamPackageFilter.Conflicted, Quaratia.Client.WindowlessControls.SelectedType.Radio, null);
	        items[conflictedItem] = Quaratia.Platform.TeamPackageFilter.Conflicted;
	        this.teamItems = items;
	        // Laid out once, after all five items are queued, so the menu width fits the widest of
	        // them.
	        this.LayoutItems();
	    }

	    // Methods
	    protected override void OnItemChanged(object sender, P57.H55 e)
	    {
	        ContextMenuItems.CheckBoxMenuItem item = (ContextMenuItems.CheckBoxMenuItem) sender;
	        Quaratia.Platform.TeamPackageFilter value = this.teamItems[item];
	        // Clicking the item that is already current changes nothing and raises no event.
	        if (value == this.Team)
	        {
	            return;
	        }
	        // Example: with Team at All and the Conflicted item clicked, the All item is cleared,
	        // Conflicted is marked, Team becomes Conflicted and subscribers are notified.
	        this.teamItems.GetKeyFromValue(this.Team).Selected = false;
	        item.Selected = true;
	        this.Team = value;
	        this.RaiseChanged();
	    }
	}
}
