/*
 * String-keyed object store with key listing, lookup, existence check and assignment.
 */
namespace Prototyping.Model
{
	public interface IObjectStore
	{
		string[] GetKeys();

		object GetObject(string key);

		bool ContainsKey(string key);

		void SetObject(string key, object value);
	}
}
