using MelsaVanLib.Edits;

namespace DhD
{
    /// <summary>
    /// Sets the target (CF6.oFZ) of one column of a repeater data table; the target held before
    /// is kept at construction so rollback can put it back.
    /// </summary>
    public class lhe : RepeaterColumnEdits.RepeaterColumnEdit
    {
        private readonly CF6.oFZ oldTarget;
        private readonly CF6.oFZ newTarget;

        public lhe(UJo.BJY data, int column, CF6.oFZ target) : base(data, column)
        {
            oldTarget = data.fTj9(column).FTA3();
            newTarget = target;
        }

        /// <summary>The target the column had before the edit.</summary>
        public CF6.oFZ zvhn()
        {
            return oldTarget;
        }

        /// <summary>The target the edit gives the column.</summary>
        public CF6.oFZ KvhY()
        {
            return newTarget;
        }

        public override void Commit()
        {
            Data.fTj9(Column).cTA1(newTarget);
            base.Commit();
        }

        public override void RollBack()
        {
            Data.fTj9(Column).cTA1(oldTarget);
            base.RollBack();
        }
    }
}
