/*
 * A change whose GetForRollback returns another rollbackable change, which can itself be applied
 * or rolled back.
 */
namespace Prototyping.Changes
{
	public interface IRollbackableChange : IChange
	{
		IRollbackableChange GetForRollback();
	}
}
