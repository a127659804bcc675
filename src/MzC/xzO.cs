using System;

namespace MzC
{
    /// <summary>
    /// The design document's entry for one package (a page, master or resource): the package's
    /// id, its name and the type name it is stored under (build C: vzf.wzO). Changing the name
    /// raises the changed handlers.
    /// </summary>
    public class xzO : MryA.pryg
    {
        private Guid packageId;
        private string name;
        private string packageTypeName;
        private EventHandler changedHandlers;

        public xzO(SzW.rz2 document) : base(document)
        {
            Lraj.eraw.uYtZJ6();
        }

        public xzO(SzW.rz2 document, Guid id) : base(document, id)
        {
            Lraj.eraw.uYtZJ6();
        }

        public override string TypeName => fraD.xraI.qESJ(299886);

        public Guid PackageId
        {
            get { return packageId; }
            set { packageId = value; }
        }

        /// <summary>The package's name.</summary>
        public string jnjj() => name;

        public void inj7(string value)
        {
            if (name == value)
            {
                return;
            }
            name = value;
            changedHandlers?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The type name the package is stored under.</summary>
        public string fnrt() => packageTypeName;

        public void fnrz(string value) => packageTypeName = value;

        public void BnjF(EventHandler handler) => changedHandlers += handler;

        public void nnjS(EventHandler handler) => changedHandlers -= handler;
    }
}
