/*
 * Returns a JLcC result on demand.
 */
using ELcR;

namespace Contracts
{
	public interface IResultProvider
	{
		JLcC GetResult();
	}
}
