/*
 * Defines a token that stands in for input that could not be recognised.
 */
namespace sxyK
{
    using Quaratia.StringFunctionsParser;
    using YxyQ;
	
    public class UnknownToken : Token
    {
        public static Token Create(object source)
        {
            // The source is only written to the console and is not stored. Every created token has
            // an empty name, Type.Error and the value "Unknown".
            System.Console.WriteLine("Creating Unknown token for \'{0}\'", source);
            return new UnknownToken("", Type.Error, "Unknown");
        }

        public UnknownToken(string name, Type type, string value) : base(name, type, value)
        { }

    }
}
