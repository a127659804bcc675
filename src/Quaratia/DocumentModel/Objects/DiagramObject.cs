using System;
using System.Collections.Generic;
using Quaratia.Model;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using Quaratia.Platform.XamlHelper;
using Quaratia.Rendering;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;

namespace Quaratia.DocumentModel.Objects
{
    public abstract partial class DiagramObject : YJv.oJ2, IControlSize, IControlRect, IDiagramNode
    {
        protected DiagramObject(gzw.qzn document, Guid id) : base(document, id)
        {
        }

        #region Properties

        /// <summary>
        /// Gets the size with both the minimum width and height.
        /// </summary>
        public Size Size2
        {
            get
            {
                return new Size(this.MinWidth, this.MinHeight);
            }
        }

        ///<inheritdoc/>
        public override double MinWidth
        {
            get
            {
                return 1;
            }
        }

        ///<inheritdoc/>
        public override double MinHeight
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Gets the data of the repeater this object belongs to, if any.
        /// </summary>
        public new virtual Model.Repeater Data
        {
            get
            {
                var ge = LocalRepeaterGroup;
                if(ge == null)
                {
                    return null;
                }
                var repeater = ge.Repeater;
                if (repeater == null)
                {
                    return null;
                }
                return repeater.Data;
            }
            // Setting has no effect; the data always comes from the owning diagram's repeater.
            set
            {

            }
        }

        /// <summary>
        /// Gets the repeater group of the owning diagram.
        /// </summary>
        public RepeaterGroup LocalRepeaterGroup
        {
            get
            {
                return RepeaterGroups.Find(OwningDiagram);
            }
        }

        /// <summary>
        /// Gets the diagram that holds this object, directly or through its parents.
        /// </summary>
        public Diagram OwningDiagram
        {
            get
            {
                IDiagramObjectContainer parent = GetParent();
                if (parent == null)
                {
                    return null;
                }
                var diagram = parent as Diagram;
                if (diagram != null)
                {
                    return diagram;
                }
                // Any parent that is not a diagram is cast to DiagramObject and the search walks
                // up; a container of another type would throw here.
                return ((DiagramObject)parent).OwningDiagram;
            }
        }

        IDiagram IDiagramNode.Diagram
        {
            get
            {
                return OwningDiagram;
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Is the diagram object placed directly in a diagram rather than in another object
        /// </summary>
        public bool IsDirectDiagramChild
        {
            get
            {
                // A null parent also counts as a direct diagram child here.
                return !(GetParent() is DiagramObject);
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// Renders the object into a new bitmap.
        /// </summary>
        public RenderedBitmap RenderToBitmap(Rect bounds, DeviceContext context, Rect clip = default, double rotation = double.NaN, Size targetSize = default, bool highQuality = false)
        {
            // A zero target size means the bitmap matches the bounds size one to one.
            Size size = targetSize.IsZero() ? bounds.Size : targetSize;
            DrawingSession session;
            RenderedBitmap bitmap = PlatformServices.GetGraphics().CreateBitmap(size, LineHeightOptions.Browser, out session, true, true);
            session.SetAntialiasing(true);
            // The bitmap is cleared to transparent so areas the object does not paint stay
            // see-through.
            session.FillRectangle(new SolidBrush(ColorHelper.Transparent()), 0d, 0d, bitmap.Width, bitmap.Height);
            if (!targetSize.IsZero() && targetSize != bounds.Size)
            {
                // Scaling is applied first so that the later translate and rotate work in source
                // units. A 100x50 bounds drawn to a 200x100 target scales by 2 on each axis.
                session.Scale(targetSize.Width / bounds.Width, targetSize.Height / bounds.Height);
            }

            bool clipped = !clip.IsEmpty(false);
            if (clipped)
            {
                // The clip is shifted by the bounds location because the session still has no
                // translation at this point; pushing it after the translate would move it twice.
                session.PushClip((OrientedRect)(clip - bounds.Location), (OrientedRect)new Rect(Point.Zero, size));
            }

            if (MathHelper.IsNaN(rotation))
            {
                session.Translate(-bounds.Location);
            }
            else
            {
                // Rotation happens around the bounds center: move the center to the bitmap
                // origin's offset, rotate, then move back. For bounds at (10,20) sized 40x30 the
                // center is (30,35), so the first translate is (20,15).
                session.Translate(bounds.Center - bounds.Location);
                session.Rotate(-rotation);
                session.Translate(-bounds.Center);
            }

            var request = new RenderRequest(RenderTargetFactory.Wrap(session, context, true), false, false, null);
            request.SetHighQuality(highQuality);
            RenderTo(request);

            // The clip is popped only on PC, so on other platforms the pushed clip is left for the
            // session's disposal to release.
            if (clipped && PlatformServices.Information.GetOS() == Quaratia.Platform.OS.PC)
            {
                session.PopClip();
            }
            session.Dispose();
            return bitmap;
        }

        /// <summary>
        /// Computes the margin needed around the object for its border, line ends and outer shadow.
        /// </summary>
        public Rect GetRenderMargin(DeviceContext context, bool includeShadow = true, bool ignoreLineEnds = false)
        {
            Rect margin = Rect.Zero;
            var vectorShape = this as VectorShape;
            bool hasLineEnds = vectorShape != null && vectorShape.HasLineEnds() && !ignoreLineEnds;
            double borderWidth = BorderWidth;
            Size size = Size;

            // Extra margin is needed when the border is not inside the shape, when line ends stick
            // out, or when the border is wider than the shape so that an inside border overflows
            // anyway.
            if (!BorderHelper.IsInside(BoxModel) || hasLineEnds || borderWidth > size.Height || borderWidth > size.Width)
            {
                // An outside border adds its full width on every side, so the thickness counted is
                // twice the border width.
                double thickness = BoxModel == Quaratia.Platform.BoxModel.Outside ? borderWidth * 2d : borderWidth;
                if (thickness > 1d)
                {
                    // Thick borders get a margin half the snapped thickness on each side plus one
                    // unit. A thickness of 4 gives a rect centered on the origin sized 4x4, then
                    // grown by one unit.
                    margin = Point.Zero.Expand(MathHelper.Snap(thickness), Quaratia.Platform.Position.Center) + Size.Unit;
                }
                else if (thickness == 1d || !(this is ImageBox))
                {
                    margin = Rect.HalfPixel;
                }

                if (hasLineEnds)
                {
                    // Line end bounds are unioned in because arrowheads can reach further than the
                    // stroke itself.
                    margin = RectHelper.Union(margin, vectorShape.GetLineEndBounds(borderWidth), true);
                }
            }

            if (includeShadow && OuterShadow.On)
            {
                Rect rect = Rect;
                // The shadow margin is the difference between the shadow-inflated rect and the
                // plain rect, added on top of the border margin.
                margin = margin + (InflateForShadow(rect, OuterShadow, 0d) - rect);
            }
            return margin;
        }

        /// <summary>
        /// Renders the object into a vector drawing for export.
        /// </summary>
        public VectorDrawing ExportDrawing(OrientedRect bounds, ExportContext context, bool letterBoxVectors = false)
        {
            DeviceContext deviceContext = context.GetDeviceContext();
            var canvas = new VectorCanvas(LineHeightOptions.Browser);
            var connector = this as Connector;

            // Orthogonal connectors, and vector shapes when letterboxing is asked for, keep their
            // aspect ratio in the export.
            if ((connector != null && connector.IsOrthogonal) || (this is VectorShape && letterBoxVectors))
            {
                canvas.Mode = ViewBoxMode.LetterBox;
            }
            else if (this is VectorShape || this is ImageBox)
            {
                canvas.Mode = ViewBoxMode.Stretchy;
                // Stretchy drawings are placed relative to the bounds location, which is why the
                // final bounds are offset by the object location for this mode only.
                canvas.SetOrigin(bounds.Location);
            }
            else
            {
                canvas.Mode = ViewBoxMode.Normal;
            }

            Point location = Location;
            canvas.SetAntialiasing(true);

            var request = new RenderRequest(RenderTargetFactory.Wrap(canvas, deviceContext, true), false, false, null);
            request.SetHighQuality(false);
            request.Options = context.GetRenderOptions();

            var screenshot = this as Screenshot;
            if (screenshot != null)
            {
                request.Link = new LinkInfo(context.GetLinkSource(), context.GetLinkBase());
                // The package URL is looked up by the screenshot's package id; a link URL is built
                // only when that lookup yields a string.
                var packageUrl = context.GetPackageUrls()[screenshot.ReferredPackageId] as string;
                if (packageUrl != null)
                {
                    request.Link.Url = TextHelper.Join(new string[] { StringTable.Get(301182), packageUrl });
                }
            }
            RenderTo(request);

            // Bounds are set after rendering so the canvas holds everything drawn before it is cut
            // to the view box.
            canvas.SetBounds(canvas.Mode != ViewBoxMode.Stretchy ? bounds : bounds.Offset(-location));
            return canvas.ToDrawing();
        }

        /// <summary>
        /// Creates the border stroke from the specified format, or from the object's own format.
        /// </summary>
        protected Stroke CreateBorderStroke(OrientedRect bounds, ShapeFormat format = null)
        {
            if (format != null)
            {
                return CreateStroke(bounds, format.BorderWidth, BoxModel, format.BorderFill, format.LinePattern);
            }
            return CreateStroke(bounds, BorderWidth, BoxModel, BorderFill, LinePattern);
        }

        /// <summary>
        /// Creates a stroke for a border of the specified width and style.
        /// </summary>
        protected static Stroke CreateStroke(object bounds, double width, Quaratia.Platform.BoxModel boxModel, object fill, Quaratia.Platform.LineStyle lineStyle)
        {
            // A border with no line style still gets a stroke of the same width, drawn in the
            // transparent color, so layout that depends on stroke width stays the same.
            if (lineStyle == Quaratia.Platform.LineStyle.None)
            {
                return new Stroke(ThemeColors.Current().TRANSPARENT_COLOR, width);
            }

            var orientedBounds = (OrientedRect)bounds;
            Rect rect = new Rect(orientedBounds.Location, orientedBounds.Size);
            if (BorderHelper.IsOutside(boxModel))
            {
                // For an outside border the brush area grows by the width on every side, so
                // gradients span the whole painted border. A 100x50 rect with width 2 becomes
                // 104x54 starting at (-2,-2) from its location.
                rect = rect + new Rect(-width, -width, 2d * width, 2d * width);
            }

            var stroke = new Stroke(((Fill)fill).CreateBrush(new BrushBounds(rect, orientedBounds.Rotation), true), width);
            BorderHelper.ApplyLineStyle(stroke, lineStyle);
            return stroke;
        }

        /// <summary>
        /// Invalidates the top level object that holds this object.
        /// </summary>
        protected void InvalidateTopLevelObject()
        {
            DiagramObject topLevel = GetTopLevelObject();
            if (topLevel != null)
            {
                topLevel.Invalidate(true, true);
                topLevel.OnChanged(System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Refreshes the top level object that holds this object.
        /// </summary>
        protected void RefreshTopLevelObject()
        {
            DiagramObject topLevel = GetTopLevelObject();
            if (topLevel != null)
            {
                topLevel.Refresh();
            }
        }

        /// <summary>
        /// Gets the object that is placed in the root diagram, following panel states up to their owners.
        /// </summary>
        public DiagramObject GetTopLevelObject()
        {
            Diagram diagram = OwningDiagram;
            // Only objects in a root diagram are top level; objects in a panel state diagram
            // resolve to their panel's owner, and anything else yields null.
            if (diagram != null && diagram.IsRoot())
            {
                return this;
            }

            var stateDiagram = diagram as PanelStateDiagram;
            if (stateDiagram == null)
            {
                return null;
            }

            DiagramObject owner = stateDiagram.GetOwnerObject();
            if (owner == null)
            {
                return null;
            }
            // Recursion climbs one panel state per step until a root diagram is reached or the
            // chain breaks with null.
            return owner.GetTopLevelObject();
        }

        ///<inheritdoc/>
        public IEnumerable<DynamicPanel> EnumeratePanels()
        {
            var current = this;
            while (current != null)
            {
                var panel = current as DynamicPanel;
                if (panel != null)
                {
                    yield return panel;
                }

                // The walk includes this object itself, so a panel yields itself first, then each
                // enclosing panel outward.
                current = current.GetParent<DiagramObject>();
            }
        }

        ///<inheritdoc/>
        public Layer GetLayer()
        {
            return GetLayerHolder().cIpg;
        }

        /// <summary>
        /// Sets the layer.
        /// </summary>
        internal void SetLayer(Layer layer)
        {
            if (cIpg != layer)
            {
                cIpg = layer;
                // The flush is skipped while loading, where layers are set in bulk and flushing
                // each time is not needed.
                if (!IsLoading())
                {
                    iIpT.Flush(true);
                }
            }
        }

        private void ClearDoubleClickDefaults()
        {
            GetEventsStorage().SetDefaultDoubleClick(Quaratia.Platform.Position.None);
            GetEventsStorage().SetDefaultSingleClick(Quaratia.Platform.Position.None);
            GetEventsStorage().SetDefaultDoubleClickHandled(false);
            GetEventsStorage().SetDefaultSingleClickHandled(false);
        }

        /// <summary>
        /// Whether a default click position is set.
        /// </summary>
        public bool HasDefaultClickPosition
        {
            get
            {
                if (GetEventsStorage().GetDefaultDoubleClick() != Quaratia.Platform.Position.None)
                {
                    return true;
                }
                return GetEventsStorage().GetDefaultSingleClick() != Quaratia.Platform.Position.None;
            }
        }

        /// <summary>
        /// Whether a default click is marked as handled.
        /// </summary>
        public bool HasDefaultClickHandled
        {
            get
            {
                if (GetEventsStorage().IsDefaultDoubleClickHandled())
                {
                    return true;
                }
                return GetEventsStorage().IsDefaultSingleClickHandled();
            }
        }

        /// <summary>
        /// Whether any default click setting is present.
        /// </summary>
        public bool HasDefaultClick
        {
            get
            {
                return HasDefaultClickPosition || HasDefaultClickHandled;
            }
        }

        /// <summary>
        /// Displays commonly used layer map
        /// </summary>
        /// <returns></returns>
        public Layer GetLocalLayer()
        {
            // Without an owning diagram there is no root layer to search from.
            if (OwningDiagram == null)
                return null;
            return GetAncestorInLayer(OwningDiagram.GetRootLayer(), false) as Layer;
        }

        /// <summary>
        /// Gets the ancestor placed in the root layer of the owning diagram.
        /// </summary>
        public DiagramObject RootLayerObject
        {
            get
            {
                // An object with no owning diagram counts as its own root layer object.
                if (OwningDiagram == null)
                {
                    return this;
                }
                return GetAncestorInLayer(OwningDiagram.GetRootLayer(), false);
            }
        }

        /// <summary>
        /// Gets the ancestor placed directly in the specified layer, or the outermost one.
        /// </summary>
        public DiagramObject GetAncestorInLayer(Layer layer, bool resolveLayer = false)
        {
            if (resolveLayer)
            {
                layer = layer == null ? null : layer.ResolveFor(this);
            }

            Layer ownLayer = GetLayer();
            // The climb stops at this object when it has no layer, so the result is the outermost
            // ancestor when the layer is never found.
            if (ownLayer == null || ownLayer == layer)
            {
                return this;
            }
            return ownLayer.GetAncestorInLayer(layer, false);
        }

        /// <summary>
        /// Finds the ancestor placed directly in the specified layer, or null.
        /// </summary>
        public DiagramObject FindAncestorInLayer(Layer layer)
        {
            Layer ownLayer = GetLayer();
            if (ownLayer == layer)
            {
                return this;
            }
            // Unlike GetAncestorInLayer, this returns null when the layer is not on the chain.
            if (ownLayer != null)
            {
                return ownLayer.FindAncestorInLayer(layer);
            }
            return null;
        }

        /// <summary>
        /// Enumerates this object and the objects it contains.
        /// </summary>
        public virtual IEnumerable<DiagramObject> EnumerateObjects(bool recursive = true)
        {
            yield return this;
        }

        ///<inheritdoc/>
        public IDiagramObjectContainer GetParent()
        {
            return SIpN;
        }

        ///<inheritdoc/>
        public void SetParent(IDiagramObjectContainer parent)
        {
            SIpN = parent;
            // Changing the parent drops the cached reference so it is resolved again from the new
            // parent; SetParentSilently keeps it.
            ClearReference();
        }

        /// <summary>
        /// Sets the parent without clearing the reference.
        /// </summary>
        public void SetParentSilently(IDiagramObjectContainer parent)
        {
            SIpN = parent;
        }

        #region IDiagramObjectContainer Members
        /// <summary>
        /// Gets the parent diagram object
        /// </summary>
        public virtual DiagramObject TopParent
        {
            get
            {
                var parent = GetParent();
                if (parent is DiagramObject)
                {
                    return parent as DiagramObject;
                }
                return null;
            }
        }
        #endregion
        #endregion
    }
}
