/*
 * Base for editor tools: it holds the editor it works on, a flag for whether it may modify
 * content, a set of hot zones and one pending edit. Zones added through HcSu or fcSK get NcSD
 * passed to their Oclt, and LcSl removes a zone and passes NcSD to its ocld. NcSD casts the sender
 * back to a zone and chooses, by the zone's type, which editor redraw calls to make. A pending
 * edit left in Dcuq is handed to the editor by kLkc or ecS7 and then cleared. Most other members
 * forward to the editor, or are virtual hooks that do nothing or return false until a derived tool
 * overrides them.
 */
using QclN;
using Lc1K;
using ecly;
using System;
using System.Collections.Generic;
using HIz6;
using dAPE = global::Quaratia.Geometry.Vector2D;
using xAkU;
using R1w1;
using WcKk;
using BcuX;
using q1JU;
using k18N;
using pA5n = global::Geometry.Rect;
using qsM;
using SIDp;
using LcZV.UcZc;
using JcwA.mcwO;
using acE5.MasterOverlayManager;
using dcnQ.qcno;
using scu3;

namespace xcSS
{
    public abstract class tcSZ
    {
        #region Data

        /// <summary>
        /// Exposed read-only as HotZones; only fcSK and LcSl change it, and each pairs the change
        /// with passing NcSD to the zone.
        /// </summary>
        private readonly sclg hotZones = new sclg();
        private bool allowModifications;
        private Mc1u editor;

        #endregion Data

        #region Constructor

        protected tcSZ(Mc1u editor, bool allowModifications = true)
        {
            // The flag is set before Editor, and Editor is virtual, so a derived override of its
            // setter runs here before the derived constructor body and can already read kcSR.
            this.qcS6(allowModifications);
            this.Editor = editor;
        }

        #endregion Constructor

        #region HotZones

        /// <summary>
        /// Returns a HotZone collection.
        /// </summary>
        public IEnumerable<jclI> HotZones
        {
            get
            {
                return hotZones;
            }
        }

        internal void HcSu(params jclI[] zones)
        {
            eVaz.mVap.OVRL<jclI>(zones, this.fcSK);
        }

        internal void fcSK(jclI zone)
        {
            // Adding the zone and passing NcSD go together so that LcSl can undo both; adding the
            // same zone twice would pass NcSD to it twice.
            hotZones.Add(zone);
            zone.Oclt(this.NcSD);
        }

        internal void LcSl(jclI zone)
        {
            hotZones.Remove(zone);
            zone.ocld(this.NcSD);
        }

        #endregion HotZones

        #region Properties

        /// <summary>
        /// Returns whether or not the tool allows modifications.
        /// </summary>
        public bool kcSR()
        {
            return this.allowModifications;
        }

        /// <summary>
        /// Sets whether or not the tool allows modifications.
        /// </summary>
        public void qcS6(bool value)
        {
            this.allowModifications = value;
        }

        /// <summary>
        /// This is the drawing surface object that the tool is part of.
        /// </summary>
        public virtual Mc1u Editor
        {
            get
            {
                return this.editor;
            }
            set
            {
                this.editor = value;
            }
        }

        internal virtual dAPE HLkw()
        {
            return Editor.zcj5();
        }

        /// <summary>
        /// Tool loses focus.
        /// </summary>
        public virtual void QLaw()
        {
        }

        /// <summary>
        /// Tool receives focus.
        /// </summary>
        public virtual void ILat()
        {
        }

        /// <summary>
        /// Returns the Mode that the toolbox is currently in.
        /// </summary>
        public RcKa rcS5()
        {
            return Editor.vcTF();
        }

        /// <summary>
        /// Returns the global resource cache.
        /// </summary>
        public BcuW QcS8()
        {
            return Editor.McTM();
        }

        /// <summary>
        /// Tool cancelled.
        /// </summary>
        public virtual void vLkt()
        {
        }

        /// <summary>
        /// Returns true if the tool is capable of cutting.
        /// </summary>
        /// <returns>bool</returns>
        public virtual bool cLaD()
        {
            // Cut, copy, paste and delete also return false here, as do both capability checks, so
            // a tool reports no clipboard support unless it overrides them.
            return false;
        }

        /// <summary>
        /// Returns true if the tool is capable of copying.
        /// </summary>
        /// <returns>bool</returns>
        public virtual bool jLaC()
        {
            return false;
        }

        /// <summary>
        /// Cut content that is currently selected to the clipboard.
        /// </summary>
        public virtual bool Cut()
        {
            return false;
        }

        /// <summary>
        /// Copy content that is currently selected to the clipboard.
        /// </summary>
        public virtual bool Copy()
        {
            return false;
        }

        /// <summary>
        /// Paste the content that is currently in the clipboard.
        /// </summary>
        public virtual bool Paste()
        {
            return false;
        }

        /// <summary>
        /// Deletes the currently selected content.
        /// </summary>
        public virtual bool Delete()
        {
            return false;
        }

        public virtual bool OLam(P1J1 input, PAk1 context)
        {
            return false;
        }

        public virtual bool DLkE(P1J1 input, PAk1 context)
        {
            return false;
        }

        public virtual bool eLao(P1J1 input, PAk1 context)
        {
            return false;
        }

        public virtual bool DLah(P1J1 input, PAk1 context)
        {
            return false;
        }

        public virtual void gLaP(u18g args)
        {
        }

        public virtual void PLa5(u18g args)
        {
        }

        public virtual void tLa4(u18g args)
        {
        }

        public virtual void JLa8()
        {
        }

        public virtual void YLkI()
        {
        }

        public virtual void mLa7()
        {
        }

        public virtual bool nLak(Quaratia.Constants.AxKeys key)
        {
            return false;
        }

        public virtual void cLaJ(pA5n bounds)
        {
        }

        #endregion Properties

        #region Client Access

        internal MsA Client
        {
            get
            {
                return Editor.Client;
            }
        }

        /// <summary>
        /// lcuL.BcuT calls this to tell whether the editor object is valid; it reads Editor.Client,
        /// so Editor must be set first.
        /// </summary>
        internal bool qcSp()
        {
            return this.Client.hLeL();
        }

        #endregion Client Access

        #region Diagram Access

        internal xID2 Diagram
        {
            get
            {
                return this.Editor.Diagram;
            }
        }

        /// <summary>
        /// Returns the mouse location to the nearest pixel.
        /// </summary>
        internal dAPE Ocur()
        {
            return Editor.ScjF();
        }

        /// <summary>
        /// Returns the unsnapped mouse location.
        /// </summary>
        internal dAPE IcuN()
        {
            return Editor.fcbH();
        }

        /// <summary>
        /// Returns the snapped mouse location.
        /// </summary>
        internal dAPE wcuV()
        {
            return Editor.Acbx();
        }

        #endregion Diagram Access

        #region Selection

        /// <summary>
        /// lcuL exposes this as its Selection and builds Rotation from it: with exactly one
        /// selected object it returns that object's Rotation, otherwise 0.
        /// </summary>
        internal TopLevelObjectList Selection
        {
            get
            {
                return this.Editor.Selection;
            }
        }

        #endregion Selection

        #region Editing

        internal bool Ncu1()
        {
            // A pending edit exists exactly when Dcuq is non-null; kLkc and ecS7 clear it after
            // committing it.
            return this.Dcuq != null;
        }

        internal void pcSa(D1wy edit, bool notify = true)
        {
            Editor.ycM1(edit, notify);
        }

        internal virtual void kLkc(bool notify)
        {
            // Commits with the caller's notify flag, then clears Dcuq so a later ecS7 does not
            // commit the same edit again.
            this.pcSa(this.Dcuq, notify);
            this.Dcuq = null;
        }

        internal IDisposable RcSk(D1wy edit)
        {
            // The returned object wraps a delegate that commits the given edit with notification
            // on; it does not read or change Dcuq.
            return new YVS5.dVSP(new rVaK.dVau(delegate ()
            {
                this.pcSa(edit, true);
            }), null);
        }

        internal void ecS7()
        {
            // Does nothing when no edit is pending, so a second call in a row has no effect.
            if (this.Dcuq != null)
            {
                this.pcSa(this.Dcuq, true);
                this.Dcuq = null;
            }
        }

        internal D1wy Dcuq;

        #endregion Editing

        private void NcSD(object sender, EventArgs args)
        {
            // Without an editor or diagram, or when Client.fLes() returns true, the zone change is
            // ignored and nothing is redrawn.
            if (this.Editor == null || this.Diagram == null)
            {
                return;
            }
            else if (this.Editor.Client.fLes())
            {
                return;
            }

            jclI zone = (jclI)sender;

            // This check does not return, so these zone types also reach the next test and, unless
            // they match it too, end in WcU2.
            if (zone is hcuY || zone is pV37 || zone is OV3P)
            {
                this.Editor.kcL2();
            }

            if (zone is RVTZ || zone is eVTf || zone is hVBW)
            {
                // The renderer from JcOo(true) is disposed when the block ends, after whichever
                // editor call the chosen branch makes.
                using (PAk1 renderer = Editor.JcOo(true))
                {
                    // Example: at Zoom 2 scale is 2, and both kcOr calls below get the zone's
                    // rectangle combined with 2 through the + operator of pA5n.
                    double scale = 1 * Editor.Zoom;
                    pA5n bounds = zone.wclU();

                    if (zone is hVBW)
                    {
                        Editor.WcUJ(null);
                    }
                    else if (zone is RVTZ && this.Editor.RenderGuidesInBack)
                    {
                        // With guides rendered in back, the area from wclU is passed only if
                        // BA4o() is false, while the area from wclE is passed in either case; an
                        // RVTZ with guides in front falls to the final else.
                        if (bounds.BA4o() == false)
                        {
                            this.Editor.kcOr(bounds + scale);
                        }
                        this.Editor.kcOr(zone.wclE() + scale);
                    }
                    else if (zone is eVTf)
                    {
                        // An eVTf zone passes its wclE area to rcOA and then also calls
                        // WcUJ(null), like the hVBW case.
                        this.Editor.rcOA(zone.wclE(), null);
                        Editor.WcUJ(null);
                    }
                    else
                    {
                        Editor.WcUJ(null);
                    }
                }
            }
            else
            {
                // Zones of none of the three redraw types call WcU2 instead of opening a renderer.
                Editor.WcU2();
            }
        }
    }
}
