/*
 * Writes style output for widgets into an HTML generator, which each method receives as an untyped
 * context and casts. vyKN first looks up or creates the widget id and registers image data for
 * uncontained widgets. It then writes a base style through nyKc, or through UyKA for plain text,
 * and dispatches by runtime type to the handlers for buttons, text rects, repeaters, dynamic
 * panels, screenshots, references, inline frames, layers and connectors. KyKg sends every widget
 * of a diagram through vyKN, and the reference, dynamic-panel and repeater handlers call KyKg on
 * their inner diagrams, so nested content is handled recursively. Most element ids end with the
 * generator's StateSetId.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace zyup
{
    public static partial class Myu2
    {

        public static readonly string tylO;

        public static readonly string xylA;

        public static readonly string tylM;

        public static readonly string tylq;

        public static readonly string fylL;

        public static readonly string pylF;

        public static readonly IxStyleState[] vyls;

        public static bool pyl9;

        private static readonly Regex iylH;

        private static bool eylT;

        /// <summary>
        /// Casts the argument to string, so a non-string argument throws InvalidCastException, and
        /// appends a fixed suffix; a null text concatenates as empty, giving just the suffix.
        /// </summary>
        public static string Fyuz(object text)
        {
            return string.Concat((string)text, lLQ0.ELQe.ULf1(329748));
        }

        /// <summary>
        /// Starts from Normal and ORs in one flag per true argument, so (true, false, true) yields
        /// Normal | Selected | Disabled; all false returns Normal unchanged.
        /// </summary>
        public static IxStyleState SyKx(bool selected, bool error, bool disabled)
        {
            IxStyleState state = IxStyleState.Normal;
            if (selected) state |= IxStyleState.Selected;
            if (error) state |= IxStyleState.Error;
            if (disabled) state |= IxStyleState.Disabled;
            return state;
        }

        /// <summary>
        /// The closure object carries the generator and page into the jda delegate, and yyUT runs
        /// only when yV7Q reports true for the page's adaptive views.
        /// </summary>
        public static void eyKr(this object page, object context)
        {
            Myu2.apv closure = new Myu2.apv();
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            closure.page = (qyUr.IyUx)page;
            if (eVaz.mVap.yV7Q<COnD.eOn7>(lyUF.QyUL.AdaptiveViews(closure.page)))
            {
                lyUF.QyUL.yyUT(closure.page, new bVak.tVal<COnD.eOn7>(closure.jda), false, true);
            }
        }

        /// <summary>
        /// Each widget goes through vyKN, which can re-enter this method for container widgets, so
        /// the recursion depth follows the diagram nesting.
        /// </summary>
        public static void KyKg(this object diagram, object context)
        {
            foreach (eI6b.FI6j widget in ((SIDp.xID2)diagram).OICb())
            {
                vyKN(widget, context);
            }
        }

        public static void vyKN(this object widget, object context)
        {
            // Runs before any handler, and FyKy, HyKV and YyK1 request the id for the same widget
            // again later.
            string widgetId = ((OutputGeneration.HtmlOutputGenerator)context).GetOrCreateWidgetId((eI6b.FI6j)widget);
            // Only widgets that are not contained add their image data here; references add their
            // master's image data separately in iyKI.
            if (!((eI6b.FI6j)widget).IsContained)
            {
                ((OutputGeneration.HtmlOutputGenerator)context).AddImageData(((eI6b.FI6j)widget).QL6A());
            }
            // Plain text takes UyKA instead of the generic base style from nyKc; the type checks
            // below are independent ifs and run for plain text too.
            PlainTextObject plainText = widget as PlainTextObject;
            if (plainText != null)
            {
                UyKA(plainText, context);
            }
            else
            {
                nyKc(widget, context, widgetId);
            }
            SelectionButton selectionButton = widget as SelectionButton;
            if (selectionButton != null)
            {
                UyKU(selectionButton, context);
            }
            TextRectObject textRect = widget as TextRectObject;
            if (textRect != null)
            {
                uyKM(textRect, context);
            }
            Repeater repeater = widget as Repeater;
            if (repeater != null)
            {
                YyK1(repeater, context);
            }
            DynamicPanel dynamicPanel = widget as DynamicPanel;
            if (dynamicPanel != null)
            {
                FyKy(dynamicPanel, context);
            }
            Screenshot screenshot = widget as Screenshot;
            ReferenceDiagramObject reference = widget as ReferenceDiagramObject;
            // Screenshot is checked first, so a widget that is both a Screenshot and a
            // ReferenceDiagramObject is handled only by HyKV.
            if (screenshot != null)
            {
                HyKV(screenshot, context);
            }
            else if (reference != null)
            {
                iyKI(reference, context);
            }
            InlineFrame inlineFrame = widget as InlineFrame;
            if (inlineFrame != null)
            {
                jyKO(inlineFrame, context);
            }
            Layer layer = widget as Layer;
            if (layer != null)
            {
                pyKF(layer, context);
            }
            Connector connector = widget as Connector;
            if (connector != null)
            {
                gyKs(connector, context);
            }
        }

        private static void nyKc(object widget, object context, object widgetId)
        {
            string styleId = ((OutputGeneration.HtmlOutputGenerator)context).StateSetId;
            // The element id is the widget id, a fixed separator and the current StateSetId, so
            // each state set gets its own rule for the same widget.
            string elementId = string.Concat((string)widgetId, lLQ0.ELQe.ULf1(1512), styleId);
            DynamicPanel dynamicPanel = widget as DynamicPanel;
            if (dynamicPanel != null)
            {
                // Dynamic panels take one of three branches: fixed panels go to xy0E with
                // FitToContent toggling two flags, fit-to-content panels write only the location
                // of xI4u, and others write the full dy0o rectangle via ey0M.
                if (dynamicPanel.IsFixed)
                {
                    ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.xy0E(elementId, dynamicPanel, dynamicPanel.FitToContent, true, !dynamicPanel.FitToContent, 0d, null);
                }
                else if (dynamicPanel.FitToContent)
                {
                    global::Geometry.Rect bounds = dynamicPanel.xI4u();
                    ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Uy03(elementId, bounds.Location, true, null);
                }
                else
                {
                    ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.ey0M(elementId, Sy0I.Fy0V.dy0o(dynamicPanel), 0d, 1d, null, null, null, false, default(FrameScrollBars), false, false);
                }
                // Returning here keeps dynamic panels out of the general Cy0y call at the end.
                return;
            }
            if (widget is Connector)
            {
                // Connectors are written under the bare widget id with StateSetId passed
                // separately, using the dy0o rect after KA5W is applied with a zero size.
                global::Geometry.Rect bounds = Sy0I.Fy0V.dy0o(widget);
                ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y((string)widgetId, bounds.KA5W(global::Geometry.Size2D.Zero), ((eI6b.FI6j)widget).Rotation, ((eI6b.FI6j)widget).Opacity, styleId, IxStyleState.Normal, null);
                return;
            }
            // Layers and repeaters get no base style here; YyK1 writes the repeater's own rule
            // with its background and border styles.
            if (widget is Layer || widget is Repeater)
            {
                return;
            }
            double opacity = ((eI6b.FI6j)widget).Opacity;
            VectorShape vectorShape = widget as VectorShape;
            if (vectorShape != null)
            {
                // When rypD(false) holds, opacity is scaled by the value from aFNZ; an opacity of
                // 0.8 with a factor of 0.5 becomes 0.4.
                if (vectorShape.rypD(false))
                    opacity *= vectorShape.BorderFill.aFNZ(out gAlY.qAlB _);
            }
            ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y((string)widgetId, Sy0I.Fy0V.dy0o(widget), ((eI6b.FI6j)widget).Rotation, opacity, styleId, IxStyleState.Normal, null);
        }

        /// <summary>
        /// Writes the screenshot's frame rule at its dy0o bounds, then passes the same widget id to
        /// eyK5 so both use one id.
        /// </summary>
        private static void HyKV(this object screenshot, object context)
        {
            string widgetId = ((OutputGeneration.HtmlOutputGenerator)context).GetOrCreateWidgetId((eI6b.FI6j)screenshot);
            global::Geometry.Rect bounds = Sy0I.Fy0V.dy0o(screenshot);
            string styleId = ((OutputGeneration.HtmlOutputGenerator)context).StateSetId;
            ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.ey0M(string.Concat(widgetId, lLQ0.ELQe.ULf1(1512), styleId), bounds, 0d, 1d, null, null, null, false, default(FrameScrollBars), false, false);
            eyK5(screenshot, context, widgetId);
        }

        public static void iyKI(this object reference, object context)
        {
            // The reference is given to the generator's ReferenceDiagramObjects through WVDJ
            // before its content is walked, and lVDz is called on that collection at the end.
            eVaz.mVap.WVDJ<ReferenceDiagramObject>(((OutputGeneration.HtmlOutputGenerator)context).ReferenceDiagramObjects, (ReferenceDiagramObject)reference);
            ((ReferenceDiagramObject)reference).SetUpHtmlOffsets();
            // For a bad master no image data, view update or content walk happens, but lVDz below
            // still runs on both paths.
            if (!((ReferenceDiagramObject)reference).BadMaster)
            {
                ((OutputGeneration.HtmlOutputGenerator)context).AddImageData(((ReferenceDiagramObject)reference).ReferredMaster.QL6A());
                ((ReferenceDiagramObject)reference).UpdateView();
                // Walks the referred page's diagram through KyKg, so widgets inside the master are
                // styled with the same generator.
                KyKg(((ReferenceDiagramObject)reference).ReferredPage.Diagram, context);
            }
            eVaz.mVap.lVDz<ReferenceDiagramObject>(((OutputGeneration.HtmlOutputGenerator)context).ReferenceDiagramObjects);
        }

        public static void FyKy(this object panel, object context)
        {
            // All panel diagrams are walked first, before any state rules are written.
            string panelId = ((OutputGeneration.HtmlOutputGenerator)context).GetOrCreateWidgetId((eI6b.FI6j)panel);
            DynamicPanel dynamicPanel = (DynamicPanel)panel;
            foreach (SyMy.ByMI panelDiagram in dynamicPanel.PanelDiagrams)
            {
                KyKg(panelDiagram, context);
            }
            int stateIndex = 0;
            foreach (cyM2.syMJ panelState in dynamicPanel.PanelStates)
            {
                // The state id is the panel id, a separator and the zero-based state position, so
                // the third state in PanelStates gets index 2.
                string stateId = string.Concat(panelId, lLQ0.ELQe.ULf1(329764), stateIndex.ToString());
                Dictionary<string, string> styles = new Dictionary<string, string>();
                // The adaptive-view suffix is added only while the generator has a current
                // adaptive view; otherwise the state id is used as is.
                string viewSuffix = ((OutputGeneration.HtmlOutputGenerator)context).CurrentAdaptiveView != null
                    ? string.Concat(lLQ0.ELQe.ULf1(67674), ((OutputGeneration.HtmlOutputGenerator)context).StateSetId)
                    : "";
                YyK7(context, panelState.nyOu(), true, string.Concat(stateId, viewSuffix), styles);
                if (dynamicPanel.FitToContent)
                {
                    // Fit-to-content states are sized by GetFitSize for this state index plus
                    // padding, and ky0G receives true only for the first state.
                    global::Geometry.Size2D stateBounds = dynamicPanel.GetFitSize(stateIndex, true, false, false, false, false, false) + dynamicPanel.DYNAMIC_PANEL_PADDING;
                    global::Geometry.Rect stateRect = stateBounds.ToRect();
                    ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.ky0G(string.Concat(stateId, lLQ0.ELQe.ULf1(1512), ((OutputGeneration.HtmlOutputGenerator)context).StateSetId), stateRect, stateIndex == 0, styles);
                }
                else
                {
                    // Without fit-to-content, every state uses the panel rectangle after mA4m,
                    // plus the same padding.
                    global::Geometry.Rect panelRect = ((eI6b.FI6j)panel).Rect;
                    ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(stateId, panelRect.mA4m() + dynamicPanel.DYNAMIC_PANEL_PADDING, 0d, 1d, ((OutputGeneration.HtmlOutputGenerator)context).StateSetId, IxStyleState.Normal, styles);
                }
                string contentId = string.Concat(stateId, lLQ0.ELQe.ULf1(329780), ((OutputGeneration.HtmlOutputGenerator)context).StateSetId);
                ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Ky0Y(contentId, panelState.nyOu());
                // The index must advance after each state so that ids and GetFitSize stay aligned
                // with the order of PanelStates.
                stateIndex++;
            }
        }

        public static void YyK1(this object repeater, object context)
        {
            // Inner repeaters write nothing here: no repeater data, style or content.
            if (((Repeater)repeater).IsInnerRepeater)
            {
                return;
            }
            ((OutputGeneration.HtmlOutputGenerator)context).AddRepeaterData((Repeater)repeater);
            // Background pairs are stored first and border pairs second; assigning through the
            // indexer lets a later duplicate key overwrite an earlier one instead of throwing.
            Dictionary<string, string> styles = new Dictionary<string, string>();
            foreach (ValueTypes.ValuePair<string, string> backStyle in Sy0I.Fy0V.fy0b(((Repeater)repeater).RepeaterBackColor, VOPp.oOP2.ColorSaturation(((OutputGeneration.HtmlOutputGenerator)context).OutputStates), global::Geometry.Rect.Unit))
            {
                styles[backStyle.First] = backStyle.Second;
            }
            foreach (ValueTypes.ValuePair<string, string> borderStyle in Sy0I.Fy0V.ey0B(((Repeater)repeater).BorderWidth, ((Repeater)repeater).BorderStyle, ((Repeater)repeater).BorderColor, ((eI6b.FI6j)repeater).BorderVisibility, ((Repeater)repeater).CornerRadius, ((eI6b.FI6j)repeater).CornerVisibility, ((eI6b.FI6j)repeater).BoxModel, VOPp.oOP2.ColorSaturation(((OutputGeneration.HtmlOutputGenerator)context).OutputStates)))
            {
                styles[borderStyle.First] = borderStyle.Second;
            }
            string repeaterId = ((OutputGeneration.HtmlOutputGenerator)context).GetOrCreateWidgetId((eI6b.FI6j)repeater);
            ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(repeaterId, Sy0I.Fy0V.dy0o(repeater), 0d, ((eI6b.FI6j)repeater).Opacity, ((OutputGeneration.HtmlOutputGenerator)context).StateSetId, IxStyleState.Normal, styles);
            ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.iyWg(true);
            // The base diagram is walked between iyWg(true) and iyWg(false), so only the styles
            // written for the repeater's content fall inside that bracket.
            KyKg(((Repeater)repeater).BaseDiagram, context);
            ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.iyWg(false);
        }
    }
}
