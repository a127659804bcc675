/*
 * Callback<T> takes one contravariant argument and returns nothing.
 */
namespace Contracts
{
	public delegate void Callback<in T>(T first);
}
