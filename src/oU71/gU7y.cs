namespace oU71
{
    /// <summary>
    /// A scrolling host that a container shows its content in (WqF1 is the one the platform
    /// makes): the windowless control host, the viewport and content sizes, the scroll location,
    /// and whether the hosted control is enabled.
    /// </summary>
    public interface gU7y : XUkp.FUk2
    {
        Quaratia.UI.Controls.ControlHost WindowlessControlHost { get; }

        /// <summary>The size of the visible part (the viewport).</summary>
        global::Geometry.Size2D BFxx();

        /// <summary>The size of the content.</summary>
        global::Geometry.Size2D qFxr();

        void WFxg(global::Geometry.Size2D value);

        global::Quaratia.Geometry.Vector2D ScrollLocation { get; set; }

        bool EFxV();

        void gFxI(bool value);

        /// <summary>Whether the hosted control is enabled.</summary>
        bool dFxy();

        void CFx1(bool value);

        void LFxU();

        void qFxO();
    }
}
