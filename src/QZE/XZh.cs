namespace QZE
{
    /// <summary>
    /// Marks the publish settings panels that publish to an online workspace (tZe.bZK, LZi.cZy).
    /// </summary>
    public interface XZh
    {
    }
}
