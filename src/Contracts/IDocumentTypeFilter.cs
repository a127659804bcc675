/*
 * Matches string types and DesignDocumentType values, with an enabled check and a reset.
 */
using Quaratia.Platform.ObjectPersistanceContext;

namespace Contracts
{
	public interface IDocumentTypeFilter
	{
		bool SupportsType(string type);

		bool SupportsDesignType(DesignDocumentType designType);

		bool IsEnabled();

		void Reset();
	}
}
