using System.Collections.Generic;
using Rect = gxqi.Qxqy;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// A widget or diagram the user has opened to edit what it holds (a layer, a dynamic panel's
    /// state, a repeater). The editor walks the chain of open containers through
    /// OpenChildContainer, from the page down to the innermost one.
    /// </summary>
    public interface IEditContainer
    {
        IEnumerable<DiagramObject> DiagramObjects { get; }

        /// <summary>True when the object sits directly in this container.</summary>
        bool Contains(YJv.oJ2 diagramObject);

        IEditContainer OpenChildContainer { get; set; }

        /// <summary>
        /// Bounds in the editor diagram, widened by those of the open child container, recursively.
        /// </summary>
        Rect FitBoundingRectInEditor();

        global::Geometry.Vector2D OffsetToEditorDiagram(pJE.tJh relativeContainer = null);

        Rect LastBoundsRendered { get; set; }

        bool ShouldInvalidateFullBounds { get; }

        bool HasBackgroundToRender { get; }

        /// <summary>Paints the container's background into the editor rect, then records it in LastBoundsRendered.</summary>
        void RenderBackgroundToRect(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context, Rect bounds);
    }
}
