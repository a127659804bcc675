using global::MelsaVanLib.Edits;

namespace NcI;

public static class Tc1
{
    /// <summary>
    /// Null counts as invalid; a non-null object that is not an CommandEditBase throws on the cast.
    /// </summary>
    public static bool IsValid(this object m_object)
    {
        if (m_object is not null) return ((CommandEditBase)m_object).vCYT();
        else return false;
    }
}
