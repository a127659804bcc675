/*
 * A dialog with a sidebar of controls on the left and a preview area on the right. A two-option
 * radio group sets the colour value shown by a report control. One button opens a fixed file in
 * the application's temporary folder. Another button fills the preview area with every style asset
 * whose name has a given suffix. Each style gets its name, a rendered preview and its colours, and
 * a plain-text summary of all styles sits above them. BuildLayout assigns the fields the event
 * handlers read, so it must run before any handler fires.
 */
using Quaratia;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace bNIe
{
    public class KNIn : CNUY.lNUB
    {
        /// <summary>
        /// Two rows, with the summary scroller above the styles scroller, filled again on each
        /// OnListStylesClick.
        /// </summary>
        private WUWq.GridDefinition previewGrid;
        private I2T.D2H report;
        private AUwd.kUwt firstMode;
        private AUwd.kUwt secondMode;
        private FUoH.WUo9 modeGroup;

        /// <summary>
        /// The root grid has two columns, one for the sidebar and one for previewGrid. It applies a
        /// 10-unit BoundingBox on every side and a value of 10 through pUWp. Each sidebar child is
        /// added in order: the mode group, the report, then the two buttons.
        /// </summary>
        private void BuildLayout()
        {
            WUWq.GridDefinition root = new WUWq.GridDefinition();
            root.KO99(new BAW8.BoundingBox(10.0, 10.0, 10.0, 10.0));
            root.pUWp(10.0);
            // iUWR sets the columns and bUWD sets the rows here, matching the two children added
            // by WOFX and the three cells per row added later by bUWn.
            root.iUWR(new iU02.GridSize[] {
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });
            root.bUWD(new iU02.GridSize[] {
                iU02.GridSize.PUWI
            });
            hOM0.wOMe sidebar = new hOM0.wOMe(true, 0.0, true, null);
            this.previewGrid = new WUWq.GridDefinition();
            this.previewGrid.bUWD(new iU02.GridSize[] {
                iU02.GridSize.PUWI,
                iU02.GridSize.PUWI
            });
            this.previewGrid.iUWR(new iU02.GridSize[] {
                iU02.GridSize.PUWI
            });
            // Both options are built alike and differ only in the fourth constructor argument.
            this.firstMode = new AUwd.kUwt(lLQ0.ELQe.ULf1(140516), ControlSize.Regular, true, true, false, true);
            this.secondMode = new AUwd.kUwt(lLQ0.ELQe.ULf1(140552), ControlSize.Regular, true, false, false, true);
            hOM0.wOMe modeStack = new hOM0.wOMe(true, 0.0, true, null);
            modeStack.WOFX(new XOFN.YOFg[] {
                this.firstMode,
                this.secondMode
            });
            this.modeGroup = new FUoH.WUo9();
            // Wrapping the stack in modeGroup makes the two options act as one group whose changes
            // reach OnModeChanged.
            this.modeGroup.vOFS(modeStack, true);
            this.modeGroup.IUoh(new EventHandler<B148.r144>(this.OnModeChanged));
            sidebar.vOFS(this.modeGroup, true);
            I2T.D2H newReport = new I2T.D2H(new List<gAlY.qAlB>(), new List<global::QuaratiaRP.QMc4>(), new List<qAkw.xAkE>(), new List<iAkX.lAkW>(), null, false);
            newReport.Hpy(false);
            // The report starts with the VUgd colour, the same value OnModeChanged applies for
            // firstMode.
            newReport.WpO(new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().VUgd()));
            this.report = newReport;
            this.report.npf(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.OnReportItemChanged));
            sidebar.vOFS(this.report, true);
            oOIL.zOIq openButton = new oOIL.zOIq(lLQ0.ELQe.ULf1(140594), ControlSize.Regular, false, true, ControlContext.Panel);
            openButton.GOLJ(new EventHandler<b14t.c14w>(this.OnOpenTemporaryFileClick));
            sidebar.vOFS(openButton, true);
            oOIL.zOIq listButton = new oOIL.zOIq(lLQ0.ELQe.ULf1(140630), ControlSize.Regular, false, true, ControlContext.Panel);
            listButton.GOLJ(new EventHandler<b14t.c14w>(this.OnListStylesClick));
            sidebar.vOFS(listButton, true);
            root.WOFX(new XOFN.YOFg[] {
                sidebar,
                this.previewGrid
            });
            base.vOFS(root, true);
        }

        private void OnModeChanged(object sender, B148.r144 e)
        {
            // secondMode applies the oUge colour and firstMode applies VUgd; any other selection
            // leaves the report unchanged.
            if (this.modeGroup.JUoE() == this.secondMode) {
                this.report.WpO(new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().oUge()));
                return;
            }
            if (this.modeGroup.JUoE() != this.firstMode) {
                return;
            }
            this.report.WpO(new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().VUgd()));
        }

        private void OnReportItemChanged(object sender, V15o.N15m<gAlY.qAlB> e)
        {
            throw new NotImplementedException(lLQ0.ELQe.ULf1(140654));
        }

        private void OnListStylesClick(object sender, b14t.c14w e)
        {
            // Clearing first makes a repeated click replace the previous listing instead of adding
            // a second copy.
            this.previewGrid.jLpp();
            WUWq.GridDefinition stylesGrid = new WUWq.GridDefinition();
            // Three columns per style row: name label, rendered preview, and the stack of colour
            // labels.
            stylesGrid.iUWR(new iU02.GridSize[] {
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI,
                iU02.GridSize.VUWy
            });
            int row = 0;
            StringBuilder summary = new StringBuilder();
            foreach (KeyValuePair<string, System.IO.Stream> asset in pU1q.HU1M.All) {
                // Only assets whose key ends with this suffix are treated as styles; the same
                // suffix is removed from the key to form the displayed name.
                if (!asset.Key.EndsWith(lLQ0.ELQe.ULf1(2618))) {
                    continue;
                }
                SAQD.sAQ7 style = SAQD.sAQ7.Load(asset.Value);
                // A fresh graphics context is made per style and passed to TAfs before the style
                // is used as the button's preview.
                xAkU.PAk1 graphics = B12G.C123.D1px().wFN6(Quaratia.Platform.RichTextServices.LineHeightOptions.Default);
                style.TAfs(graphics, null);
                nUd5.yUdP nameLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                nameLabel.Text = asset.Key.Replace(lLQ0.ELQe.ULf1(2618), "");
                oOIL.zOIq preview = new oOIL.zOIq((EAkj.xAkT) style, global::Geometry.Size2D.Zero, false, true, null);
                hOM0.wOMe colors = new hOM0.wOMe(true, 0.0, true, null);
                // Each style adds one summary line: its formatted name, then each colour's SAYO
                // text after a separator, then a line break.
                summary.Append(string.Format(lLQ0.ELQe.ULf1(140684), nameLabel.Text));
                foreach (KABK.fABu color in style.qAfE()) {
                    // Each colour row is a 10 by 10 spacer followed by a bordered label with a
                    // 2-unit BoundingBox showing the colour's text.
                    hOM0.wOMe colorRow = new hOM0.wOMe(false, 0.0, true, null);
                    XOFN.YOFg spacer = new XOFN.YOFg();
                    spacer.Size = new global::Geometry.Size2D(10.0, 10.0);
                    nUd5.yUdP colorLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                    colorLabel.eOsH(Quaratia.Platform.BorderStyle.FixedSingle);
                    colorLabel.KO99(new BAW8.BoundingBox(2.0));
                    colorLabel.Text = color.SAYO();
                    colorRow.WOFX(new XOFN.YOFg[] {
                        spacer,
                        colorLabel
                    });
                    summary.Append(lLQ0.ELQe.ULf1(3272) + color.SAYO());
                    colors.vOFS(colorRow, true);
                }
                summary.AppendLine();
                // row is used and then increased, so matching styles land in rows 0, 1, 2 and so
                // on; with no matches the grid stays empty and the summary is blank.
                stylesGrid.bUWn(row++, iU02.GridSize.VUWy, eUWF.ConnectionSettings.gUWs, new XOFN.YOFg[] {
                    nameLabel,
                    preview,
                    colors
                });
            }
            YUp2.JUpJ summaryScroller = new YUp2.JUpJ();
            summaryScroller.eUzG(true);
            KUQl.PUQK summaryBox = new KUQl.PUQK();
            summaryBox.Font = new FontServices.FontSpec(lLQ0.ELQe.ULf1(140702), 10.0);
            summaryBox.UUfT(true);
            summaryBox.Text = summary.ToString();
            summaryScroller.Content = summaryBox;
            // The summary is held to a fixed height of 80 so the styles grid below keeps most of
            // the space.
            summaryScroller.Height = 80.0;
            this.previewGrid.vOFS(summaryScroller, true);
            YUp2.JUpJ gridScroller = new YUp2.JUpJ();
            gridScroller.eUzG(true);
            gridScroller.Content = stylesGrid;
            this.previewGrid.vOFS(gridScroller, true);
        }

        private void OnOpenTemporaryFileClick(object sender, b14t.c14w e)
        {
            // Combines the platform's temporary folder with a fixed file name and hands the path
            // to Process.Start.
            System.Diagnostics.Process.Start(System.IO.Path.Combine(B12G.C123.n12P().AppTemporaryPath, lLQ0.ELQe.ULf1(2540)));
        }
    }
}
