/*
 * A document-model item implementing IReferenceItem that holds a name, a reference GUID and an
 * optional target. Only the name-taking constructor fills fields; DisplayName derives its text
 * from Name.
 */
using System;

namespace Quaratia.DocumentModel
{
    public class NamedReference : MryA.pryg, IReferenceItem
    {
        private string _name;
        private Guid _referenceId;
        private ReferenceTarget _target;

        public NamedReference(SzW.rz2 doc, string name)
            : base(doc)
        {
            // This random GUID is kept in ReferenceId and is separate from any id handed to the
            // base constructor.
            ReferenceId = Guid.NewGuid();
            Name = name;
        }

        /// <summary>
        /// Leaves Name and Target null and ReferenceId at Guid.Empty until a caller assigns them.
        /// </summary>
        public NamedReference(SzW.rz2 doc, Guid id)
            : base(doc, id)
        {
        }

        public string DisplayName
        {
            get
            {
                // Null and empty names both give "", so the prefix never appears alone.
                if (string.IsNullOrEmpty(Name))
                {
                    return "";
                }

                return fraD.xraI.qESJ(92638) + Name;
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Guid ReferenceId
        {
            get { return _referenceId; }
            set { _referenceId = value; }
        }

        public ReferenceTarget Target
        {
            get { return _target; }
            set { _target = value; }
        }

        public override string TypeName
        {
            get { return fraD.xraI.qESJ(290368); }
        }

        /// <summary>
        /// Always reports no error, whatever the name or target.
        /// </summary>
        public bool HasError()
        {
            return false;
        }

        public bool HasTarget
        {
            get { return null != Target; }
        }
    }
}
