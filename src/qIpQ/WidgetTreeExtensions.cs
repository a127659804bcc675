/*
 * Extension helpers on object that treat a widget as an FI6j, follow the chain of objects reached
 * through iLRZ(), answer type-name questions and inspect the DynamicPanel reached through OI4z()
 * and ByMI. The walks recurse until they find a match or reach a null link. Most methods cast
 * their argument directly, so a wrong type throws InvalidCastException.
 */
namespace qIpQ
{
    using eI6b;
    using eVaz;
    using SyMy;
    using Quaratia.DocumentModel.Objects;
    using YAA2;
    public static class WidgetTreeExtensions
    {
        /// <summary>
        /// Returns the first object on the iLRZ() chain, starting with widget itself, whose
        /// CanBeSelected is set and which, when strict, also passes rI6S(). Returns null if the
        /// chain ends first.
        /// </summary>
        public static FI6j GetSelectableWidget(this object widget, bool strict = false)
        {
            if ((object)widget == null)
            {
                return null;
            }
            if (((FI6j)widget).CanBeSelected && (!strict || ((FI6j)widget).rI6S()))
            {
                return (FI6j)widget;
            }
            return GetSelectableWidget(((FI6j)widget).iLRZ(), strict);
        }
        /// <summary>
        /// Compares by reference at each step. A null ancestor always gives false, because the null
        /// check runs before the comparison.
        /// </summary>
        public static bool IsDescendantOrSelf(this object widget, object ancestor)
        {
            if ((object)widget == null)
            {
                return false;
            }
            if (widget == ancestor)
            {
                return true;
            }
            return IsDescendantOrSelf(((FI6j)widget).iLRZ(), ancestor);
        }
        /// <summary>
        /// Swaps the arguments, so the walk starts from descendant.
        /// </summary>
        public static bool IsAncestorOrSelf(this object widget, object descendant)
        {
            return IsDescendantOrSelf(descendant, widget);
        }
        public static string GetTypeName(this object widget)
        {
            FI6j x = (widget as FI6j);
            // Uses ActualTypeName for an FI6j. Any other object must be an NAAJ.
            return (x != null) ? x.ActualTypeName : ((NAAJ)widget).TypeName;
        }
        public static bool IsOfType(this object widget, object typeName)
        {
            // typeName must be a string or null. String == compares the contents ordinally.
            return (widget.GetTypeName() == (string)typeName);
        }
        public static bool IsNotOfType(this object widget, object typeName)
        {
            return (widget.GetTypeName() != (string)typeName);
        }
        public static bool IsOfAnyType(this object widget, params string[] typeNames)
        {
            return mVap.IVRU<string>(typeNames, widget.GetTypeName());
        }
        public static bool TryGetStatePanel(this object widget, out DynamicPanel panel)
        {
            var instance = ((FI6j)widget).OI4z() as ByMI;
            // The out panel is set whenever one is found, even if the method then returns false.
            panel = ((object)instance != null && !instance.EIRL()) ? instance.dyMB() : null;
            // Succeeds only for a panel that neither fits to content nor is in all-states mode.
            if ((object)panel == null || panel.FitToContent)
            {
                return false;
            }
            return !panel.InAllStatesMode;
        }
        public static bool IsInAllStatesPanel(this object widget)
        {
            var instance = ((FI6j)widget).OI4z() as ByMI;
            if ((object)instance != null)
            {
                var panel = instance.dyMB();
                if ((object)panel != null)
                {
                    return panel.InAllStatesMode;
                }
            }
            return false;
        }
        public static bool CheckCurrentPanelDiagram(this object widget)
        {
            // Anything that is not a DynamicPanel, or a panel in all-states mode, gives false
            // without reading CurrentPanelDiagram.
            if (widget is DynamicPanel panel && !panel.InAllStatesMode) { return panel.CurrentPanelDiagram.t0wr(); }
            return false;
        }
    }
}
