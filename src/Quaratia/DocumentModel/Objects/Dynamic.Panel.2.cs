using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Utils;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using PanelDiagram = global::yYd.cYx;
using Localizer = global::Quaratia.Localization.Localizer;
using RenderContext = global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext;
using UpdateInfo = global::Qwt.awv;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// DynamicPanel's style-cache update, update pass, view test, override updates, shadow
    /// shapes and background drawing on build C's core (oJ2, cYx). The members that still wait
    /// on pieces the tree lacks are in Dynamic.Panel.4.cs.
    /// </summary>
    public partial class DynamicPanel
    {
        /// <summary>
        /// Updates this object and its panel states for the style cache (as Repeater does for its
        /// item template).
        /// </summary>
        public override bool UpdateForCache(axxP.Gxxl cache)
        {
            var changed = base.UpdateForCache(cache);

            foreach (var state in PanelStates)
            {
                // A non-short-circuit OR is used so that every state is updated, even after one
                // has already reported a change.
                changed = changed | state.StateDiagram.ATzz(cache);
            }

            // A change in this object or in any state forces a layout pass. Otherwise only the
            // rendering is invalidated.
            if (changed)
            {
                k0hw(false, null);
            }
            else
            {
                u0hF(false, true);
            }

            return changed;
        }

        /// <summary>
        /// Updates this object.
        /// </summary>
        public override void Update(UpdateInfo info)
        {
            if (IsUpdatedFor(info)) { return; }

            // The current state is updated first. It is then updated again inside the loop, while
            // sending to the document is suppressed; the Union also covers a current state that is
            // not in the list.
            CurrentPanelState.StateDiagram.Update(info);

            if (!info.SkipDiagramObjects)
            {
                using (var _ = info.SuppressSendToDocument())
                {
                    foreach (var state in PanelStates.Union(new[] { CurrentPanelState }))
                    {
                        state.StateDiagram.Update(info);
                    }
                }
            }

            base.Update(info);
        }

        /// <summary>
        /// Returns whether this panel or its first panel diagram is affected by the specified view.
        /// </summary>
        public override bool IsViewAffectedFromParent(Jm8.Pma view)
        {
            if (base.IsViewAffectedFromParent(view))
            {
                return true;
            }
            // First() throws when there are no non-placeholder states. Only the first panel
            // diagram is checked, not the current one.
            return PanelDiagrams.First().h0wh(view);
        }

        /// <summary>
        /// Enlarges the specified shape by the outer shadow, keeping its rotation.
        /// </summary>
        internal static nxqb.IPointQuad AdjustShapeForShadow(bool shadow, Uxqk.uxqN outerShadow, nxqb.IPointQuad shape)
        {
            // Without a shadow, or with the shadow off, the shape is returned unchanged. Otherwise
            // the bounds are enlarged, and the rotation is kept (YWyU gives a plain rect when it
            // is zero).
            if (!shadow || !outerShadow.On)
            {
                return shape;
            }

            var inflated = YJv.oJ2.w0h2(shape.BoundingRect, outerShadow, 0d);
            return SxqS.SxqM.YWyU(inflated, shape.Rotation);
        }

        public override void UpdateOverrides(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest update)
        {
            m_fitToContent.fTWE(update, null);
            m_currentPanelIndex.fTWE(update, null);
            m_currentPanelOpacity.fTWE(update, null);

            if (update.Propagate)
            {
                foreach (var state in PanelStates)
                {
                    state.StateDiagram.kTz5(update);
                }
            }

            base.UpdateOverrides(update);
        }

        /// <summary>
        /// Renders the fill and the background image of the specified panel diagram.
        /// </summary>
        public void RenderBackground(Ix7j.jx7C gfx, Rect rect, PanelDiagram panelDiagram)
        {
            Rect clipRect = rect;
            rect = rect + DYNAMIC_PANEL_PADDING;
            var style = panelDiagram.HCcN();

            var solidFill = style.omkZ().Value as hxuX.Dxup;
            if (solidFill != null)
            {
                // Build C's canvas has no antialias switch; the readable twin turned it off for
                // this fill.
                gfx.tCym(new bxAi.MxAy(solidFill.Color), rect);
            }

            var image = style.Rmkb().Value;
            if (image.IsEmpty())
            {
                return;
            }

            ImageRepeat repeat = style.Cmk8().Value;
            if (!G2e.a2K.jvxE(repeat))
            {
                // The prepared image is rebuilt only when the image key or the repeat mode
                // changes, and reused otherwise.
                if (m_backgroundImage == null || m_backgroundImageKey != image.GetHash() || m_backgroundImageRepeat != repeat)
                {
                    m_backgroundImage = exQj.dxQC.WmrD<Rxx1.cxx5>(style, M0TD().i0wY(), false);
                    m_backgroundImageKey = image.GetHash();
                    m_backgroundImageRepeat = repeat;
                }

                Point imageOffset;
                Point origin = exQj.dxQC.Dmrd<Rxx1.cxx5>(style, rect, false, 1d, out imageOffset);
                var imageSize = image.Size;

                // The clip starts from the unpadded rect plus the scaled padding, so the image
                // does not go past the panel box.
                using (exQj.dxQC.wm69(gfx, clipRect + exQj.dxQC.jmrm(DYNAMIC_PANEL_PADDING, gfx), Quaratia.Platform.Drawing.CombineMode.Intersect, origin))
                {
                    // Build C's draw options carry no interpolation setting.
                    var options = new XxQT.oxQG
                    {
                        sm6o = repeat,
                        ym67 = imageSize
                    };
                    exQj.dxQC.rmro(gfx, m_backgroundImage, rect, rect + imageSize, options);
                }
                return;
            }

            using (exQj.dxQC.wm69(gfx, clipRect + exQj.dxQC.jmrm(DYNAMIC_PANEL_PADDING, gfx), Quaratia.Platform.Drawing.CombineMode.Intersect, default(Point)))
            {
                Rect imageRect = exQj.dxQC.AmrC<Rxx1.cxx5>(rect, style, image.Size);
                image.Draw(gfx, imageRect, 1d);
            }
        }
    }
}
