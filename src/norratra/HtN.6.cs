/*
 * Paints two kinds of control onto the surface passed as a, reading layout and state from b. VvcJ
 * handles a row of segments, either a tab strip or a button group. It walks the segment widths
 * left to right, fills each segment and collects marker, active and highlight rectangles on the
 * way. It then draws the frame and those overlays after the loop, so they land on top of the
 * fills. Avcu draws a field with a 14-unit button at its right edge and a small arrow glyph inside
 * that button.
 */
using System.Collections.Generic;

namespace norratra
{
    public abstract partial class HtN
    {
        public static void VvcJ(object a, object b)
        {
            // Every segment rectangle is built from this area's Top and Height, but each segment's
            // horizontal position comes from the running total in left, which starts at 0 rather
            // than at bounds.X.
            gxqi.Qxqy bounds = ((WvJ.yvk)b).tvZw();
            bool isTab = ((WvJ.yvk)b).qvlY() == Quaratia.Platform.ControlContext.Tab;
            nxAg.NxAU selection = nxAg.NxAU.Selection;
            // Dividers and the outer frame use YvGm when the control's state passes Uvix (the same
            // test that marks a segment as not enabled), and MediumUiColor otherwise.
            nxAg.NxAU lineColor = G2e.a2K.Uvix(((WvJ.yvk)b).State) ? avcn().YvGm() : avcn().MediumUiColor;
            if (((WvJ.yvk)b).qvlY() == Quaratia.Platform.ControlContext.AdaptiveBar && ((fvY.DvF)b).EditAllAdaptive)
            {
                lineColor = nxAg.NxAU.Selection;
            }
            // widths and states are read by the same index, so the state list must be at least as
            // long as the width list.
            List<double> widths = Wgh.zgc.ITqD<double>(((fvY.DvF)b).AvZV());
            List<Quaratia.Platform.ControlState> states = Wgh.zgc.ITqD<Quaratia.Platform.ControlState>(((fvY.DvF)b).RvZ5());
            double left = 0d;
            // Only this value counts as the last segment: it trims the outline and highlight
            // widths and suppresses the trailing divider.
            int lastIndex = Wgh.zgc.GT4L(widths);
            List<gxqi.Qxqy> markers = new List<gxqi.Qxqy>();
            gxqi.Qxqy highlightRect = gxqi.Qxqy.rWyH;
            rxAc.PathData activeShape = null;
            gxqi.Qxqy activeRect = gxqi.Qxqy.rWyH;
            // The per-segment fills are drawn inside the loop, while the frame, markers, active
            // indicator and highlight are only recorded and drawn after it.
            for (int index = 0; index < widths.Count; index++)
            {
                Quaratia.Platform.ControlState state = states[index];
                bool enabled = !G2e.a2K.Uvix(state);
                bool hot = G2e.a2K.bviR(state);
                bool active = enabled && G2e.a2K.GviO(state);
                // Each cell is one unit wider than its width, so neighbours overlap by one unit.
                // For example, widths 30 and 40 give cells at 0 with width 31 and at 30 with width
                // 41.
                gxqi.Qxqy cell = new gxqi.Qxqy(left, bounds.Top, widths[index] + 1d, bounds.Height);
                // For every segment except the first, the inner rectangle is adjusted by (1, 0,
                // -1, 0) so that its fill stays off the shared edge with the previous segment.
                gxqi.Qxqy inner = cell + new gxqi.Qxqy(index != 0 ? 1d : 0d, 0d, -1d, 0d);
                rxAc.PathData shape = rxAc.PathData.FromRoundedRectangle(inner, new global::Quaratia.RectD(0d), Quaratia.Platform.BoxModel.BorderBox, 0d);

                // A hot fill is drawn when the segment is enabled and either it is a lone tab or
                // it is hot outside an alignment control. PvCh suppresses this fill and the
                // fallback fill below.
                if (enabled
                    && (isTab && widths.Count == 1
                        || hot && ((WvJ.yvk)b).qvlY() != Quaratia.Platform.ControlContext.AlignmentControl)
                    && !((fvY.DvF)b).PvCh())
                {
                    if (((WvJ.yvk)b).qvlY() == Quaratia.Platform.ControlContext.AdaptiveBar)
                    {
                        ((Ix7j.jx7C)a).gCy3(selection.Pm7S(), shape);
                    }
                    else
                    {
                        nxAg.NxAU fillColor;
                        if (((fvY.DvF)b).evZz())
                        {
                            fillColor = avcn().EvGr();
                        }
                        else if (isTab)
                        {
                            fillColor = avcn().aCiY();
                        }
                        else
                        {
                            fillColor = ((fvY.DvF)b).KvCT();
                        }
                        ((Ix7j.jx7C)a).gCy3(fillColor.Pm7S(), shape);
                    }
                }
                else if ((isTab || ((fvY.DvF)b).evZz()) && !((fvY.DvF)b).PvCh())
                {
                    nxAg.NxAU fillColor;
                    if (((WvJ.yvk)b).qvlY() == Quaratia.Platform.ControlContext.AdaptiveBar && ((fvY.DvF)b).EditAllAdaptive)
                    {
                        fillColor = avcn().GroupHighlightColor;
                    }
                    else if (isTab)
                    {
                        fillColor = avcn().sCii();
                    }
                    else if (enabled)
                    {
                        fillColor = avcn().ButtonMouseoverColor;
                    }
                    else
                    {
                        fillColor = avcn().pCix();
                    }
                    ((Ix7j.jx7C)a).gCy3(fillColor.Pm7S(), shape);
                }

                if (isTab || ((fvY.DvF)b).evZz())
                {
                    // The outline is captured before cell is widened below, so the active shape
                    // keeps the original cell, one unit narrower for the last segment.
                    gxqi.Qxqy outline = index == lastIndex
                        ? new gxqi.Qxqy(cell.X, cell.Y, cell.Width - 1d, cell.Height)
                        : cell;
                    // The widening shifts cell one unit left, which moves the divider drawn after
                    // this block.
                    if (index != 0)
                    {
                        cell.X = cell.X - 1d;
                        cell.Width = cell.Width + 1d;
                    }
                    if (enabled && G2e.a2K.Rvig(((WvJ.yvk)b).State) && index == ((fvY.DvF)b).KvZr())
                    {
                        markers.Add(inner);
                    }
                    if (enabled && index == ((fvY.DvF)b).cvZA())
                    {
                        activeShape = rxAc.PathData.FromRoundedRectangle(outline, (global::Quaratia.RectD?)null, Quaratia.Platform.BoxModel.BorderBox, 0d);
                        activeRect = outline;
                    }
                    // highlightRect is overwritten on each match, so the last active segment that
                    // is not the cvZA one wins.
                    if (index != ((fvY.DvF)b).cvZA() && active)
                    {
                        highlightRect = inner - new global::Quaratia.SizeD(
                            index == lastIndex ? 1d : 0d,
                            isTab ? 1d : 0d
                        );
                    }
                }

                // A divider is drawn after every segment except the last, and vvZu suppresses it
                // as well as the frame.
                if ((isTab || ((fvY.DvF)b).evZz()) && index != lastIndex && !((WvJ.yvk)b).vvZu())
                {
                    ((Ix7j.jx7C)a).oCyy(lineColor.lm7n(1d), cell.dCh9() - new global::Geometry.Vector2D(1d, -1d), cell.QChL() - new global::Geometry.Vector2D(1d, 1d));
                }
                // left advances by the plain width, not width + 1, which produces the one-unit
                // overlap between cells.
                left = left + widths[index];
            }

            // A plain button group ends here: it gets no frame, markers, active indicator or
            // highlight.
            if (!isTab && !((fvY.DvF)b).evZz())
            {
                return;
            }
            if (!((WvJ.yvk)b).vvZu())
            {
                rxAc.PathData frame = rxAc.PathData.FromRoundedRectangle(bounds, new global::Quaratia.RectD(1d), Quaratia.Platform.BoxModel.BorderBox, 0d);
                ((Ix7j.jx7C)a).tCyd(lineColor.lm7n(1d), frame);
            }
            foreach (gxqi.Qxqy marker in markers)
            {
                // Markers are drawn after the frame so that the frame stroke does not cover them.
                mvcB(a, marker, 0d);
            }
            if (activeShape != null)
            {
                if (isTab)
                {
                    // For tabs, the active indicator is a 2-unit accent line between two points of
                    // the adjusted outline, each moved down one unit, rather than a stroked shape.
                    activeRect = activeRect + new global::Quaratia.SizeD(1d, -1d);
                    nxAg.NxAU accent = avcn().PrimaryUiAccentColor;
                    ((Ix7j.jx7C)a).oCyy(accent.lm7n(2d), activeRect.mWyu() + new global::Geometry.Vector2D(0d, 1d), activeRect.rWy4() + new global::Geometry.Vector2D(0d, 1d));
                }
                else
                {
                    nxAg.NxAU activeColor = ((WvJ.yvk)b).qvlY() == Quaratia.Platform.ControlContext.AdaptiveBar
                        ? selection
                        : avcn().ButtonGroupSelectedColor;
                    ((Ix7j.jx7C)a).tCyd(activeColor.lm7n(1d), activeShape);
                }
            }
            // highlightRect starts as rWyH and is only replaced for an active segment other than
            // the cvZA one; while aWyE holds, nothing more is drawn.
            if (highlightRect.aWyE())
            {
                return;
            }
            if (isTab)
            {
                nxAg.NxAU accent = avcn().PrimaryUiAccentColor;
                ((Ix7j.jx7C)a).oCyy(accent.lm7n(2d), highlightRect.mWyu() + new global::Geometry.Vector2D(0d, 1d), highlightRect.rWy4() + new global::Geometry.Vector2D(0d, 1d));
            }
            else
            {
                rxAc.PathData highlightShape = rxAc.PathData.FromRoundedRectangle(highlightRect, new global::Quaratia.RectD(1d), Quaratia.Platform.BoxModel.BorderBox, 0d);
                nxAg.NxAU borderColor = avcn().ButtonMouseOverBorderColor;
                ((Ix7j.jx7C)a).tCyd(borderColor.lm7n(1d), highlightShape);
            }
        }

        public static void Avcu(object a, object b)
        {
            gxqi.Qxqy bounds = ((WvJ.yvk)b).tvZw();
            // The background is painted first by Bvcm, so every stroke and fill below lands on top
            // of it.
            Bvcm(a, b, false, 2d, null, null, null, null);
            Quaratia.Platform.ControlState state = ((WvJ.yvk)b).State;
            bool enabled = !G2e.a2K.Uvix(state);
            // The idle frame needs an enabled state that passes GviO and fails bvii. It is only
            // used when neither the nvCC branch nor the bvCI branch applies.
            bool showFrame = enabled && G2e.a2K.GviO(state) && !G2e.a2K.bvii(state);
            // The button strip is the rightmost 14 units. For example, a width of 100 gives a
            // button from 86 to 100.
            double buttonLeft = bounds.Width - 14d;
            gxqi.Qxqy buttonRect = new gxqi.Qxqy(buttonLeft, bounds.Y, 14d, bounds.Height);
            rxAc.PathData buttonShape = rxAc.PathData.FromRoundedRectangle(buttonRect, (global::Quaratia.RectD?)null, Quaratia.Platform.BoxModel.BorderBox, 0d);
            rxAc.PathData wholeShape = rxAc.PathData.FromRoundedRectangle(bounds, (global::Quaratia.RectD?)null, Quaratia.Platform.BoxModel.BorderBox, 0d);
            // The field shape spans up to buttonLeft + 1 (87 in that example), so it overlaps the
            // button by one unit.
            rxAc.PathData fieldShape = rxAc.PathData.FromRoundedRectangle(new gxqi.Qxqy(bounds.X, bounds.Y, buttonLeft + 1d, bounds.Height), (global::Quaratia.RectD?)null, Quaratia.Platform.BoxModel.BorderBox, 0d);
            nxAg.NxAU borderColor = avcn().PrimaryBorderColor;
            global::Strokes.StrokePen dividerPen = borderColor.lm7n(1d);
            // When WvC7 holds, the divider is skipped and the pressed and hover looks cover the
            // whole shape instead of one part.
            if (!((xvE.kvh)b).WvC7() && enabled && G2e.a2K.GviO(state))
            {
                ((Ix7j.jx7C)a).oCyy(dividerPen, new global::Geometry.Vector2D(buttonLeft, buttonRect.Top), new global::Geometry.Vector2D(buttonLeft, buttonRect.Bottom));
            }
            if (((xvE.kvh)b).nvCC())
            {
                // The stroke is drawn before the fill here, so the YCi5 fill paints over the inner
                // half of the border stroke.
                rxAc.PathData pressedShape = ((xvE.kvh)b).WvC7() ? wholeShape : buttonShape;
                ((Ix7j.jx7C)a).tCyd(avcn().PrimaryBorderColor.lm7n(1d), pressedShape);
                ((Ix7j.jx7C)a).gCy3(avcn().YCi5().Pm7S(), pressedShape);
            }
            else if (((xvE.kvh)b).bvCI())
            {
                rxAc.PathData hoverShape = ((xvE.kvh)b).WvC7() ? wholeShape : fieldShape;
                ((Ix7j.jx7C)a).tCyd(avcn().SoftContrastUiColor.lm7n(1d), hoverShape);
                ((Ix7j.jx7C)a).gCy3(avcn().YCi5().Pm7S(), hoverShape);
            }
            else if (showFrame)
            {
                ((Ix7j.jx7C)a).tCyd(avcn().SoftContrastUiColor.lm7n(1d), wholeShape);
            }
            // The arrow box is 6 by 8, placed 2 units inside the button strip and centred
            // vertically. For example, a height of 20 gives a top of 20/2 - 4 = 6.
            double arrowLeft = bounds.Width - 12d;
            double arrowTop = bounds.Height / 2d - 4d;
            Oveb(a, new gxqi.Qxqy(arrowLeft, arrowTop, 6d, 8d), ((WvJ.yvk)b).qvlY(), enabled, false, false, false);
        }
    }
}
