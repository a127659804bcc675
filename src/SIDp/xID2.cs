using System;
using System.Collections.Generic;

namespace SIDp
{
    /// <summary>
    /// Build A's diagram: the drawing surface of a page, master or panel state, owned by a package
    /// (cOam.GOad) and holding the widgets placed on it. Build B holds the same class as mRL.NRt.
    /// The diagram keeps no data of its own in the stored object: its widgets and annotations are
    /// stored objects of their own.
    /// </summary>
    public partial class xID2 : wORE.RORG, global::Quaratia.DocumentModel.Objects.IDiagramObjectContainer, HAA8.XAA4
    {
        private EventHandler propagateHandlers;
        private readonly vyxV.tyxc diagramObjects = new vyxV.tyxc();
        private global::Quaratia.Geometry.Vector2D offset;
        private readonly List<mIKp.QIK2> annotations = new List<mIKp.QIK2>();
        private double scale = 1.0;
        private global::Quaratia.DocumentModel.Objects.Layer activeLayer;
        private bool shownInEditor;

        /// <summary>A new diagram of package with a fresh id.</summary>
        public xID2(cOam.GOad package) : this(package, Guid.NewGuid())
        {
        }

        public xID2(cOam.GOad package, Guid id) : base(package, id)
        {
            dLvA.DLvO.MTTr();
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(17312);
            }
        }

        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }

        /// <summary>The owning page; a diagram of any other package gives null here.</summary>
        public oyUQ.gyUo PageFragment
        {
            get
            {
                return this.FORD() as oyUQ.gyUo;
            }
        }

        /// <summary>A diagram has no name of its own: it shows its package's name.</summary>
        public virtual string Name
        {
            get
            {
                return this.FORD().Name;
            }
        }

        /// <summary>The widgets placed directly on the diagram, in drawing order.</summary>
        public vyxV.tyxc DiagramObjects
        {
            get
            {
                return this.diagramObjects;
            }
        }

        /// <summary>The widgets on the diagram that are placed in the current view.</summary>
        public IEnumerable<eI6b.FI6j> DIRw()
        {
            return eIpl.DiagramObjectExtensions.Placed(this.DiagramObjects);
        }

        /// <summary>
        /// The top-level widgets as the widget tree lists them: a widget in a layer shows as its
        /// topmost layer.
        /// </summary>
        public IEnumerable<eI6b.FI6j> OICb()
        {
            return eIpl.DiagramObjectExtensions.NotInLayers(this.DiagramObjects);
        }

        /// <summary>The combined sizing rect of the placed widgets.</summary>
        public global::Geometry.Rect Bounds
        {
            get
            {
                return eIpl.DiagramObjectExtensions.OutlineBounds(this.DIRw());
            }
        }

        /// <summary>
        /// The visual bounds of the placed widgets, shadows, borders and fixed widgets included;
        /// footnote markers only when asked.
        /// </summary>
        public global::Geometry.Rect IICi(bool footnotes)
        {
            return eIpl.DiagramObjectExtensions.VisualBounds(this.DIRw(), true, true, footnotes, false, true);
        }

        /// <summary>The content bounds of the placed widgets, without decorations.</summary>
        public global::Geometry.Rect rICB(bool @fixed)
        {
            return eIpl.DiagramObjectExtensions.ContentBounds(this.DIRw(), @fixed);
        }

        /// <summary>This diagram when the widget lies on it, else null (CommonDiagram's reduction step).</summary>
        public xID2 DIDz(eI6b.FI6j widget)
        {
            return widget.OI4z() == this ? this : null;
        }

        /// <summary>True when any widget on the diagram holds a style of its own for the view.</summary>
        public bool YICT(COnD.eOn7 view)
        {
            return eVaz.mVap.AV7e<eI6b.FI6j>(this.DiagramObjects, widget => widget.tLRR(view));
        }

        /// <summary>Updates every widget on the diagram with the same update info.</summary>
        public void Update(cOf5.oOfP info)
        {
            using (info.hOfJ(this))
            {
                foreach (eI6b.FI6j widget in this.DiagramObjects)
                {
                    widget.Update(info);
                }
            }
        }

        /// <summary>
        /// The widgets of type T on the diagram and, as asked, inside dynamic panels, masters and
        /// repeaters (the flags go to eIpl.DiagramObjectExtensions.Descendants in the order build
        /// B's twin mRL.NRt passes them).
        /// </summary>
        public IEnumerable<T> XICY<T>(bool recursePanels, bool recurseMasters, bool recurseRepeaters) where T : eI6b.FI6j
        {
            return eVaz.mVap.qVk1<T>(eIpl.DiagramObjectExtensions.Descendants(this.DiagramObjects, false, recursePanels, recurseMasters, recurseRepeaters, false, false, null));
        }

        /// <summary>
        /// The diagram that change notices are raised on. A plain diagram is its own base; panel
        /// state and repeater diagrams override this.
        /// </summary>
        public virtual xID2 BaseDiagram
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Where the diagram sits in the view that shows it (a master's diagram sits where its
        /// reference widget is). Widget bounds in view space add this offset.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D LI6A
        {
            get
            {
                return this.offset;
            }
            set
            {
                this.offset = value;
            }
        }

        /// <summary>
        /// Adds a handler for changes of this diagram's content. The notices are raised on
        /// BaseDiagram, so a handler of a panel state diagram hears its base diagram's changes.
        /// </summary>
        public void UIR4(EventHandler handler)
        {
            this.propagateHandlers += handler;
        }

        public void zIR8(EventHandler handler)
        {
            this.propagateHandlers -= handler;
        }

        /// <summary>The annotations (notes) placed on the diagram, in the order they were added.</summary>
        public IEnumerable<mIKp.QIK2> LLCS()
        {
            return this.annotations;
        }

        /// <summary>The annotations owned by the given widget (matched by its id).</summary>
        public List<mIKp.QIK2> oIC5(eI6b.FI6j widget)
        {
            Guid ownerId = widget.bORZ();
            return this.annotations.FindAll(annotation => annotation.OwnerId == ownerId);
        }

        public void MICk(mIKp.QIK2 annotation)
        {
            this.annotations.Add(annotation);
        }

        public void CICD(mIKp.QIK2 annotation)
        {
            this.annotations.Remove(annotation);
        }

        /// <summary>The zoom the diagram is drawn at; nothing in this build changes it from 1.</summary>
        public double gIR3()
        {
            return this.scale;
        }

        /// <summary>The layer new widgets go to, or null.</summary>
        public global::Quaratia.DocumentModel.Objects.Layer TIRu()
        {
            return this.activeLayer;
        }

        /// <summary>A layer that is not on the diagram is ignored; null clears the active layer.</summary>
        public void nIRK(global::Quaratia.DocumentModel.Objects.Layer layer)
        {
            if (layer != null && !eVaz.mVap.AV7e<eI6b.FI6j>(this.DiagramObjects, widget => (object)widget == layer))
            {
                return;
            }
            this.activeLayer = layer;
        }

        /// <summary>Takes the widget off the diagram.</summary>
        public void Remove(eI6b.FI6j widget)
        {
            this.DiagramObjects.Remove(widget);
        }

        /// <summary>The page's box style: background fill and image.</summary>
        public iA1F.HA1L VIRW()
        {
            return this.PageFragment.nyOu();
        }

        /// <summary>The box style of the diagram's owner (page, panel or repeater widget).</summary>
        public iA1F.HA1L TIRU()
        {
            return lyUF.QyUL.jyU9(this).nyOu();
        }

        /// <summary>The box style the background is drawn with: a nested diagram takes its parent diagram's.</summary>
        public iA1F.HA1L TLCn()
        {
            HyA8.lyA4 nested = this as HyA8.lyA4;
            return nested != null ? nested.zyAp().VIRW() : this.VIRW();
        }

        /// <summary>The background fill of the box style.</summary>
        public gAlY.qAlB pLCv()
        {
            return this.VIRW().sAyK().Value;
        }

        /// <summary>The offset of the diagram's content; a plain diagram's content starts at its origin.</summary>
        public virtual global::Quaratia.Geometry.Vector2D CLCo()
        {
            return global::Quaratia.Geometry.Vector2D.Zero;
        }

        /// <summary>True while the editor shows this diagram (the open panel state or repeater diagram).</summary>
        public bool EIRL()
        {
            return this.shownInEditor;
        }

        public void nIRH(bool shown)
        {
            this.shownInEditor = shown;
        }

        /// <summary>Raises the change notice on BaseDiagram's handlers.</summary>
        protected void RaisePropagate(object sender, EventArgs args)
        {
            xID2 baseDiagram = this.BaseDiagram;
            if (baseDiagram == null)
            {
                return;
            }
            EventHandler handlers = baseDiagram.propagateHandlers;
            if (handlers != null)
            {
                handlers(sender, args);
            }
        }
    }
}
