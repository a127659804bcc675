/*
 * Walks a widget tree depth-first and lazily, yielding each widget before any of its descendants.
 * The flags choose which nested collections to descend into: a widget's own children, every state
 * of a panel, a repeater's base diagram, and a dynamic object's diagram. The same excludedMasters
 * set is passed to every recursive call and is changed while the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EgS;
using fUx;
using Ucb;
using zVPW;
using SVn;
using tgI;
using KVO;

namespace kIS
{
    public static class WIZ
    {
        public static IEnumerable<ogZ> AIu(IEnumerable<ogZ> widgets, bool includeChildren, bool includePanels, bool includeRepeaters, bool includeRDOs, bool firstUseOnly, PVPe<p1z> excludedMasters)
        {
            foreach (ogZ widget in widgets)
            {
                yield return widget;

                // Children are entered only when LNN returns true, even with includeChildren set.
                if (includeChildren && widget.LNN())
                {
                    foreach (ogZ childWidget in AIu(widget.Widgets, includeChildren, includePanels, includeRepeaters, includeRDOs, firstUseOnly, excludedMasters))
                        yield return childWidget;
                }

                // These checks are independent, so a widget that matches several kinds is expanded
                // once for each matching branch.
                if (includePanels && widget is Xcj)
                {
                    foreach (BgV state in (widget as Xcj).gcB())
                    {
                        foreach (ogZ childWidget in AIu(state.Widgets, includeChildren, includePanels, includeRepeaters, includeRDOs, firstUseOnly, excludedMasters))
                            yield return childWidget;
                    }
                }

                if (includeRepeaters && widget is tVv)
                {
                    tVv repeater = widget as tVv;
                    foreach (ogZ childWidget in AIu(repeater.BaseDiagram.Widgets, includeChildren, includePanels, includeRepeaters, includeRDOs, firstUseOnly, excludedMasters))
                        yield return childWidget;
                }

                if (includeRDOs && widget is BVU)
                {
                    var dynamicObject = (widget as BVU).mVq();
                    // With firstUseOnly, a master already in the set is skipped. For example, if
                    // two instances share master M, the first expands M's widgets and records M,
                    // and the second yields only itself.
                    if (!firstUseOnly || !excludedMasters.Contains(dynamicObject.yrp()))
                    {
                        foreach (ogZ childWidget in AIu(dynamicObject.Diagram.Widgets, includeChildren, includePanels, includeRepeaters, includeRDOs, firstUseOnly, excludedMasters))
                            yield return childWidget;

                        // M is recorded only after its contents are walked, so a nested instance
                        // of M inside M's own diagram is still expanded. The set grows even when
                        // firstUseOnly is false.
                        excludedMasters.Add(dynamicObject.yrp());
                    }
                }
            }
        }
    }
}
