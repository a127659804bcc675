/*
 * Sets boolean and string properties on diagram objects in response to HTML commands, and builds
 * the sorted name list used to choose an event condition group. Each TabPanelsUtility variant
 * finds its targets the same way: the explicit objects if any, else objects that can use
 * interactions for the group path, else isolated widgets. It then hands ApplyValue a getter and
 * setter for one property. The _Handler methods read the new value from the sending HtmlCommand
 * and pass null for both the path and the targets. GetActionParts walks reference objects
 * recursively to collect names, and the remaining methods edit connector points or pick a task
 * factory by argument type.
 */
using Quaratia.DocumentModel.API;
using Quaratia.DocumentModel.Diagram;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Objects.Types.Links;
using Quaratia.Model.Application;
using Quaratia.Model.Svg;
using Quaratia.Platform;
using MarvinJSON;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.Interactions
{
    public abstract partial class MasterInteractionsController
    {
        public static void TabPanelsUtility(ICollection<string> groupPath, bool value, IEnumerable<DiagramObject> actedUpon = null)
        {
            // An empty actedUpon still reaches the widget fallback below, because the emptiness
            // check comes after the null-coalescing.
            IEnumerable<DiagramObject> objectsToUtilizeOn = actedUpon ?? GetObjectsThatCanUseInteractions(groupPath);
            if (!objectsToUtilizeOn.Any())
            {
                // The fallback keeps only Widget instances from the isolated objects.
                objectsToUtilizeOn = GetIsolatedObjects().Where(o => o is Widget);
            }
            // The getter and setter pair lets ApplyValue read and write attr_tabPanels without
            // knowing which property it is handling.
            ApplyValue(objectsToUtilizeOn, value, o => o.GetBoolProperty(AxHtml.attr_tabPanels), (o, v) => o.SetProperty(AxHtml.attr_tabPanels, v));
        }

        private static void TabPanelsUtility_Handler(object sender, object e)
        {
            // Requires sender to be an HtmlCommand whose Value is a bool, or the casts throw.
            TabPanelsUtility(null, (bool)((HtmlCommand)sender).Value, null);
        }

        public static void TabPanelsUtility2(ICollection<string> groupPath, bool value, IEnumerable<DiagramObject> actedUpon = null)
        {
            IEnumerable<DiagramObject> objectsToUtilizeOn = actedUpon ?? GetObjectsThatCanUseInteractions(groupPath);
            if (!objectsToUtilizeOn.Any())
            {
                objectsToUtilizeOn = GetIsolatedObjects().Where(o => o is Widget);
            }
            // Variants 2 and 3 put the write in a public Apply method, so callers that already
            // hold a resolved set can skip the target lookup.
            ApplyTabPanelsUtility2(value, objectsToUtilizeOn);
        }

        public static void ApplyTabPanelsUtility2(bool value, IEnumerable<DiagramObject> objectsToUtilizeOn)
        {
            ApplyValue(objectsToUtilizeOn, value, o => o.GetBoolProperty(AxHtml.attr_tabPanels2), (o, v) => o.SetProperty(AxHtml.attr_tabPanels2, v));
        }

        private static void TabPanelsUtility2_Handler(object sender, object e)
        {
            TabPanelsUtility2(null, (bool)((HtmlCommand)sender).Value, null);
        }

        public static void TabPanelsUtility3(ICollection<string> groupPath, bool value, IEnumerable<DiagramObject> actedUpon = null)
        {
            IEnumerable<DiagramObject> objectsToUtilizeOn = actedUpon ?? GetObjectsThatCanUseInteractions(groupPath);
            if (!objectsToUtilizeOn.Any())
            {
                objectsToUtilizeOn = GetIsolatedObjects().Where(o => o is Widget);
            }
            ApplyTabPanelsUtility3(value, objectsToUtilizeOn);
        }

        public static void ApplyTabPanelsUtility3(bool value, IEnumerable<DiagramObject> objectsToUtilizeOn)
        {
            ApplyValue(objectsToUtilizeOn, value, o => o.GetBoolProperty(AxHtml.attr_tabPanels3), (o, v) => o.SetProperty(AxHtml.attr_tabPanels3, v));
        }

        private static void TabPanelsUtility3_Handler(object sender, object e)
        {
            TabPanelsUtility3(null, (bool)((HtmlCommand)sender).Value, null);
        }

        private static void PlainTextUtility_Handler(object sender, object e)
        {
            bool value = (bool)((HtmlCommand)sender).Value;
            // Only selected PlainTextObject items are changed, and there is no fallback when none
            // are selected.
            IEnumerable<PlainTextObject> textObjects = Selection.OfType<PlainTextObject>();
            ApplyValue(textObjects, value, o => o.GetBoolProperty(AxHtml.attr_plainText), (o, v) => o.SetProperty(AxHtml.attr_plainText, v));
        }

        private static void TabPanelsUtility4_Handler(object sender, object e)
        {
            TabPanelsUtility4(null, (bool)((HtmlCommand)sender).Value, null);
        }

        public static void TabPanelsUtility4(ICollection<string> groupPath, bool value, IEnumerable<DiagramObject> actedUpon = null)
        {
            IEnumerable<DiagramObject> objectsToUtilizeOn = actedUpon ?? GetObjectsThatCanUseInteractions(groupPath);
            if (!objectsToUtilizeOn.Any())
            {
                objectsToUtilizeOn = GetIsolatedObjects().Where(o => o is Widget);
            }
            ApplyValue(objectsToUtilizeOn, value, o => o.GetBoolProperty(AxHtml.attr_tabPanels4), (o, v) => o.SetProperty(AxHtml.attr_tabPanels4, v));
        }

        public static IEnumerable<string> GetActionParts(bool showAll = false)
        {
            var parts = new List<string>();
            // Both branches stop recursion at IIsolates objects. They differ only in the predicate
            // given to Isolate, which is inverted when showAll is true.
            if (showAll)
            {
                GetActionParts(parts, GetIsolatedDocument().Diagram.Isolate(ma => !(ma is IIsolates)).DiagramObjects, d => d.Name, ma => ma is IIsolates);
            }
            else
            {
                GetActionParts(parts, GetIsolatedDocument().Diagram.Isolate(ma => ma is IIsolates).DiagramObjects, d => d.Name, ma => ma is IIsolates);
            }
            // List.Remove drops only the first empty name, so further unnamed objects leave empty
            // entries that sort to the front.
            parts.Remove("");
            // Sorting uses the default string comparer, and duplicate names are kept.
            parts.Sort();
            return parts;
        }

        static void GetActionParts(List<string> parts, IEnumerable<DiagramObject> set, Func<DiagramObject, string> mapping, Func<IIsolates, bool> isolator)
        {
            // The walk is depth-first: each object's name is added before the names inside it, in
            // the order SortDiagramObjects returns.
            foreach (DiagramObject m in set.SortDiagramObjects(false, true, false, true, false, false, null))
            {
                parts.Add(mapping(m));
                // Only references with a resolved master that the isolator does not stop at are
                // entered. With the ma is IIsolates isolator, a reference that implements
                // IIsolates adds its own name but none of its children's.
                if (m is ReferenceDiagramObject rRef && !rRef.BadMaster && !isolator(rRef))
                {
                    GetActionParts(parts, rRef.DiagramObjects, mapping, isolator);
                }
            }
        }

        static void SetConditionGroup_Handler(object sender, object e)
        {
            string currentGroup = Selection.GetCommonValue(i => i.GetStringProperty(AxHtml.attr_eventConditionGroup));
            var info = new Project.ObjectNamePicker(GetActionParts(false), currentGroup);
            // Choosing the group already shown, or cancelling, writes nothing.
            if (info.ShowDialog() == AxDialogResult.OK && info.SelectedItem != currentGroup)
            {
                // Null path and targets make SetConditionGroup resolve its targets itself.
                SetConditionGroup(null, info.SelectedItem, null);
            }
        }

        public static void SetConditionGroup(ICollection<string> groupPath, object groupName, IEnumerable<DiagramObject> actedUpon = null)
        {
            // The cast throws if groupName is a non-string, though null passes through as a null
            // group.
            string group = (string)groupName;
            var objectsToUseOn = actedUpon ?? GetObjectsThatCanUseInteractions(groupPath);
            if (!objectsToUseOn.Any())
            {
                // Unlike the tab panel methods, this fallback takes every isolated object, not
                // only widgets.
                objectsToUseOn = GetIsolatedObjects();
            }
            // The write is skipped when every target already holds the group.
            if (objectsToUseOn.Any(o => o.GetStringProperty(AxHtml.attr_eventConditionGroup) != group))
            {
                ApplyValue(objectsToUseOn, group, o => o.GetStringProperty(AxHtml.attr_eventConditionGroup), (o, v) => o.SetProperty(AxHtml.attr_eventConditionGroup, v));
            }
        }

        private static void DeleteSelectedConnectorPoints(object sender, object e)
        {
            GetCurrentCanvas().DeleteSelectedConnectorPoints(true);
        }

        private static void EditConnectorPoints(object sender, object e)
        {
            // The isolated document gets focus before point editing starts on it.
            GetIsolatedDocument().Focus();
            GetIsolatedDocument().EditConnectorPoints();
        }

        internal static BaseOperationTask CreateAddLocalVariablesToActions(object _)
        {
            // Case order matters: the IsMenuItem case must come before the plain TableCell case,
            // or every cell would take the local path. Types not matched return null.
            switch (_)
            {
                case TableCell c when c.IsMenuItem:
                    return CreateAddSetGlobalVariablesToActions(_);
                case TableCell c:
                    return CreateAddSetLocalVariablesAction(_);
                case TreeNodeObject n:
                    return CreateAddSetTreeNodeVariablesToActions(n);

                default:
                    return null;
            }
        }
    }
}
