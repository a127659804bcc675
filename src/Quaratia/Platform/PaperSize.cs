/*
 * Letter, Legal and Tabloid take 1 to 3, A and B sizes take 257 to 260, Custom is 513 and Invalid
 * is 0.
 */
namespace Quaratia.Platform
{
	public enum PaperSize
	{
		Invalid = 0,
		Letter = 1,
		Legal = 2,
		Tabloid = 3,
		A4 = 257,
		A3 = 258,
		B5 = 259,
		B4 = 260,
		Custom = 513
	}
}
