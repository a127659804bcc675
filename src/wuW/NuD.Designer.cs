namespace wuW
{
    using System;
    
    
    using System.Collections.Generic;
    
    
    public partial class NuD : Jqt.Jqv
    {
        
        private readonly List<GnV.JnP> sections = new List<GnV.JnP>();
        
        private fqX.Eqp filterSection;
        
        private GnV.JnP cornerRadiusControl;
        
        private GnV.JnP cornerVisibilityControl;
        
        private GnV.JnP primaryControl;
        
        private GnV.JnP secondaryControl;

        private GnV.JnP tertiaryControl;

        private r7m.d7w timelineEditor;

        private GnV.JnP timelineSection;

        private bool anyInInput;

        protected bool isUpdating;

        private System.Collections.Generic.List<YJv.oJ2> diagramObjects;

        private bool anyInSelection;

        private Tto.JnPProvider htlJ;

        private Eff.wfO Gtlu;

        private Eff.wfO Ttlq;

        private Eff.wfO Rtl4;

        private Eff.wfO UtlO;

        private bool allImages;

        private GnV.JnP Ntlx;

        private Qf6.QfZ ktla;

        private Htz.utm gtli;

        private Htz.utm mtlg;

        private Eff.wfO ptlP;

        private V0H.TextLabel Rtlk;

        private bool allShapes;

        private GnV.JnP Dtl1;

        private Htz.utm dtlK;

        private bool allTables;

        private GnV.JnP rtlG;

        private Eff.wfO ktlE;

        private Eff.wfO ptlI;

        private bool allTreeNodes;

        private GnV.JnP ptlZ;

        private Eff.wfO xtlC;

        private Eff.wfO treeRootRow;

        private bool allMenus;

        private GnV.JnP mtl7;

        private Eff.wfO Ytlo;

        private bool allTextFields;

        private GnV.JnP qtld;

        private Qf6.QfZ ztl9;

        private Htz.utm LtlH;

        private V0H.TextLabel FtlF;

        private Eff.wfO rtlV;

        private Qf6.QfZ Mtl2;

        private NuD.ColorEditorRow wtlf;

        private bool allScreenshots;

        private GnV.JnP jtle;

        private NuD.aeh screenshotHandler;

        private V0H.TextLabel htlN;

        private Eff.wfO OtlS;

        private R0q.G07 Ptln;

        private R0q.G07 WtlU;

        private R0q.G07 jtlY;

        private R0q.G07 Xtl6;

        private VnM.jni btlr;

        private Eff.wfO otlp;

        private nfA.afH StlX;

        private nfA.afH NtlA;

        private EHB.MHo ltlj;

        private Qf6.QfZ vtlL;

        private static NuD ti1;

        public NuD(hdw.Xdn client) : base(client)
        {
        }

        private void OnDiagramRefresh(object sender, System.EventArgs e)
        {
            if (Client.DCQI())
            {
                return;
            }
            isUpdating = true;
            Update(DiagramObjects);
            isUpdating = false;
        }
        
        protected override void cCDC()
        {
            System.IDisposable lockObject = BeginUpdateScope(true);
            try {
                AddSection(CreateFilterSection(), false);
                AddSection(CreateTimelineSection(), false);
                AddSection(PtEC(), false);
                AddSection(RtEd(), false);
                AddSection(mtEX(), false);
                AddSection(UtEc(), false);
                AddSection(dtEI(), false);
                AddSection(QtEH(), false);
                AddSection(WtEV(), false);
                AddSection(CreateScreenshotSection(), false);
                AddSection(itIW(), false);
                AddSection(CreateOpacityGroup(), true);
                AddSection(Mtkq(false), true);
                AddSection(TtIJ(), true);
                AddSection(CreateBorderGroup(), true);
                AddSection(CreateShadowGroup(), true);
                AddSection(xtIs(), true);
            }
            finally {
                if ((lockObject != null)) {
                    lockObject.Dispose();
                }
            }
        }
        
        protected override bool qCDV()
        {
            return true;
        }
        
        protected override bool HCD7()
        {
            return true;
        }
        
        private void AddSection(GnV.JnP section, bool register = true)
        {
            if (register)
            {
                ltPE(section);
            }
            AddControl(section, true);
            if ((section == gtIG().Yt49))
            {
                return;
            }
            sections.Add(section);
        }
        
        public void CtEg(bool visible)
        {
            System.IDisposable lockObject = BeginUpdateScope(true);
            try {
                List<GnV.JnP>.Enumerator b = sections.GetEnumerator();
                try {
                    for (; b.MoveNext(); ) {
                        b.Current.Visible = visible;
                    }
                }
                finally {
                    b.Dispose();
                }
                AtEG();
                if ((gtIG().Options != ptIl()) 
                            && visible) {
                    gtIG().Options = ptIl();
                    gtIG().SecondaryOptions = StIb();
                }
            }
            finally {
                if ((lockObject != null)) {
                    lockObject.Dispose();
                }
            }
        }
        
        public fqX.Eqp gtIG()
        {
            return this.filterSection;
        }
        
        private void SetFilterSection(fqX.Eqp value)
        {
            this.filterSection = value;
        }
        
        public GnV.JnP ptIl()
        {
            return this.cornerRadiusControl;
        }
        
        private void SetCornerRadiusControl(GnV.JnP value)
        {
            this.cornerRadiusControl = value;
        }
        
        public GnV.JnP StIb()
        {
            return this.cornerVisibilityControl;
        }
        
        private void SetCornerVisibilityControl(GnV.JnP value)
        {
            this.cornerVisibilityControl = value;
        }
        
        public GnV.JnP etIo()
        {
            return this.primaryControl;
        }
        
        public void mtI8(GnV.JnP a)
        {
            this.primaryControl = a;
        }
        
        public GnV.JnP jtI9()
        {
            return this.secondaryControl;
        }
        
        public void OtIH(GnV.JnP a)
        {
            this.secondaryControl = a;
        }
        
        public GnV.JnP VtIV()
        {
            return this.tertiaryControl;
        }
        
        public void PtI2(GnV.JnP a)
        {
            this.tertiaryControl = a;
        }
        
        private GnV.JnP CreateFilterSection()
        {
            Eff.wfO visibilityToggle;
            SetFilterSection(new fqX.Eqp(Client, false, ktPt(uvO.Hv0.color_adjust, Quaratia.Constants.PName.IMAGE_FILTER, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Panel, hVv.VV2.DT1g(wxDc.FxDB.bJku(62640)), "", false)));
            visibilityToggle = StPd(Quaratia.Constants.PName.VISIBLE, uvO.Hv0.hide, true, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(37346)));
            visibilityToggle.QsQA(uvO.Hv0.show);
            visibilityToggle.Margin = new global::Quaratia.RectD(0d, 5d, 12d, 5d);
            visibilityToggle.rsEJ(true);
            gtIG().Xt4H = visibilityToggle;
            R0q.G07 cornerRadius = xtPF(0L, 10000L, 29d, Quaratia.Constants.PName.CORNER_RADIUS, null, Quaratia.Platform.ControlSize.Regular, false, null);
            gtIG().Options = cornerRadius;
            SetCornerRadiusControl(cornerRadius);
            EHB.MHo cornerVisibility = Rtgz(Quaratia.Constants.PName.CORNER_VISIBILITY, "");
            gtIG().SecondaryOptions = cornerVisibility;
            SetCornerVisibilityControl(cornerVisibility);
            return ((Lq1.Eq5)(gtIG().Yt49));
        }
        
        protected override void gCDc()
        {
            otI5().Capabilities = Client.Capabilities;
            base.gCDc();
        }
        
        public r7m.d7w otI5()
        {
            return this.timelineEditor;
        }
        
        private void SetTimelineEditor(r7m.d7w value)
        {
            this.timelineEditor = value;
        }
        
        private GnV.JnP CreateTimelineSection()
        {
            Tto.JnPProvider timeline;
            r7m.d7w editor;
            editor = new r7m.d7w();
            editor.Height = 69d;
            editor.Margin = new global::Quaratia.RectD(0d, 0d, 15d, 10d);
            SetTimelineEditor(editor);
            otI5().Ntm8(new System.EventHandler(OnTimelineEditorChanged));
            global::Quaratia.Platform.CollapsibleHeaderPanel z = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(62668)).ToUpper(), wxDc.FxDB.bJku(62712), false, false, -1, false);
            timeline = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Center, new global::Quaratia.RectD());
            timeline.Content = otI5();
            z.PEC(timeline);
            this.timelineSection = z;
            return this.timelineSection;
        }
        
        private void OnTimelineEditorChanged(object sender, System.EventArgs e)
        {
            if (isUpdating) {
                return;
            }
            Controller.Style.Lmup(otI5().xtmE());
            Controller.Style.TmuY(otI5().OtmK());
            Controller.Style.omue(otI5().otmZ());
            Controller.Style.imuS(otI5().GtmD());
        }
        
        private void LoadTimelineEditor()
        {
            otI5().Ftm7(Controller.Style.RmuN());
            otI5().ntmC(Controller.Style.amu5());
            otI5().ztmI(Controller.Style.Amur());
            otI5().TtmQ(Controller.Style.bmuU());
        }
        
        protected kxTi.KxTy Controller
        {
            get
            {
                return Client.Controller;
            }
        }
        
        protected PM6.RMZ DiagramEditor
        {
            get
            {
                return Client.Editor;
            }
        }
        
        public System.Collections.Generic.List<YJv.oJ2> DiagramObjects
        {
            get
            {
                return diagramObjects;
            }
            set
            {
                isUpdating = true;
                gtIG().DiagramObjects = value;
                System.Collections.Generic.List<YJv.oJ2> selection = Wgh.zgc.ITqD<YJv.oJ2>(LJz.DiagramObjectExtensions.FlattenLayers(value, true));
                diagramObjects = selection;
                hGr.jGI.gtAc(Client, selection);
                if ((selection.Count == 0))
                {
                    anyInSelection = false;
                    allImages = false;
                    allShapes = false;
                    allScreenshots = false;
                    allTextFields = false;
                    allTables = false;
                    allTreeNodes = false;
                    allMenus = false;
                    anyInInput = false;
                }
                else
                {
                    this.anyInInput = Wgh.zgc.WTqi<YJv.oJ2>(value, NuD.jn.dnx ?? (NuD.jn.dnx = new YgM.igb<YJv.oJ2, bool>(NuD.jn.dnw.dpq)));
                    anyInSelection = Wgh.zgc.WTqi<YJv.oJ2>(selection, NuD.jn.dny ?? (NuD.jn.dny = new YgM.igb<YJv.oJ2, bool>(NuD.jn.dnw.dpr)));
                    allImages = (Wgh.zgc.WTqi<YJv.oJ2>(selection, NuD.jn.dnz ?? (NuD.jn.dnz = new YgM.igb<YJv.oJ2, bool>(NuD.jn.dnw.dps))) == false);
                    allShapes = (Wgh.zgc.WTqi<YJv.oJ2>(selection, NuD.jn.doa ?? (NuD.jn.doa = new YgM.igb<YJv.oJ2, bool>(NuD.jn.dnw.dpt))) == false);
                    allScreenshots = (Wgh.zgc.WTqi<YJv.oJ2>(selection, NuD.jn.dob ?? (NuD.jn.dob = new YgM.igb<YJv.oJ2, bool>(NuD.jn.dnw.dpu))) == false);
                    allTextFields = (Wgh.zgc.WTqi<YJv.oJ2>(selection, NuD.jn.dod ?? (NuD.jn.dod = new YgM.igb<YJv.oJ2, bool>(NuD.jn.dnw.dpv))) == false);
                    allTables = (Wgh.zgc.WTqi<YJv.oJ2>(selection, NuD.jn.dof ?? (NuD.jn.dof = new YgM.igb<YJv.oJ2, bool>(NuD.jn.dnw.dpx))) == false);
                    allTreeNodes = (Wgh.zgc.WTqi<YJv.oJ2>(selection, NuD.jn.dog ?? (NuD.jn.dog = new YgM.igb<YJv.oJ2, bool>(NuD.jn.dnw.dpy))) == false);
                    if (allTreeNodes)
                    {
                        treeRootRow.Visible = (((Quaratia.DocumentModel.Objects.TreeNodeObject)Wgh.zgc.First<YJv.oJ2>(selection)).IsTreeRoot == false);
                    }
                    allMenus = (Wgh.zgc.WTqi<YJv.oJ2>(selection, NuD.jn.doh ?? (NuD.jn.doh = new YgM.igb<YJv.oJ2, bool>(NuD.jn.dnw.dpz))) == false);
                    if ((Wgh.zgc.WTqi<YJv.oJ2>(selection, NuD.jn.doi ?? (NuD.jn.doi = new YgM.igb<YJv.oJ2, bool>(NuD.jn.dnw.dqa))) == false) 
                                && (Wgh.zgc.First<YJv.oJ2>(selection).W0TY() is Quaratia.DocumentModel.Objects.MenuObject)) {
                        allMenus = true;
                    }
                }
                Update(DiagramObjects);
                isUpdating = false;
            }
        }
        
        private void UpdateScreenshotOptions(System.Collections.Generic.IEnumerable<YJv.oJ2> objects)
        {
            if (!allImages && allScreenshots)
            {
                screenshotHandler.sy9w(Wgh.zgc.First<YJv.oJ2>(DiagramObjects) as Quaratia.DocumentModel.Objects.Screenshot);
            }
        }
    }
}
