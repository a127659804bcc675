/*
 * Defines a token that carries a second Type besides its declared one.
 */
namespace xxyL
{
    using System.Runtime.CompilerServices;
    using Quaratia.StringFunctionsParser;
    using YxyQ;
	
    public class TypedToken : Token
    {
        private readonly Type secondaryType;

        [SpecialName]
        public Type GetSecondaryType()
        {
            return secondaryType;
        }

        /// <summary>
        /// When secondaryType is omitted it becomes Type.Unknown, and it cannot change after
        /// construction.
        /// </summary>
        public TypedToken(string name, Type type, string value, Type secondaryType = Type.Unknown) : base(name, type, value)
        {
            this.secondaryType = secondaryType;
        }

    }
}
