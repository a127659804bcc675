using System.Linq;
using MelsaVanLib.Edits;

namespace AhV
{
    /// <summary>
    /// Groups the data grid's edits of one repeater data table into one undo step (build C; build
    /// B's Mc3.scG). The table is the first edit's; after commit and after rollback the table tells
    /// its listeners once, and when zvM0 was set the repeater reloads its items first.
    /// </summary>
    public class ohP : gcD.wce, VhG.ph8
    {
        private bool resetItemLoad;

        public ohP() : base(new CommandEditBase[0])
        {
        }

        /// <summary>Set when the group clears a column target the repeater reads at item load.</summary>
        public void zvM0(bool value)
        {
            resetItemLoad = value;
        }

        /// <summary>The table of the first edit that has one, or null for an empty group.</summary>
        public UJo.BJY Data
        {
            get
            {
                VhG.ph8 first = C0Lr().OfType<VhG.ph8>().FirstOrDefault();
                return first == null ? null : first.Data;
            }
        }

        public override void Commit()
        {
            base.Commit();
            Finish();
        }

        public override void RollBack()
        {
            base.RollBack();
            Finish();
        }

        private void Finish()
        {
            UJo.BJY data = Data;
            if (data == null)
            {
                return;
            }
            if (resetItemLoad)
            {
                (data.PTLO() as Quaratia.DocumentModel.Objects.Repeater)?.ResetOnBeforeItemLoad();
            }
            data.KTLu();
        }
    }
}
