/*
 * Edits the ExpandFirstLevel flag of an IxExpandCollapseTreeAction through a two-button group.
 * tLKO pushes the flag into the buttons, and OnOptionChanged, subscribed in the constructor,
 * writes the selection back.
 */
using System;
using O_IL = oOIL;
using O_Uh = POUh;

namespace EN6S
{
    public class FN6Z : kgcm.lgct<fgYA.IxExpandCollapseTreeAction>
    {
        readonly O_Uh.SimpleButtonGroup optionGroup;

        readonly O_IL.zOIq expandOption;
        readonly O_IL.zOIq collapseOption;

        public FN6Z()
        {
            dLvA.DLvO.MTTr();

            expandOption = FNaU.aNa1.tNaw(pU1q.HU1M.ix_expand, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184664)));
            collapseOption = FNaU.aNa1.tNaw(pU1q.HU1M.ix_collapse, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184680)));
            optionGroup = FNaU.aNa1.CNat(expandOption, collapseOption);
            optionGroup.SelectionChanged += OnOptionChanged;
            Content = optionGroup;
        }

        protected override void tLKO()
        {
            if (Wgce() == null)
            {
                return;
            }

            // True goes to expandOption and false to collapseOption.
            if (Wgce().ExpandFirstLevel)
            {
                expandOption.NO1x(true);
            }
            else
            {
                collapseOption.NO1x(true);
            }
        }

        void OnOptionChanged(object sender, EventArgs e)
        {
            // While egcZ is true, selection changes are not written back.
            if (egcZ)
            {
                return;
            }

            // The flag becomes true only when expandOption is the selected button; any other
            // selection clears it.
            Wgce().ExpandFirstLevel = optionGroup.SelectedButton == expandOption;
        }
    }
}
