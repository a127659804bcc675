using MelsaVanLib.Edits;

namespace ihK
{
    /// <summary>
    /// Moves one column of a repeater data table from a source index to a target index; rollback
    /// moves it back.
    /// </summary>
    public class vhS : CommandEditBase, VhG.ph8
    {
        private readonly UJo.BJY data;
        private readonly int source;
        private readonly int target;

        public vhS(UJo.BJY data, int source, int target)
        {
            this.data = data;
            this.source = source;
            this.target = target;
        }

        public UJo.BJY Data => data;

        public int Svhe()
        {
            return source;
        }

        public int Nvhf()
        {
            return target;
        }

        public override void Commit()
        {
            Data.bTjn(source, target);
            base.Commit();
        }

        public override void RollBack()
        {
            Data.bTjn(target, source);
            base.RollBack();
        }
    }
}
