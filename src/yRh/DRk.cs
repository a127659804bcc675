/*
 * Serializes fills and shadows through a writer that arrives as an untyped object and is cast to
 * ufv.Qfh, and maps names and style states to strings through r2bu. The writer methods named f2iK,
 * OF6y, eF6a and s2iZ are all called with a key string from fraD.xraI.qESJ and then a value. The
 * event, map and case writers fill a small state object and hand one of its methods to h2is as a
 * gHU.FHJ delegate. l2BO rebuilds the shared Q2bi map, from each action to the repeaters it
 * refreshes, which k2B2 appends to.
 */
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using J9E;

namespace yRh
{
    public static partial class DRk
    {
        /// <summary>
        /// Writes msgObj inside one h2ix scope. A Mrn8.Xrna gets its color, and a GrVt.WrVD gets
        /// points and stops. Any other object writes nothing inside that scope. When readOnly is
        /// set, an opacity is also written from the alpha channel.
        /// </summary>
        public static void R2X8(this object msgObj, object outputObj, object repeaterObj, bool readOnly = false)
        {
            var writer = (ufv.Qfh)outputObj;
            using (writer.h2ix())
            {
                var solid = msgObj as Mrn8.Xrna;
                if (solid != null)
                {
                    var color = solid.Color;
                    var repeater = (NtI.rt9)repeaterObj;
                    // The saturation from Gryj.sryw is applied only when unYK holds for the
                    // repeater's CgMy() value. Otherwise the solid color is written unchanged.
                    if (Gryj.sryw.unYK(repeater.CgMy()))
                        color = color.hnQI(Gryj.sryw.ColorSaturation(repeater.CgMy()));

                    writer.f2iK(fraD.xraI.qESJ(285284), fraD.xraI.qESJ(41006), false, false);
                    writer.OF6y(fraD.xraI.qESJ(270878), false);
                    writer.eF6a(color.VnQg(), true);

                    if (readOnly)
                    {
                        // Opacity is taken from solid.Color, the value before any saturation
                        // change. An alpha of 128 gives 128 / 255, about 0.502.
                        var opacity = solid.Color.A / 255d;
                        writer.OF6y(fraD.xraI.qESJ(80582), false);
                        writer.eF6a(opacity);
                    }
                    return;
                }

                var gradient = msgObj as GrVt.WrVD;
                if (gradient == null)
                    return;

                // A UrbB.lrb0 writes two points from EnNT[0] and EnNT[1]. Every other gradient is
                // cast to RadialGradient and writes three points. That cast throws
                // InvalidCastException for any other type, and EnNT must hold enough entries for
                // the indexes used.
                if (msgObj is UrbB.lrb0)
                {
                    writer.f2iK(fraD.xraI.qESJ(285284), fraD.xraI.qESJ(285304), false, false);
                    writer.OF6y(fraD.xraI.qESJ(285336), false);
                    B2Xb(gradient.EnNT[0], outputObj);
                    writer.OF6y(fraD.xraI.qESJ(285360), false);
                    B2Xb(gradient.EnNT[1], outputObj);
                }
                else
                {
                    _ = (Irba.RadialGradient)msgObj;
                    writer.f2iK(fraD.xraI.qESJ(285284), fraD.xraI.qESJ(285380), false, false);
                    writer.OF6y(fraD.xraI.qESJ(180428), false);
                    B2Xb(gradient.EnNT[0], outputObj);
                    writer.OF6y(fraD.xraI.qESJ(285412), false);
                    B2Xb(gradient.EnNT[1], outputObj);
                    writer.OF6y(fraD.xraI.qESJ(285426), false);
                    B2Xb(gradient.EnNT[2], outputObj);
                }

                writer.OF6y(fraD.xraI.qESJ(285440), false);
                // Each stop from TnN9() becomes its own h2ix scope, nested in the s2i9 scope. It
                // holds the stop's color, gnNW() and, when readOnly is set, its alpha / 255.
                using (writer.s2i9())
                {
                    foreach (var stop in gradient.TnN9())
                    {
                        using (writer.h2ix())
                        {
                            var stopColor = stop.Color;
                            writer.OF6y(fraD.xraI.qESJ(270878), false);
                            writer.eF6a(stopColor.VnQg(), true);
                            writer.OF6y(fraD.xraI.qESJ(219046), false);
                            writer.eF6a(stop.gnNW());

                            if (readOnly)
                                writer.s2iZ(fraD.xraI.qESJ(80582), stopColor.A / 255d, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Casts shadowObj to VrxX.brxf, which throws for any other type. It then writes On, the
        /// two offsets, the blur radius and the spread in one scope. The color key comes last, and
        /// its value is written by C2XC.
        /// </summary>
        public static void d2Xt(this object shadowObj, object outputObj)
        {
            var writer = (ufv.Qfh) outputObj;
            using (writer.h2ix())
            {
                var shadow = (VrxX.brxf)shadowObj;

                writer.w2iP(fraD.xraI.qESJ(271048), shadow.On, false);
                writer.s2iZ(fraD.xraI.qESJ(285454), shadow.OffsetX, false);
                writer.s2iZ(fraD.xraI.qESJ(285472), shadow.OffsetY, false);
                writer.s2iZ(fraD.xraI.qESJ(285490), shadow.BlurRadius, false);
                writer.s2iZ(fraD.xraI.qESJ(285514), shadow.Spread, false);
                writer.OF6y(fraD.xraI.qESJ(270878), false);
                C2XC(shadow.Color, outputObj);
            }
        }

        public static string y2Xz(this PName a)
        {
            return r2bu(CiA.yig.Name(a));
        }

        public static string E2Br(this Quaratia.Platform.ObjectPersistanceContext.IxStyleState a)
        {
            return r2bu(zli.StyleStateExtensions.Name(a));
        }

        /// <summary>
        /// Gives the same result as E2Br.
        /// </summary>
        public static string D2Bj(this Quaratia.Platform.ObjectPersistanceContext.IxStyleState a)
        {
            return a.E2Br();
        }

        /// <summary>
        /// The h2is call receives state.hwa as a delegate, so the map, writer and repeater must be
        /// set on state before that call.
        /// </summary>
        public static void d2B7(this object mapObj, object outputObj, object repeaterObj)
        {
            var state = new ahs();
            state.ixMap = (y90.h9Q) mapObj;
            state.writer = (ufv.Qfh) outputObj;
            state.hrc = (NtI.rt9) repeaterObj;
            state.writer.h2is(new gHU.FHJ(state.hwa));
        }

        public static void j2BG(this object eventObj, object outputObj, object repeaterObj)
        {
            var state = new aht();
            state.writer = (ufv.Qfh) outputObj;
            state.@event = (IxEvent) eventObj;
            state.hrc = (NtI.rt9) repeaterObj;
            state.writer.h2is(new gHU.FHJ(state.hwc));
        }

        /// <summary>
        /// Replaces Q2bi on every call. Within a case, only the last refreshing action for each
        /// repeater is kept. A wait action flushes those pending pairs into Q2bi at once. At the
        /// end of a case, the survivors join that repeater's group list, which is reset whenever
        /// the if-group index has changed. For example, case A (new group, index 1) refreshes R
        /// with a1, case B (index 1) with b1, and case C (new group, index 2) with c1. R's list
        /// goes [a1], then [a1, b1], then [c1], so only c1 → R reaches Q2bi.
        /// </summary>
        private static void l2BO(IEnumerable<IxCase> cases)
        {
            var state = new ahu();
            Q2bi = new Dictionary<IxAction, List<k9T>>();

            Dictionary<k9T, ValueTypes.ValuePair<int, List<IxAction>>> repeaterGroups;

            repeaterGroups = new Dictionary<k9T, ValueTypes.ValuePair<int, List<IxAction>>>(k9T.DgI7());
            state.lastCaseRefresh = new Dictionary<k9T, IxAction>(k9T.DgI7());

            var groupIndex = 0;
            foreach (var ifCase in cases)
            {
                if (ifCase.IsNewIfGroup)
                    ++groupIndex;

                foreach (var action in FHt.jHD.B21A(ifCase.IxActions()))
                {
                    if (action.CausesRepeaterRefresh)
                    {
                        // Built once per call and reused for every refreshing action that follows.
                        if (state.hwe == null)
                            state.hwe = new kHp.VHP<k9T, bool>(state.hwf);

                        foreach (var repeater in FHt.jHD.G2Em(action.RefreshedRepeaters, state.hwe))
                            state.lastCaseRefresh[repeater] = action;
                    }
                    else if (action is IxWaitAction)
                    {
                        foreach (var pair in state.lastCaseRefresh)
                            k2B2(pair.Value, pair.Key);

                        state.lastCaseRefresh.Clear();
                    }
                }

                foreach (var pair in state.lastCaseRefresh)
                {
                    if (!repeaterGroups.ContainsKey(pair.Key))
                        repeaterGroups[pair.Key] = new ValueTypes.ValuePair<int, List<IxAction>>(groupIndex, new List<IxAction>());

                    var group = repeaterGroups[pair.Key];
                    if (groupIndex != group.First)
                        repeaterGroups[pair.Key] = group = new ValueTypes.ValuePair<int, List<IxAction>>(groupIndex, new List<IxAction>());

                    group.Second.Add(pair.Value);
                }

                // Cleared so that pending refreshes never carry over into the next case.
                state.lastCaseRefresh.Clear();
            }

            foreach (var pair in repeaterGroups)
            {
                var group = pair.Value;
                foreach (var action in group.Second)
                    k2B2(action, pair.Key);
            }
        }

        /// <summary>
        /// Creates the list the first time an action is seen, then appends. The same action and
        /// repeater pair is stored again each time it is added.
        /// </summary>
        private static void k2B2(object actionObj, object repeaterObj)
        {
            if (!Q2bi.ContainsKey((IxAction) actionObj))
                Q2bi[(IxAction) actionObj] = new List<k9T>();

            Q2bi[(IxAction) actionObj].Add((k9T) repeaterObj);
        }

        /// <summary>
        /// Like j2BG, but the work is done through state.hwh with the case as the source.
        /// </summary>
        public static void b2Bg(this object caseObj, object outputObj, object repeaterObj)
        {
            var state = new ahv();
            state.writer = (ufv.Qfh) outputObj;
            state.@case = (IxCase) caseObj;
            state.hrc = (NtI.rt9) repeaterObj;
            state.writer.h2is(new gHU.FHJ(state.hwh));
        }
    }
}
