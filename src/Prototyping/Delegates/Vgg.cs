/*
 * Predicate over two arguments of independent, contravariant types, returning a bool.
 */
namespace Prototyping.Delegates
{
	public delegate bool BinaryPredicate<in TFirst, in TSecond>(TFirst obj, TSecond obj2);
}
