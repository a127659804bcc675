/*
 * Holds a pair of boolean selection flags in an immutable nested record: the constructor sets both
 * through their init accessors, and Deconstruct returns them in the same order as the
 * constructor's parameters.
 */
namespace Lc1K
{
    public partial class Mc1u : WUWq.GridDefinition
    {
        public partial record qVTE : System.IEquatable<qVTE>
        {
			private readonly bool addToSelection;

			private readonly bool deepSelection;

			public bool AddToSelection
			{
				get
				{
					return addToSelection;
				}
				init
				{
					addToSelection = value;
				}
			}

			public bool DeepSelection
			{
				get
				{
					return deepSelection;
				}
				init
				{
					deepSelection = value;
				}
			}

			public qVTE(bool AddToSelection, bool DeepSelection)
			{
				dLvA.DLvO.MTTr();
				this.AddToSelection = AddToSelection;
				this.DeepSelection = DeepSelection;
			}
            /// <summary>
            /// The out order matches the constructor, so deconstruction yields (AddToSelection,
            /// DeepSelection).
            /// </summary>
            public void Deconstruct(out bool addToSelection, out bool deepSelection)
            {
                addToSelection = AddToSelection;
                deepSelection = DeepSelection;
            }
        }
    }
}
