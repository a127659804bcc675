/*
 * Callback delegate that takes no arguments and returns nothing.
 */
namespace Prototyping.Delegates
{
	public delegate void SimpleCallback();
}
