/*
 * Part of an editor canvas built on WUWq.GridDefinition: it holds the editor's view state, exposes
 * the selection and the diagram being edited, moves objects between diagrams and paints the canvas
 * layers. Lc1l passes its input to Qc1a, which copies the objects into a target diagram, offsets
 * each source group so the copies keep their on-screen place, and hands the whole move back as one
 * composite edit for ycM1 to run. Jc1k binds three paint layers to their handlers. The layer
 * painted by sc1P is also the host's invalidation recorder, and sc1P ends by calling EcUq, Cc1C
 * and Cc1z in that order. OcFR sets the preview object, which JcFP then prefers over the object
 * that dcOC finds.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace Lc1K
{
    public partial class Mc1u : WUWq.GridDefinition
    {
        /// <summary>
        /// First of the three paint layers built by Jc1k; it paints through lcUU.
        /// </summary>
        private gVTb iciB;
        /// <summary>
        /// Layer painted by Vc16; Ec17 sets its Scale to Zoom.
        /// </summary>
        private gVTb aciY;
        /// <summary>
        /// Layer painted by sc1P; unlike the other two it is created with its first flag false, and
        /// Jc1k installs it as the host's InvalidationRecorder.
        /// </summary>
        private gVTb cci3;
        /// <summary>
        /// Set by Ec17 in place of rescaling while Client.ValidateEditProvider is true.
        /// </summary>
        private bool uciG;
        private global::Geometry.Rect TciE;
        /// <summary>
        /// Preview object set by OcFR; while it is non-null, JcFP returns it instead of
        /// dcOC(fcbH()).
        /// </summary>
        private eI6b.FI6j Uciw;
        /// <summary>
        /// Cleared to null by OcFR whenever Uciw becomes null.
        /// </summary>
        public List<Guid> Dcit;
        private global::Quaratia.Geometry.Vector2D Icid;
        private EAkj.xAkT fcim;
        private global::Quaratia.Geometry.Vector2D Gcih;
        private bool Vcio;
        private EAkj.xAkT BciQ;
        private EAkj.xAkT jcif;
        private bool Aciv;
        private readonly List<global::Geometry.Rect> icin;
        private bool Ycie;
        private bool Vci0;
        private static bool xciW;
        private readonly List<global::Geometry.Rect> PciX;
        private bool jciZ;
        public static readonly global::Geometry.Size2D lciS;
        private static global::Quaratia.Geometry.Vector2D vciu;
        private bool NciK;
        private bool Xcil;
        private static global::Geometry.Size2D Vcia;
        private static global::Geometry.Size2D zcik;
        internal uckM.IckA ici7;
        internal readonly EclD.pcl7 RciD;
        internal readonly Mcke.fckn fciC;
        internal readonly XOFN.YOFg HciR;
        private YUp2.JUpJ Cci6;
        private readonly kVHJ EciP;
        private readonly TVHc Eci5;
        public readonly MU4H.IU49 qci4;
        internal readonly List<xcSS.tcSZ> Eci8;
        private ecly.jclI xciJ;
        private readonly lIy9.WeakEvent<UcSn.ycSv> tci2;
        private readonly pIyO.SimpleWeakEvent dcip;
        private readonly lIy9.WeakEvent<V15o.N15m<ReferenceDiagramObject>> Iciz;
        private readonly lIy9.WeakEvent<V15o.N15m<Repeater>> xcBx;
        private readonly pIyO.SimpleWeakEvent UcBr;
        private readonly lIy9.WeakEvent<V15o.N15m<ValueTuple<global::Geometry.Rect, GeometryEditType>>> wcBg;
        private readonly pIyO.SimpleWeakEvent ocBN;
        private readonly pIyO.SimpleWeakEvent QcBc;
        private bool ecBV;
        private bool xcBI;
        private bool ocBy;
        private bool GcB1;
        private bool AcBU;
        private zVPW.PVPe<eI6b.FI6j> qcBO;
        private readonly global::Caching.LruCache<global::Quaratia.Geometry.Vector2D, object> scBA;
        private readonly global::Caching.LruCache<global::Quaratia.Geometry.Vector2D, eI6b.FI6j> BcBM;
        private readonly global::Caching.LruCache<global::Quaratia.Geometry.Vector2D, eI6b.FI6j> ecBq;
        private qsM.MsA icBL;
        private readonly zVPW.PVPe<eI6b.FI6j> ycBF;
        private readonly List<global::Geometry.Rect> AcBs;
        private bool WcB9;
        private bool BcBH;
        private bool YcBT;
        /// <summary>
        /// Backing field of Diagram.
        /// </summary>
        private SIDp.xID2 AcBj;
        private bool dcBb;
        private readonly List<iVn9.sVns> xcBi;
        private readonly HashSet<iVn9.sVns> LcBB;
        private bool OcBY;
        private bool HcB3;
        private bool bcBG;
        private bool PcBE;
        private bool LcBw;
        private bool fcBt;
        private bool KcBd;
        private bool hcBm;
        private bool EcBh;
        private bool ucBo;
        private bool FcBQ;
        private bool EcBf;
        /// <summary>
        /// Backing field of Selection.
        /// </summary>
        private readonly HIz6.TopLevelObjectList FcBv;
        private bool lcBn;
        private bool ycBe;
        private KABK.fABu kcB0;
        private KABK.fABu vcBW;
        private GridStyle zcBX;
        private global::Geometry.Size2D dcBZ;
        private bool NcBS;
        private KABK.fABu gcBu;
        private bool McBK;
        private KABK.fABu rcBl;
        private bool vcBa;
        private bool DcBk;
        private bool HcB7;
        /// <summary>
        /// While true, Cc1C skips its ocUv call.
        /// </summary>
        private bool jcBD;
        private bool NcBC;
        private bool dcBR;
        private KABK.fABu AcB6;
        private KABK.fABu zcBP;
        private double UcB5;
        private bool ocB4;
        public global::Geometry.Rect KcB8;
        private static double qcBJ;
        private bool rcB2;
        private bool xcBp;
        private readonly pIyO.SimpleWeakEvent dcBz;
        private BcuX.BcuW EcYx;
        private bool TcYr;
        private bool scYg;
        public bool XcYN;
        private WcKk.RcKa RcYc;
        private wyy6.eyyR qcYV;
        private bool GcYI;
        private zUR5.xURP VcYy;
        private KUeR.rUeC ScY1;
        private bool bcYU;
        private bool ScYO;
        private bool hcYA;
        private global::Quaratia.Geometry.Vector2D DcYM;
        private global::Quaratia.Geometry.Vector2D wcYq;
        private global::Quaratia.Geometry.Vector2D JcYL;
        private global::Quaratia.Geometry.Vector2D McYF;
        private bool BcYs;
        private bool ScY9;
        private SIDp.xID2 UcYH;
        private bool DcYT;
        private MelsaVan.Project.PageGuides.RulerGuide zcYj;
        private bool YcYb;
        private bool vcYi;
        private global::Geometry.Rect hcYB;
        private EAkj.xAkT KcYY;
        private string mcY3;
        private global::Geometry.Rect EcYG;
        private global::Geometry.Rect AcYE;
        private G1Ch.m1Cm jcYw;
        private global::Quaratia.Geometry.Vector2D VcYt;
        internal bool icYd;
        private bool OcYm;
        private bool ScYh;
        private bool tcYo;
        internal global::Quaratia.Geometry.Vector2D pcYQ;
        internal global::Quaratia.Geometry.Vector2D dcYf;
        private global::Quaratia.Geometry.Vector2D GcYv;
        private ecly.jclI pcYn;
        private global::Quaratia.Geometry.Vector2D ccYe;
        private global::Quaratia.Geometry.Vector2D CcY0;
        private ecly.jclI IcYW;
        private eI6b.FI6j mcYX;
        private bool WcYZ;
        private global::Quaratia.Geometry.Vector2D gcYS;
        private double bcYu;
        private bool QcYK;
        private XOFN.YOFg LcYl;
        /// <summary>
        /// Backing field of acjm; Ccjf falls back to Diagram when it is null, and Ucjn reads a
        /// panel from it only when it is a SyMy.ByMI.
        /// </summary>
        private SIDp.xID2 FcYa;
        private global::Quaratia.Geometry.Vector2D hcYk;
        private pIyO.SimpleWeakEvent dcY7;
        private bool OcYD;
        private global::Quaratia.Geometry.Vector2D tcYC;
        private ecly.jclI XcYR;
        private global::Quaratia.Geometry.Vector2D XcY6;
        private F1oj.o1oT KcYP;
        private zVPW.PVPe<eI6b.FI6j> ScY5;
        private global::Quaratia.Geometry.Vector2D mcY4;
        private bool lcY8;
        private global::Quaratia.Geometry.Vector2D ecYJ;
        private readonly zUR5.xURP dcY2;
        private static readonly double[] GcYp;
        private int VcYz;
        private int jc3x;
        private bool Pc3r;
        private int Xc3g;
        private bool uc3N;
        private int uc3c;
        private double wc3V;
        private readonly zUR5.xURP Wc3I;
        private bool Rc3y;
        private double Dc31;
        private double zc3U;
        private global::Quaratia.Geometry.Vector2D Nc3O;
        private bool pc3A;
        private readonly double[] hc3M;
        private List<wyy6.eyyR.f1er> Lc3q;
        private List<wyy6.eyyR.h1n8> Qc3L;
        private qVTE Gc3F;
        private bool xc3s;
        private readonly lIy9.WeakEvent<V15o.N15m<R1w1.D1wy>> zc39;
        private pIyO.SimpleWeakEvent cc3H;
        private DynamicPanel bc3T;
        internal static Mc1u pFSi;

        /// <summary>The widgets selected in the editor.</summary>
        public HIz6.TopLevelObjectList Selection
        {
            get { return FcBv; }
        }

        /// <summary>The diagram the editor shows.</summary>
        public SIDp.xID2 Diagram
        {
            get { return AcBj; }
        }

        /// <summary>The inner diagram opened for editing (a panel state, say); null while the page's own diagram is edited.</summary>
        public SIDp.xID2 acjm()
        {
            return FcYa;
        }

        /// <summary>The diagram edits go to: the opened inner diagram, else the page's own.</summary>
        public SIDp.xID2 Ccjf()
        {
            return FcYa ?? Diagram;
        }

        /// <summary>The control host that scrolls the editor's view.</summary>
        public Quaratia.UI.Controls.ControlHost Hcsj()
        {
            return HciR.Host;
        }

        /// <summary>The dynamic panel whose state diagram is opened for editing, or null.</summary>
        public DynamicPanel Ucjn()
        {
            // Any other diagram type, or a null FcYa, makes the cast fail and the method return
            // null.
            SyMy.ByMI panelDiagram = FcYa as SyMy.ByMI;
            if (panelDiagram == null)
            {
                return null;
            }
            return panelDiagram.dyMB();
        }

        /// <summary>
        /// Builds the move with no layer, no index and no filter, then runs it at once through
        /// ycM1.
        /// </summary>
        public void Lc1l(IEnumerable<eI6b.FI6j> objects, SIDp.xID2 targetDiagram)
        {
            ycM1(Qc1a(objects, targetDiagram, null, -1, null), true);
        }

        /// <summary>
        /// Builds the move but does not apply it. The objects are copied through KcO5, remapped for
        /// the target by dyxi, and each source group gets an offset through YcFh. Then come the
        /// position edit YcFh may have built, the removal of the originals, the add of the copies
        /// and, when index is not -1, an ordering edit.
        /// </summary>
        public v1Gq.CompositeEdit Qc1a(IEnumerable<eI6b.FI6j> objects, SIDp.xID2 targetDiagram, Layer layer = null, int index = -1, IEnumerable<eI6b.FI6j> extraObjects = null)
        {
            // Shared by reference with YcFh, which reads oldToNew and newObjects and may fill
            // stayInSamePlaceInEditor.
            se state = default;
            state.targetDiagram = targetDiagram;
            v1Gq.CompositeEdit commands = new v1Gq.CompositeEdit(Array.Empty<R1w1.D1wy>());
            // Turned into a list because objects is read several times: by First, KcO5,
            // GroupByDiagram and hcMq.
            objects = eVaz.mVap.lVD1(objects);
            // The first object's diagram is both the copy source and the frame every offset below
            // is measured in.
            SIDp.xID2 sourceDiagram = lyUF.QyUL.jyU9(eVaz.mVap.First(objects)).Diagram;
            Guid[] ids;
            ayq1.iyqy copy = KcO5(sourceDiagram, objects, false, out ids, true, true);
            state.oldToNew = new Dictionary<eI6b.FI6j, eI6b.FI6j>();
            // dyxi fills state.oldToNew while remapping the copied objects for the target.
            IEnumerable<eI6b.FI6j> newObjects = copy.Diagram.DiagramObjects.dyxi(state.targetDiagram.FORD(), state.oldToNew, true);
            if (extraObjects != null)
            {
                // With extraObjects given, only the new objects that IntersectFrom keeps against
                // it are added.
                newObjects = eIpl.DiagramObjectExtensions.IntersectFrom(newObjects, extraObjects);
            }
            state.newObjects = eVaz.mVap.hVCN(newObjects);
            HyA8.lyA4 targetShape = state.targetDiagram as HyA8.lyA4;
            bool targetIsShape = targetShape != null;
            // Position of the target shape in the source diagram's frame, or zero when the target
            // is not a shape.
            global::Quaratia.Geometry.Vector2D targetOffset = targetIsShape ? targetShape.CyMx() + targetShape.FLRY(sourceDiagram) : global::Quaratia.Geometry.Vector2D.Zero;
            state.stayInSamePlaceInEditor = null;
            // Groups already in the target diagram are skipped, so they get no offset.
            foreach (sVPy.lVPc<SIDp.xID2, eI6b.FI6j> group in eIpl.DiagramObjectExtensions.GroupByDiagram(objects))
            {
                SIDp.xID2 groupDiagram = group.Key;
                if (wORE.RORG.op_Equality(groupDiagram, state.targetDiagram))
                {
                    continue;
                }
                IEnumerable<eI6b.FI6j> groupObjects = group.Group;
                HyA8.lyA4 sourceShape = groupDiagram as HyA8.lyA4;
                bool sourceIsShape = sourceShape != null;
                global::Quaratia.Geometry.Vector2D sourceOffset = sourceIsShape ? sourceShape.CyMx() + sourceShape.FLRY(sourceDiagram) : global::Quaratia.Geometry.Vector2D.Zero;
                global::Quaratia.Geometry.Vector2D correction = global::Quaratia.Geometry.Vector2D.Zero;
                // Under TcbS() both offsets become relative to their roots, found by FyA5, by
                // subtracting each root's qyMS. When the two roots differ, the correction also
                // takes zcbQ().LocationInDiagram plus the source root's qyMS.
                if (TcbS())
                {
                    SyMy.ByMI sourceRoot = pyA7.AyAk.FyA5(sourceShape);
                    SyMy.ByMI targetRoot = pyA7.AyAk.FyA5(targetShape);
                    sourceOffset = sourceOffset - sourceRoot.qyMS;
                    targetOffset = targetOffset - targetRoot.qyMS;
                    if (wORE.RORG.op_Inequality(sourceRoot, targetRoot))
                    {
                        correction = zcbQ().LocationInDiagram + sourceRoot.qyMS;
                    }
                }
                // Worked cases with no correction: source at (100,50) and target at (30,20) shift
                // by (70,30). A target-only shape shifts by (-30,-20). A source-only shape shifts
                // by (100,50). A group with neither is left unchanged.
                if (sourceIsShape && targetIsShape)
                {
                    // When hICx returns a shape for the two diagrams, its position in the source
                    // frame is added to the correction and taken off the shift.
                    HyA8.lyA4 common = groupDiagram.hICx(state.targetDiagram) as HyA8.lyA4;
                    if (common != null)
                    {
                        correction = correction + (common.CyMx() + common.FLRY(sourceDiagram));
                    }
                    YcFh(groupObjects, sourceOffset - targetOffset - correction, ref state);
                }
                else if (targetIsShape)
                {
                    YcFh(groupObjects, -targetOffset, ref state);
                }
                else if (sourceIsShape)
                {
                    YcFh(groupObjects, sourceOffset, ref state);
                }
            }
            // Added ahead of the removal and add so that its edit comes first. It stays null
            // unless YcFh set it.
            commands.Add((R1w1.D1wy)state.stayInSamePlaceInEditor);
            // The originals are removed, keeping all annotations (RetainAnn.All), before the
            // copies are added to the target at zero offset on the given layer.
            commands.Add(new R1w1.D1wy[]
            {
                hcMq(objects, true, RetainAnn.All),
                s1G4.ObjectsEditAction.CreateAddAction(state.newObjects, state.targetDiagram, layer, default(global::Quaratia.Geometry.Vector2D), null)
            });
            // An index of -1 means the copies keep the order the add action gives them.
            if (index != -1)
            {
                commands.Add((R1w1.D1wy)I1vw.K1vE.f1vd(state.targetDiagram, state.newObjects, index));
            }
            return commands;
        }

        /// <summary>
        /// Binds each layer to its paint handler and makes cci3 the host's invalidation recorder,
        /// so cci3 must exist before the host records invalidations.
        /// </summary>
        private void Jc1k()
        {
            iciB = new gVTb(this, lLQ0.ELQe.ULf1(194956), lcUU, true, false);
            aciY = new gVTb(this, lLQ0.ELQe.ULf1(16560), Vc16, true, false);
            cci3 = new gVTb(this, lLQ0.ELQe.ULf1(194980), sc1P, false, false);
            Hcsj().InvalidationRecorder = cci3;
        }

        /// <summary>
        /// Rescales aciY to the current Zoom and calls WcU2. While Client.ValidateEditProvider is
        /// true it only sets uciG and returns.
        /// </summary>
        private void Ec17()
        {
            if (Client.ValidateEditProvider)
            {
                uciG = true;
                return;
            }
            aciY.Scale = Zoom;
            WcU2();
        }

        /// <summary>
        /// Copies the editor's mask settings, Zoom and the window's ContentScale into a new
        /// RenderContext. The platform preference from G1pF() is applied only when applyPreference
        /// is true and U16i accepts it.
        /// </summary>
        internal cyNs.RenderContext uc1D(xAkU.PAk1 graphics, bool applyPreference = false)
        {
            cyNs.RenderContext options = new cyNs.RenderContext(graphics, false, false, null);
            options.MaskHiddenObjects = MaskHiddenObjects;
            options.tyNm(MaskMasters);
            options.MaskDynamicPanels = MaskDynamicPanels;
            options.MaskRepeaters = MaskRepeaters;
            options.MaskHyperlinks = MaskHyperlinks;
            options.MaskImageMaps = MaskImageMaps;
            options.MyN6(dcsK());
            options.hyN4(applyPreference && global::Quaratia.Platform.PlatformEnumExtensions.U16i(B12G.C123.G1pF()));
            options.vyN2(ycT3());
            options.wycx(((AppUI.IAppWindow)Client.KLnS()).ContentScale);
            options.JycN(Zoom);
            options.BycU(true);
            return options;
        }

        /// <summary>
        /// Overlay paint that sc1P calls. TcUO runs before the early exit on hcbh() or YcbB().
        /// Inside the vcOf scope, ocUv is skipped while jcBD is set.
        /// </summary>
        private void Cc1C(object sender, f1JK.i1Ju args)
        {
            if (wORE.RORG.op_Equality(Diagram, null))
            {
                return;
            }
            xAkU.PAk1 graphics = args.a1Jl();
            TcUO(graphics, false);
            if (hcbh() || YcbB())
            {
                return;
            }
            using (IDisposable scope = vcOf(graphics, true))
            {
                if (!jcBD)
                {
                    ocUv(graphics);
                }
                // Per-item adorners are drawn only when mcHA() is from 1 to 10. A value of 0 or 11
                // draws none.
                if (mcHA() > 0 && mcHA() <= 10)
                {
                    foreach (eI6b.FI6j item in Selection)
                    {
                        // Items without an adorner from Scsf() are skipped.
                        acE5.MasterOverlayManager.eVTf adorner = Scsf().ycwg(item);
                        if (adorner != null)
                        {
                            adorner.KLZy(graphics);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a vertical and a horizontal dashed line through the diagram origin, each running
        /// across the full viewport.
        /// </summary>
        private void Mc1R(xAkU.PAk1 graphics)
        {
            global::Geometry.Rect viewport = Hcsj().ViewportBounds;
            global::Geometry.Rect marker = new global::Geometry.Rect(0d, 0d, 3d, 3d);
            // The 3-by-3 rect at 0,0 is mapped through JASx, and its X and Y place the two lines.
            global::Geometry.Rect origin = eAZd.PAZt.JASx(marker.mFcV(), graphics);
            // Graphics state is saved before hFgC and restored by XFg0 at the end, so what changes
            // in between does not reach later drawing.
            xAkA.tAkO savedState = graphics.Save();
            graphics.hFgC();
            AxShape.AxLinePen pen = new AxShape.AxLinePen(KABK.fABu.PAEJ(), 1d);
            global::Quaratia.Platform.PlatformEnumExtensions.e16L(pen, LineStyle.MediumDash);
            graphics.GFgX(pen, origin.X, viewport.Y, origin.X, viewport.Bottom);
            graphics.GFgX(pen, viewport.X, origin.Y, viewport.Right, origin.Y);
            graphics.XFg0(savedState);
        }

        /// <summary>
        /// Paint handler of aciY. It renders through DcUh with a context from uc1D that applies the
        /// preference. It does nothing when there is no Diagram or jc9j() is true.
        /// </summary>
        private void Vc16(object sender, f1JK.i1Ju args)
        {
            if (wORE.RORG.op_Equality(Diagram, null) || jc9j())
            {
                return;
            }
            using (IDisposable scope = vcOf(args.a1Jl(), true))
            {
                cyNs.RenderContext options = uc1D(ucU9(args.a1Jl()), true);
                List<eI6b.FI6j> objects;
                // When dcsK() holds and Wcs3().mca9() is false, only the objects from
                // Wcs3().ccaq() are passed; otherwise null is passed.
                if (dcsK() && !Wcs3().mca9())
                {
                    objects = Wcs3().ccaq();
                }
                else
                {
                    objects = null;
                }
                DcUh(options, objects, false);
            }
        }

        /// <summary>
        /// Paint handler of cci3, the invalidation recorder. EcUS always runs first. When YcbB() is
        /// true, only BcnF and the three trailing handlers run.
        /// </summary>
        private void sc1P(object sender, f1JK.i1Ju args)
        {
            EcUS(args.a1Jl());
            if (YcbB())
            {
                dcst().BcnF();
                EcUq(sender, args);
                Cc1C(sender, args);
                Cc1z(sender, args);
                return;
            }
            // hcbh() stops painting unless Xcbt() is also true.
            if (wORE.RORG.op_Equality(Diagram, null) || (hcbh() && !Xcbt()) || jc9j())
            {
                return;
            }
            xAkU.PAk1 graphics = args.a1Jl();
            using (IDisposable scope = vcOf(graphics, true))
            {
                if (!hcTO())
                {
                    fc15(graphics);
                }
                // Hot zones are painted only when neither dcsK() nor lcsk() holds. The HotZones of
                // ics0() come first, then the zones that CcUK collects by level.
                if (!dcsK() && !lcsk())
                {
                    foreach (ecly.jclI zone in QcKz.KcKp.Visible(ics0().HotZones))
                    {
                        zone.KLZy(graphics);
                    }
                    // A SortedDictionary keeps the levels in ascending key order. The same
                    // dictionary is then passed to WcUa.
                    SortedDictionary<int, List<ecly.jclI>> zonesByLevel = new SortedDictionary<int, List<ecly.jclI>>();
                    if (!Bcum.mcud.lcuh(McTM()))
                    {
                        CcUK(graphics, zonesByLevel);
                        foreach (ecly.jclI zone in QcKz.KcKp.Visible((IDictionary<int, List<ecly.jclI>>)zonesByLevel))
                        {
                            zone.KLZy(graphics);
                        }
                    }
                    if (Bcum.mcud.Wcun(McTM()))
                    {
                        WcUa(graphics, zonesByLevel);
                    }
                }
                dcst().BcnF();
                if (!rcjM() && !dcsK() && !lcsk())
                {
                    // The hover highlight is skipped when Wcun holds for McTM(), when
                    // Client.VLe1() is true, or when FcbV() exists and its qLkn() is true.
                    if (!Bcum.mcud.Wcun(McTM()) && !Client.VLe1() && !(FcbV() != null && FcbV().qLkn()))
                    {
                        sf hover = new sf();
                        hover.topObject = JcFP();
                        // The hovered object must exist, must not be excluded by pcAb and must
                        // pass the LIpu tree check.
                        if (wORE.RORG.op_Inequality(hover.topObject, null)
                            && !pcAb(hover.topObject, false, false)
                            && !qIpQ.WidgetTreeExtensions.LIpu(hover.topObject))
                        {
                            if (HciR.YOs7() || wORE.RORG.op_Inequality(scFC(), null))
                            {
                                bcUE(graphics, eVaz.mVap.yVDZ(hover.topObject));
                            }
                            if (B12G.C123.C1p1() && !B12G.C123.t1pO())
                            {
                                // hover is a closure object whose eyl predicate can read
                                // topObject; it filters Selection down to the items drawn against
                                // the hover.
                                List<eI6b.FI6j> selected = eVaz.mVap.lVD1(eVaz.mVap.CVkx(Selection, new LVaf.gVah<eI6b.FI6j, bool>(hover.eyl)));
                                if (selected.Count > 0)
                                {
                                    // Draws from the outline of those selected items to the
                                    // hovered object's bounds shifted by zcj5().
                                    ycUw(graphics, eIpl.DiagramObjectExtensions.OutlineBounds(selected), hover.topObject.BoundingRect + zcj5(), true, true);
                                }
                            }
                        }
                    }
                }
                scUG(graphics);
                McTM().NLkb(this, graphics);
                // vcTF().FcKC also paints only when McTM() is the same instance as vcTF().jcKR and
                // McTM().ScKT() is the same instance as FcKC.
                if (ReferenceEquals(McTM(), vcTF().jcKR) && ReferenceEquals(McTM().ScKT(), vcTF().FcKC))
                {
                    vcTF().FcKC.NLkb(this, graphics);
                }
                if (TcbS())
                {
                    // Given a new, empty level dictionary each time TcbS() holds.
                    FcUD(graphics, new SortedDictionary<int, List<ecly.jclI>>());
                }
            }
            // The same trailing sequence as the YcbB() path: EcUq, then Cc1C, then Cc1z.
            EcUq(sender, args);
            Cc1C(sender, args);
            Cc1z(sender, args);
            // Callouts are painted only while the host has an InvalidationRecorder and
            // owv(Callouts) is false.
            if (Hcsj().InvalidationRecorder != null && !eVaz.mVap.owv(Hcsj().Callouts))
            {
                Hcsj().PaintCallouts(args);
            }
        }

        private eI6b.FI6j scFC()
        {
            return Uciw;
        }

        /// <summary>
        /// Clears PreviewSelectionDiagramOverride on the previous object if it was a DynamicPanel,
        /// stores the new value, clears Dcit when the value is null, then calls WcU2.
        /// </summary>
        public void OcFR(eI6b.FI6j value)
        {
            DynamicPanel previousPanel = Uciw as DynamicPanel;
            if (previousPanel != null)
            {
                previousPanel.PreviewSelectionDiagramOverride = null;
            }
            if (TcbS())
            {
                // Under TcbS() a value is dropped to null unless it is zcbQ() itself or IVRU finds
                // zcbQ() in its RI8r(). Either way the previous panel's override is already
                // cleared.
                if (wORE.RORG.op_Inequality(value, null)
                    && wORE.RORG.op_Inequality(value, zcbQ())
                    && !eVaz.mVap.IVRU(value.RI8r(), zcbQ()))
                {
                    value = null;
                }
            }
            Uciw = value;
            if (wORE.RORG.op_Equality(Uciw, null))
            {
                Dcit = null;
            }
            WcU2();
        }

        /// <summary>
        /// The preview object set by OcFR wins over the object that dcOC returns for fcbH().
        /// </summary>
        private eI6b.FI6j JcFP()
        {
            if (wORE.RORG.op_Inequality(scFC(), null))
            {
                return scFC();
            }
            return dcOC(fcbH());
        }

        /// <summary>
        /// Calls qc14 once for each Layer that qVk1 picks from the placed selected items, then
        /// calls Cc18 once over the whole placed list.
        /// </summary>
        private void fc15(xAkU.PAk1 graphics)
        {
            List<eI6b.FI6j> placed = eVaz.mVap.lVD1(eIpl.DiagramObjectExtensions.Placed(Selection));
            foreach (Layer layer in eVaz.mVap.qVk1<Layer>(placed))
            {
                qc14(graphics, layer, false);
            }
            Cc18(graphics, placed, false);
        }
    }
}
