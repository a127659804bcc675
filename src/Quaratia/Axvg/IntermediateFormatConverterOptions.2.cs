/*
 * Holds one boolean converter option, which is false until set.
 */
namespace Quaratia.Axvg
{
    public class IntermediateFormatConverterOptions
    {
        private bool importArtboardsAsLayers;

        /// <summary>
        /// Reads and writes the field directly, with no checks on set.
        /// </summary>
        public bool ImportArtboardsAsLayers { get => importArtboardsAsLayers; set => importArtboardsAsLayers = value; }
    }
}
