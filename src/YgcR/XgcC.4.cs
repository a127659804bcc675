/*
 * Builds and refreshes property-panel controls for the selected diagram widgets: a list-items link
 * row, a shape-picker button, a reference-page row and a style-editor column. Each builder
 * registers a control in Jg1O (control to the id set of the widgets it edits) and lg1A (control to
 * the property it shows), so click handlers and refresh methods can find the widgets again through
 * SelectionFilter. Shape icons are drawn at 16 and 32 pixels and cached in lg1I and Mg1y, keyed by
 * the shape value. GetHiDpiImage reads the 32-pixel cache by that value's string. The static
 * helpers open pickers or dialogs and send changes through ngVw with a getter and setter for the
 * edited property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.RichTextServices;
using Shape = Quaratia.Platform.Shape;

namespace YgcR
{
    public partial class XgcC : WUWq.GridDefinition, RAki.OAkb, iVn9.sVns
    {
        /// <summary>
        /// Passes the value that XMKD().VMvM() returns to mg1c; egVC below sets the same object's
        /// Info flag instead.
        /// </summary>
        private void tgVD(object sender, EventArgs e)
        {
            mg1c.nO94(Client.qLnu().XMKD().VMvM());
        }

        private void egVC(object sender, EventArgs e)
        {
            Client.qLnu().XMKD().Info.Value = true;
        }

        /// <summary>
        /// Same pattern as tgVD and egVC, but for the object returned by FMlx().
        /// </summary>
        private void bgVR(object sender, EventArgs e)
        {
            Dg1V.nO94(Client.qLnu().FMlx().VMvM());
        }

        private void bgV6(object sender, EventArgs e)
        {
            Client.qLnu().FMlx().Info.Value = true;
        }

        /// <summary>
        /// Lays out a link and an empty label side by side, with a spacing of 11. The row, not the
        /// link, is the key in Jg1O, so the click handler has to reach the row through the link's
        /// parent.
        /// </summary>
        private XOFN.YOFg EgVP(ICollection<string> a, string b)
        {
            hOM0.wOMe row = new hOM0.wOMe(true, 0d, true, null);
            row.Vertical = false;
            row.IOM4(11d);
            oOIL.zOIq link = new oOIL.zOIq(b, ControlSize.Regular, false, true, ControlContext.Panel);
            link.Link = true;
            link.UO9S(true);
            link.Font = gg11;
            row.vOFS(link, true);
            // The lookup key is the row because OnListItemsLinkClick resolves ids with vO9I() on
            // the clicked link, which gives its parent.
            Jg1O[row] = a;
            lg1A[row] = WidgetSpecificProps.ListItems;
            nUd5.yUdP label = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Font = gg11;
            row.vOFS(label, true);
            link.GOLJ(OnListItemsLinkClick);
            return row;
        }

        /// <summary>
        /// Widgets and the scroll position are captured before the modal dialog runs. After it
        /// closes, ncMp gets the earlier widget set and the panel scroll is put back.
        /// </summary>
        private void OnListItemsLinkClick(object sender, EventArgs e)
        {
            var widgets = Widgets;
            var scrollLocation = Host.ScrollLocation;
            new Igua.ngul(eIpl.DiagramObjectExtensions.SelectionFilter<ListObject>(Widgets, Jg1O[((oOIL.zOIq)sender).vO9I()]), DiagramEditor).cNUw();
            DiagramEditor.ncMp(widgets, false, true);
            Host.ScrollLocation = scrollLocation;
        }

        /// <summary>
        /// The label shows the shared option texts only when every selected list has the same
        /// options in the same order. Any difference in count or text blanks it, as does an empty
        /// selection.
        /// </summary>
        private void egV4(nUd5.yUdP a, ICollection<string> b)
        {
            List<ListObject> lists = eIpl.DiagramObjectExtensions.SelectionFilter<ListObject>(Widgets, b).ToList();
            if (!lists.Any())
            {
                a.Text = "";
                return;
            }
            bool isFirst = true;
            List<string> headerRow = null;
            foreach (ListObject list in lists)
            {
                if (isFirst)
                {
                    // The first list's option texts become the reference that each later list is
                    // compared with, position by position.
                    headerRow = list.Options.Select(r => r.HOPn()).ToList();
                    isFirst = false;
                }
                else
                {
                    if (list.Options.Count != headerRow.Count)
                    {
                        a.Text = "";
                        return;
                    }

                    for (int index = 0; index < headerRow.Count; index++)
                    {
                        if (headerRow[index] != list.Options[index].HOPn())
                        {
                            a.Text = "";
                            return;
                        }
                    }
                }
            }

            // Aggregate starts from "" and adds " " before each item, so options "A","B" give " A
            // B", with a leading space.
            a.Text = headerRow.Any() ? headerRow.Aggregate("", (r1, r2) => r1 + " " + r2) : AIVB.sIVi.UIVh("");
        }

        /// <summary>
        /// The button is registered under SelectShape so kgVJ can later find the VectorShapes it
        /// stands for.
        /// </summary>
        private XOFN.YOFg bgV8(ICollection<string> a)
        {
            BVUd button = new BVUd(this, a);
            Jg1O[button] = a;
            lg1A[button] = WidgetSpecificProps.SelectShape;
            return button;
        }

        /// <summary>
        /// Picks the button image from the value sgVM gives for the selected shapes' Height, with 0
        /// as the fallback argument. If the value is 300 and exactly one widget is selected, that
        /// widget's own paths are drawn and nothing is cached.
        /// </summary>
        private void kgVJ(oOIL.zOIq a, ICollection<string> b)
        {
            int shapeType = sgVM<int, VectorShape>(0, eIpl.DiagramObjectExtensions.SelectionFilter<VectorShape>(Widgets, b), r => r.Height);
            bool isCustom = shapeType == 300;
            bool drawWidget = Widgets.Count() == 1 && isCustom;
            // A cache hit skips all drawing. Only a missing entry, or the single-widget case,
            // renders new 16 and 32 pixel images.
            EAkj.xAkT image = lg1I[shapeType];
            if (image == null || drawWidget)
            {
                xAkU.PAk1 painter;
                using (EAkj.xAkT canvas = B12G.C123.D1px().QFND(new global::Geometry.Size2D(16d, 16d), LineHeightOptions.Browser, out painter, false, true))
                {
                    if (!drawWidget)
                    {
                        EgVp(painter, shapeType, new global::Geometry.Rect(0d, 0d, 16d, 16d));
                    }
                    else
                    {
                        // The widget is drawn into a 15-pixel rect rather than the full 16-pixel
                        // canvas. If the first widget is not a VectorShape, `as` yields null and
                        // JgV2 draws nothing.
                        JgV2(painter, Widgets.First() as VectorShape, new global::Geometry.Rect(0d, 0d, 15d, 15d));
                    }
                    // The painter is disposed before the canvas is turned into an image.
                    painter.Dispose();
                    image = VUyP.qUy6.NUy5(canvas);
                    if (!drawWidget)
                    {
                        lg1I[shapeType] = image;
                    }

                    image.Source = this;
                    // The name is the value's string, for example "12", and that is the key under
                    // which the 32-pixel copy is stored and read by GetHiDpiImage.
                    image.Name = shapeType.ToString();
                }

                xAkU.PAk1 hiDpiPainter;
                using (EAkj.xAkT hiDpiCanvas = B12G.C123.D1px().QFND(new global::Geometry.Size2D(32d, 32d), LineHeightOptions.Browser, out hiDpiPainter, false, true))
                {
                    if (!drawWidget)
                    {
                        // The high-DPI icon uses a 32x30 rect on a 32x32 canvas.
                        EgVp(hiDpiPainter, shapeType, new global::Geometry.Rect(0d, 0d, 32d, 30d));
                    }
                    else
                    {
                        JgV2(hiDpiPainter, Widgets.First() as VectorShape, new global::Geometry.Rect(0d, 0d, 32d, 30d));
                    }
                    hiDpiPainter.Dispose();
                    if (!drawWidget)
                    {
                        // Only the shape-type rendering is stored, never the single-widget
                        // drawing.
                        Mg1y[image.Name] = VUyP.qUy6.NUy5(hiDpiCanvas);
                    }
                }
            }

            a.Image = image;
            a.COF6(false, false);
        }

        /// <summary>
        /// Fills every path first and then strokes every path, so no fill covers an outline drawn
        /// earlier. A null shape returns at once.
        /// </summary>
        public static void JgV2(object a, object b, global::Geometry.Rect c)
        {
            if (b == null)
            {
                return;
            }

            oABs.ColorBrush fill = new oABs.ColorBrush(KABK.fABu.jAt1());
            List<AAfl.ShapePath> paths = ((VectorShape)b).UypO(0d).Select(r => new AAfl.ShapePath(r)).ToList();
            foreach (AAfl.ShapePath shapePath in paths)
            {
                ((xAkU.PAk1)a).QFgk(fill, shapePath);
            }

            foreach (AAfl.ShapePath shapePath in paths)
            {
                KABK.fABu color = gUig.yUir.zUBD().BUgJ();
                ((xAkU.PAk1)a).nFgu(color.VABz(1d), shapePath);
            }
        }

        /// <summary>
        /// Lookup by name through this interface indexer throws NotSupportedException; images are
        /// served by GetHiDpiImage instead.
        /// </summary>
        EAkj.xAkT RAki.OAkb.this[string name]
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Returns the 32-pixel image that kgVJ stored under the shape value's string.
        /// </summary>
        public EAkj.xAkT GetHiDpiImage(string name, int scale = 2)
        {
            return Mg1y[name];
        }

        /// <summary>
        /// Text shapes (H1 to H6, Paragraph) are drawn as their display text and return before the
        /// vector icon is built. Other shapes may get their bounds narrowed first.
        /// </summary>
        private void EgVp(xAkU.PAk1 painter, int shapeValue, global::Geometry.Rect bounds)
        {
            Shape shape = (Shape)shapeValue;
            string text = global::Quaratia.Platform.PlatformEnumExtensions.x15w[shape];
            switch (shape)
            {
                case Shape.H1:
                case Shape.H2:
                case Shape.H3:
                case Shape.H4:
                case Shape.H5:
                case Shape.H6:
                case Shape.Paragraph:
                    painter.PFgp(text, gUig.yUir.Current.iUY9(), gUig.yUir.zUBD().PrimaryTextColor.pABp(), bounds);
                    return;
                case Shape.TabLeft:
                case Shape.TabRight:
                case Shape.TabBottomLeft:
                case Shape.TabBottomRight:
                case Shape.ArrowButtonLeft:
                case Shape.ArrowButtonRight:
                case Shape.ArrowLeft:
                case Shape.ArrowRight:
                case Shape.ArrowDouble:
                case Shape.Pie:
                    // Removes 4 from the height and moves the rect down 2, so a 16x16 rect becomes
                    // 16x12 at y 2, leaving equal margins above and below.
                    bounds = bounds - new global::Geometry.Size2D(0d, 4d) + new global::Quaratia.Geometry.Vector2D(0d, 2d);
                    break;
                case Shape.SquareBracket:
                case Shape.CurlyBracket:
                    // Removes 6 from the width and moves the rect right 3, so a 16-wide rect
                    // becomes 10 wide at x 3.
                    bounds = bounds - new global::Geometry.Size2D(6d, 0d) + new global::Quaratia.Geometry.Vector2D(3d, 0d);
                    break;
            }

            CA2X.YA2W icon = CA2X.YA2W.YA2Z(null, shape, bounds, 1d, BoxModel.BorderBox, null, 0d, false);
            icon.KFcY();
            rA2Q.vA2o imageSource = new rA2Q.vA2o(painter);
            KABK.fABu color = gUig.yUir.zUBD().BUgJ();
            icon.xAp0(imageSource, color.VABz(1d), SOWk.CacheableImageSource.Empty, null, false, false);
        }

        /// <summary>
        /// One grid row with two columns and a spacing of 5. The button goes in the first cell and
        /// the label in the second.
        /// </summary>
        private XOFN.YOFg HgVz(ICollection<string> a, string b)
        {
            WUWq.GridDefinition row = new WUWq.GridDefinition();
            row.bUWD(new iU02.GridSize[1]
            {
                iU02.GridSize.VUWy,
            });
            row.iUWR(new iU02.GridSize[2]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI,
            });
            row.pUWp(5d);
            nUd5.yUdP label = new nUd5.yUdP("", gg11, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            oOIL.zOIq button = new oOIL.zOIq(b, ControlSize.Regular, true, true, ControlContext.Panel);
            // Only the label is registered. The button handler finds it as child 1 of the button's
            // parent, so the order passed to WOFX must stay button, then label.
            Jg1O[label] = a;
            lg1A[label] = WidgetSpecificProps.ShapeReferencePage;
            button.GOLJ(OnReferencePageClick);
            row.WOFX(new XOFN.YOFg[] { button, label });
            return row;
        }

        /// <summary>
        /// The ids come from the label's registration, and the panel scroll position is kept across
        /// the picker dialog.
        /// </summary>
        private void OnReferencePageClick(object sender, EventArgs e)
        {
            XOFN.YOFg label = ((oOIL.zOIq)sender).vO9I().mOFa(1);
            IEnumerable<VectorShape> widgets = eIpl.DiagramObjectExtensions.SelectionFilter<VectorShape>(Widgets, Jg1O[label]);
            var scrollLocation = Host.ScrollLocation;
            RgIr(DiagramEditor, widgets);
            Host.ScrollLocation = scrollLocation;
        }

        /// <summary>
        /// Needs at least one shape, because shapes[0] supplies the document. The picker opens on
        /// the shared ReferencePageId (Guid.Empty as fallback), and the page is applied only when
        /// the dialog returns OK.
        /// </summary>
        public static void RgIr(object a, IEnumerable<VectorShape> b)
        {
            List<VectorShape> shapes = b.ToList();
            Guid current = sgVM<Guid, VectorShape>(Guid.Empty, shapes, r => r.ReferencePageId);
            GNek.TargetPicker dialog = new GNek.TargetPicker((dIDy.DesignDocument)shapes[0].rFrX(), current, false);
            if (dialog.cNUw() == AxDialogResult.OK)
            {
                Guid pageId = dialog.SelectedId;
                ngVw(a, new i1fV.x1fc(shapes, pageId, r => r.ReferencePageId, (r, id) => r.ReferencePageId = id), true);
            }
        }

        /// <summary>
        /// Like RgIr, but the picker gets true as its last argument and the choice is checked
        /// before it is applied.
        /// </summary>
        public static void hgIg(object a, IEnumerable<Screenshot> b)
        {
            List<Screenshot> screenshots = b.ToList();
            Guid current = sgVM<Guid, Screenshot>(Guid.Empty, screenshots, r => r.ReferencePageId);
            dIDy.DesignDocument document = (dIDy.DesignDocument)screenshots[0].rFrX();
            GNek.TargetPicker dialog = new GNek.TargetPicker(document, current, true);
            if (dialog.cNUw() == AxDialogResult.OK)
            {
                Guid pageId = dialog.SelectedId;
                var info = document.gODS(pageId);
                if (info != null)
                {
                    // With a client present, mOKL runs inside the tyhq(true) scope. Any result
                    // that is not a gyUo cancels the whole change.
                    if (((Lc1K.Mc1u)a).Client != null)
                    {
                        using (((Lc1K.Mc1u)a).Client.QLna().tyhq(true))
                        {
                            if ((rOKq.AOKM.mOKL(((Lc1K.Mc1u)a).Client.GLnl(), pageId, Guid.Empty, null) as oyUQ.gyUo) == null)
                            {
                                return;
                            }
                        }
                    }

                    // Looks for a screenshot whose current ReferencePageId is in the chosen page's
                    // RejectedReferences. If one is found, a message listing the names of its Qy8A
                    // pages is shown 10 to the right of its rect's point and nothing is applied.
                    Screenshot badScreenShot = screenshots.FirstOrDefault(r => info.RejectedReferences.Contains(r.ReferencePageId));
                    if (badScreenShot != null)
                    {
                        string title = SIc5.eIcP.eIVg;
                        string message = SIc5.eIcP.AIc4(badScreenShot.Qy8A.Select(id => document.gODS(id)?.Name).ToList(), true);
                        KUeR.rUeC.RUe4(title, message, ((XOFN.YOFg)a).uOFt(badScreenShot.Rect.lFNJ() + new global::Quaratia.Geometry.Vector2D(10d, 0d)), true);
                        return;
                    }
                }

                // Also reached when gODS finds no page info, in which case the checks above are
                // skipped.
                ngVw(a, new t1f1.S1fy(screenshots, pageId, r => r.ReferencePageId, (r, id) => r.ReferencePageId = id), true);
            }
        }

        /// <summary>
        /// Returns without pushing an edit when every screenshot already has SelectedInList equal
        /// to c.
        /// </summary>
        public static void UgIN(object a, IEnumerable<Screenshot> b, bool c)
        {
            if (b.All(r => r.SelectedInList == c))
            {
                return;
            }

            ngVw(a, new F1Q5.s1QR<bool, Screenshot>(b, c, (Screenshot i0) => i0.SelectedInList, (Screenshot i1, bool r) => i1.SelectedInList = r), true);
        }

        /// <summary>
        /// Does nothing unless the editor is an O155.J15P. Otherwise it calls d158(true) and then
        /// gives focus to the control.
        /// </summary>
        public static void DgIc(object a, object b)
        {
            if (!(a is O155.J15P editor))
            {
                return;
            }

            editor.d158(true);
            ((XOFN.YOFg)b).Focus();
        }

        /// <summary>
        /// Stacks a small label, the style editor and a box holding the editor's ygNz() content,
        /// with no spacing between them. The label and the box both get 15 of horizontal margin.
        /// </summary>
        private XOFN.YOFg lgIV(ICollection<string> a)
        {
            hOM0.wOMe column = new hOM0.wOMe(true, 0d, true, null);
            column.IOM4(0d);
            IgNh.InteractiveBrushTextBox styleEditor = new IgNh.InteractiveBrushTextBox();
            styleEditor.Client = Client;
            styleEditor.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));
            // Registered under HasIxStyle so refreshes can find the selected widgets this editor
            // styles.
            Jg1O[styleEditor] = a;
            lg1A[styleEditor] = WidgetSpecificProps.HasIxStyle;
            nUd5.yUdP label = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.BUmq(ControlSize.Micro);
            label.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(86138));
            label.UO9S(true);
            label.VerticalAlignment = AxStringAlignment.Center;
            label.KO99(new BAW8.BoundingBox(15d, 0d, 15d, 5d));
            vUEa.oUEl box = new vUEa.oUEl(LayoutAlignment.Stretch, LayoutAlignment.Near, default(BAW8.BoundingBox));
            box.KO99(new BAW8.BoundingBox(15d, 0d, 15d, 0d));
            box.Content = styleEditor.ygNz();
            column.WOFX(new XOFN.YOFg[] { label, styleEditor, box });
            return column;
        }
    }
}
