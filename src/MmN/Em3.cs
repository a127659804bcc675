using System;

namespace MmN
{
    /// <summary>
    /// Build C's named document object that reports its renames (pages, connection sets, name
    /// managers): uCa3 adds and rCam removes a handler of its name-changed event.
    /// </summary>
    public interface Em3
    {
        string Name { get; }

        void uCa3(EventHandler handler);

        void rCam(EventHandler handler);
    }
}
