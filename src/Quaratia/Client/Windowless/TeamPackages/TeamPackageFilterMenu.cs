/*
 * Builds a radio-style menu of five team-package filters and keeps track of the current one. Each
 * check box is paired with its filter in a two-way map. A press looks up the new filter from the
 * box, and the old box from the old filter, then swaps the selection and notifies the base class.
 */
using Quaratia.Client.NutMessages;
using Quaratia.Client.WindowlessControls;
using Quaratia.Platform;
using TwoWayCollections;

namespace Quaratia.Client.Windowless.TeamPackages
{
    public class TeamPackageFilterMenu : FilterMenuBase
    {
        /// <summary>
        /// Pairs each check box with its filter. The pairing lets a pressed box give its filter,
        /// and the current filter give back its box.
        /// </summary>
        private readonly TwoWayDictionary<CheckBoxControl, TeamPackageFilter> filterItems;

        private TeamPackageFilter team;

        public TeamPackageFilter Team
        {
            get
            {
                return this.team;
            }
            private set
            {
                this.team = value;
            }
        }

        public TeamPackageFilterMenu(TeamPackageFilter a, string b)
        {
            this.Team = a;
            TwoWayDictionary<CheckBoxControl, TeamPackageFilter> c = new TwoWayDictionary<CheckBoxControl, TeamPackageFilter>();
            // Only the box whose filter equals the starting Team is checked. The caller's text b
            // is appended to the All label.
            CheckBoxControl d = base.AddCheckBox(Strings.StatusBar_TeamPackageFilter_Show + b, this.Team == TeamPackageFilter.All, SelectedType.Radio, null);
            c[d] = TeamPackageFilter.All;
            CheckBoxControl e = base.AddCheckBox(Strings.StatusBar_TeamPackageFilter_AvailableForCheckout, this.Team == TeamPackageFilter.AvaibleForCheckOut, SelectedType.Radio, null);
            c[e] = TeamPackageFilter.AvaibleForCheckOut;
            CheckBoxControl f = base.AddCheckBox(Strings.StatusBar_TeamPackageFilter_CheckedOutByMe, this.Team == TeamPackageFilter.CheckedOutByMe, SelectedType.Radio, null);
            c[f] = TeamPackageFilter.CheckedOutByMe;
            CheckBoxControl g = base.AddCheckBox(Strings.StatusBar_TeamPackageFilter_CheckedOutByOthers, this.Team == TeamPackageFilter.ExternalCheckedOut, SelectedType.Radio, null);
            c[g] = TeamPackageFilter.ExternalCheckedOut;
            CheckBoxControl h = base.AddCheckBox(Strings.StatusBar_TeamPackageFilter_Conflicted, this.Team == TeamPackageFilter.Conflicted, SelectedType.Radio, null);
            c[h] = TeamPackageFilter.Conflicted;
            this.filterItems = c;
            base.ApplyItems();
        }

        protected override void OnItemPressed(object a, ButtonPressedEventArgs b)
        {
            CheckBoxControl a2 = (CheckBoxControl)a;
            TeamPackageFilter a3 = this.filterItems[a2];
            // Pressing the box that is already selected does nothing, so no change event is
            // raised.
            if (a3 == this.Team)
            {
                return;
            }
            // Unchecks the previously selected box, found by reverse lookup, before checking the
            // new one, so one box stays checked.
            this.filterItems.GetKeyFromValue(this.Team).Selected = false;
            a2.Selected = true;
            this.Team = a3;
            // Raised after Team is updated, so handlers read the new filter.
            base.RaiseFilterChanged();
        }
    }
}
