/*
 * Describes a folder with a name, a leading ID and child and descendant counts. A static,
 * process-wide cache keyed by GUID is shared by every instance. FromObject turns a GUID string
 * into a folder through Lookup. ClearCache and RemoveFromCache let callers drop cached entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OIE
{
    public class Folder : SzW.rz2
    {
        /// <summary>
        /// These are public fields with no validation, so any caller can set them to any long
        /// value.
        /// </summary>
        public long ChildrenCount;
        public long DescendantsCount;
        private string leadingId;
        private string name;
        private static readonly Dictionary<Guid, Folder> cache = new Dictionary<Guid, Folder>();

        public string LeadingId
        {
            get { return leadingId; }
            set { leadingId = value; }
        }

        public Folder(Guid id, Guid packageId) : base(id, packageId)
        {
            Lraj.eraw.uYtZJ6();
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public override string TypeName => "Folder";

        /// <summary>
        /// o is cast to string first, so a non-string argument throws InvalidCastException. A null
        /// argument, or text that is not a GUID, makes TryParse return false, and the method then
        /// returns null.
        /// </summary>
        public static Folder FromObject(object o, gD8.eDa info = null)
        {
            Guid guid;
            if (Guid.TryParse((string) o, out guid) && o != null)
            {
                return Lookup(guid, info);
            }
            return null;
        }

        public static Folder Lookup(Guid id, gD8.eDa info = null)
        {
            return null;
        }

        public static void ClearCache()
        {
            cache.Clear();
        }

        /// <summary>
        /// Removing an ID that is not cached does nothing.
        /// </summary>
        public static void RemoveFromCache(Guid id)
        {
            cache.Remove(id);
        }
    }
}
