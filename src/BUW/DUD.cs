using Quaratia.Utils;

namespace BUW
{
    /// <summary>
    /// One override request handed down an object's overridable values (build C; the readable
    /// twin is Quaratia.PluggableStatefulAPI.Events.OverrideRequest).
    /// </summary>
    public class DUD
    {
        private readonly OverridableAction Kind;

        /// <summary>The override layer the request is for.</summary>
        public readonly int JTWm;

        /// <summary>Forced: a disable drops the layer even when it is not the top one.</summary>
        public readonly bool eTWW;

        /// <summary>Whether the request is passed on to the contained objects.</summary>
        public readonly bool aTWB;

        public bool Override => Kind == OverridableAction.Override;

        public bool Disable => Kind == OverridableAction.Disable;

        public bool Enable => Kind == OverridableAction.Enable;

        /// <summary>
        /// True for both Reset and HardReset; fTW0 tells them apart.
        /// </summary>
        public bool Reset => Kind == OverridableAction.Reset || Kind == OverridableAction.HardReset;

        public bool fTW0() => Kind == OverridableAction.HardReset;

        /// <summary>
        /// Propagation defaults to on and forcing to off.
        /// </summary>
        public DUD(OverridableAction kind, int id, bool isForced = false, bool propagate = true)
        {
            Kind = kind;
            eTWW = isForced;
            JTWm = id;
            aTWB = propagate;
        }
    }
}
