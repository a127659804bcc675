/*
 * Carries a list of id and TeamPackageAction pairs plus a forced flag, and answers whether a given
 * id, object, or object with a given action is among them. Objects are matched through the id
 * their WCEd() returns.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Saving;
using gzw;
using oP8;
using VxDz;
using Wgh;

namespace Quaratia.Team
{
    public class TeamPackageActionsEventArgs : EventArgs
    {
        /// <summary>
        /// Each instance owns its list, because both constructors build a new one instead of
        /// keeping the caller's sequence.
        /// </summary>
        private readonly List<ValueTypes.ValuePair<Guid, TeamPackageAction>> actions;

        public readonly bool IsForced;

        public TeamPackageActionsEventArgs(IEnumerable<ValueTypes.ValuePair<Guid, TeamPackageAction>> actions, bool isForced = false)
        {
            txDm.oWct5B();
            // Because the sequence is copied, later changes to it do not show up here. A null
            // sequence makes the List constructor throw ArgumentNullException.
            this.actions = new List<ValueTypes.ValuePair<Guid, TeamPackageAction>>(actions);
            IsForced = isForced;
        }

        public TeamPackageActionsEventArgs(Guid id, TeamPackageAction action, bool isForced = false)
        {
            txDm.oWct5B();
            actions = zgc.WTqS(new ValueTypes.ValuePair<Guid, TeamPackageAction>(id, action));
            IsForced = isForced;
        }

        public bool ContainsId(Guid id)
        {
            return zgc.zT4Q<Guid>(zgc.uTuL<Guid, TeamPackageAction>(actions), id);
        }

        public bool ContainsObject(qzn obj)
        {
            // A null object yields false instead of being asked for its id.
            return (obj == null) ? false : ContainsId(obj.WCEd());
        }

        public bool ContainsAction(qzn obj, TeamPackageAction action)
        {
            PairMatcher matcher = new PairMatcher
            {
                obj = obj,
                action = action
            };
            // This check runs before any pair is tested, so Matches never calls WCEd on a null
            // object.
            if (matcher.obj == null)
            {
                return false;
            }
            return zgc.WTqi(actions, matcher.Matches);
        }

        /// <summary>
        /// The names build C's callers use for ContainsId, ContainsObject and IsForced.
        /// </summary>
        public bool Y08e(Guid id)
        {
            return ContainsId(id);
        }

        public bool f08c(qzn obj)
        {
            return ContainsObject(obj);
        }

        public bool s08n
        {
            get { return IsForced; }
        }

        private sealed class PairMatcher
        {
            public qzn obj;

            public TeamPackageAction action;

            public PairMatcher()
            {
                txDm.oWct5B();
            }

            internal bool Matches(ValueTypes.ValuePair<Guid, TeamPackageAction> pair)
            {
                // A pair counts only when both its id and its action equal the target, and the
                // object's id is fetched again for every pair tested.
                if (pair.First == obj.WCEd())
                {
                    return pair.Second == action;
                }
                return false;
            }
        }
    }
}
