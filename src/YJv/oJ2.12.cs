using System;

namespace YJv
{
    /// <summary>
    /// Members the readable model (Quaratia.DocumentModel.Objects) calls on its base that the other
    /// halves lack; they follow the readable twins Quaratia.DiagramObject (RectInDiagram) and
    /// DiagramObject.4.cs (Locked with isSelectedInEditor).
    /// </summary>
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        /// <summary>The rect in the diagram less half the border, so arrows touch the border.</summary>
        public virtual gxqi.Qxqy RectForArrowRendering => RectInDiagram - BorderWidth / 2d;

        /// <summary>
        /// The rect in diagram coordinates, cached in Q0sa per view id r0vu() (cleared with the
        /// layout cache). A cached default rect counts as missing and is computed again.
        /// </summary>
        public virtual gxqi.Qxqy RectInDiagram
        {
            get
            {
                gxqi.Qxqy rect;
                if (Q0sa.TryGetValue(r0vu(), out rect) && !rect.Equals(default(gxqi.Qxqy)))
                {
                    return rect;
                }
                return Q0sa[r0vu()] = RectInDiagramInternal;
            }
        }

        protected virtual gxqi.Qxqy RectInDiagramInternal => new gxqi.Qxqy(LocationInDiagram, Size);

        /// <summary>
        /// As Locked(bool); an editor selection looks only at the object's own flag and ignores
        /// the layer.
        /// </summary>
        public bool Locked(bool backgroundOverridesLayer, bool isSelectedInEditor)
        {
            if (backgroundOverridesLayer && IsBackground)
            {
                return true;
            }
            if (isSelectedInEditor)
            {
                return K0so;
            }
            return Locked(backgroundOverridesLayer);
        }

        /// <summary>
        /// Makes Rotation report the given value until the returned scope is disposed (through
        /// a0sx and the scope WEw).
        /// </summary>
        public IDisposable c0hC(double rotation) => new WEw(this, rotation);

        /// <summary>Translates the object's texts; objects without texts have nothing to do (twin: FRF.sR1).</summary>
        public virtual void Translate()
        {
        }

        /// <summary>The texts of the object that a translation covers; none by default.</summary>
        public virtual System.Collections.Generic.IEnumerable<string> GetTranslationStrings()
        {
            yield break;
        }
    }
}
