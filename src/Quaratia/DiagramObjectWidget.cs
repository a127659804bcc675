/*
 * Draws a small preview of a diagram object inside a widget, using an icon, a shape drawn with the
 * canvas emphasis pen, an image or a text label depending on the object's kind. Setting the
 * DiagramObject property stores the object and passes its ActualTypeName to IFmB. wFms then hands
 * the stored object, the graphics, the target rect and the result of gFmJ() to the static
 * DrawWidget. DrawWidget tests the object against its types in a fixed order and returns after the
 * first match. Any object that matches none of them is drawn as the label text.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using BrbP;
using DrxM;
using FRF;
using hOX;
using irxv;
using lrbk;
using lrVk;
using Nrec;
using t7O;
using ShapeGeometry;
using xrnm;
using XrKJ;

namespace Quaratia
{
    public abstract class DiagramObjectWidget : jVJ.OVo
    {
        /// <summary>
        /// Backing store for DiagramObject, which wFms reads when it paints.
        /// </summary>
        private ereL _diagramObject;

        protected DiagramObjectWidget()
        {
            Lraj.eraw.uYtZJ6();
        }

        /// <summary>
        /// Returns true for every instance, whatever the object's state.
        /// </summary>
        public override bool IFmi()
        {
            return true;
        }

        public virtual ereL DiagramObject
        {
            set
            {
                _diagramObject = value;
                // Setting null stores null but skips IFmB. Any non-null value is cast to sR1, so a
                // value that is not an sR1 throws here after it has already been stored.
                if (DiagramObject != null)
                {
                    IFmB(((sR1)DiagramObject).ActualTypeName);
                }
            }
            get => _diagramObject;
        }

        public override void wFms(FrbA graphics, prxs rect)
        {
            // The gFmJ() result reaches DrawWidget as its label and is used only by the final
            // fallback.
            DrawWidget(DiagramObject, graphics, rect, gFmJ());
        }

        /// <summary>
        /// Expects obj to be a TextRectObject. An image that has a source and is not missing is
        /// drawn; otherwise the image icon is drawn centred at its natural size.
        /// </summary>
        private static void DrawTextRectImage(object graphics, prxs rect, object obj)
        {
            Yl3.ImageAsset image = ((TextRectObject)obj).Image;
            if (image.HasSource() && !image.IsMissing())
            {
                // An image that keeps its aspect ratio gets the whole rect; any other image gets
                // the rect produced by Center.
                prxs imageRect = image.KeepsAspectRatio() ? rect : Center(obj, rect);
                image.Draw((FrbA)graphics, imageRect, 1d, false);
                return;
            }

            Jrb4 imageIcon = c77.image_icon;
            prxs iconRect = hrVA.Center(new prxs(rect.Location, imageIcon.Size), rect);
            TOf.XqMF(graphics, imageIcon, iconRect, ButtonRenderState.Default);
        }

        /// <summary>
        /// Passes the object's Size to anXL with the rect's width given for both bounds, then
        /// centres the result in rect. obj must be an ereL.
        /// </summary>
        private static prxs Center(object obj, prxs rect)
        {
            return hrVA.Center(hrVA.anXL(((ereL)obj).Size, rect.Width, rect.Width), rect);
        }

        /// <summary>
        /// The parameters are typed as object and are cast for each branch. Because every branch
        /// returns, only the first matching type is drawn.
        /// </summary>
        public static void DrawWidget(object obj, object graphics, prxs rect, object label)
        {
            WrKo pen;
            VectorShape vectorShape = obj as VectorShape;
            if (vectorShape != null)
            {
                // A transparent vector shape shows the letter icon whatever its Shape value is.
                if (vectorShape.IsTransparent)
                {
                    Jrb4 letterIcon = c77.letter_icon;
                    prxs letterRect = hrVA.Center(new prxs(rect.Location, letterIcon.Size), rect);
                    TOf.XqMF(graphics, letterIcon, letterRect, ButtonRenderState.Default);
                    return;
                }

                // Computed before the switch; the line and placeholder cases replace it with their
                // own icon-sized rect.
                prxs shapeRect = Center(obj, rect);
                Jrb4 lineIcon;
                switch (vectorShape.Shape)
                {
                    case Shape.HorizontalLine:
                        lineIcon = c77.horizontal_line_icon;
                        // The icon is centred in a box that is 7 narrower than the icon. For
                        // example, a 24x8 icon is drawn into a centred 17x8 rect.
                        shapeRect = hrVA.Center(new prxs(rect.Location, lineIcon.Size - new wrnp(7d, 0d)), rect);
                        TOf.XqMF(graphics, lineIcon, shapeRect, ButtonRenderState.Default);
                        return;
                    case Shape.VerticalLine:
                        lineIcon = c77.vertical_line_icon;
                        // Same as the horizontal line, but the box loses 7 of height instead.
                        shapeRect = hrVA.Center(new prxs(rect.Location, lineIcon.Size - new wrnp(0d, 7d)), rect);
                        TOf.XqMF(graphics, lineIcon, shapeRect, ButtonRenderState.Default);
                        return;
                    case Shape.Placeholder:
                        // Drawn with the graphics' own YFQM rather than TOf.XqMF.
                        Jrb4 placeholderIcon = c77.placeholder_icon;
                        shapeRect = hrVA.Center(new prxs(rect.Location, placeholderIcon.Size), rect);
                        ((FrbA)graphics).YFQM(placeholderIcon, shapeRect);
                        return;
                    case Shape.Vector:
                        fAG.eAq.gj01(graphics, vectorShape, shapeRect);
                        return;
                }

                // Every Shape value not handled above falls through to here. The shape is rendered
                // into shapeRect using the width of the emphasis pen at cnQc(1d), and PFWk runs
                // before zcgJ draws it into a target that wraps the graphics.
                pen = TOf.Uqam().CanvasEmphasisColor;
                yrx9.wrxR shapeRenderer = yrx9.wrxR.Gc2k(null, vectorShape.Shape, shapeRect, pen.cnQc(1d).Width, BoxModel.BorderBox, null, 0d, false);
                shapeRenderer.PFWk();
                erxY.zrxi target = new erxY.zrxi((FrbA)graphics);
                pen = TOf.Uqam().CanvasEmphasisColor;
                shapeRenderer.zcgJ(target, pen.cnQc(1d), Yl3.ImageAsset.Default, null, false);
                return;
            }

            if (obj is ImageBox)
            {
                DrawTextRectImage(graphics, rect, obj);
                return;
            }

            if (obj is ImageMapRegion)
            {
                Jrb4 hotspotIcon = c77.hotspot;
                prxs hotspotRect = hrVA.Center(new prxs(rect.Location, hotspotIcon.Size), rect);
                TOf.XqMF(graphics, hotspotIcon, hotspotRect, ButtonRenderState.Default);
                return;
            }

            if (obj is Checkbox)
            {
                Jrb4 checkIcon = c77.check_icon;
                prxs checkRect = hrVA.Center(new prxs(rect.Location, checkIcon.Size), rect);
                TOf.XqMF(graphics, checkIcon, checkRect, ButtonRenderState.Default);
                return;
            }

            if (obj is RadioButton)
            {
                Jrb4 radioButtonIcon = c77.radio_button_icon;
                prxs radioButtonRect = hrVA.Center(new prxs(rect.Location, radioButtonIcon.Size), rect);
                TOf.XqMF(graphics, radioButtonIcon, radioButtonRect, ButtonRenderState.Default);
                return;
            }

            if (obj is TextBox || obj is TextArea || obj is InlineFrame)
            {
                ereL diagramObject = (ereL)obj;
                // A text control with either of these two identifiers is drawn as text instead of
                // the text area icon. isPrimary chooses which of the two strings is shown.
                if (diagramObject.UniqueIdentifier == J9E.k9T.dgIW || diagramObject.UniqueIdentifier == J9E.k9T.WgIw)
                {
                    bool isPrimary = diagramObject.UniqueIdentifier == J9E.k9T.dgIW;
                    B7o.O78.cq50().AqMk((FrbA)graphics, rect, isPrimary ? fraD.xraI.qESJ(67398) : fraD.xraI.qESJ(67370));
                    return;
                }

                Jrb4 textAreaIcon = c77.text_area_icon;
                prxs textAreaRect = hrVA.Center(new prxs(rect.Location, textAreaIcon.Size), rect);
                TOf.XqMF(graphics, textAreaIcon, textAreaRect, ButtonRenderState.Default);
                return;
            }

            if (obj is UbZ.ubB)
            {
                // Moves the rect down by 3 and reduces its height by 6, so for y=10 and height 20
                // the outline spans y=13 with height 14. It is drawn as a rectangle with 2 corner
                // rounding.
                ShapeGeometry.ShapePath shadow = ShapeGeometry.ShapePath.Rectangle(rect + new srxh(0d, 3d) - new wrnp(0d, 6d), 2d, null, BoxModel.BorderBox, Position.All);
                pen = TOf.Uqam().CanvasEmphasisColor;
                ((FrbA)graphics).yF5q(pen.cnQc(1d), shadow);
                return;
            }

            if (obj is Screenshot)
            {
                // An outer frame on the full rect, plus an inner cut-corner rectangle inset 4
                // horizontally and 3 vertically.
                pen = TOf.Uqam().CanvasEmphasisColor;
                ((FrbA)graphics).rF5z(pen.cnQc(1d), rect);
                // For example, a 32x24 rect at (0,0) gives an inner rect at (4,3) of size 24x18.
                prxs innerRect = rect + new srxh(4d, 3d) - new wrnp(8d, 6d);
                ShapeGeometry.ShapePath border = new ShapeGeometry.ShapePath(1d, BoxModel.BorderBox);
                border.CutCornerRectangle((zrxP.Erx4)innerRect, 2d);
                pen = TOf.Uqam().CanvasEmphasisColor;
                ((FrbA)graphics).yF5q(pen.cnQc(1d), border);
                return;
            }

            if (obj is Table)
            {
                Jrb4 tableIcon = c77.table_icon;
                prxs tableRect = hrVA.Center(new prxs(rect.Location, tableIcon.Size), rect);
                TOf.XqMF(graphics, tableIcon, tableRect, ButtonRenderState.Default);
                return;
            }

            if (obj is Repeater)
            {
                Jrb4 repeaterIcon = c77.repeater_icon;
                prxs repeaterRect = hrVA.Center(new prxs(rect.Location, repeaterIcon.Size), rect);
                TOf.XqMF(graphics, repeaterIcon, repeaterRect, ButtonRenderState.Default);
                return;
            }

            if (obj is MenuObject)
            {
                // An Orientation of 0 selects the horizontal icon; any other value selects the
                // vertical one.
                Jrb4 menuIcon = ((MenuObject)obj).Orientation == 0 ? c77.menu_horizontal_icon : c77.menu_vertical_icon;
                prxs menuRect = hrVA.Center(new prxs(rect.Location, menuIcon.Size), rect);
                TOf.XqMF(graphics, menuIcon, menuRect, ButtonRenderState.Default);
                return;
            }

            if (obj is TreeNodeObject)
            {
                Jrb4 treeNodeIcon = c77.tree_node_object_icon;
                prxs treeNodeRect = hrVA.Center(new prxs(rect.Location, treeNodeIcon.Size), rect);
                TOf.XqMF(graphics, treeNodeIcon, treeNodeRect, ButtonRenderState.Default);
                return;
            }

            if (obj is ListObject)
            {
                Jrb4 dropListIcon = c77.drop_list_icon;
                prxs dropListRect = hrVA.Center(new prxs(rect.Location, dropListIcon.Size), rect);
                TOf.XqMF(graphics, dropListIcon, dropListRect, ButtonRenderState.Default);
                return;
            }

            if (obj is Connector)
            {
                // Uses fixed offsets from the rect's top-left and does not scale to the rect's
                // size. Two 9x4 boxes sit at (0,1) and (7,11). Three segments,
                // (4,5)-(4,8)-(11,8)-(11,11), join the bottom edge of the first box to the top
                // edge of the second.
                prxs connectorRect = rect;
                pen = TOf.Uqam().CanvasEmphasisColor;
                ((FrbA)graphics).rF5z(pen.cnQc(1d), new prxs(connectorRect.Location + new srxh(0d, 1d), new wrnp(9d, 4d)));
                pen = TOf.Uqam().CanvasEmphasisColor;
                ((FrbA)graphics).rF5z(pen.cnQc(1d), new prxs(connectorRect.Location + new srxh(7d, 11d), new wrnp(9d, 4d)));
                pen = TOf.Uqam().CanvasEmphasisColor;
                ((FrbA)graphics).dF52(pen.cnQc(1d), connectorRect.Location + new srxh(4d, 5d), connectorRect.Location + new srxh(4d, 8d));
                pen = TOf.Uqam().CanvasEmphasisColor;
                ((FrbA)graphics).dF52(pen.cnQc(1d), connectorRect.Location + new srxh(4d, 8d), connectorRect.Location + new srxh(11d, 8d));
                pen = TOf.Uqam().CanvasEmphasisColor;
                ((FrbA)graphics).dF52(pen.cnQc(1d), connectorRect.Location + new srxh(11d, 8d), connectorRect.Location + new srxh(11d, 11d));
                return;
            }

            if (obj is Layer)
            {
                // Every layer shows the same fixed string.
                B7o.O78.cq50().AqMk((FrbA)graphics, rect, fraD.xraI.qESJ(64114));
                return;
            }

            ReferenceDiagramObject referenceDiagramObject = obj as ReferenceDiagramObject;
            if (referenceDiagramObject != null)
            {
                // Looks up the referred page by its PackageId through ReferredPage.pFVH(). If the
                // lookup gives null, a fixed string is shown instead of the page name.
                uze.pzr projectPageFromId = (uze.pzr)referenceDiagramObject.ReferredPage.pFVH().UnOh(referenceDiagramObject.ReferredPage.PackageId);
                string pageName = projectPageFromId == null ? fraD.xraI.qESJ(67426) : projectPageFromId.yYtl();
                B7o.O78.cq50().AqMk((FrbA)graphics, rect, pageName);
                return;
            }

            // Fallback for every other object. The label is cast to string, so a non-string label
            // throws, while a null label is passed on as null.
            B7o.O78.cq50().AqMk((FrbA)graphics, rect, (string)label);
        }
    }
}
