/*
 * Nested helpers of RMZ that apply pending selections to the editor, compare Pma items, and supply
 * small predicates, projections and drawing callbacks. gWb.syUq is the entry point: it hands the
 * pending objects, areas and extra objects to KyU4, or only the extra objects to fyUO, then clears
 * what it handled. KyU4 selects through fyUO, optionally pushes areas to the editor, and may
 * finally call XykR. The si class keeps one static instance next to static delegate-typed fields
 * whose signatures match its one-line instance methods. The classes sj through sr each carry a few
 * public fields that must be set before their single method runs.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using global::MelsaVanLib.Edits;
using bgW;
using bxAi;
using cSr;
using CxA6;
using global::MelsaVan.Models.Grid;
using exQj;
using GnV;
using GOm;
using gxqi;
using HgT;
using HxxX;
using Ix7j;
using Jm8;
using lxqj;
using LSO;
using MS3;
using nxAg;
using NxqP;
using oP8;
using rJw;
using rx7U;
using rYS;
using SxqS;
using vxqL = global::Geometry.Vector2D;
using wxDc;
using Xxsz;
using YgM;
using YJv;
using yxAb;
using yYd;
using HorizontalGuide = global::Quaratia.Events.SnapEvaluation.HorizontalGuide;
using VerticalGuide = global::Quaratia.Events.SnapEvaluation.VerticalGuide;
using SnappingLocation = global::Quaratia.Events.SnapEvaluation.SnappingLocation;

namespace PM6
{
    using System;
    using System.Collections.Generic;

    public partial class RMZ : GridTrackSizeList
    {
        private partial class gWb : VWR
        {
            /// <summary>
            /// KyU4 runs before the Clear calls because it enumerates these same collections, so
            /// clearing first would hand it empty sequences. When the first test fails, VyUi() is
            /// neither applied nor cleared.
            /// </summary>
            public void syUq(bool update)
            {
                if (Wgh.zgc.PTqx<oJ2>(syUx()))
                {
                    // uyUP travels as extraObjects, so it is selected together with the main
                    // objects, and update is forwarded unchanged.
                    KyU4(syUx(), VyUi(), uyUP, update);
                    syUx().Clear();
                    VyUi().Clear();
                    uyUP.Clear();
                }
                else if (Wgh.zgc.PTqx<oJ2>(uyUP))
                {
                    fyUO(uyUP, update);
                    uyUP.Clear();
                }
            }

            /// <summary>
            /// objects is replaced by the jTqX result first, and that same sequence feeds fyUO
            /// (merged with extraObjects by vTqG) and the panel and origin test below.
            /// </summary>
            void KyU4(IEnumerable<oJ2> objects, IEnumerable<Qxqy> areas, IEnumerable<oJ2> extraObjects = null, bool update = true)
            {
                objects = Wgh.zgc.jTqX<oJ2>(objects);
                fyUO(Wgh.zgc.vTqG<oJ2>(objects, extraObjects), update);
                // Areas reach IMSm and aMN4 only when update is true; with update false they are
                // ignored here.
                if (update)
                {
                    Editor.IMSm(Wgh.zgc.ITqD<Qxqy>(areas), null);
                    Editor.aMN4();
                }
                DynamicPanel dynamicPanel;
                // && binds tighter than ||, so this reads (UMzg and a DynamicPanel found and it
                // equals zMzx) or CheckOrigin(objects). CheckOrigin alone is enough to trigger
                // XykR, and the test runs whatever update is.
                if (Editor.UMzg() && Wgh.zgc.rTqR<DynamicPanel>(objects, out dynamicPanel) && dynamicPanel == Editor.zMzx() || Editor.CheckOrigin(objects))
                    Editor.AMpW().XykR();
            }

            void fyUO(IEnumerable<oJ2> objects, bool update = true)
            {
                // pMSf(true) is called before any SelectObject call, and before jTqX reshapes the
                // input.
                Editor.pMSf(true);
                objects = Wgh.zgc.jTqX<oJ2>(objects);
                // Only objects accepted by cyUR are passed to SelectObject. The others are skipped but
                // still take part in the kMST call below.
                foreach (oJ2 obj in Wgh.zgc.bTuF<oJ2>(objects, new igb<oJ2, bool>(this.cyUR)))
                    Editor.SelectObject(obj, false);
                // kMST gets the whole reshaped sequence, not only the objects that passed cyUR,
                // and only when update is true.
                if (update)
                    Editor.kMST(objects, null);
            }

            /// <summary>
            /// An object is accepted when IsSelected returns true for it and b0hR returns false.
            /// </summary>
            bool cyUR(oJ2 obj)
            {
                // && short-circuits, so b0hR is never evaluated for objects that IsSelected
                // rejects.
                return Editor.IsSelected(obj, false, false) && !obj.b0hR();
            }

            /// <summary>
            /// IzF reports whether the static Dzl is null. ezz returns Dzl without a check, so
            /// callers that need an instance should test IzF first.
            /// </summary>
            internal static bool IzF() => RMZ.gWb.Dzl == null;

            internal static RMZ.gWb ezz() => RMZ.gWb.Dzl;
        }

        /// <summary>
        /// Event data with one mutable Edit flag that starts false; a handler can set it for the
        /// raiser to read back.
        /// </summary>
        public class bWi : EventArgs
        {
            private bool edit;

            public bool Edit
            {
                get => edit;
                set => edit = value;
            }
        }

        public class MWM : IEqualityComparer<Pma>
        {
            /// <summary>
            /// Two items that both carry the Pma.BaseId identifier count as equal without calling
            /// SameObject. This also keeps the check symmetric for that identifier.
            /// </summary>
            public bool Equals(Pma x, Pma y)
            {
                // When only one of the two carries BaseId, or neither does, SameObject decides.
                if (x.Id == Pma.BaseId && y.Id == Pma.BaseId)
                    return true;
                return x.SameObject(y);
            }

            /// <summary>
            /// The hash uses only Id. SameObject must therefore never report equal for two items whose Id
            /// values hash differently, or hashed collections will miss matches.
            /// </summary>
            public int GetHashCode(Pma obj)
            {
                return obj.Id.GetHashCode();
            }
        }

        [Serializable]
        private sealed partial class si
        {
            /// <summary>
            /// The single instance, created once by the static constructor, on which the instance
            /// methods below can be called.
            /// </summary>
            public static readonly RMZ.si faa;
            /// <summary>
            /// Each static field's type matches one instance method, for example fab and fci both
            /// take JnP and return bool, and fae and fcm both map oJ2 to NxAU.
            /// </summary>
            public static igb<JnP, bool> fab;
            public static igb<DynamicPanel, bool> fac;
            public static igb<Zone, bool> fad;
            public static igb<oJ2, NxAU> fae;
            public static igS<NxAU, NxAU, NxAU> faf;
            public static igb<cYx, Qxqy> fag;
            public static igb<HorizontalGuide, txql> fah;
            public static igb<VerticalGuide, txql> fai;
            public static igb<DiagramMode, bool> faj;
            public static igb<DiagramMode, IEnumerable<Zone>> fak;
            public static igb<DiagramMode, bool> fal;
            public static igb<DiagramMode, bool> fam;
            public static igb<DiagramMode, bool> fan;
            public static igb<cYx, IEnumerable<oJ2>> fao;
            public static igb<oJ2, bool> fap;
            public static ag8<oJ2> faq;
            public static ag8<VectorShape> far;
            public static igb<oJ2, double> fas;
            public static igb<oJ2, bool> fat;
            public static igb<oJ2, KeyValuePair<oJ2, lxxp>> fau;
            public static igb<ReferenceDiagramObject, bool> fav;
            public static igb<ReferenceDiagramObject, bool> faw;
            public static igb<oJ2, KeyValuePair<oJ2, lxxp>> fax;
            public static igb<oJ2, KeyValuePair<oJ2, lxxp>> fay;
            public static igb<lxxp, SxqM> faz;
            public static igb<oJ2, KeyValuePair<oJ2, lxxp>> fba;
            public static igb<oJ2, KeyValuePair<oJ2, lxxp>> fbb;
            public static igb<oJ2, KeyValuePair<oJ2, lxxp>> fbc;
            public static igb<global::Quaratia.Diagram.Interface.PanelState, ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>> fbd;
            public static igb<VectorShape, int> fbe;
            public static igb<VectorShape, List<List<lxAZ>>> fbg;
            public static igb<List<lxAZ>, int> fbh;
            public static igb<int, int> fbi;
            public static igb<List<lxAZ>, int> fbj;
            public static igb<int, int> fbk;
            public static igb<VectorShape, bool> fbm;
            public static igb<lxAZ, bool> fbn;
            public static igb<VectorShape, bool> fbo;
            public static igb<VectorShape, bool> fbp;
            public static igb<VectorShape, CommandEditBase> fbq;
            public static igb<VectorShape, CommandEditBase> fbr;
            public static igb<VectorShape, CommandEditBase> fbs;
            public static igb<RulerGuideInfo, bool> fbt;
            public static igb<RulerGuideInfo, bool> fbu;
            public static igb<oJ2, bool> fbw;
            public static igb<oJ2, oJ2> fbx;
            public static igb<oJ2, bool> fby;
            public static igb<KeyValuePair<SnappingLocation, HorizontalGuide>, bool> fbz;
            public static igb<KeyValuePair<SnappingLocation, VerticalGuide>, bool> fca;
            public static igb<oJ2, bool> fcb;
            public static igb<IxExprAction, Block> fcc;
            public static igb<oJ2, bool> fcd;
            public static Action<oJ2> fce;
            public static igb<oJ2, bool> fcf;
            public static Action<oJ2> fcg;
            public static igb<oJ2, bool> fch;

            static si()
            {
                RMZ.si.faa = new RMZ.si();
            }

            internal bool fci(JnP c) => c is vOw;

            internal bool fcj(DynamicPanel p) => !p.InAllStatesMode;

            internal bool fck(Zone zone) => zone is DrawingHotZone;

            /// <summary>
            /// The alpha given to WithAlpha is cmok() times Opacity. If cmok() returns 0.8 and
            /// Opacity is 0.5, WithAlpha receives 0.4.
            /// </summary>
            internal NxAU fcm(oJ2 obj) => obj.Fill.Color.WithAlpha(obj.Fill.Color.cmok() * obj.Opacity);

            /// <summary>
            /// addedColor's own cmok() value is passed to imoM as the third argument, next to
            /// addedColor itself.
            /// </summary>
            internal NxAU fcn(NxAU shading, NxAU addedColor) => shading.imoM(addedColor, addedColor.cmok());

            /// <summary>
            /// A horizontal snapping line keeps one coordinate, Value, for both ends and varies only
            /// along X. Every coordinate is rounded half away from zero, so 2.5 becomes 3 and -2.5
            /// becomes -3.
            /// </summary>
            internal txql fcp(HorizontalGuide line) => new txql(new vxqL(global::Shared.Numerics.NumberExtensions.Round(line.Start(), 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(line.Value, 0, MidpointRounding.AwayFromZero)), new vxqL(global::Shared.Numerics.NumberExtensions.Round(line.End(), 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(line.Value, 0, MidpointRounding.AwayFromZero)));

            /// <summary>
            /// A vertical snapping line keeps Value for both ends and varies only along Y, with the
            /// same rounding as the horizontal case.
            /// </summary>
            internal txql fcq(VerticalGuide line) => new txql(new vxqL(global::Shared.Numerics.NumberExtensions.Round(line.Value, 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(line.Start(), 0, MidpointRounding.AwayFromZero)), new vxqL(global::Shared.Numerics.NumberExtensions.Round(line.Value, 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(line.End(), 0, MidpointRounding.AwayFromZero)));

            internal bool fcr(DiagramMode e) => e.wyi3();

            internal IEnumerable<Zone> fcs(DiagramMode e) => e.HotZones;

            internal bool fct(DiagramMode ext) => ext.CapturesInput;

            internal bool fcv(DiagramMode ext) => ext.IsBusy;

            /// <summary>
            /// This calls Paste and returns its result, so using it as a filter runs Paste once for
            /// each mode tested.
            /// </summary>
            internal bool fcw(DiagramMode ext) => ext.Paste();

            internal IEnumerable<oJ2> fcy(cYx diagram) => diagram.DiagramObjects;

            internal bool fcz(oJ2 obj) => !obj.Y0yS();

            internal bool fda(oJ2 o) => o.AllowConnectorPoints();

            /// <summary>
            /// fdy and fdz are the exact complement of this test and have identical bodies.
            /// </summary>
            internal bool fdb(VectorShape obj) => G2e.a2K.Svac(obj.Shape);

            /// <summary>
            /// Returns pWy1 of the object's Rect.
            /// </summary>
            internal double fdc(oJ2 box) => box.Rect.pWy1();

            /// <summary>
            /// The style is built from the PLACED property alone. The other pair builders differ
            /// only in the property set given to lxxp.Create.
            /// </summary>
            internal KeyValuePair<oJ2, lxxp> fde(oJ2 obj) => new KeyValuePair<oJ2, lxxp>(obj, lxxp.Create(obj.r00O().GetProps(new PName[] { PName.PLACED }), FxDB.bJku(75262), null, Quaratia.Platform.Controls.Capabilities.All));

            internal bool fdf(ReferenceDiagramObject rdo) => !rdo.IsBackground;

            internal bool fdg(ReferenceDiagramObject rdo) => rdo.IsBackground;

            /// <summary>
            /// fdh, fdl and fdn share this body, building the style from fxsm.GmWT.
            /// </summary>
            internal KeyValuePair<oJ2, lxxp> fdh(oJ2 obj) => new KeyValuePair<oJ2, lxxp>(obj, lxxp.Create(fxsm.GmWT(obj.r00O()), FxDB.bJku(75262), null, Quaratia.Platform.Controls.Capabilities.All));

            /// <summary>
            /// The property list is fxsm.NmWQ combined by STqI with ROTATION, and SelectProps takes
            /// those properties from r00O().
            /// </summary>
            internal KeyValuePair<oJ2, lxxp> fdi(oJ2 obj) => new KeyValuePair<oJ2, lxxp>(obj, lxxp.Create(obj.r00O().SelectProps(Wgh.zgc.STqI<PName>(fxsm.NmWQ, new PName[] { PName.ROTATION })), FxDB.bJku(75262), null, Quaratia.Platform.Controls.Capabilities.All));

            /// <summary>
            /// The cast throws InvalidCastException when zmJh() returns something that does not
            /// implement IPointQuad, so every style passed here must yield one.
            /// </summary>
            internal SxqM fdk(lxxp style) => ((nxqb.IPointQuad)style.zmJh()).gChW(style.Rotation);

            internal KeyValuePair<oJ2, lxxp> fdl(oJ2 obj) => new KeyValuePair<oJ2, lxxp>(obj, lxxp.Create(fxsm.GmWT(obj.r00O()), FxDB.bJku(75262), null, Quaratia.Platform.Controls.Capabilities.All));

            internal KeyValuePair<oJ2, lxxp> fdm(oJ2 obj) => new KeyValuePair<oJ2, lxxp>(obj, lxxp.Create(fxsm.CmW0(obj.r00O()), FxDB.bJku(75262), null, Quaratia.Platform.Controls.Capabilities.All));

            internal KeyValuePair<oJ2, lxxp> fdn(oJ2 obj) => new KeyValuePair<oJ2, lxxp>(obj, lxxp.Create(fxsm.GmWT(obj.r00O()), FxDB.bJku(75262), null, Quaratia.Platform.Controls.Capabilities.All));

            /// <summary>
            /// Keys each panel state by its Name, keeping the state itself as the value.
            /// </summary>
            internal ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState> fdo(global::Quaratia.Diagram.Interface.PanelState p) => new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(p.Name, p);

            internal int fdp(VectorShape x) => x.U0TJ();

            /// <summary>
            /// fdr and fdt both return a loop's point count, and fds and fdu both return their
            /// input unchanged.
            /// </summary>
            internal int fdr(List<lxAZ> loop) => loop.Count;

            internal int fds(int x) => x;

            internal int fdt(List<lxAZ> loop) => loop.Count;

            internal int fdu(int x) => x;

            /// <summary>
            /// True for any count other than exactly one, so a shape with zero control points also
            /// passes.
            /// </summary>
            internal bool fdw(VectorShape vectorShape) => vectorShape.MultipleControlPoints(0.0).Count != 1;

            internal bool fdx(lxAZ point) => point.HigherSegmentExists;

            internal bool fdy(VectorShape obj) => !G2e.a2K.Svac(obj.Shape);

            internal bool fdz(VectorShape shape) => !G2e.a2K.Svac(shape.Shape);

            /// <summary>
            /// fea, feb and fec each return the edit for one shape; these calls only produce the
            /// edits.
            /// </summary>
            internal CommandEditBase fea(VectorShape vector) => VectorShapeAndConnPointsEdit.DoRezeroEdit(vector);

            internal CommandEditBase feb(VectorShape vector) => vector.AddAllHandlesEdit();

            internal CommandEditBase fec(VectorShape vector) => vector.RemoveAllHandlesEdit();

            internal bool fed(RulerGuideInfo info) => info.IsGlobal();

            internal bool fee(RulerGuideInfo info) => !info.IsGlobal();

            /// <summary>
            /// True when R0Tc() returns a non-null value.
            /// </summary>
            internal bool fef(oJ2 obj) => obj.R0Tc() != null;

            internal oJ2 feg(oJ2 obj) => PJn.Q0sL(obj, true);

            internal bool feh(oJ2 obj) => !obj.K0TA();

            /// <summary>
            /// fei and fej keep only Center snaps, one for horizontal guides and one for vertical
            /// guides.
            /// </summary>
            internal bool fei(KeyValuePair<SnappingLocation, HorizontalGuide> snap) => snap.Key == SnappingLocation.Center;

            internal bool fej(KeyValuePair<SnappingLocation, VerticalGuide> snap) => snap.Key == SnappingLocation.Center;

            internal bool fel(oJ2 obj) => !obj.IsContained;

            internal Block fem(IxExprAction expr) => expr.Action;

            /// <summary>
            /// fen and fep are identical IsLocked tests.
            /// </summary>
            internal bool fen(oJ2 obj) => obj.IsLocked;

            internal void feo(oJ2 obj)
            {
                // feo sets UnplacedOverride and feq clears it; fer reads the flag back.
                obj.UnplacedOverride = true;
            }

            internal bool fep(oJ2 obj) => obj.IsLocked;

            internal void feq(oJ2 o)
            {
                o.UnplacedOverride = false;
            }

            internal bool fer(oJ2 o) => o.UnplacedOverride;
        }

        private sealed class sj
        {
            public jx7C gfx;
            public int squareWidth;
            public GxAR brush;

            /// <summary>
            /// X and Y are rounded half away from zero, so 3.5 becomes 4, while squareWidth is used
            /// unchanged for both size arguments. gfx, brush and squareWidth must be set before
            /// this runs.
            /// </summary>
            internal void fes(vxqL point)
            {
                this.gfx.tCym(this.brush, global::Shared.Numerics.NumberExtensions.Round(point.X, 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(point.Y, 0, MidpointRounding.AwayFromZero), (double)this.squareWidth, (double)this.squareWidth);
            }
        }

        private sealed class sk
        {
            public jx7C gfx;
            public MxAy brush;

            internal void fet(vxqL point)
            {
                // Same drawing call as sj.fes with a fixed size of 1 by 1; brush is cast to GxAR,
                // and a brush that is not a GxAR makes the cast throw InvalidCastException.
                this.gfx.tCym((GxAR)this.brush, global::Shared.Numerics.NumberExtensions.Round(point.X, 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(point.Y, 0, MidpointRounding.AwayFromZero), 1.0, 1.0);
            }
        }

        private sealed class sl
        {
            public oJ2 selectedObject;
            public igb<oJ2, bool> feu;

            /// <summary>
            /// Used as a filter, this drops the one object equal to selectedObject under != and
            /// keeps every other.
            /// </summary>
            internal bool fev(oJ2 x) => x != this.selectedObject;
        }

        private sealed class sm
        {
            public RMZ few;
            public DiagramBase node;

            internal void fex(Qxqy r)
            {
                // r is always passed as a nullable that has a value.
                this.few.fMNY(this.node, new Qxqy?(r));
            }
        }

        private sealed class sn
        {
            public bool doUpdate;
            public RMZ fey;

            internal void fez()
            {
                // gywQ is reset whether or not doUpdate is set; only the xMSt call depends on
                // doUpdate, and it receives an empty nullable.
                RMZ.gywQ = false;
                if (this.doUpdate)
                    this.fey.xMSt(new Qxqy?());
            }
        }

        private sealed class so
        {
            public cYx pd;
            public RMZ ffb;

            /// <summary>
            /// Calls H0g1 with r and with the result of q0gF.IW0V applied to the owner's BMAA().
            /// </summary>
            internal Qxqy ffc(Qxqy r) => this.pd.H0g1(r, this.pd.q0gF.IW0V(this.ffb.BMAA()));
        }

        private sealed class sq
        {
            public Qxqy bounds;

            internal bool ffd(oJ2 obj)
            {
                // m0yf is checked first, so IntersectsHitRects is never called for objects that
                // fail it.
                if (!obj.m0yf())
                    return false;
                return obj.IntersectsHitRects(this.bounds);
            }
        }

        private sealed partial class sr
        {
            public jx7C gfx;
            /// <summary>
            /// A static field of sr's own type.
            /// </summary>
            internal static RMZ.sr wysk;

            /// <summary>
            /// Same rounded endpoints as si.fcp, but each one is then passed to dxQC.emru with gfx,
            /// so rounding happens before that call.
            /// </summary>
            internal txql ffe(HorizontalGuide line) => new txql(dxQC.emru(new vxqL(global::Shared.Numerics.NumberExtensions.Round(line.Start(), 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(line.Value, 0, MidpointRounding.AwayFromZero)), this.gfx), dxQC.emru(new vxqL(global::Shared.Numerics.NumberExtensions.Round(line.End(), 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(line.Value, 0, MidpointRounding.AwayFromZero)), this.gfx));
        }
    }
}
