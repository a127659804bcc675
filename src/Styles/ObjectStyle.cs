/*
 * Style with an optional location and an optional size, each nullable so either one can be left
 * unset on its own.
 */
using Positioning;
using Sizing;

namespace Styles
{
    public class ObjectStyle
    {
        private ObjectLocation? location;
        private ObjectSize? size;

        public ObjectLocation? Location
        {
            get { return location; }
            set { location = value; }
        }
        public ObjectSize? Size
        {
            get { return size; }
            set { size = value; }
        }
    }
}
