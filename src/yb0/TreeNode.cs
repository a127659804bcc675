/*
 * Defines an abstract pane that sits in a grid layout and attaches to a client object, plus a
 * small preset control type. Assigning Client runs the abstract iFvk hook, stores the client, runs
 * RFvU, registers the pane with the client, and builds a setting object that is kept in step with
 * Visible in both directions. Hosting goes through MFNL, which records the host, hands activation
 * to the client and sets a static command context. The pane's key drives its short names and its
 * prefixed id. FFvi drives its display name and its icon lookup through lz1. The nested SZ6 grid
 * pairs an icon with content.
 */
using System;
using System.Collections.Generic;

namespace yb0
{
    /// <summary>
    /// Subclasses supply the icon key through FFvi, the GFvb context and the iFvk and RFvU hooks
    /// that run around each client assignment.
    /// </summary>
    public abstract class pbQ : GridDefinitions.GridDefinition, qJV.qJK, yoj.Kow, RJr.VJy, System.IDisposable, pJN.kJe
    {
        public bool kzL;

        public static readonly NrVy.prKz czs;
        private iej.eew client;

        protected pbQ()
        {
            iYQ1(true);
        }

        public iej.eew Client
        {
            get
            {
                return client;
            }
            set
            {
                // iFvk runs while the previous client is still stored and RFvU after the new one
                // is in place, so subclasses see the change from both sides.
                iFvk();
                client = value;
                RFvU();
                client.hF3f().Add(this);
                // A new setting object is built on each assignment, seeded with the current
                // Visible; its handler and the pane's own visibility handler keep the two values
                // matching.
                wzQ = new Prk1.Srkc(Visible, null, null);
                wzQ.ncof(OnVisibilitySettingChanged);
                XYoD(OnVisibleChanged);
            }
        }

        doC.coO yoj.Kow.Client
        {
            get
            {
                return Client;
            }
            set
            {
                // The interface setter casts, so a client of another type throws
                // InvalidCastException.
                Client = (iej.eew)value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public abstract Quaratia.Platform.ToolBoxContext GFvb();

        [System.Runtime.CompilerServices.SpecialName]
        public abstract string FFvi();

        public abstract void iFvk();

        public abstract void RFvU();

        public Prk1.Srkc wzQ;

        private void OnVisibleChanged(object sender, System.EventArgs e)
        {
            wzQ.Value = Visible;
        }

        /// <summary>
        /// When Visible changes, OnVisibleChanged writes the same value back into the setting; the
        /// comparison here turns that echo into a no-op. A real change calls LFK6 on the client's
        /// siP object when the pane becomes visible and uFKZ when it is hidden.
        /// </summary>
        private void OnVisibilitySettingChanged(object sender, System.EventArgs e)
        {
            bool visible = (bool)wzQ.Value;
            if (Visible != visible)
            {
                Visible = visible;
                if (visible)
                {
                    Client.siP().LFK6(this, false);
                }
                else
                {
                    Client.siP().uFKZ(this);
                }
            }
        }

        public static readonly NrVy.prKz rzx;

        public static readonly NrVy.prKz Pz9;

        private readonly EventHelpers.WeakEvent changeHandlers = new EventHelpers.WeakEvent();

        [System.Runtime.CompilerServices.SpecialName]
        protected Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType RzR()
        {
            // Falls back to Standard when there is no client or the client's bF35 result is null.
            if (Client != null)
            {
                if (SzW.rz2.op_Inequality(Client.bF35(), null))
                {
                    return Client.bF35().DocumentType;
                }
            }
            return Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void WFNc(System.EventHandler handler)
        {
            // Handlers added here are raised by ozg with this pane as sender; TFNp removes them
            // again.
            changeHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void TFNp(System.EventHandler handler)
        {
            changeHandlers.Remove(handler);
        }

        protected void ozg(System.EventArgs args)
        {
            changeHandlers.Raise(this, args);
        }

        private QbG.Wbq paneState = new QbG.Wbq();

        [System.Runtime.CompilerServices.SpecialName]
        public virtual QbG.Wbq OFNu()
        {
            return paneState;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual void vFNC(QbG.Wbq value)
        {
            paneState = value;
        }

        /// <summary>
        /// A grid holding the icon control in its first cell and the content, wrapped in a
        /// stretch/center aligned container, in the second.
        /// </summary>
        public class SZ6 : GridDefinitions.GridDefinition
        {
            public readonly sWC.MWO bOLq;
            public readonly Qw3.kwG WOLY;

            public SZ6(Qw3.kwG content, DrkD.irkI icon)
            {
                qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
                CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
                tYj7(2d);
                bOLq = new Cb8.qba(icon);
                // Clicking the icon gives focus to the content, but only while the content is
                // visible.
                bOLq.MouseDown += OnBackgroundMouseDown;
                WOLY = content;
                sO9.UIBase alignedContent = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Center, default(NrVy.prKz));
                alignedContent.lYUx(WOLY, true);
                LYU6(new Qw3.kwG[] { bOLq, alignedContent });
            }

            private void OnBackgroundMouseDown(object sender, K7T.C7v e)
            {
                if (WOLY.Visible)
                {
                    WOLY.Focus();
                }
            }

            /// <summary>
            /// ManualDrag is called on the icon only while the content is hidden.
            /// </summary>
            protected override void JFvA(P57.H55 args)
            {
                base.JFvA(args);
                if (WOLY.Visible)
                {
                    return;
                }
                bOLq.ManualDrag();
            }
        }

        /// <summary>
        /// The edit commands do nothing by default; subclasses override the ones they support.
        /// </summary>
        public virtual void Cut()
        {
        }

        public virtual void Copy()
        {
        }

        public virtual void Paste()
        {
        }

        public virtual void SelectAll()
        {
        }

        public virtual void Delete()
        {
        }

        public static readonly NrVy.prKz Rzm;

        public static readonly NrVy.prKz xzU;

        /// <summary>
        /// The key starts empty. yzy and zz4 call Substring on it, so when no short name or
        /// abbreviation is set the key needs at least three or two characters, or
        /// ArgumentOutOfRangeException is thrown.
        /// </summary>
        private string key = "";

        private string shortName;

        private string abbreviation;

        [System.Runtime.CompilerServices.SpecialName]
        public virtual string xFNg()
        {
            return FFvi();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual string LFm2()
        {
            return key;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void AFNM(string value)
        {
            key = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual string sFNF()
        {
            return shortName;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void FFNh(string value)
        {
            shortName = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual string sFNe()
        {
            return abbreviation;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void LFNO(string value)
        {
            abbreviation = value;
        }

        private bool marked;

        /// <summary>
        /// Resolves the icon from FFvi, so FFvi must return one of the keys lz1 handles.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public BrbP.Jrb4 vz3()
        {
            return lz1(FFvi());
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string KzS()
        {
            return LFm2();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string yzy()
        {
            // Returns the short name when the aUs.Y2qf check accepts it; otherwise the first three
            // characters of the key, e.g. key "notepad" gives "not".
            if (hUM.aUs.Y2qf(sFNF()))
            {
                return sFNF();
            }
            return LFm2().Substring(0, 3);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string zz4()
        {
            // Same pattern with a two-character fallback, e.g. key "styles" gives "st".
            if (hUM.aUs.Y2qf(sFNe()))
            {
                return sFNe();
            }
            return LFm2().Substring(0, 2);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual bool iFmt()
        {
            return marked;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual void iFmG(bool value)
        {
            marked = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual string IFN0()
        {
            // Prefixes the key with "yx", so key "page" yields "yxpage".
            return "yx" + LFm2();
        }

        /// <summary>
        /// Maps a pane key to its image resource. The argument is cast to string, so a non-string
        /// throws InvalidCastException; a null or unknown key matches no case and throws
        /// NotSupportedException with the key appended to the message.
        /// </summary>
        public static BrbP.Jrb4 lz1(object key)
        {
            switch ((string)key)
            {
                case "sitemap":
                    return t7O.c77.outline_pane;
                case "notepad":
                    return t7O.c77.notes_pane;
                case "components":
                    return t7O.c77.component_pane;
                case "styles":
                    return t7O.c77.style_pane;
                case "masters":
                    return t7O.c77.library_pane;
                case "page":
                    return t7O.c77.page;
                case "interactions":
                    return t7O.c77.ix_pane;
            }
            throw new System.NotSupportedException("method can not handle unknown key: " + (string)key);
        }

        /// <summary>
        /// Default command context that MFNL publishes; override to supply another one.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual Quaratia.Platform.CommandContext YFNP()
        {
            return Quaratia.Platform.CommandContext.Global;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual int jFvs()
        {
            return 0;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public object vFNT()
        {
            return null;
        }

        private readonly SrkZ.prkB extension = new SrkZ.prkB();

        [System.Runtime.CompilerServices.SpecialName]
        public reF.Je1 Gzk()
        {
            // Both this and NFYf read through Client, so they need a client assigned first.
            return Client.siP();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public SrkZ.prkB EFY6()
        {
            return extension;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual System.Guid NFYf()
        {
            return Client.jF3w().NFYf();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool OFYy()
        {
            return true;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool wFYa()
        {
            return true;
        }

        /// <summary>
        /// Buttons collected by czq; AddRange appends them in the given order and keeps duplicates.
        /// </summary>
        public readonly List<Qw3.kwG> MzW = new System.Collections.Generic.List<Qw3.kwG>();

        public void czq(params Qw3.kwG[] buttons)
        {
            MzW.AddRange(buttons);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual bool LFYQ()
        {
            return optionOne;
        }

        readonly bool optionOne = false;

        [System.Runtime.CompilerServices.SpecialName]
        public virtual bool SFYW()
        {
            return optionTwo;
        }

        readonly bool optionTwo;

        [System.Runtime.CompilerServices.SpecialName]
        public virtual bool zFYH()
        {
            return optionThree;
        }

        readonly bool optionThree;

        [System.Runtime.CompilerServices.SpecialName]
        public virtual bool aFYX()
        {
            return optionFour;
        }

        readonly bool optionFour;

        [System.Runtime.CompilerServices.SpecialName]
        public virtual iw7.tw5 rFYb()
        {
            // An explicitly set host in GzV wins. Otherwise the inherited Host is returned only
            // when its EYZp result exists and PYU3 accepts this pane, else null.
            if (GzV == null)
            {
                if (Host.EYZp() == null)
                {
                    return null;
                }
                else
                {
                    if (Host.EYZp().PYU3(this))
                    {
                        return Host;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                return GzV;
            }
        }

        protected iw7.tw5 GzV;

        [System.Runtime.CompilerServices.SpecialName]
        public virtual void fFNn(iw7.tw5 host)
        {
            // Setting the same host again returns early, avoiding a second subscription and a
            // redundant notification to the client.
            if (ReferenceEquals(GzV, host))
            {
                return;
            }
            // Handlers move from the old host to the new one, so later changes on either host
            // reach OnHostChanged only through the current host.
            if (GzV != null)
            {
                GzV.CYZC(OnHostChanged);
                GzV.aYPi(OnHostChanged);
            }
            GzV = host;
            if (GzV != null)
            {
                GzV.fYZ0(OnHostChanged);
                GzV.zYPR(OnHostChanged);
            }
            YFYi();
        }

        private void OnHostChanged(object sender, System.EventArgs e)
        {
            YFYi();
        }

        /// <summary>
        /// Reports the pane to the client through HRD; called after every host change and every
        /// host event.
        /// </summary>
        public void YFYi()
        {
            Client.HRD(this);
        }

        /// <summary>
        /// Event adapters: Yzn and RzE host the pane in the sender's Host, vzc treats the sender
        /// itself as the host, and BzI passes null to the client's oF3b.
        /// </summary>
        protected void Yzn(object sender, K7T.C7v e)
        {
            MFNL(((Qw3.kwG)sender).Host);
        }

        protected void vzc(object sender, K7T.C7v e)
        {
            MFNL((iw7.tw5)sender);
        }

        protected void BzI(object sender, K7T.C7v e)
        {
            Client.oF3b(null);
        }

        protected void RzE(object sender, System.EventArgs e)
        {
            MFNL(((Qw3.kwG)sender).Host);
        }

        /// <summary>
        /// The host is set first so the client's vF3i call sees it; the pane's command context is
        /// then published through the static vcap field.
        /// </summary>
        public virtual void MFNL(iw7.tw5 host, t5F.d51.HandlingType handling = t5F.d51.HandlingType.None)
        {
            fFNn(host);
            Client.vF3i(this, new t5F.d51(handling));
            Wrkl.irkj.vcap = YFNP();
        }

        /// <summary>
        /// Builds a two-cell grid holding the content, cast to the control type and so throwing
        /// InvalidCastException for anything else, followed by a button bar with the given buttons.
        /// panel and result refer to the same object.
        /// </summary>
        public static GridDefinitions.GridDefinition Gze(object content, params Qw3.kwG[] buttons)
        {
            GridDefinitions.GridDefinition panel, result;
            panel = new GridDefinitions.GridDefinition();
            panel.qYrN(new[] { GridSizing.GridSize.Fixed(32, double.MinValue) });
            panel.CYrC(new[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            panel.tYj7(15);
            panel.PYL2(rzx);
            result = panel;
            cwp.AwM buttonBar = new cwp.AwM(false, 7, false, null);
            buttonBar.LYU6(buttons);
            result.LYU6(new Qw3.kwG[] { (Qw3.kwG)content, buttonBar });
            return result;
        }
    }
}
namespace UbZ
{
    /// <summary>
    /// A preset control whose constructor applies fixed flag values and the Regular control size.
    /// </summary>
    public class ubB : sWC.MWO
    {
        public ubB()
        {
            uYkm(false);
            NYkL(true);
            gYkv(true);
            bYLx(false);
            fYdw(Quaratia.Platform.ControlSize.Regular);
        }
    }
}
