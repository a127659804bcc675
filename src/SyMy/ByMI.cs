using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using pA5n = global::Geometry.Rect;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace SyMy
{
    /// <summary>
    /// Build A's diagram of one state of a dynamic panel: it holds the state's widgets and knows
    /// the panel it belongs to. Its package is the state (cyM2.syMJ). Build B holds the same class
    /// as EIy.G9z, build C as yYd.cYx.
    /// </summary>
    public class ByMI : HyA8.lyA4, IEditContainer
    {
        private DynamicPanel dynamicPanel;
        private dAPE location;
        private IEditContainer openChildContainer;

        public ByMI(cOam.GOad package, System.Guid id) : base(package, id)
        {
        }

        /// <summary>The dynamic panel this state belongs to.</summary>
        public DynamicPanel dyMB()
        {
            return dynamicPanel;
        }

        /// <summary>Attaches the state to its panel, or detaches it with null.</summary>
        public void SetPanel(DynamicPanel panel)
        {
            dynamicPanel = panel;
        }

        public override eI6b.FI6j pL6W()
        {
            return dyMB();
        }

        /// <summary>The state package that owns this diagram.</summary>
        public cyM2.syMJ State
        {
            get
            {
                return (cyM2.syMJ)FORD();
            }
        }

        /// <summary>A state is stored in the package of the state that owns it.</summary>
        public System.Guid PackageId
        {
            get
            {
                return State.PackageId;
            }
        }

        /// <summary>The state's style chain: fill and background image of the state.</summary>
        public iA1F.HA1L hyME()
        {
            return State.nyOu();
        }

        /// <summary>True while the panel shows all its states side by side.</summary>
        public bool IyMt()
        {
            return dyMB().InAllStatesMode;
        }

        /// <summary>
        /// The state's own location, relative to the panel's origin; it is used only while the
        /// panel shows all its states, where each state is laid out apart.
        /// </summary>
        public dAPE qyMS
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        /// <summary>
        /// In all-states mode each state keeps its own location; otherwise every state sits where
        /// the panel sits.
        /// </summary>
        private dAPE LocationInDiagram()
        {
            return IyMt() ? qyMS : CyMx();
        }

        /// <summary>
        /// The offset of the diagram that holds the panel within the editor's diagram. In
        /// all-states mode the states are laid out on the editor's diagram directly.
        /// </summary>
        private dAPE OffsetToEditorDiagram()
        {
            if (IyMt())
            {
                return dAPE.Zero;
            }
            HyA8.lyA4 outer = zyAp() as HyA8.lyA4;
            return outer == null ? dAPE.Zero : outer.jL6X();
        }

        /// <summary>The plain bounds of the state's widgets, in the state's own space.</summary>
        public pA5n BoundingRect
        {
            get
            {
                return eIpl.DiagramObjectExtensions.ContentBounds(DiagramObjects, false);
            }
        }

        /// <summary>
        /// The panel rect in diagram space. Outside all-states mode it is the panel's own rect. In
        /// all-states mode it is fitted to the content, or the panel rect moved to this state's
        /// location.
        /// </summary>
        public pA5n EyMq()
        {
            if (!IyMt())
            {
                return dyMB().BoundingRect;
            }
            if (dyMB().FitToContent)
            {
                return FittedBounds();
            }
            return dyMB().BoundingRect.WithLocation(LocationInDiagram());
        }

        /// <summary>
        /// The content bounds at the state's location, never smaller than one unit, or than the
        /// panel's default fit size when the state is empty.
        /// </summary>
        private pA5n FittedBounds()
        {
            bool hasObjects = !eVaz.mVap.IsEmpty(DiagramObjects);
            pA5n content = hasObjects ? eIpl.DiagramObjectExtensions.VisualBounds(DiagramObjects, false, false, false, false, false) : pA5n.Empty;
            pA5n rect = new pA5n(content.Location + LocationInDiagram(), content.Size);
            return rect.WithSizeMin(hasObjects ? new global::Geometry.Size2D(1d, 1d) : DynamicPanel.DefaultFitSize);
        }

        /// <summary>The panel rect (EyMq) in the editor's diagram.</summary>
        public pA5n lyML()
        {
            return EyMq() + OffsetToEditorDiagram();
        }

        /// <summary>
        /// Union of the panel rect and this state's own bounds, so content outside the panel still
        /// counts.
        /// </summary>
        public pA5n GyMF()
        {
            return eAZd.PAZt.zAZk(EyMq(), BoundingRect + LocationInDiagram(), true);
        }

        /// <summary>
        /// The area the state covers in the editor: GyMF moved into the editor's diagram, with the
        /// area of an open child container merged in, so nested editing is covered too.
        /// </summary>
        public pA5n mL6S()
        {
            pA5n rect = GyMF() + OffsetToEditorDiagram();
            if (OpenChildContainer is ByMI child)
            {
                rect = eAZd.PAZt.zAZk(rect, child.mL6S(), true);
            }
            else if (OpenChildContainer is Repeater repeater)
            {
                rect = eAZd.PAZt.zAZk(rect, repeater.GetContentBounds(true, false), true);
            }
            return rect;
        }

        /// <summary>True when the point (in the editor's diagram) lies in the state's area.</summary>
        public bool FyMT(dAPE point)
        {
            return mL6S().Contains(point);
        }

        /// <summary>
        /// Which edges of the content spill past the panel rect in the editor, as (left, top, right,
        /// bottom). With no widgets all four are false. A fit-to-content panel grows to its content,
        /// so right and bottom are then always false.
        /// </summary>
        public (bool, bool, bool, bool) hyMO()
        {
            if (eVaz.mVap.IsEmpty(DiagramObjects))
            {
                return (false, false, false, false);
            }
            pA5n editorRect = lyML();
            pA5n contentRect = eIpl.DiagramObjectExtensions.OutlineBounds(DiagramObjects) + LocationInDiagram() + OffsetToEditorDiagram();
            bool left = contentRect.Left < editorRect.Left;
            bool top = contentRect.Top < editorRect.Top;
            bool right = !dyMB().FitToContent && contentRect.Right > editorRect.Right;
            bool bottom = !dyMB().FitToContent && contentRect.Bottom > editorRect.Bottom;
            return (left, top, right, bottom);
        }

        public IEditContainer OpenChildContainer
        {
            get
            {
                return openChildContainer;
            }
            set
            {
                openChildContainer = value;
            }
        }

        IEnumerable<eI6b.FI6j> IEditContainer.DiagramObjects
        {
            get
            {
                return DiagramObjects;
            }
        }
    }
}
