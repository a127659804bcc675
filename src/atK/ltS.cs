using System;

namespace atK
{
    /// <summary>
    /// Gives the text stored under an id in a library (a widget tile shows its description from
    /// it).
    /// </summary>
    public interface ltS
    {
        string yC6E(Guid id);
    }
}
