namespace zOs
{
    /// <summary>
    /// Build B's text services as the platform hands them out (OO6.OOH.IFRR; Irv5.jrvF is the
    /// Windows one).
    /// </summary>
    public interface tOP
    {
        /// <summary>Reads the text (a clipboard's plain text entry) as attributed text at the given DPI.</summary>
        P5x.t5b bFRT(string text, double dpi);
    }
}
