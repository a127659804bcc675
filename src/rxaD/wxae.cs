namespace rxaD
{
    /// <summary>
    /// A fill whose geometry follows the shape it paints, such as a gradient laid out over the
    /// shape's bounds; it is told the shape's bounds and transform each time the shape is
    /// recalculated.
    /// </summary>
    public interface wxae
    {
        void uChe(gxqi.Qxqy geometry, Kxaq.nxa7 transform);
    }
}
