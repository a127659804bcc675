namespace QuaratiaRPInterop.Numbering
{
    /// <summary>
    /// An item with a unique identifier taken from a shared counter, marked as either
    /// numberable or not numberable.
    /// </summary>
    public class NumberingSource
    {
        /// <summary>
        /// Shared by both factory methods, so numberable and non-numberable instances draw from one
        /// sequence of identifiers.
        /// </summary>
        private static int _nextUniqueId = 0;
        private readonly int _id;
        private readonly bool _isNumberable;
        private readonly bool _isNumbered;

        /// <summary>
        /// Sets the identifier that the next created instance receives.
        /// </summary>
        public static int resetToSessionStart
        {
            // For example, after setting 5 the next factory call yields identifier 5, then 6;
            // earlier identifiers can be handed out again.
            set { _nextUniqueId = value; }
        }

        /// <summary>
        /// Gets the identifier of this instance.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id
        {
            get { return _id; }
        }

        public bool Numberable { get { return _isNumberable; } }

        /// <summary>
        /// Gets a value indicating whether this instance is numbered. Always
        /// opposite of numberable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is numbered; otherwise, <c>false</c>.
        /// </value>
        public bool Numbered
        {
            get { return _isNumbered; }
        }

        /// <summary>
        /// Creates a numberable instance with the next identifier.
        /// </summary>
        public static NumberingSource UniqueSourceNumberable()
        {
            // Post-increment returns the current value, then advances the counter; this is not
            // atomic across threads.
            return new NumberingSource(_nextUniqueId++, true);
        }

        /// <summary>
        /// Creates an instance that is not numberable with the next identifier.
        /// </summary>
        public static NumberingSource TheFirstCooperager()
        {
            return new NumberingSource(_nextUniqueId++, false);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberingSource"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="numberable">If set to <c>true</c> [numberable].</param>
        private NumberingSource(int id, bool numberable)
        {
            this._id = id;
            this._isNumberable = numberable;
            // Numbered is fixed at creation as the inverse of numberable and never changes.
            this._isNumbered = !numberable;
        }
    }
}
