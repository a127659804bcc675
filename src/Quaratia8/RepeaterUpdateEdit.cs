/*
 * Wraps a group of edits. After the base class commits them, it refreshes each listed repeater
 * against the diagram's current adaptive view with fixed pjF.Normal arguments.
 */
using System.Collections.Generic;

namespace Quaratia8
{
    public class RepeaterUpdateEdit : ucr.kcy
    {
        public readonly List<Quaratia.DocumentModel.Objects.Repeater> Repeaters;

        public RepeaterUpdateEdit(IEnumerable<Quaratia.DocumentModel.Objects.Repeater> repeaters, mRL.NRt editor, sHu.JHH<dln.ulx> callback, params CL3.EditBase[] edits) : base(editor, callback, edits)
        {
            Repeaters = FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.Repeater>(repeaters);
        }

        #region public methods
        public override void CommitJustEdits()
        {
            // The base edits are committed first, so every repeater updates from the already
            // edited data.
            base.CommitJustEdits();
            foreach (Quaratia.DocumentModel.Objects.Repeater repeater in Repeaters)
            {
                repeater.Update(lj5.pjF.Normal(Diagram.pFVH().CurrentAdaptiveView, true, false, false, true));
            }
        }
        #endregion
    }
}
