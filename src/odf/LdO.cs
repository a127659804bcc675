using System;
using System.Collections.Generic;

namespace odf
{
    /// <summary>
    /// The saved view states of the open tabs (build C), by tab id.
    /// </summary>
    public static class LdO
    {
        private static readonly Dictionary<Guid, Kd0.Bdt> states = new Dictionary<Guid, Kd0.Bdt>();

        /// <summary>Keeps the state of the tab, replacing what was kept for it.</summary>
        public static void LOC(Guid tabId, Kd0.Bdt state)
        {
            states[tabId] = state;
        }

        /// <summary>The kept state of the tab; null when none was kept.</summary>
        public static Kd0.Bdt SOb(Guid tabId)
        {
            Kd0.Bdt state;
            return states.TryGetValue(tabId, out state) ? state : null;
        }

        /// <summary>Forgets the state of the tab.</summary>
        public static void QOD(Guid tabId)
        {
            states.Remove(tabId);
        }

        /// <summary>Forgets every kept state.</summary>
        public static void ROZ()
        {
            states.Clear();
        }
    }
}
