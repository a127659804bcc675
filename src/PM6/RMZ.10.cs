/*
 * Exposes the grid and guide display settings as properties that read from and write to the
 * settings object pdN.Yd3, and keeps a cached copy of most values in a private field. Most setters
 * act only when the new value differs from either the stored setting or the cached field, then
 * refresh. Grid changes go through BMnK, which drops hywg and calls GMNj(false). Guide changes go
 * through QMnG, which takes the GMNj path, the kMpJ().MyTp() path or both, then invalidates uywo
 * and pyw8. mMnP and BMn1 reload the cached fields from pdN.Yd3, and the guide color setters also
 * copy the color onto kMpJ().
 */
namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        public nxAg.NxAU GridLineColor
        {
            get { return pdN.Yd3.GridLineColor; }
            set
            {
                // A write goes through if either the stored setting or the cached field differs,
                // so it still refreshes when only one of them is stale, for example after pdN.Yd3
                // changed without mMnP running; when both already equal the value, nothing
                // happens.
                if (pdN.Yd3.GridLineColor != value || EytE != value)
                {
                    EytE = value;
                    pdN.Yd3.GridLineColor = value;
                    BMnK();
                }
            }
        }

        public Quaratia.Platform.GridStyle GridStyle
        {
            get { return pdN.Yd3.GridStyle; }
            set
            {
                if (pdN.Yd3.GridStyle != value || kytI != value)
                {
                    kytI = value;
                    pdN.Yd3.GridStyle = value;
                    BMnK();
                }
            }
        }

        public global::Quaratia.SizeD GridSize
        {
            get { return pdN.Yd3.GridSize; }
            set
            {
                if (pdN.Yd3.GridSize != value || Mytl != value)
                {
                    Mytl = value;
                    pdN.Yd3.GridSize = value;
                    BMnK();
                }
            }
        }

        public void mMnP()
        {
            // Reloads all four grid cache fields from pdN.Yd3 and then rebuilds once, so the
            // change checks in the grid setters compare against current values.
            MytG = pdN.Yd3.GridDotColor;
            EytE = pdN.Yd3.GridLineColor;
            kytI = pdN.Yd3.GridStyle;
            Mytl = pdN.Yd3.GridSize;
            BMnK();
        }

        public bool ShowPrintGuides
        {
            get
            {
                // The getter can return false while pdN.Yd3.ShowPrintGuides is true, because
                // lMj8() returning true also hides the guides; only the stored flag is written by
                // the setter.
                if (!pdN.Yd3.ShowPrintGuides)
                    return false;
                return !lMj8();
            }
            set
            {
                if (pdN.Yd3.ShowPrintGuides != value || MytZ != value)
                {
                    MytZ = value;
                    pdN.Yd3.ShowPrintGuides = value;
                    QMnG();
                }
            }
        }

        public nxAg.NxAU PrintGuideColor
        {
            get { return pdN.Yd3.PrintGuideColor; }
            set
            {
                if (pdN.Yd3.PrintGuideColor != value || vytC != value)
                {
                    vytC = value;
                    pdN.Yd3.PrintGuideColor = value;
                    // The color is also pushed to kMpJ() before QMnG runs, so the refresh uses the
                    // new color.
                    kMpJ().PrintGuideColor = value;
                    QMnG();
                }
            }
        }

        public bool ShowAdaptiveGuides
        {
            get
            {
                if (!pdN.Yd3.ShowAdaptiveGuides)
                    return false;
                return !lMj8();
            }
            set
            {
                if (pdN.Yd3.ShowAdaptiveGuides != value || zytb != value)
                {
                    zytb = value;
                    pdN.Yd3.ShowAdaptiveGuides = value;
                    QMnG();
                    // Only the adaptive guide flag calls oMNX(null) after the usual QMnG refresh.
                    oMNX(null);
                }
            }
        }

        public nxAg.NxAU AdaptiveGuideColor
        {
            get { return pdN.Yd3.AdaptiveGuideColor; }
            set
            {
                if (pdN.Yd3.AdaptiveGuideColor != value || oytD != value)
                {
                    oytD = value;
                    pdN.Yd3.AdaptiveGuideColor = value;
                    kMpJ().AdaptiveGuideColor = value;
                    QMnG();
                }
            }
        }

        public void VMnk()
        {
            pMSf(true);
            GMNj(true);
        }

        public void lMn3()
        {
            // Runs only qMpP().Oyq9(), the last step that DMnE and MMnI also end with.
            qMpP().Oyq9();
        }

        public void BMn1()
        {
            // Refreshes every guide cache field from pdN.Yd3 and copies the four guide colors onto
            // kMpJ(), then calls QMnG(true) so both refresh paths run whatever RenderGuidesInBack
            // currently holds.
            bytd = pdN.Yd3.RenderGuidesInBack;
            Xyt9 = pdN.Yd3.ShowGuideLocations;
            mytF = pdN.Yd3.GlobalGuideColor;
            kMpJ().GlobalGuideColor = mytF;
            aytV = pdN.Yd3.PageGuideColor;
            kMpJ().PageGuideColor = aytV;
            vytC = pdN.Yd3.PrintGuideColor;
            kMpJ().PrintGuideColor = vytC;
            oytD = pdN.Yd3.AdaptiveGuideColor;
            kMpJ().AdaptiveGuideColor = oytD;

            QMnG(true);
        }

        private void BMnK()
        {
            // hywg is disposed and set to null before GMNj(false), so no hywg built from the old
            // grid settings survives the rebuild.
            if (hywg != null) hywg.Dispose();
            hywg = null;

            GMNj(false);
        }

        public void dMnQ()
        {
            kMpJ().jy0M();
        }

        private void QMnG(bool all = false)
        {
            // bytd picks the path: with bytd true and all false only GMNj(false) runs; with bytd
            // false only kMpJ().MyTp() runs; with all true both run. Both views are invalidated in
            // every case.
            if (bytd || all)
                GMNj(false);
            if (!bytd || all)
                kMpJ().MyTp();
            uywo.Invalidate(false, false);
            pyw8.Invalidate(false, false);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private bool bMAK()
        {
            return xyt7;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void qMAQ(bool value)
        {
            // xyt7 lets the global and page guide getters report true even when their stored flags
            // are off. Setting it always refreshes, with no change check.
            xyt7 = value;
            QMnG();
        }

        public bool ShowGlobalGuides
        {
            get
            {
                // Shown when the stored flag or the bMAK() override is set, but hMzO() or lMj8()
                // can still hide them. Example: flag false, override true, hMzO() false and lMj8()
                // false gives true.
                if (!(pdN.Yd3.ShowGlobalGuides || bMAK()))
                    return false;
                if (hMzO())
                    return false;
                return !lMj8();
            }
            set
            {
                if (pdN.Yd3.ShowGlobalGuides != value || Lyto != value)
                {
                    Lyto = value;
                    pdN.Yd3.ShowGlobalGuides = value;
                    QMnG();
                }
            }
        }

        public bool ShowPageGuides
        {
            get
            {
                if (!(pdN.Yd3.ShowPageGuides || bMAK()))
                    return false;
                if (hMzO())
                    return false;

                return !lMj8();
            }
            set
            {
                if (pdN.Yd3.ShowPageGuides != value || Fyt8 != value)
                {
                    Fyt8 = value;

                    pdN.Yd3.ShowPageGuides = value;

                    QMnG();
                }
            }
        }

        public bool RenderGuidesInBack
        {
            get
            {
                return pdN.Yd3.RenderGuidesInBack;
            }
            set
            {
                if (pdN.Yd3.RenderGuidesInBack != value || bytd != value)
                {
                    bytd = value;
                    pdN.Yd3.RenderGuidesInBack = value;

                    // Passes all = true so that both GMNj(false) and kMpJ().MyTp() run. A plain
                    // QMnG() would refresh only the path chosen by the new bytd.
                    QMnG(true);
                }
            }
        }

        public bool ShowGuideLocations
        {
            get
            {
                return pdN.Yd3.ShowGuideLocations;
            }
            set
            {
                if (pdN.Yd3.ShowGuideLocations != value || Xyt9 != value)
                {
                    Xyt9 = value;
                    pdN.Yd3.ShowGuideLocations = value;

                    QMnG();
                }
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool wMAo()
        {
            return false;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void sMA8(bool value)
        {
            if (pdN.Yd3.dJr != value || LytH != value)
            {
                LytH = value;
                pdN.Yd3.dJr = value;
                // Uses the same either-differs check as the other setters, but follows it with
                // pMSf(true) and HMSh(null) instead of QMnG.
                pMSf(true);
                HMSh(null);
            }
        }

        public bool SnapToGuides
        {
            get { return pdN.Yd3.SnapToGuides; }
            // This is a plain pass-through to pdN.Yd3 with no cached field and no refresh call, so
            // changing it redraws nothing.
            set { pdN.Yd3.SnapToGuides = value; }
        }

        public bool LockGuides
        {
            get
            {
                return pdN.Yd3.LockGuides;
            }
            set
            {
                // There is no cached field here, so only the stored flag decides.
                // kMpJ().ayTr(true) runs before the QMnG redraw.
                if (pdN.Yd3.LockGuides != value)
                {
                    pdN.Yd3.LockGuides = value;
                    kMpJ().ayTr(true);
                    QMnG();
                }
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public nxAg.NxAU MMA2()
        {
            return pdN.Yd3.GlobalGuideColor;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void BMAf(nxAg.NxAU value)
        {
            if (pdN.Yd3.GlobalGuideColor != value || mytF != value)
            {
                mytF = value;
                pdN.Yd3.GlobalGuideColor = value;
                // This works like PrintGuideColor: it updates the cache, the store and kMpJ(),
                // then refreshes through QMnG.
                kMpJ().GlobalGuideColor = value;
                QMnG();
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public nxAg.NxAU wMAe()
        {
            return pdN.Yd3.PageGuideColor;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void LMAc(nxAg.NxAU value)
        {
            if (pdN.Yd3.PageGuideColor != value || aytV != value)
            {
                aytV = value;
                pdN.Yd3.PageGuideColor = value;
                kMpJ().PageGuideColor = value;
                QMnG();
            }
        }

        public bool SnapToObjects
        {
            get { return pdN.Yd3.SnapToObjects; }
            // Like SnapToGuides, this only writes pdN.Yd3, with no cache and no redraw.
            set { pdN.Yd3.SnapToObjects = value; }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool PMAU()
        {
            return pdN.Yd3.VJF;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void PMAY(bool value)
        {
            // Writes through only on a real change and mirrors the value into global::Quaratia.Events.SnapEvaluation.PaddingEnabled so both
            // stay equal.
            if (pdN.Yd3.VJF != value)
            {
                pdN.Yd3.VJF = value;
                global::Quaratia.Events.SnapEvaluation.PaddingEnabled = value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double OMAr()
        {
            return Dyt2;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void AMAp(double value)
        {
            // The value is kept only in Dyt2. It is not written to pdN.Yd3 and triggers no
            // refresh.
            Dyt2 = value;
        }

        public void DMnE()
        {
            // Ends any edit and clears the selection before the position check and the refresh.
            EndEdit(true);
            ClearSelection(true, false);
            // A negative X or Y from WMjv() calls HMnD() first. Then oMno() and qMpP().Oyq9() run,
            // the same pair that MMnI calls.
            if (WMjv().X < 0d || WMjv().Y < 0d)
            {
                HMnD();
            }
            oMno();
            qMpP().Oyq9();
        }

        /// <summary>
        /// Applies a changed canvas origin (xMrS) to the host and the scroll bars; unlike DMnE it
        /// leaves the text edit, the selection and the scroll position alone.
        /// </summary>
        public void MMnI()
        {
            oMno();
            qMpP().Oyq9();
        }
    }
}
