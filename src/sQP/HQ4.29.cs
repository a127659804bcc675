using FRF;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        /// <summary>How many objects are selected.</summary>
        public int dG0k()
        {
            return Selection.Count;
        }

        /// <summary>The selected object when exactly one is selected, otherwise null.</summary>
        public sR1 tG06()
        {
            return Selection.Count == 1 ? Selection[0] : null;
        }
    }
}
