using System;
using Quaratia.Platform.ObjectPersistanceContext;

namespace wxsG
{
    /// <summary>
    /// Build C's document model: the root package that every package of a project points to
    /// through uCEn() (build A holds it as uODH.DOD9). VJc.ProjectDocument is the concrete
    /// document.
    /// </summary>
    public abstract partial class ixs8 : gzw.qzn
    {
        private readonly DesignDocumentType documentType;

        /// <summary>A stored document being loaded; its parts are attached as they load.</summary>
        protected ixs8(Guid id, Guid packageId) : base(id, packageId)
        {
            SmMg(this);
        }

        /// <summary>The kind of document: a project or a widget library.</summary>
        public DesignDocumentType sm03() => documentType;

        /// <summary>Documents measure their objects' sizes on the border box.</summary>
        public Quaratia.Platform.BoxModel BoxModel => Quaratia.Platform.BoxModel.BorderBox;

        /// <summary>Runs before OnLoadComplete once the document and its packages are read.</summary>
        public virtual void PreLoadComplete()
        {
        }
    }
}
