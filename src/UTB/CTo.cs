/*
 * Manages one expandable row for a single IxStyleState inside a YGy.wGb controller: it holds the
 * widgets to style and builds a nested pDZ panel when needed. The row keeps no expanded flag of
 * its own; mCRX, GC4Z and ohWX read or write that state in the controller's RC6d() object, keyed
 * by the row id. GetRowHeight and CreateView create or refresh the panel only on demand. XhWA and
 * OnToggle use the panel's editor when one is live, and fall back to the widgets or the editor
 * selection otherwise.
 */
namespace UTB
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Platform.ObjectPersistanceContext;

    public partial class CTo : ETU.jTp<YGy.wGb>
    {
        /// <summary>
        /// The style state this row edits, fixed at construction; pDZ reads it for its title and
        /// editor.
        /// </summary>
        public readonly IxStyleState KhBv;
        private readonly Guid rowId;
        private List<YJv.oJ2> widgets;
        /// <summary>
        /// Title for each state, filled once by the static constructor with seven states; both
        /// constructors index it directly.
        /// </summary>
        public static readonly Dictionary<IxStyleState, string> LhBW;

        public override Guid GetId() =>
            this.rowId;

        public dTh.vTc fhWj() =>
            (dTh.vTc)this.GetParent();

        public YGy.wGb RhWz() =>
            (YGy.wGb)this.GetController();

        public override WTr.mTI RC6d() =>
            this.RhWz().RC6d();

        /// <summary>
        /// Expansion is looked up in RC6d() by row id, so rows that share an id also share
        /// expansion.
        /// </summary>
        public override bool mCRX() =>
            this.RC6d().jhmp(this.GetId());

        public List<YJv.oJ2> Widgets
        {
            get => this.widgets;
            set => this.widgets = value;
        }

        private pDZ Panel() =>
            (pDZ)this.ohm0();

        /// <summary>
        /// Collapsed height; pDZ also uses it as its header height, so header and collapsed row are
        /// both 26.
        /// </summary>
        protected double DefaultRowHeight() =>
            26.0;

        public override int Indent =>
            1;

        /// <summary>
        /// state must be one of the seven keys of LhBW, or the Text lookup throws
        /// KeyNotFoundException.
        /// </summary>
        public CTo(IxStyleState state, IEnumerable<YJv.oJ2> items, Guid id)
        {
            VxDz.txDm.oWct5B();
            this.rowId = id;
            this.KhBv = state;
            this.Text = LhBW[state];
            this.Widgets = Wgh.zgc.ITqD<YJv.oJ2>(items);
        }

        public override nQS.jQM CreateView()
        {
            // A live panel (non-null and not Ls7z) is laid out again with PCRH rather than
            // replaced, so its editor and handlers stay; otherwise a new pDZ is registered through
            // Rhmv.
            if (this.ohm0() != null && !this.ohm0().Ls7z())
            {
                this.ohm0().PCRH();
            }
            else
            {
                this.Rhmv(new pDZ(this));
            }
            return this.ohm0();
        }

        public (List<YJv.oJ2>, IxStyleState) PhWp() =>
            (this.Widgets, this.KhBv);

        /// <summary>
        /// A live panel reports its own height; an expanded row without one builds it first, so the
        /// height includes the editor; every other case gets the 26 default.
        /// </summary>
        public override double GetRowHeight()
        {
            if (this.ohm0() != null && !this.ohm0().Ls7z())
            {
                return this.ohm0().Height;
            }
            if (this.mCRX())
            {
                this.CreateView();
                return this.ohm0().Height;
            }
            return this.DefaultRowHeight();
        }

        public override void GC4Z(bool expanded, bool flag = false)
        {
            // No-op when the requested state already holds, so repeated calls neither rebuild the
            // editor nor relayout.
            if (expanded == this.mCRX())
            {
                return;
            }
            if (expanded)
            {
                this.RhWz().ktrV(true);
            }
            this.RhWz().RC6d().uhmr(this.GetId(), expanded, flag);
            // A live panel rebuilds or drops its editor in QC4V to match the new state and then
            // takes focus; X96(false) lets the controller lay out again with the new height.
            if (this.ohm0() != null && !this.ohm0().Ls7z())
            {
                this.ohm0().QC4V();
                this.ohm0().Focus();
                this.ohm0().Host.HsVB();
            }
            this.GetController().X96(false);
        }

        public override void tC49()
        {
            // Jtre receives the widgets and a one-element array holding this row; its result goes
            // to the TriggerIxStyleEdit info through nWdN.
            global::MelsaVanLib.Edits.CommandEditBase old = this.RhWz().Jtre(this.Widgets, new CTo[1] { this });
            ((LxTE.yxTh)this.GetController().Client.DCA6().TriggerIxStyleEdit.Info).nWdN(old, true);
        }

        /// <summary>
        /// Collapses in RC6d() without going through GC4Z, so no focus or relayout follows;
        /// fyfO(null) unhooks and disposes the panel's editor.
        /// </summary>
        public void ohWX()
        {
            this.RhWz().RC6d().uhmr(this.GetId(), false, false);
            if (this.ohm0() != null && !this.ohm0().Ls7z())
            {
                ((pDZ)this.ohm0()).fyfO(null);
            }
        }

        /// <summary>
        /// Same decision as pDZ.Qyft: a live panel's editor decides, giving null for TitleOnly and
        /// otherwise its Bar_Background style; without one, mixed styles across the items give
        /// null.
        /// </summary>
        public HxxX.lxxp XhWA()
        {
            pDZ panel = this.Panel();
            if (panel != null && !panel.Ls7z() && panel.kyf4() != null)
            {
                if (panel.kyf4().dhfS().TitleOnly)
                {
                    return null;
                }
                return panel.kyf4().Style.qmBH("Bar_Background");
            }
            List<YJv.oJ2> items = this.Widgets ?? Wgh.zgc.ITqD<YJv.oJ2>(this.GetController().Client.Editor.Selection);
            if (LJz.DiagramObjectExtensions.HasMixedStyles(items, this.KhBv))
            {
                return null;
            }
            return ELP.JLl.MhfN(items, this.KhBv);
        }

        public override void OnToggle()
        {
            if (!this.GetController().OCUj())
            {
                return;
            }
            pDZ panel = this.Panel();
            if (panel == null || panel.Ls7z())
            {
                return;
            }
            // When chmd() holds and an editor exists, the editor's zh9j button is clicked instead
            // of calling dh5k.
            if (panel.chmd() && panel.kyf4() != null)
            {
                panel.kyf4().zh9j.PerformClick();
                return;
            }
            gL3.GLV.dh5k(this.GetController().Client.Editor, this.KhBv, this.Widgets);
        }

        static CTo()
        {
            VxDz.txDm.oWct5B();
            Dictionary<IxStyleState, string> dictionary = new Dictionary<IxStyleState, string>();
            dictionary.Add(IxStyleState.MouseOver, hVv.VV2.DT1g("Mouse Over"));
            dictionary.Add(IxStyleState.MouseDown, hVv.VV2.DT1g("Mouse Down"));
            dictionary.Add(IxStyleState.Selected, hVv.VV2.DT1g("Selected"));
            dictionary.Add(IxStyleState.Disabled, hVv.VV2.DT1g("Disabled"));
            dictionary.Add(IxStyleState.Focused, hVv.VV2.DT1g("Focused"));
            dictionary.Add(IxStyleState.Hint, hVv.VV2.DT1g("Hint"));
            dictionary.Add(IxStyleState.Error, hVv.VV2.DT1g("Error"));
            LhBW = dictionary;
        }
    }
}
