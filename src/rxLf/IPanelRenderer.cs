using System.Collections.Generic;
using Quaratia.Platform.RichTextServices;

namespace rxLf
{
    /// <summary>
    /// Panel that renders its content and holds child panels and elements.
    /// </summary>
    public interface IPanelRenderer : LxL0.kxLt, System.IDisposable
    {

        uxLV.oxLP Root { get; }
        IPanelRenderer GetParent();
        global::Geometry.Vector2D GetOffset();
        gxqi.Qxqy Rect { set;  get; }
        bool Visible { set;  get; }
        int GetDpi();
        Quaratia.Platform.D2D.D2DRenderSurface GetContext();
        nint LCH9();
        cxLw.cxLn Host { set;  get; }
        Rendering.Composition.CompositionSwapChain iBqx();
        IEnumerable<ox4y.jx4b> Children { get; } 
        void AddChild(ox4y.jx4b child);
        void RemoveChild(ox4y.jx4b child);
        nxAg.NxAU GetContent();
        void SetContent(nxAg.NxAU content);
        Ix7j.jx7C MeasureText(LineHeightOptions options);
        /// <summary>
        /// wCdd (to the screen) and rCdH (from the screen) convert between the two coordinate spaces and are meant to
        /// be inverses.
        /// </summary>
        global::Geometry.Vector2D wCdd(global::Geometry.Vector2D point);
        global::Geometry.Vector2D rCdH(global::Geometry.Vector2D point);
        /// <summary>
        /// With no rectangle given, the whole panel is invalidated.
        /// </summary>
        void Invalidate(gxqi.Qxqy? rect = default);
        /// <summary>
        /// Scrolls by the given offsets and redraws unless redraw is false.
        /// </summary>
        void Scroll(double dx, double dy, bool redraw = true);
        void Update();
        void Activate();
        void DCHN();
        void oCHf();
        void AddElement(Px4a.Qx4u element);
        void RemoveElement(Px4a.Qx4u element);
        IEnumerable<hx4G.Vx48> GetElements();
        /// <summary>
        /// The layer that the panel's host draws its content into.
        /// </summary>
        hx4G.Vx48 eCHJ();
    }
}
