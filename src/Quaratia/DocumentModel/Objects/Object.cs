/*
 * Draws a diagram object and works out what surrounds it. Prerender, RenderToImage and Export each
 * set up a drawing surface, wrap it in a p9P.e94 rendering and call the virtual Render, which
 * subclasses extend. GetRenderMargin sizes the extra area a render needs for strokes, arrow heads
 * and shadow. The remaining members walk the parent chain to find the containing design, top-level
 * object, repeater data, layer and referenced object.
 */
using Quaratia.Platform;
using System;
using System.Runtime.CompilerServices;
using Quaratia.Platform.RichTextServices;

namespace FRF
{
    using Quaratia.DocumentModel.Objects;

    public abstract partial class sR1 : MryA.pryg, gR7.TR5, uRC.iRO, Nrec.ereL
    {
        #region render

        /// <summary>
        /// Draws into an offscreen image at four times the bounding rect, times the target/object
        /// size ratio, then places that image at the target rect. For example, a 100x50 object with
        /// a 200x100 target gives a scale of 2, so a 110x60 bounding rect needs an 880x480 image.
        /// </summary>
        protected void Prerender(p9P.e94 rendering)
        {
            DrxM.prxs boundingRect = this.BoundingRect;
            DrxM.prxs target = rendering.UgIt().AFQP(this.Rect, this.OuterShadow);
            irxv.srxh offset = target.Location - this.Location;
            xrnm.wrnp scale = target.Size / this.Size;
            xrnm.wrnp imageSize = boundingRect.Size * 4.0 * scale;
            BrbP.Jrb4 image = B7o.O78.oqyr().dFWL(imageSize, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out lrbk.FrbA graphics, true, true);
            try
            {
                // Fills the whole image with one colour before drawing, so no leftover pixels show
                // through.
                graphics.FFQD(new FrKM.ErKs(XrKJ.WrKo.znLg()), 0.0, 0.0, (double)image.Width, (double)image.Height);
                graphics.NFQp(4.0, 4.0);
                // Moves the bounding rect's corner, less the target offset, to the image origin so
                // the whole bounding area lands inside the image.
                graphics.jFQu(-boundingRect.Location - offset);
                p9P.e94 imageRendering = new p9P.e94(graphics, false, false, null);
                this.Render(imageRendering);
                // The graphics are disposed before the image is handed to YFQM, so all drawing is
                // complete. The finally block disposes only the image.
                graphics.Dispose();
                rendering.UgIt().YFQM(U75.t7F.Hq9J(image), new DrxM.prxs(this.Location + offset, target.Size));
            }
            finally
            {
                if (image != null)
                {
                    image.Dispose();
                }
            }
        }

        /// <summary>
        /// Base rendering draws only highlight rectangles, and only when the object sits directly
        /// in a design. Both conditions can hold at once, and then the second colour is painted
        /// over the first.
        /// </summary>
        public virtual void Render(p9P.e94 rendering)
        {
            if (rendering.cgEu() && rendering.CgEO() && this.GetParent() is mRL.NRt)
            {
                this.RenderRectangle(rendering.JgEr(), dgql);
            }
            if (rendering.TgEF() && rendering.CgEO() && this.GetParent() is mRL.NRt)
            {
                this.RenderRectangle(rendering.JgEr(), mgqR);
            }
        }

        /// <summary>
        /// Hidden objects are drawn as a plain rectangle only when the rendering asks for masking;
        /// otherwise nothing is drawn.
        /// </summary>
        public virtual void RenderInvisible(p9P.e94 rendering)
        {
            if (rendering.MaskHiddenObjects)
            {
                this.RenderRectangle(rendering.JgEr(), ggqe);
            }
        }

        protected void RenderRectangle(lrbk.FrbA graphics, FrKM.ErKs color)
        {
            this.RenderRectangle(graphics, color, this.Rect);
        }

        /// <summary>
        /// The rect argument supplies only position and size. Rotation and box model always come
        /// from this object.
        /// </summary>
        public void RenderRectangle(lrbk.FrbA graphics, FrKM.ErKs color, DrxM.prxs rect)
        {
            graphics.kFQ9(color, ShapeGeometry.ShapePath.Rectangle(new qrxm.Irxp(rect, this.Rotation), new NrVy.prKz?(NrVy.prKz.Enpm()), this.BoxModel, 0.0));
        }

        /// <summary>
        /// The returned image belongs to the caller, who must dispose it.
        /// </summary>
        public BrbP.Jrb4 RenderToImage(DrxM.prxs rect, KrrO.Orr7 context, DrxM.prxs crop = default, double angle = double.NaN, xrnm.wrnp size = default, bool adorn = false)
        {
            // The image takes rect's size when size.vcIx() holds; the same check keeps scaling
            // off.
            xrnm.wrnp imageSize = size.vcIx() ? rect.Size : size;
            BrbP.Jrb4 image = B7o.O78.oqyr().dFWL(imageSize, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out lrbk.FrbA graphics, true, true);
            graphics.bF5x(true);
            graphics.FFQD(new FrKM.ErKs(XrKJ.WrKo.znLg()), 0.0, 0.0, (double)image.Width, (double)image.Height);
            if (!size.vcIx() && size != rect.Size)
            {
                // For example, a 200x100 rect drawn into a requested 100x50 image scales by 0.5 on
                // each axis.
                double scaleX = size.Width / rect.Width;
                double scaleY = size.Height / rect.Height;
                graphics.NFQp(scaleX, scaleY);
            }
            bool cropped = !crop.IsEmpty(false);
            if (cropped)
            {
                // The crop is expressed relative to rect's corner, because the clip is set before
                // the translation below.
                graphics.WFQC((zrxP.Erx4)(crop - rect.Location), (zrxP.Erx4)new DrxM.prxs(irxv.srxh.BcjK, imageSize));
            }
            if (global::MathUtilities.MathExtensions.IsNaN(angle))
            {
                graphics.jFQu(-rect.Location);
            }
            else
            {
                // Rotates about the rect's centre. The last translation moves the centre to the
                // origin, the rotation leaves it there, and the first one shifts it by half the
                // rect size, so the centre stays put.
                graphics.jFQu(rect.Center - rect.Location);
                graphics.vFQc(-angle);
                graphics.jFQu(-rect.Center);
            }
            p9P.e94 rendering = new p9P.e94(qrnZ.BrnB.YcIM(graphics, context, true), false, false, null);
            rendering.WgEJ(adorn);
            this.Render(rendering);
            // Only cropped renders on PC call qFQn, before the graphics are disposed.
            if (cropped && B7o.O78.Information.MFAA() == Quaratia.Platform.OS.PC)
            {
                graphics.qFQn();
            }
            graphics.Dispose();
            return image;
        }

        #endregion

        /// <summary>
        /// Starts from Pc7C and grows only when the stroke can spill outside the rect. That happens
        /// when the box model fails Cql5, arrow heads exceed the rect, or the border is wider or
        /// taller than the object.
        /// </summary>
        public DrxM.prxs GetRenderMargin(KrrO.Orr7 context, bool includeShadow = true, bool ignoreArrowHeads = false)
        {
            DrxM.prxs margin = DrxM.prxs.Pc7C;
            Quaratia.DocumentModel.Objects.VectorShape vectorShape = this as Quaratia.DocumentModel.Objects.VectorShape;
            bool exceedsRectangle = vectorShape != null && vectorShape.ExceedsRectangle() && !ignoreArrowHeads;
            double borderWidth = this.BorderWidth;
            xrnm.wrnp size = this.Size;
            // The non-short-circuit | gives the same result as || here, because both operands are
            // plain bools.
            if (!l50.i5Q.Cql5(this.BoxModel) | exceedsRectangle || borderWidth > size.Height || borderWidth > size.Width)
            {
                // An Outside border counts double. A width of 3 becomes 6, and the margin comes
                // from Floor(6) centred, plus qcIZ.
                double strokeWidth = (this.BoxModel == Quaratia.Platform.BoxModel.Outside) ? borderWidth * 2.0 : borderWidth;
                if (strokeWidth > 1.0)
                {
                    margin = irxv.srxh.BcjK.Qcj2(global::MathUtilities.MathExtensions.Floor(strokeWidth), Quaratia.Platform.Position.Center) + xrnm.wrnp.qcIZ;
                }
                else if (strokeWidth == 1.0 || !(this is Quaratia.DocumentModel.Objects.ImageBox))
                {
                    margin = DrxM.prxs.rc78;
                }
                if (exceedsRectangle)
                {
                    margin = lrVk.hrVA.YnXc(margin, vectorShape.ArrowHeadRect(borderWidth), true);
                }
            }
            if (includeShadow && this.OuterShadow.On)
            {
                DrxM.prxs rect = this.Rect;
                // Adds how far the shadowed rect extends past the plain rect.
                margin = margin + (this.Ogj9(rect, this.OuterShadow, 0.0) - rect);
            }
            return margin;
        }

        /// <summary>
        /// Picks how the vector writer maps the drawing to a view box. Orthogonal connectors, and
        /// vector shapes when letterBox is set, use LetterBox. Other vector shapes and image boxes
        /// use Stretchy, anchored at position.Location. Everything else uses Normal.
        /// </summary>
        public Yl3.ImageAsset Export(zrxP.Erx4 position, NtI.rt9 exportContext, bool letterBox = false)
        {
            KrrO.Orr7 context = exportContext.CgMy();
            MrnF.Trn1 writer = new MrnF.Trn1(Quaratia.Platform.RichTextServices.LineHeightOptions.Browser);
            Quaratia.DocumentModel.Objects.Connector connector = this as Quaratia.DocumentModel.Objects.Connector;
            if ((connector != null && connector.IsOrthogonal) || (this is Quaratia.DocumentModel.Objects.VectorShape & letterBox))
            {
                writer.Fclg = ViewBoxMode.LetterBox;
            }
            else if (this is Quaratia.DocumentModel.Objects.VectorShape || this is Quaratia.DocumentModel.Objects.ImageBox)
            {
                writer.Fclg = ViewBoxMode.Stretchy;
                writer.ocu2(position.Location);
            }
            else
            {
                writer.Fclg = ViewBoxMode.Normal;
            }
            irxv.srxh location = this.Location;
            writer.bF5x(true);
            p9P.e94 rendering = new p9P.e94(qrnZ.BrnB.YcIM(writer, context, true), false, false, null);
            rendering.WgEJ(false);
            rendering.ygEX = exportContext.Rgw8();
            Quaratia.DocumentModel.Objects.Screenshot screenshot = this as Quaratia.DocumentModel.Objects.Screenshot;
            if (screenshot != null)
            {
                rendering.ogec = new c9M.A9s(exportContext.ggMM(), exportContext.sgwN());
                // The screenshot's package id is looked up in the export map, and only a string
                // value sets the joined path.
                string text = exportContext.fgwX()[screenshot.ReferredPackageId] as string;
                if (text != null)
                {
                    rendering.ogec.kgeS = Gfg.FileHelper.JoinPath(new string[]
                    {
                        fraD.xraI.qESJ(293100),
                        text
                    });
                }
            }
            this.Render(rendering);
            // Location was captured before rendering, so in Stretchy mode the output position is
            // shifted back by that value.
            writer.hcue((writer.Fclg != ViewBoxMode.Stretchy) ? position : position.Translate(-location));
            return writer.bcu7();
        }

        /// <summary>
        /// A style overrides border width, fill and pattern, but the box model always comes from
        /// this object.
        /// </summary>
        protected Rendering.Stroke CreateStroke(zrxP.Erx4 position, Quaratia.Model.Style.ObjectStyle style = null)
        {
            Rendering.Stroke result;
            if (style != null)
            {
                result = sR1.CreateStroke(position, style.BorderWidth, this.BoxModel, style.BorderFill, style.LinePattern);
            }
            else
            {
                result = sR1.CreateStroke(position, this.BorderWidth, this.BoxModel, this.BorderFill, this.LinePattern);
            }
            return result;
        }

        protected static Rendering.Stroke CreateStroke(object position, double width, Quaratia.Platform.BoxModel boxModel, object fill, Quaratia.Platform.LineStyle lineStyle)
        {
            // A None line style still returns a stroke of the given width, only transparent, so
            // callers always get a stroke.
            if (lineStyle == Quaratia.Platform.LineStyle.None)
            {
                return new Rendering.Stroke(hOX.TOf.Uqam().TRANSPARENT_COLOR, width);
            }
            // position must be a zrxP.Erx4 and fill a GrVi.drVX, or the casts throw
            // InvalidCastException.
            DrxM.prxs rect = new DrxM.prxs(((zrxP.Erx4)position).Location, ((zrxP.Erx4)position).Size);
            if (l50.i5Q.zqlS(boxModel))
            {
                // For box models that pass zqlS, the fill geometry grows by the stroke width on
                // every side.
                rect = rect + new DrxM.prxs(-width, -width, 2.0 * width, 2.0 * width);
            }
            Rendering.Stroke stroke = new Rendering.Stroke(((GrVi.drVX)fill).CFQa(new qrxm.Irxp(rect, ((zrxP.Erx4)position).Rotation), true), width);
            l50.i5Q.NqRS(stroke, lineStyle);
            return stroke;
        }

        [SpecialName]
        public xrnm.wrnp GetMinSize()
        {
            return new xrnm.wrnp(this.MinWidth, this.MinHeight);
        }

        #region dimensions

        /// <summary>
        /// The default minimum of 1 in each dimension applies unless a subclass overrides it.
        /// GetMinSize combines both values.
        /// </summary>
        public virtual double MinWidth
        {
            get { return 1; }
        }


        public virtual double MinHeight
        {
            get { return 1; }
        }

        #endregion

        /// <summary>
        /// Returns the data of the repeater owning this object's repeater item, or null if either
        /// is missing. The setter ignores the value.
        /// </summary>
        public virtual OR9.TRR Data
        {
            get
            {
                XIe.CIr repeaterItem = this.GetRepeaterItem();
                if (repeaterItem == null)
                {
                    return null;
                }
                Quaratia.DocumentModel.Objects.Repeater repeater = repeaterItem.Repeater;
                if (repeater == null)
                {
                    return null;
                }
                return repeater.Data;
            }
            set
            {
            }
        }

        [SpecialName]
        public XIe.CIr GetRepeaterItem()
        {
            return t9w.e9W.ag3W(this.GetContainingDesign());
        }

        [SpecialName]
        public mRL.NRt GetContainingDesign()
        {
            // Walks up the containers until it reaches a design. Any container that is not a
            // design must be an sR1, or the cast on the recursive call throws. Returns null for
            // a detached object.
            Quaratia.DocumentModel.Objects.IDiagramObjectContainer container = this.GetParent();
            if (container == null)
            {
                return null;
            }
            mRL.NRt design = container as mRL.NRt;
            if (design != null)
            {
                return design;
            }
            return ((sR1)container).GetContainingDesign();
        }

        /// <summary>
        /// Resizing is reported on the top-level object, not on this one. Nothing happens when
        /// there is no top-level object.
        /// </summary>
        protected void NotifyResized()
        {
            sR1 rootObject = this.GetTopLevelObject();
            if (rootObject != null)
            {
                rootObject.Pgjs(true, true);
                rootObject.OnResized(EventArgs.Empty);
            }
        }

        protected void RefreshRoot()
        {
            sR1 rootObject = this.GetTopLevelObject();
            if (rootObject != null)
            {
                rootObject.RgjJ();
            }
        }

        /// <summary>
        /// When the containing design passes j2zZ, this object is the top level. When the design is
        /// an E9l.U9j, the search moves to that design's EFsg owner and repeats. Anything else, or
        /// a missing design or owner, yields null.
        /// </summary>
        public sR1 GetTopLevelObject()
        {
            mRL.NRt design = this.GetContainingDesign();
            if (design != null && design.j2zZ())
            {
                return this;
            }
            E9l.U9j layerDesign = design as E9l.U9j;
            if (layerDesign == null)
            {
                return null;
            }
            sR1 parent = layerDesign.EFsg();
            if (parent == null)
            {
                return null;
            }
            return parent.GetTopLevelObject();
        }

        [SpecialName]
        Mret.DreD Nrec.ereL.JFiM()
        {
            return this.GetContainingDesign();
        }

        [SpecialName]
        public Quaratia.DocumentModel.Objects.Layer GetLayer()
        {
            // Reads the layer from CgOT(), which may be a different object from the one whose GgqS
            // SetLayer writes.
            return this.CgOT().GgqS;
        }

        [SpecialName]
        internal void SetLayer(Quaratia.DocumentModel.Objects.Layer layer)
        {
            // Acts only when the layer changes. Moving to no layer also clears the adorner
            // settings, and bgc1 runs unless XngK holds.
            if (this.GgqS != layer)
            {
                this.GgqS = layer;
                if (layer == null)
                {
                    this.ClearAdorner();
                }
                if (!this.XngK())
                {
                    this.ggqo.bgc1(true);
                }
            }
        }

        /// <summary>
        /// Resets two position settings to None and two flags to false on the style chain.
        /// </summary>
        private void ClearAdorner()
        {
            this.GetStyleChain().Rniw(Quaratia.Platform.Position.None);
            this.GetStyleChain().EniH(Quaratia.Platform.Position.None);
            this.GetStyleChain().DniB(false);
            this.GetStyleChain().rnip(false);
        }

        [SpecialName]
        public Quaratia.DocumentModel.Objects.Layer GetReferencedLayer()
        {
            // Each lookup walks the parent chain twice through GetContainingDesign. The result is
            // null when detached or when the object found is not a Layer.
            if (this.GetContainingDesign() == null)
            {
                return null;
            }
            return this.jgjb(this.GetContainingDesign().Vgrq(), false) as Quaratia.DocumentModel.Objects.Layer;
        }

        [SpecialName]
        public sR1 GetReferencedObject()
        {
            if (this.GetContainingDesign() == null)
            {
                // A detached object refers to itself. Otherwise the result is whatever jgjb finds
                // in the design's Vgrq.
                return this;
            }
            return this.jgjb(this.GetContainingDesign().Vgrq(), false);
        }
    }
}
