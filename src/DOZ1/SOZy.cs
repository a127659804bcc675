using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UO8i;

namespace DOZ1
{
    /// <summary>
    /// Build A's interaction styles: the style of each interaction state (mouse over, selected
    /// and so on) keyed by the state name. Styles whose state is not known yet wait in a pending
    /// list until ApplyPendingStyles applies them. Build C holds the same class as wmY.fmF.
    /// </summary>
    public class SOZy : IEnumerable<zO8b>
    {
        private readonly Dictionary<string, zO8b> stateStyles = new Dictionary<string, zO8b>();
        private List<zO8b> unappliedStyles;

        public SOZy()
        {
        }

        public SOZy(IEnumerable<ValueTypes.ValuePair<string, zO8b>> states)
        {
            foreach (ValueTypes.ValuePair<string, zO8b> state in states)
            {
                stateStyles[state.First] = state.Second;
            }
        }

        /// <summary>
        /// Styles given here are only held as pending; an empty input leaves nothing pending.
        /// </summary>
        public SOZy(IEnumerable<zO8b> pendingStyles)
        {
            List<zO8b> list = pendingStyles.ToList();
            if (list.Count > 0)
            {
                unappliedStyles = list;
            }
        }

        /// <summary>
        /// Moves the pending styles in under their own names, later duplicates overwriting earlier
        /// ones; a second call does nothing.
        /// </summary>
        public void ApplyPendingStyles()
        {
            if (unappliedStyles == null)
            {
                return;
            }
            foreach (zO8b style in unappliedStyles)
            {
                stateStyles[style.Name] = style;
            }
            unappliedStyles = null;
        }

        /// <summary>True when no state style holds any setting.</summary>
        public bool IsEmpty()
        {
            return stateStyles.Values.All(style => style.IsEmpty());
        }

        public override bool Equals(object other)
        {
            SOZy styles = other as SOZy;
            if (styles == null || stateStyles.Count != styles.stateStyles.Count)
            {
                return false;
            }
            // Only the styles are compared, not the state names they are kept under.
            return stateStyles.Values.All(style => styles.stateStyles.Values.Contains(style));
        }

        public override int GetHashCode()
        {
            int hash = 1;
            foreach (zO8b style in stateStyles.Values)
            {
                hash = hash * 397 ^ style.GetHashCode();
            }
            return hash;
        }

        public IEnumerator<zO8b> GetEnumerator()
        {
            return stateStyles.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
