/*
 * Exposes a read-only publish note string.
 */
namespace Contracts
{
	public interface IPublishNoteSource
	{
		string PublishNote
		{
			get;
		}
	}
}
