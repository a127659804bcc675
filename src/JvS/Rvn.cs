/*
 * Builds an import-summary panel: a top toggle above a labelled grid holding a check-item list,
 * whose entries come from the step passed to the constructor. Ticking or unticking the toggle
 * selects or clears every entry. Any change to the list's selection runs UpdateFromModel, which
 * sets the toggle to whether all entries are selected. The updatingFromModel flag stops these two
 * handlers from re-triggering each other.
 */
namespace JvS
{
    using System;

    public class Rvn : GridDefinitions.GridDefinition, Ahc.IhL
    {
        private LOj.XOw copySummaryToClipboard;
        private DVg.CheckItemList contentControl;
        private readonly ihC.rhO step;
        private bool updatingFromModel;

        public Rvn(ihC.rhO m)
        {
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            eYjO(mEc.hEL.L7Nx);

            step = m;
            
            // InitContainerControls must run before UpdateFromModel, because UpdateFromModel reads
            // contentControl, which is null until this call creates it.
            InitContainerControls();
            UpdateFromModel();
            
            fFwi().V7FA(Quaratia.Client.Import.ImportSteps.ImportSummary);
        }
        
        private void InitContainerControls()
        {
            copySummaryToClipboard = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            copySummaryToClipboard.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(98086));

            contentControl = new DVg.CheckItemList();
            contentControl.Entries = fFwi().i7Fr();
            contentControl.PYL2(new NrVy.prKz(1d, 0d, 1d, 0d));

            // Both handlers are attached only after Entries is assigned, so any selection event
            // raised while the list is being filled reaches neither of them.
            copySummaryToClipboard.eqvX(new EventHandler(CheckBoxValueChanged));
            contentControl.SelectionChanged += new EventHandler(ContentControlValueChanged);

            var main = new GridDefinitions.GridDefinition();
            main.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            main.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            main.tYj7(10d);
            main.vYrz(5d);
            main.PYL2(new NrVy.prKz(1d, 0d, 1d, 0d));

            main.lYUx(
                new eCr.MCy(
                    DfF.nf1.i2JE(fraD.xraI.qESJ(98130)), null,
                    Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                    Quaratia.Platform.ControlSize.Small, true), true
            );
            main.lYUx(contentControl, true);

            lYUx(copySummaryToClipboard, true);
            lYUx(main, true);
        }

        public ihC.rhO fFwi()
        {
            return step;
        }

        public string Title => 
            DfF.nf1.i2JE(fraD.xraI.qESJ(98196));

        public string Description => 
            DfF.nf1.i2JE(fraD.xraI.qESJ(98232));

        public void CFwU()
        {
        }

        private void CheckBoxValueChanged(object sender, EventArgs e)
        {
            // Without this guard, a toggle change made by UpdateFromModel would count as a user
            // click. For example, deselecting one of three entries unticks the toggle, and that
            // would then clear the other two entries as well.
            if (!updatingFromModel)
            {
                if (copySummaryToClipboard.Selected)
                {
                    contentControl.SelectAll();
                }
                else
                {
                    contentControl.DeselectAll();
                }
            }
        }

        private void UpdateFromModel()
        {
            // The flag is cleared right after the assignment, so later changes to the toggle made
            // by the user act on the list again.
            updatingFromModel = true;

            copySummaryToClipboard.Selected = contentControl.AreAllSelected();

            updatingFromModel = false;
        }

        private void ContentControlValueChanged(object sender, EventArgs e)
        {
            UpdateFromModel();
        }
    }
}
