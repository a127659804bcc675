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
                // Any object is stored as its ToString text; a null value throws.
                _json = value.ToString();
            }
        }

        public override string TypeName
        {
            get { return "json literal"; }
        }

        public override void WriteProperties()
        {
            // Persisted under the "value" key, which ReadProperties reads back as a string.
            GetJsonData().SetValue("value", JsonHelper.ToJsonValue(_json));
        }

        public override void ReadProperties()
        {
            _json = (string)GetJsonData().GetValue("value");
        }
    }
}
