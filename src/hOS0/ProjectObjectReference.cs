/*
 * Refers to an object inside a project owner by holding a local id, an optional package id, a type
 * name and an optionally connected blob. GetId prefers the package id once one is set, and
 * CompareTo orders references by that effective id. EnsureBlobHasNonEmptyId gives the owner a
 * package id when it lacks one, then asks the static ProjectReferenceFactory for the blob, so that
 * factory must be assigned first.
 */
using System;
using Quaratia.Platform;
using MO7T;
using lLQ0;
using OOa2;
using tV0a;
using wORE;
using cOam;
using qOZB;
using xIFu;
using Blob = wORE.RORG;
using Package = cOam.GOad;
using ProjectOwner = OOa2.PackageContext;

namespace hOS0
{

    public class ProjectObjectReference : iOZi, IComparable
    {
        static IProjectReferenceFactory projectReferenceFactory;

        public static IProjectReferenceFactory ProjectReferenceFactory
        {
            get{return projectReferenceFactory;}
            set { projectReferenceFactory = value; }
        }

        public bool IsHtmlFile
        {
            get
            {
                return this.SourceReferenceType == xIFS.hIFR();
            }
        }

        Guid id;
        Guid pkgId;
        readonly ProjectOwner projectRef;
        Blob blob;
        string typeName;
        
        internal ProjectObjectReference(ProjectOwner proj)
        {
            pkgId = Guid.Empty;
            this.projectRef = proj;
        }

        internal ProjectObjectReference(ProjectOwner proj, Guid id, string typeName) {
            this.pkgId = Guid.Empty;
            this.projectRef = proj;
            this.id = id;
            this.SetTypeName(typeName);
        }

        public int CompareTo(object obj)
        {
            // obj is cast directly, so a null argument or an object of another type throws instead
            // of returning an order.
            return GetId().CompareTo(((ProjectObjectReference)obj).GetId());
        }

        public ProjectOwner GetProjRef()
        {
            return projectRef;
        }

        public TV0l SourceReferenceType
        {
            get
            {
                return GetProjRef().Services;
            }
        }

        /** Returns the pkgId if one was set.  If not, returns the internal id. */
        public Guid GetId(){
            if (pkgId == Guid.Empty)
                return id;
            return pkgId;
        }

        public Blob GetBlob()
        {
            return blob;
        }

        void SetBlob(Blob b)
        {
            this.blob = b;
        }

        public string GetTypeName()
        {
            return typeName;
        }

        void SetTypeName(string n)
        {
            this.typeName = n;
        }

        public void SetPkgId(Guid id)
        {
            this.pkgId = id;
        }

        /** Generates an ID for the project owner if it doesn't have one, then connects the blob for the given package. */
        public void EnsureBlobHasNonEmptyId(Package package)
        {
            // The owner gets its id before the factory call, so the factory always runs with a
            // non-empty OwnerPackageId.
            if (GetProjRef().OwnerPackageId == Guid.Empty)
            {
                GetProjRef().OwnerPackageId = Guid.NewGuid();
            }
            this.SetBlob(ProjectReferenceFactory.GetOrCreateForProject(this, package));
        }

        public void SetConnectedBlob(Blob o)
        {
            SetBlob(o);
            // Connecting a blob also replaces the local id and the type name with the blob's own
            // values. GetId still returns a package id that was set earlier.
            this.id = o.bORZ();
            this.SetTypeName(o.TypeName);
        }
    }
}
