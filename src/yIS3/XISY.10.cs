/*
 * Serializes interaction data (events, their cases and actions, popups, link targets, panel-state
 * changes and fades) into the structured writer `UVpG.nVp3`, using keys fetched from
 * `lLQ0.ELQe.ULf1`. Each small class carries the writer and, where needed, the
 * `HtmlOutputGenerator` and the object being written. Its `Write` or per-item methods are handed
 * to the writer's `zVpZ` and `nVp0` calls as callbacks, so nesting follows the call chain. For
 * nested values, the pattern is to write a key with `vLDT` and then let a helper (`qIS4`, `KIS2`,
 * `KISp`, `hIKx`, `nIuD`) emit the value immediately after, so those two calls must stay adjacent.
 */
using System.Collections.Generic;
using iygO;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Interaction;
using Newtonsoft.Json;
using cuce;
using lLQ0;
using fyuM;
using Quaratia.Constants;
using OutputGeneration;
using pyDi;
using IQP8;
using KABK;
using FPKV;
using UVpG;
using TycJ;
using LVaf;
using eVaz;
using bVak;
using rVaK;

namespace yIS3
{
    public static partial class XISY
    {
        private sealed partial class ahg
        {
            internal void WriteEvents()
            {
                // The filter is built from `ahf.hok.hpc` on first use and cached in `ahf.hop`, so
                // later calls reuse it instead of allocating a new one.
                if (ahf.hop == null)
                {
                    ahf.hop = new LVaf.gVah<IxEvent, bool>(ahf.hok.hpc);
                }
                // Each event passing the filter is written under a key derived from its event
                // type, and `qIS4` writes its body.
                foreach (IxEvent ev in eVaz.mVap.CVkx<IxEvent>(ixMap.GyVx(), ahf.hop))
                {
                    writer.vLDT(pIuk(ev.EventType), false);
                    qIS4(ev, writer, hrc);
                }

                if (ahf.hoq == null)
                {
                    ahf.hoq = new LVaf.gVah<IxEvent, bool>(ahf.hok.hpd);
                }
                // Here the filtered events are materialized into a list so the count can be
                // checked before anything is written; an empty set therefore produces no group key
                // at all.
                List<IxEvent> raisedEvents = eVaz.mVap.lVD1<IxEvent>(eVaz.mVap.CVkx<IxEvent>(ixMap.GyVx(), ahf.hoq));
                if (raisedEvents.Count > 0)
                {
                    writer.vLDT(lLQ0.ELQe.ULf1(367828), false);
                    // The disposable scope wraps every entry, so each raised event sits inside the
                    // grouped block and is keyed by its `RaisedEventInfoId`.
                    using (writer.aVpW())
                    {
                        foreach (IxEvent ev in raisedEvents)
                        {
                            writer.vLDT(ev.RaisedEventInfoId);
                            qIS4(ev, writer, hrc);
                        }
                    }
                }
            }
        }

        private sealed class EventWriter
        {
            public UVpG.nVp3 writer;
            public IxEvent @event;
            public HtmlOutputGenerator hrc;

            internal void Write()
            {
                // The description is passed through `TextMarkup.Qyus` before it is written, while
                // the type string is written as is.
                writer.DVp7(lLQ0.ELQe.ULf1(367844), @event.EventTypeString, false, false);
                writer.DVp7(lLQ0.ELQe.ULf1(293688), fyuM.TextMarkup.Qyus(@event.EventTypeDescription, true), false, false);
                // Only raised events carry the containing-event id and the raised-info id; other
                // event types omit both keys.
                if (@event.EventType == IxEventType.Raised)
                {
                    writer.DVp7(lLQ0.ELQe.ULf1(367866), @event.MasterContainingRaisedEventId.ToString(lLQ0.ELQe.ULf1(48948)), false, false);
                    writer.vVp5(lLQ0.ELQe.ULf1(367908), @event.RaisedEventInfoId, false);
                }
                NIS8(@event.K1IY());
                writer.vLDT(lLQ0.ELQe.ULf1(298418), false);
                // Each case in `K1IY()` is written through `WriteCase`, which forwards to `KIS2`
                // with this instance's writer and generator.
                writer.zVpZ<IxCase>(@event.K1IY(), WriteCase);
                bIKA = null;
            }

            internal void WriteCase(IxCase c)
            {
                KIS2(c, writer, hrc);
            }
        }

        /// <summary>
        /// Serves as a predicate: a repeater passes only when `lastCaseRefresh` holds no entry for
        /// it, and the dictionary must be assigned before `IsNotRefreshed` is called.
        /// </summary>
        private sealed class RepeaterRefreshFilter
        {
            public Dictionary<AygU, IxAction> lastCaseRefresh;

            internal bool IsNotRefreshed(AygU repeater)
            {
                return !lastCaseRefresh.ContainsKey(repeater);
            }
        }

        private sealed class CaseWriter
        {
            public UVpG.nVp3 writer;
            public IxCase @case;
            public HtmlOutputGenerator hrc;

            internal void Write()
            {
                writer.DVp7(lLQ0.ELQe.ULf1(293688), fyuM.TextMarkup.Qyus(@case.Description, true), false, false);
                // `Q1gI(true)` is marked up the same way as the description before being written.
                writer.DVp7(lLQ0.ELQe.ULf1(367946), fyuM.TextMarkup.Qyus(@case.Q1gI(true), true), false, false);
                writer.BVp6(lLQ0.ELQe.ULf1(367980), @case.IsNewIfGroup, false);
                KABK.fABu myColor = @case.MyColor;
                // The colour is written as the string `jAYA()` produces, not as a structured
                // value.
                writer.DVp7(lLQ0.ELQe.ULf1(368008), myColor.jAYA(), false, false);
                // The condition key and value appear only when a condition exists, so cases
                // without one have no condition entry.
                if (@case.Condition != null)
                {
                    writer.vLDT(lLQ0.ELQe.ULf1(295372), false);
                    nIuD(@case.Condition, writer, hrc);
                }
                writer.vLDT(lLQ0.ELQe.ULf1(298432), false);
                // Actions from `V1gA()` are written in order as a list, each through `WriteAction`
                // and `KISp`.
                writer.zVpZ<IxAction>(@case.V1gA(), WriteAction);
            }

            internal void WriteAction(IxAction a)
            {
                KISp(a, writer, hrc);
            }
        }

        private sealed class PopupWriter
        {
            public UVpG.nVp3 writer;
            public IxPopup popup;

            internal void Write()
            {
                // The four geometry values come first, followed by the eight window-feature flags;
                // all twelve are written for every popup regardless of their values.
                writer.MVpR(lLQ0.ELQe.ULf1(80012), popup.PopupLeft, false);
                writer.MVpR(lLQ0.ELQe.ULf1(80002), popup.PopupTop, false);
                writer.MVpR(lLQ0.ELQe.ULf1(79924), popup.PopupWidth, false);
                writer.MVpR(lLQ0.ELQe.ULf1(79938), popup.PopupHeight, false);
                writer.BVp6(lLQ0.ELQe.ULf1(368036), popup.PopupShowToolbar, false);
                writer.BVp6(lLQ0.ELQe.ULf1(290750), popup.PopupShowScrollbars, false);
                writer.BVp6(lLQ0.ELQe.ULf1(320858), popup.PopupShowLocation, false);
                writer.BVp6(lLQ0.ELQe.ULf1(368054), popup.PopupShowStatus, false);
                writer.BVp6(lLQ0.ELQe.ULf1(368070), popup.PopupShowMenubar, false);
                writer.BVp6(lLQ0.ELQe.ULf1(368088), popup.PopupShowDirectories, false);
                writer.BVp6(lLQ0.ELQe.ULf1(368114), popup.PopupIsResizable, false);
                writer.BVp6(lLQ0.ELQe.ULf1(368136), popup.PopupCenterWindow, false);
            }
        }

        /// <summary>
        /// Adapts the static `iIuI` to a one-argument per-item callback by supplying the captured
        /// writer and generator.
        /// </summary>
        private sealed class TargetListWriter
        {
            public UVpG.nVp3 writer;
            public HtmlOutputGenerator hrc;

            internal void WriteTarget(IxTarget x)
            {
                iIuI(x, writer, hrc);
            }
        }

        private sealed class TargetWriter
        {
            public UVpG.nVp3 writer;
            public IxTarget target;
            public HtmlOutputGenerator hrc;

            internal void Write()
            {
                writer.DVp7(lLQ0.ELQe.ULf1(368164), pIuk(target.TargetType), false, false);
                // When the target type is its default (zero) value, the link literal is written as
                // a nested value through `hIKx`.
                if (target.TargetType == default)
                {
                    writer.vLDT(lLQ0.ELQe.ULf1(368188), false);
                    hIKx(target.LinkLiteral, writer, hrc);
                }
                else if (target.TargetType == IxTargetType.Page && hrc.Ids.ContainsKey(target.TargetPagePackageId))
                {
                    // The mapped id is cast to string and suffixed with a second fetched string to
                    // form the written value.
                    writer.DVp7(lLQ0.ELQe.ULf1(152), (string)hrc.Ids[target.TargetPagePackageId] + lLQ0.ELQe.ULf1(71096), false, false);
                }
                // The query-string flag is written for every target type.
                writer.BVp6(lLQ0.ELQe.ULf1(368212), target.IncludeQuerystringForPrototoype, false);
            }
        }

        private sealed class PanelStateWriter
        {
            public UVpG.nVp3 writer;
            public SetPanelStateInfo stateInfo;
            public DynamicPanel dObj;
            public HtmlOutputGenerator hrc;

            internal void Write()
            {
                writer.DVp7(lLQ0.ELQe.ULf1(368248), pIuk(stateInfo.SetStateType), false, false);
                // The diagram index is shifted by one before writing, so the first diagram (index
                // 0) is written as 1.
                writer.BVpD(lLQ0.ELQe.ULf1(368276), dObj.GetPanelStateDiagramIndex(stateInfo.DiagramId) + 1, false);
                writer.vLDT(lLQ0.ELQe.ULf1(368302), false);
                hIKx(stateInfo.StateValue, writer, hrc);
                writer.BVp6(lLQ0.ELQe.ULf1(357248), stateInfo.Loop, false);
                writer.BVp6(lLQ0.ELQe.ULf1(368326), stateInfo.ShowWhenSet, false);
                // The interval and skip-first flag are written only for repeating state changes.
                if (stateInfo.Repeat)
                {
                    writer.MVpR(lLQ0.ELQe.ULf1(324540), stateInfo.RepeatInterval, false);
                    writer.BVp6(lLQ0.ELQe.ULf1(368352), stateInfo.RepeatSkipFirst, false);
                }
                writer.vLDT(lLQ0.ELQe.ULf1(294790), false);
                // Animation settings are nested one level deeper through `WriteAnimation`.
                writer.nVp0(WriteAnimation);
            }

            internal void WriteAnimation()
            {
                // The exit and enter blocks are each written only when their easing differs from
                // the default value, so an unset direction leaves no key.
                if (stateInfo.ExitEasing != default)
                {
                    writer.vLDT(lLQ0.ELQe.ULf1(368386), false);
                    writer.nVp0(WriteExit);
                }
                if (stateInfo.EnterEasing != default)
                {
                    writer.vLDT(lLQ0.ELQe.ULf1(368410), false);
                    writer.nVp0(WriteEnter);
                }
                // The compress flag is always written; its direction, easing, duration and
                // distance type follow only when it is true.
                writer.BVp6(lLQ0.ELQe.ULf1(357290), stateInfo.Compress, false);
                if (stateInfo.Compress)
                {
                    writer.BVp6(lLQ0.ELQe.ULf1(290282), stateInfo.Vertical, false);
                    writer.DVp7(lLQ0.ELQe.ULf1(368432), pIuk(stateInfo.CompressEasing), false, false);
                    writer.MVpR(lLQ0.ELQe.ULf1(368464), stateInfo.CompressDuration, false);
                    writer.DVp7(lLQ0.ELQe.ULf1(368500), pIuk(stateInfo.CompressDistanceType), false, false);
                    // A custom distance value is emitted only for `CompressDistance.Custom`.
                    if (stateInfo.CompressDistanceType == CompressDistance.Custom)
                    {
                        writer.vLDT(lLQ0.ELQe.ULf1(368544), false);
                        hIKx(stateInfo.CustomCompressValue, writer, hrc);
                    }
                }
            }

            internal void WriteExit()
            {
                // `WriteEnter` uses the same three keys as this method, so the exit and enter
                // blocks share one layout.
                writer.DVp7(lLQ0.ELQe.ULf1(294698), pIuk(stateInfo.ExitEasing), false, false);
                writer.DVp7(lLQ0.ELQe.ULf1(368574), pIuk(stateInfo.ExitAnimation), false, false);
                writer.MVpR(lLQ0.ELQe.ULf1(294714), stateInfo.ExitDuration, false);
            }

            internal void WriteEnter()
            {
                writer.DVp7(lLQ0.ELQe.ULf1(294698), pIuk(stateInfo.EnterEasing), false, false);
                writer.DVp7(lLQ0.ELQe.ULf1(368574), pIuk(stateInfo.EnterAnimation), false, false);
                writer.MVpR(lLQ0.ELQe.ULf1(294714), stateInfo.EnterDuration, false);
            }
        }

        /// <summary>
        /// Adapts `TIuO` to a per-item callback in the same way `TargetListWriter` does for
        /// targets.
        /// </summary>
        private sealed class FadeListWriter
        {
            public UVpG.nVp3 writer;
            public HtmlOutputGenerator hrc;

            internal void WriteFade(FadeWidgetInfo x)
            {
                TIuO(x, writer, hrc);
            }
        }

        private sealed partial class ahp
        {
            public UVpG.nVp3 writer;
            public FadeWidgetInfo fadeInfo;
            public HtmlOutputGenerator hrc;
            public rVaK.dVau hqf;

            internal void Write()
            {
                // The fade type is written first, and the nested object under the following key is
                // produced by `hqi`.
                writer.DVp7(lLQ0.ELQe.ULf1(368596), pIuk(fadeInfo.FadeActionType), false, false);
                writer.vLDT(lLQ0.ELQe.ULf1(294790), false);
                writer.nVp0(hqi);
            }
        }
    }
}
