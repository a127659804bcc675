/*
 * Builds a set of view commands (ShowRulers, ShowGrid, the guide and snapping toggles, and five
 * settings or guide-action commands) and registers them, each paired with text from VV2.DT1g, with
 * the object returned by UW5N. aW9z creates every command through TWHM, then passes them to SWog
 * in a fixed sequence, calling mWoP between groups. The rest of the file is a long run of
 * accessors over jxTc.fxTB fields. Each one has a public getter, written as a method or property,
 * and, in every pair shown, a private setter, so callers can read the stored values but only this
 * class can replace them.
 */
using wxDc;
using hVv;

namespace uxCs
{
    public partial class jxTz
    {
        /// <summary>
        /// Step order matters. Every command has to be assigned before the SWog calls further down,
        /// because those calls pass the properties' current values at that moment.
        /// </summary>
        private void aW9z()
        {
            // Only ShowGrid is tested. The twelve commands in this block are therefore created
            // together on the first call and left in place on later calls. ShowRulers is assigned
            // before ShowGrid, so the test only means the whole block is done once this block has
            // finished.
            if (ShowGrid == null)
            {
                // Each call in this block gives TWHM a vxT9 built from false plus either two null
                // CommandShortcut values or an AxKeys value. The casts on null choose the
                // constructor overload that takes two CommandShortcut arguments.
                ShowRulers = TWHM(FxDB.bJku(553338), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null), null, null, null, null);
                // The AxKeys members are joined with bitwise OR into one flags value. This vxT9
                // receives that single combined value in place of the two null shortcuts.
                ShowGrid = TWHM(FxDB.bJku(553362), new ixT2.vxT9(false, Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control), null, null, null, null);
                SnapToGrid = TWHM(FxDB.bJku(553382), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null), null, null, null, null);
                ShowGlobalGuides = TWHM(FxDB.bJku(553406), new ixT2.vxT9(false, Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt), null, null, null, null);
                ShowPageGuides = TWHM(FxDB.bJku(553442), new ixT2.vxT9(false, Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt), null, null, null, null);
                ShowAdaptiveGuides = TWHM(FxDB.bJku(553474), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null), null, null, null, null);
                ShowPrintGuides = TWHM(FxDB.bJku(553514), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null), null, null, null, null);
                SnapToGuides = TWHM(FxDB.bJku(553548), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null), null, null, null, null);
                RenderGuidesInBack = TWHM(FxDB.bJku(553576), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null), null, null, null, null);
                LockGuides = TWHM(FxDB.bJku(553616), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null), null, null, null, null);
                ShowGuideLocations = TWHM(FxDB.bJku(553640), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null), null, null, null, null);
                SnapToObjects = TWHM(FxDB.bJku(553680), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null), null, null, null, null);
            }
            // These five commands sit outside the null test, so every call to aW9z replaces them
            // with new objects from TWHM. No vxT9 is given here: every argument after the text is
            // null.
            GridSettings = TWHM(FxDB.bJku(553710), null, null, null, null, null);
            CreateGuides = TWHM(FxDB.bJku(553738), null, null, null, null, null);
            DeleteAllGuides = TWHM(FxDB.bJku(553766), null, null, null, null, null);
            GuideSettings = TWHM(FxDB.bJku(553800), null, null, null, null, null);
            ObjectSnapSettings = TWHM(FxDB.bJku(553830), null, null, null, null, null);
            // XW5S receives a new ExTU, made from looked-up text and 0, before any registration
            // happens. Moving this below the SWog calls would change when it runs relative to
            // them.
            XW5S(new SxTg.ExTU(VV2.DT1g(FxDB.bJku(553870)), 0));
            // Each SWog call pairs a command with text from VV2.DT1g and a null third argument.
            // UW5N() is called again for every registration, and the calls run in the order
            // written here.
            UW5N().SWog(ShowRulers, VV2.DT1g(FxDB.bJku(553924)), null);
            UW5N().SWog(ShowAdaptiveGuides, VV2.DT1g(FxDB.bJku(553952)), null);
            // mWoP is called with the same value, PW8R, three times. This splits the fifteen SWog
            // calls into runs of two, three, eight and two.
            UW5N().mWoP(mxTP.VxTl.PW8R);
            UW5N().SWog(ShowGrid, VV2.DT1g(FxDB.bJku(553998)), null);
            UW5N().SWog(SnapToGrid, VV2.DT1g(FxDB.bJku(554022)), null);
            // GridSettings is a command rebuilt on every call, yet it is registered in the same
            // run as the two grid toggles kept from the first call.
            UW5N().SWog(GridSettings, VV2.DT1g(FxDB.bJku(554052)), null);
            UW5N().mWoP(mxTP.VxTl.PW8R);
            UW5N().SWog(ShowGlobalGuides, VV2.DT1g(FxDB.bJku(554090)), null);
            UW5N().SWog(ShowPageGuides, VV2.DT1g(FxDB.bJku(554132)), null);
            UW5N().SWog(ShowPrintGuides, VV2.DT1g(FxDB.bJku(554170)), null);
            UW5N().SWog(SnapToGuides, VV2.DT1g(FxDB.bJku(554210)), null);
            UW5N().SWog(LockGuides, VV2.DT1g(FxDB.bJku(554244)), null);
            // CreateGuides, DeleteAllGuides and GuideSettings close the guide run. All three are
            // fresh objects from the TWHM calls above.
            UW5N().SWog(CreateGuides, VV2.DT1g(FxDB.bJku(554272)), null);
            UW5N().SWog(DeleteAllGuides, VV2.DT1g(FxDB.bJku(554310)), null);
            UW5N().SWog(GuideSettings, VV2.DT1g(FxDB.bJku(554350)), null);
            UW5N().mWoP(mxTP.VxTl.PW8R);
            UW5N().SWog(SnapToObjects, VV2.DT1g(FxDB.bJku(554390)), null);
            UW5N().SWog(ObjectSnapSettings, VV2.DT1g(FxDB.bJku(554426)), null);
        }

        /// <summary>
        /// aWeb and aWeD form a getter and private setter pair over mWYw. Each following pair works
        /// the same way on its own field and has no logic besides the read or the assignment.
        /// </summary>
        public jxTc.fxTB aWeb()
        {
            return mWYw;
        }

        private void aWeD(jxTc.fxTB a)
        {
            mWYw = a;
        }

        public jxTc.fxTB vWeo()
        {
            return lWYt;
        }

        private void bWe8(jxTc.fxTB a)
        {
            lWYt = a;
        }

        public jxTc.fxTB XWe9()
        {
            return pWYh;
        }

        private void TWeH(jxTc.fxTB a)
        {
            pWYh = a;
        }

        /// <summary>
        /// Same read and private-write pattern, written as a property backed by DWYM instead of a
        /// pair of methods.
        /// </summary>
        public jxTc.fxTB TriggerMouseIxCommand
        {
            get
            {
                return DWYM;
            }
            private set
            {
                DWYM = value;
            }
        }

        public jxTc.fxTB LWef()
        {
            return VWYy;
        }

        private void MWe5(jxTc.fxTB a)
        {
            VWYy = a;
        }

        /// <summary>
        /// TriggerIxStyleEdit is backed by UWYT. Its value changes only through the private setter
        /// inside this class.
        /// </summary>
        public jxTc.fxTB TriggerIxStyleEdit
        {
            get
            {
                return UWYT;
            }
            private set
            {
                UWYT = value;
            }
        }

        public jxTc.fxTB pWeS()
        {
            return gWY0;
        }

        private void cWen(jxTc.fxTB a)
        {
            gWY0 = a;
        }

        public jxTc.fxTB pWeY()
        {
            return fWYv;
        }

        private void GWe6(jxTc.fxTB a)
        {
            fWYv = a;
        }

        /// <summary>
        /// ERROR is another private-set property, over qWYs. Its getter returns whatever value was
        /// last assigned through that setter.
        /// </summary>
        public jxTc.fxTB ERROR
        {
            get
            {
                return qWYs;
            }
            private set
            {
                qWYs = value;
            }
        }

        public jxTc.fxTB MWeA()
        {
            return wWYm;
        }

        private void FWej(jxTc.fxTB a)
        {
            wWYm = a;
        }

        public jxTc.fxTB fWez()
        {
            return FWYW;
        }

        private void zWcw(jxTc.fxTB a)
        {
            FWYW = a;
        }

        public jxTc.fxTB VWch()
        {
            return AWYB;
        }

        private void BWcM(jxTc.fxTB a)
        {
            AWYB = a;
        }

        public jxTc.fxTB bWcT()
        {
            return oWYJ;
        }

        private void GWc0(jxTc.fxTB a)
        {
            oWYJ = a;
        }

        public jxTc.fxTB uWcs()
        {
            return kWYu;
        }

        private void JWcm(jxTc.fxTB a)
        {
            kWYu = a;
        }

        /// <summary>
        /// yWcB and EWcJ pair over FWYq. Like every accessor in this file, no check is made on the
        /// value passed to the setter.
        /// </summary>
        public jxTc.fxTB yWcB()
        {
            return FWYq;
        }

        private void EWcJ(jxTc.fxTB a)
        {
            FWYq = a;
        }

        public jxTc.fxTB FWcq()
        {
            return hWY4;
        }

        private void vWc4(jxTc.fxTB a)
        {
            hWY4 = a;
        }

        public jxTc.fxTB XWcR()
        {
            return mWYO;
        }

        private void yWcx(jxTc.fxTB a)
        {
            mWYO = a;
        }

        public jxTc.fxTB qWci()
        {
            return EWYR;
        }

        private void rWcg(jxTc.fxTB a)
        {
            EWYR = a;
        }

        public jxTc.fxTB YWck()
        {
            return oWYx;
        }

        private void nWc3(jxTc.fxTB a)
        {
            oWYx = a;
        }

        public jxTc.fxTB rWcK()
        {
            return kWYa;
        }

        private void mWcQ(jxTc.fxTB a)
        {
            kWYa = a;
        }

        public jxTc.fxTB nWcE()
        {
            return OWYi;
        }

        private void UWcI(jxTc.fxTB a)
        {
            OWYi = a;
        }

        /// <summary>
        /// MWcZ and kWcC read and write RWYg. Nothing ties this field to the commands built in aW9z
        /// within this file.
        /// </summary>
        public jxTc.fxTB MWcZ()
        {
            return RWYg;
        }

        private void kWcC(jxTc.fxTB a)
        {
            RWYg = a;
        }

        public jxTc.fxTB JWcD()
        {
            return nWYP;
        }

        private void qWc7(jxTc.fxTB a)
        {
            nWYP = a;
        }

        public jxTc.fxTB pWc8()
        {
            return EWYk;
        }

        private void hWcd(jxTc.fxTB a)
        {
            EWYk = a;
        }

        public jxTc.fxTB xWcH()
        {
            return aWY3;
        }

        private void EWcF(jxTc.fxTB a)
        {
            aWY3 = a;
        }

        public jxTc.fxTB pWc2()
        {
            return TWY1;
        }

        private void kWcf(jxTc.fxTB a)
        {
            TWY1 = a;
        }

        public jxTc.fxTB RWce()
        {
            return SWYK;
        }

        private void tWcc(jxTc.fxTB a)
        {
            SWYK = a;
        }

        public jxTc.fxTB UWcS()
        {
            return AWYQ;
        }

        private void OWcn(jxTc.fxTB a)
        {
            AWYQ = a;
        }

        public jxTc.fxTB RWcY()
        {
            return CWYG;
        }

        private void AWc6(jxTc.fxTB a)
        {
            CWYG = a;
        }

        /// <summary>
        /// AWcp returns wWYE, and pWcX is its private setter, matching the other method pairs.
        /// </summary>
        public jxTc.fxTB AWcp()
        {
            return wWYE;
        }

        private void pWcX(jxTc.fxTB a)
        {
            wWYE = a;
        }

        public jxTc.fxTB HWcj()
        {
            return QWYI;
        }

        private void WWcL(jxTc.fxTB a)
        {
            QWYI = a;
        }

        public jxTc.fxTB hWNw()
        {
            return tWYl;
        }

        private void QWNt(jxTc.fxTB a)
        {
            tWYl = a;
        }

        public jxTc.fxTB IWNM()
        {
            return jWYZ;
        }

        private void LWNy(jxTc.fxTB a)
        {
            jWYZ = a;
        }

        /// <summary>
        /// UWN0 reads kWYC the same way the other getters read their fields.
        /// </summary>
        public jxTc.fxTB UWN0()
        {
            return kWYC;
        }
    }
}
