using System;

namespace Loading
{
    /// <summary>
    /// The project loader that the readable model's objects (Diagrams.Diagram,
    /// Containers.ContainerWidget) are built from as it reads. Each read consumes the next value,
    /// so callers read in the stored order.
    /// </summary>
    public interface ILoader
    {
        /// <summary>
        /// Reads the next Guid (Diagrams.Diagram reads its source id with it).
        /// </summary>
        Guid ReadGuid();
    }
}
