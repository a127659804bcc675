/*
 * Exposes the grid, guide and snapping settings of this grid definition as properties that read
 * from and write through to ClientSettings, with most setters also keeping a copy of the value in
 * a field. A setter returns early only when both the stored setting and its field already hold the
 * new value; otherwise it updates both and refreshes. Grid changes refresh through EcAd, which
 * disposes the cached BciQ and calls UcUp(false). Guide changes refresh through qcAh, which picks
 * UcUp or HcsE().hcwj by jcBD and then calls COF6 on RciD and fciC. dcAG and kcAt reload the
 * fields from ClientSettings in bulk and refresh once.
 */
using Quaratia.Client;


namespace Lc1K
{
    public partial class Mc1u : WUWq.GridDefinition
    {
        public global::Geometry.Size2D GridSize
        {
            get
            {
                return ClientSettings.GridSize;
            }
            set
            {
                // The early exit needs both ClientSettings and dcBZ to match, so a field that has
                // drifted from the setting is still resynced and refreshed even when
                // ClientSettings already holds the value.
                if (ClientSettings.GridSize == value && this.dcBZ == value)
                    return;
                this.dcBZ = value;
                ClientSettings.GridSize = value;
               // EcAd disposes and clears BciQ before UcUp(false), so the object held before the
               // size change is not used afterwards through that field.
               EcAd();
            }
        }
        
        public Quaratia.Platform.GridStyle GridStyle
        {
            get
            {
                return ClientSettings.GridStyle;
            }
            set
            {
                if (ClientSettings.GridStyle == value && this.zcBX == value)
                    return;
                this.zcBX = value;
                ClientSettings.GridStyle = value;
                EcAd();
            }
        }

        public KABK.fABu GridDotColor
        {
            get
            {
                return ClientSettings.GridDotColor;
            }
            set
            {
                // The negated != is an equality test on the field, so this follows the same
                // both-must-match rule as the other setters.
                if (ClientSettings.GridDotColor == value && !(kcB0 != value))
                    return;
                this.kcB0 = value;
                ClientSettings.GridDotColor = value;
                EcAd();
            }
        }

        public KABK.fABu GridLineColor
        {
            get
            {
                return ClientSettings.GridLineColor;
            }
            set
            {
                if (ClientSettings.GridLineColor == value && !(vcBW != value))
                    return;
                this.vcBW = value;
                ClientSettings.GridLineColor = value;
                EcAd();
            }
        }

        public bool SnapToGrid
        {
            get
            {
                return ClientSettings.SnapToGrid;
            }
        }

        public bool ShowBackgroundStyles
        {
            get
            {
                return ClientSettings.ShowBackgroundStyles;
            }
        }

        /// <summary>
        /// Copies all four grid values into their fields and then calls EcAd once, so a bulk reload
        /// costs one refresh instead of the four that going through the setters would cause.
        /// </summary>
        public void dcAG()
        {
            this.kcB0 = ClientSettings.GridDotColor;
            this.vcBW = ClientSettings.GridLineColor;
            this.zcBX = ClientSettings.GridStyle;
            this.dcBZ = ClientSettings.GridSize;
            this.EcAd();
        }
        
        public bool ShowPrintGuides
        {
            get
            {
                // The getter reports guides only when the setting is on and DcTD() is false. The
                // setter stores the raw flag, so reading right after setting true can still return
                // false.
                if (!ClientSettings.ShowPrintGuides)
                    return false;
                return !this.DcTD();
            }
            set
            {
                if (ClientSettings.ShowPrintGuides == value && this.NcBS == value)
                    return;
                this.NcBS = value;
                ClientSettings.ShowPrintGuides = value;
                qcAh(false);
            }
        }
        
        public KABK.fABu PrintGuideColor
        {
            get
            {
                return ClientSettings.PrintGuideColor;
            }
            set
            {
                if (ClientSettings.PrintGuideColor == value && !(gcBu != value))
                    return;
                this.gcBu = value;
                ClientSettings.PrintGuideColor = value;
                // The new color is also pushed to the HcsE() object before the refresh.
                HcsE().PrintGuideColor = value;
                qcAh(false);
            }
        }
        
        public bool ShowAdaptiveGuides
        {
            get
            {
                if (!ClientSettings.ShowAdaptiveGuides)
                    return false;
                return !this.DcTD();
            }
            set
            {
                if (ClientSettings.ShowAdaptiveGuides == value && this.McBK == value)
                    return;
                this.McBK = value;
                ClientSettings.ShowAdaptiveGuides = value;
                qcAh(false);
                // Adaptive guides take an extra WcUJ(null) call after the usual guide refresh.
                this.WcUJ(null);
            }
        }

        public KABK.fABu AdaptiveGuideColor
        {
            get
            {
                return ClientSettings.AdaptiveGuideColor;
            }
            set
            {
                if (ClientSettings.AdaptiveGuideColor == value && !(rcBl != value))
                    return;
                rcBl = value;
                ClientSettings.AdaptiveGuideColor = value;
                HcsE().AdaptiveGuideColor = value;
                qcAh(false);
            }
        }

        public void GcAE()
        {
            // Calls wcOl(true) first, then UcUp(true).
            wcOl(true);
            UcUp(true);
        }

        public void FcAw()
        {
            ncsn().Ecnv();
        }

        public void kcAt()
        {
            jcBD = ClientSettings.RenderGuidesInBack;
            NcBC = ClientSettings.ShowGuideLocations;
            // Each chained assignment reads the color from ClientSettings into its field and hands
            // it to HcsE() in one statement.
            HcsE().GlobalGuideColor = AcB6 = ClientSettings.GlobalGuideColor;
            HcsE().PageGuideColor = zcBP = ClientSettings.PageGuideColor;
            HcsE().PrintGuideColor = gcBu = ClientSettings.PrintGuideColor;
            HcsE().AdaptiveGuideColor = rcBl = ClientSettings.AdaptiveGuideColor;
            // Forced because RenderGuidesInBack may have changed, so both refresh paths in qcAh
            // must run.
            qcAh(true);
        }

        private void EcAd()
        {
            EAkj.xAkT previous = this.BciQ;
            if (previous != null)
                previous.Dispose();
            this.BciQ = null;
            UcUp(false);
        }

        public void AcAm()
        {
            HcsE().fcwt();
        }
        

        /// <summary>
        /// With jcBD true only UcUp(false) runs, and with jcBD false only HcsE().hcwj() runs; force
        /// runs both. For example, jcBD false and force false calls hcwj alone. The two COF6 calls
        /// run in every case.
        /// </summary>
        private void qcAh(bool force = false)
        {
            if (jcBD || force)
                UcUp(false);
            if (!jcBD || force)
                HcsE().hcwj();
            RciD.COF6(false, false);
            fciC.COF6(false, false);
        }
        

        private bool CcHn() { return vcBa; }

        /// <summary>
        /// vcBa is ORed into the ShowGlobalGuides and ShowPageGuides getters, so setting it can
        /// show those guides even when their settings are off.
        /// </summary>
        public void pcHe(bool value) 
        {
            vcBa = value;
            qcAh(false);
        }

        public bool ShowGlobalGuides
        {
            get
            {
                // Visible when the setting or vcBa is on, unless hcbh() or DcTD() returns true.
                // For example, setting off, vcBa true and both checks false gives true.
                if (!ClientSettings.ShowGlobalGuides && !CcHn())
                    return false;
                if (hcbh())
                    return false;
                return !this.DcTD();
            }
            set
            {
                if (ClientSettings.ShowGlobalGuides == value && DcBk == value)
                    return;
                DcBk = value;
                ClientSettings.ShowGlobalGuides = value;
                qcAh(false);
            }
        }
        
        public bool ShowPageGuides
        {
            get
            {
                if (!ClientSettings.ShowPageGuides && !CcHn())
                    return false;
                if (hcbh())
                    return false;
                return !this.DcTD();
            }
            set
            {
                if (ClientSettings.ShowPageGuides == value && this.HcB7 == value)
                    return;
                this.HcB7 = value;
                ClientSettings.ShowPageGuides = value;
                qcAh(false);
            }
        }

        public bool RenderGuidesInBack
        {
            get
            {
                return ClientSettings.RenderGuidesInBack;
            }
            set
            {
                if (ClientSettings.RenderGuidesInBack == value && jcBD == value)
                    return;
                jcBD = value;
                ClientSettings.RenderGuidesInBack = value;
                // jcBD already holds the new value here, so qcAh(false) would refresh only the new
                // path. Forcing refreshes both the layer the guides leave and the one they enter.
                qcAh(true);
            }
        }

        public bool ShowGuideLocations
        {
            get
            {
                return ClientSettings.ShowGuideLocations;
            }
            set
            {
                if (ClientSettings.ShowGuideLocations == value && NcBC == value)
                    return;
                this.NcBC = value;
                ClientSettings.ShowGuideLocations = value;
                qcAh(false);
            }
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool vcHk() { return false; }
        
        public void acH7(bool isolate)
        {
            // Same both-must-match check, but isolation refreshes through wcOl(true) and
            // wcON(null) rather than qcAh.
            if (ClientSettings.IsolateActiveDiagram == isolate && dcBR == isolate)
                return;
            dcBR = isolate;
            ClientSettings.IsolateActiveDiagram = isolate;
            wcOl(true);
            wcON(null);
        }
        
        public bool SnapToGuides
        {
            get
            {
                return ClientSettings.SnapToGuides;
            }
            set
            {
                // Written straight to ClientSettings, with no field copy and no refresh.
                ClientSettings.SnapToGuides = value;
            }
        }
        
        public bool LockGuides
        {
            get
            {
                return ClientSettings.LockGuides;
            }
            set
            {
                // Only ClientSettings is compared, since lock state has no field copy. A change
                // calls HcsE().qcwT(true) before the guide refresh.
                if (ClientSettings.LockGuides == value)
                    return;
                ClientSettings.LockGuides = value;
                HcsE().qcwT(true);
                qcAh(false);
            }
        }

        public KABK.fABu icH5() { return ClientSettings.GlobalGuideColor; }

        public void ecH4(KABK.fABu color) 
        {
            if (ClientSettings.GlobalGuideColor == color && !(this.AcB6 != color))
                return;
            // Assigns from right to left: the field, then ClientSettings, then HcsE() all receive
            // color.
            HcsE().GlobalGuideColor = ClientSettings.GlobalGuideColor = this.AcB6 = color;
            qcAh(false);
        }

        public KABK.fABu dcHJ() { return ClientSettings.PageGuideColor; }

        public void gcH2(KABK.fABu color)
        {
            if (ClientSettings.PageGuideColor == color && !(this.zcBP != color))
                return;
            HcsE().PageGuideColor = ClientSettings.PageGuideColor = this.zcBP = color;
            qcAh(false);
        }
        
        public bool SnapToObjects
        {
            get
            {
                return ClientSettings.SnapToObjects;
            }
            set
            {
                ClientSettings.SnapToObjects = value;
            }
        }
        

        public bool gcTr() { return ClientSettings.SnapToPadding; }

        public void rcTg(bool snap)
        {
            if (ClientSettings.SnapToPadding == snap)
                return;
            ClientSettings.SnapToPadding = snap;
            // The padding flag is mirrored into wyy6.eyyR.Ty1R. No refresh follows.
            wyy6.eyyR.Ty1R = snap;
        }

        /// <summary>
        /// UcB5 lives only in this field and is never written to ClientSettings.
        /// </summary>
        public double LcTc() { return UcB5; }

        public void NcTV(double value) 
        {
            this.UcB5 = value;
        }

        /// <summary>
        /// Runs WcLV and WcM4, corrects negative scroll, then calls DcAX and ncsn().Ecnv() in that
        /// order.
        /// </summary>
        public void UcAo()
        {
            WcLV(true);
            WcM4(true, false);
            // zcA0 runs only when either coordinate is negative. For example, (-5, 10) triggers
            // it, while (0, 0) does not.
            if (ScrollLocation.X < 0.0 || ScrollLocation.Y < 0.0)
                zcA0();
            DcAX();
            ncsn().Ecnv();
        }
    }
}
