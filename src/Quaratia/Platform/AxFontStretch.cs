namespace Quaratia.Platform
{
    /// <summary>
    /// How wide a font's letters are set, in the platform's numbering from 1 (ultra-condensed) to
    /// 9 (ultra-expanded); style settings store it as that number.
    /// </summary>
    public enum AxFontStretch
    {
        Normal = 5
    }
}
