/*
 * Turns a ViewInfoFactory into a JSON object with id, name and serialized size, and reads a JSON
 * array back through Load.
 */
using System.Collections.Generic;
using System.Linq;
namespace Rhino
{	partial class ViewInfoFactory
	{	public static Library.JObject SaveInfo(object viewInfo) => new Library.JObject {
			{ "id", ((ViewInfoFactory)viewInfo).Id },
			{ "name", ((ViewInfoFactory)viewInfo).Name },
			{ "size", Serializer.Serialize(((ViewInfoFactory)viewInfo).Size) },
		};
		/// <summary>
		/// Selection is lazy, so Load runs only when the result is enumerated.
		/// </summary>
		public static IEnumerable<ViewInfoFactory> LoadAll(object array) => ((Library.JArray)array).Select<Library.JToken, ViewInfoFactory>(Load);
	}
}
