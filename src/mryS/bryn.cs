using System;
using Quaratia.Platform.ObjectPersistanceContext;

namespace mryS
{
    /// <summary>
    /// Build B's document: the root package that every stored object of a project reaches
    /// through pFVH() (build A's uODH.DOD9, the readable Quaratia.Widgets.Model.AbstractDomain);
    /// CRD.DesignDocument is the concrete document. bryn.2.cs holds its style sheets, note field
    /// sets and adaptive views.
    /// </summary>
    public abstract partial class bryn : SzW.rz2
    {
        private readonly DesignDocumentType documentType;

        /// <summary>A stored document being loaded; its parts are attached as they load.</summary>
        protected bryn(Guid id, Guid packageId) : base(id, packageId)
        {
        }

        /// <summary>A new document of the given type and name, with its parts made empty.</summary>
        protected bryn(DesignDocumentType type, string name) : base(Guid.NewGuid(), Guid.NewGuid())
        {
            documentType = type;
            Name = name;
            CreateParts();
        }

        /// <summary>Makes the empty style sheets and note field sets of a new document (bryn.2.cs).</summary>
        partial void CreateParts();

        /// <summary>The document is its own document.</summary>
        public override bryn pFVH()
        {
            return this;
        }

        public DesignDocumentType DocumentType
        {
            get { return documentType; }
        }

        /// <summary>Sizes of a document's objects include their borders.</summary>
        public Quaratia.Platform.BoxModel BoxModel
        {
            get { return Quaratia.Platform.BoxModel.BorderBox; }
        }
    }
}
