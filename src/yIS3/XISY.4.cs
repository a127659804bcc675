/*
 * Builds a map from actions to the repeaters they refresh, then writes each interaction action
 * through the writer nVp3. The write order is common fields first, then details chosen by the
 * action's type name, then the repeaters recorded for that action. NIS8 must run before KISp,
 * because KISp reads the shared static bIKA, which NIS8 replaces and fills through IISJ. Per-type
 * writers such as PIug and YIuV call small helpers that hand the writer a dVau object. OIux writes
 * a per-repeater list and passes each entry's value back to a delegate the caller supplies.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;

namespace yIS3
{
    public static partial class XISY
    {
        /// <summary>
        /// Records in bIKA which repeaters each action counts as refreshing. Refreshes followed by
        /// a wait in the same case are recorded at once. Refreshes after a case's last wait are
        /// held back, and only those from each repeater's latest if-group are kept.
        /// </summary>
        static void NIS8(IEnumerable<IxCase> cases)
        {
            // Replacing bIKA drops entries from any earlier call, so KISp afterwards sees only the
            // cases passed here.
            bIKA = new();
            // For each repeater, this holds the if-group index its list belongs to and the actions
            // gathered for it after the last wait of each case in that group. It uses the comparer
            // from AygU.xygG().
            var dictionary = new Dictionary<iygO.AygU, ValueTypes.ValuePair<int, List<IxAction>>>(iygO.AygU.xygG());
            // Holds pending repeater-to-action pairs for the current case. A later refreshing
            // action overwrites an earlier one for the same repeater, so only the last refresh
            // before a wait or the end of the case counts.
            var lastCaseRefreshDict = new Dictionary<iygO.AygU, IxAction>(iygO.AygU.xygG());
            // Starts at 0, so any cases before the first IsNewIfGroup case share group 0.
            var groupIndex = 0;
            foreach (var @case in cases)
            {
                if (@case.IsNewIfGroup)
                {
                    groupIndex += 1;
                }

                foreach (var action in @case.V1gA().JVRQ())
                {
                    // This test runs before the wait test, so an action that refreshes and is also
                    // an IxWaitAction is handled only as a refresh.
                    if (action.CausesRepeaterRefresh)
                    {
                        var refreshedRepeaters = action.RefreshedRepeaters;
                        // The predicate given to CVkx holds when ayg6() is true or when fygi(null)
                        // returns null.
                        foreach (var refreshedRepeater in refreshedRepeaters.CVkx(repeater => repeater.ayg6() || repeater.fygi(null) is null))
                        {
                            lastCaseRefreshDict[refreshedRepeater] = action;
                        }
                    }
                    else if (action is IxWaitAction)
                    {
                        // A wait commits the pending pairs straight to bIKA, bypassing the group
                        // logic. The pending set then restarts empty for the rest of the case.
                        foreach (var repeaterGroupingDuringCase in lastCaseRefreshDict)
                            IISJ(repeaterGroupingDuringCase.Value, repeaterGroupingDuringCase.Key);

                        lastCaseRefreshDict.Clear();
                    }
                }
                // Pairs still pending after the case's last wait go into the group buckets instead
                // of straight into bIKA.
                foreach (var repeaterGroupingDuringCase in lastCaseRefreshDict)
                {
                    if (!dictionary.ContainsKey(repeaterGroupingDuringCase.Key))
                        dictionary[repeaterGroupingDuringCase.Key] = new(groupIndex, new());
                    var templist = dictionary[repeaterGroupingDuringCase.Key];
                    // When the group index changes, the repeater's bucket is replaced. Example:
                    // case 1 (group 1) refreshes R with A1, and case 2 (same group) refreshes R
                    // with A2, giving [A1, A2]. Case 3 starts group 2 and refreshes R with A3, so
                    // the bucket becomes [A3] and only A3 is linked to R.
                    if (groupIndex != templist.First)
                    {
                        dictionary[repeaterGroupingDuringCase.Key] = templist = new(groupIndex, new());
                    }
                    templist.Second.Add(repeaterGroupingDuringCase.Value);

                }
                // Clearing here keeps one case's leftover pairs from being counted again in the
                // next case.
                lastCaseRefreshDict.Clear();
            }
            // Only the bucket from each repeater's latest group reaches bIKA.
            foreach (var item in dictionary)
            {
                foreach (var action in item.Value.Second)
                {
                    IISJ(action, item.Key);
                }
            }
        }

        /// <summary>
        /// Adds repeater b to the collection that bIKA holds for action a, creating the collection
        /// on first use. The casts throw if a is not an IxAction or b is not an AygU.
        /// </summary>
        static void IISJ(object a, object b)
        {
            if (!bIKA.ContainsKey((IxAction)a))
                bIKA[(IxAction)a] = new();
            bIKA[(IxAction)a].Add((iygO.AygU)b);
        }

        /// <summary>
        /// Casts the three arguments into a context, then passes the writer a new dVau built from
        /// xiSo.oSot. An argument of the wrong non-null type makes its cast throw.
        /// </summary>
        public static void KIS2(this object a, object b, object c)
        {
            var context = new
            {
                @case = (IxCase)a,
                writer = (UVpG.nVp3)b,
                hrc = (OutputGeneration.HtmlOutputGenerator)c
            };
            context.writer.nVp0(new rVaK.dVau(xiSo.oSot));
        }

        /// <summary>
        /// Writes one action in three steps: the common fields (rISz name, marked-up Description,
        /// DisplayName), then the entries from kLPZ, then type-specific details. After that block,
        /// it writes the repeaters NIS8 recorded for this action.
        /// </summary>
        public static void KISp(this object a, object b, object c)
        {
            using (((UVpG.nVp3)b).aVpW())
            {
                ((UVpG.nVp3)b).DVp7(lLQ0.ELQe.ULf1(49852), a.rISz(), false, false);
                ((UVpG.nVp3)b).DVp7(lLQ0.ELQe.ULf1(293688), fyuM.TextMarkup.Qyus(((IxAction)a).Description, true), false, false);
                ((UVpG.nVp3)b).DVp7(lLQ0.ELQe.ULf1(293714), ((IxAction)a).DisplayName, false, false);
                // Each info yields a (label, key, value) tuple through OLP7. Labels are passed
                // through m1xZ, and each key/value pair is written in its own nested block.
                var actionInfos = ((IxAction)a).kLPZ();
                if(eVaz.mVap.jV7v(actionInfos))
                {
                    ((UVpG.nVp3)b).vLDT(lLQ0.ELQe.ULf1(293740), false);
                    using (((UVpG.nVp3)b).aVpW())
                    {
                        foreach (var actionInfo in actionInfos)
                        {
                            var entry = ((IxAction)a).OLP7(actionInfo.bORZ());
                            string label = entry.Item1, key = entry.Item2, value = entry.Item3;
                            ((UVpG.nVp3)b).vLDT(IxAction.m1xZ(label), false);
                            using (((UVpG.nVp3)b).aVpW())
                            {
                                ((UVpG.nVp3)b).DVp7(key, value, false, false);
                            }
                        }
                    }
                }
                // Cases are tested in order, and the first matching type name wins. A name that
                // matches no case adds nothing. Each case casts a to a specific interface, so the
                // runtime object must implement the interface paired with its TypeName.
                switch (((wORE.RORG)a).TypeName)
                {
                    case var typeName when typeName == lLQ0.ELQe.ULf1(57424):
                        {
                            PIug((IxLinkWindowAction)a, b, c);
                            break;
                        }
                    // This type name writes nothing beyond the common fields above.
                    case var typeName when typeName == lLQ0.ELQe.ULf1(57774):
                        {
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(57848):
                        {
                            YIuV((IxLinkFrameAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(58074):
                        {
                            pIuy((IxSetPanelStateAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(4638):
                        {
                            QIuU((IxFadeWidgetAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(4708):
                        {
                            VIuA((IxMoveWidgetAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(4778):
                        {
                            dIuq((IxRotateWidgetAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(58554):
                        {
                            iIuF((IxSetPanelOrderAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(4852):
                        {
                            vIu9((IxSetWidgetSizeAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(4928):
                        {
                            GIuT((IxSetOpacityAction)a, b, c);
                            break;
                        }
                    // Two different type names share the hIub writer.
                    case var typeName when typeName == lLQ0.ELQe.ULf1(293788) || typeName == lLQ0.ELQe.ULf1(91852):
                        {
                            hIub((IxExprAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(59012):
                        {
                            NIui((IxSetImageAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(59078):
                        {
                            KIuY((IxScrollToWidgetAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(59156):
                        {
                            BIu3((IxSetAdaptiveViewAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(59224):
                        {
                            sIuG((IxEnableDisableWidgetsAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(59468):
                        {
                            kIuw((IxSetFocusOnWidgetAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(59550):
                        {
                            bIud((IxExpandCollapseTreeAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(90902):
                        {
                            mIuh((IxModifyDataSetEditItemsAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60006):
                        {
                            yIuo((IxAddItemsToDataSetAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60090):
                        {
                            PIuQ((IxDeleteItemsFromDataSetAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60184):
                        {
                            AIuf((IxUpdateItemsInDataSetAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60282):
                        {
                            UIun((IxSetRepeaterToDataSetAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60372):
                        {
                            vIue((IxAddFilterToRepeaterAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60460):
                        {
                            qIu0((IxRemoveFilterFromRepeaterAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60558):
                        {
                            oIuW((IxAddSortToRepeaterAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60642):
                        {
                            eIuX((IxRemoveSortFromRepeaterAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60736):
                        {
                            NIuZ((IxSetRepeaterToPageAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60820):
                        {
                            EIuS((IxSetItemsPerRepeaterPageAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60914):
                        {
                            VIuu((IxRefreshRepeaterAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(2280):
                        {
                            eIuK((IxWaitAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(60994):
                        {
                            GIul((IxOtherAction)a, b, c);
                            break;
                        }
                    case var typeName when typeName == lLQ0.ELQe.ULf1(61126):
                        {
                            JIua((IxFireEventsAction)a, b, c);
                            break;
                        }
                }
            }

            // This reads bIKA as NIS8 last built it, so actions from cases not passed to that call
            // get no repeater list.
            if (bIKA.ContainsKey((IxAction)a))
            {
                using (((UVpG.nVp3)b).aVpW())
                {
                    ((UVpG.nVp3)b).DVp7(lLQ0.ELQe.ULf1(49852), lLQ0.ELQe.ULf1(293846), false, false);
                    ((UVpG.nVp3)b).DVp7(lLQ0.ELQe.ULf1(293688), lLQ0.ELQe.ULf1(293880), false, false);
                    ((UVpG.nVp3)b).vLDT(lLQ0.ELQe.ULf1(293986), false);
                    using (((UVpG.nVp3)b).tVpX())
                    {
                        foreach (var item in bIKA[(IxAction)a])
                        {
                            // Only repeaters whose fygi(null) is non-null are written. A repeater
                            // recorded in NIS8 only because fygi(null) was null is therefore never
                            // listed.
                            if (item.fygi(null) == null)
                            {
                                continue;
                            }
                            ((UVpG.nVp3)b).YVpa(item.jygQ());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the runtime type's simple name, strips every occurrence of two fixed substrings,
        /// and passes the result to SIK1.
        /// </summary>
        public static string rISz(this object a)
        {
            return SIK1(a.GetType().Name.Replace(lLQ0.ELQe.ULf1(294026), "").Replace(lLQ0.ELQe.ULf1(91836), ""));
        }

        /// <summary>
        /// Writes one block per (repeater, value) pair and skips a repeater unless fygi(null) is
        /// non-null or one of QygK, SygC or ayg6 is true. Each block holds label p2, one
        /// description of the repeater, label p3, and then whatever the action delegate writes for
        /// the value.
        /// </summary>
        static void OIux<TValue>(object p1, IEnumerable<KeyValuePair<iygO.AygU, TValue> > cases, object p2, object p3, bVak.tVal<TValue> action)
        {
            using (((UVpG.nVp3)p1).tVpX())
            {
                foreach (var @case in cases)
                {
                    var repeater = @case.Key;
                    eI6b.FI6j item = repeater.fygi(null);
                    bool PagesReset = repeater.QygK();
                    bool fullReset = repeater.SygC();
                    bool allPagesRefreshed = repeater.ayg6();
                    if (item != null || fullReset || PagesReset || allPagesRefreshed)
                    {
                        using (((UVpG.nVp3)p1).aVpW())
                        {
                            ((UVpG.nVp3)p1).vLDT(((string)p2), false);
                            // Only one description is written, chosen in this order: QygK, then
                            // SygC, then ayg6, then jygQ(). For example, when QygK and SygC are
                            // both true, only the first fixed string appears. The jygQ() fallback
                            // is reached only when fygi(null) is non-null.
                            if (PagesReset)
                                ((UVpG.nVp3)p1).tLDj(lLQ0.ELQe.ULf1(294034), false);
                            else if (fullReset)
                                ((UVpG.nVp3)p1).tLDj(lLQ0.ELQe.ULf1(294054), false);
                            else if (allPagesRefreshed)
                                ((UVpG.nVp3)p1).tLDj(lLQ0.ELQe.ULf1(294082), false);
                            else
                                ((UVpG.nVp3)p1).YVpa(repeater.jygQ());

                            ((UVpG.nVp3)p1).vLDT(((string)p3), false);
                            // The delegate runs inside the same block, so whatever it writes nests
                            // under this repeater's entry.
                            action(@case.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the target before the link type. The casts require a to implement both
        /// IxLinkAction and IxLinkWindowAction.
        /// </summary>
        private static void PIug(this object a, object b, object c)
        {
            ((UVpG.nVp3)b).vLDT(lLQ0.ELQe.ULf1(289908), false);
            ((IxLinkAction)a).Target.iIuI(b, c);
            ((UVpG.nVp3)b).DVp7(lLQ0.ELQe.ULf1(294110), pIuk(((IxLinkAction)a).CurrentLinkType), false, false);
            // The popup details are written only for Popup links, after an extra label.
            if (((IxLinkAction)a).CurrentLinkType == LinkType.Popup)
            {
                ((UVpG.nVp3)b).vLDT(lLQ0.ELQe.ULf1(294130), false);
                ((IxLinkWindowAction)a).Popup.zIuN(b, c);
            }
        }

        /// <summary>
        /// Passes the writer a new dVau built from xiSk.kSoR. The popup cast throws for a non-null
        /// object of another type.
        /// </summary>
        static void zIuN(this object a, object b, object c)
        {
            var context = new
            {
                writer = (UVpG.nVp3)b,
                popup = (IxPopup)a
            };
            context.writer.nVp0(new rVaK.dVau(xiSk.kSoR));
        }

        static void YIuc(this object a, object b, object c)
        {
        }

        /// <summary>
        /// Writes the link type first, then either the frame-to-target list or the single target.
        /// </summary>
        static void YIuV(this object a, object b, object c)
        {
            var context = new
            {
                writer = (UVpG.nVp3)b,
                hrc = (OutputGeneration.HtmlOutputGenerator)c
            };
            ((UVpG.nVp3)b).DVp7(lLQ0.ELQe.ULf1(294110), pIuk(((IxLinkAction)a).CurrentLinkType), false, false);
            // For Frame links, each target is written per repeater through OIux. Other link types
            // write the single Target.
            if (((IxLinkAction)a).CurrentLinkType == LinkType.Frame)
            {
                ((UVpG.nVp3)b).vLDT(lLQ0.ELQe.ULf1(294144), false);
                // The lambda captures context, so every target in the list is written with the
                // same writer and HtmlOutputGenerator as the outer call.
                OIux<IxTarget>(context.writer, ((IxLinkFrameAction)a).FrameToTarget, lLQ0.ELQe.ULf1(294178), lLQ0.ELQe.ULf1(289908), new bVak.tVal<IxTarget>(target => iIuI(target, context.writer, context.hrc)));
            }
            else
            {
                ((UVpG.nVp3)b).vLDT(lLQ0.ELQe.ULf1(289908), false);
                ((IxLinkAction)a).Target.iIuI(context.writer, context.hrc);
            }
        }

        /// <summary>
        /// Passes the writer a new dVau built from xiSk.kSoH. The target and generator casts throw
        /// for non-null objects of other types.
        /// </summary>
        static void iIuI(this object a, object b, object c)
        {
            var context = new
            {
                target = (IxTarget)a,
                writer = (UVpG.nVp3)b,
                hrc = (OutputGeneration.HtmlOutputGenerator)c
            };
            ((UVpG.nVp3)context.writer).nVp0(new rVaK.dVau(xiSk.kSoH));
        }
    }
}
