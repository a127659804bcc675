/*
 * An edit that applies a supplied state to each master on commit, and on rollback restores the
 * property values each master had when the edit was created.
 */
namespace T1r
{
    public class H1y : CL3.EditBase
    {
        private System.Collections.Generic.IDictionary<E92.f9C, xrnm.wrnp> _masterStates;
        private readonly System.Collections.Generic.Dictionary<E92.f9C, System.Collections.Generic.List<qreK.PropertyValue>> _originalProps;

        public H1y(System.Collections.Generic.IDictionary<E92.f9C, xrnm.wrnp> masterStates) : base(true)
        {
            _masterStates = masterStates;
            _originalProps = new System.Collections.Generic.Dictionary<E92.f9C, System.Collections.Generic.List<qreK.PropertyValue>>();
            foreach (var master in _masterStates.Keys)
            {
                // Originals are captured here, before any Commit runs, so RollBack has a recorded
                // list for every key present at construction.
                _originalProps[master] = FHt.jHD.c2ed<qreK.PropertyValue>(master.bgif().KnlA(fraD.xraI.qESJ(359430)).Props);
            }
        }

        public override void Commit()
        {
            foreach (var master in _masterStates.Keys)
            {
                var state = _masterStates[master];
                master.Ggir(state);
            }
            base.Commit();
        }

        public override void RollBack()
        {
            foreach (var master in _masterStates.Keys)
            {
                // The dictionary is the caller's own object, so a master added to it after
                // construction has no original entry and makes this lookup throw
                // KeyNotFoundException.
                master.CgR8(_originalProps[master], false);
            }

            base.RollBack();
        }
    }
}
