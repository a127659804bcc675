/*
 * Contract with a single parameterless Apply action that returns nothing.
 */
namespace Contracts
{
	public interface IApplicable
	{
		void Apply();
	}
}
