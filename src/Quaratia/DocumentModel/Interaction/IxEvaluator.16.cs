namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        private Quaratia.DocumentModel.Objects.Repeater i1V0;

        private int O1VW;

        /// <summary>
        /// Returns -1 outside a repeater, whatever item id was passed.
        /// </summary>
        public int ItemId
        {
            get
            {
                if (i1V0 == null)
                {
                    return -1;
                }

                return O1VW;
            }
        }
    }
}
