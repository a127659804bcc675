using System;

namespace ql6
{
    /// <summary>
    /// Build B's global variable of a document (build A's NOWU.GOW1): a name, a description and
    /// a unique id that expressions refer to it by.
    /// </summary>
    public class llH : MryA.pryg
    {
        private string name;

        private string description = "";

        private Guid uniqueId;

        /// <summary>
        /// A stored variable being loaded; like build A's, this constructor does not set the
        /// unique id, so it stays Guid.Empty until assigned.
        /// </summary>
        public llH(SzW.rz2 context, Guid id) : base(context, id)
        {
            Lraj.eraw.uYtZJ6();
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Guid KFZy()
        {
            return uniqueId;
        }

        public override string TypeName
        {
            get { return fraD.xraI.qESJ(300218); }
        }

        public string vY0o()
        {
            return description;
        }

        public void aY0K(string value)
        {
            description = value;
        }
    }
}
