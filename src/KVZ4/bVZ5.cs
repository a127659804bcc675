/*
 * Immutable record of one OverridableAction applied at an index, with flags for forcing and
 * propagation; the boolean properties test which action it holds.
 */
using Quaratia.Utils;

namespace KVZ4
{
    public class bVZ5
    {
        public readonly OverridableAction Action;
        public readonly int Index;
        public readonly bool IsForced;
        public readonly bool IsPropagated;

        public bool Override { get { return Action == OverridableAction.Override; } }
        public bool Disable { get { return Action == OverridableAction.Disable; } }
        public bool Enable { get { return Action == OverridableAction.Enable; } }
        /// <summary>
        /// Plain and hard resets both count here; HardReset() tells the hard one apart.
        /// </summary>
        public bool Reset { get { return Action == OverridableAction.Reset || Action == OverridableAction.HardReset; } }

        public bool HardReset()
        {
            return Action == OverridableAction.HardReset;
        }

        /// <summary>
        /// By default an action is not forced and is propagated.
        /// </summary>
        public bVZ5(
            OverridableAction a,
            int b,
            bool c = false,
            bool d = true
            )
        {
            Action = a;
            Index = b;
            IsForced = c;
            IsPropagated = d;
        }
    }
}
