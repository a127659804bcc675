/*
 * Implements pointer selection for an editor tool. WLkB reads button presses and releases, and
 * either acts at once or sets tcK3 so that the matching release is handled. It passes the object
 * under the cursor to McKv, which changes the selection or the active diagram. McKv and
 * OnClickTimerTick share pendingTarget, clickTimer and the recorded point YcKB, so a repeated
 * click near the same point is applied after a short timer. LLkY applies the region from ScKq() to
 * the selection, cLk3 sends the same region's candidates to bcUE, and Intersect controls how
 * OnRegion matches objects in both.
 */
using Quaratia.Client;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using eI6b;
using HyA8;
using Lc1K;
using pA5n = global::Geometry.Rect;
using SIDp;
using SyMy;
using System;
using System.Collections.Generic;
using uyMC;
using vyxV;
using xAkU;
using xcSS;
using zUR5;
using zVPW;

namespace scKh {
    public class ucKm : BcuX.BcuW {
        /// <summary>
        /// Defaults to true and is passed to OnRegion by both LLkY and cLk3.
        /// </summary>
        private bool intersectMode = true;
        /// <summary>
        /// The object chosen when McKv starts clickTimer; OnClickTimerTick selects it later.
        /// </summary>
        private FI6j pendingTarget;
        /// <summary>
        /// Created and started in McKv; OnClickTimerTick disposes it and sets it back to null.
        /// </summary>
        private xURP clickTimer;

        internal ucKm(Mc1u editor) : base(editor) {
        }

        internal bool Intersect {
            get {
                return intersectMode;
            }
            // The early return means jcKb.ecAl() runs only on a real change, so setting the same
            // value again has no effect.
            set {
                if (intersectMode == value) {
                    return;
                }

                intersectMode = value;
                jcKb.ecAl();
            }
        }

        /// <summary>
        /// Besides changing Intersect, this passes the tool to jcKb.CcA7 and saves the choice in
        /// ClientSettings.LastSelectMode.
        /// </summary>
        public void scKo(bool intersect) {
            Intersect = intersect;
            jcKb.CcA7(this, true, false);
            ClientSettings.LastSelectMode = intersect;
        }

        private void EnterFocusedContainer() {
            FI6j focused = jcKb.jcjX();
            // WLkB calls this only after checking that jcjX() is not null. For a Repeater both
            // steps run inside the scope returned by TcLi(); otherwise the using gets null and
            // disposes nothing.
            using (focused is Repeater ? jcKb.TcLi() : null) {
                jcKb.RcLH(focused.OI4z(), focused.yI8y());
                jcKb.HcM2(focused, false, true);
            }
        }

        public override bool WLkB(AxMouseButtons button, bool released = false, bool dragging = false, bool handled = false) {
            if (base.WLkB(button, released, dragging, false)) {
                return true;
            }

            // A release is ignored unless an earlier press set tcK3. The flag is cleared right
            // after, so each deferral covers one press/release pair.
            if (released && !tcK3) {
                return false;
            }

            tcK3 = false;
            if (XcK9() && jcKb.jcjX() != null) {
                EnterFocusedContainer();
                return true;
            }

            if (XcK9() || global::Quaratia.Platform.PlatformEnumExtensions.Middle(button)) {
                return false;
            }

            // A right press only sets tcK3; the work happens on the release.
            if (global::Quaratia.Platform.PlatformEnumExtensions.Right(button)) {
                if (!released) {
                    tcK3 = true;
                    return false;
                }

                // On a right release over a selected object, the target becomes the first selected
                // item when all selected items are Layers. With a single selection, a different
                // object under the cursor replaces the target when UIpv accepts it. The target
                // then goes to mcLB. A right release over empty space falls through to the general
                // hit handling below.
                FI6j target = eIpl.DiagramObjectExtensions.GetAt(Selection, ecKV(), null);
                if (target != null) {
                    if (eVaz.mVap.All<FI6j>(Selection, o => o is Layer)) {
                        target = eVaz.mVap.First<FI6j>(Selection);
                    } else if (Selection.Count == 1) {
                        FI6j hitAtCursor = Kcuu(ecKV());
                        if (hitAtCursor != null && hitAtCursor != target && qIpQ.WidgetTreeExtensions.UIpv(hitAtCursor, target)) {
                            McKv(hitAtCursor, true);
                            target = hitAtCursor;
                        }
                    }

                    jcKb.mcLB(target);
                    return true;
                }
            } else if (!released && eIpl.DiagramObjectExtensions.GetAt(Selection, ecKV(), null) != null) {
                if (dragging) {
                    YcKB = YcKy();
                }

                tcK3 = !dragging;
                return false;
            }

            FI6j hit = Kcuu(ecKV());
            if (!released) {
                // A hit on a diagram other than Ccjf() (compared by reference), or a miss while
                // Ucjn() is set, defers the action to the release unless BcbM() holds.
                bool leavesContainer = hit != null
                    ? (object)hit.OI4z() != jcKb.Ccjf() && !jcKb.TcbS()
                    : jcKb.Ucjn() != null;
                if (leavesContainer && !jcKb.BcbM()) {
                    tcK3 = true;
                    return false;
                }
            }

            FI6j preferred = null;
            // With exactly one selected, unlocked object that cLRQ places under the cursor, that
            // object is kept as preferred over the hit. Its bounds' IA4t() must be below 250000
            // for this.
            if (Selection.Count == 1) {
                FI6j selected = Selection[0];
                if (selected.cLRQ(ecKV(), false) && hit != null && (hit.iI8B() || !qIpQ.WidgetTreeExtensions.UIpv(hit.iLRZ(), selected)) && !selected.IsLocked) {
                    pA5n bounds = selected.Rect;
                    if (bounds.IA4t() < 250000d) {
                        preferred = selected;
                    }
                }
            }

            if (!released) {
                // A press on a locked object, or on empty space while Ucu4() is set, also waits
                // for the release.
                if (hit == null ? Ucu4() != null : hit.IsLocked) {
                    tcK3 = true;
                    return false;
                }
            }

            hit = McKv(hit, global::Quaratia.Platform.PlatformEnumExtensions.Right(button));
            // acKG takes the preferred object or the hit, but never a Layer.
            acKG = preferred ?? hit;
            if (acKG is Layer) {
                acKG = null;
            }

            if (global::Quaratia.Platform.PlatformEnumExtensions.Right(button)) {
                jcKb.mcLB(Selection.Count != 1 ? hit : Selection[0]);
            }

            // Returns the caller's handled value, because the base call always receives false.
            return handled;
        }

        /// <summary>
        /// Walks through the lyA4 objects using zyAp(). It stops at the first ByMI whose IyMt() is
        /// true, at any ayMD, or at anything that is not lyA4, and returns it cast to xID2. A null
        /// link returns null.
        /// </summary>
        private static xID2 ResolveDiagram(object source) {
            while (source != null) {
                ByMI panelDiagram = source as ByMI;
                if (panelDiagram != null && panelDiagram.IyMt()) {
                    return (xID2)source;
                }

                if (source is ayMD) {
                    return (xID2)source;
                }

                lyA4 nested = source as lyA4;
                if (nested == null) {
                    return (xID2)source;
                }

                source = nested.zyAp();
            }

            return null;
        }

        public FI6j McKv(FI6j target, bool forContextMenu = false) {
            if (target == null) {
                // Clicking empty space calls WcM4, unless t1pO() holds. Outside a context menu it
                // then activates a diagram: for a panel diagram, the one under the cursor among
                // zcbQ().PanelDiagrams, or else the resolved diagram or Diagram.
                if (!B12G.C123.t1pO()) {
                    jcKb.WcM4(false, false);
                    if (!forContextMenu) {
                        xID2 diagram = ResolveDiagram(jcKb.Ccjf());
                        ByMI panelDiagram = diagram as ByMI;
                        if (panelDiagram != null && panelDiagram.IyMt()) {
                            ByMI hovered = eVaz.mVap.vV7G<ByMI>(jcKb.zcbQ().PanelDiagrams, IsUnderCursor);
                            jcKb.RcLH(hovered ?? panelDiagram, null);
                        } else {
                            jcKb.RcLH(diagram ?? Diagram, null);
                        }
                    }
                }

                YcKB = YcKy();
                return target;
            }

            // When M1pI() holds, a target already in ucuZ() goes to scMP(target, false). Otherwise
            // its iI83() parent goes to scMP if Selection.Yyxq accepts it, or the target is added
            // if ML6i accepts it. Failing both, the selection is replaced by each selected item's
            // iI83() plus that parent.
            if (!forContextMenu && B12G.C123.M1pI()) {
                if (eVaz.mVap.IVRU<FI6j>(ucuZ(), target)) {
                    jcKb.scMP(target, false);
                } else {
                    FI6j outer = target.iI83();
                    if (Selection.Yyxq(outer)) {
                        target = outer;
                        jcKb.scMP(target, true);
                    } else if (Selection.ML6i(target)) {
                        jcKb.AddToSelection(target);
                    } else {
                        target = outer;
                        PVPe<FI6j> items = new PVPe<FI6j>(eVaz.mVap.Select<FI6j, FI6j>(Selection, o => o.iI83()));
                        items.Add(target);
                        jcKb.ncMp(items, false, true);
                    }
                }

                YcKB = YcKy();
                return target;
            }

            bool single = Selection.Count == 1;
            bool sameDiagram = single && target.OI4z() == Selection[0].OI4z();
            bool selectedLayer = single && target == Selection[0] && target is Layer;
            // A second click within 3 of the point in YcKB, on the same diagram as the single
            // selected object, is delayed. The timer runs for lLJm() capped at 200, and the target
            // comes from Gcuk when it finds one.
            if (!forContextMenu && sameDiagram && eAZd.PAZt.cAZP(YcKB, YcKy(), 3d) && !selectedLayer) {
                target = Gcuk(ecKV(), Selection[0]) ?? target;
                pendingTarget = target;
                clickTimer = B12G.C123.h12m(Math.Min(B12G.C123.Information.lLJm(), 200), false, OnClickTimerTick, lLQ0.ELQe.ULf1(203414), false);
                clickTimer.Start();
                YcKB = YcKy();
                return target;
            }

            if (!forContextMenu && selectedLayer) {
                target = Gcuk(ecKV(), Selection[0]) ?? target;
            } else {
                ByMI panelDiagram;
                // With BcbM() set and a target outside the chosen panel diagram, that panel
                // diagram becomes active and Lc1l receives the target.
                if (!forContextMenu && jcKb.BcbM() && TryGetOuterPanelDiagram(target, out panelDiagram)) {
                    jcKb.ycT0(true);
                    jcKb.RcLH(panelDiagram, null);
                    jcKb.Lc1l(eVaz.mVap.nVDP<FI6j>(target), panelDiagram);
                } else {
                    IEditContainer container = target as IEditContainer;
                    // A target that is an IEditContainer listed in xcLL() is entered instead of
                    // selected: its current panel diagram or base diagram becomes active, and HcM2
                    // then receives null.
                    if (container != null && jcKb.xcLL().Contains(container) && !(target is Layer)) {
                        DynamicPanel panel = container as DynamicPanel;
                        if (panel != null) {
                            jcKb.RcLH(panel.CurrentPanelDiagram, null);
                        } else {
                            Repeater repeater = container as Repeater;
                            if (repeater != null) {
                                jcKb.RcLH(repeater.BaseDiagram, null);
                            }
                        }

                        target = null;
                    }
                }
            }

            jcKb.HcM2(target, false, false);
            YcKB = YcKy();
            return target;
        }

        /// <summary>
        /// Uses the DynamicPanel found in Selection, or else acjm() as ByMI. Returns true only when
        /// the target is not on that diagram, is not its dyMB(), and is not in dyMB().RI8r().
        /// </summary>
        private bool TryGetOuterPanelDiagram(FI6j target, out ByMI panelDiagram) {
            DynamicPanel panel;
            if (eVaz.mVap.EV7h<DynamicPanel>(Selection, out panel)) {
                panelDiagram = panel.CurrentPanelDiagram;
            } else {
                panelDiagram = jcKb.acjm() as ByMI;
            }

            return panelDiagram != null
                && (object)target.OI4z() != panelDiagram
                && (object)target != panelDiagram.dyMB()
                && !eVaz.mVap.IVRU<FI6j>(panelDiagram.dyMB().RI8r(), target);
        }

        /// <summary>
        /// The delayed selection is applied only while YcKB is non-zero. The timer is disposed
        /// after one tick either way.
        /// </summary>
        private void OnClickTimerTick(object sender, EventArgs e) {
            if (!YcKB.IsZero) {
                jcKb.HcM2(pendingTarget, false, false);
            }

            clickTimer.Dispose();
            clickTimer = null;
        }

        public override bool LLkY() {
            pA5n area = ScKq();
            // An empty area returns false so the caller can treat the gesture as not handled.
            if (area.IsEmpty(true)) {
                return false;
            }

            bool extend = B12G.C123.t1pO();
            // Containers are flattened and filtered through SelectionTypeFilter<Layer>, then
            // matched against the area. Only objects whose OI4z() equals Ccjf() are kept.
            List<FI6j> list = eVaz.mVap.lVD1<FI6j>(eIpl.DiagramObjectExtensions.OnRegion(eIpl.DiagramObjectExtensions.SelectionTypeFilter<Layer>(eIpl.DiagramObjectExtensions.FlattenContainers(DiagramObjects)), area, Intersect, Ucu4()));
            list = eVaz.mVap.lVD1<FI6j>(eVaz.mVap.CVkx<FI6j>(list, IsOnCurrentDiagram));
            // When extending, matches already in ucuZ() go to fcM5, and all other matches are
            // added to the selection.
            if (extend) {
                tyxc existing = eIpl.DiagramObjectExtensions.ToObjectSet(ucuZ());
                jcKb.fcM5(eIpl.DiagramObjectExtensions.WhereIn(list, existing), true);
                jcKb.AddToSelection(eIpl.DiagramObjectExtensions.WhereNotIn<FI6j>(list, existing));
            } else {
                if (eVaz.mVap.owv(list)) {
                    using (jcKb.HcLb()) {
                        jcKb.ncMp(list, false, true);
                    }
                } else {
                    jcKb.ncMp(list, false, true);
                }

                // If nothing ended up selected while Ucu4() is set, Ccjf() is made active again.
                if (jcKb.mcHA() == 0 && Ucu4() != null) {
                    jcKb.RcLH(jcKb.Ccjf(), null);
                }
            }

            jcKb.WcU2();
            // A plain region that selects nothing passes the area to cLaJ on each item from
            // fcKr().
            if (!extend) {
                if (Selection.Count == 0) {
                    foreach (tcSZ item in fcKr()) {
                        item.cLaJ(area);
                    }
                }
            }

            return true;
        }

        public override void cLk3(PAk1 args) {
            // When IcKF() is false this returns before base.cLk3 runs.
            if (!IcKF()) {
                return;
            }

            pA5n area = ScKq();
            if (!area.IsEmpty(true)) {
                RcuD(args, area);
                // Builds the candidate list the same way LLkY does, so bcUE receives the objects a
                // release would select.
                List<FI6j> list = eVaz.mVap.lVD1<FI6j>(eIpl.DiagramObjectExtensions.OnRegion(eIpl.DiagramObjectExtensions.SelectionTypeFilter<Layer>(eIpl.DiagramObjectExtensions.FlattenContainers(DiagramObjects)), area, Intersect, Ucu4()));
                list = eVaz.mVap.lVD1<FI6j>(eVaz.mVap.CVkx<FI6j>(list, IsOnActiveDiagram));
                jcKb.bcUE(args, list);
            }

            base.cLk3(args);
        }

        /// <summary>
        /// Tests whether the panel diagram's FyMT accepts the cursor point from ecKV().
        /// </summary>
        private bool IsUnderCursor(ByMI diagram) {
            return diagram.FyMT(ecKV());
        }

        private bool IsOnCurrentDiagram(FI6j item) {
            return item.OI4z() == jcKb.Ccjf();
        }

        /// <summary>
        /// Performs the same test as IsOnCurrentDiagram: equality of OI4z() with Ccjf().
        /// </summary>
        private bool IsOnActiveDiagram(FI6j item) {
            return item.OI4z() == jcKb.Ccjf();
        }
    }
}
