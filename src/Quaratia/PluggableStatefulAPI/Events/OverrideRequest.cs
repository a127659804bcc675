/*
 * An immutable request to override, disable, enable or reset the item identified by Id, with flags
 * for forcing it and for passing it on; by default it is not forced and is propagated.
 */
using Quaratia.Utils;

namespace Quaratia.PluggableStatefulAPI.Events
{
    public class OverrideRequest
    {
        public readonly OverridableAction Kind;
        public readonly int Id;
        public readonly bool IsForced;
        public readonly bool Propagate;

        public bool Override => Kind == OverridableAction.Override;
        public bool Disable => Kind == OverridableAction.Disable;
        public bool Enable => Kind == OverridableAction.Enable;
        /// <summary>
        /// True for both soft and hard resets; IsHardReset tells the two apart.
        /// </summary>
        public bool Reset => Kind == OverridableAction.Reset || Kind == OverridableAction.HardReset;

        public bool IsHardReset() => Kind == OverridableAction.HardReset;

        public OverrideRequest(OverridableAction kind, int id, bool isForced = false, bool propagate = true)
        {
            Kind = kind;
            IsForced = isForced;
            Id = id;
            Propagate = propagate;
        }
    }
}
