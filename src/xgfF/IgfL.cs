/*
 * Shows an import step with two option toggles and a select-all toggle that mirrors them. The
 * constructor sizes the grid, stores the context, builds the controls, syncs select-all, and then
 * calls wgox on the context with ImportSteps.ImportVariables. Changing select-all pushes one of
 * two calls to both options, and changing either option recomputes select-all. The
 * updatingSelectAll flag stops these two paths from feeding back into each other.
 */
#pragma warning disable CA1822
#pragma warning disable 1591
#pragma warning disable 108 // Possible unsafe shadowing by new
#pragma warning disable 666
using System;
using Quaratia.Platform;
namespace xgfF {
    
    public class IgfL : WUWq.GridDefinition, Igmq.WgmM {
        
        private hlJ.Xl8 secondOption;
        
        private hlJ.Xl8 firstOption;
        
        private HUwh.IUwm selectAll;
        
        private readonly TgmW.ygm0 importContext;
        
        /// <summary>
        /// True only while UpdateSelectAll is writing select-all's Selected value.
        /// </summary>
        private bool updatingSelectAll;
        
        public IgfL(TgmW.ygm0 context) {
            dLvA.DLvO.MTTr();
            this.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            this.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            this.pUWp(CNUY.lNUB.pNU6);
            // The context must be stored before BuildLayout, which reads eghi() and bgh3() from it
            // to set the options' starting state.
            importContext = context;
            this.BuildLayout();
            // Must come after BuildLayout because it reads both options, which are null until
            // then.
            this.UpdateSelectAll();
            this.wLKK().wgox(Quaratia.Client.Import.ImportSteps.ImportVariables);
        }
        
        private void BuildLayout() {
            this.firstOption = new hlJ.Xl8();
            this.firstOption.Aa9(this.wLKK().eghi());
            this.firstOption.eaG(new EventHandler(this.OnFirstOptionChanged));
            this.secondOption = new hlJ.Xl8();
            this.secondOption.Aa9(this.wLKK().bgh3());
            this.secondOption.eaG(new EventHandler(this.OnSecondOptionChanged));
            // The constructor's text argument is empty; the shown text is set on the next line.
            this.selectAll = new HUwh.IUwm("", ControlSize.Regular, true, false, false, true);
            this.selectAll.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(94212));
            this.selectAll.uUtw(new EventHandler(this.OnSelectAllChanged));
            // A nested grid holds four children, added in this order: two labels, then the first
            // and second options.
            WUWq.GridDefinition options = new WUWq.GridDefinition();
            options.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            options.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.PUWI });
            options.PUWJ(15.0);
            options.EUW5(5.0);
            options.KO99(new BAW8.BoundingBox(1.0, 0.0, 1.0, 0.0));
            options.vOFS(new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(96310)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true), true);
            options.vOFS(new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(96400)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true), true);
            options.vOFS(this.firstOption, true);
            options.vOFS(this.secondOption, true);
            this.vOFS(this.selectAll, true);
            this.vOFS(options, true);
        }
        
        public TgmW.ygm0 wLKK() {
            return this.importContext;
        }
        
        public string Title {
            get {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(96488));
            }
        }
        
        public string Description {
            get {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(96532));
            }
        }
        
        public void ELKk() {
        }
        
        private void OnSelectAllChanged(object sender, EventArgs e) {
            // While UpdateSelectAll is writing Selected, this returns at once so that the value it
            // computes is not pushed back onto both options.
            if (this.updatingSelectAll) {
                return;
            }
            // Both options always receive the same call, gaI when select-all is selected and May
            // otherwise.
            if (this.selectAll.Selected) {
                this.firstOption.gaI();
                this.secondOption.gaI();
            }
            else {
                this.firstOption.May();
                this.secondOption.May();
            }
        }
        
        private void UpdateSelectAll() {
            this.updatingSelectAll = true;
            // Select-all is selected only when Ja1() is true for both options. For example, if the
            // first is true and the second false, the result is false.
            if (this.firstOption.Ja1() && this.secondOption.Ja1()) {
                this.selectAll.Selected = true;
            }
            else {
                this.selectAll.Selected = false;
            }
            this.updatingSelectAll = false;
        }
        
        /// <summary>
        /// Both option handlers only recompute select-all and never touch the other option.
        /// </summary>
        private void OnFirstOptionChanged(object sender, EventArgs e) {
            this.UpdateSelectAll();
        }
        
        private void OnSecondOptionChanged(object sender, EventArgs e) {
            this.UpdateSelectAll();
        }
    }
}
