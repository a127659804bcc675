namespace tn0
{
    /// <summary>
    /// The host of windowless controls in build C: it shows diagrams and elements, maps points
    /// between its client area and the diagram, scrolls and starts drag and drop. cxLw.cxLn is
    /// the implementation. Only the members the implementation overrides and the shared state are
    /// declared so far.
    /// </summary>
    public abstract class Vnt
    {
        /// <summary>Whether a search is running; shared by every host.</summary>
        public static bool Psfw;

        /// <summary>The host that last took the focus.</summary>
        public static Vnt ysf3;

        public abstract global::Quaratia.SizeD SCGZ();

        public abstract global::Quaratia.SizeD rCGN();

        public abstract global::Geometry.Vector2D yCE5();

        public abstract bool WCEF();

        public abstract void CCEc(bool a);

        public abstract void dCEA(GOm.vOw a);

        public abstract Ix7j.jx7C ACE4(Quaratia.Platform.RichTextServices.LineHeightOptions a);

        public abstract void QCE2();

        public abstract Quaratia.Platform.AxDragDropEffects eCE6(I2Z.b24 a, Quaratia.Platform.AxDragDropEffects b);

        public abstract void qCEv();

        public abstract global::Geometry.Vector2D XCEg(global::Geometry.Vector2D a);

        public abstract global::Geometry.Vector2D lCEW(global::Geometry.Vector2D a);

        public abstract void HCSw(gxqi.Qxqy a);

        public abstract void SCER(lxqj.DiagramBase a);

        public abstract void HCSw(lxqj.DiagramBase a, gxqi.Qxqy? b = null);

        public abstract void ACEM(GOm.vOw a);

        public abstract void HCEr(GnV.JnP a, global::Geometry.Vector2D b, string c);

        public abstract System.IDisposable rCEY();

        public abstract void CCEQ(GOm.vOw a);

        protected abstract void VCEP();

        protected abstract bool FCEa();

        protected abstract void qCED();

        public abstract global::Geometry.Vector2D GCG9();

        public abstract void NCGf(global::Geometry.Vector2D a);

        protected abstract global::Geometry.Vector2D kCEq(global::Geometry.Vector2D a);

        protected abstract void ECE0(global::Geometry.Vector2D a, global::Geometry.Vector2D b);
    }
}
