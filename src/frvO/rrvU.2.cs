/*
 * Builds the sections, rows and popups of a property panel: alignment button groups, four padding
 * boxes, a labelled numeric box, a style combo box, a fill selector with an image-fill popup, and
 * layout shells that other code fills with controls. Most builders create controls, set margins
 * and sizes, add children in a fixed order and wrap the result in an mtr.Jtx section or an
 * hOM0.wOMe panel. Controls that edit a property are keyed to a PName in the ird1, rrdc or CrdO
 * tables, so the control instance itself identifies what it edits. RrnL also stores the image
 * preview source, scale control and popup button in jrdr, drdx and Xrdg, and hooks the Lrtx and
 * Artr handlers to jrdr.
 */
namespace frvO
{
    using System;

    public partial class rrvU : yrEC.nrED
    {
        /// <summary>
        /// Returns a section holding one horizontal row of two button groups, horizontal alignment
        /// first and vertical second, with the row height taken from brtD.
        /// </summary>
        private mtr.Jtx HrnV()
        {
            mtr.Jtx section = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62806)), lLQ0.ELQe.ULf1(62828), false, false, -1, false);
            hOM0.wOMe row = new hOM0.wOMe(true, 0, true);
            row.Vertical = false;
            row.Height = brtD;
            row.IOM4(11);
            row.KO99(new BAW8.BoundingBox(0, 0, 0, 15));
            POUh.SimpleButtonGroup horizontalGroup = new POUh.SimpleButtonGroup(true);
            // Each group is passed to lrtT before it is keyed in ird1, so it is registered before
            // its property is known.
            yrEC.nrED.lrtT(horizontalGroup);
            ird1[horizontalGroup] = Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT;
            POUh.SimpleButtonGroup verticalGroup = new POUh.SimpleButtonGroup(true);
            yrEC.nrED.lrtT(verticalGroup);
            ird1[verticalGroup] = Quaratia.Constants.PName.VERTICAL_ALIGNMENT;
            // The horizontal group gets four buttons and the vertical group three; their order in
            // these arrays is the order in which qOUn receives them.
            horizontalGroup.qOUn(new oOIL.zOIq[] { GrwZ(pU1q.HU1M.left_align, false, false, default, lLQ0.ELQe.ULf1(55768)), GrwZ(pU1q.HU1M.center_align, false, false, default, lLQ0.ELQe.ULf1(55792)), GrwZ(pU1q.HU1M.right_align, false, false, default, lLQ0.ELQe.ULf1(55820)), GrwZ(pU1q.HU1M.align_center_12, false, false, default, lLQ0.ELQe.ULf1(35884)) });
            verticalGroup.qOUn(new oOIL.zOIq[] { GrwZ(pU1q.HU1M.top, false, false, default, lLQ0.ELQe.ULf1(35902)), GrwZ(pU1q.HU1M.middle, false, false, default, lLQ0.ELQe.ULf1(35924)), GrwZ(pU1q.HU1M.bottom, false, false, default, lLQ0.ELQe.ULf1(35952)) });
            row.WOFX(new XOFN.YOFg[] { horizontalGroup, verticalGroup });
            section.atG(row);
            return section;
        }

        /// <summary>
        /// Static builder for a section with four small boxes made by rrti, each with its own
        /// tooltip, placed in one horizontal row inside a container 260 wide. Every argument is
        /// passed on as an untyped object to rrti.
        /// </summary>
        public static mtr.Jtx ernI(object left, object top, object right, object bottom)
        {
            mtr.Jtx section = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62850)), lLQ0.ELQe.ULf1(62724), false, false, -1, false);
            hOM0.wOMe boxes = new hOM0.wOMe(true, 0, true) { Vertical = false };
            boxes.IOM4(22);
            boxes.KO99(new BAW8.BoundingBox(0, 5, 15, 20));
            WUWq.GridDefinition leftBox = yrEC.nrED.rrti(lLQ0.ELQe.ULf1(62666), left, 2, Quaratia.Platform.ControlSize.Micro);
            leftBox.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62102));
            WUWq.GridDefinition rightBox = yrEC.nrED.rrti(lLQ0.ELQe.ULf1(62674), right, 2, Quaratia.Platform.ControlSize.Micro);
            rightBox.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62072));
            WUWq.GridDefinition topBox = yrEC.nrED.rrti(lLQ0.ELQe.ULf1(62682), top, 2, Quaratia.Platform.ControlSize.Micro);
            topBox.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62690));
            WUWq.GridDefinition bottomBox = yrEC.nrED.rrti(lLQ0.ELQe.ULf1(62700), bottom, 2, Quaratia.Platform.ControlSize.Micro);
            bottomBox.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62708));
            // The boxes are created as left, right, top, bottom but added as left, top, right,
            // bottom; the order in this array is the order they are added to the row.
            boxes.WOFX(new XOFN.YOFg[] { leftBox, topBox, rightBox, bottomBox });
            hOM0.wOMe container = new hOM0.wOMe(true, 0, true) { Width = 260 };
            container.vOFS(boxes, true);
            section.Xtt(new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Center) { Content = container });
            return section;
        }

        private mtr.Jtx drny()
        {
            // Makes four boxes with the same arguments (0, 10000, 29, regular size), one per
            // padding side, and passes them in left, top, right, bottom order to match ernI's
            // parameters.
            return ernI(erwu(0, 10000, 29, Quaratia.Constants.PName.PADDING_LEFT, default, Quaratia.Platform.ControlSize.Regular), erwu(0, 10000, 29, Quaratia.Constants.PName.PADDING_TOP, default, Quaratia.Platform.ControlSize.Regular), erwu(0, 10000, 29, Quaratia.Constants.PName.PADDING_RIGHT, default, Quaratia.Platform.ControlSize.Regular), erwu(0, 10000, 29, Quaratia.Constants.PName.PADDING_BOTTOM, default, Quaratia.Platform.ControlSize.Regular));
        }

        /// <summary>
        /// Returns only the label; the numeric box comes back through the out parameter, so the
        /// caller must place both. The box gets the same 0 and 10000 as the padding boxes but 24
        /// instead of 29, and the localized hint text.
        /// </summary>
        private nUd5.yUdP qrn1(string labelKey, string hintKey, Quaratia.Constants.PName property, out mUmu.NumericTextBox box)
        {
            nUd5.yUdP label = new nUd5.yUdP(AIVB.sIVi.UIVh(labelKey), B12G.C123.v128().TUYB(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.KO99(new BAW8.BoundingBox(0, 0, 4, 0));
            box = erwu(0, 10000, 24, property, AIVB.sIVi.UIVh(hintKey), Quaratia.Platform.ControlSize.Regular);
            box.KO99(new BAW8.BoundingBox(0, 0, 8, 0));
            return label;
        }

        /// <summary>
        /// Builds a section without a key (null where the other sections pass a string) holding a
        /// row 230 wide with a style combo box and the control returned by GrtS.
        /// </summary>
        private mtr.Jtx WrnU()
        {
            hOM0.wOMe row = new hOM0.wOMe(false, 0, true) { Width = 230 };
            row.KO99(new BAW8.BoundingBox(15, 0, 0, 16));
            row.IOM4(8);
            Quaratia.Components.ComboBox styleBox = new Quaratia.Components.ComboBox();
            styleBox.AutoSizeDropDownWidth = true;
            // The combo box starts with a single localized item and is keyed to BASE_STYLE in
            // rrdc.
            styleBox.PONF(new string[] { AIVB.sIVi.UIVh(vAUD.LAU7.xAOY) });
            styleBox.BOgM(true);
            styleBox.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62868));
            styleBox.Width = 164;
            rrdc[styleBox] = Quaratia.Constants.PName.BASE_STYLE;
            // Ertu is called with a krdT built from Lrw3, JrwG and OrwE before the row gets its
            // children.
            Ertu(new Yrdj.krdT(Lrw3, JrwG, OrwE, false, Quaratia.Platform.ControlSize.Regular));
            row.WOFX(new XOFN.YOFg[] { styleBox, GrtS() });
            mtr.Jtx section = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62896)), null, false, false, -1, false);
            section.Xtt(new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Center) { Content = row });
            return section;
        }

        public static BAW8.BoundingBox arn4()
        { return new BAW8.BoundingBox(0, 13, 0, 10); }

        /// <summary>
        /// Returns the fixed value 145.
        /// </summary>
        public static double PrnJ()
        { return 145; }

        /// <summary>
        /// Static builder for a section with a one-row grid 230 wide and five column sizes: a fixed
        /// 37 first, PUWI third and VUWy for the rest. Title and key are cast to string and content
        /// and trailing to XOFN.YOFg, so arguments of other types throw InvalidCastException.
        /// </summary>
        public static mtr.Jtx mrnO(object title, object key, object content, object trailing, XOFN.YOFg extra = null, nUd5.yUdP label = null)
        {
            mtr.Jtx section = new mtr.Jtx((string)title, (string)key, false, false, -1, false);
            WUWq.GridDefinition grid = new WUWq.GridDefinition();
            grid.Width = 230;
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            grid.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(37, double.MinValue), iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            grid.KO99(new BAW8.BoundingBox(0, 0, 15, 14));
            grid.PUWJ(11);
            grid.WOFX(new XOFN.YOFg[] { (XOFN.YOFg)content, new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Stretch) { Content = (XOFN.YOFg)trailing } });
            // An empty YOFg is always added after content and trailing, so extra and label, when
            // given, are added after it.
            grid.vOFS(new XOFN.YOFg(), true);
            if (extra != null)
                grid.vOFS(extra, true);
            if (label != null)
            {
                // The label's bounding box is set here, overriding any the caller set on it.
                label.KO99(new BAW8.BoundingBox(0, -1, 9, 8));
                grid.vOFS(label, true);
            }
            section.Xtt(new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Center) { Content = grid });
            return section;
        }

        private XOFN.YOFg arnA()
        {
            // The selector's e5y and X5j results become the content and trailing parts of the
            // section, and the image-fill popup button from RrnL is passed as the extra part, with
            // no label.
            UPw.ColorFillSelector fill = Vrws(pU1q.HU1M.fill_color_12, KABK.fABu.KA3L(), Quaratia.Constants.PName.FILL, Quaratia.Platform.ControlSize.RegularWide, Quaratia.Platform.ControlContext.Panel, "");
            return mrnO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54056)), lLQ0.ELQe.ULf1(36004), fill.e5y(), fill.X5j(), RrnL(), null);
        }

        /// <summary>
        /// Static builder for a vertical panel of a fixed 222 by 182: the image on top and, below
        /// it, a row with the selector and then the thumbnail. Every argument must be an XOFN.YOFg
        /// or the cast throws.
        /// </summary>
        public static hOM0.wOMe crnM(object image, object thumbnail, object selector)
        {
            ((XOFN.YOFg)image).KO99(new BAW8.BoundingBox(16, 13, 16, 0));
            hOM0.wOMe row = new hOM0.wOMe(true, 0, true) { Vertical = false };
            row.KO99(new BAW8.BoundingBox(16, 16, 16, 19));
            row.IOM4(18);
            // The same 29 by 29 size is given to both Size and BO9L of the thumbnail, which is
            // then centered in its own holder.
            global::Geometry.Size2D thumbnailSize = new global::Geometry.Size2D(29, 29);
            ((XOFN.YOFg)thumbnail).Size = thumbnailSize;
            ((XOFN.YOFg)thumbnail).BO9L(thumbnailSize);
            vUEa.oUEl thumbnailHolder = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Center) { Content = (XOFN.YOFg)thumbnail };
            ((XOFN.YOFg)selector).RO9Q(144);
            ((XOFN.YOFg)selector).Width = 144;
            row.WOFX(new XOFN.YOFg[] { (XOFN.YOFg)selector, thumbnailHolder });
            hOM0.wOMe panel = new hOM0.wOMe(true, 0, true) { Vertical = true };
            panel.WOFX(new XOFN.YOFg[] { (XOFN.YOFg)image, row });
            panel.Size = new global::Geometry.Size2D(222, 182);
            return panel;
        }

        /// <summary>
        /// Static builder for a horizontal panel of a fixed 292 by 131: the icon on the left and a
        /// column of title row, content row and action on the right. Each argument must be an
        /// XOFN.YOFg.
        /// </summary>
        public static hOM0.wOMe urnq(object icon, object title, object content, object action)
        {
            ((XOFN.YOFg)icon).KO99(new BAW8.BoundingBox(13, 13, 0, 13));
            hOM0.wOMe titleRow = new hOM0.wOMe(true, 0, true) { Vertical = false };
            ((XOFN.YOFg)title).KO99(new BAW8.BoundingBox(15, 13, 0, 0));
            titleRow.vOFS((XOFN.YOFg)title, true);
            hOM0.wOMe contentRow = new hOM0.wOMe(true, 0, true) { Vertical = false };
            // The content's Width is set from AO9o only when AO9o returns a positive value; with 0
            // or less, Width stays as it was.
            if (((XOFN.YOFg)content).AO9o() > 0)
                ((XOFN.YOFg)content).Width = ((XOFN.YOFg)content).AO9o();
            hOM0.wOMe contentBox = yrEC.nrED.rrtb(content, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62828)));
            contentBox.KO99(new BAW8.BoundingBox(15, 3, 0, 0));
            contentRow.vOFS(contentBox, true);
            hOM0.wOMe column = new hOM0.wOMe(true, 0, true) { Vertical = true };
            ((XOFN.YOFg)action).RO9Q(125);
            ((XOFN.YOFg)action).Width = 125;
            ((XOFN.YOFg)action).KO99(new BAW8.BoundingBox(15, 28, 13, 13));
            column.WOFX(new XOFN.YOFg[] { titleRow, contentRow, (XOFN.YOFg)action });
            hOM0.wOMe panel = new hOM0.wOMe(true, 0, true) { Vertical = false };
            panel.WOFX(new XOFN.YOFg[] { (XOFN.YOFg)icon, column });
            panel.Size = new global::Geometry.Size2D(292, 131);
            return panel;
        }

        /// <summary>
        /// Builds the image-fill popup button and stores it in Xrdg, and also returns it. Each call
        /// replaces jrdr, drdx and Xrdg with new objects and hooks Lrtx and Artr to the new jrdr.
        /// </summary>
        private oOIL.zOIq RrnL()
        {
            // The preview source is created at 190 by 108 and wrapped in the preview control
            // passed to crnM.
            jrdr = bNgR.TNgC.tNNn(new global::Geometry.Size2D(190, 108), true);
            dUkP.uUk6 preview = new dUkP.uUk6(jrdr);
            jrdr.xUkD.GOLJ(new System.EventHandler<b14t.c14w>(Lrtx));
            jrdr.PUk7.sUkG(new System.EventHandler(Artr));
            ANVB.ImageRepeatOptions repeatOptions = new ANVB.ImageRepeatOptions();
            // The repeat combo box is keyed to IMAGE_REPEAT in rrdc, and every entry of
            // RepeatValues is copied into CrdO, so each repeat choice control maps to its
            // ImageRepeat value.
            rrdc[repeatOptions.RepeatComboBox] = Quaratia.Constants.PName.IMAGE_REPEAT;
            foreach (System.Collections.Generic.KeyValuePair<XOFN.YOFg, Quaratia.Platform.ImageRepeat> option in repeatOptions.RepeatValues)
                CrdO[option.Key] = option.Value;
            drdx = repeatOptions.ScaleControl;
            // The preview is the image, the scale control the thumbnail and the repeat combo box
            // the selector in crnM's layout.
            hOM0.wOMe panel = crnM(preview, drdx, repeatOptions.RepeatComboBox);
            JU8a.Popup popup = new JU8a.Popup(true);
            popup.Content = panel;
            popup.CloseOnClickOutside = true;
            // The popup is kept on jrdr.Info as well as passed to the bvP button.
            jrdr.Info = popup;
            Xrdg = new Qv5.bvP(pU1q.HU1M.image_fill, popup, Quaratia.Platform.ControlSize.RegularWide, Quaratia.Platform.ControlContext.Panel, "", false);
            return Xrdg;
        }

        /// <summary>
        /// Static builder for a section whose content sits alone in a horizontal row inside a
        /// container 230 wide. Title and key are cast to string and content to XOFN.YOFg.
        /// </summary>
        public static mtr.Jtx UrnF(object title, object key, object content, XOFN.YOFg extra = null)
        {
            mtr.Jtx section = new mtr.Jtx((string)title, (string)key, false, false, -1, false);
            hOM0.wOMe row = new hOM0.wOMe(true, 0, true) { Vertical = false };
            row.BOM2(false);
            row.KO99(new BAW8.BoundingBox(15, 0, 15, 14));
            row.vOFS((XOFN.YOFg)content, true);
            hOM0.wOMe container = new hOM0.wOMe(true, 0, true) { Width = 230 };
            container.vOFS(row, true);
            section.Xtt(new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Center) { Content = container });
            return section;
        }

        /// <summary>
        /// Event handler that calls qre4.Show only when qre4.IsSettled is true and otherwise does
        /// nothing.
        /// </summary>
        private void srns(object sender, System.EventArgs e)
        { if (qre4.IsSettled) qre4.Show(); }
    }
}
