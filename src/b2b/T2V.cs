namespace b2b
{
    /// <summary>
    /// Build B's single-line in-place text box (the control factory makes it as an LrEA.RrEg): the
    /// text editing control of v2g.k2S and a control the factory makes (R2e.t2r), plus the font and
    /// the text colour that an editor opened over an element takes from it.
    /// </summary>
    public interface T2V : v2g.k2S, R2e.t2r
    {
        orKY.DrKi Font { set; }

        /// <summary>Sets the colour of the text.</summary>
        void pFxl(XrKJ.WrKo value);
    }
}
