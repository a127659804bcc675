/*
 * Event data that carries a list of page Guid and TeamPackageAction pairs together with an online
 * flag. Callers use it to ask whether a page, or a page paired with a given action, is on that
 * list.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Saving;
using FHt;
using Kdn;
using Lraj;
using SzW;

namespace dDZ
{
	public class YDB : EventArgs
	{
		private readonly List<ValueTypes.ValuePair<Guid, TeamPackageAction>> teamSharedItems;

		public readonly bool online;

		public YDB(IEnumerable<ValueTypes.ValuePair<Guid, TeamPackageAction>> teamSharedItems, bool online = false)
		{
			eraw.uYtZJ6();
			
			// The pairs are copied into a new list, so later changes to the caller's collection do
			// not change this event's contents.
			this.teamSharedItems = new List<ValueTypes.ValuePair<Guid, TeamPackageAction>>(teamSharedItems);
			this.online = online;
		}

		public YDB(Guid page, TeamPackageAction action, bool online = false)
		{
			eraw.uYtZJ6();
			teamSharedItems = jHD.B2eT(new ValueTypes.ValuePair<Guid, TeamPackageAction>(page, action));
			this.online = online;
		}

		public bool PageOnPackageList(Guid pageGuid)
		{
			return jHD.D21i(jHD.W2Ep(teamSharedItems), pageGuid);
		}

		public bool PageOnPackageList(rz2 page)
		{
			// A null page gives false instead of being looked up.
			if (page != null)
			{
				return PageOnPackageList(page.PFVq());
			}
			return false;
		}

		/// <summary>
		/// Gives false for a null object; otherwise a single pair must match both the object's Guid
		/// and the action.
		/// </summary>
		public bool PageAndActionInPackageList(rz2 obj, TeamPackageAction action)
		{
			if (obj == null)
			{
				return false;
			}
			return jHD.b2eI(teamSharedItems, (ValueTypes.ValuePair<Guid, TeamPackageAction> pair) => pair.First == obj.PFVq() && pair.Second == action);
		}
	}
}
