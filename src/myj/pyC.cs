using System.Collections.Generic;

namespace myj
{
    /// <summary>
    /// The list of the document's global variables in the variable pickers (build A: wNPO.INPU):
    /// one row (ny4.myL) per variable, with check boxes when the list edits a set-variable action.
    /// </summary>
    public class pyC : fQd.wQx
    {
        public Quaratia.DocumentModel.Interaction.IxActionSetFunction Action { get; set; }

        public pyC(bool checkBoxes)
        {
            VxDz.txDm.oWct5B();
            SetCheckBoxesShown(checkBoxes);
        }

        /// <summary>
        /// The list is cleared and rebuilt with one row per variable, in the order the variables
        /// are enumerated.
        /// </summary>
        public void pMbJ(IEnumerable<XmI.zm1> variables)
        {
            YHJ();
            foreach (XmI.zm1 variable in variables)
            {
                ny4.myL item = new ny4.myL(variable);
                item.kcn(jFs());
                TH4(item);
            }
            X96(false);
        }

        /// <summary>The first row holding the variable, or null if none does.</summary>
        public ny4.myL zMbs(XmI.zm1 variable)
        {
            foreach (ny4.myL item in zHS())
            {
                if (item.XMbg() == variable)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
