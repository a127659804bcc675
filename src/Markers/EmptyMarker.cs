/*
 * Class with no state or behaviour beyond a public parameterless constructor.
 */
namespace Markers
{
    public class EmptyMarker
    {
        public EmptyMarker() { }
    }
}
