namespace wxHC
{
    /// <summary>
    /// An item found in the project file by a pair of ids (qoX.Dop.FindItem) or collected for a
    /// package by the package cache (fzY.AzF). Callers use no member of it yet.
    /// </summary>
    public interface IxHT
    {
    }
}
