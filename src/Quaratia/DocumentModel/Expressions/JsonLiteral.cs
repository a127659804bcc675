/*
 * A literal that holds JSON as raw text: LiteralValue and LiteralTextValue both return the stored
 * string, and the string is saved and restored through the object data under one key.
 */
using System;

namespace Quaratia.DocumentModel.Expressions
{
    public class JsonLiteral : LiteralExpr
    {
        private string _json;

        public JsonLiteral(gzw.qzn parent, Guid obgId)
            : base(parent, obgId)
        {
        }

        public JsonLiteral(gzw.qzn parent)
            : base(parent)
        {
        }

        public override string LiteralTextValue
        {
            get { return _json; }
        }

        public override object LiteralValue
        {
            get
            {
                return _json;
            }
            set
            {
                // Stores the value's ToString text, so a value that is not a string is kept as its
                // text, and null throws.
                _json = value.ToString();
            }
        }

        public override string TypeName
        {
            get { return "json literal"; }
        }

        public override void CommitObjectData()
        {
            // Persisted under the "value" key, which LoadObjectData reads back as a string.
            Lmsk().CszB("value", _json);
        }

        public override void LoadObjectData()
        {
            _json = (string)Lmsk().Vszu("value");
        }
    }
}
