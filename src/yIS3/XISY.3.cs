/*
 * Serializes style values for HTML output through a writer object: solid and gradient fills,
 * shadows, and style-state names. It also has two entry points that hand the writing off to
 * delegates. The serializers cast their loosely typed object arguments to concrete types, so
 * passing the wrong type throws InvalidCastException. Nested structures are written by opening a
 * scope from the writer and disposing it in a finally block, so each scope is released in reverse
 * order even when a write throws. The name helpers either route through SIK1 or map each style
 * state to a fixed string, throwing ArgumentException for states they do not cover.
 */
using System;
using StyleState = Quaratia.Platform.ObjectPersistanceContext.IxStyleState;

namespace yIS3
{
    public static partial class XISY
    {
        /// <summary>
        /// Writes a fill as one object scope and picks the layout by runtime type. A QMc4 gets a
        /// type entry and a single color. A zAl0 gradient gets a type entry, two or three geometry
        /// points written by jISl, and an array of color stops. When includeOpacity is true, each
        /// color is followed by its alpha scaled to the range 0 to 1.
        /// </summary>
        public static void oISD(this object fill, object writerObject, object context, bool includeOpacity = false)
        {
            var writer = (UVpG.nVp3)writerObject;
            // The object scope opens before the type checks, so the finally below disposes it on
            // every path, including the early returns.
            UVpG.nVp3.uIHJ objectScope = writer.aVpW();
            try
            {
                global::QuaratiaRP.QMc4 solidFill = fill as global::QuaratiaRP.QMc4;
                if ((object)solidFill != null)
                {
                    KABK.fABu color = solidFill.Color;
                    var hrc = (OutputGeneration.HtmlOutputGenerator)context;
                    // The saturation adjustment is applied only when TO5C reports it for the
                    // generator's current output states. Otherwise the stored color is written
                    // unchanged.
                    if (VOPp.oOP2.TO5C(hrc.OutputStates))
                    {
                        color = color.tAYx(VOPp.oOP2.ColorSaturation(hrc.OutputStates));
                    }
                    writer.DVp7(lLQ0.ELQe.ULf1(291476), lLQ0.ELQe.ULf1(40184), false, false);
                    writer.vLDT(lLQ0.ELQe.ULf1(277688), false);
                    // The value is the string from TAB8 of the possibly adjusted color.
                    writer.tLDj(color.TAB8(), true);
                    if (includeOpacity)
                    {
                        // Opacity is read from the unadjusted solidFill.Color. For example, A =
                        // 128 gives 128 / 255 ≈ 0.502, and A = 255 gives 1.0.
                        double opacity = solidFill.Color.A / 255d;
                        writer.vLDT(lLQ0.ELQe.ULf1(80054), false);
                        writer.tLDj(opacity);
                    }
                    // Returning here skips the gradient path entirely; the finally still disposes
                    // the object scope.
                    return;
                }

                mAlW.zAl0 gradient = fill as mAlW.zAl0;
                // A null fill, or a fill that is neither QMc4 nor zAl0, writes nothing inside the
                // already opened object scope.
                if ((object)gradient == null)
                {
                    return;
                }

                // An xAkE gradient writes two points taken from oAlP[0] and oAlP[1]. Every other
                // gradient writes three points, so oAlP must hold at least that many entries for
                // each branch.
                if (fill is qAkw.xAkE)
                {
                    writer.DVp7(lLQ0.ELQe.ULf1(291476), lLQ0.ELQe.ULf1(291496), false, false);
                    writer.vLDT(lLQ0.ELQe.ULf1(291528), false);
                    jISl(gradient.oAlP[0], writer);
                    writer.vLDT(lLQ0.ELQe.ULf1(291552), false);
                    jISl(gradient.oAlP[1], writer);
                }
                else
                {
                    // The discarded cast throws InvalidCastException when a zAl0 fill is not an
                    // lAkW, before anything is written for that branch.
                    _ = (iAkX.lAkW)fill;
                    writer.DVp7(lLQ0.ELQe.ULf1(291476), lLQ0.ELQe.ULf1(291572), false, false);
                    writer.vLDT(lLQ0.ELQe.ULf1(184886), false);
                    jISl(gradient.oAlP[0], writer);
                    writer.vLDT(lLQ0.ELQe.ULf1(291604), false);
                    jISl(gradient.oAlP[1], writer);
                    writer.vLDT(lLQ0.ELQe.ULf1(291618), false);
                    jISl(gradient.oAlP[2], writer);
                }

                // The stops follow the geometry keys, in the order lAlK yields them, inside an
                // array scope nested in the object scope.
                writer.vLDT(lLQ0.ELQe.ULf1(291632), false);
                UVpG.nVp3.HIHp arrayScope = writer.tVpX();
                try
                {
                    // Each stop gets its own object scope, disposed before the next iteration.
                    // Stop colors are written as stored, because the saturation adjustment above
                    // is applied only on the solid-fill path.
                    foreach (AAl4.DAl5 stop in gradient.lAlK())
                    {
                        UVpG.nVp3.uIHJ stopScope = writer.aVpW();
                        try
                        {
                            KABK.fABu stopColor = stop.Color;
                            writer.vLDT(lLQ0.ELQe.ULf1(277688), false);
                            writer.tLDj(stopColor.TAB8(), true);
                            writer.vLDT(lLQ0.ELQe.ULf1(224698), false);
                            writer.tLDj(stop.yAl2());
                            if (includeOpacity)
                            {
                                double opacity = stopColor.A / 255d;
                                // MVpR writes the opacity key and value in one call, while the
                                // solid-fill path uses separate vLDT and tLDj calls. The scaling
                                // is the same, A / 255.
                                writer.MVpR(lLQ0.ELQe.ULf1(80054), opacity, false);
                            }
                        }
                        finally
                        {
                            stopScope.Dispose();
                        }
                    }
                }
                finally
                {
                    arrayScope.Dispose();
                }
            }
            finally
            {
                objectScope.Dispose();
            }
        }

        /// <summary>
        /// Writes a shadow as one object scope: the On flag, the two offsets, the blur radius and
        /// the spread, then a color key whose value LIS7 writes. A non-Shadow argument throws
        /// InvalidCastException after the scope is opened; the finally still disposes it.
        /// </summary>
        public static void UISC(this object shadowObject, object writerObject)
        {
            var writer = (UVpG.nVp3)writerObject;
            UVpG.nVp3.uIHJ objectScope = writer.aVpW();
            try
            {
                var shadow = (Dast.Effects.Shadow)shadowObject;
                writer.BVp6(lLQ0.ELQe.ULf1(277858), shadow.On, false);
                writer.MVpR(lLQ0.ELQe.ULf1(291646), shadow.OffsetX, false);
                writer.MVpR(lLQ0.ELQe.ULf1(291664), shadow.OffsetY, false);
                writer.MVpR(lLQ0.ELQe.ULf1(291682), shadow.BlurRadius, false);
                writer.MVpR(lLQ0.ELQe.ULf1(291706), shadow.Spread, false);
                writer.vLDT(lLQ0.ELQe.ULf1(277688), false);
                // The color value must come right after its key, which vLDT wrote on the line
                // above.
                LIS7(shadow.Color, writer);
            }
            finally
            {
                objectScope.Dispose();
            }
        }

        /// <summary>
        /// Resolves the name through oI9j.Name and passes the result through SIK1.
        /// </summary>
        public static string wISR(this Quaratia.Constants.PName name)
        {
            return SIK1(nI9b.oI9j.Name(name));
        }

        /// <summary>
        /// Resolves the state's name through IxStyleStateExt.Name and passes it through SIK1.
        /// </summary>
        public static string IIS6(this StyleState state)
        {
            return SIK1(global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.Name(state));
        }

        /// <summary>
        /// Maps each style state to a fixed string, throwing ArgumentException for any state
        /// without a mapping.
        /// </summary>
        public static string fISP(this StyleState state)
        {
            // Values above 96 are matched by explicit comparisons instead of the switch. Only
            // three of them have strings; any other value above 96 throws.
            if ((int)state > 96)
            {
                if (state == StyleState.SelectedHintDisabled)
                {
                    return lLQ0.ELQe.ULf1(293434);
                }
                if (state == StyleState.ErrorHintDisabled)
                {
                    return lLQ0.ELQe.ULf1(293482);
                }
                if (state == StyleState.SelectedErrorHintDisabled)
                {
                    return lLQ0.ELQe.ULf1(293574);
                }
                // This is the same exception and message as the switch default, so callers see one
                // error for any unmapped state.
                throw new ArgumentException(lLQ0.ELQe.ULf1(293634));
            }

            switch (state)
            {
                case StyleState.Normal:
                    return lLQ0.ELQe.ULf1(291236);
                case StyleState.MouseOver:
                    return lLQ0.ELQe.ULf1(291722);
                case StyleState.MouseDown:
                    return lLQ0.ELQe.ULf1(291744);
                case StyleState.MouseOverMouseDown:
                    return lLQ0.ELQe.ULf1(291924);
                case StyleState.Focused:
                    return lLQ0.ELQe.ULf1(291766);
                case StyleState.Selected:
                    return lLQ0.ELQe.ULf1(289674);
                case StyleState.MouseOverSelected:
                    return lLQ0.ELQe.ULf1(291966);
                case StyleState.MouseDownSelected:
                    return lLQ0.ELQe.ULf1(292280);
                case StyleState.MouseOverMouseDownSelected:
                    return lLQ0.ELQe.ULf1(292594);
                case StyleState.FocusedSelected:
                    return lLQ0.ELQe.ULf1(293048);
                case StyleState.Error:
                    return lLQ0.ELQe.ULf1(289694);
                case StyleState.MouseOverError:
                    return lLQ0.ELQe.ULf1(292006);
                case StyleState.MouseDownError:
                    return lLQ0.ELQe.ULf1(292320);
                case StyleState.MouseOverMouseDownError:
                    return lLQ0.ELQe.ULf1(292654);
                case StyleState.FocusedError:
                    return lLQ0.ELQe.ULf1(293084);
                case StyleState.SelectedError:
                    return lLQ0.ELQe.ULf1(291796);
                case StyleState.MouseOverSelectedError:
                    return lLQ0.ELQe.ULf1(292072);
                case StyleState.MouseDownSelectedError:
                    return lLQ0.ELQe.ULf1(292386);
                case StyleState.MouseOverMouseDownSelectedError:
                    return lLQ0.ELQe.ULf1(292760);
                case StyleState.FocusedSelectedError:
                    return lLQ0.ELQe.ULf1(293142);
                case StyleState.Hint:
                    return lLQ0.ELQe.ULf1(291784);
                case StyleState.MouseOverHint:
                    return lLQ0.ELQe.ULf1(292040);
                case StyleState.MouseDownHint:
                    return lLQ0.ELQe.ULf1(292354);
                case StyleState.MouseOverMouseDownHint:
                    return lLQ0.ELQe.ULf1(292708);
                case StyleState.FocusedHint:
                    return lLQ0.ELQe.ULf1(293114);
                case StyleState.SelectedHint:
                    return lLQ0.ELQe.ULf1(291828);
                case StyleState.MouseOverSelectedHint:
                    return lLQ0.ELQe.ULf1(292124);
                case StyleState.MouseDownSelectedHint:
                    return lLQ0.ELQe.ULf1(292438);
                case StyleState.MouseOverMouseDownSelectedHint:
                    return lLQ0.ELQe.ULf1(292832);
                case StyleState.FocusedSelectedHint:
                    return lLQ0.ELQe.ULf1(293190);
                case StyleState.ErrorHint:
                    return lLQ0.ELQe.ULf1(291900);
                case StyleState.MouseOverErrorHint:
                    return lLQ0.ELQe.ULf1(292236);
                case StyleState.MouseDownErrorHint:
                    return lLQ0.ELQe.ULf1(292550);
                case StyleState.MouseOverMouseDownErrorHint:
                    return lLQ0.ELQe.ULf1(292984);
                case StyleState.FocusedErrorHint:
                    return lLQ0.ELQe.ULf1(293294);
                case StyleState.SelectedErrorHint:
                    return lLQ0.ELQe.ULf1(291858);
                case StyleState.MouseOverSelectedErrorHint:
                    return lLQ0.ELQe.ULf1(292174);
                case StyleState.MouseDownSelectedErrorHint:
                    return lLQ0.ELQe.ULf1(292488);
                case StyleState.MouseOverMouseDownSelectedErrorHint:
                    return lLQ0.ELQe.ULf1(292902);
                case StyleState.FocusedSelectedErrorHint:
                    return lLQ0.ELQe.ULf1(293236);
                case StyleState.Disabled:
                    return lLQ0.ELQe.ULf1(289636);
                case StyleState.SelectedDisabled:
                    return lLQ0.ELQe.ULf1(293364);
                case StyleState.ErrorDisabled:
                    return lLQ0.ELQe.ULf1(293402);
                case StyleState.SelectedErrorDisabled:
                    return lLQ0.ELQe.ULf1(293524);
                case StyleState.HintDisabled:
                    return lLQ0.ELQe.ULf1(293334);
                // A state that is at most 96 but not listed above, including an undefined enum
                // value, throws here.
                default:
                    throw new ArgumentException(lLQ0.ELQe.ULf1(293634));
            }
        }

        /// <summary>
        /// Stores the map, writer and generator on a new ahg instance, then passes nVp0 a dVau
        /// delegate bound to that instance's hpl. The fields are assigned before the delegate is
        /// created, so they are set whenever it runs. Bad argument types throw InvalidCastException
        /// before nVp0 is called.
        /// </summary>
        public static void aIS5(this object map, object writer, object context)
        {
            var state = new ahg();
            state.ixMap = (TycJ.pyc8)map;
            state.writer = (UVpG.nVp3)writer;
            state.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            state.writer.nVp0(new rVaK.dVau(state.hpl));
        }

        /// <summary>
        /// Follows the same pattern as aIS5, with an ahh instance holding the writer, event and
        /// generator, and a delegate bound to hpn. All three casts happen before nVp0 is called.
        /// </summary>
        public static void qIS4(this object interactionEvent, object writer, object context)
        {
            var state = new ahh();
            state.writer = (UVpG.nVp3)writer;
            state.@event = (Quaratia.DocumentModel.Interaction.IxEvent)interactionEvent;
            state.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            state.writer.nVp0(new rVaK.dVau(state.hpn));
        }
    }
}
