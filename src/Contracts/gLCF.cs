/*
 * BiPredicate takes two contravariant arguments and returns a bool.
 */
namespace Contracts
{
	public delegate bool BiPredicate<in T1, in T2>(T1 obj, T2 obj2);
}
