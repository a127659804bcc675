namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Represents a master that can be instantiated with just a few parameters.
    /// </summary>
    public class SymbolMaster
    {
        /// <summary>
        /// Master ID.
        /// </summary>
        private string _Id;

        /// <summary>
        /// Defines the size of master
        /// </summary>
        private Size _Size;

        /// <summary>
        /// Defines the scene of the master.
        /// </summary>
        private Scene _Scene;

        /// <summary>
        /// Gets or sets the master ID.
        /// </summary>
        public string Id
        {
            // Instances refer to a master through SymbolShape.MasterId, so changing this Id breaks
            // that link unless the instances are updated as well.
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Defines the size of master
        /// </summary>
        public Size Size
        {
            // Size is a struct and is copied here, so setting Width on the returned value does not
            // change the master.
            get { return _Size; }
            set { _Size = value; }
        }

        /// <summary>
        /// Gets or sets the scene of the master.
        /// </summary>
        public Scene Scene
        {
            // The scene is shared by reference, so an edit to it through any holder shows up in
            // every place that uses this master.
            get { return _Scene; }
            set { _Scene = value; }
        }
    }
}
