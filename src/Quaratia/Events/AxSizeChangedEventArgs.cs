/*
 * Carries the sizes before and after a resize event.
 */
using Quaratia.Platform;
using AxSize = global::Geometry.Size2D;

namespace Quaratia.Events
{
    public class AxSizeChangedEventArgs : System.EventArgs
    {
        private AxSize _oldSize;
        private AxSize _newSize;

        public AxSizeChangedEventArgs(AxSize oldSize, AxSize newSize)
        {
            OldSize = oldSize;
            NewSize = newSize;
        }

        public AxSize OldSize { get { return _oldSize; } private set { _oldSize = value; } }
        public AxSize NewSize { get { return _newSize; } private set { _newSize = value; } }
        /// <summary>
        /// The change from OldSize to NewSize, computed by subtraction on each read.
        /// </summary>
        public AxSize Delta { get { return NewSize - OldSize; } }
    }
}
