using System;
using Quaratia.Platform.ObjectPersistanceContext;

namespace xxsx
{
    /// <summary>
    /// A stored reference to a package: its id and the name it was saved under.
    /// </summary>
    public class axss : Uz4.TzL
    {
        private readonly string name;

        public axss(Guid packageId, string name)
              : base(packageId, ObjectReferenceType.Package)
        {
            this.name = name;
        }

        /// <summary>The name the package was saved under; null when it has none.</summary>
        public string YmTW()
        {
            return this.name;
        }

        /// <summary>True when no name is stored; the writer then writes string id 0.</summary>
        public bool FCEG()
        {
            return string.IsNullOrEmpty(this.name);
        }
    }
}
