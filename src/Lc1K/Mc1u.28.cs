/*
 * Lets a qVTE be unpacked into its two selection flags, for example var (add, deep) = value.
 */
namespace Lc1K
{
    public partial class Mc1u : WUWq.GridDefinition
    {
        public partial record qVTE
        {
            /// <summary>
            /// The order of the out parameters sets the tuple order: AddToSelection comes first,
            /// DeepSelection second.
            /// </summary>
            public void Deconstruct(out bool addToSelection, out bool deepSelection)
            {
                addToSelection = AddToSelection;
                deepSelection = DeepSelection;
            }
        }
    }
}
