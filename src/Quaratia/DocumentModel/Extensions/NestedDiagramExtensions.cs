/*
 * Extension methods that walk a diagram's chain of parent diagrams upward, using each nested
 * diagram's parent link. Each walk stops at the first diagram that is not a NestedDiagram. They
 * find the nearest enclosing diagram of a given type, or the nearest panel state in all-states
 * mode, and test whether one diagram or widget lies inside another.
 */
using System;
using Quaratia;
using Quaratia.Data.MetaDataManagement;
using Quaratia.DataContractTypes;
using Quaratia.DataContractTypes.ProjectManagement;
using Quaratia.DataContractTypes.Service;
using Quaratia.DataContractTypes.Shares;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Diagrams;
using Quaratia.DocumentModel.Events;
using Quaratia.DocumentModel.Objects;
using Winform = System.Windows.Forms;

namespace Quaratia.DocumentModel.Extensions
{
	public static class NestedDiagramExtensions
	{
	    public static global::zYA.yYH GetRepeaterDiagram(this object o)
	    {
	        var repeaterDiagram = o as global::zYA.yYH;
	        if (repeaterDiagram != null)
	            return repeaterDiagram;
	        var nested = o as NestedDiagram;
	        // The recursion ends at the first parent that is not nested, returning null there
	        // unless that parent is itself a repeater diagram.
	        return nested != null ? GetRepeaterDiagram(nested.GetParentDiagram()) : null;
	    }

	    public static bool IsInRepeater(this object o)
	    {
	        return GetRepeaterDiagram(o) != null;
	    }

	    public static global::pJE.tJh FindIsolatingDiagram(this object o, Func<IIsolates, bool> isMatch)
	    {
	        var repeaterDiagram = o as global::zYA.yYH;
	        if (repeaterDiagram != null && isMatch(repeaterDiagram.Repeater))
	            return repeaterDiagram;

	        var nested = o as NestedDiagram;
	        if (nested == null)
	            return (global::pJE.tJh) o;

	        return FindIsolatingDiagram(nested.GetParentDiagram(), isMatch);
	    }

	    public static bool ContainsDiagram(this object o, object target)
	    {
	        // Starting from the parent means a diagram never counts as containing itself.
	        var current = ((NestedDiagram) target).GetParentDiagram();

	        while (current != null)
	        {
	            if (current == o)
	                return true;
	            var nested = current as NestedDiagram;
	            current = nested != null ? nested.GetParentDiagram() : null;
	        }

	        return false;
	    }

	    public static bool ContainsWidget(this object o, object target)
	    {
	        var diagram = ((ContainerWidget) target).GetDiagram();
	        // A widget placed directly on o counts as contained.
	        if (diagram == o)
	            return true;

	        var nested = diagram as NestedDiagram;
	        if (nested != null)
	            return ContainsDiagram(o, nested);

	        return false;
	    }

	    public static PanelStateDiagram GetStateShowingAllStates(this object o)
	    {
	        while (o != null)
	        {
	            var state = o as PanelStateDiagram;
	            if (state != null)
	            {
	                var panel = state.GetPanel();
	                if (panel != null && panel.InAllStatesMode)
	                    return state;
	            }

	            // The walk moves only to NestedDiagram parents, so a top-level parent is never
	            // checked, and a non-nested starting object makes this cast throw.
	            o = ((NestedDiagram) o).GetParentDiagram() as NestedDiagram;
	        }

	        return null;
	    }
	}
}
