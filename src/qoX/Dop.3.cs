/*
 * Adds to Dop a nested class Y9a that holds team-related state: two item-status dictionaries, a
 * list of package actions, several weak events, a lazily created Lwp whose GreetingResponse
 * supplies publish settings, and a set of flags. A Y9a is built for a parent Dop and at once hands
 * its cvsn handler to the parent's o095 hook, so it hears document change actions from that
 * parent. Dop itself gains helpers that copy a stream into a target entry named after a package
 * id, import a document, clear the reader flag before a pending refresh, and pair entries with
 * their team status. Static accessors report whether a shared Dop instance exists and return it.
 */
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

            /// <summary>
            /// Static flag shared by every Y9a; evWe reads it and zvWc writes it, and ivBw copies
            /// svB7 into it on each change, so it holds whatever value was set last on any
            /// instance.
            /// </summary>
            private static bool tvBx;

            private Dictionary<Guid, Quaratia.Platform.TeamStatus.TeamItemStatus> XvBG;

            private Dictionary<Guid, Quaratia.Platform.TeamStatus.TeamItemStatus> OvBE;

            private readonly List<ValueTypes.ValuePair<Guid, TeamPackageAction>> vvBI;

            private readonly global::Events.WeakEvent<EventArgs> GvB8;

            private readonly global::Events.WeakEvent<Quaratia.Team.TeamPackageActionsEventArgs> gvBd;

            private readonly rVz.qVm QvB9;

            private static readonly string jvBa;

            private GVD.dVe RvBi;

            private string DvBg;

            private LO1.jO5 LvBl;

            private LO1.jO5 xvBZ;

            private readonly Dictionary<Guid, Quaratia.Platform.TeamStatus.TeamItemStatus> HvBV;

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
                // BvsF runs first and calls gCtm only when DvBg is not empty; uClN is then called
                // with DvBg in every case, empty or not.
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
                // All collections and events are created before the parent hook is added, so cvsn
                // never sees an unset field if the parent raises a change straight away.
                VxDz.txDm.oWct5B();
                OvBE = new Dictionary<Guid, Quaratia.Platform.TeamStatus.TeamItemStatus>();
                vvBI = new List<ValueTypes.ValuePair<Guid, TeamPackageAction>>();
                hvBo = new global::Events.WeakEvent<Ooe.aoK>();
                GvB8 = new global::Events.WeakEvent<EventArgs>();
                gvBd = new global::Events.WeakEvent<Quaratia.Team.TeamPackageActionsEventArgs>();
                QvB9 = new rVz.qVm();
                HvBV = new Dictionary<Guid, Quaratia.Platform.TeamStatus.TeamItemStatus>();
                PvBn = true;
                hvBP = parent;
                // Subscribes cvsn to the parent's document-change notification through o095.
                hvBP.o095(new EventHandler<S2p.ValueEventArgs<DocumentChangeAction>>(cvsn));
            }

            public bool kvWp()
            {
                return DvBb;
            }

            private void rvWX(bool value)
            {
                DvBb = value;
            }

            /// <summary>
            /// Returns (Shortcut, AutoGenUrl, IsUserOnly) from the Lwp's GreetingResponse. Missing
            /// strings become "" and a missing flag becomes false, so a null GreetingResponse
            /// yields ("", "", false) and callers never get null.
            /// </summary>
            public (string, string, bool) dvsV()
            {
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

            /// <summary>
            /// Lazily creates the Lwp on first use and attaches Ovse to its Message event only at
            /// creation, so repeated calls neither add handlers again nor replace the instance.
            /// </summary>
            public AwX.Lwp cvWj()
            {
                if (pvBD == null)
                {
                    pvBD = new AwX.Lwp();
                    pvBD.Message += Ovse;
                }
                return pvBD;
            }

            private bool IvWz()
            {
                return svB7;
            }

            /// <summary>
            /// Setter for svB7 that acts only on a real change. svB7 is assigned before FvBh is
            /// read, because FvBh returns svB7; when the new value is false, mvsL runs. NvsS then
            /// runs for either value, and the static flag is updated last.
            /// </summary>
            private void ivBw(bool value)
            {
                if (svB7 != value)
                {
                    svB7 = value;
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

            /// <summary>
            /// Public entry point for changing svB7; it routes through ivBw so the change-only side
            /// effects always apply.
            /// </summary>
            public void fvs2(bool value)
            {
                ivBw(value);
            }
        }

        /// <summary>
        /// Marked Conditional("DEBUG"), so calls to it are removed from builds without that symbol.
        /// </summary>
        [Conditional("DEBUG")]
        private void n09w(IEnumerable<gzw.qzn> documents)
        {
        }

        private void c09t(GVD.dVe target, Stream source, Guid packageId, Guid overrideId)
        {
            // An empty overrideId falls back to packageId, so the entry name always comes from a
            // non-empty id when packageId is set.
            if (overrideId == Guid.Empty)
            {
                overrideId = packageId;
            }
            // The entry name is the id formatted with the format string returned by bJku(50340).
            string str2 = overrideId.ToString(wxDc.FxDB.bJku(50340));
            Stream stream = target.jTg1(str2, null);
            // Rewinds the source so the whole stream is copied even if it was read before; the
            // source must be seekable. Only the new target stream is closed here, and the source
            // stays open for the caller.
            source.Seek(0L, SeekOrigin.Begin);
            source.CopyTo(stream);
            stream.Close();
        }

        private void I09v(zzz.yzm reader, gzw.qzn document)
        {
        }

        private void C09s(QxsL.kxsj writer, gzw.qzn document)
        {
        }

        private void H09m(gzw.qzn document)
        {
            // Imports the document, passing null as the second argument.
            ImportPackage(document, null);
        }

        private void v09W()
        {
            // readerCreated is cleared before RaisePendingRefresh runs, so the refresh sees that
            // no reader exists.
            readerCreated = false;
            RaisePendingRefresh();
        }

        private void R09B()
        {
            selectedIds = null;
        }

        private ahc<KeyValuePair<UzB.xzo, object>, Quaratia.Platform.TeamStatus.TeamItemStatus> s09J(KeyValuePair<UzB.xzo, object> entry)
        {
            // Pairs the entry with the status that Team.BvsA returns for the value of the entry
            // key's Emhw().
            return new ahc<KeyValuePair<UzB.xzo, object>, Quaratia.Platform.TeamStatus.TeamItemStatus>(entry, Team.BvsA(entry.Key.Emhw()));
        }

        internal static bool Kyc6()
        {
            // True while no shared instance is set; pycf returns that same field and so may return
            // null.
            return instance == null;
        }

        internal static Dop pycf()
        {
            return instance;
        }
    }
}
