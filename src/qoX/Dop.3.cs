using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Quaratia.DocumentModel.Saving;

namespace qoX
{
    public partial class Dop : pxsa.ixsu, IDisposable
    {
        public partial class Y9a
        {
            private readonly Dop hvBP;

            private Guid kvBk;

            private static readonly List<Task> QvBf;

            public static readonly string[] hvBN;

            private static readonly ConcurrentQueue<(IReadOnlyList<string[]>, GVD.dVe)> XvB5;

            private readonly global::Events.WeakEvent<Ooe.aoK> hvBo;

            private static bool tvBx;

            private Dictionary<Guid, vB3.EBV> XvBG;

            private Dictionary<Guid, vB3.EBV> OvBE;

            private readonly List<oP8.sPq<Guid, TeamPackageAction>> vvBI;

            private readonly global::Events.WeakEvent<EventArgs> GvB8;

            private readonly global::Events.WeakEvent<Quaratia.Team.TeamPackageActionsEventArgs> gvBd;

            private readonly rVz.qVm QvB9;

            private static readonly string jvBa;

            private GVD.dVe RvBi;

            private string DvBg;

            private LO1.jO5 LvBl;

            private LO1.jO5 xvBZ;

            private qBP.SBl HvBC;

            private readonly Dictionary<Guid, vB3.EBV> HvBV;

            private bool DvBb;

            private AwX.Lwp pvBD;

            private bool svB7;

            private bool NvBH;

            private bool CvBF;

            private bool UvB2;

            private bool QvBc;

            private bool yvBS;

            private bool PvBn;

            private static readonly VV5.HVg HvB3;

            private static readonly VV5.HVg OvB1;

            private static readonly VV5.HVg LvBK;

            private static readonly VV5.HVg IvBQ;

            private static readonly string ivBe;

            internal static Dop.Y9a ddRm;

            public static bool evWe()
            {
                return tvBx;
            }

            public static void zvWc(bool value)
            {
                tvBx = value;
            }

            private void vvsH()
            {
                // BvsF runs first so the step in it is done before uClN is called on the same
                // path.
                BvsF();
                AppRuntime.AppHost.Services.uClN(DvBg);
            }

            private void BvsF()
            {
                if (!global::MelsaVan.StringExtensions.IsEmpty(DvBg))
                {
                    AppRuntime.AppHost.Services.gCtm(DvBg);
                }
            }

            public GVD.dVe ivWS()
            {
                return RvBi;
            }

            private void KvWn(GVD.dVe value)
            {
                RvBi = value;
            }

            public Y9a(Dop parent)
            {
                VxDz.txDm.oWct5B();
                OvBE = new Dictionary<Guid, vB3.EBV>();
                vvBI = new List<oP8.sPq<Guid, TeamPackageAction>>();
                hvBo = new global::Events.WeakEvent<Ooe.aoK>();
                GvB8 = new global::Events.WeakEvent<EventArgs>();
                gvBd = new global::Events.WeakEvent<Quaratia.Team.TeamPackageActionsEventArgs>();
                QvB9 = new rVz.qVm();
                HvBV = new Dictionary<Guid, vB3.EBV>();
                PvBn = true;
                hvBP = parent;
                // The handler is registered at construction, so the parent raises change events to
                // this object from then on.
                hvBP.o095(new EventHandler<S2p.ValueEventArgs<DocumentChangeAction>>(cvsn));
            }

            public qBP.SBl JvWY()
            {
                return HvBC;
            }

            private void TvW6(qBP.SBl value)
            {
                HvBC = value;
            }

            public bool kvWp()
            {
                return DvBb;
            }

            private void rvWX(bool value)
            {
                DvBb = value;
            }

            public (string, string, bool) dvsV()
            {
                // cvWj creates the shared object on first use, so lwp is never null here; the null
                // branches only guard its result.
                AwX.Lwp lwp = cvWj();
                bool? flag;
                if (lwp == null)
                {
                    flag = null;
                }
                else
                {
                    Mwc.ProjectPublishSettings qwB = lwp.GreetingResponse;
                    if (qwB == null)
                    {
                        flag = null;
                    }
                    else
                    {
                        flag = qwB.IsUserOnly;
                    }
                }
                string text;
                if (lwp == null)
                {
                    text = null;
                }
                else
                {
                    Mwc.ProjectPublishSettings qwB2 = lwp.GreetingResponse;
                    text = qwB2?.Shortcut;
                }
                string item;
                if (lwp == null)
                {
                    item = null;
                }
                else
                {
                    Mwc.ProjectPublishSettings qwB3 = lwp.GreetingResponse;
                    item = qwB3?.AutoGenUrl;
                }
                // Missing shortcut or link becomes an empty string and a missing flag becomes
                // false, so callers never get null.
                if (text == null)
                {
                    text = "";
                }
                if (item == null)
                {
                    item = "";
                }
                return (text, item, flag ?? false);
            }

            public AwX.Lwp cvWj()
            {
                if (pvBD == null)
                {
                    // The object is created lazily once and the Message handler is attached only
                    // on that first creation, so it is never attached twice.
                    pvBD = new AwX.Lwp();
                    pvBD.Message += Ovse;
                }
                return pvBD;
            }

            private bool IvWz()
            {
                return svB7;
            }

            private void ivBw(bool value)
            {
                // Work runs only when the value really changes, so setting the same value twice
                // has no effect.
                if (svB7 != value)
                {
                    svB7 = value;
                    // mvsL runs only when the flag becomes false; the static copy is updated last,
                    // after NvsS.
                    if (!FvBh())
                    {
                        mvsL();
                    }
                    NvsS();
                    zvWc(svB7);
                }
            }

            public bool FvBh()
            {
                return IvWz();
            }

            public void fvs2(bool value)
            {
                ivBw(value);
            }
        }

        private IDisposable D0dL(gzw.qzn document)
        {
            // Returns null when the check fails; callers must accept a null disposable.
            if (!Hwj.EwC.vse2())
            {
                return null;
            }
            gzw.qzn package = document.qCEh();
            bool isTyped = K0d6(package.TypeName);
            // Typed packages use their own package id and type name; otherwise the document's id
            // from WCEd is used.
            Guid input = isTyped ? package.PackageId : document.WCEd();
            string value;
            if (isTyped)
            {
                value = package.TypeName;
            }
            else if (document.IsSubPackage)
            {
                value = Q09P().Wm04(input).gmh8();
            }
            else
            {
                value = document.TypeName;
            }
            return g09R().vseg(input, value);
        }

        private IDisposable e0dz(gzw.qzn document)
        {
            if (!Hwj.EwC.vse2() || !K0d6(document.qCEh().TypeName))
            {
                return null;
            }
            // A sub-package is keyed by its own package id, any other document by the id from
            // WCEd.
            return g09R().AseP(document.IsSubPackage ? document.PackageId : document.WCEd());
        }

        [Conditional("DEBUG")]
        private void n09w(IEnumerable<gzw.qzn> documents)
        {
        }

        private void c09t(GVD.dVe target, Stream source, Guid packageId, Guid overrideId)
        {
            // An empty override id means no override; the source package id is used as the entry
            // name.
            if (overrideId == Guid.Empty)
            {
                overrideId = packageId;
            }
            string str2 = overrideId.ToString(wxDc.FxDB.bJku(50340));
            // The stream is named by the override id when one is given, else by the package id, so
            // a copy can be stored under a different identity than its source.
            Stream stream = target.jTg1(str2, null);
            // The source is rewound first because it may already have been read to the end;
            // without this the copy could be empty or partial.
            source.Seek(0L, SeekOrigin.Begin);
            source.CopyTo(stream);
            // Closing the target stream finishes the entry in the target; the source stream stays
            // open and belongs to the caller.
            stream.Close();
        }

        private void f09h(IEnumerable<KeyValuePair<UzB.xzo, object>> entries, Hashtable visited)
        {
            using IEnumerator<gzw.qzn> enumerator = (from entry in entries
                where entry.Value is gzw.qzn
                select entry.Value as gzw.qzn).GetEnumerator();
            while (enumerator.MoveNext())
            {
                gzw.qzn current = enumerator.Current;
                // The visited table stops the walk from loading a package twice and from looping
                // forever when packages reference each other.
                if (!visited.ContainsKey(current))
                {
                    E0dX(current, out Dictionary<UzB.xzo, object> children, null);
                    // The package is marked visited before its children are walked, so a cycle
                    // back to it is skipped.
                    visited.Add(current, new object());
                    f09h(children, visited);
                }
            }
        }

        /// <summary>Loads a document or fragment from the stream (closing it); nothing owns it.</summary>
        public pxsC.gxsT e0dd(Stream stream, gzw.qzn parent, bool flag, lzI.xz1 settings = null)
        {
            return I09M(stream, parent, flag, settings, null);
        }

        private pxsC.gxsT I09M(Stream stream, gzw.qzn parent, bool flag, lzI.xz1 settings, gzw.qzn owner)
        {
            zzz.yzm reader = (zzz.yzm)global::Quaratia.Platform.ObjectPersistence.Load(stream, Q09P().Gm0l(), false);
            // The stream is closed as soon as loading ends; callers must not reuse it afterwards.
            stream.Close();
            if (reader == null)
            {
                return null;
            }
            reader.amyO(settings);
            reader.nmya(g09R().cseL());
            // An explicit parent wins; otherwise two reserved type names attach to the project
            // root, and everything else is detached.
            if (parent != null)
            {
                reader.smMX(parent);
            }
            else if (reader.Umy3() == wxDc.FxDB.bJku(297158) || reader.Umy3() == wxDc.FxDB.bJku(301504))
            {
                reader.smMX(Q09P());
            }
            else
            {
                reader.fmMr();
            }
            gzw.qzn package = reader.pmyo() as gzw.qzn;
            // A sub-package takes its owner's id and keeps a reference to the owner, so owner must
            // not be null when a sub-package is loaded.
            if (package != null && package.IsSubPackage)
            {
                package.tmMx(owner.WCEd());
                package.KmMd = owner;
            }
            zzz.yzm.nmML(reader, flag);
            // The loaded object is read again after the finishing call, since that call runs
            // between the two reads.
            gzw.qzn loaded = reader.pmyo() as gzw.qzn;
            if (loaded != null)
            {
                loaded.SmMg(Q09P());
            }
            reader.fmMA();
            reader.ImMj();
            return reader.pmyo();
        }

        public gzw.qzn i0do(Guid packageId, bool flag, lzI.xz1 settings, Guid versionId, gzw.qzn owner)
        {
            using Stream stream = C0dt(packageId, versionId);
            if (stream == null)
            {
                return null;
            }
            // When no settings are given, a fresh settings object bound to this document is
            // created with the given flag.
            settings = settings ?? new Oog.BoU(this, flag);
            gzw.qzn package = I09M(stream, null, false, settings, owner) as gzw.qzn;
            // Only successful loads are added to the version history, and only when document
            // settings exist.
            if (package != null && DocumentSettings != null)
            {
                DocumentSettings.FileVersionHistory.Add(package.LmsG());
            }
            // Only the default settings type caches the loaded package, keyed by package id and
            // version id; a null result is cached too.
            if (settings is Oog.BoU)
            {
                settings[packageId, versionId] = package;
            }
            return package;
        }

        /// <summary>
        /// Loads the current version of the package; the type name is not used.
        /// </summary>
        public gzw.qzn a0d8(Guid packageId, string typeName)
        {
            return i0do(packageId, true, null, default(Guid), null);
        }

        public zzz.yzm M09T(Guid packageId, Guid versionId = default(Guid))
        {
            // Loading is serialized on one lock so concurrent callers do not read storage at the
            // same time.
            lock (H09z)
            {
                zzz.yzm reader = null;
                using (Stream stream = C0dt(packageId, versionId))
                {
                    if (stream == null)
                    {
                        return null;
                    }
                    try
                    {
                        reader = (zzz.yzm)global::Quaratia.Platform.ObjectPersistence.Load(stream, Q09P().Gm0l(), false);
                    }
                    catch (MelsaVan.Packages.PackageException ex)
                    {
                        ex.PackageId = packageId;
                        ex.SetFriendlyMessage(Q09P()?.Wm04(packageId)?.rmhH());
                        // When the check allows it, the load error is collected and a null reader
                        // is returned instead of throwing; otherwise the error is rethrown with
                        // the package id attached.
                        if (P09H())
                        {
                            C0Hx.Add(ex);
                            return reader;
                        }
                        throw;
                    }
                }
                if (reader != null)
                {
                    reader.nmya(g09R().cseL());
                }
                return reader;
            }
        }

        private static zzz.yzm z090(object source, bool flag, object target, Guid annotationId = default(Guid))
        {
            // Loading here uses a fixed value of 96.0 instead of the project value used elsewhere.
            zzz.yzm obj = (zzz.yzm)global::Quaratia.Platform.ObjectPersistence.Load(source, 96.0, false);
            if (obj.Umy3() == wxDc.FxDB.bJku(292044))
            {
                obj.fmMr();
            }
            else
            {
                obj.smMX((gzw.qzn)target);
            }
            zzz.yzm.nmML(obj, flag);
            Guid id = obj.jmyG();
            string value = obj.Umy3();
            // Each known type name assigns its object to the matching slot on the target, and only
            // when the target accepts the id.
            if (value == wxDc.FxDB.bJku(292044))
            {
                zzz.yzm.Tmyt(obj);
            }
            else if (value == wxDc.FxDB.bJku(297194))
            {
                if (((wxsG.ixs8)target).Jm0O(id))
                {
                    ((wxsG.ixs8)target).GlobalVariableSet = (dml.smr)obj.pmyo();
                }
            }
            else if (value == wxDc.FxDB.bJku(297158))
            {
                if (((wxsG.ixs8)target).Jm0O(id))
                {
                    ((wxsG.ixs8)target).StyleSheet = (nxde.UxdK)obj.pmyo();
                }
            }
            else if (value == wxDc.FxDB.bJku(301504))
            {
                if (((wxsG.ixs8)target).Jm0O(id))
                {
                    ((wxsG.ixs8)target).PageStyleSheet = (exsH.dxsd)obj.pmyo();
                }
            }
            else if (value == wxDc.FxDB.bJku(297106))
            {
                if (((wxsG.ixs8)target).Jm0O(id))
                {
                    // An annotation set goes to the page fragment slot when its own id or the
                    // value from amyl matches the given annotation id; otherwise it goes to the
                    // diagram object slot.
                    if (id == annotationId || obj.amyl() == annotationId)
                    {
                        ((wxsG.ixs8)target).PageFragmentAnnotationFieldSet = (wxHE.VxHh)obj.pmyo();
                    }
                    else
                    {
                        ((wxsG.ixs8)target).DiagramObjectAnnotationFieldSet = (wxHE.VxHh)obj.pmyo();
                    }
                }
            }
            obj.fmMA();
            obj.ImMj();
            return obj;
        }

        private void I09v(zzz.yzm reader, gzw.qzn document)
        {
        }

        private void C09s(QxsL.kxsj writer, gzw.qzn document)
        {
        }

        private void H09m(gzw.qzn document)
        {
            ImportPackage(document, null);
        }

        private void v09W()
        {
            o0HJ = false;
            C0dv();
        }

        private void R09B()
        {
            i0Ha = null;
        }

        private ahc<KeyValuePair<UzB.xzo, object>, vB3.EBV> s09J(KeyValuePair<UzB.xzo, object> entry)
        {
            return new ahc<KeyValuePair<UzB.xzo, object>, vB3.EBV>(entry, Team.BvsA(entry.Key.Emhw()));
        }

        internal static bool Kyc6()
        {
            return yycE == null;
        }

        internal static Dop pycf()
        {
            return yycE;
        }
    }
}
