/*
 * Shows two checkboxes whose starting states are read from the shared settings object and whose
 * current states are copied back into it only when CFwU is called. The constructor lays out the
 * grid, stores the settings, builds the checkboxes from those settings and then calls V7FA with
 * ImportSteps.ImportSummary. Toggling a checkbox does not change the settings by itself.
 */
using Ahc;
using DfF;
using GridSizing;
using ihC;
using llg;
using GridDefinitions;
using LOj;
using Quaratia.Platform;
using Quaratia.Client.Import;

namespace FhR
{
    public class ohY : GridDefinitions.GridDefinition, IhL
    {
        private XOw prototypeLinksCheckBox;
        private XOw characterSetCheckBox;
        private readonly rhO settings;

        /// <summary>
        /// The settings field must be assigned before InitializeControls runs, because that method
        /// reads fFwi(), and fFwi() would still return null before the assignment.
        /// </summary>
        public ohY(rhO settings)
        {
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            eYjO(5.0);
            this.settings = settings;
            InitializeControls();
            fFwi().V7FA(ImportSteps.ImportSummary);
        }

        private void InitializeControls()
        {
            XOw prototypeLinks = new XOw("", ControlSize.Regular, true, false, false, true);
            this.prototypeLinksCheckBox = prototypeLinks;
            prototypeLinks.Selected = fFwi().y7FE();
            this.prototypeLinksCheckBox.Text = nf1.i2JE("Include prototype links");
            XOw characterSet = new XOw("", ControlSize.Regular, true, false, false, true);
            this.characterSetCheckBox = characterSet;
            characterSet.Text = nf1.i2JE("Include characters with Latin 2, Central European, and Turkish character set");
            characterSet.Selected = fFwi().U7Fn();
            this.lYUx(this.prototypeLinksCheckBox, true);
            this.lYUx(this.characterSetCheckBox, true);
        }

        public rhO fFwi()
        {
            return this.settings;
        }

        public string Title
        {
            get
            {
                return nf1.i2JE("Include prototype links");
            }
        }

        public string Description
        {
            get
            {
                return nf1.i2JE("This setting is saved per project. Administrator users can select to include Latin2 character set. Administrator users can select to include Latin2 character set. Administrator users can select to include Latin2 character set. Administrator users can select to include Latin2 character set.");
            }
        }

        /// <summary>
        /// Writes the character-set checkbox through y7Fc and the prototype-links checkbox through
        /// b7Fe. Each one takes its Selected value as it is at the time of the call.
        /// </summary>
        public void CFwU()
        {
            this.fFwi().y7Fc(this.characterSetCheckBox.Selected);
            this.fFwi().b7Fe(this.prototypeLinksCheckBox.Selected);
        }
    }
}
