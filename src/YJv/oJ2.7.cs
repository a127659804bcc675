/*
 * Holds part of the class oJ2. It lists, counts and creates notes tied to this object through an
 * owner id compared with EmsJ(), and its static constructor builds shared brushes and pens. It
 * maps several interface members onto Vmsi() and EmsJ(). Small nested classes carry state or
 * predicates for other members: WEw sets and resets a0sx around a using block, ajv finishes a
 * property batch and disposes trappers, ajx holds one shared instance whose methods back cached
 * delegates, and ajy and aka carry a captured point or id for their tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace YJv {
    public abstract partial class oJ2: pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE {
        /// <summary>
        /// Collects the notes from the xCcf() of the object that M0TD() returns, passing w0y4 as
        /// the predicate so only notes whose OwnerId equals EmsJ() are kept. The result is never
        /// null: with no diagram, or a null result from bTuF, an empty array is returned.
        /// </summary>
        public IEnumerable<YJW.mJD> a0v1() {
            pJE.tJh diagram = M0TD();
            IEnumerable<YJW.mJD> notes;
            if (diagram is null) {
                notes = null;
            } else {
                notes = Wgh.zgc.bTuF<YJW.mJD>(diagram.xCcf(), new YgM.igb<YJW.mJD, bool>(w0y4));
            }
            // Catches both the missing-diagram case and a null from bTuF, so callers can enumerate
            // without a null check.
            if (notes == null) {
                notes = new YJW.mJD[0];
            }
            return notes;
        }
    
        /// <summary>
        /// Returns false when M0TD() is null or has no BaseDiagram. Otherwise it returns what WTqi
        /// gives for the notes of M0TD().xCcf() tested with N0yO, which matches on the same owner
        /// id as w0y4. M0TD() is called a second time here rather than reusing the local.
        /// </summary>
        public bool yCae() {
            pJE.tJh diagram = M0TD();
            pJE.tJh baseDiagram = diagram?.BaseDiagram;
            if (baseDiagram != null) {
                return Wgh.zgc.WTqi<YJW.mJD>(M0TD().xCcf(), new YgM.igb<YJW.mJD, bool>(N0yO));
            }
            return false;
        }
    
        /// <summary>
        /// Asks the diagram for the notes tied to this object via t0wo(this). The fallback is a
        /// fresh empty list on every call, so changing it affects nothing else. A list returned by
        /// t0wo may be shared, so treat it with care before mutating.
        /// </summary>
        public List<YJW.mJD> a0vQ() {
            pJE.tJh diagram = M0TD();
            List<YJW.mJD> notes;
            if (diagram is null) {
                notes = null;
            } else {
                notes = diagram.t0wo(this);
            }
            if (notes == null) {
                notes = new List<YJW.mJD>();
            }
            return notes;
        }
    
        /// <summary>
        /// Gives the same answer as yCae().
        /// </summary>
        public bool hCan() {
            return yCae();
        }
    
        /// <summary>
        /// Creates a note from Vmsi() and stamps it with OwnerId = EmsJ(), the value w0y4 and N0yO
        /// test against. It then hands the note to M0TD().q0wI. There is no null check on M0TD()
        /// here, unlike the queries above, so a missing diagram throws NullReferenceException after
        /// the note is built.
        /// </summary>
        public YJW.mJD WCat() {
            YJW.mJD note = new YJW.mJD(Vmsi());
            note.OwnerId = EmsJ();
            note.ATXx(wxDc.FxDB.bJku(52948));
            M0TD().q0wI(note);
            return note;
        }
        
        /// <summary>
        /// Every constructor in this file calls VxDz.txDm.oWct5B() before anything else, and this
        /// static constructor does the same before filling the static fields.
        /// </summary>
        static oJ2() {
            VxDz.txDm.oWct5B();
            a0sk = new global::Quaratia.SizeD(14d, 14d);
            nxAg.NxAU color = norratra.HtN.avcn().uvEc();
            // A0s3 is derived once and then feeds both the brush J0s1 and the pen H0sK, so both
            // are built from the same color value.
            A0s3 = color.WithAlpha(25);
            J0s1 = new bxAi.MxAy(A0s3);
            H0sK = new global::Strokes.StrokePen(A0s3);
            // The local color is reused for each following brush. Each brush takes a different
            // base color, with alpha 48 for c0sQ, c0sG and V0sE.
            color = nxAg.NxAU.vm72(4291277048u);
            c0sQ = new bxAi.MxAy(color.WithAlpha(48));
            color = nxAg.NxAU.emd2();
            c0sG = new bxAi.MxAy(color.WithAlpha(48));
            color = nxAg.NxAU.mmF9();
            V0sE = new bxAi.MxAy(color.WithAlpha(48));
            color = nxAg.NxAU.WmdS();
            // i0sI and X0sl are built from the same color and alpha 65, but they are separate
            // brush instances.
            i0sI = new bxAi.MxAy(color.WithAlpha(65));
            X0sl = new bxAi.MxAy(color.WithAlpha(65));
            // Empty arrays rather than null, so code reading N0sr or G0sp can enumerate them
            // directly.
            N0sr = new Quaratia.Constants.IxEventType[0];
            G0sp = new Quaratia.Constants.IxEventType[0];
        }
    
        /// <summary>
        /// This and the SJf.NJO member below both return Vmsi(), so callers get the same value
        /// through either interface.
        /// </summary>
        gzw.qzn uJ0.ILifeCycleItem.KCcA() {
            return Vmsi();
        }
    
        gzw.qzn SJf.NJO.KCcA() {
            return Vmsi();
        }
    
        /// <summary>
        /// Exposes EmsJ(), which is the same id written to OwnerId by WCat and matched by w0y4 and
        /// N0yO.
        /// </summary>
        Guid Gxd9.MxdE.UniqueIdentifier {
            get {
                return EmsJ();
            }
        }
    
        /// <summary>
        /// Shifts the given quad by the offset that OffsetToEditorDiagram returns when passed null.
        /// The translated quad is returned.
        /// </summary>
        private nxqb.IPointQuad n0yT(nxqb.IPointQuad bounds) {
            return bounds.Translate(OffsetToEditorDiagram(null));
        }
    
        /// <summary>
        /// Pairs a view's Id with AdaptiveStyle for that id. This pair shape is what ajx.ifr and
        /// aka.igo test.
        /// </summary>
        private KeyValuePair<Guid, HxxX.lxxp> d0y0(Jm8.Pma view) {
            return new KeyValuePair<Guid, HxxX.lxxp>(view.Id, AdaptiveStyle(view.Id));
        }
    
        /// <summary>
        /// When state.info.fsrS is set and w0s2 is false, it calls d0tL with an empty Tvu
        /// collection and then raises OnResized. In every other case it applies state.overridden
        /// through u0hF instead.
        /// </summary>
        private void T0yv(ref oJ2.akj state) {
            if (state.info.fsrS && !w0s2) {
                d0tL(new uv8.Tvu<Quaratia.Constants.PName>(), true);
                OnResized(EventArgs.Empty);
            } else {
                u0hF(state.overridden, true);
            }
        }
    
        private void y0ys(bool value) {
            SettingStateStyle = value;
        }
    
        private void B0ym() {
            V0sn = false;
        }
    
        /// <summary>
        /// Builds a new lxxp from Vmsi() and a resource string, copies this object's Capabilities
        /// onto it, and returns what Smmc produces for head combined with that style.
        /// </summary>
        private Sxxh.ixxc X0yW(Sxxh.ixxc head) {
            Sxxh.ixxc target = head;
            HxxX.lxxp style = new HxxX.lxxp(Vmsi(), wxDc.FxDB.bJku(294804), false);
            style.Capabilities = Capabilities;
            return Xxsz.fxsm.Smmc<Sxxh.ixxc, HxxX.lxxp>(target, style, true);
        }
    
        private void G0yB(Sxxh.ixxc head) {
            // Applies the props that M00E() selects with lxxp.gm4Q to head.Head, with both smWr
            // flags set to true.
            head.Head.smWr(M00E().SelectProps(HxxX.lxxp.gm4Q), true, true);
        }
    
        private void B0yJ(bool value) {
            f0sf = value;
        }
    
        /// <summary>
        /// Returns true exactly when jCaS().J04t(key) is false.
        /// </summary>
        private bool X0yq(iFk.TreeMapNode key) {
            return !jCaS().J04t(key);
        }
    
        /// <summary>
        /// Predicate for a0v1: keeps notes whose OwnerId equals EmsJ().
        /// </summary>
        private bool w0y4(YJW.mJD note) {
            return note.OwnerId == EmsJ();
        }
    
        /// <summary>
        /// Same test as w0y4, used by yCae.
        /// </summary>
        private bool N0yO(YJW.mJD note) {
            return note.OwnerId == EmsJ();
        }
    
        internal static oJ2 AyCj;

        internal static bool yyCc() {
            return AyCj is null;
        }
        
        internal static oJ2 oyCD() {
            return AyCj;
        }
    
        /// <summary>
        /// A using-scope over owner.a0sx: the constructor writes value, which defaults to
        /// -3.702276E+07, and Dispose writes that same constant back. Dispose does not remember the
        /// earlier value, so when two scopes nest, disposing the inner one leaves the constant
        /// rather than the outer scope's value.
        /// </summary>
        public class WEw: IDisposable {
            private readonly oJ2 owner;
            internal static WEw ayz9;
            public WEw(oJ2 owner, double value = -3.702276E+07) {
                VxDz.txDm.oWct5B();
                this.owner = owner;
                this.owner.a0sx = value;
            }
    
            public void Dispose() {
                owner.a0sx = -3.702276E+07;
            }
    
            internal static bool lyzn() {
                return ayz9 == null;
            }
    
            internal static oJ2.WEw Syzb() {
                return ayz9;
            }
        }
    
        /// <summary>
        /// The debugger display shows each flag through ToLetter, so _Name and _Id appear only when
        /// the struct is expanded.
        /// </summary>
        [DebuggerDisplay("Shadow:{_Shadow.ToLetter()}, Border:{_Border.ToLetter()}, Footnote:{_Footnote.ToLetter()}, Hidden:{_Hidden.ToLetter()}, Fixed:{_Fixed.ToLetter()}")]
        internal struct BEm {
            private readonly bool _Shadow;
            private readonly bool _Border;
            private readonly bool _Footnote;
            private readonly bool _Hidden;
            private readonly bool _Fixed;
            /// <summary>
            /// Unlike the five flags, _Name and _Id are not readonly, though in this file only the
            /// constructor assigns them.
            /// </summary>
            private string _Name;
            private System.Guid _Id;
            internal static object Ayzm;
            public BEm(bool shadow, bool border, bool footnote, bool hidden, bool isFixed, string name, System.Guid id) {
                VxDz.txDm.oWct5B();
                _Shadow = shadow;
                _Border = border;
                _Footnote = footnote;
                _Hidden = hidden;
                _Fixed = isFixed;
                _Name = name;
                _Id = id;
            }
    
            internal static bool Cyz4() {
                return Ayzm == null;
            }
            
            internal static object Byzq() {
                return Ayzm;
            }
        }

        /// <summary>
        /// Carries an oJ2 in ieb and a list of disposables for iec. Both must be set before iec
        /// runs, because a null ieb or linkTrappers throws there.
        /// </summary>
        private sealed class ajv {
            public oJ2 ieb;
            public List<IDisposable> linkTrappers;
            private static oJ2.ajv Wyzv;
            public ajv() {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// If ieb.Q0vA is set or PTqx holds for ieb.W0vX, it first passes W0vX to b0tz wrapped
            /// in a Tvu. Only after that does it dispose every trapper and clear W0vX. W0vX is read
            /// before it is set to null, so that order must stay.
            /// </summary>
            internal void iec() {
                if (ieb.Q0vA || Wgh.zgc.PTqx<Quaratia.Constants.PName>(ieb.W0vX)) {
                    ieb.b0tz(new uv8.Tvu<Quaratia.Constants.PName>((IEnumerable<Quaratia.Constants.PName>)ieb.W0vX), true);
                }
                foreach (IDisposable linkTrapper in linkTrappers) {
                    linkTrapper.Dispose();
                }
                ieb.W0vX = null;
            }

            internal static bool RyzJ() {
                return Wyzv == null;
            }

            internal static oJ2.ajv Oyz0() {
                return Wyzv;
            }
        }

        /// <summary>
        /// One shared instance, ied, is created in the static constructor. Its instance methods
        /// back the static delegate fields, and igh shows the pattern: reuse the field if it is
        /// set, otherwise wrap the ied method and store the delegate.
        /// </summary>
        [Serializable]
        private sealed class ajx {
            public static readonly oJ2.ajx ied;
            public static YgM.igb<Quaratia.DocumentModel.Objects.InlineLink, IDisposable> iee;
            public static YgM.igb<Quaratia.DocumentModel.Objects.Layer, bool> ief;
            public static YgM.igb<Quaratia.DocumentModel.Objects.DynamicPanel, bool> ieg;
            public static YgM.igb<Quaratia.DocumentModel.Objects.Layer, bool> ieh;
            public static YgM.igb<Quaratia.DocumentModel.Objects.DynamicPanel, bool> iei;
            public static YgM.igb<Quaratia.DocumentModel.Objects.Layer, bool> iej;
            public static YgM.igb<Quaratia.DocumentModel.Objects.DynamicPanel, bool> iel;
            public static YgM.igb<HxxX.lxxp, bool> iem;
            public static YgM.igb<HxxX.lxxp, bool> ien;
            public static YgM.igb<KeyValuePair<Guid, HxxX.lxxp>, bool> ieo;
            public static ugr.Callback<bool> iep;
            public static YgM.igb<HxxX.lxxp, HxxX.lxxp> ieq;
            public static YgM.igb<HxxX.lxxp, HxxX.lxxp> ier;
            public static YgM.igb<HxxX.lxxp, bool> ies;
            public static YgM.igb<dxd7.PropertyValue, Quaratia.Constants.PName> iet;
            public static YgM.igb<QxQ9.WxQE, bool> ieu;
            public static YgM.igb<QxQ9.WxQE, bool> iev;
            public static YgM.igb<oJ2, IDisposable> iew;
            public static YgM.igb<Quaratia.DocumentModel.Objects.ConnectorPoint, QxsL.kxsj> iex;
            public static YgM.igb<QxsL.kxsj, Quaratia.DocumentModel.Objects.ConnectorPoint> iey;
            public static YgM.igb<QxsL.kxsj, Quaratia.DocumentModel.Objects.ConnectorPoint> iez;
            public static YgM.igb<Quaratia.DocumentModel.Interaction.IxEvent, Quaratia.Constants.IxEventType> ifa;
            public static YgM.igb<Quaratia.DocumentModel.Interaction.IxEvent, Quaratia.Constants.IxEventType> ifb;
            public static YgM.igb<Quaratia.DocumentModel.Interaction.IxEvent, Quaratia.Constants.IxEventType> ifc;
            public static YgM.igb<Quaratia.DocumentModel.Interaction.IxCase, IEnumerable<Quaratia.DocumentModel.Interaction.IxAction>> iff;
            public static YgM.igb<Quaratia.DocumentModel.Interaction.IxEvent, IEnumerable<Quaratia.DocumentModel.Interaction.IxAction>> ifg;
            public static YgM.igb<Quaratia.DocumentModel.Interaction.IxEvent, bool> ifh;
            private static oJ2.ajx dyzE;

            static ajx() {
                VxDz.txDm.oWct5B();
                ied = new oJ2.ajx();
            }

            public ajx() {
                VxDz.txDm.oWct5B();
            }

            internal IDisposable ifi(Quaratia.DocumentModel.Objects.InlineLink link) {
                return link.BeginPropChangeBatch();
            }

            internal bool ifj(Quaratia.DocumentModel.Objects.Layer layer) {
                return layer.Disabled;
            }

            internal bool ifk(Quaratia.DocumentModel.Objects.DynamicPanel panel) {
                return panel.Disabled;
            }

            internal bool ifl(Quaratia.DocumentModel.Objects.Layer layer) {
                return layer.Selected;
            }

            internal bool ifm(Quaratia.DocumentModel.Objects.DynamicPanel panel) {
                return panel.Selected;
            }

            internal bool ifn(Quaratia.DocumentModel.Objects.Layer layer) {
                return layer.Error;
            }

            internal bool ifo(Quaratia.DocumentModel.Objects.DynamicPanel panel) {
                return panel.Error;
            }

            internal bool ifp(HxxX.lxxp style) {
                return Jxxn.nxxf.Ignore(style.WmJi());
            }

            /// <summary>
            /// True unless WmJi().Value is True, whether or not the value is overridden.
            /// </summary>
            internal bool ifq(HxxX.lxxp style) {
                return !Quaratia.Constants.BoolOverrideExtensions.True(style.WmJi().Value);
            }

            /// <summary>
            /// If WmJi() is not overridden, the result is true. If it is overridden, the result is
            /// true only when the value is not True. For example, not overridden gives true,
            /// overridden with True gives false, and overridden with any other value gives true.
            /// </summary>
            internal bool ifr(KeyValuePair<Guid, HxxX.lxxp> pair) {
                if (Jxxn.nxxf.Overridden(pair.Value.WmJi())) {
                    return !Quaratia.Constants.BoolOverrideExtensions.True(pair.Value.WmJi().Value);
                }
                return true;
            }

            /// <summary>
            /// Writes the static oJ2.N0sZ, so the effect is shared by all instances.
            /// </summary>
            internal void ifs(bool val) {
                oJ2.N0sZ = val;
            }

            /// <summary>
            /// The cast throws InvalidCastException when BaseStyle is a non-null object that is not
            /// an lxxp; a null BaseStyle comes back as null. ifu does the same.
            /// </summary>
            internal HxxX.lxxp ift(HxxX.lxxp style) {
                return (HxxX.lxxp)style.BaseStyle;
            }

            internal HxxX.lxxp ifu(HxxX.lxxp style) {
                return (HxxX.lxxp)style.BaseStyle;
            }

            internal bool ifv(HxxX.lxxp style) {
                return Jxxn.nxxf.Overridden(style.qmBp());
            }

            internal Quaratia.Constants.PName ifw(dxd7.PropertyValue prop) {
                return prop.Name;
            }

            /// <summary>
            /// True when cmok() of the stop's color differs from one by more than the 1E-05
            /// tolerance.
            /// </summary>
            internal bool ifx(QxQ9.WxQE stop) {
                nxAg.NxAU color = stop.Color;
                return !global::Shared.Numerics.NumberExtensions.IsOne(color.cmok(), 1E-05);
            }

            /// <summary>
            /// True when the color's A component is below 255.
            /// </summary>
            internal bool ify(QxQ9.WxQE s) {
                nxAg.NxAU color = s.Color;
                return color.A != byte.MaxValue;
            }

            internal IDisposable ifz(oJ2 obj) {
                return obj.TrapPreviewStyle(10);
            }

            /// <summary>
            /// Turns the point's UnitRelativeLocation into a saveable value through JmGM. igc and
            /// igd go the other way through GmGy, rebuilding a ConnectorPoint from the stored X and
            /// Y.
            /// </summary>
            internal QxsL.kxsj iga(Quaratia.DocumentModel.Objects.ConnectorPoint point) {
                return DalvoBex.LxHj.JmGM((point.UnitRelativeLocation.X, point.UnitRelativeLocation.Y));
            }

            internal Quaratia.DocumentModel.Objects.ConnectorPoint igc(QxsL.kxsj saveable) {
                global::Geometry.Vector2D location = DalvoBex.LxHj.GmGy(saveable);
                return new Quaratia.DocumentModel.Objects.ConnectorPoint(new Quaratia.DocumentModel.Objects.UnitPoint(location.X, location.Y));
            }

            internal Quaratia.DocumentModel.Objects.ConnectorPoint igd(QxsL.kxsj saveable) {
                global::Geometry.Vector2D location = DalvoBex.LxHj.GmGy(saveable);
                return new Quaratia.DocumentModel.Objects.ConnectorPoint(new Quaratia.DocumentModel.Objects.UnitPoint(location.X, location.Y));
            }

            /// <summary>
            /// ige, igf and igg are identical and each returns the event's EventType.
            /// </summary>
            internal Quaratia.Constants.IxEventType ige(Quaratia.DocumentModel.Interaction.IxEvent e) {
                return e.EventType;
            }

            internal Quaratia.Constants.IxEventType igf(Quaratia.DocumentModel.Interaction.IxEvent @event) {
                return @event.EventType;
            }

            internal Quaratia.Constants.IxEventType igg(Quaratia.DocumentModel.Interaction.IxEvent @event) {
                return @event.EventType;
            }

            /// <summary>
            /// Flattens the actions of every case of the event into one sequence. The selector
            /// delegate is created on first use and cached in iff, so later calls reuse it.
            /// </summary>
            internal IEnumerable<Quaratia.DocumentModel.Interaction.IxAction> igh(Quaratia.DocumentModel.Interaction.IxEvent e) {
                IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> cases = e.GetCaseEvents();
                YgM.igb<Quaratia.DocumentModel.Interaction.IxCase, IEnumerable<Quaratia.DocumentModel.Interaction.IxAction>> selector = iff;
                if (selector == null) {
                    selector = new YgM.igb<Quaratia.DocumentModel.Interaction.IxCase, IEnumerable<Quaratia.DocumentModel.Interaction.IxAction>>(ied.igi);
                    iff = selector;
                }
                return Wgh.zgc.ATqM<Quaratia.DocumentModel.Interaction.IxCase, Quaratia.DocumentModel.Interaction.IxAction>(cases, selector, false);
            }

            internal IEnumerable<Quaratia.DocumentModel.Interaction.IxAction> igi(Quaratia.DocumentModel.Interaction.IxCase kase) {
                return kase.IxActions();
            }

            internal bool igj(Quaratia.DocumentModel.Interaction.IxEvent e) {
                return kNG.oN8.nTDC(e.EventType);
            }

            internal static bool Lyz6() {
                return dyzE == null;
            }

            internal static oJ2.ajx Qyzf() {
                return dyzE;
            }
        }

        private sealed class ajy {
            public global::Geometry.Vector2D point;
            private static ajy HyzW;
            public ajy() {
                VxDz.txDm.oWct5B();
            }
    
            /// <summary>
            /// Builds a square of size 20 at p with Position.Center, then reports whether the
            /// captured point lies inside it.
            /// </summary>
            internal bool igk(global::Geometry.Vector2D p) {
                gxqi.Qxqy area = p.SquareAt(20d, Quaratia.Platform.Position.Center);
                return area.Contains(point);
            }
    
            internal static bool Qyzl() {
                return HyzW == null;
            }
    
            internal static ajy vyzF() {
                return HyzW;
            }
        }

        /// <summary>
        /// Enumerates strings but yields none. MoveNext returns false in every state, and from
        /// state 0 it moves to -1. Because current is never assigned, Current stays null.
        /// </summary>
        private sealed class ajz: IEnumerable<string>, IEnumerable, IEnumerator<string>, IEnumerator, IDisposable {
            private int state;
            private string current;
            private int initialThreadId;
            internal static ajz Gyzz;
            
            [System.Diagnostics.DebuggerHiddenAttribute]
            public ajz(int initialState) {
                VxDz.txDm.oWct5B();
                state = initialState;
                initialThreadId = Environment.CurrentManagedThreadId;
            }
    
            [System.Diagnostics.DebuggerHiddenAttribute]
            void IDisposable.Dispose() {}
    
            bool IEnumerator.MoveNext() {
                int currentState = state;
                if (currentState != 0) {
                    return false;
                }
                state = -1;
                return false;
            }
    
            string IEnumerator<string>.Current {
                [System.Diagnostics.DebuggerHiddenAttribute]
                get {
                    return current;
                }
            }
    
            [System.Diagnostics.DebuggerHiddenAttribute]
            void IEnumerator.Reset() {
                throw new NotSupportedException();
            }
    
            object IEnumerator.Current {
                [System.Diagnostics.DebuggerHiddenAttribute]
                get {
                    return current;
                }
            }
    
            /// <summary>
            /// Hands back this same object only when its state is -2 and the call comes from the
            /// thread that created it. Otherwise it returns a new instance starting in state 0.
            /// </summary>
            [System.Diagnostics.DebuggerHiddenAttribute]
            IEnumerator<string> IEnumerable<string>.GetEnumerator() {
                oJ2.ajz enumerator;
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId) {
                    state = 0;
                    enumerator = this;
                } else {
                    enumerator = new oJ2.ajz(0);
                }
                return enumerator;
            }
    
            [System.Diagnostics.DebuggerHiddenAttribute]
            IEnumerator IEnumerable.GetEnumerator() {
                return ((IEnumerable<string>)this).GetEnumerator();
            }

            internal static bool kdss() {
                return Gyzz == null;
            }
            
            internal static ajz Fdsy() {
                return Gyzz;
            }
        }

        private sealed class aka {
            public Guid id;
            internal static aka Udsd;
            public aka() {
                VxDz.txDm.oWct5B();
            }
    
            /// <summary>
            /// The pair whose Key equals id always passes. Any other pair follows the ifr rule:
            /// true unless overridden with True. For example, with id X, the pair (X, overridden
            /// True) gives true, while (Y, overridden True) gives false.
            /// </summary>
            internal bool igo(KeyValuePair<Guid, HxxX.lxxp> pair) {
                if (!(pair.Key == id) && Jxxn.nxxf.Overridden(pair.Value.WmJi())) {
                    return !Quaratia.Constants.BoolOverrideExtensions.True(pair.Value.WmJi().Value);
                }
    
                return true;
            }
    
            internal static bool qdsI() {
                return Udsd == null;
            }
            
            internal static aka TdsA() {
                return Udsd;
            }
        }
    }
}
