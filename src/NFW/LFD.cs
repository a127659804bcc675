using Quaratia.DocumentModel.Expressions;

namespace NFW
{
    /// <summary>
    /// A named literal of an expression scope (lFX.aFp): the name a local variable is known by and
    /// the expression it stands for (the readable editors call it a VariableDefinition).
    /// </summary>
    public class LFD
    {
        private readonly Expr value;

        public LFD(string name, Expr value)
        {
            Name = name;
            this.value = value;
        }

        public string Name { get; }

        /// <summary>The expression the name stands for.</summary>
        public Expr I04Y()
        {
            return value;
        }
    }
}
