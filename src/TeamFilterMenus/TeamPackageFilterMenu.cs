/*
 * Radio-style menu for choosing exactly one TeamPackageFilter value. The constructor creates five
 * radio items, selecting the one that equals the starting team, and appends restoreText to the
 * first label. A click on a different item deselects the current item, selects the clicked one,
 * stores its value and raises FilterChanged.
 */
using System.Linq;
using Quaratia.Client.WindowlessControls;
using Quaratia.Platform;
using static AIVB.sIVi;
using FilterMenus;
using lLQ0;
using V6f;
using XOFN;
using TwoWayCollections;
using b14t;

namespace TeamFilterMenus
{
public class TeamPackageFilterMenu : FilterMenuBase
{
	readonly TwoWayDictionary<FilterMenuItem, TeamPackageFilter> teamMapper;
	public TeamPackageFilter Team { get; private set; }
	public TeamPackageFilterMenu(TeamPackageFilter team, string  restoreText)
	{
		Team = team;
		this.teamMapper = new TwoWayDictionary<FilterMenuItem, TeamPackageFilter>()
		{
			[CreateItem(UIVh(ELQe.ULf1(32526) + restoreText) , Team == TeamPackageFilter.All, SelectedType.Radio)]
				= TeamPackageFilter.All,
			[CreateItem(UIVh(ELQe.ULf1(32538))
				, Team == TeamPackageFilter.AvaibleForCheckOut, SelectedType.Radio)]
				= TeamPackageFilter.AvaibleForCheckOut,
			[CreateItem(UIVh(ELQe.ULf1(32588)), Team == TeamPackageFilter.CheckedOutByMe, SelectedType.Radio)]
				= TeamPackageFilter.CheckedOutByMe,
			[CreateItem(UIVh(ELQe.ULf1(32626)), Team == TeamPackageFilter.ExternalCheckedOut, SelectedType.Radio)]
				= TeamPackageFilter.ExternalCheckedOut,
			[CreateItem(UIVh(ELQe.ULf1(32672)), Team == TeamPackageFilter.Conflicted, SelectedType.Radio)]
				= TeamPackageFilter.Conflicted
		};
		LayoutItems();
	}
	protected override void OnItemClicked(object sender, c14w e)
	{
		var item = (FilterMenuItem)sender;
		var val = teamMapper[item];
		// Clicking the item that is already chosen changes nothing and raises no event.
		if (val == Team) return;
		// This must run before Team is reassigned, because the reverse lookup needs the old value
		// to find the item to deselect.
		teamMapper.GetKeyFromValue(Team).Selected = false;
		item.Selected = true;
		Team = val;
		RaiseFilterChanged();
	}
}
}
