/*
 * Defines a change that takes effect through a single parameterless Apply call.
 */
namespace Prototyping.Changes
{
	public interface IChange
	{
		void Apply();
	}
}
