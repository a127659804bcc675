/*
 * Edits the EnableActionType of a kgYV through a group of three buttons for Enable, Disable and
 * Toggle. tLKO reads WgYy() and calls NO1x(true) on the matching button. OnOptionChanged,
 * subscribed in the constructor, maps the first button whose dOyz() is true back to a value passed
 * to lgY1. tLKO returns early when Wgce() is null.
 */
using Quaratia.DocumentModel.Interaction;
using System;
using O_IL = oOIL;
using O_Uh = POUh;

namespace dN6Q
{
    public class gN6o : kgcm.lgct<sgYI.kgYV>
    {
        readonly O_Uh.SimpleButtonGroup optionGroup;

        readonly O_IL.zOIq enableOption;
        readonly O_IL.zOIq disableOption;
        readonly O_IL.zOIq toggleOption;

        public gN6o()
        {
            dLvA.DLvO.MTTr();

            enableOption = FNaU.aNa1.tNaw(pU1q.HU1M.ix_enabled, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30592)));
            disableOption = FNaU.aNa1.tNaw(pU1q.HU1M.ix_disabled, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(90590)));
            toggleOption = FNaU.aNa1.tNaw(pU1q.HU1M.ix_visible_toggle, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89398)));
            optionGroup = FNaU.aNa1.CNat(enableOption, disableOption, toggleOption);
            optionGroup.SelectionChanged += OnOptionChanged;
            Content = optionGroup;
        }

        protected override void tLKO()
        {
            if (Wgce() == null)
            {
                return;
            }

            // A value other than these three leaves every button untouched.
            switch (Wgce().WgYy())
            {
                case EnableActionType.Enable:
                    enableOption.NO1x(true);
                    break;
                case EnableActionType.Disable:
                    disableOption.NO1x(true);
                    break;
                case EnableActionType.Toggle:
                    toggleOption.NO1x(true);
                    break;
            }
        }

        void OnOptionChanged(object sender, EventArgs e)
        {
            // While egcZ is true, a selection change is not passed on to lgY1.
            if (egcZ)
            {
                return;
            }

            // lgY1 runs inside the scope returned by sgcQ(), which is disposed when the block
            // ends, even if lgY1 throws.
            using (sgcQ())
            {
                // Buttons are checked in the order enable, disable, toggle. The first whose dOyz()
                // is true wins, and if none is, lgY1 is not called.
                if (enableOption.dOyz())
                {
                    Wgce().lgY1(EnableActionType.Enable);
                }
                else if (disableOption.dOyz())
                {
                    Wgce().lgY1(EnableActionType.Disable);
                }
                else if (toggleOption.dOyz())
                {
                    Wgce().lgY1(EnableActionType.Toggle);
                }
            }
        }
    }
}
