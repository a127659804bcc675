/*
 * Builds lazy sequences of shapes, dynamic panels, layers and style rules for this element, so no
 * work runs until the caller enumerates them. GetAllShapes yields one quad: the diagram rectangle,
 * optionally grown by border width and passed through w0h2 with the shadows, then rotated when
 * Rotation is nonzero. The other methods walk parent chains or yield a fixed list of rules.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace YJv
{
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        public IEnumerable<nxqb.IPointQuad> GetAllShapes(bool border, bool shadow)
        {
            var clip = RectInDiagram;
            // bounds keeps the ungrown rectangle, so rotation pivots on the original center, not
            // the expanded clip.
            var bounds = clip;

            if (border && !G2e.a2K.TvRF(BoxModel))
            {
                // When wvRH holds, only half the border is added; for example, BorderWidth 4 grows
                // clip by 2.
                double width = G2e.a2K.wvRH(BoxModel) ? BorderWidth / 2 : BorderWidth;
                if (width > 0)
                {
                    clip = clip + width;
                }
            }

            if (shadow)
            {
                clip = w0h2(w0h2(clip, OuterShadow, 1d), TextShadow, 1d);
            }

            double rotation = Rotation;
            if (rotation != 0)
            {
                yield return new SxqS.SxqM(clip, bounds.Center, rotation);
            }
            else
            {
                yield return (nxqb.IPointQuad)clip;
            }
        }

        public IEnumerable<DynamicPanel> c0To()
        {
            // Walk up target chain, yielding the dynamic panel of each level that has one
            var target = M0TD() as OYs.oFz;
            while (target != null)
            {
                if (target is yYd.cYx panelTarget)
                {
                    yield return panelTarget.j0gK();
                }
                target = target.h0gM() as OYs.oFz;
            }
        }

        public IEnumerable<Layer> V0Td()
        {
            Layer target = X0TH();
            if (target != null)
            {
                yield return target;
                // Recursing through each layer's own chain puts the nearest layer first, followed
                // by its ancestors.
                foreach (var layer in target.V0Td())
                {
                    yield return layer;
                }
            }
        }

        public virtual IEnumerable<oJ2> RecurseLayers(bool deep = true)
        {
            // This base version yields only this element and ignores deep.
            yield return this;
        }

        public IEnumerable<HxxX.lxxp> GetRules()
        {
            // The rules come in a fixed order: own style, then default style, then the stylesheet
            // lookup by type name.
            yield return MyStyle;

            yield return DefaultStyle;

            yield return StyleSheet.jm1M(StyleTypeName, false);
        }

        public IEnumerable<HxxX.lxxp> GetViewRules(Jm8.Pma view)
        {
            while (view != null)
            {
                // The walk stops at the first default view without yielding its adaptive style,
                // and a null parent also ends it.
                if (view.Default)
                    yield break;

                yield return AdaptiveStyle(view.Id);

                view = view.GetParentView();
            }
        }
    }
}
