/*
 * Walks a widget tree depth-first and lazily, yielding each widget before anything it contains.
 * The flags choose which containers to descend into: children, every panel state, a repeater's
 * base diagram, and the diagram referenced by RDO widgets. Every recursive call shares one
 * excludedMasters set, and the RDO branch both checks it and adds to it.
 */
using System.Collections.Generic;

namespace WidgetEnumeration
{
    public static class WidgetTraversal
    {
        /// <summary>
        /// Nothing runs until the result is enumerated. excludedMasters must be non-null once an
        /// RDO is reached with includeRDOs set, because Add is called on it.
        /// </summary>
        public static IEnumerable<iJ.ao> EnumerateAll(IEnumerable<iJ.ao> widgets, bool includeChildren, 
            bool includePanels, bool includeRepeaters, bool includeRDOs, bool firstUseOnly,
            BGc.IGt<Der.eey> excludedMasters)
        {
            // For each widget the order is: the widget itself, then its children, then its panel
            // states, then its repeater contents, then its referenced diagram.
            foreach (iJ.ao widget in widgets)
            {
                yield return widget;
                // Children are walked only when includeChildren is set and m7y is true for the
                // widget.
                if (includeChildren && widget.m7y())
                {
                    foreach (var child in EnumerateAll(widget.Widgets, includeChildren, includePanels, includeRepeaters,
                                                       includeRDOs, firstUseOnly, excludedMasters))
                        yield return child;
                }

                if (includePanels && widget is VY.di panel)
                {
                    // States are walked in the order NGx returns them, and each state's widgets
                    // get the full set of flags again.
                    foreach (var state in panel.NGx())
                    {
                        foreach (var innerWidget in EnumerateAll(state.Widgets, includeChildren, includePanels, includeRepeaters,
                                                                 includeRDOs, firstUseOnly, excludedMasters))
                            yield return innerWidget;
                    }
                }

                if (includeRepeaters && widget is RepeaterApi.RepeaterWidget repeater)
                {
                    // BaseDiagram builds a new diagram wrapper on each access, so the repeater's
                    // contents are read fresh on every traversal.
                    foreach (var innerWidget in EnumerateAll(repeater.BaseDiagram.Widgets, includeChildren, includePanels,
                                                             includeRepeaters, includeRDOs,
                                                             firstUseOnly, excludedMasters))
                        yield return innerWidget;
                }

                if (includeRDOs && widget is kw.KW RDO)
                {
                    mP.E4 reference = RDO.TO2();
                    // When firstUseOnly is false the set is never checked, so two RDOs of the same
                    // master yield that master's widgets twice.
                    if (!firstUseOnly || !excludedMasters.Contains(reference.HjA()))
                    {
                        foreach (var innerWidget in EnumerateAll(reference.Diagram.Widgets, includeChildren, includePanels, includeRepeaters,
                                                                 includeRDOs, firstUseOnly, excludedMasters))
                            yield return innerWidget;
                        // The master is added only after all of its widgets have been yielded, so
                        // a caller that stops enumerating early leaves it out of the set. It is
                        // added even when firstUseOnly is false.
                        excludedMasters.Add(reference.HjA());
                    }
                }
            }
        }
    }
}
