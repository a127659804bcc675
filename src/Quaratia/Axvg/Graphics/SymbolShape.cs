namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Represents an instance of a master.
    /// </summary>
    public class SymbolShape : Shape
    {
        /// <summary>
        /// ID of the master that defines the shape.
        /// </summary>
        private string _MasterId;

        /// <summary>
        /// Gets or sets ID of the master that defines the shape.
        /// </summary>
        public string MasterId
        {
            // Only the ID string is stored here; nothing in this class checks that a master with
            // this ID exists.
            get { return _MasterId; }
            set { _MasterId = value; }
        }
    }
}
