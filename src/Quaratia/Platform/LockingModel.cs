/*
 * Two locking models: Mutex (0, the default) and Monitor (1).
 */
namespace Quaratia.Platform
{
	public enum LockingModel
	{
		Mutex, Monitor
	}
}
