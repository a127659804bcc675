/*
 * Builds an editing panel as a grid of three sized rows holding a top view, a one-unit separator
 * and a main view. The constructor subscribes to client events, lays out the children and calls
 * kjN6, which builds a fixed list of TAF.fA1 entries under one root entry. Setting Widgets stores
 * the selection twice, once with layers expanded and once as given, and pushes it into both views.
 * It then raises change events and refreshes the editors. UpdateEditors filters the kjN6 entries
 * and acts only when exactly one remains. YjNS yields four containers from the client, which bjN5,
 * pjNy and QjNJ scan in a fixed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using FRF;

namespace fAG
{

    public partial class eAq : GridDefinitions.GridDefinition, RrbM.drbs, No7.co5
    {
        /// <summary>
        /// Weak event for general state changes, raised both by WjCP and at the end of the Widgets
        /// setter; yjCp and AjCv add and remove its handlers.
        /// </summary>
        readonly private EventHelpers.WeakEvent YjCz = new EventHelpers.WeakEvent();
        public void yjCp(EventHandler handler) { YjCz.Add(handler, true); }
        public void AjCv(EventHandler handler) { YjCz.Remove(handler); }
        private void gjN3(EventArgs e) { YjCz.Raise(this, e); }

        public readonly static string rjCt;
        public readonly static string ij8j;
        private readonly znZ.VnB pj8r;
        public znZ.VnB vjCm() { return pj8r; }

        private readonly fn3.rnG sj87;
        public fn3.rnG kjCQ() { return sj87; }

        /// <summary>
        /// Ij8G holds the container found by the last pjNy call, and Gj8O holds the one found by
        /// the last QjNJ call; either is null when that search found nothing.
        /// </summary>
        private tAp.uAM Ij8G;
        private tAp.uAM Gj8O;

        private bool qj82;

        internal static eAq kSL;

        /// <summary>
        /// Event subscriptions come first, then layout and children. kjN6 must run before the last
        /// line, because kjN6 creates bj8I, and without it ujkB would receive null.
        /// </summary>
        public eAq(iej.eew client)
        {
            Lraj.eraw.uYtZJ6();
            Cj8e = client;
            Client.KF3R().SyncOuterObject.Info.ncof(new EventHandler(Client_SyncOuterObject));
            Client.KF3R().UpdateEditors.Info.ncof(new EventHandler(UpdateEditors));
            Client.kF3O(new EventHandler<t5F.d51>(OjCy));
            Client.KF3R().TriggerIxStyleEdit.Info.ncof(new EventHandler(TriggerIxStyleEdit));

            // Three sizing entries, Fit, a fixed entry and Star, match the three elements passed
            // to LYU6 below, in the same order.
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fixed(1, double.MinValue), GridSizing.GridSize.Star });
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });

            fn3.rnG cl = new fn3.rnG(Client, false);
            cl.xFEv(fraD.xraI.qESJ(31478));
            sj87 = cl;
            // The Jjxv part of the top view is hidden from the start.
            kjCQ().Jjxv().Visible = false;
            znZ.VnB ple = new znZ.VnB(Client, true, true, true);
            ple.eYL5(260);
            pj8r = ple;
            Qw3.kwG separator = new Qw3.kwG();
            // uYL4 is given the same 1.0 used as the separator height.
            uYL4(1.0);
            separator.Height = 1.0;
            separator.xFEv(fraD.xraI.qESJ(31950));
            // The order here sets the top-to-bottom placement of the top view, the separator and
            // the main view.
            LYU6(new Qw3.kwG[] { kjCQ(), separator, vjCm() });
            // kjN6 sets Rj8i, bj8I, Yj8n and tj8c, which the event handlers and VjCf depend on.
            kjN6();
            vjCm().ujkB(bj8I);
        }

        void TriggerIxStyleEdit(object sender, EventArgs e)
        {
            // The sender is cast directly to UrkL.Frkt, so any other sender type throws
            // InvalidCastException. The 'as' cast on Value gives null when Value is not a CL3.EditBase,
            // and that null is passed straight to SGpA.
            UrkL.Frkt args = (UrkL.Frkt)sender;
            CL3.EditBase toEdit = args.Value as CL3.EditBase;
            bool forceChange = args.xcoj();

            // SGpA runs before the optional refresh, so bjN5 works on the state the editor has
            // just set.
            Client.Editor.SGpA(toEdit, false);

            if (forceChange)
                bjN5();
        }

        public override void KFI9()
        {
            base.KFI9();
        }

        /// <summary>
        /// Calls dFdO and then RjbF on each of the four containers from YjNS, in the order YjNS
        /// yields them.
        /// </summary>
        private void bjN5()
        {
            foreach (var container in YjNS())
            {
                container.dFdO();
                container.RjbF();
            }
        }

        /// <summary>
        /// Yields containers lazily and calls Client.Aih() again for each one, so each enumeration
        /// reflects the client's state at that moment. The order is Fit, Fixed 0, Fixed 1, Star,
        /// and callers that stop early depend on it.
        /// </summary>
        public IEnumerable<tAp.uAM> YjNS()
        {
            yield return Client.Aih().PjA0(GridSizing.GridSize.Fit);
            yield return Client.Aih().PjA0(GridSizing.GridSize.Fixed(0, double.MinValue));
            yield return Client.Aih().PjA0(GridSizing.GridSize.Fixed(1, double.MinValue));
            yield return Client.Aih().PjA0(GridSizing.GridSize.Star);
        }

        /// <summary>
        /// Stores the first container whose SYQV() names include the given name. For example, if
        /// the name is only in the Star container, the first three are skipped and Star is stored.
        /// If no container matches, the field is cleared and false is returned.
        /// </summary>
        public bool pjNy(irxv.srxh name)
        {
            foreach (tAp.uAM container in YjNS())
            {
                DrxM.prxs names = container.SYQV();
                if (!names.Contains(name)) continue;

                Ij8G = container;
                return true;
            }
            Ij8G = null;
            return false;
        }

        public tAp.uAM kjCh() { return Gj8O; }
        private void XjCo(tAp.uAM container) { Gj8O = container; }

        /// <summary>
        /// For each container in YjNS order, Client.YF3k is checked first and then Aih().PYU3, and
        /// the first container that passes either check is stored for kjCh. When none passes, null
        /// is stored and false is returned.
        /// </summary>
        public bool QjNJ()
        {
            foreach (tAp.uAM container in YjNS())
            {
                if (Client.YF3k(container))
                {
                    XjCo(container);
                    return true;
                }
                if (Client.Aih() != null && Client.Aih().PYU3(container))
                {
                    XjCo(container);
                    return true;
                }
            }
            XjCo(null);
            return false;
        }

        /// <summary>
        /// Relies on Yj8n, the root entry that kjN6 creates during construction.
        /// </summary>
        private void Client_SyncOuterObject(object sender, EventArgs e)
        {
            Yj8n.Mj8C(Client.hFYJ());
        }

        SAc.JAL Yj8n;
        /// <summary>
        /// Keeps only the entries of Rj8i whose Dj8v().j2yW() is false.
        /// </summary>
        IEnumerable<TAF.fA1> VjCf() {
            return FHt.jHD.G2Em<TAF.fA1>(Rj8i, item => item.Dj8v().j2yW() == false);
        }
        TAF.fA1 tj8c;


        cwp.AwM bj8I;
        private static readonly NrVy.prKz dj8E;

        /// <summary>
        /// Does nothing while Client.hFYO() is true. Otherwise all work runs inside the scope from
        /// VjCd, which the finally block disposes even on exceptions; the null check allows VjCd to
        /// return null.
        /// </summary>
        private void UpdateEditors(object sender, EventArgs e)
        {
            if (Client.hFYO())
                return;

            IDisposable judge = VjCd();
            try
            {
                vjCm().MjAR().kfT(false);

                UpdateEditors(false);

                // The filtered entries are materialized once so that they can be counted. With
                // zero entries, or two or more, nothing further happens; with exactly one entry,
                // RjCJ runs only if gjt2() is false.
                List<TAF.fA1> lst = FHt.jHD.c2ed(VjCf());
                if (lst.Count == 1)
                {
                    TAF.fA1 widget = lst.First();
                    cwp.AwM clone = widget.Dj8v();
                    if (widget.gjt2() == false)
                        RjCJ(widget, ref clone);
                }
            }
            finally
            {
                judge?.Dispose();
            }
        }

        /// <summary>
        /// Makes the same kfT(false) call on the main view that UpdateEditors makes first.
        /// </summary>
        public void AjNk()
        {
            vjCm().MjAR().kfT(false);
        }

        public bool RjCZ() { return qj82; }

        /// <summary>
        /// Raises the state-change event on every call, even when the value is unchanged.
        /// </summary>
        public void WjCP(bool value)
        {
            qj82 = value;
            gjN3(EventArgs.Empty);
        }

        private readonly iej.eew Cj8e;
        internal iej.eew Client { get { return Cj8e; } }
        /// <summary>
        /// Direct cast, so a client whose DiagramEditor is not sQP.HQ4 throws InvalidCastException
        /// here.
        /// </summary>
        internal sQP.HQ4 DiagramEditor { get { return (sQP.HQ4)Client.DiagramEditor; } }

        /// <summary>
        /// The setter enumerates value several times, so a lazily built sequence is re-evaluated on
        /// each pass.
        /// </summary>
        public IEnumerable<sR1> Widgets
        {
            get { return tj81; }
            set
            {
                // AjNs runs, and Tj8l is raised, before tj81 and Gj8u are replaced, so Tj8l
                // handlers still see the previous selection.
                AjNs(FHt.jHD.c2ed(value));
                tj81 = new BGc.IGt<sR1>();
                // A single item is added as given, while two or more items are first passed
                // through ExpandLayers.
                if (value.Count() == 1)
                    tj81.Add(value);
                else
                    foreach (var item in CRj.LogicExtensions.ExpandLayers(value, true))
                        tj81.Add(item);

                // Gj8u keeps the selection as given, without layer expansion, and the count and
                // master item below come from it.
                Gj8u = new BGc.IGt<sR1>();
                foreach (sR1 item in value)
                    Gj8u.Add(item);

                // The main view and the top view are updated inside the scope returned by
                // cYUy(true).
                using (cYUy(true))
                {
                    int numSelectedWidgets = Gj8u.Count<sR1>();

                    vjCm().NjAQ(tj81);
                    kjCQ().WjxD(Client.Editor.Selection);

                    // With zero or one selected item, the master item's OFi7() result is passed
                    // on, or null if Q2eO gives null. With three selected items, for example, null
                    // is passed.
                    if (numSelectedWidgets <= 1)
                    {
                        sR1 masterItem = FHt.jHD.Q2eO(Gj8u);
                        vjCm().LjA9(masterItem is null ? null : masterItem.OFi7());
                    }
                    else
                        vjCm().LjA9(null);
                }

                // After the views are updated: raise the state-change event, call bjNx, refresh
                // the editors using the negated pOjn flag, then call YjC5.
                gjN3(EventArgs.Empty);
                bjNx();
                UpdateEditors(!DiagramEditor.pOjn);
                YjC5();
            }
        }

        /// <summary>
        /// tj81 is the selection with layers expanded and is what Widgets returns; Gj8u holds the
        /// items exactly as set.
        /// </summary>
        private BGc.IGt<sR1> tj81 = new BGc.IGt<sR1>();
        private BGc.IGt<sR1> Gj8u = new BGc.IGt<sR1>();

        readonly private EventHelpers.WeakEvent Tj8l = new EventHelpers.WeakEvent();
        public void XjCB(EventHandler handler) { Tj8l.Add(handler, true); }
        public void jjCb(EventHandler handler) { Tj8l.Remove(handler); }
        /// <summary>
        /// Passes the new selection to njCF and then raises Tj8l; XjCB and jjCb manage Tj8l
        /// handlers.
        /// </summary>
        private void AjNs(List<sR1> widgets)
        {
            njCF(widgets);
            Tj8l.Raise(this, EventArgs.Empty);
        }

        private List<TAF.fA1> Rj8i;

        /// <summary>
        /// Rebuilds the entry list from scratch. Each new TAF.fA1 takes the Yj8n root, a key, two
        /// display strings and a set of WidgetSpecificProps, and all entries except Yj8n itself are
        /// passed to djN9 in the order written.
        /// </summary>
        private void kjN6()
        {
            Rj8i = new List<TAF.fA1>();

            // bj8I is configured here and later handed to the main view by the constructor.
            bj8I = new cwp.AwM(true, 0.0, true, (IEnumerable<Qw3.kwG>)null);
            bj8I.NYxC(0);
            bj8I.iYQ1(true);
            bj8I.xFEv(fraD.xraI.qESJ(31478));

            // Yj8n has no parent entry and serves as the parent of every entry built below.
            Yj8n = new SAc.JAL((TAF.fA1)null, DfF.nf1.i2JE(fraD.xraI.qESJ(33562)));

            djN9(Yj8n);

            // Only this entry is also kept in a field, tj8c. Its property set is derived from zj8g
            // through J2e5 together with Propagate.
            tj8c = new TAF.fA1(Yj8n, fraD.xraI.qESJ(18186), DfF.nf1.i2JE(fraD.xraI.qESJ(84700)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(84714)),
                FHt.jHD.J2e5(zj8g, new Quaratia.Platform.Controls.WidgetSpecificProps[] { Quaratia.Platform.Controls.WidgetSpecificProps.Propagate }));

            djN9(tj8c);

            // The remaining entries either derive their property set from a static list, through
            // J2e5 or h2eS with extra flags or through a direct cast, or they list their flags
            // explicitly.
            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(17656), DfF.nf1.i2JE(fraD.xraI.qESJ(84730)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(84744)),
                FHt.jHD.h2eS(zj8g, new Quaratia.Platform.Controls.WidgetSpecificProps[] { Quaratia.Platform.Controls.WidgetSpecificProps.ShapeReferencePage, Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle })));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(17840), DfF.nf1.i2JE(fraD.xraI.qESJ(84760)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(2936)),
                FHt.jHD.h2eS(zj8g, new Quaratia.Platform.Controls.WidgetSpecificProps[] { Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle })));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(16486), DfF.nf1.i2JE(fraD.xraI.qESJ(84774)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(33588)),
                FHt.jHD.J2e5(zj8g, new Quaratia.Platform.Controls.WidgetSpecificProps[] { Quaratia.Platform.Controls.WidgetSpecificProps.Propagate })));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(17900), DfF.nf1.i2JE(fraD.xraI.qESJ(84804)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(84826)),
                Quaratia.Platform.Controls.WidgetSpecificProps.Tooltip, Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(16288), DfF.nf1.i2JE(fraD.xraI.qESJ(84850)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(84870)), Quaratia.Platform.Controls.WidgetSpecificProps.Tooltip));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(18026), DfF.nf1.i2JE(fraD.xraI.qESJ(84892)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(84932)), Quaratia.Platform.Controls.WidgetSpecificProps.IsolateRadioButtons, Quaratia.Platform.Controls.WidgetSpecificProps.IsolateSelectionButtons));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(16426), DfF.nf1.i2JE(fraD.xraI.qESJ(36280)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(84974)),
                Quaratia.Platform.Controls.WidgetSpecificProps.Propagate, Quaratia.Platform.Controls.WidgetSpecificProps.IsolateRadioButtons, Quaratia.Platform.Controls.WidgetSpecificProps.IsolateSelectionButtons));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(16166), DfF.nf1.i2JE(fraD.xraI.qESJ(84996)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(85020)),
                FHt.jHD.h2eS(gj8q, new Quaratia.Platform.Controls.WidgetSpecificProps[] { Quaratia.Platform.Controls.WidgetSpecificProps.InputType, Quaratia.Platform.Controls.WidgetSpecificProps.Hint, Quaratia.Platform.Controls.WidgetSpecificProps.MaxLength, Quaratia.Platform.Controls.WidgetSpecificProps.Readonly })));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(16798), DfF.nf1.i2JE(fraD.xraI.qESJ(85046)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(85068)),
                FHt.jHD.h2eS(gj8q, new Quaratia.Platform.Controls.WidgetSpecificProps[] { Quaratia.Platform.Controls.WidgetSpecificProps.Hint, Quaratia.Platform.Controls.WidgetSpecificProps.Readonly })));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(16612), DfF.nf1.i2JE(fraD.xraI.qESJ(85092)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(85112)), (IEnumerable<Quaratia.Platform.Controls.WidgetSpecificProps>)gj8q));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(16554), DfF.nf1.i2JE(fraD.xraI.qESJ(85134)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(85154)), (IEnumerable<Quaratia.Platform.Controls.WidgetSpecificProps>)gj8q));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(16672), DfF.nf1.i2JE(fraD.xraI.qESJ(85178)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(85206)),
                FHt.jHD.h2eS(ej8Y, new Quaratia.Platform.Controls.WidgetSpecificProps[] { Quaratia.Platform.Controls.WidgetSpecificProps.AssignRadio })));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(16738), DfF.nf1.i2JE(fraD.xraI.qESJ(85234)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(85254)), (IEnumerable<Quaratia.Platform.Controls.WidgetSpecificProps>)ej8Y));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(17722), DfF.nf1.i2JE(fraD.xraI.qESJ(85278)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(85304)),
                Quaratia.Platform.Controls.WidgetSpecificProps.Disable, Quaratia.Platform.Controls.WidgetSpecificProps.Tooltip));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(83576), DfF.nf1.i2JE(fraD.xraI.qESJ(85332)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(85356)), Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(83638), DfF.nf1.i2JE(fraD.xraI.qESJ(85382)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(85404)), Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle));

            djN9(new TAF.fA1(Yj8n, fraD.xraI.qESJ(18114), DfF.nf1.i2JE(fraD.xraI.qESJ(85428)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(85450)), Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle));
        }

        /// <summary>
        /// Shared base property lists: zj8g, gj8q and ej8Y feed the derived property sets of
        /// several entries in kjN6.
        /// </summary>
        private static readonly List<Quaratia.Platform.Controls.WidgetSpecificProps> zj8g;
        private static readonly List<Quaratia.Platform.Controls.WidgetSpecificProps> gj8q;
        private static readonly List<Quaratia.Platform.Controls.WidgetSpecificProps> ej8Y;
        private static readonly hdO.ydF<int, BrbP.Jrb4> Qj8y;
        private static readonly hdO.ydF<string, BrbP.Jrb4> lj8J;
        private static readonly orKY.DrKi gj84;

        private void vjNA()
        {
        }

        private static readonly Quaratia.Platform.ControlSize Rj8d;
        private bool Qj8x;

        /// <summary>
        /// Returns false whenever Qj8x is set; otherwise it returns true only if Client is
        /// non-null.
        /// </summary>
        private bool GjCa()
        {
            if (Qj8x) return false;
            return Client != null;
        }

        /// <summary>
        /// Public per-element maps: sj8k maps an element to a collection of strings, and gj8A maps
        /// an element to a single WidgetSpecificProps value.
        /// </summary>
        public readonly Dictionary<Qw3.kwG, ICollection<string>> sj8k = new Dictionary<Qw3.kwG, ICollection<string>>();

        public readonly Dictionary<Qw3.kwG, Quaratia.Platform.Controls.WidgetSpecificProps> gj8A = new Dictionary<Qw3.kwG, Quaratia.Platform.Controls.WidgetSpecificProps>();
        readonly private EventHelpers.WeakEvent pj8R = new EventHelpers.WeakEvent();
        Quaratia.Platform.Controls.WidgetSpecificProps? cj86 = null;

        sWC.MWO Hj8S, tj85,
            yj83, sj8F;

        static readonly Dictionary<Quaratia.Platform.Controls.WidgetSpecificProps, int> Vj8s;

        /// <summary>
        /// Adds a handler to the pj8R weak event with the same flag the other subscription methods
        /// use.
        /// </summary>
        public void YjC0(EventHandler handler) { pj8R.Add(handler, true); }
    }
}
