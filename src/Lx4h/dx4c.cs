namespace Lx4h
{
    /// <summary>
    /// One laid-out paragraph of a rich text layout: its DirectWrite layout, list settings, line
    /// height option, adjusted line data, measured size, top inside the whole text and length.
    /// </summary>
    public interface dx4c
    {
        SharpDX.DirectWrite.TextLayout1 Layout { get; }

        global::TextLists.TextListStyle ListInfo { get; }

        Quaratia.Platform.RichTextServices.LineHeightOptions QCHj();

        void JCH2(Jx4p.LineInfo[] lineInfos);

        global::Quaratia.SizeD GCHA();

        void PCHQ(global::Quaratia.SizeD size);

        double PCHR();

        int lCHP();
    }
}
