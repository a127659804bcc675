/*
 * Holds the settings that steer how IntermediateFormatConverter maps artboards.
 */
#nullable enable

namespace Quaratia.Axvg
{
	public record IntermediateFormatConverterOptions
	{
		public bool ImportArtboardsAsLayers { get; set; } = false;
	}
}
