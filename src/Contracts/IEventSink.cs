/*
 * Receives start and stop notifications, each carrying a QUes argument.
 */
using kUe9;

namespace Contracts
{
	public interface IEventSink
	{
		void OnStart(QUes e);

		void OnStop(QUes e);
	}
}
