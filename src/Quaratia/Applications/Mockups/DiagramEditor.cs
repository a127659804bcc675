/*
 * Two lazy iterators for the editor's selection: GetSelectableObjects replaces containers that
 * allow deep selection with their children when the strategy asks for it, and keeps objects for
 * which the filter's ML6i returns true. OrderByActiveContainers moves the first active container
 * at each level, followed by its reordered children, after its siblings.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace Quaratia.Applications.Mockups
{
    public partial class DiagramEditor : WUWq.GridDefinition
    {
        #region selection

        private IEnumerable<eI6b.FI6j> GetSelectableObjects(HIz6.TopLevelObjectList selectionFilter, IEnumerable<eI6b.FI6j> objects, qVTE strategy)
        {
            foreach (var curr in objects)
            {
                var container = curr as IEditContainer;
                // Layers are kept out of this branch even when they are containers, so the layer
                // check below decides them.
                if (!(curr is Layer) && container != null && container.AllowsDeepSelection && strategy.DeepSelection)
                {
                    //Select inside the container instead of the container itself
                    foreach (var child in GetSelectableObjects(selectionFilter, container.DiagramObjects, strategy))
                        yield return child;
                    continue;
                }

                // With deep selection a layer itself is never yielded; without it, layers reach
                // the filter like any other object.
                if (curr is Layer && strategy.DeepSelection)
                    continue;

                if (selectionFilter.ML6i(curr))
                    yield return curr;
            }
        }

        private IEnumerable<eI6b.FI6j> OrderByActiveContainers(IEnumerable<eI6b.FI6j> diagramObjects, IEnumerable<IEditContainer> activeContainers)
        {
            IEditContainer activeContainer = null;
            foreach (var curr in diagramObjects)
            {
                var container = curr as IEditContainer;
                if (container != null && eVaz.mVap.IVRU(activeContainers, container) && !(curr is Layer))
                {
                    //Only the first active container is kept, and it goes after its siblings
                    if (activeContainer == null)
                        activeContainer = container;
                    // A later match at the same level is neither yielded nor descended into.
                    continue;
                }

                yield return curr;
            }

            if (activeContainer != null)
            {
                yield return activeContainer as eI6b.FI6j;

                // For example, siblings A and B (active), with B holding E and C (active), and C
                // holding D, yield A, B, E, C, D.
                foreach (var child in OrderByActiveContainers(activeContainer.DiagramObjects, activeContainers))
                    yield return child;
            }
        }

        #endregion
    }
}
