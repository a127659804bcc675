using System;
using System.Collections.Generic;
using Quaratia.Platform.ObjectPersistanceContext;

namespace wxsG
{
    /// <summary>
    /// The document's new-document constructor and style sheets (its note field sets are in ixs8, its views in ixs8.3, its package infos in ixs8.4).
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

        public nxde.UxdK StyleSheet { get; set; }

        public exsH.dxsd PageStyleSheet { get; set; }

        /// <summary>
        /// Clears the style lookup caches of both style sheets (as build A's DOD9.cODn), after
        /// their lists were replaced; both sheets must be set.
        /// </summary>
        public void Gm0m()
        {
            StyleSheet.ClearCachedStyles();
            PageStyleSheet.ClearCachedStyles();
        }
    }
}
