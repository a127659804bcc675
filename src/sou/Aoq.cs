/*
 * Stores a named item with a default flag as a persisted object: CommitObjectData writes Item and
 * IsDefault to its memento, and LoadObjectData reads them back.
 */
using System;
using pxsC;

namespace sou
{
    public class Aoq : gxsT
    {
		public Aoq(gzw.qzn project, string name, bool isDefault) : base(project)
        {
            IsDefault = isDefault;
            Item = name;
        }
		/// <summary>
		/// The id constructor leaves Item null and IsDefault false until LoadObjectData or the
		/// setters run.
		/// </summary>
		public Aoq(gzw.qzn project, Guid id) : base(project, id) { }

        private string _item;

		public string Item
        {
            get { return _item; }
            set { _item = value; }
        }

        private bool _isDefault;

		public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        public override string ToString()
        {
            return $"Item={Item}, IsDefault={IsDefault}";
        }

		public override string TypeName { get { return "BaseSharedStyles"; } }

		public override void CommitObjectData()
        {
            // Write out the values that will be persisted in memento.
            Lmsk().CszB(nameof(Item), global::Scalars.ScalarValue.prv(Item));
            Lmsk().CszB(nameof(IsDefault), global::Scalars.ScalarValue.Create(IsDefault));
        }

        public override void LoadObjectData()
        {
            // Load the stored values
            Item = (string)Lmsk().Vszu(nameof(Item));
            // The bool cast needs a stored value, so the memento must hold IsDefault.
            IsDefault = (bool)Lmsk().Vszu(nameof(IsDefault));
        }
    }
}
