/*
 * Three casings: Normal (0, the default), Uppercase and Lowercase.
 */
namespace Quaratia.Platform
{
    public enum LetterCasing
    {
	    Normal, Uppercase, Lowercase
    }
}
