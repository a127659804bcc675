using System;

namespace vzf
{
    /// <summary>
    /// Build C's package info: the entry a project keeps for each stored package (page, master,
    /// folder), with its package id, name, type text and diagram type. Build A holds the same
    /// class as uOlo.mOlh.
    /// </summary>
    public class wzO : pxsC.gxsT
    {
        private Quaratia.Platform.DiagramType diagramType;
        private string packageName;
        private rVz.qVm packageInfoChangedHandlers;
        private rVz.qVm diagramTypeChangedHandlers;
        private Guid packageId;
        private string packageText;

        public wzO(gzw.qzn context, Guid id) : base(context, id)
        {
        }

        /// <summary>A new package info with a new id, as for a page or master just made.</summary>
        public wzO(gzw.qzn context) : base(context)
        {
        }

        /// <summary>
        /// The handler list is created on first subscription, so removing or raising before that
        /// does nothing.
        /// </summary>
        public void AmhL(EventHandler handler)
        {
            packageInfoChangedHandlers ??= new rVz.qVm();
            packageInfoChangedHandlers.Add(handler, true);
        }

        public void Jmhz(EventHandler handler) => packageInfoChangedHandlers?.Remove(handler);

        private void OnPackageInfoChanged(EventArgs e) => packageInfoChangedHandlers?.Raise(this, e);

        public void amMt(EventHandler handler)
        {
            diagramTypeChangedHandlers ??= new rVz.qVm();
            diagramTypeChangedHandlers.Add(handler, true);
        }

        public void wmMh(EventHandler handler) => diagramTypeChangedHandlers?.Remove(handler);

        private void OnDiagramTypeChanged(EventArgs e) => diagramTypeChangedHandlers?.Raise(this, e);

        public Guid PackageId
        {
            get => packageId;
            set => packageId = value;
        }

        /// <summary>The package's type text, e.g. the type name of the page or master it holds.</summary>
        public string gmh8() => packageText;

        /// <summary>The short text of PackageId in radix 36, as page file names use it.</summary>
        public string Tmh7() => NumberFormatting.RadixConverter.EncodeGuidShort(PackageId, 36u);

        public void Mmhd(string value) => packageText = value;

        public string rmhH() => packageName;

        /// <summary>
        /// Setting the same name again raises no event. Only a real change notifies listeners.
        /// </summary>
        public void QmhF(string value)
        {
            if (packageName == value)
            {
                return;
            }
            packageName = value;
            OnPackageInfoChanged(EventArgs.Empty);
        }

        public Quaratia.Platform.DiagramType umh5() => diagramType;

        /// <summary>
        /// Listeners are notified only when the type actually changes.
        /// </summary>
        public void Amhe(Quaratia.Platform.DiagramType value)
        {
            if (diagramType == value)
            {
                return;
            }
            diagramType = value;
            OnDiagramTypeChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Gives the package a fresh id. Other packages that point to the old id keep that old id.
        /// </summary>
        public void wmhO()
        {
            PackageId = Guid.NewGuid();
        }

        /// <summary>
        /// Two packages are equal when id, name and type text match. Diagram type is not compared.
        /// </summary>
        public virtual bool UCEt(wzO other)
        {
            if (other == null)
            {
                return false;
            }
            if (PackageId != other.PackageId)
            {
                return false;
            }
            if (rmhH() != other.rmhH())
            {
                return false;
            }
            return gmh8() == other.gmh8();
        }

        // The stored type name is a hidden string whose build C id is not known (A: ULf1(307968));
        // the class name stands in until it is found.
        public override string TypeName => nameof(wzO);
    }
}
