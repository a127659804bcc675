/*
 * Handles digit keys, window closing and teardown, document changes and command-line options for
 * Xdn, along with a few lookups and helper classes that hold delegate and closure state. Digit
 * keys set a value on Controller, but only when no pen, shape or hygT diagram mode is active. The
 * teardown handler removes subscriptions and disposes the team and PCAU objects, and it rethrows a
 * NullReferenceException with context. DxB and rxu work as a pair: on a Refresh, DxB stores
 * activeDocumentId, and rxu reads it back to reopen that page and then resets it to Guid.Empty.
 * ExO reads command-line options to run test suites, resize the window or call PCv0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform.Configuration;

namespace hdw
{
    public abstract partial class Xdn : Ppf.opO
    {
        /// <summary>
        /// Returns true only when it uses the key. Pen, shape and hygT modes, a false kaK(), an
        /// MTDi result other than zero, an empty selection or a non-digit key each return false
        /// with no side effects.
        /// </summary>
        private bool txM(Quaratia.Constants.AxKeys axKeys)
        {
            if (jSk.DiagramModeExtMethods.OpenPen(Editor.cMjt()) || jSk.DiagramModeExtMethods.Shape(Editor.cMjt()) || jSk.DiagramModeExtMethods.hygT(Editor.cMjt()))
            {
                return false;
            }
            // KTDO is called with the 0 and 9 bounds of each digit row, and the number-pad result
            // is ORed in so that either row counts as a digit.
            bool isNumPad = DNa.wNu.KTDO(axKeys, Quaratia.Constants.AxKeys.NumPad0, Quaratia.Constants.AxKeys.NumPad9);
            bool isDigit = DNa.wNu.KTDO(axKeys, Quaratia.Constants.AxKeys.D0, Quaratia.Constants.AxKeys.D9) | isNumPad;
            if (!this.kaK() || (int)DNa.wNu.MTDi(axKeys) != 0 || Editor.Selection.IsEmpty() || !isDigit)
            {
                return false;
            }
            double num;
            if (isNumPad)
            {
                // Number-pad keys go through oTDx before the cast, while top-row digits use the
                // raw enum value of axKeys.
                num = (int)DNa.wNu.oTDx(axKeys);
            }
            else
            {
                num = (int)axKeys;
            }
            // The value is linear in num with a step of 0.1: num 44 gives 1.0, num 45 gives 1.1
            // and num 40 gives 0.6.
            double value = 1.0 - (44.0 - num) / 10.0;
            Controller.PWD7(value);
            return true;
        }

        /// <summary>
        /// Does nothing here; a derived class may override it.
        /// </summary>
        public virtual void eCQ0(string keys)
        {
        }

        // The parts of Pxy and WxT that reach the popups held by tHQ.iHA (Xdn.9.cs).
        partial void ReleaseTourPopUp();

        partial void HideSharedPopUp();

        /// <summary>
        /// The null check on sharedState lets this handler run when no shared window exists; iaD is
        /// cleared before the popups are hidden and VIK is called.
        /// </summary>
        private void Pxy(object obj, EventArgs e)
        {
            this.iaD.Clear();
            g0X.r0p window = Xdn.sharedState;
            if (window != null)
            {
                window.Hide();
            }
            ReleaseTourPopUp();
            this.sx1().VIK();
        }

        /// <summary>
        /// Subscriptions are removed before anything is disposed, so xOY is no longer called for
        /// configuration changes once PCAU() has been disposed.
        /// </summary>
        private void WxT(object obj, EventArgs e)
        {
            HideSharedPopUp();
            dxAu.IxAq.CmbD(new EventHandler(this.QO6));
            Configurations.ActiveChanged -= this.xOY;
            this.zO9(EventArgs.Empty);
            try
            {
                qoX.Dop.Y9a team = this.PCAU().Team;
                if (team != null)
                {
                    team.mvsL();
                }
                // A NullReferenceException from any of these calls, such as a null PCAU(), is
                // rethrown below as a plain Exception with the original as its inner exception.
                this.PCAU().Q09P().Dispose();
                this.PCAU().Dispose();
                this.fxV().B4G();
            }
            catch (NullReferenceException ex)
            {
                string format = wxDc.FxDB.bJku(14114);
                Xdn val = this;
                qoX.Dop val2 = this.PCAU();
                qoX.Dop val3 = this.PCAU();
                // When PCAU() is null, the third format argument falls back to another bJku
                // string, so the message can still be built.
                string arg2 = (val3 != null) ? val3.Q09P().ToString() : null;
                if (arg2 == null)
                {
                    arg2 = wxDc.FxDB.bJku(14250);
                }
                throw new Exception(string.Format(format, val, val2, arg2), ex);
            }
            // JxG(false) is reached only when the disposal steps did not throw.
            this.JxG(false);
        }

        /// <summary>
        /// b.Value is read after RaiseBeforeClose, so any change made by those handlers counts. A
        /// true value or a true OvxO on the window state stops all further work.
        /// </summary>
        private void Sx0(object a, h2J.VariableEventArgs b)
        {
            this.RaiseBeforeClose(b);
            // The cast throws InvalidCastException if RCAD() returns anything other than EO3.kOV.
            EO3.kOV window = (EO3.kOV)this.RCAD();
            if (b.Value || G2e.a2K.OvxO(window.AxWindowState))
            {
                return;
            }
            // lmQ is written before the next early return, so it always holds the latest PvxR
            // result once this point is reached.
            pdN.Yd3.lmQ = G2e.a2K.PvxR(window.AxWindowState);
            if (G2e.a2K.ovxx(window.AxWindowState) || pdN.Yd3.lmQ)
            {
                return;
            }
            // pmk receives the ratio only when neither ovxx nor lmQ holds.
            pdN.Yd3.pmk(this.MCQj() / this.TCvF());
        }

        /// <summary>
        /// Hxv and uxs call GvBT with false and true respectively, and both skip the call when
        /// PCAU() has no team; only Hxv also calls oCls on the app services.
        /// </summary>
        private void Hxv(object a, EventArgs b)
        {
            if (this.PCAU().Team != null)
            {
                this.PCAU().Team.GvBT(false);
            }
            AppRuntime.AppHost.Services.oCls();
        }

        private void uxs(object a, EventArgs b)
        {
            if (this.PCAU().Team != null)
            {
                this.PCAU().Team.GvBT(true);
            }
        }

        /// <summary>
        /// Empty handler; subscribing it changes nothing.
        /// </summary>
        private void gxm(object a, EventArgs b)
        {
        }

        /// <summary>
        /// dCAb runs first, then the adaptive view of rCA5() is converted through BinId and stored
        /// in DocumentSettings.
        /// </summary>
        private void yxW(object a, EventArgs b)
        {
            this.dCAb();
            this.DocumentSettings.CurrentAdaptiveView = WwO.Gw0.BinId(this.rCA5().CurrentAdaptiveView);
        }

        /// <summary>
        /// On a Refresh, it stores in activeDocumentId the WCEd() id of cCAx() if the team's RvW4
        /// accepts it, or Guid.Empty otherwise; rxu reads that id back afterwards.
        /// </summary>
        private void DxB(object a, S2p.ValueEventArgs<DocumentChangeAction> b)
        {
            // b2 stays false when cCAx() is null, so flag is true only when that object exists and
            // the team accepts its id.
            bool b2;
            if (this.cCAx() != null)
            {
                b2 = this.PCAU().Team.RvW4(this.cCAx().WCEd());
            }
            else
            {
                b2 = false;
            }
            bool flag = b2;
            if (b.Value == DocumentChangeAction.Refresh)
            {
                this.activeDocumentId = (flag ? this.cCAx().WCEd() : Guid.Empty);
            }
            if (flag)
            {
                // C# allows using with a null resource and then disposes nothing, so the yt39()
                // scope wraps DCAH only on a Refresh.
                using (b.Value == DocumentChangeAction.Refresh ? this.Ixc().TabManager.yt39() : null)
                {
                    this.DCAH(Guid.Empty, Guid.Empty, true);
                }
            }
            this.dCAb();
            this.pendingCommands.Clear();
            this.wRC();
            // When FvBh() holds, iaD is refilled from wvWO() through gxJ; otherwise it is cleared.
            if (this.PCAU().Team.FvBh())
            {
                this.gxJ(this.PCAU().Team.wvWO());
                return;
            }
            this.iaD.Clear();
        }

        /// <summary>
        /// A null sequence clears iaD instead of being passed to Bmt7.
        /// </summary>
        private void gxJ(IEnumerable<Guid> a)
        {
            if (a == null)
            {
                this.iaD.Clear();
                return;
            }
            this.iaD.Bmt7(a);
        }

        /// <summary>
        /// For a non-Refresh change, exq reopens the saved page and JxG(false) runs. For a Refresh,
        /// the page stored by DxB is reopened only if the team still accepts it and Wm04 finds it.
        /// activeDocumentId is reset on every path that ends normally, so an old id is not reused
        /// on the next change.
        /// </summary>
        private void rxu(object a, S2p.ValueEventArgs<DocumentChangeAction> b)
        {
            this.WRZ();
            this.Ixc().YkY(b.Value == DocumentChangeAction.Refresh);
            if (b.Value != DocumentChangeAction.Refresh)
            {
                odf.LdO.ROZ();
                // If Q09Q() is nullable, >= against null would be false, so the explicit null test
                // makes a missing value also run exq.
                if (this.PCAU().Q09Q() == null || this.PCAU().Q09Q() >= iNq.lN7.LTbc)
                {
                    this.exq();
                }
                this.JxG(false);
            }
            else if (Guid.Empty != this.activeDocumentId && this.PCAU().Team.RvW4(this.activeDocumentId))
            {
                if (this.rCA5().Wm04(this.activeDocumentId) != null)
                {
                    Guid firstPageId = this.activeDocumentId;
                    // default(Guid) equals Guid.Empty, so only the page id is passed.
                    Guid guid = default(Guid);
                    this.DCAH(firstPageId, guid, false);
                }
                this.JxG(true);
            }
            this.activeDocumentId = Guid.Empty;
        }

        /// <summary>
        /// Reads a pair of Guids from a0oJ() and opens them with DCAH only when Wm04 finds the
        /// first. Any exception from those two steps goes to RTi4 instead of propagating; a0oJ()
        /// itself runs outside the try.
        /// </summary>
        public void exq()
        {
            ValueTypes.ValuePair<Guid, Guid> sPq = this.PCAU().DocumentSettings.a0oJ();
            try
            {
                if (this.rCA5().Wm04(sPq.First) != null)
                {
                    this.DCAH(sPq.First, sPq.Second, false);
                }
            }
            catch (Exception ex)
            {
                UVR.EV6.RTi4(ex);
            }
        }

        /// <summary>
        /// Does the same first two steps as the non-Refresh branch of rxu, without the document
        /// handling.
        /// </summary>
        private void Sx4(object a, EventArgs b)
        {
            this.WRZ();
            this.JxG(false);
        }

        /// <summary>
        /// Only the last argument whose text before the first ':' matches the key is kept. Its
        /// value is split on ',', so an argument "k:a,b:c" gives the options "a" and "b:c".
        /// </summary>
        public void ExO()
        {
            string[] options = null;
            string[] arguments = AppRuntime.AppHost.CommandLineArgs;
            for (int index = 0; index < arguments.Length; index++)
            {
                string[] pair = arguments[index].Split(new char[] { ':' }, 2);
                if (pair.Length == 2 && pair[0] == wxDc.FxDB.bJku(14294))
                {
                    options = pair[1].Split(',');
                }
            }
            if (options == null || options.Length == 0)
            {
                return;
            }
            FileInfo testFile = null;
            bool runDefaultSuite = false;
            for (int index = 0; index < options.Length; index++)
            {
                // Each option is split on every ':', so parts[0] is its name and parts[1] its
                // first value.
                string[] parts = options[index].Split(':');
                string name = parts[0];
                if (name == wxDc.FxDB.bJku(14328))
                {
                    testFile = new FileInfo(parts[1]);
                    // A missing test file ends the whole method, so later options are not applied
                    // and no suite runs.
                    if (!testFile.Exists)
                    {
                        return;
                    }
                }
                else if (name == wxDc.FxDB.bJku(14340))
                {
                    runDefaultSuite = true;
                }
                else if (name == wxDc.FxDB.bJku(14378))
                {
                    // The size is split on 'x' and parsed with int.Parse, which throws
                    // FormatException on non-numeric text; "800x600" gives width 800 and height
                    // 600.
                    string[] size = parts[1].Split('x');
                    double width = int.Parse(size[0]);
                    double height = int.Parse(size[1]);
                    hOP.fOl.Lsuk(this.RCAD(), (global::Quaratia.SizeD)(width, height));
                }
                else if (name == wxDc.FxDB.bJku(14390))
                {
                    this.fxV().PCv0();
                }
            }
            // Both runs start only after every option has been read, with the file suite first;
            // the default run passes the same bJku string that named its option.
            if (testFile != null)
            {
                this.DebugRunTestingSuite(testFile.FullName);
            }
            if (runDefaultSuite)
            {
                this.DebugRunTestingSuite(wxDc.FxDB.bJku(14340));
            }
        }

        /// <summary>
        /// LxR holds for a key missing from ha7 whose VmMZ() is not null, while oxx and axa both
        /// test only whether ha7 contains the key.
        /// </summary>
        private bool LxR(gzw.qzn a)
        {
            return !this.ha7.ContainsKey(a) && a.VmMZ() != null;
        }

        private bool oxx(gzw.qzn a)
        {
            return this.ha7.ContainsKey(a);
        }

        private bool axa(gzw.qzn a)
        {
            return this.ha7.ContainsKey(a);
        }

        /// <summary>
        /// Does nothing unless DCQI() holds; then Tah(false) always runs, and nRo runs only when
        /// cCQu() is false.
        /// </summary>
        private void bxi()
        {
            if (!this.DCQI())
            {
                return;
            }
            this.Tah(false);
            if (!this.cCQu())
            {
                this.nRo();
            }
        }

        /// <summary>
        /// Returns null for a null a, a null PCYZ() widget or an empty id, and returns the widget
        /// itself when its EmsJ() matches. Otherwise it passes c0To() to dTqq together with cns
        /// from a cg instance that holds the id. A non-null a of another type makes the cast throw.
        /// </summary>
        internal static DynamicPanel wxg(object a, Guid b)
        {
            Xdn.cg cg = new Xdn.cg();
            cg.allStatesPanelId = b;
            YJv.oJ2 widget = (a != null) ? ((OYs.oFz)a).PCYZ() : null;
            if (widget == null || cg.allStatesPanelId == Guid.Empty)
            {
                return null;
            }
            if (widget.EmsJ() == cg.allStatesPanelId)
            {
                // The cast throws if the matching widget is not a DynamicPanel.
                return (DynamicPanel)widget;
            }
            return Wgh.zgc.dTqq<DynamicPanel>(widget.c0To(), new HgT.ag8<DynamicPanel>(cg.cns));
        }

        /// <summary>
        /// t7G and y7e both read the static current: t7G reports whether it is null, and y7e
        /// returns it, which may be null.
        /// </summary>
        internal static bool t7G()
        {
            return Xdn.current == null;
        }

        internal static Xdn y7e()
        {
            return Xdn.current;
        }

        /// <summary>
        /// Holds instance methods that are used as delegates, with one shared instance, cmi, and
        /// static fields that cache those delegates once created.
        /// </summary>
        [Serializable]
        private sealed class cc
        {

            internal void cmy()
            {
                YwE.hwh.ysrE = false;
            }

            internal bool cmz(object x)
            {
                return x is gXH.XXd;
            }

            /// <summary>
            /// True for any Ipz.apm, or for an hXx.xXs whose EC5g() is true; false for null and for
            /// every other type.
            /// </summary>
            internal bool cna(object control)
            {
                if (control is Ipz.apm)
                {
                    return true;
                }
                hXx.xXs searchControl = control as hXx.xXs;
                return searchControl != null && searchControl.EC5g();
            }

            internal void cnc()
            {
                Xdn.isSessionActive = false;
            }

            internal pJE.tJh cnd(Screenshot screenshot)
            {
                return screenshot.Diagram;
            }

            internal gzw.qzn cne(gzw.qzn x)
            {
                return x.qCEh();
            }

            internal IEnumerable<gzw.qzn> cnf(gzw.qzn pkg)
            {
                IEnumerable<gzw.qzn> source = pkg.WCaz(true);
                Func<gzw.qzn, bool> predicate;
                // The predicate is created on first use and stored in cmp, so later calls reuse
                // the same delegate.
                if ((predicate = Xdn.cc.cmp) == null)
                {
                    predicate = (Xdn.cc.cmp = new Func<gzw.qzn, bool>(Xdn.cc.cmi.cng));
                }
                return source.Where(predicate);
            }

            internal bool cng(gzw.qzn p)
            {
                return p.sCab();
            }

            internal Guid cnh(gzw.qzn x)
            {
                return x.PackageId;
            }

            internal gzw.qzn cni(gzw.qzn x)
            {
                return x.qCEh();
            }

            internal gzw.qzn cnj(GzJ.izk x)
            {
                return x.Pmt1();
            }

            /// <summary>
            /// cnk and cnl both return the number of edits in the list.
            /// </summary>
            internal int cnk(List<global::MelsaVanLib.Edits.CommandEditBase> stack)
            {
                return stack.Count;
            }

            internal int cnl(List<global::MelsaVanLib.Edits.CommandEditBase> stack)
            {
                return stack.Count;
            }

            internal gzw.qzn cnm(gzw.qzn x)
            {
                return x.qCEh();
            }

            public static readonly Xdn.cc cmi = new Xdn.cc();

            public static Action cmj;

            public static Predicate<object> cmk;

            public static Predicate<object> cml;

            public static Action cmm;

            public static Func<Screenshot, pJE.tJh> cmn;

            public static Func<gzw.qzn, gzw.qzn> cmo;

            public static Func<gzw.qzn, bool> cmp;

            public static Func<gzw.qzn, IEnumerable<gzw.qzn>> cmq;

            public static Func<gzw.qzn, Guid> cmr;

            public static Func<gzw.qzn, gzw.qzn> cmt;

            public static Func<GzJ.izk, gzw.qzn> cmu;

            public static Func<List<global::MelsaVanLib.Edits.CommandEditBase>, int> cmv;

            public static Func<List<global::MelsaVanLib.Edits.CommandEditBase>, int> cmw;

            public static Func<gzw.qzn, gzw.qzn> cmx;
        }

        /// <summary>
        /// cno keeps only those toSave entries that cnn's ha7 contains, tested through oxx, and
        /// passes them to lRP; the call is skipped when none remain.
        /// </summary>
        private sealed class cd
        {

            internal void cno()
            {
                // ToList enumerates toSave once, when cno runs, so later changes to the source are
                // not seen.
                List<gzw.qzn> list = this.toSave.Where(new Func<gzw.qzn, bool>(this.cnn.oxx)).ToList<gzw.qzn>();
                if (list.Count > 0)
                {
                    this.cnn.lRP(list);
                }
            }

            public IEnumerable<gzw.qzn> toSave;

            public Xdn cnn;
        }

        /// <summary>
        /// cnp matches items whose WCEd() equals that of pkgObj; pkgObj must be set first, or cnp
        /// throws NullReferenceException.
        /// </summary>
        private sealed class ce
        {

            internal bool cnp(gzw.qzn x)
            {
                return x.WCEd() == this.pkgObj.WCEd();
            }
            public gzw.qzn pkgObj;
        }

        /// <summary>
        /// cnr runs edit and disposes layoutTrap, each only if set, and only after that calls
        /// dxL(false), Tah(false) and nRo on cnq, so those run after the layout scope has ended.
        /// </summary>
        private sealed class cf
        {

            internal void cnr()
            {
                Action action = this.edit;
                if (action != null)
                {
                    action();
                }
                IDisposable disposable = this.layoutTrap;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                this.cnq.dxL(false);
                this.cnq.Tah(false);
                this.cnq.nRo();
            }
            public Action edit;
            public IDisposable layoutTrap;
            public Xdn cnq;
        }

        private sealed partial class cg
        {

            /// <summary>
            /// The id that wxg searches for; it is set before this instance's cns is passed to
            /// dTqq.
            /// </summary>
            public Guid allStatesPanelId;
        }
    }
}
