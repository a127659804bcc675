/*
 * Walks a page's diagrams and writes style and layout entries for each object through the object
 * returned by k0es() on the context, keyed by the object's id. ProcessPage runs ProcessObjects
 * over the page diagram through a callback, ProcessObjects passes each object to ProcessObject,
 * and ProcessObject writes the base style and then dispatches on the object's type. Repeaters,
 * dynamic panels and references call ProcessObjects again on their inner diagrams, so the walk is
 * depth first and shares one context throughout. Most keys are the id joined with a separator and
 * the value of r0en() on the context.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Ecx
{
    public static partial class Rcs
    {
        public static readonly string a0n1;
        public static readonly string k0nK;
        public static readonly string N0nQ;
        public static readonly string K0nG;
        public static readonly string L0nE;
        public static readonly string i0nI;
        /// <summary>
        /// Alternate states that ProcessSelectionButton looks at after the normal state; a state is
        /// written only if the button reports a style for it in the current view.
        /// </summary>
        public static readonly IxStyleState[] S0nl;
        public static bool x0nb;
        private static readonly Regex g0nC;
        private static bool IsInitialized;

        /// <summary>
        /// The argument must be a string or null: any other type throws InvalidCastException at the
        /// cast, and null yields just the suffix.
        /// </summary>
        public static string AddIdSuffix(object a) { return (string)a + wxDc.FxDB.bJku(321976); }

        public static void ProcessPage(this object a, object b)
        {
            var page = (dFt.oFv)a;
            var context = (cBB.QBo)b;
            // The diagram is processed only when this check on the page's adaptive views passes;
            // the callback ignores the view it receives and reuses the same page and context.
            if (Wgh.zgc.PTqx<Jm8.Pma>(RFO.SF0.AdaptiveViews(page)))
                RFO.SF0.V0xE(page, new ugr.Callback<Jm8.Pma>(view => ProcessObjects(page.Diagram, context)), false, true);
        }

        public static void ProcessObjects(this object a, object b)
        {
            var a2 = (pJE.tJh)a;
            foreach (var a3 in a2.L0wy())
                ProcessObject(a3, b);
        }

        public static void ProcessObject(this object a, object b)
        {
            var a2 = (YJv.oJ2)a;
            var b2 = (cBB.QBo)b;
            // The id is fetched first so that WriteObjectStyle and the type handlers below all use
            // the same value.
            string id = b2.a054(a2);
            // An object that is not contained passes the result of jCaS() to the context before
            // any style is written.
            if (!a2.IsContained)
                b2.a052(a2.jCaS());

            // Plain text takes its own path; every other object gets its general style from
            // WriteObjectStyle before the type checks run.
            if (a is PlainTextObject plainText)
                H0SK(plainText, b);
            else
                WriteObjectStyle(a, b, id);

            // These checks are independent, so an object matching several types runs each matching
            // handler; only screenshot and reference exclude each other, with screenshot tested
            // first.
            if (a is SelectionButton button)
                ProcessSelectionButton(button, b);
            if (a is TextRectObject textRect)
                E0SQ(textRect, b);
            if (a is Repeater repeater)
                ProcessRepeater(repeater, b);
            if (a is DynamicPanel panel)
                ProcessDynamicPanel(panel, b);
            if (a is Screenshot screenshot)
                ProcessScreenshot(screenshot, b);
            else if (a is ReferenceDiagramObject reference)
                ProcessReference(reference, b);
            if (a is InlineFrame frame)
                ProcessInlineFrame(frame, b);
            if (a is Layer layer)
                U0SI(layer, b);
            if (a is Connector connector)
                q0Sl(connector, b);
        }

        private static void WriteObjectStyle(object a, object b, object c)
        {
            var a2 = (YJv.oJ2)a;
            var b2 = (cBB.QBo)b;
            var l = b2.r0en();
            // The key is the id, a separator and the r0en() value; the connector and general
            // branches below pass the bare id instead.
            var key = (string)c + wxDc.FxDB.bJku(1512) + l;

            if (a is DynamicPanel)
            {
                var a3 = (DynamicPanel)a;
                // Fixed takes precedence over fit-to-content, and this call passes FitToContent
                // and its negation as separate flags.
                if (a3.IsFixed)
                {
                    b2.k0es().A02X(key, a3, a3.FitToContent, true, !a3.FitToContent, 0, null);
                    return;
                }
                if (a3.FitToContent)
                {
                    b2.k0es().e02r(key, a3.GetRectInOwner().Location, true, null);
                    return;
                }
                b2.k0es().N02F(key, OBk.HBN.y0ft(a3), 0, 1, null, null, null, false, default(FrameScrollBars), false, false);
                return;
            }

            if (a is Connector)
            {
                b2.k0es().M02o((string)c, OBk.HBN.y0ft(a).mWMo(global::Quaratia.SizeD.Zero), a2.Rotation, a2.Opacity, l, IxStyleState.Normal, null);
                return;
            }

            // Layers and repeaters get no general style here; repeaters write their own entry in
            // ProcessRepeater.
            if (a is Layer || a is Repeater)
            {
                return;
            }

            double opacity = a2.Opacity;
            if (a is VectorShape)
            {
                var a3 = (VectorShape)a;
                // For a compound vector shape the opacity is scaled by the evaluated border fill,
                // e.g. opacity 0.8 and a fill value of 0.5 give 0.4.
                if (a3.GenerateCompoundForStyle(false))
                {
                    opacity = opacity * a3.BorderFill.Evaluate(out GxQJ.NxQk _);
                }
            }
            b2.k0es().M02o((string)c, OBk.HBN.y0ft(a), a2.Rotation,
                opacity, l,
                IxStyleState.Normal, null);
        }

        private static void ProcessScreenshot(this object a, object b)
        {
            var b2 = (cBB.QBo)b;
            string id = b2.a054((YJv.oJ2)a);
            var location = OBk.HBN.y0ft(a);
            var l = b2.r0en();
            // The frame entry uses rotation 0 and opacity 1 whatever the object's values are; the
            // image is then rendered under the same id.
            b2.k0es().N02F(id + wxDc.FxDB.bJku(1512) + l, location, 0, 1, null, null, null, false, default(FrameScrollBars), false, false);
            RenderScreenshotImage(a, b, id);
        }

        public static void ProcessReference(this object a, object b)
        {
            var a2 = (ReferenceDiagramObject)a;
            var b2 = (cBB.QBo)b;
            // Pairs with the dTqr call on U0eR() at the end; both calls run whether or not the
            // master is bad.
            Wgh.zgc.bTq6<ReferenceDiagramObject>(b2.U0eR(), a2);
            a2.SetUpHtmlOffsets();
            // With a bad master, no child objects are processed and the master's jCaS() result is
            // not passed to the context.
            if (!a2.BadMaster)
            {
                b2.a052(a2.ReferredMaster.jCaS());
                a2.UpdateView();
                ProcessObjects(a2.ReferredPage.Diagram, b);
            }
            Wgh.zgc.dTqr<ReferenceDiagramObject>(b2.U0eR());
        }

        public static void ProcessDynamicPanel(this object a, object b)
        {
            var a2 = (DynamicPanel)a;
            var b2 = (cBB.QBo)b;
            var id = b2.a054(a2);
            // All panel diagrams are processed before any state entry is written.
            foreach (var diag in a2.PanelDiagrams)
                ProcessObjects(diag, b);
            int i = 0;
            foreach (var state in a2.PanelStates)
            {
                //Default
                var panelId = id + wxDc.FxDB.bJku(321992) + i.ToString();
                // Per-state ids append the state index, so id p with three states gives p,
                // separator, then 0, 1 and 2; E0nh fills this dictionary for the state.
                var styleChanges = new Dictionary<string, string>();

                // The adaptive suffix on the key passed to E0nh is added only when a current
                // adaptive view exists; otherwise it is empty.
                var ad = b2.CurrentAdaptiveView != null ? wxDc.FxDB.bJku(68758) + b2.r0en() : "";
                E0nh(b, state.f0aU(), true, panelId + ad, styleChanges);

                if (a2.FitToContent)
                {
                    // Fit-to-content states are sized by GetFitSize for this state index plus the
                    // panel padding, and the i == 0 flag marks the first state.
                    var c = a2.GetFitSize(i, true, false, false, false, false, false) + a2.DYNAMIC_PANEL_PADDING;

                    var location = c.ToRect();
                    b2.k0es().N02p(panelId + wxDc.FxDB.bJku(1512) + b2.r0en(), location, i == 0, styleChanges);
                }
                else
                {
                    // Without fit-to-content, the entry is keyed by the bare panel id and uses the
                    // panel rect plus padding.
                    b2.k0es().M02o(panelId,
                            a2.Rect.WWyQ() + a2.DYNAMIC_PANEL_PADDING, 0, 1, b2.r0en(), IxStyleState.Normal, styleChanges);

                }
                //Screenshot
                var screenPointer = panelId + wxDc.FxDB.bJku(322008) + b2.r0en();
                // Each state also gets a screenshot entry keyed by panel id, a second separator
                // and the r0en() value.
                b2.k0es().d026(screenPointer, state.f0aU());
                i++;
            }
        }

        public static void ProcessRepeater(this object a, object b)
        {
            var a2 = (Repeater)a;
            var b2 = (cBB.QBo)b;
            // Inner repeaters return before anything is written or passed to a055.
            if (a2.IsInnerRepeater)
                return;
            b2.a055(a2);
            var repeaterStyleProperties = new Dictionary<string, string>();
            // Background and border properties share one dictionary and are set through the
            // indexer, so a key produced by both loops keeps the border value.
            foreach (var kvp in OBk.HBN.D02n(a2.RepeaterBackColor, Xxsz.fxsm.ColorSaturation(b2.h0eV()), gxqi.Qxqy.LWyF))
            {
                repeaterStyleProperties[kvp.First] = kvp.Second;
            }
            foreach (var kvp in OBk.HBN.G02Y(a2.BorderWidth,
                a2.BorderStyle, a2.BorderColor, a2.BorderVisibility,
                a2.CornerRadius, a2.CornerVisibility,
                a2.BoxModel, Xxsz.fxsm.ColorSaturation(b2.h0eV())))
            {
                repeaterStyleProperties[kvp.First] = kvp.Second;
            }
            var id = b2.a054(a2);
            b2.k0es().M02o(id, OBk.HBN.y0ft(a2), 0, a2.Opacity, b2.r0en(), IxStyleState.Normal, repeaterStyleProperties);
            // The h0fl(true) and h0fl(false) calls bracket only the base diagram's objects, after
            // the repeater's own entry is written.
            b2.k0es().h0fl(true);
            ProcessObjects(a2.BaseDiagram, b);
            b2.k0es().h0fl(false);
        }

        public static void ProcessSelectionButton(this object a, object b)
        {
            var a2 = (SelectionButton)a;
            var b2 = (cBB.QBo)b;
            var refDiag = b2.k0er();
            // The view comes from k0er()'s CurrentView when that is non-null, else from the
            // context; a default view is then treated as no view.
            var currentAdaptive = refDiag?.CurrentView ?? b2.CurrentAdaptiveView;
            if (currentAdaptive != null && currentAdaptive.Default)
                currentAdaptive = null;

            string id = b2.a054(a2);
            var ad = b2.r0en();

            Q0SE(a2, b, false, false);

            // Disabled is read before PreviewState is entered, so the value passed on
            // is the one from before the trap.
            bool d = a2.Disabled;
            using (a2.PreviewState(false, false))
            {
                b2.F05K(id, a2, d);

                // The button location is taken once inside the preview and reused for every state;
                // only the icon location is refreshed per state by RenderStateText.
                var location = a2.GetRectInOwner();
                var iconId = id + wxDc.FxDB.bJku(315996);
                gxqi.Qxqy location2;
                RenderStateText(a2, b, id, IxStyleState.Normal, out location2);
                // The icon is always written with opacity 1, while the button uses its own
                // opacity.
                b2.k0es().M02o(iconId, location2, 0, 1, ad, IxStyleState.Normal, null);
                b2.k0es().M02o(id, location, 0, a2.Opacity, ad, IxStyleState.Normal, null);
                // Each alternate state is written for both the icon and the button; only states
                // the button holds a style for in this view are written.
                foreach (var state in Wgh.zgc.bTuF<IxStyleState>(S0nl, x => a2.V0Ml(x, currentAdaptive)))
                {
                    using (a2.O0MG(state, currentAdaptive, true, false))
                    {
                        RenderStateText(a2, b, id, state, out location2);
                        b2.k0es().M02o(iconId, location2, 0, 1, ad, state, null);
                        b2.k0es().M02o(id, location, 0, a2.Opacity, ad, state, null);

                        // Disabled also yields a SelectedDisabled entry for the icon and the
                        // button, written inside the same state scope.
                        if (state == IxStyleState.Disabled)
                        {
                            var selDis = IxStyleState.SelectedDisabled;
                            RenderStateText(a2, b, id, selDis, out location2);
                            b2.k0es().M02o(iconId, location2, 0, 1, ad, selDis, null);
                            b2.k0es().M02o(id, location, 0, a2.Opacity, ad, selDis, null);
                        }
                    }
                }
            }
        }

        public static void ProcessInlineFrame(this object a, object b)
        {
            var a2 = (InlineFrame)a;
            var b2 = (cBB.QBo)b;
            // Unlike the other handlers, the inline frame id gets AddIdSuffix before the separator
            // and view value are appended.
            string id = AddIdSuffix(b2.a054(a2));
            var l = b2.r0en();
            var key = id + wxDc.FxDB.bJku(1512) + l;
            // ShowBorder is passed through here, where the screenshot and panel frame calls pass
            // false.
            b2.k0es().N02F(key, OBk.HBN.y0ft(a2).WWyQ(), 0, 1, null, null, null, false, default(FrameScrollBars), a2.ShowBorder, false);
        }
    }
}
