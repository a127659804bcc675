/*
 * Groups repeater edits so they commit or roll back together, and Finish runs after either one.
 * Data, GetObjectsToSelect and YCYr all delegate to the first CommandEditBase in C0Lr(). Finish
 * calls ResetOnBeforeItemLoad on the PTLO() result only while IsEditingProps is set, and then
 * always calls KTLu.
 */
using System.Collections.Generic;
using global::MelsaVanLib.Edits;
using gcD;
using RepeaterDataEdits;
using UJo;
using VhG;
using Wgh;
using YJv;

namespace RepeaterEdits.Repeaters
{
    public class RepeaterEditGroup : wce, ph8
    {
        private bool isEditingProps;
        public bool IsEditingProps { get => isEditingProps; set => isEditingProps = value; }

        public override IEnumerable<oJ2> GetObjectsToSelect(bool noChildren = false) => zgc.First<CommandEditBase>(C0Lr()).GetObjectsToSelect(noChildren);
        public override IEnumerable<oJ2> YCYr() => zgc.First<CommandEditBase>(C0Lr()).YCYr();

        public void Add(CommandEditBase edit)
        {
            base.Add(edit);
        }

        public void Add(CommandEditBase[] edits)
        {
            base.Add(edits);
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
            var box = Data;
            if (IsEditingProps)
            {
                (box.PTLO() as Quaratia.DocumentModel.Objects.Repeater).ResetOnBeforeItemLoad();
            }
            box.KTLu();
        }

        /// <summary>
        /// The as-cast gives null when the first edit is not a RepeaterDataEdit, so the first edit
        /// must be one for Data to be read.
        /// </summary>
        public BJY Data => (zgc.First<CommandEditBase>(C0Lr()) as RepeaterDataEdit).Data;
    }
}
