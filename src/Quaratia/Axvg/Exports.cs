#nullable enable

using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Quaratia.Axvg.Serialization;

namespace Quaratia.Axvg
{
	/// <summary>
	/// Entry point for objects given as the intermediate vector format (AXVG) JSON, used when
	/// such JSON is pasted into a diagram (build A's twin: Exports.Import with
	/// IntermediateFormat.ExportToDiagram).
	/// </summary>
	public static class Exports
	{
		/// <summary>
		/// Camel-case property names and the polymorphic converters of the format, so that the
		/// JSON keys and type hints bind to the Graphics model.
		/// </summary>
		private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
		{
			ContractResolver = new CamelCasePropertyNamesContractResolver(),
			Converters = new List<JsonConverter>
			{
				new SceneItemTypeJsonConverter(),
				new EffectTypeJsonConverter(),
				new InlineTypeJsonConverter(),
				new PathDataJsonConverter(),
				new FillTypeJsonConverter()
			}
		};

		/// <summary>
		/// Reads the JSON and adds its objects to the diagram; artboards are always imported as
		/// layers on this path. The package cache is not used (build A's twin ignores its third
		/// argument too).
		/// </summary>
		public static void AddObjectsFromJson(string json, pJE.tJh diagram, lzI.xz1? packageCache)
		{
			var root = JsonConvert.DeserializeObject<Graphics.Root>(json, SerializerSettings);

			// A null root, such as the result of reading the JSON literal null, adds nothing.
			if (root == null)
				return;

			new IntermediateFormatConverter(root, new IntermediateFormatConverterOptions
			{
				ImportArtboardsAsLayers = true
			}).Add(diagram);
		}
	}
}
