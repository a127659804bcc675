using System;

namespace QtC
{
    /// <summary>
    /// Gives the stored data of a library item by its id (a widget tile reads its default style
    /// from it).
    /// </summary>
    public interface DtT
    {
        I2Z.b24 fC6y(Guid id);
    }
}
