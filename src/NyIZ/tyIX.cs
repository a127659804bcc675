using System;

namespace NyIZ
{
    /// <summary>
    /// Build A's folder of a page tree (the site map and the master and widget trees): a named
    /// node item with an id of its own. Build B holds the same class as j9Z.C9U.
    /// </summary>
    public class tyIX : wORE.RORG
    {
        private string name;
        private pIyO.SimpleWeakEvent nameChanged;

        /// <summary>A new folder with a fresh folder id.</summary>
        public tyIX(cOam.GOad owner, string name)
            : base(owner, Guid.NewGuid())
        {
            FolderId = Guid.NewGuid();
            Name = name;
        }

        /// <summary>A folder being loaded: its folder id and name come with the stored data.</summary>
        public tyIX(cOam.GOad owner, Guid id)
            : base(owner, id)
        {
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(304208);
            }
        }

        public Guid FolderId { get; set; }

        /// <summary>The folder's name; setting another name raises the name-changed event.</summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name != value)
                {
                    name = value;
                    nameChanged?.Raise(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Writes the folder to its stored object. The keys of its id and name are not known in
        /// this build, so nothing is written yet.
        /// </summary>
        public override void TLCO()
        {
        }

        /// <summary>Reads the folder from its stored object; see TLCO.</summary>
        public override void sLCA()
        {
        }
    }
}
