/*
 * Settings view with a title, a row of links that act on the configuration file, a grid of nine
 * labelled text boxes and two buttons that fill the boxes with preset values. Assigning
 * Configuration takes a settings object from it and copies nine values into the boxes, and the
 * change handlers of most boxes write edits back to that same object. The links open the
 * configuration file, overwrite it with a file the user picks, or overwrite it with a preset file.
 * Both overwrite paths first check that the file is available and ask for confirmation. The
 * import, preset and text change handlers use settings or Configuration.B1Bx(), so they rely on
 * Configuration having been assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaratia;
using Quaratia.Platform;

namespace rNGb
{
    public class JNGj : gN3Z.rN3X
    {
        private KUQl.PUQK textBox1;
        private KUQl.PUQK textBox2;
        private KUQl.PUQK textBox4;
        private KUQl.PUQK textBox5;
        private KUQl.PUQK textBox6;
        private KUQl.PUQK textBox7;
        private KUQl.PUQK textBox8;
        private KUQl.PUQK textBox3;
        private KUQl.PUQK textBox9;
        /// <summary>
        /// Settings object taken from the configuration in the Configuration setter; it is null
        /// until then, and the text change handlers write straight into it.
        /// </summary>
        private ayEt.GyEw settings;

        public JNGj()
        {
            dLvA.DLvO.MTTr();

            // the main panel
            hOM0.wOMe mainPanel = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
            mainPanel.IOM4(CNUY.lNUB.pNU6);

            nUd5.yUdP titleLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154260));
            titleLabel.UO9S(true);

            // links for the configuration file
            hOM0.wOMe linksPanel = new hOM0.wOMe(false, 10.0, true, (IEnumerable<XOFN.YOFg>)null);

            nUd5.yUdP linksLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            linksLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154538));

            // The three links are built the same way, as zOIq controls with Link set, and differ
            // only in their text and in the click handler attached through GOLJ.
            oOIL.zOIq openLink = new oOIL.zOIq();
            openLink.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83036));
            openLink.Link = true;
            openLink.UO9S(true);
            openLink.GOLJ(new EventHandler<b14t.c14w>(OnOpenLinkClicked));

            oOIL.zOIq importLink = new oOIL.zOIq();
            importLink.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92830));
            importLink.Link = true;
            importLink.UO9S(true);
            importLink.GOLJ(new EventHandler<b14t.c14w>(OnImportLinkClicked));

            oOIL.zOIq presetLink = new oOIL.zOIq();
            presetLink.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154584));
            presetLink.Link = true;
            presetLink.UO9S(true);
            presetLink.GOLJ(new EventHandler<b14t.c14w>(OnPresetLinkClicked));

            linksPanel.WOFX(new XOFN.YOFg[] { linksLabel, openLink, importLink, presetLink });

            // the settings fields
            hOM0.wOMe fieldsPanel = new hOM0.wOMe(true, 5.0, true, (IEnumerable<XOFN.YOFg>)null);

            vUmW.UppercaseButton fieldsHeader = new vUmW.UppercaseButton("");
            fieldsHeader.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154612));
            // Only the second value of the margin is set, from the shared constant YNUP.
            fieldsHeader.KO99(new BAW8.BoundingBox(0.0, CNUY.lNUB.YNUP, 0.0, 0.0));

            WUWq.GridDefinition fieldsGrid = new WUWq.GridDefinition();
            fieldsGrid.PUWJ(13.0);
            fieldsGrid.EUW5(10.0);
            // Two columns: the first is sized by GridSize.VUWy, the second is fixed at 215.0 with
            // double.MinValue as the second argument; each label and box pair added below fills
            // one pair of columns.
            fieldsGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.Fixed(215.0, double.MinValue) });
            // Nine row definitions, one for each of the nine label and box pairs added below.
            fieldsGrid.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy,
                iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy,
                iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy
            });

            fieldsPanel.WOFX(new XOFN.YOFg[] { fieldsHeader, fieldsGrid });

            nUd5.yUdP label1 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // Labels one to four and nine use the same resource ids that OnDefaultValuesClicked
            // uses for boxes one to four and nine, so those defaults put the label text into the
            // box.
            label1.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154654));
            textBox1 = CreateTextBox();
            // FUv8 attaches the handler that copies this box's text into settings through xyEm;
            // the other boxes follow the same pattern with their own setter.
            textBox1.FUv8(new EventHandler(OnTextBox1Changed));
            fieldsGrid.WOFX(new XOFN.YOFg[] { label1, textBox1 });

            nUd5.yUdP label2 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label2.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154676));
            textBox2 = CreateTextBox();
            textBox2.FUv8(new EventHandler(OnTextBox2Changed));
            fieldsGrid.WOFX(new XOFN.YOFg[] { label2, textBox2 });

            nUd5.yUdP label3 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label3.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154698));
            textBox3 = CreateTextBox();
            textBox3.FUv8(new EventHandler(OnTextBox3Changed));
            fieldsGrid.WOFX(new XOFN.YOFg[] { label3, textBox3 });

            nUd5.yUdP label4 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label4.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154720));
            textBox4 = CreateTextBox();
            textBox4.FUv8(new EventHandler(OnTextBox4Changed));
            fieldsGrid.WOFX(new XOFN.YOFg[] { label4, textBox4 });

            nUd5.yUdP label5 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label5.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154742));
            textBox5 = CreateTextBox();
            textBox5.FUv8(new EventHandler(OnTextBox5Changed));
            fieldsGrid.WOFX(new XOFN.YOFg[] { label5, textBox5 });

            nUd5.yUdP label6 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label6.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154772));
            textBox6 = CreateTextBox();
            textBox6.FUv8(new EventHandler(OnTextBox6Changed));
            fieldsGrid.WOFX(new XOFN.YOFg[] { label6, textBox6 });

            nUd5.yUdP label7 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label7.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154786));
            textBox7 = CreateTextBox();
            fieldsGrid.WOFX(new XOFN.YOFg[] { label7, textBox7 });

            nUd5.yUdP label8 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label8.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154814));
            textBox8 = CreateTextBox();
            textBox8.FUv8(new EventHandler(OnTextBox8Changed));
            fieldsGrid.WOFX(new XOFN.YOFg[] { label8, textBox8 });

            nUd5.yUdP label9 = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label9.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136612));
            textBox9 = CreateTextBox();
            textBox9.FUv8(new EventHandler(OnTextBox9Changed));
            fieldsGrid.WOFX(new XOFN.YOFg[] { label9, textBox9 });

            // the buttons that fill in preset values
            oOIL.zOIq defaultValuesButton = new oOIL.zOIq();
            // Both preset buttons only set box texts; any write to settings comes from the boxes'
            // change handlers.
            defaultValuesButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154848));
            defaultValuesButton.UO9S(true);
            defaultValuesButton.GOLJ(new EventHandler<b14t.c14w>(OnDefaultValuesClicked));

            oOIL.zOIq alternativeValuesButton = new oOIL.zOIq();
            alternativeValuesButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154892));
            alternativeValuesButton.UO9S(true);
            alternativeValuesButton.GOLJ(new EventHandler<b14t.c14w>(OnAlternativeValuesClicked));

            hOM0.wOMe buttonsPanel = new hOM0.wOMe(false, 10.0, true, (IEnumerable<XOFN.YOFg>)null);
            buttonsPanel.UO9S(true);
            buttonsPanel.WOFX(new XOFN.YOFg[] { defaultValuesButton, alternativeValuesButton });

            vUEa.oUEl buttonsHost = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fill,
                Quaratia.Platform.LayoutAlignment.Fill, default(BAW8.BoundingBox));
            // Overrides the Fill values passed to the constructor, so the button row is aligned
            // Near horizontally and FitCenter vertically.
            buttonsHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
            buttonsHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            buttonsHost.Content = buttonsPanel;

            mainPanel.WOFX(new XOFN.YOFg[] { titleLabel, linksPanel, fieldsPanel, buttonsHost });

            vUEa.oUEl layoutControl = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fill,
                Quaratia.Platform.LayoutAlignment.Fill, default(BAW8.BoundingBox));
            layoutControl.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            layoutControl.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            // The padding combines the shared hNUR with a box holding -5.0 in the first value and
            // zero in the rest, using the + operator of BoundingBox.
            layoutControl.Padding = CNUY.lNUB.hNUR + new BAW8.BoundingBox(-5.0, 0.0, 0.0, 0.0);
            layoutControl.Content = mainPanel;
            Content = layoutControl;
        }

        private void OnOpenLinkClicked(object sender, b14t.c14w e)
        {
            OpenConfigurationFile();
        }

        private void OpenConfigurationFile()
        {
            // Any exception from resolving the path or from TLpL, including one thrown when
            // Configuration is unset, is caught and reported with a localized message through X12Z
            // instead of reaching the caller.
            try
            {
                B12G.C123.O127().TLpL(Configuration.B1Bx().eyEI());
            }
            catch
            {
                B12G.C123.X12Z(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154936)), null);
            }
        }

        private void OnImportLinkClicked(object sender, b14t.c14w e)
        {
            // The availability check comes first, so no dialog opens when the configuration file
            // is unavailable; the user gets the unavailable message instead.
            if (IsConfigurationFileAvailable())
            {
                oM5h.rM5m dialog = new oM5h.rM5m();
                dialog.mM5x(new string[] { AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(152828)), lLQ0.ELQe.ULf1(152860) });
                if (dialog.rM5N() != Quaratia.Platform.AxDialogResult.OK)
                {
                    return;
                }
                // Confirmation is asked only after a file was chosen, so cancelling either step
                // leaves the configuration file untouched.
                if (!ConfirmOverwrite())
                {
                    return;
                }
                // Overwrite is true, so the existing configuration file is replaced by the chosen
                // file.
                System.IO.File.Copy(dialog.FileName, Configuration.B1Bx().eyEI(), true);
            }
            else
            {
                ShowConfigurationFileUnavailable();
            }
        }

        private void OnPresetLinkClicked(object sender, b14t.c14w e)
        {
            // Same gate as the import link: an unavailable file stops here before any dialog
            // opens.
            if (!IsConfigurationFileAvailable())
            {
                ShowConfigurationFileUnavailable();
                return;
            }

            pNWv.fNWf dialog = new pNWv.fNWf();

            if (dialog.cNUw() != Quaratia.Platform.AxDialogResult.OK)
            {
                return;
            }

            if (!ConfirmOverwrite())
            {
                return;
            }

            // The preset path is built from three parts: the base folder from n12P().oL5Q(), a
            // localized subfolder name, and the name returned by the dialog's HNWZ(). For a base
            // B, subfolder S and name N, this gives B\S\N on Windows.
            string path = System.IO.Path.Combine(B12G.C123.n12P().oL5Q(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155046)));
            path = System.IO.Path.Combine(path, dialog.HNWZ());
            // When no file exists at that path, nothing is copied and nothing is opened.
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Copy(path, Configuration.B1Bx().eyEI(), true);
                OpenConfigurationFile();
            }

            // Runs whether or not a preset file was found, passing the dialog's iNW0() value.
            xN3S.cyiN(dialog.iNW0());
        }

        private bool IsConfigurationFileAvailable()
        {
            // IL2p judges the path from Configuration.B1Bx().eyEI(), the same path that the open,
            // import and preset actions use.
            return B12G.C123.O127().IL2p(Configuration.B1Bx().eyEI());
        }

        private bool ConfirmOverwrite()
        {
            // Returns the user's answer to a localized question; both overwrite paths stop when it
            // is false.
            return B12G.C123.S12e(
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155076)),
                null);
        }

        private void ShowConfigurationFileUnavailable()
        {
            // Shows a localized message through u12S; the import and preset links use it when the
            // file is unavailable.
            B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155352)));
        }

        private void OnTextBox1Changed(object sender, System.EventArgs e)
        {
            // Each of these handlers writes the whole current text of one box into its matching
            // settings setter on every call.
            settings.xyEm(textBox1.Text);
        }

        private void OnTextBox2Changed(object sender, System.EventArgs e)
        {
            settings.nyEQ(textBox2.Text);
        }

        private void OnTextBox3Changed(object sender, System.EventArgs e)
        {
            settings.XyEn(textBox3.Text);
        }

        private void OnTextBox4Changed(object sender, System.EventArgs e)
        {
            settings.WyEW(textBox4.Text);
        }

        private void OnTextBox5Changed(object sender, System.EventArgs e)
        {
            settings.FyES(textBox5.Text);
        }

        private void OnTextBox6Changed(object sender, System.EventArgs e)
        {
            settings.qyER(textBox6.Text);
        }

        private void OnTextBox8Changed(object sender, System.EventArgs e)
        {
            settings.pyEJ(textBox8.Text);
        }

        private void OnTextBox9Changed(object sender, System.EventArgs e)
        {
            settings.tyEz(textBox9.Text);
        }

        private void OnDefaultValuesClicked(object sender, b14t.c14w e)
        {
            // Fills boxes one to five and nine; boxes six to eight keep their current text. Box
            // five takes a resource id that differs from its label's, unlike the other boxes
            // filled here.
            textBox1.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154654));
            textBox2.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154676));
            textBox3.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154698));
            textBox4.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154720));
            textBox5.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155462));
            textBox9.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136612));
        }

        private void OnAlternativeValuesClicked(object sender, b14t.c14w e)
        {
            // Sets all nine boxes; box nine gets the same value as in the default set.
            textBox1.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155484));
            textBox2.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155516));
            textBox3.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155548));
            textBox4.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155580));
            textBox5.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155612));
            textBox6.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155650));
            textBox7.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155684));
            textBox8.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155728));
            textBox9.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136612));
        }

        private static KUQl.PUQK CreateTextBox()
        {
            return new KUQl.PUQK();
        }

        /// <summary>
        /// Only the setter is overridden; reads go to the base getter.
        /// </summary>
        public override Q1iz.O1ip Configuration
        {
            set
            {
                base.Configuration = value;
                // settings is replaced before the boxes are filled, so any change handler run by
                // these assignments writes into the new settings object rather than the previous
                // one.
                settings = Configuration.B1Bx().pyEN();
                // Boxes are filled in grid order, one getter per box.
                textBox1.Text = settings.iyEd();
                textBox2.Text = settings.AyEo();
                textBox3.Text = settings.ryEv();
                textBox4.Text = settings.NyE0();
                textBox5.Text = settings.ByEZ();
                textBox6.Text = settings.WyEC();
                textBox7.Text = settings.fyEP();
                textBox8.Text = settings.NyE8();
                textBox9.Text = settings.LyEp();
            }
        }
    }
}
