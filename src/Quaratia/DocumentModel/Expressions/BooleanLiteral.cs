using System;

using JetBrains.Annotations;

namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// Represents a Boolean. Syntax: true or false.
    /// </summary>
    public class BooleanLiteral : LiteralExpr
    {
        private bool _literalValue;
        /// <summary>
        /// Without a value argument the literal starts as false until LiteralValue or LoadObjectData
        /// sets it.
        /// </summary>
        public BooleanLiteral(gzw.qzn compiler, Guid guid) : base(compiler, guid) {}

        public BooleanLiteral(gzw.qzn compiler, bool value)
            : base(compiler)
        {
            _literalValue = value;
        }

        public BooleanLiteral(gzw.qzn compiler) : base(compiler) {}

        public override string LiteralTextValue
        {
            get { return _literalValue.ToString(); }
        }

        public override object LiteralValue
        {
            get { return _literalValue; }
            // The cast throws unless the value is a boxed bool.
            set { _literalValue = (bool)value; }
        }

        public override string TypeName
        {
            get { return "boolean"; }
        }

        /// <summary>
        /// Stored as the text from bool.ToString, "True" or "False", which LoadObjectData parses back
        /// case-insensitively; a missing or other text makes bool.Parse throw.
        /// </summary>
        public override void CommitObjectData()
        {
            Lmsk().CszB("Literal", _literalValue.ToString());
        }

        public override void LoadObjectData()
        {
            _literalValue = bool.Parse((string)Lmsk().Vszu("Literal"));
        }
    }
}
