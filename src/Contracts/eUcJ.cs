/*
 * Producer<TResult> takes no arguments and returns a covariant result.
 */
namespace Contracts
{
	public delegate TResult Producer<out TResult>();
}
