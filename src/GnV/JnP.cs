/*
 * Holds the state of one element in a parent/child hierarchy: plain flags and layout-style
 * properties, a collection of owned IDisposable objects, and a list of child JnP instances.
 * Several boolean queries chain together: Qs7I needs ns9X and ms71, ms71 needs vs7Q and OCUj, and
 * OCUj needs IsEffectivelyActive and a false ReadOnly. Owned disposables start as a shared empty
 * array, which the first csDE call swaps for a List. Dispose marks the instance, disposes its
 * owned objects, then passes each child to cC2p and disposes it, and finally hands itself to
 * UVw.iVn.lTKe. A static stack of per-type count dictionaries is pushed with usDC and unwound to
 * its base entry with isDb.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Quaratia.Platform;

using UxuM = global::Quaratia.SizeD;

using global::Events;

using QvZ;

using sPO;

using tn0;

namespace GnV
{
    [DebuggerDisplay("{ToString()} {Location}, {Size}")]
    public partial class JnP : IDisposable
    {
        private bool readOnly;
        /// <summary>
        /// Virtual, so an override also changes the results of OCUj, ms71 and Qs7I, which all read
        /// it.
        /// </summary>
        public virtual bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
            }
        }

        /// <summary>
        /// True only when IsEffectivelyActive() holds and ReadOnly is false: active and read-only
        /// gives false, and inactive gives false whatever ReadOnly is.
        /// </summary>
        public virtual bool OCUj()
        {
            if (IsEffectivelyActive())
            {
                return !ReadOnly;
            }
            return false;
        }

        private string text;
        public virtual string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// Needs es9p, set through Ws7G, on top of OCUj. The constructor never sets es9p, so it
        /// starts false and this stays false until Ws7G(true) is called.
        /// </summary>
        public bool ms71()
        {
            if (vs7Q())
            {
                return OCUj();
            }
            return false;
        }

        private bool es9p;
        public bool vs7Q()
        {
            return es9p;
        }

        public void Ws7G(bool a)
        {
            es9p = a;
        }

        /// <summary>
        /// Unlike the other flags here, the constructor sets this one to true, so Qs7I follows ms71
        /// until is7l(false) is called.
        /// </summary>
        private bool ns9X;
        /// <summary>
        /// End of the chain: true only when ns9X, es9p and IsEffectivelyActive() all hold and
        /// ReadOnly is false.
        /// </summary>
        public bool Qs7I()
        {
            if (ns9X)
            {
                return ms71();
            }
            return false;
        }

        public void is7l(bool a)
        {
            ns9X = a;
        }

        private bool ms9A;
        public bool Ts7C()
        {
            return ms9A;
        }

        protected void hs7b(bool a)
        {
            ms9A = a;
        }

        private bool js9j;
        public bool Vs77()
        {
            return js9j;
        }

        public void bs7o(bool a)
        {
            js9j = a;
        }

        private Quaratia.Platform.Position anchor;
        public Position Anchor
        {
            get
            {
                return anchor;
            }
            set
            {
                anchor = value;
            }
        }

        private Quaratia.Platform.BorderStyle borderStyle;
        public Quaratia.Platform.BorderStyle is7H()
        {
            return borderStyle;
        }

        public void hs7F(Quaratia.Platform.BorderStyle a)
        {
            borderStyle = a;
        }

        /// <summary>
        /// Every instance shares this as the starting and post-Dispose value of disposables. csDE
        /// replaces it with a new List instead of adding to it, so it stays empty.
        /// </summary>
        private static readonly IDisposable[] EmptyDisposables = new IDisposable[0];

        /// <summary>
        /// Holds either EmptyDisposables or the List created by csDE. Only a List is ever changed,
        /// by csDE and ksDI.
        /// </summary>
        private IEnumerable<IDisposable> disposables;
        public IEnumerable<IDisposable> vs72()
        {
            return disposables;
        }

        private void SetDisposables(IEnumerable<IDisposable> a)
        {
            disposables = a;
        }

        /// <summary>
        /// Registers each argument in order through csDE. Passing a null array throws at
        /// objs.Length. Null elements are stored, and Dispose skips them later.
        /// </summary>
        public void MsDG(params IDisposable[] objs)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                IDisposable obj = objs[i];
                csDE(obj);
            }
        }

        /// <summary>
        /// While the collection is not yet a List, as with the shared empty array, a new List
        /// replaces it before the add. Duplicates are kept, so an object added twice is disposed
        /// once per entry.
        /// </summary>
        public void csDE(IDisposable a)
        {
            if (!(vs72() as List<IDisposable> is List<IDisposable> list))
            {
                SetDisposables(list = new List<IDisposable>());
            }
            list.Add(a);
        }

        /// <summary>
        /// Does nothing while the collection is not a List. List.Remove takes out only the first
        /// matching entry.
        /// </summary>
        public void ksDI(IDisposable a)
        {
            if (vs72() as List<IDisposable> is List<IDisposable> list)
            {
                list.Remove(a);
            }
        }

        /// <summary>
        /// Live child list: rs7e returns it uncopied, and Dispose walks it through Wgh.zgc.ITqD.
        /// </summary>
        protected readonly List<JnP> QsHh = new List<JnP>();
        public IEnumerable<JnP> rs7e()
        {
            return QsHh;
        }

        /// <summary>
        /// Virtual so a subclass can expose a different child sequence. By default it is the same
        /// live list that rs7e returns.
        /// </summary>
        public virtual IEnumerable<JnP> nC4T()
        {
            return rs7e();
        }

        private bool asHM;
        /// <summary>
        /// All three must hold: the flag set through rCEj, Visible, and IsEffectivelyActive(). The
        /// constructor sets the flag to false, so this returns false until rCEj(true) is called.
        /// </summary>
        public virtual bool sCUf()
        {
            if (asHM && Visible)
            {
                return IsEffectivelyActive();
            }
            return false;
        }

        /// <summary>
        /// The constructor calls this virtual method, so an override runs before the derived
        /// class's constructor body and sees that class's fields still at their defaults.
        /// </summary>
        public virtual void rCEj(bool a)
        {
            asHM = a;
        }

        private bool vsHy;
        public bool Ts7N()
        {
            return vsHy;
        }

        public void ms7S(bool a)
        {
            vsHy = a;
        }

        public virtual void mCDS()
        {
            Focus();
            Host.LsFL(this);
        }

        /// <summary>
        /// The same size, or UxuM.Ten when none is given, goes to both MinimumSize and the Size setter.
        /// pageData is not used here.
        /// </summary>
        public static JnP CsDl(nxAg.NxAU? pageData = null, UxuM? size = null)
        {
            JnP to_return = new JnP();
            to_return.MinimumSize = size ?? UxuM.Ten;
            to_return.Size = size ?? UxuM.Ten;

            return to_return;
        }

        private string label;
        public string ms76()
        {
            return label;
        }

        public void Ls7r(string a)
        {
            label = a;
        }

        /// <summary>
        /// Sets defaults: ns9X, psHz and esFh start true, and EsHr starts at (-1, -1). Several
        /// values come from AppRuntime.AppHost.Assets, so that host must be reachable whenever an
        /// instance is built, including through CsDl.
        /// </summary>
        public JnP()
        {
            ns9X = true;
            disposables = EmptyDisposables;
            EsHr = new UxuM(-1.0, -1.0);
            psHz = true;
            esFh = true;
            FsFs = AppRuntime.AppHost.Assets.BvNx();
            CsFm = wxDc.FxDB.bJku(53518);
            XsFB = wxDc.FxDB.bJku(32224);
            DsFk = new LPv<object, object>();
            SetInitialDelay(AppRuntime.AppHost.Assets.rvN2());
            SetAutoPopDelay(AppRuntime.AppHost.Assets.hvN5());
            Anchor = Quaratia.Platform.Position.TopLeft;
            hs7F(Quaratia.Platform.BorderStyle.None);
            rCEj(false);
        }

        private string name;

        /// <summary>
        /// Builds a path by recursing up through Parent and joining each level's ToString() with
        /// the string from bJku(293464). For example, a child labeled B under a root named A gives
        /// A, then the separator, then B; a root returns only its own ToString().
        /// </summary>
        public string Ns7U()
        {
            if (Parent != null)
            {
                return Parent.Ns7U() + wxDc.FxDB.bJku(293464) + ToString();
            }
            return ToString();
        }

        public string Name
        {
            get
            {
                // Falls back to the runtime type name, so a subclass instance with no name set
                // reports the subclass's name and never null.
                return name ?? GetType().Name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Unlike Name, returns the raw field, which stays null until Name is assigned.
        /// </summary>
        public string us7j()
        {
            return name;
        }

        /// <summary>
        /// Uses the label from ms76 first, then Name. Since Name never returns null, this never
        /// does either, but an empty label is returned as it is.
        /// </summary>
        public override string ToString()
        {
            return ms76() ?? Name;
        }

        public bool Ls7z()
        {
            return disposed;
        }

        private void SetDisposed(bool a)
        {
            disposed = a;
        }

        /// <summary>
        /// Sets the disposed flag and calls BeginUpdate(true) before any teardown. Owned objects
        /// are disposed next, with null entries skipped, then the children, and last this instance
        /// goes to UVw.iVn.lTKe.
        /// </summary>
        public virtual void Dispose()
        {
            SetDisposed(true);
            BeginUpdate(true);
            IEnumerator<IDisposable> enumerator = vs72().GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IDisposable current = enumerator.Current;
                    current?.Dispose();
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            // Resetting to the shared empty array means a second Dispose call does not dispose the
            // same owned objects again. A later csDE starts a new List.
            SetDisposables(EmptyDisposables);
            IEnumerator<JnP> enumerator2 = Wgh.zgc.ITqD(rs7e()).GetEnumerator();
            try
            {
                while (enumerator2.MoveNext())
                {
                    JnP current2 = enumerator2.Current;
                    // Each child goes through cC2p before its own Dispose runs.
                    cC2p(current2);
                    current2.Dispose();
                }
            }
            finally
            {
                enumerator2.Dispose();
            }
            UVw.iVn.lTKe(this);
        }

        /// <summary>
        /// Takes the newest dictionary on the typeCounts stack through Wgh.zgc.Last and enumerates
        /// its entries via HTqs, with the count as the selector.
        /// </summary>
        public static void asDZ()
        {
            Dictionary<Type, int> dictionary = Wgh.zgc.Last<Dictionary<Type, int>>(typeCounts);
            foreach (KeyValuePair<Type, int> entry in Wgh.zgc.HTqs<KeyValuePair<Type, int>, int>(dictionary, kvp => kvp.Value))
            {
                _ = entry;
            }
        }

        /// <summary>
        /// Pushes an empty dictionary on top of the stack. isDb later pops back down to the base
        /// entry.
        /// </summary>
        public static void usDC()
        {
            typeCounts.Add(new Dictionary<Type, int>());
        }

        /// <summary>
        /// Pops pushed dictionaries until only the base entry from the initializer remains. With no
        /// earlier usDC call it returns at once.
        /// </summary>
        public static void isDb()
        {
            while (typeCounts.Count != 1)
            {
                typeCounts.RemoveAt(typeCounts.Count - 1);
            }
        }

        /// <summary>
        /// Starts with one dictionary. None of the methods here remove that entry, so asDZ and isDb
        /// find at least one.
        /// </summary>
        private static readonly List<Dictionary<Type, int>> typeCounts = new List<Dictionary<Type, int>>
        {
            new Dictionary<Type, int>()
        };

        private bool disposed;

        private string toolTip;
        public virtual string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
            }
        }

        public double tsoh()
        {
            return zsHB;
        }

        private static readonly LO1.jO5 EsHm;

        private double zsHB;

        private double RsHJ;

        public static global::Geometry.Vector2D vsHu;

        private static JnP xsHq;

        private static DateTime QsH4;

        private static bool PsHO;

        private rVz.qVm gsHR;

        private rVz.qVm NsHx;

        private global::Events.WeakEvent<Uvp.DvW> BsHa;

        private rVz.qVm WsHi;

        private rVz.qVm YsHg;

        private rVz.qVm zsHP;

        private rVz.qVm RsHk;

        private global::Events.WeakEvent<tvx.evs> tsH3;

        private global::Events.WeakEvent<tvx.evs> XsH1;

        private global::Events.WeakEvent<rvy.pvb> LsHK;

        private global::Events.WeakEvent<Sv4> qsHQ;

        private global::Events.WeakEvent<Sv4> fsHG;

        private global::Events.WeakEvent<Sv4> ysHE;

        private global::Events.WeakEvent<Sv4> EsHI;

        private global::Events.WeakEvent<Sv4> jsHl;

        private global::Events.WeakEvent<Sv4> CsHZ;

        private global::Events.WeakEvent<Sv4> GsHC;

        private rVz.qVm XsHb;

        private global::Events.WeakEvent<Sv4> rsHD;

        private global::Events.WeakEvent<Sv4> FsH7;

        private global::Events.WeakEvent<Sv4> jsHo;

        private global::Events.WeakEvent<Sv4> UsH8;

        private global::Events.WeakEvent<Sv4> zsHd;

        private global::Events.WeakEvent<Sv4> rsH9;

        private bool jsHH;

        private rVz.qVm msHF;

        private global::Events.WeakEvent<pvQ.DragDropEventArgs> psHV;

        private global::Events.WeakEvent<pvQ.DragDropEventArgs> YsH2;

        private global::Events.WeakEvent<pvQ.DragDropEventArgs> vsHf;

        private rVz.qVm BsH5;

        private global::Events.WeakEvent<pvQ.DragDropEventArgs> ssHe;

        private global::Events.WeakEvent<pvQ.DragDropEventArgs> SsHc;

        private global::Events.WeakEvent<pvQ.DragDropEventArgs> dsHN;

        private global::Events.WeakEvent<pvQ.DragDropEventArgs> rsHS;

        protected Vnt TsHn;

        private wfu.Ofq csHU;

        private JnP ssHY;

        private UxuM usH6;

        private UxuM EsHr;

        private global::Quaratia.RectD isHp;

        private global::Geometry.Vector2D QsHX;

        private bool osHA;

        private rVz.qVm hsHj;

        private rVz.qVm MsHL;

        private bool psHz;

        private rVz.qVm GsFw;

        private bool VsFt;

        private bool esFh;

        private bool RsFM;

        private bool CsFy;

        private int ksFT;

        private bool nsF0;

        private double TsFv;

        private pxAF.gxAJ FsFs;

        private string CsFm;

        private string YsFW;

        private string XsFB;

        private bool YsFJ;

        private rVz.qVm fsFu;

        private rVz.qVm EsFq;

        private bxT8.rxTa QsF4;

        private global::Events.WeakEvent<Cvq.gv7> YsFO;

        private global::Events.WeakEvent<Cvq.gv7> isFR;

        private global::Events.WeakEvent<UvM.vvi> PsFx;

        private global::Events.WeakEvent<Cvq.gv7> rsFa;

        public static readonly pnc.hno<string> ksFi;

        private bool nsFg;

        private global::Events.WeakEvent<tvx.evs> jsFP;

        internal readonly LPv<object, object> DsFk;

        private static JnP NdCV;
    }
}
