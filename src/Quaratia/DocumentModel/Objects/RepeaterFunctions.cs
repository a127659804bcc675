namespace Quaratia.DocumentModel.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static partial class RepeaterFunctions
    {
        public static IDisposable WithTemporaryCachePermission(this object o)
        {
            // ToList forces every trap to be created now, so the current ShouldCache values are
            // captured before the caller changes anything.
            var traps=
                (from r in ((pJE.tJh)o).T0wv<Repeater>(true, true, false)
                select Disposables.DisposableAction.Guard(val => r.ShouldCache = val, r.ShouldCache)).ToList();
            
            return new Disposables.DisposableAction(() => Wgh.zgc.tTq0(traps), null);
        }

        /// <summary>
        /// Unlike the diagram overload, this one uses DisposableAction.Block on the given repeaters,
        /// still restoring them when the result is disposed.
        /// </summary>
        public static IDisposable WithTemporaryCachePermission(this IEnumerable<Repeater> rs){
            var traps=
                (from r in rs
                select Disposables.DisposableAction.Block(val => r.ShouldCache = val, r.ShouldCache)).ToList();
            
            return new Disposables.DisposableAction(() => Wgh.zgc.tTq0(traps), null);
        }
        
        /// <summary>
        /// Sets ShouldCache directly with no restore, using FlattenObject rather than T0wv, so a
        /// repeater reached twice is simply set twice.
        /// </summary>
        public static void WithTemporaryCachePermission(this object o, bool val)
        {
            LJz.DiagramObjectExtensions.FlattenObject(o, false, true, true, false, null).OfType<Repeater>().DisableCache(val);
        }

        public static void AllowEveryCache(this object o, bool val)
        {
            // A null object is ignored instead of failing the cast.
            if(o==null)
                return;
            ((pJE.tJh)o).T0wv<Repeater>(true, true, false).DisableCache(val);
        }
        
        static void DisableCache(this IEnumerable<Repeater> rs,bool val){
            foreach(var r in rs){
                r.ShouldCache=val;
            }
        }
        
        public static bool IsDynamicPanel(this object o)
        {
            return o is DynamicPanel || o is ReferenceDiagramObject;
        }

        /// <summary>
        /// Whether a widget of a repeater's item can be linked to a data set column: the test
        /// LinkableDiagramObjectData's walk applies (any object but a dynamic panel or a page
        /// reference), as IsDynamicPanel is the test of RepeaterPopups' walk.
        /// </summary>
        public static bool Linkable(this object o)
        {
            return !o.IsDynamicPanel();
        }

        public static IEnumerable<PFT.WidgetSelectionContext> RepeaterPopups(this object o)
        {
            // The walk starts from the repeater's base diagram with an empty reference path and a
            // repeater path holding only this repeater's guid.
            return ((Repeater)o).BaseDiagram.zRepeaterPopups(new List<Guid>(),new List<Guid>(){((DiagramObject)o).EmsJ()});
        }

        /// <summary>
        /// The widgets of the repeater's item that a data set column can be linked to (the rows of
        /// the link list, the columns CreateDataFromWidgets makes): the same walk and paths as
        /// RepeaterPopups, but it yields the widgets inside groups, panel states and referenced
        /// pages instead of the panels and references that hold them.
        /// </summary>
        public static IEnumerable<PFT.WidgetSelectionContext> LinkableDiagramObjectData(this object o)
        {
            return ((Repeater)o).BaseDiagram.zRepeaterPopups(new List<Guid>(),new List<Guid>(){((DiagramObject)o).EmsJ()}, true);
        }

        /// <summary>
        /// Walks one diagram lazily and yields every dynamic panel or page reference found,
        /// descending into panel diagrams and referenced pages. Exceptions surface only when the
        /// sequence is enumerated, not when this is called.
        /// </summary>
        static IEnumerable<PFT.WidgetSelectionContext> zRepeaterPopups(this object o
            , IReadOnlyList<Guid> rdoPath
            , IReadOnlyList<Guid> repeaterPath
            , bool widgets = false)
        {
            var diagram = (pJE.tJh)o;
            foreach (var dobj in widgets ? LJz.DiagramObjectExtensions.FlattenLayers(diagram.DiagramObjects, false) : diagram.DiagramObjects)
            {
                // A repeater nested anywhere below the starting repeater aborts the whole
                // enumeration.
                if (dobj is Repeater)
                    throw new Exception(@"Repeater inside a repeater");
                if (dobj.IsDynamicPanel() != widgets)
                    yield return new PFT.WidgetSelectionContext(dobj, rdoPath, repeaterPath);

                switch (dobj)
                {
                    case DynamicPanel dp:
                        if(dp.PanelDiagrams==null)
                            throw new Exception(@"dynamic panel without diagram");
                        if (dp.PanelDiagrams.Any(p => p == null))
                            throw new Exception(@"null panel diagram");
                        if (dp.PanelDiagrams.Any(p => p.DiagramObjects == null))
                            throw new Exception(@"unhandled empty panel diagram");

                        foreach (var p in dp.PanelDiagrams
                            .SelectMany(panelDiagram => panelDiagram.zRepeaterPopups(rdoPath, repeaterPath, widgets)))
                            yield return p;
                        break;
                    case ReferenceDiagramObject rdo:
                    {
                        // A reference with a bad master is skipped silently rather than raising,
                        // so it contributes neither a track nor any nested popups.
                        if (rdo.BadMaster)
                            continue;
                        if (rdo.ReferredPage == null)
                            throw new Exception(@"Page not found");
                        if (rdo.ReferredPage.Diagram == null)
                            throw new Exception(@"Page cannot manifest " + rdo.ReferredPage.Name);
                        if (rdo.ReferredPage.Diagram.DiagramObjects == null)
                            throw new Exception(@"unhandled empty page");
                        
                        // Copies are taken so each branch extends its own path; sibling references
                        // therefore never see each other's guids, and the caller's lists stay
                        // unchanged.
                        var rdoPath2 = new List<Guid>(rdoPath);
                        rdoPath2.Add(rdo.EmsJ());
                        var repeaterPath2 = new List<Guid>(repeaterPath);
                        repeaterPath2.Add(rdo.EmsJ());
                        foreach (var p in rdo.ReferredPage.Diagram.zRepeaterPopups(rdoPath2, repeaterPath2, widgets))
                            yield return p;
                        
                        break;
                    }
                }
            }
        }
    }
}
