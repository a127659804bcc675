using System;

namespace VOA
{
    /// <summary>
    /// A native control placed over the diagram (build C), such as a text editor or a dialog window:
    /// it has a location, a size and a background colour, and a toolbar handler that follows it.
    /// </summary>
    public interface JOH : IDisposable
    {
        /// <summary>The toolbar handler that follows this control.</summary>
        GOm.vOw BC1X();

        void nC1B(GOm.vOw handler);

        /// <summary>Sets the background colour.</summary>
        void OC1q(nxAg.NxAU color);

        /// <summary>Sets the location.</summary>
        void kC1g(global::Geometry.Vector2D location);

        /// <summary>Sets the size.</summary>
        void bC1v(global::Quaratia.SizeD size);

        /// <summary>Places the control's content at the given location and size.</summary>
        void iC10(QvZ.Sv4 placement);

        /// <summary>The wrapped editor object.</summary>
        object bC1w();

        /// <summary>The location.</summary>
        global::Geometry.Vector2D XC1W();

        /// <summary>The size.</summary>
        global::Quaratia.SizeD xC1r();

        /// <summary>An option of the control, off by default.</summary>
        bool KC1A();

        void AC1Q(bool value);

        /// <summary>Gives keyboard focus to what the control shows.</summary>
        void Focus();
    }
}
