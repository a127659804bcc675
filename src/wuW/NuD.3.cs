/*
 * Builds the collapsible sections and popup panels of a property editor: alignment toggle groups,
 * four padding fields, a base style picker, a fill editor with an image-fill popup, and generic
 * single-editor sections. Each builder creates a CollapsibleHeaderPanel and lays its controls out
 * in jni rows or a GridTrackSizeList. It wraps that layout in a JnPProvider aligned Start and
 * Center and hands it to PEC. Editors are tied to properties by storing a PName against the
 * control in bt3y or kt3w. The public static builders take object parameters and cast them to JnP
 * or string, so an argument of another type throws InvalidCastException. YtI4 sets the rtkj, ItkA
 * and btkL fields and fills Nt30, and TtIJ calls it while building the fill section.
 */
namespace wuW
{

    public partial class NuD : Jqt.Jqv
    {
        /// <summary>
        /// Places two toggle groups side by side in one horizontal row of height etk5: horizontal
        /// with four buttons, vertical with three. Each group, not each button, is mapped in bt3y
        /// to its alignment property.
        /// </summary>
        private global::Quaratia.Platform.CollapsibleHeaderPanel ItI0()
        {
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63788)), wxDc.FxDB.bJku(63810), false, false, -1.0, false);
            VnM.jni row = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            row.Vertical = false;
            row.Height = Jqt.Jqv.etk5;
            row.zsCZ(11.0);
            row.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 15.0);

            // The group starts empty and is passed to xtkO before it has any buttons. Its buttons
            // are added later through UsI7.
            Sns.mfz horizontalGroup = new Sns.mfz(true, System.Array.Empty<Eff.wfO>());
            Jqt.Jqv.xtkO(horizontalGroup);
            bt3y[horizontalGroup] = Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT;

            Sns.mfz verticalGroup = new Sns.mfz(true, System.Array.Empty<Eff.wfO>());
            Jqt.Jqv.xtkO(verticalGroup);
            bt3y[verticalGroup] = Quaratia.Constants.PName.VERTICAL_ALIGNMENT;

            // Every button gets the same flags and a default Vector2D. The buttons differ only in
            // their icon and their bJku string.
            horizontalGroup.UsI7(new Eff.wfO[4]
            {
                ztP9(uvO.Hv0.left_align, false, false, default(global::Geometry.Vector2D), wxDc.FxDB.bJku(56788)),
                ztP9(uvO.Hv0.center_align, false, false, default(global::Geometry.Vector2D), wxDc.FxDB.bJku(56812)),
                ztP9(uvO.Hv0.right_align, false, false, default(global::Geometry.Vector2D), wxDc.FxDB.bJku(56840)),
                ztP9(uvO.Hv0.align_center_12, false, false, default(global::Geometry.Vector2D), wxDc.FxDB.bJku(37030))
            });
            verticalGroup.UsI7(new Eff.wfO[3]
            {
                ztP9(uvO.Hv0.top, false, false, default(global::Geometry.Vector2D), wxDc.FxDB.bJku(37048)),
                ztP9(uvO.Hv0.middle, false, false, default(global::Geometry.Vector2D), wxDc.FxDB.bJku(37070)),
                ztP9(uvO.Hv0.bottom, false, false, default(global::Geometry.Vector2D), wxDc.FxDB.bJku(37098))
            });

            row.AddControls(new GnV.JnP[2]
            {
                horizontalGroup,
                verticalGroup
            });
            // Unlike the other sections, this one does not wrap the row in a JnPProvider for PEC.
            // The row is handed straight to nEI.
            section.nEI(row);
            return section;
        }

        /// <summary>
        /// Wraps each of the four editor objects with otka, using a bJku label and the same 2 and
        /// Micro arguments, and gives each a tooltip. The fields are created in left, right, top,
        /// bottom order but added to the row in parameter order: left, top, right, bottom.
        /// </summary>
        public static global::Quaratia.Platform.CollapsibleHeaderPanel TtIv(object left, object top, object right, object bottom)
        {
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63832)), wxDc.FxDB.bJku(63706), false, false, -1.0, false);

            VnM.jni fieldsRow = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            fieldsRow.Vertical = false;
            fieldsRow.zsCZ(22.0);
            fieldsRow.Margin = new global::Quaratia.RectD(0.0, 5.0, 15.0, 20.0);

            global::MelsaVan.Models.Grid.GridTrackSizeList leftField = Jqt.Jqv.otka(wxDc.FxDB.bJku(63648), left, 2, Quaratia.Platform.ControlSize.Micro);
            leftField.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63084));
            global::MelsaVan.Models.Grid.GridTrackSizeList rightField = Jqt.Jqv.otka(wxDc.FxDB.bJku(63656), right, 2, Quaratia.Platform.ControlSize.Micro);
            rightField.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63054));
            global::MelsaVan.Models.Grid.GridTrackSizeList topField = Jqt.Jqv.otka(wxDc.FxDB.bJku(63664), top, 2, Quaratia.Platform.ControlSize.Micro);
            topField.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63672));
            global::MelsaVan.Models.Grid.GridTrackSizeList bottomField = Jqt.Jqv.otka(wxDc.FxDB.bJku(63682), bottom, 2, Quaratia.Platform.ControlSize.Micro);
            bottomField.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63690));

            fieldsRow.AddControls(new GnV.JnP[4]
            {
                leftField,
                topField,
                rightField,
                bottomField
            });

            // The row sets no width of its own. The 260-wide container around it fixes the width
            // of the section's content.
            VnM.jni container = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            container.Width = 260.0;
            container.AddControl(fieldsRow, true);

            Tto.JnPProvider content = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
            content.Content = container;
            section.PEC(content);
            return section;
        }

        /// <summary>
        /// Passes TtIv four xtPF editors that share the 0L, 10000L and 29.0 arguments and differ
        /// only in their PADDING_* property. The call order matches TtIv's left, top, right, bottom
        /// parameters, so swapping two calls would bind a field to the wrong property.
        /// </summary>
        private global::Quaratia.Platform.CollapsibleHeaderPanel xtIs()
        {
            return TtIv(
                xtPF(0L, 10000L, 29.0, Quaratia.Constants.PName.PADDING_LEFT, null, Quaratia.Platform.ControlSize.Regular, false, null),
                xtPF(0L, 10000L, 29.0, Quaratia.Constants.PName.PADDING_TOP, null, Quaratia.Platform.ControlSize.Regular, false, null),
                xtPF(0L, 10000L, 29.0, Quaratia.Constants.PName.PADDING_RIGHT, null, Quaratia.Platform.ControlSize.Regular, false, null),
                xtPF(0L, 10000L, 29.0, Quaratia.Constants.PName.PADDING_BOTTOM, null, Quaratia.Platform.ControlSize.Regular, false, null));
        }

        /// <summary>
        /// Returns the label and passes the matching field back through the out parameter, giving
        /// the caller both controls for one property in one call. labelText and toolTip go through
        /// DT1g here, so callers pass the raw values. The field uses 24.0 where xtIs uses 29.0.
        /// </summary>
        private V0H.TextLabel OtIm(string labelText, string toolTip, Quaratia.Constants.PName property, out R0q.G07 field)
        {
            V0H.TextLabel label = new V0H.TextLabel(hVv.VV2.DT1g(labelText), AppRuntime.AppHost.Assets.yvN3(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.Margin = new global::Quaratia.RectD(0.0, 0.0, 4.0, 0.0);
            field = xtPF(0L, 10000L, 24.0, property, hVv.VV2.DT1g(toolTip), Quaratia.Platform.ControlSize.Regular, false, null);
            field.Margin = new global::Quaratia.RectD(0.0, 0.0, 8.0, 0.0);
            return label;
        }

        /// <summary>
        /// Builds a 230-wide row. It holds a style box with one entry from em17, registered in kt3w
        /// under BASE_STYLE, followed by whatever Gtkd returns.
        /// </summary>
        private global::Quaratia.Platform.CollapsibleHeaderPanel itIW()
        {
            VnM.jni row = new VnM.jni(false, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            row.Width = 230.0;
            row.Margin = new global::Quaratia.RectD(15.0, 0.0, 0.0, 16.0);
            row.zsCZ(8.0);

            Qf6.QfZ styleBox = new Qf6.QfZ();
            styleBox.Cs1s(true);
            styleBox.Ms3A(new string[1]
            {
                hVv.VV2.DT1g(nxde.UxdK.em17)
            });
            styleBox.yskr(true);
            styleBox.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63850));
            styleBox.Width = 164.0;

            kt3w[styleBox] = Quaratia.Constants.PName.BASE_STYLE;
            // The Iqf built from ntPk, mtP3 and XtP1 goes to otk9 and is never added to the row.
            otk9(new hqn.Iqf(new System.EventHandler<C20.a2t>(ntPk), new System.EventHandler<C20.a2t>(mtP3), new System.EventHandler<C20.a2t>(XtP1), false, Quaratia.Platform.ControlSize.Regular));

            row.AddControls(new GnV.JnP[2]
            {
                styleBox,
                Gtkd()
            });

            // This section passes null as its second constructor argument, where the other
            // sections pass a bJku string.
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63878)), null, false, false, -1.0, false);
            Tto.JnPProvider content = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
            content.Content = row;
            section.PEC(content);
            return section;
        }

        /// <summary>
        /// Each call builds a new RectD from the same four values.
        /// </summary>
        public static global::Quaratia.RectD KtIX()
        {
            return new global::Quaratia.RectD(0.0, 13.0, 0.0, 10.0);
        }

        public static double WtIj()
        {
            return 145.0;
        }

        /// <summary>
        /// Builds a 230-wide grid with one Fit row track and four column tracks: a Fixed 37 track
        /// (second argument double.MinValue), a OneProportion track, then two Fit tracks. title and
        /// key are cast to string and editor to JnP.
        /// </summary>
        public static global::Quaratia.Platform.CollapsibleHeaderPanel ptIB(object title, object key, object editor, GnV.JnP extra = null, V0H.TextLabel label = null)
        {
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel((string)title, (string)key, false, false, -1.0, false);

            global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            grid.Width = 230.0;
            grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[1]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[4]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fixed(37.0, double.MinValue),
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            grid.Margin = new global::Quaratia.RectD(0.0, 0.0, 15.0, 14.0);

            // Controls are added in a fixed order: editor first, then an empty JnP placeholder,
            // then extra and label when they are not null.
            grid.AddControl((GnV.JnP)editor, true);
            grid.AddControl(new GnV.JnP(), true);
            if (extra != null)
            {
                grid.AddControl(extra, true);
            }
            // When extra is null but label is given, label is the third control added rather than
            // the fourth. Its margin is overwritten here, so any margin the caller set is lost.
            if (label != null)
            {
                label.Margin = new global::Quaratia.RectD(0.0, -1.0, 9.0, 8.0);
                grid.AddControl(label, true);
            }

            Tto.JnPProvider content = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
            content.Content = grid;
            section.PEC(content);
            return section;
        }

        /// <summary>
        /// Builds the fill section: htP4 supplies the fill-color editor bound to FILL, and YtI4
        /// supplies the extra control, with no label. YtI4 replaces rtkj, ItkA and btkL on every
        /// call.
        /// </summary>
        private GnV.JnP TtIJ()
        {
            return ptIB(hVv.VV2.DT1g(wxDc.FxDB.bJku(55038)), wxDc.FxDB.bJku(37150), htP4(uvO.Hv0.fill_color_12, nxAg.NxAU.Rm8y(), Quaratia.Constants.PName.FILL, Quaratia.Platform.ControlSize.RegularWide, Quaratia.Platform.ControlContext.Panel, ""), YtI4(), null);
        }

        /// <summary>
        /// Casts all three arguments to JnP and changes their margin or size in place, so the
        /// caller's objects are modified. The result is a 222 by 182 vertical panel: header on top,
        /// then a row holding the picker and the icon centered in a JnPProvider.
        /// </summary>
        public static VnM.jni AtIu(object header, object icon, object picker)
        {
            ((GnV.JnP)header).Margin = new global::Quaratia.RectD(16.0, 13.0, 16.0, 0.0);

            VnM.jni row = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            row.Vertical = false;
            row.Margin = new global::Quaratia.RectD(16.0, 16.0, 16.0, 19.0);
            row.zsCZ(18.0);

            // Size and MinimumSize both get the same 29 by 29, and the picker likewise gets Width
            // and MinimumWidth of 144.
            global::Quaratia.SizeD iconSize = new global::Quaratia.SizeD(29.0, 29.0);
            ((GnV.JnP)icon).Size = iconSize;
            ((GnV.JnP)icon).MinimumSize = iconSize;

            Tto.JnPProvider iconHolder = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
            iconHolder.Content = (GnV.JnP)icon;

            double pickerWidth = 144.0;
            ((GnV.JnP)picker).MinimumWidth = pickerWidth;
            ((GnV.JnP)picker).Width = pickerWidth;

            row.AddControls(new GnV.JnP[2]
            {
                (GnV.JnP)picker,
                iconHolder
            });

            VnM.jni panel = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            panel.Vertical = true;
            panel.AddControls(new GnV.JnP[2]
            {
                (GnV.JnP)header,
                row
            });
            panel.Size = new global::Quaratia.SizeD(222.0, 182.0);
            return panel;
        }

        /// <summary>
        /// Builds a 292 by 131 horizontal panel: header on the left, and on the right a column of
        /// firstItem, secondItem labeled through jtkx, and bottomItem at a fixed width of 125. All
        /// four arguments have their margin or width changed in place.
        /// </summary>
        public static VnM.jni vtIq(object header, object firstItem, object secondItem, object bottomItem)
        {
            ((GnV.JnP)header).Margin = new global::Quaratia.RectD(13.0, 13.0, 0.0, 13.0);

            VnM.jni firstRow = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            firstRow.Vertical = false;
            ((GnV.JnP)firstItem).Margin = new global::Quaratia.RectD(15.0, 13.0, 0.0, 0.0);
            firstRow.AddControl((GnV.JnP)firstItem, true);

            VnM.jni secondRow = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            secondRow.Vertical = false;
            // Width is pinned to MinimumWidth only when MinimumWidth is positive. For example, a
            // MinimumWidth of 80 sets Width to 80, while a MinimumWidth of 0 leaves the current
            // Width untouched.
            if (((GnV.JnP)secondItem).MinimumWidth > 0.0)
            {
                ((GnV.JnP)secondItem).Width = ((GnV.JnP)secondItem).MinimumWidth;
            }
            // The label uses the same bJku(63810) value that ItI0 passes as its section key.
            VnM.jni labeledItem = Jqt.Jqv.jtkx(secondItem, hVv.VV2.DT1g(wxDc.FxDB.bJku(63810)));
            labeledItem.Margin = new global::Quaratia.RectD(15.0, 3.0, 0.0, 0.0);
            secondRow.AddControl(labeledItem, true);

            VnM.jni column = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            column.Vertical = true;

            double bottomWidth = 125.0;
            ((GnV.JnP)bottomItem).MinimumWidth = bottomWidth;
            ((GnV.JnP)bottomItem).Width = bottomWidth;
            ((GnV.JnP)bottomItem).Margin = new global::Quaratia.RectD(15.0, 28.0, 13.0, 13.0);

            column.AddControls(new GnV.JnP[3]
            {
                firstRow,
                secondRow,
                (GnV.JnP)bottomItem
            });

            VnM.jni panel = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            panel.Vertical = false;
            panel.AddControls(new GnV.JnP[2]
            {
                (GnV.JnP)header,
                column
            });
            panel.Size = new global::Quaratia.SizeD(292.0, 131.0);
            return panel;
        }

        /// <summary>
        /// Builds the image-fill popup, and the order of steps matters. rtkj must exist before the
        /// preview wraps it and its handlers are attached, and ItkA must be set before AtIu uses
        /// it. The same popup instance is stored in rtkj.Info and in the iHm kept in btkL, which is
        /// returned.
        /// </summary>
        private Eff.wfO YtI4()
        {
            rtkj = PropertyPanels.PropertiesEditor.CreateAlignmentPicker(new global::Quaratia.SizeD(190.0, 108.0), true);
            iOd.wOx preview = new iOd.wOx(rtkj);
            rtkj.OsmU.osDP(new System.EventHandler<C20.a2t>(EtPL));
            rtkj.Qsmn.lsmI(new System.EventHandler(ctPz));

            BackgroundImage.ImageRepeatSelector repeatPicker = new BackgroundImage.ImageRepeatSelector();
            // The dropdown itself is mapped to IMAGE_REPEAT in kt3w. Each control listed in
            // RepeatValues is mapped to its ImageRepeat in Nt30, so a chosen control can be
            // resolved to a repeat value.
            kt3w[repeatPicker.RepeatDropdown] = Quaratia.Constants.PName.IMAGE_REPEAT;
            foreach (System.Collections.Generic.KeyValuePair<GnV.JnP, Quaratia.Platform.ImageRepeat> pair in repeatPicker.RepeatValues)
            {
                Nt30[pair.Key] = pair.Value;
            }
            ItkA = repeatPicker.PreviewIcon;

            VnM.jni popupContent = AtIu(preview, ItkA, repeatPicker.RepeatDropdown);
            nfA.afH popup = new nfA.afH(true);
            popup.fsxn(popupContent);
            popup.WsxL(true);
            rtkj.Info = popup;

            btkL = new CHz.iHm(uvO.Hv0.image_fill, popup, Quaratia.Platform.ControlSize.RegularWide, Quaratia.Platform.ControlContext.Panel, "", false);
            return btkL;
        }

        /// <summary>
        /// A simpler counterpart of ptIB. The editor alone goes into a horizontal row inside a
        /// 230-wide container, with no grid, placeholder or label. title and key are cast to
        /// string.
        /// </summary>
        public static global::Quaratia.Platform.CollapsibleHeaderPanel VtIO(object title, object key, object editor, GnV.JnP extra = null)
        {
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel((string)title, (string)key, false, false, -1.0, false);

            VnM.jni row = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            row.Vertical = false;
            row.ksCD(false);
            row.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 14.0);
            row.AddControl((GnV.JnP)editor, true);

            VnM.jni container = new VnM.jni(true, 0.0, true, default(System.Collections.Generic.IEnumerable<GnV.JnP>));
            container.Width = 230.0;
            container.AddControl(row, true);

            Tto.JnPProvider content = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
            content.Content = container;
            section.PEC(content);
            return section;
        }

        /// <summary>
        /// Ignores sender and e, and calls StlX.Show only when StlX.Isx0 returns true. Otherwise it
        /// does nothing.
        /// </summary>
        private void FtIR(object sender, System.EventArgs e)
        {
            if (StlX.Isx0())
            {
                StlX.Show();
            }
        }
    }
}
