/*
 * Action over three contravariant arguments of independent types that returns nothing.
 */
namespace Prototyping.Delegates
{
	public delegate void TripleAction<in TFirst, in TSecond, in TThird>(TFirst first, TSecond second, TThird third);
}
