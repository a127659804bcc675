using BmV;

namespace ShapeAdapters
{
    /// <summary>
    /// Pairs a state with its display text; the name-only constructor always uses RmP.isLd as the
    /// state.
    /// </summary>
    public class NamedState
    {
        public readonly string Name;

        public readonly RmP State;

        public NamedState(string name)
        {
            Name = name;
            State = RmP.isLd;
        }

        public NamedState(RmP state)
        {
            Name = state.fsLx();
            State = state;
        }
    }
}
