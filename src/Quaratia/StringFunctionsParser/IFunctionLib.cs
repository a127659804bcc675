namespace Quaratia.StringFunctionsParser
{
    /// <summary>
    /// The written forms of the expression language's operators, which the operators print as
    /// (BinaryOpExpression and UnaryOpExpression join them with their operands). They are the forms
    /// the language's lexer reads (ExpressionLexing.Lexer and build C's wx6d.kx6x: PLUS, MINUS,
    /// TIMES, DIVIDE, EQ, NEQ, LT, LTE, GT, GTE, AND, OR, NOT), so a printed expression reads back
    /// the same. The lexer has one minus for both subtraction and negation.
    /// </summary>
    public static class IFunctionLib
    {
        public const string Addition = "+";
        /// <summary>
        /// Strings are joined with the addition symbol (see Addition.ResultType), so the lexer has
        /// no token of its own for it.
        /// </summary>
        public const string Concatenation = Addition;
        public const string Subtraction = "-";
        public const string UnaryMinus = Subtraction;
        public const string Multiplication = "*";
        public const string Division = "/";
        public new const string Equals = "==";
        public const string NotEquals = "!=";
        public const string Less = "<";
        public const string LessOrEqual = "<=";
        public const string Greater = ">";
        public const string GreaterOrEqual = ">=";
        public const string And = "&&";
        public const string Or = "||";
        public const string Not = "!";
    }
}
