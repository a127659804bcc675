using System;
using System.Collections.Generic;

namespace WyQy
{
    /// <summary>
    /// Build A's package cache for one load from a document file (Jymw.IymE): packages it does not
    /// hold yet are loaded from the file with this cache passed on.
    /// </summary>
    public class WyQI : eOKA.DOKO
    {
        private readonly Jymw.IymE file;
        private readonly bool keepState;
        private readonly Dictionary<KeyValuePair<Guid, Guid>, cOam.GOad> packages = new Dictionary<KeyValuePair<Guid, Guid>, cOam.GOad>();

        public WyQI(Jymw.IymE file, bool keepState)
        {
            this.file = file;
            this.keepState = keepState;
        }

        public cOam.GOad this[Guid packageId, Guid revisionId]
        {
            get
            {
                cOam.GOad package;
                return packages.TryGetValue(new KeyValuePair<Guid, Guid>(packageId, revisionId), out package) ? package : null;
            }
            set
            {
                packages[new KeyValuePair<Guid, Guid>(packageId, revisionId)] = value;
            }
        }

        public bool ContainsKey(Guid packageId, Guid revisionId, bool loadedOnly)
        {
            cOam.GOad package;
            return packages.TryGetValue(new KeyValuePair<Guid, Guid>(packageId, revisionId), out package) && (!loadedOnly || package != null);
        }

        public cOam.GOad tL66(Guid packageId, Guid revisionId, cOam.GOad template)
        {
            cOam.GOad package = file.Lyhs(packageId, keepState, this, revisionId, template);
            this[packageId, revisionId] = package;
            return package;
        }

        public wORE.RORG iL6P(Guid packageId, Guid revisionId)
        {
            return this[packageId, revisionId] ?? tL66(packageId, revisionId, null);
        }
    }
}
