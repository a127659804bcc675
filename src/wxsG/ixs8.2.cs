using System;
using System.Collections.Generic;
using Quaratia.Platform.ObjectPersistanceContext;

namespace wxsG
{
    /// <summary>
    /// The document's constructor and note field sets (its style sheets and views are in ixs8.3, its package infos in ixs8.4).
    /// </summary>
    public abstract partial class ixs8
    {
        /// <summary>A new document of the given type and name, with empty style sheets, variables and note field sets.</summary>
        protected ixs8(DesignDocumentType type, string name) : base(Guid.NewGuid(), Guid.NewGuid())
        {
            SmMg(this);
            documentType = type;
            Name = name;
            StyleSheet = new nxde.UxdK(this);
            PageStyleSheet = new exsH.dxsd(this);
            GlobalVariableSet = new dml.smr(this);
            DiagramObjectAnnotationFieldSet = new wxHE.VxHh(this);
            PageFragmentAnnotationFieldSet = new wxHE.VxHh(this);
        }

        /// <summary>The note fields of the document's widgets.</summary>
        public wxHE.VxHh DiagramObjectAnnotationFieldSet { get; set; }

        /// <summary>The note fields of the document's pages.</summary>
        public wxHE.VxHh PageFragmentAnnotationFieldSet { get; set; }
    }
}
