/*
 * Tree control that holds one uNPT node per variable passed to SNPF and carries the set-function
 * action that those nodes read through Action.
 */
using CNPj;
using NOWU;
using System.Collections.Generic;

namespace wNPO
{
    public class INPU : SZF.TZL
    {
        private IEnumerable<GOW1> variables;

        public Quaratia.DocumentModel.Interaction.IxActionSetFunction Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
            }
        }

        private Quaratia.DocumentModel.Interaction.IxActionSetFunction action;

        public INPU(bool readOnlyMode)
        {
            dLvA.DLvO.MTTr();

            zuV(readOnlyMode);
            // ReadOnly is set true whatever readOnlyMode was passed to zuV.
            ReadOnly = true;
        }

        public override bool aLWW()
        {
            return false;
        }

        public override bool oLW0()
        {
            return false;
        }

        public IEnumerable<GOW1> jNPL()
        {
            return variables;
        }

        public void SNPF(IEnumerable<GOW1> items)
        {
            TS1();

            // The sequence is kept as given, not copied, so jNPL returns the same object and a
            // lazy sequence is enumerated again on each use.
            variables = items;

            foreach (var variable in jNPL())
            {
                uNPT item = new uNPT(variable);
                item.eCs(Puc());
                JSA(item);
            }

            YZD(false);
        }

        public uNPT wNPA(GOW1 variable)
        {
            // Each child from SSl() is cast to uNPT, and the first whose variable compares equal
            // with == is returned, or null if none does.
            foreach (uNPT item in SSl())
            {
                if (item.ANPG() == variable)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
