/*
 * Defines a token that carries an extra flag and text alongside its name, with a declared type of
 * Type.Unknown.
 */
namespace YxyG
{
    using System.Runtime.CompilerServices;
    using Quaratia.StringFunctionsParser;
    using YxyQ;
	
    public class IdentifierToken : Token
    {
        private readonly bool flag;
        private readonly string text;
		/// <summary>
		/// The name is passed as both the base name and the base value, so Value equals the name
		/// and not text.
		/// </summary>
		public IdentifierToken(string name, string text, bool flag) : base(name, Type.Unknown, name) {
            this.flag = flag;
            this.text = text;
        }

        [SpecialName]
        public bool GetFlag() {
            return flag;
        }

        [SpecialName]
        public string GetText() {
            return text;
        }
    }
}
