using System;
using Quaratia.Platform;

namespace MO7T
{
    public class DO7H : zOuB.ObjectReference
    {
        private readonly Guid key;

        private cOam.GOad linkedPackage;

        private Guid packageId;
        private readonly string subPackageType;
        /// <summary>
        /// Takes the package, its id and type name from the given markup package. A null package
        /// leaves the id and key as Guid.Empty and the type name null.
        /// </summary>
        public DO7H(cOam.GOad markupPackage) : base((wORE.RORG)markupPackage, Quaratia.Platform.ObjectPersistanceContext.ObjectReferenceType.Package)
        {
            dLvA.DLvO.MTTr();
            if (markupPackage != null)
            {
                SetLinkedPackage(markupPackage);
                SetPackageId(markupPackage.PackageId);
                subPackageType = markupPackage.TypeName;
                // The key is read after the id is set, so it equals the package id at
                // construction. Later calls to uO7j or NO7b change the id but never this key.
                key = hO73();
            }
            else
            {
                SetLinkedPackage(null);
                SetPackageId(Guid.Empty);
                key = Guid.Empty;
                subPackageType = null;
                return;
            }
        }

        public DO7H(Guid packageGuid, string subPackageType) : base(packageGuid, Quaratia.Platform.ObjectPersistanceContext.ObjectReferenceType.Package)
        {
            dLvA.DLvO.MTTr();
            SetPackageId(packageGuid);
            this.subPackageType = subPackageType;
            // With no package object, the key is the given id and the linked package stays unset.
            key = packageGuid;
        }

        /// <summary>
        /// Ordering uses the fixed construction-time key, not the current package id.
        /// </summary>
        public override IComparable qFrS() => key;

        /// <summary>
        /// Gets the linked markup package.
        /// </summary>
        public cOam.GOad rO7i() => linkedPackage;

        private void SetLinkedPackage(cOam.GOad value) => linkedPackage = value;

        public override wORE.RORG GetBlob() => rO7i();

        public Guid hO73() => packageId;

        private void SetPackageId(Guid value) => packageId = value;

        public string PO7w() => subPackageType;

        /// <summary>
        /// Gets a flag that indicates whether no package id is set.
        /// </summary>
        /// <returns>`True` if the package id is empty; otherwise, `false`.
        /// </returns>
        public override bool IsNull() => hO73() == Guid.Empty;

        /// <summary>
        /// Sets the package id.
        /// </summary>
        /// <param name="packageGuid">The package id to set.</param>
        public void uO7j(Guid packageGuid) => SetPackageId(packageGuid);


        /// <summary>
        /// Updates referenced markupPackage.
        /// </summary>
        /// <param name="markupPackage">The package to reference.</param>
        public void NO7b(cOam.GOad markupPackage)
        {
            SetLinkedPackage(markupPackage);
            // A null package clears the link but keeps the previous id.
            if (markupPackage != null)
            {
                SetPackageId(markupPackage.PackageId);
            }
        }
    }
}
